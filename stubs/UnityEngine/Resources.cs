// Stand-in for the Unity engine's Resources, TextAsset and art assets. Resources.Load reads the
// output folder's Resources/: a text or bytes file is a TextAsset, <path>.prefab is a GameObject
// described as text (see Prefab.cs), an image, sound or material file is a blank asset of that kind,
// and art that is missing loads as a blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
        internal TextAsset(byte[] data) { this.data = data; }
        public byte[] bytes => data;
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public override string ToString() => text;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;
        public virtual int height { get; set; } = 1;
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    /// <summary>A blank clip: it has a length (one second) and no samples.</summary>
    public class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
    }
    /// <summary>A blank clip: it lasts one second and moves nothing.</summary>
    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public bool legacy { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public static class Resources
    {
        internal static readonly string[] textExtensions = { "", ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml" };
        internal static readonly Dictionary<string, Type> artExtensions = new Dictionary<string, Type>
        {
            [".png"] = typeof(Texture2D), [".jpg"] = typeof(Texture2D), [".tga"] = typeof(Texture2D), [".psd"] = typeof(Texture2D),
            [".wav"] = typeof(AudioClip), [".ogg"] = typeof(AudioClip), [".mp3"] = typeof(AudioClip),
            [".mat"] = typeof(Material), [".anim"] = typeof(AnimationClip), [".controller"] = typeof(RuntimeAnimatorController)
        };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            path = path.Replace('\\', '/').TrimEnd('/');
            string key = path + "|" + type.FullName;
            if (cache.TryGetValue(key, out Object cached) && cached) return cached;
            Object asset = LoadFile(path, type);
            // Unity returns null for any asset it cannot find; here only a type that IsArt rejects
            // gets null.
            if (asset == null && IsArt(type)) asset = Placeholder(path, type);
            if (asset != null) cache[key] = asset;
            return asset;
        }

        static bool IsArt(Type type) => type != typeof(Object) && (typeof(Texture).IsAssignableFrom(type) || type == typeof(Sprite)
            || type == typeof(AudioClip) || type == typeof(Material) || type == typeof(AnimationClip) || typeof(RuntimeAnimatorController).IsAssignableFrom(type)
            || type == typeof(Shader) || type == typeof(Font) || type == typeof(Mesh));

        internal static Object Placeholder(string path, Type type)
        {
            var o = (Object)Activator.CreateInstance(type);
            o.name = Path.GetFileName(path);
            return o;
        }

        static Object LoadFile(string path, Type type)
        {
            string full = Path.Combine(Root, path);
            foreach (string ext in new[] { ".prefab" }.Concat(textExtensions).Concat(artExtensions.Keys))
            {
                string file = full + ext;
                if (!File.Exists(file)) continue;
                Object asset = Make(ext, Path.GetFileName(path), () => File.ReadAllBytes(file), file, type);
                if (asset != null) return asset;
            }
            return null;
        }

        /// <summary>The asset of the given type that a file with this extension holds, or null when it holds none.</summary>
        internal static Object Make(string ext, string name, Func<byte[]> read, string source, Type type)
        {
            if (ext == ".prefab")
            {
                if (type != typeof(Object) && type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return null;
                string text;
                using (var reader = new StreamReader(new MemoryStream(read()))) text = reader.ReadToEnd();
                GameObject go = Prefab.Load(text.Split('\n').Select(l => l.TrimEnd('\r')).ToArray(), source, name);
                return type == typeof(Object) || type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            if (textExtensions.Contains(ext))
                return type == typeof(Object) || type == typeof(TextAsset) ? new TextAsset(read()) { name = name } : null;
            if (artExtensions.TryGetValue(ext, out Type art))
            {
                if (type == typeof(Sprite) && art == typeof(Texture2D)) art = typeof(Sprite);
                return type == typeof(Object) || type.IsAssignableFrom(art) ? Placeholder(name, art) : null;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(Root, path ?? "");
            var list = new List<Object>();
            if (!Directory.Exists(dir)) return list.ToArray();
            foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
            {
                string rel = Path.GetRelativePath(Root, file).Replace('\\', '/');
                string ext = Path.GetExtension(rel);
                string asset = ext == ".prefab" || textExtensions.Contains(ext) || artExtensions.ContainsKey(ext) ? rel.Substring(0, rel.Length - ext.Length) : rel;
                Object o = Load(asset, type);
                if (o != null && !list.Contains(o)) list.Add(o);
            }
            return list.ToArray();
        }

        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        /// <summary>
        /// The load happens now and the request is already done; in Unity it completes over later
        /// frames.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type)
            => new ResourceRequest { asset = Load(path, type), isDone = true, progress = 1f };
        /// <summary>
        /// Nothing is unloaded, and the cache keeps every loaded asset.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1f };
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
