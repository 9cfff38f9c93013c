// Stands in for Unity's engine: the rendering and audio components the scripts touch (they draw and play nothing here).
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The scene's main camera; the scene always had one, so a blank one is made when none is tagged.
        public static Camera main
        {
            get
            {
                Camera cam = Host.Roots().SelectMany(g => g.GetComponentsInChildren<Camera>()).FirstOrDefault(c => c.gameObject.tag == "MainCamera");
                return cam ?? new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            }
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public sealed class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
    }

    public sealed class CanvasRenderer : Component
    {
        internal float alpha = 1f;
        public void SetAlpha(float alpha) { this.alpha = alpha; }
    }

    public class Renderer : Component
    {
        Material[] _materials;
        public int sortingOrder { get; set; }
        public Material material { get { return materials[0]; } }
        public Material[] materials { get { return _materials ?? (_materials = new[] { new Material { name = name } }); } }
    }

    public class MeshRenderer : Renderer { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public void Play() { }
        public void Stop() { }
    }
}
