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

        public string text { get { return Encoding.UTF8.GetString(data); } }

        public byte[] bytes { get { return data; } }
    }

    /// <summary>Blank placeholder for missing art.</summary>
    public class Texture : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly string[] dataExtensions = { ".xml", ".txt", ".bytes", ".json" };

        public static string Folder { get { return Path.Combine(Application.dataPath, "Resources"); } }

        public static Object Load(string path) { return Load(path, null); }

        public static Object Load(string path, Type type)
        {
            Object asset = Find(path);
            if (asset != null && (type == null || type.IsInstanceOfType(asset))) return asset;
            // Unity returns null for a path with no asset. Here a missing asset asked for by a
            // concrete Object type other than Object, GameObject or TextAsset comes back as a new
            // blank instance named after the path's last part.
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
    }

    /// <summary>A bundle whose bytes are its main asset's text.</summary>
    public class AssetBundle : Object
    {
        readonly TextAsset main;

        public AssetBundle(string name, byte[] data) { this.name = name; main = new TextAsset(name, data); }

        public Object mainAsset { get { return main; } }

        public Object Load(string name, Type type) { return type.IsInstanceOfType(main) ? main : Resources.Load(name, type); }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool mute;
        public bool loop;
        [SerializeField] bool playing;

        public bool isPlaying { get { return playing; } }

        /// <summary>
        /// Play only sets a flag. No sound is made, and isPlaying stays true until Stop, whereas
        /// Unity clears it once a non-looping clip ends.
        /// </summary>
        public void Play() { playing = true; }

        public void Stop() { playing = false; }
    }
}
