// Stand-in for UnityEngine.Resources and the assets it hands out. A view is a plain text file,
// Resources/<Name>.prefab, holding the nodes the game's code uses (see ViewLoader); data tables are
// TextAssets (.xml, .txt, .bytes, .json). Missing art asked for by type is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset(string name, byte[] data)
        {
            this.name = name;
            this.data = data;
        }

        public TextAsset() : this("", new byte[0]) { }

        public string text { get { return Encoding.UTF8.GetString(data); } }

        public byte[] bytes { get { return data; } }
    }

    /// <summary>Blank placeholder for missing art.</summary>
    public class Texture : Object
    {
        public int width = 1;
        public int height = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string[] dataExtensions = { ".xml", ".txt", ".bytes", ".json" };

        public static string Folder { get { return Path.Combine(Application.dataPath, "Resources"); } }

        public static Object Load(string path) { return Load(path, null); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            Object asset = Find(path);
            if (asset != null && (type == null || type.IsInstanceOfType(asset))) return asset;
            if (asset == null && type != null && typeof(Object).IsAssignableFrom(type) && type != typeof(Object)
                && type != typeof(GameObject) && type != typeof(TextAsset) && !type.IsAbstract)
            {
                var placeholder = (Object)Activator.CreateInstance(type);
                placeholder.name = Path.GetFileName(path);
                return placeholder;
            }
            if (asset == null) Debug.LogWarning("Resources.Load: no resource " + path);
            return null;
        }

        static Object Find(string path)
        {
            if (loaded.TryGetValue(path, out Object cached) && cached != null) return cached;
            string baseName = Path.Combine(Folder, path.Replace('\\', '/'));
            Object asset = null;
            if (File.Exists(baseName + ".prefab")) asset = ViewLoader.Load(Path.GetFileName(path), File.ReadAllLines(baseName + ".prefab"));
            else
                foreach (string ext in dataExtensions)
                    if (File.Exists(baseName + ext))
                    {
                        asset = new TextAsset(Path.GetFileName(path), File.ReadAllBytes(baseName + ext));
                        break;
                    }
            if (asset != null) loaded[path] = asset;
            return asset;
        }

        public static void UnloadUnusedAssets() { loaded.Clear(); }
    }

    /// <summary>A bundle whose bytes are its main asset's text.</summary>
    public class AssetBundle : Object
    {
        readonly TextAsset main;

        public AssetBundle(string name, byte[] data) { this.name = name; main = new TextAsset(name, data); }

        public Object mainAsset { get { return main; } }

        public Object Load(string name) { return main; }

        public Object Load(string name, Type type) { return type.IsInstanceOfType(main) ? main : Resources.Load(name, type); }

        public static AssetBundle CreateFromFile(string path)
        {
            return File.Exists(path) ? new AssetBundle(Path.GetFileNameWithoutExtension(path), File.ReadAllBytes(path)) : null;
        }

        public static AssetBundle CreateFromMemoryImmediate(byte[] data) { return new AssetBundle("", data); }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public bool playOnAwake = true;
        [SerializeField] bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }

        public void Stop() { playing = false; }

        public void Pause() { playing = false; }
    }
}
