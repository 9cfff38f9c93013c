using UnityEngine;

public class FaceBillBoard : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the main camera's rotation so this faces the view plane. Requires a camera tagged
		// MainCamera.
		transform.rotation = Camera.main.transform.rotation;
	}
}
