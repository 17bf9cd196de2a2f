// Stand-in for the Unity engine's rendering and animation components: cameras, renderers,
// particles, lights and render settings keep their state and draw nothing. Legacy Animation plays
// its clips for their length over game time; Animator keeps its parameters. AnimationCurve evaluates
// its keys for real.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));
        public static Camera[] allCameras => Object.FindObjectsOfType<Camera>();
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = ~0;
        public float depth { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        /// <summary>
        /// aspect, pixelWidth and pixelHeight always use the whole screen; Unity scales them by the
        /// viewport rect, and its aspect can also be set.
        /// </summary>
        public float aspect => Screen.width / (float)Screen.height;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public void Render() { }
        /// <summary>
        /// Always a perspective projection from fieldOfView over the full screen; Unity projects
        /// orthographically when orthographic is set and honours rect.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = transform.InverseTransformPoint(p);
            float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return v.z == 0f ? new Vector3(Screen.width / 2f, Screen.height / 2f, 0f) : new Vector3(Screen.width / 2f + v.x / v.z * f, Screen.height / 2f + v.y / v.z * f, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Ray ScreenPointToRay(Vector3 s)
        {
            float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
            return new Ray(transform.position, transform.TransformDirection(new Vector3(s.x - Screen.width / 2f, s.y - Screen.height / 2f, f)));
        }
        /// <summary>
        /// Unity places the result s.z units in front of the camera along its forward axis; here
        /// s.z is handed to Ray.GetPoint on the ray through the pixel.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 s) => ScreenPointToRay(s).GetPoint(s.z);
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public static RenderTexture GetTemporary(int width, int height, int depth = 0) => new RenderTexture(width, height, depth);
        public static void ReleaseTemporary(RenderTexture t) { }
        public bool Create() => true;
        public void Release() { }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
    }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static float fogDensity { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.Linear;
        public static Material skybox { get; set; }
        public static Color ambientLight { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        bool enabledValue = true;
        public bool enabled { get => enabledValue; set => enabledValue = value; }
        public bool isVisible => enabledValue && gameObject.activeInHierarchy;
        /// <summary>
        /// material and sharedMaterial are the same object here, and reading either on an empty
        /// renderer makes a blank Material; in Unity, material hands out a per-renderer copy.
        /// </summary>
        public Material material { get { if (mats.Length == 0) mats = new[] { new Material { name = name } }; return mats[0]; } set => mats = new[] { value }; }
        public Material sharedMaterial { get => material; set => material = value; }
        public Material[] materials { get => (Material[])mats.Clone(); set => mats = value ?? new Material[0]; }
        public Material[] sharedMaterials { get => mats; set => mats = value ?? new Material[0]; }
        /// <summary>
        /// The box is centred on the position with the lossy scale as its size; Unity takes
        /// renderer bounds from the mesh in world space.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
        public int sortingOrder { get; set; }
        public bool receiveShadows { get; set; }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform rootBone { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }
    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public bool emitting { get; set; } = true;
        public void Clear() { }
    }
    public class LineRenderer : Renderer
    {
        public int positionCount { get; set; }
        public void SetPosition(int index, Vector3 position) { }
    }
    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
        public Mesh sharedMesh { get => mesh; set => mesh = value; }
    }
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }
    public enum LightType { Spot = 0, Directional = 1, Point = 2 }
    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// playing stays true until Stop and time never advances, so a system that does not loop
        /// never ends by itself as it does in Unity.
        /// </summary>
        bool playing;
        public bool isPlaying => playing && gameObject.activeInHierarchy;
        public bool isStopped => !playing;
        public bool isPaused { get; private set; }
        public float time { get; set; }
        public bool loop { get; set; }
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float duration => 1f;
        public void Play() => Play(true);
        public void Play(bool withChildren) { playing = true; isPaused = false; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => playing = false;
        public void Pause() { isPaused = true; }
        public void Clear() => Clear(true);
        public void Clear(bool withChildren) { }
        /// <summary>
        /// Only time is set; Unity fast-forwards the particles by t and then pauses the system.
        /// </summary>
        public void Simulate(float t) { time = t; }
        public void Emit(int count) { }
    }

    /// <summary>Immediate-mode debug drawing: nothing is drawn.</summary>
    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();
        public static void Label(Rect position, string text) { }
    }
    public class GUISkin
    {
        public GUIStyle label { get; } = new GUIStyle();
    }
    public class GUIStyle
    {
        public int fontSize { get; set; }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public class AnimationState
    {
        internal bool playing;
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public int layer { get; set; }
        public float length => clip != null ? clip.length : 0f;
        public float normalizedTime { get => length > 0f ? time / length : 1f; set => time = value * length; }
    }

    /// <summary>Legacy animation: a clip plays for its length of game time, then stops unless it loops.</summary>
    public class Animation : Behaviour, IEnumerable<AnimationState>
    {
        static readonly List<Animation> playingAnimations = new List<Animation>();
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public AnimationClip[] clips = new AnimationClip[0];

        AnimationState State(string name)
        {
            if (states.TryGetValue(name, out AnimationState s)) return s;
            AnimationClip c = clips.FirstOrDefault(x => x != null && x.name == name) ?? (clip != null && clip.name == name ? clip : null);
            if (c == null) return null;
            return states[name] = new AnimationState { name = name, clip = c, wrapMode = wrapMode };
        }
        public AnimationState this[string name] => State(name);
        public void AddClip(AnimationClip c, string newName) { clips = clips.Concat(new[] { c }).ToArray(); c.name = newName; }
        public AnimationClip GetClip(string name) => State(name)?.clip;
        public int GetClipCount() => clips.Length;
        public bool isPlaying => states.Values.Any(s => s.playing);
        public bool IsPlaying(string name) => states.TryGetValue(name, out AnimationState s) && s.playing;
        public bool Play() => clip != null && Play(clip.name);
        public bool Play(PlayMode mode) => Play();
        public bool Play(string name) => Play(name, PlayMode.StopSameLayer);
        public bool Play(string name, PlayMode mode)
        {
            AnimationState s = State(name);
            if (s == null) return false;
            // Every other state stops whatever the mode and layer; in Unity, StopSameLayer leaves
            // states on other layers playing.
            foreach (AnimationState o in states.Values) if (o != s) o.playing = false;
            s.time = 0f; s.playing = true; s.enabled = true;
            if (!playingAnimations.Contains(this)) playingAnimations.Add(this);
            return true;
        }
        public void CrossFade(string name, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) => Play(name, mode);
        public AnimationState CrossFadeQueued(string name, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers) { Play(name); return State(name); }
        /// <summary>
        /// The clip starts at once instead of waiting for the others to finish as Unity's queue
        /// does.
        /// </summary>
        public AnimationState PlayQueued(string name, QueueMode queue = QueueMode.CompleteOthers) { Play(name); return State(name); }
        public void Stop() { foreach (AnimationState s in states.Values) s.playing = false; }
        public void Stop(string name) { if (states.TryGetValue(name, out AnimationState s)) s.playing = false; }
        public void Sample() { }
        public IEnumerator<AnimationState> GetEnumerator() => clips.Where(c => c != null).Select(c => State(c.name)).GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        internal static void TickAll(float dt)
        {
            foreach (Animation a in playingAnimations.ToArray())
            {
                if (a.destroyed) { playingAnimations.Remove(a); continue; }
                if (!a.enabled || !a.gameObject.activeInHierarchy) continue;
                foreach (AnimationState s in a.states.Values)
                {
                    if (!s.playing) continue;
                    s.time += dt * s.speed;
                    WrapMode w = s.wrapMode == WrapMode.Default ? a.wrapMode : s.wrapMode;
                    if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) continue;
                    if (s.speed >= 0 && s.time >= s.length) { s.time = s.length; s.playing = false; }
                    else if (s.speed < 0 && s.time <= 0f) { s.time = 0f; s.playing = false; }
                }
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public bool loop { get; internal set; }
        public int fullPathHash => Animator.StringToHash(stateName ?? "");
        public int shortNameHash => fullPathHash;
        public bool IsName(string name) => stateName == name;
        /// <summary>A state's tag is its name without a trailing number: "WeaponSelect2" is tagged "WeaponSelect".</summary>
        public bool IsTag(string tag) => (stateName ?? "").TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9') == tag;
    }

    /// <summary>Keeps its parameters and the state last played; a state runs one second per loop.</summary>
    public class Animator : Behaviour
    {
        static readonly List<Animator> all = new List<Animator>();
        public Animator() { all.Add(this); }
        /// <summary>Runs the state time of every live animator on by the frame's time.</summary>
        internal static void TickAll(float dt)
        {
            all.RemoveAll(a => a.destroyed);
            foreach (Animator a in all.ToArray())
                if (a.enabled && a.gameObject != null && a.gameObject.activeInHierarchy) a.stateTime += dt * a.speed;
        }
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";
        float stateTime;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public Avatar avatar { get; set; }
        public static int StringToHash(string name) { unchecked { int h = 17; foreach (char c in name) h = h * 31 + c; return h; } }
        /// <summary>
        /// Nothing consumes a trigger here, so it stays true until ResetTrigger; in Unity a
        /// transition that uses it resets it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetTrigger(int id) => parameters[id.ToString()] = true;
        public void ResetTrigger(string name) => parameters[name] = false;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetBool(int id, bool value) => parameters[id.ToString()] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetFloat(int id, float value) => parameters[id.ToString()] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetInteger(int id, int value) => parameters[id.ToString()] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { state = stateName; stateTime = normalizedTime; }
        /// <summary>
        /// The state name becomes the decimal text of the hash, so IsName with the real name is
        /// false afterwards, unlike Unity.
        /// </summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) => Play(stateNameHash.ToString(), layer, normalizedTime);
        public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f) => Play(stateName, layer, normalizedTime);
        public void CrossFadeInFixedTime(string stateName, float transitionDuration, int layer = -1, float fixedTime = 0f) => Play(stateName, layer, 0f);
        public void Rebind() { parameters.Clear(); state = ""; }
        public void Update(float deltaTime) { stateTime += deltaTime * speed; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { stateName = state, normalizedTime = stateTime, length = 1f };
        public bool IsInTransition(int layerIndex) => false;
    }
    public class Avatar : Object { }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    /// <summary>Evaluates its keys with Hermite interpolation, as Unity does.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public WrapMode preWrapMode { get; set; }
        public WrapMode postWrapMode { get; set; }
        public AnimationCurve() { keys = new Keyframe[0]; }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys.OrderBy(k => k.time).ToArray(); }
        public int length => keys.Length;
        public Keyframe this[int index] => keys[index];
        /// <summary>
        /// A key at a time already present is added again; Unity refuses it and returns -1.
        /// </summary>
        public int AddKey(float time, float value) { keys = keys.Concat(new[] { new Keyframe(time, value) }).OrderBy(k => k.time).ToArray(); return Array.FindIndex(keys, k => k.time == time); }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float t = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
        }
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
            => new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        public static AnimationCurve Constant(float timeStart, float timeEnd, float value)
            => new AnimationCurve(new Keyframe(timeStart, value), new Keyframe(timeEnd, value));
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            // preWrapMode and postWrapMode are ignored and the curve is clamped at its ends; Unity
            // applies them outside the keys.
            if (time <= keys[0].time) return keys[0].value;
            if (time >= keys[keys.Length - 1].time) return keys[keys.Length - 1].value;
            int i = 0;
            while (keys[i + 1].time < time) i++;
            Keyframe a = keys[i], b = keys[i + 1];
            float dt = b.time - a.time, t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
            return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * a.outTangent * dt + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * b.inTangent * dt;
        }
    }
}
