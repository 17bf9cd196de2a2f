// Stand-in for the Unity engine's AssetBundle, in a plain format of its own: a bundle is a zip of
// Resources-style files (text, .prefab descriptions, art files); an asset is found by its file
// name without extension, lower case, and made as Resources makes it.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        ZipArchive archive;

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            try { return new AssetBundle { archive = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read) }; }
            catch (InvalidDataException) { Debug.LogError("AssetBundle: the data is not a bundle"); return null; }
        }
        public static AssetBundle LoadFromMemory(byte[] binary) => CreateFromMemoryImmediate(binary);

        public string[] GetAllAssetNames() => archive.Entries.Select(e => e.FullName.ToLowerInvariant()).ToArray();
        public bool Contains(string name) => Find(name) != null;

        ZipArchiveEntry Find(string name)
        {
            name = name.ToLowerInvariant();
            return archive?.Entries.FirstOrDefault(e => e.Name.Length > 0 && (Path.GetFileNameWithoutExtension(e.Name).ToLowerInvariant() == name || e.FullName.ToLowerInvariant() == name));
        }

        public T LoadAsset<T>(string name) where T : Object => LoadAsset(name, typeof(T)) as T;
        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public Object LoadAsset(string name, Type type)
        {
            ZipArchiveEntry entry = Find(name);
            if (entry == null) return null;
            byte[] data;
            using (var s = entry.Open()) using (var m = new MemoryStream()) { s.CopyTo(m); data = m.ToArray(); }
            string ext = Path.GetExtension(entry.Name).ToLowerInvariant(), assetName = Path.GetFileNameWithoutExtension(entry.Name);
            if (ext == ".prefab" && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
            {
                GameObject go = Prefab.Load(Encoding.UTF8.GetString(data).Split('\n').Select(l => l.TrimEnd('\r')).ToArray(), entry.FullName, assetName);
                return type == typeof(Object) || type == typeof(GameObject) ? go : go.GetComponent(type);
            }
            if (Resources.textExtensions.Contains(ext) && (type == typeof(Object) || type == typeof(TextAsset)))
                return new TextAsset(data) { name = assetName };
            if (Resources.artExtensions.TryGetValue(ext, out Type art))
            {
                if (type == typeof(Sprite) && art == typeof(Texture2D)) art = typeof(Sprite);
                if (type == typeof(Object) || type.IsAssignableFrom(art)) return Resources.Placeholder(assetName, art);
            }
            return null;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            archive?.Dispose();
            archive = null;
        }
    }
}
