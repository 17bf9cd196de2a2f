// Stand-in for the Unity engine's AssetBundle, in a plain format of its own: a bundle is a zip of
// Resources-style files (text, .prefab descriptions, art files); an asset is found by its file
// name without extension, lower case, and made as Resources makes it.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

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
            byte[] Read()
            {
                using (var s = entry.Open()) using (var m = new MemoryStream()) { s.CopyTo(m); return m.ToArray(); }
            }
            return Resources.Make(Path.GetExtension(entry.Name).ToLowerInvariant(), Path.GetFileNameWithoutExtension(entry.Name), Read, entry.FullName, type);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            archive?.Dispose();
            archive = null;
        }
    }
}
