using UnityEngine;

/// <summary>
/// Loads what is shown over the scenes (tips, loading) from Resources. It sits on a root object that
/// outlives scene loads.
/// </summary>
public class LoadSceneAsync : MonoBehaviour
{
    public static LoadSceneAsync instance;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// A shown copy of the prefab at path, named as the prefab.
    /// </summary>
    public GameObject LoadAsset(string path)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        GameObject go = Instantiate(prefab);
        go.name = prefab.name;
        go.SetActive(true);
        return go;
    }
}
