using UnityEngine;

public class test_uv : MonoBehaviour
{
    public float x1speed;
    public float y1speed;
    private Vector2 offset;

    // Use this for initialization
    void Start()
    {
        offset = Vector2.zero;
    }

    // Update is called once per frame
    void Update()
    {
        offset.x += Time.deltaTime * x1speed;
        offset.y += Time.deltaTime * y1speed;
        // Renderer.materials gives this renderer its own material copy, so other objects sharing
        // the material do not scroll.
        GetComponent<Renderer>().materials[0].mainTextureOffset = offset;
    }
}
