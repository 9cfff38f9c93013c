/*
 * Keeps a list of inactive, off-screen objects and hands them out by name before loading new
 * copies from Resources. creatObj takes a matching pooled object or instantiates the prefab, and
 * addObj2Pool deactivates, parks and reparents an object before listing it again. Awake seeds the
 * pool with the existing children and publishes the static instance. The getters load card and
 * icon images by a path built from Tool.numberMapping.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoolManager : MonoBehaviour
{
	public static PoolManager instance = null;
	public List<GameObject> lumpPool = new List<GameObject>();
	/// <summary>
	/// Parking spot for pooled and freshly loaded objects, set in Awake to (-1000, -1000, 0).
	/// </summary>
	Vector3 away;
	void Awake ()
	{
		away = new Vector3 (-1000, -1000, 0);
		initPool ();
	}

    public Sprite getFWIcon(int value) {
        // For example, a mapped string "x" gives the path "FWIcons/f_x"; the as-cast yields null
        // if nothing of Sprite type is found there.
        string number = Tool.numberMapping(value);
        string path = "FWIcons/f_" + number;
        Sprite obj = new Sprite();
        obj = Resources.Load(path, obj.GetType()) as Sprite;
        return obj;
    }
	
    public Sprite getSmallCard(int value) {
        string number = Tool.numberMapping(value);
        string path = "Cards/small/" + number;
        Sprite obj = new Sprite();
        obj = Resources.Load(path, obj.GetType()) as Sprite;
        return obj;
    }
    
    public Texture getBigCard(int value) {
        string number = Tool.numberMapping(value);
        string path = "Cards/big/" + number;
        return (Texture)Resources.Load(path);
    }
    
	/// <summary>
	/// path and name are joined with no separator, so path must end with one. A failed load makes
	/// Instantiate throw, which is caught and turned into a null return.
	/// </summary>
	public GameObject creatObj (string path, string name, bool visible = true)
	{
		GameObject obj = getObjFormPool (name);   
        if (obj == null)
        {
            try
            {
                obj = Instantiate(Resources.Load(path + name)) as GameObject;   
                obj.transform.position = away;
            }
            catch
            {
                Debug.LogWarning("ResLoad is Error:" + path+"/name:"+name);
                return null;
            }
        }
		setActiveObj (obj, visible);
		return obj;
	}
	
	/// <summary>
	/// Unity names instantiated copies name + "(Clone)", so both spellings match; the first match
	/// is removed from the list so it cannot be handed out twice.
	/// </summary>
	public GameObject getObjFormPool (string name)
	{
		GameObject obj = null;
	    for(int i=0;i<lumpPool.Count;i++)
	    {
			// Destroyed objects compare equal to null and are pruned here.
			if(lumpPool[i] == null){
				RemoveObjFormPool(lumpPool[i]);
			}
			else if(lumpPool [i].transform.name.Equals (name)||lumpPool [i].transform.name.Equals (name + "(Clone)"))
			{
				obj = lumpPool [i];
				break;
			}
	    }
        if(obj != null)
        {
            RemoveObjFormPool(obj);
        }
		return obj;
	}
	
	public void RemoveObjFormPool (GameObject obj)
	{
		lumpPool.Remove (obj);
    }

    /// <summary>
    /// Coroutine: after time seconds it destroys obj or returns it to the pool; it needs
    /// StartCoroutine to run.
    /// </summary>
    IEnumerator fxLife (GameObject obj, float time, bool destroy = false)
	{
		yield return new WaitForSeconds (time);
		if (destroy) {
			Destroy(obj);
		} else {
			addObj2Pool (obj);
		}
	}
	public void addObj2Pool (GameObject obj)
	{
		if (obj == null) {
			return;
		}
		setActiveObj (obj, false);
		obj.transform.position = away;
        obj.transform.SetParent(this.transform);
		lumpPool.Add (obj);
	}
	
	void initPool ()
	{
		// Set in Awake, so reads before then see null, and a later PoolManager replaces it.
		instance = this;
		lumpPool.Clear ();  
		for (int i = 0; i < this.transform.childCount; i ++) {
			addObj2Pool (this.transform.GetChild (i).gameObject);
		}
	}

	void setActiveObj (GameObject obj, bool active)
	{
		// Skips the call when the object is already in the wanted state.
		if (obj.activeSelf != active) {
			obj.SetActive (active);
		}
	}

}
