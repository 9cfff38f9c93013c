/*
 * Sets a fixed sorting order at start: on UI it uses an overriding Canvas, added if missing, and
 * otherwise it sets the order on every child Renderer.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour {
	public int order;
	public bool isUI = true;
	// Use this for initialization
	void Start ()
	{
		if (isUI)
		{
			Canvas canvas = GetComponent<Canvas>();
			if (canvas == null)
			{
				canvas = gameObject.AddComponent<Canvas>();
			}
			canvas.overrideSorting = true;
			canvas.sortingOrder = order;
		}
		else
		{
			Renderer[] ms = GetComponentsInChildren<Renderer>();
			foreach (Renderer m in ms)
			{
				m.sortingOrder = order;
			}
		}

	}
}
