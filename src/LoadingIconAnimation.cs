using UnityEngine;
using UnityEngine.UI;

public class LoadingIconAnimation : MonoBehaviour {

    int curInt;
    [Range(-30f, 0)]
    public float rotation = -30f;//每次移动位置,一恶搞圈移12次
    int timeInt = 2;
    int rotationInt = 1;
	// Use this for initialization
	void Start () {
        curInt = 0;
	}
	
	// Update is called once per frame
	void Update () {
        curInt++;
        // Steps once every timeInt frames by rotation degrees. At -30 a full turn takes 12 steps,
        // which is 24 frames.
        if (curInt % timeInt == 0) {
            transform.localRotation = Quaternion.Euler(0, 0, rotationInt * rotation);
            rotationInt++;
        }
	}
}
