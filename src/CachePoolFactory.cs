/*
 * Keeps one named list of GameObjects per string key. GetPool creates a pool the first time a key
 * is asked for and returns that same instance afterwards, and Dispose destroys the objects of
 * every pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UIFrame;

public class CachePoolFactory {
	/// <summary>
	/// Static, so every caller shares these pools; Dispose empties the pools but keeps their keys.
	/// </summary>
	static Dictionary<string,CacheBase> caches = new Dictionary<string,CacheBase>();

	public static CacheBase GetPool(string key)
	{
		if(!caches.ContainsKey(key))
		{
			caches.Add(key,new CacheBase());
		}
		return caches[key];
	}

	public static void Dispose()
	{
		Dictionary<string,CacheBase>.Enumerator iter = caches.GetEnumerator();
		while (iter.MoveNext()) {
			iter.Current.Value.Clear();
		}
	}
}
public class CacheBase
{
	public List<GameObject> Pool;
	public CacheBase()
	{
		Init();
	}

	public void Init()
	{
		Pool = new List<GameObject>();
	}

	public virtual void Add(GameObject go)
	{
		Pool.Add(go);
	}

	public virtual void Remove(GameObject go)
	{
		Pool.Remove(go);
	}

	public virtual void RemoveLast()
	{
		// On an empty pool the index is -1, so this throws before anything is removed.
		GameObject.Destroy(Pool[Pool.Count-1]);
		Pool.RemoveAt(Pool.Count - 1);
		Debug.Log("RemoveLast "+Pool.Count);
	}

	public virtual void Clear()
	{
		// Walks backwards so RemoveAt never shifts an index still to be visited; null or
		// already-destroyed entries are removed without calling Destroy.
		for(int i = Pool.Count-1 ; i >= 0;i--)
		{
			if(Pool[i] != null)
			{
				GameObject.Destroy(Pool[i]);
			}
			Pool.RemoveAt(i);
		}
	}
}
