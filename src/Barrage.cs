using UnityEngine;

/// <summary>
/// Empty component: the constructor, Start and Update do nothing.
/// </summary>
public class Barrage : MonoBehaviour {

    public Barrage()
    { }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
