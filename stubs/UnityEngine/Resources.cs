// Stands in for Unity's engine: Resources and the assets it gives (blank placeholders: no asset files exist here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // A prefab is a blank object outside the scene, named after the path's last part; Instantiate puts copies in the scene.
        public static Object Load(string path)
        {
            KeyValuePair<string, Type> kind = Host.Assets.FirstOrDefault(a => a.Key == path || (a.Key.EndsWith("/") && path.StartsWith(a.Key)));
            return Load(path, kind.Value ?? typeof(GameObject));
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            if (!loaded.TryGetValue(key, out Object asset) || asset == null)
            {
                string n = path.Substring(path.LastIndexOf('/') + 1);
                asset = systemTypeInstance == typeof(GameObject) ? new GameObject(n, true) : (Object)Activator.CreateInstance(systemTypeInstance, true);
                asset.name = n;
                loaded[key] = asset;
            }
            return asset;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture != null ? texture.name : "" };
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        internal byte[] data = new byte[0];
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        // No image codec here: gives back the bytes the texture was downloaded from.
        public byte[] EncodeToPNG() { return data; }
    }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
    }
}
