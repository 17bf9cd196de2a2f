// Stand-in for the Unity engine's art assets: blank textures, sprites, materials, shaders, fonts,
// meshes and animator controllers. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>Reads the size of PNG or JPEG data (no pixels are kept); false for anything else.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
                for (int i = 2; i + 9 < data.Length;)
                {
                    if (data[i] != 0xFF) return false;
                    byte marker = data[i + 1];
                    int length = data[i + 2] << 8 | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        height = data[i + 5] << 8 | data[i + 6];
                        width = data[i + 7] << 8 | data[i + 8];
                        return true;
                    }
                    i += 2 + length;
                }
            return false;
        }
        public void Apply() { }
        /// <summary>
        /// Gives an empty array in this stub; Unity returns the texture's pixels encoded as PNG.
        /// </summary>
        public byte[] EncodeToPNG() => new byte[0];
        /// <summary>
        /// Always white here, and SetPixel below keeps nothing; Unity reads and writes the
        /// texture's pixels.
        /// </summary>
        public Color GetPixel(int x, int y) => Color.white;
        public void SetPixel(int x, int y, Color c) { }
    }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        public Vector2 pivot { get; internal set; }
        /// <summary>
        /// In pixels here, as if pixelsPerUnit were 1, since the overload below drops it; Unity
        /// divides the rect size by pixelsPerUnit.
        /// </summary>
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width, rect.height, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : "" };
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot);
    }
    public class Shader : Object
    {
        /// <summary>
        /// Always a new shader with that name; Unity gives null for a name it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static int PropertyToID(string name) => name.GetHashCode();
    }
    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; foreach (var p in source.props) props[p.Key] = p.Value; name = source.name; }
        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        /// <summary>
        /// Kept apart from SetTextureOffset("_MainTex", ...) in this stub; in Unity both use the
        /// same offset.
        /// </summary>
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public int renderQueue { get; set; }
        public bool HasProperty(string name) => props.ContainsKey(name);
        public void SetFloat(string name, float v) => props[name] = v;
        public float GetFloat(string name) => props.TryGetValue(name, out var v) && v is float f ? f : 0f;
        public void SetInt(string name, int v) => props[name] = (float)v;
        public void SetColor(string name, Color v) => props[name] = v;
        public Color GetColor(string name) => props.TryGetValue(name, out var v) && v is Color c ? c : Color.white;
        public void SetVector(string name, Vector4 v) => props[name] = v;
        public Vector4 GetVector(string name) => props.TryGetValue(name, out var v) && v is Vector4 c ? c : Vector4.zero;
        public void SetTexture(string name, Texture v) => props[name] = v;
        public Texture GetTexture(string name) => props.TryGetValue(name, out var v) ? v as Texture : null;
        public void SetTextureOffset(string name, Vector2 v) => props[name + "_ST"] = v;
        public Vector2 GetTextureOffset(string name) => props.TryGetValue(name + "_ST", out var v) && v is Vector2 c ? c : Vector2.zero;
        public void EnableKeyword(string k) { }
        public void DisableKeyword(string k) { }
    }
    public class Font : Object { }
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Bounds bounds { get; set; }
    }
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips => new AnimationClip[0];
    }
}
