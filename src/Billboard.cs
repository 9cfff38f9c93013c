using UnityEngine;

public class Billboard : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Each frame the forward axis points at the main camera, with world up kept upright.
        transform.LookAt(Camera.main.transform.position, Vector3.up);
    }
}
