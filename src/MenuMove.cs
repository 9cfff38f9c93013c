/*
 * On each enable, the first three children are placed at one shared start point and tweened with
 * an overshooting ease to their own open positions. close() tweens all three back to that start
 * point, and oncompletehandle deactivates this object so the next enable replays the slide-in. The
 * children are found once and cached, so the object needs at least three children.
 */
using UnityEngine;

public class MenuMove : MonoBehaviour {

	/// <summary>
	/// v0 is both the start and the end point of every child; v1 to v3 are the open positions of
	/// the first, second and third child, all in local space.
	/// </summary>
	Vector3 v0 = new Vector3(0,-80,0);
	Vector3 v1 = new Vector3(0,0,0);
	Vector3 v2 = new Vector3(0,135,0);
	Vector3 v3 = new Vector3(0,-62,0);
	/// <summary>
	/// Duration in seconds shared by every tween here, so the three children move in step.
	/// </summary>
	float stime = 0.2f;
	GameObject m1;
	GameObject m2;
	GameObject m3;

	void OnEnable() {
		// The lookup runs only on the first enable, while m1 is still null; GetChild throws if
		// fewer than three children exist.
		if(m1==null){
			m1 = transform.GetChild(0).gameObject;
			m2 = transform.GetChild(1).gameObject;
			m3 = transform.GetChild(2).gameObject;
		}
		// Resetting to v0 before tweening makes every opening start from the same place, even if a
		// close tween was cut off.
		m1.transform.localPosition = v0;
		m2.transform.localPosition = v0;
		m3.transform.localPosition = v0;
		iTween.MoveTo(m1,iTween.Hash("position",v1,"islocal",true,"time",stime,"easetype",iTween.EaseType.easeOutBack));
		iTween.MoveTo(m2,iTween.Hash("position",v2,"islocal",true,"time",stime,"easetype",iTween.EaseType.easeOutBack));
		iTween.MoveTo(m3,iTween.Hash("position",v3,"islocal",true,"time",stime,"easetype",iTween.EaseType.easeOutBack));
	}

	public void close(){
		iTween.MoveTo(m1,iTween.Hash("position",v0,"islocal",true,"time",stime,"easetype",iTween.EaseType.easeInOutSine));
		iTween.MoveTo(m2,iTween.Hash("position",v0,"islocal",true,"time",stime,"easetype",iTween.EaseType.easeInOutSine));
		// Only the third tween names a completion callback; with equal times all three finish
		// together.
		iTween.MoveTo(m3,iTween.Hash("position",v0,"islocal",true,"time",stime,"easetype",iTween.EaseType.easeInOutSine,"oncomplete","oncompletehandle"));
	}

	void oncompletehandle() {
		Debug.Log ("--fa");
		this.gameObject.SetActive (false);
	}

	void onDisable(){
		Debug.Log ("--onDisable");
	}

	// Update is called once per frame
	void Update () {
	
	}
}
