// Stand-in for the Unity player loop: the running scene's objects, lifecycle messages (Awake,
// OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke, destroy at the
// end of the frame and scene loads. One frame is a fixed 1/30 s of game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const float FrameTime = 1f / 30f;
        static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        internal static AsyncOperation pendingLoad;
        internal static int pendingScene = -1;
        internal static int loadedScene = -1;

        class InvokeEntry { public MonoBehaviour target; public string method; public float at; public float repeat; }

        internal static IEnumerable<GameObject> SceneObjects() => sceneObjects.ToArray();
        internal static IEnumerable<GameObject> Roots() => sceneObjects.Where(g => g.transform.parent == null).ToArray();

        internal static void Attach(GameObject go)
        {
            if (go.inScene) return;
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                GameObject g = t.gameObject;
                if (g.inScene) continue;
                g.inScene = true;
                sceneObjects.Add(g);
            }
            Refresh(go);
        }

        internal static void Refresh(GameObject go)
        {
            if (!go.inScene || go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (!behaviours.Contains(mb)) behaviours.Add(mb);
                if (active && !mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null);
                }
                if (mb.destroyed || go.destroyed) return;
                bool live = go.activeInHierarchy && mb.enabled;
                if (live && !mb.live) { mb.live = true; Call(mb, "OnEnable", null); }
                else if (!live && mb.live) { mb.live = false; Call(mb, "OnDisable", null); }
                if (!go.activeInHierarchy) StopCoroutines(mb, co => true);
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf || !active) Refresh(child.gameObject);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (destroyQueue.Any(p => ReferenceEquals(p.Key, obj))) return;
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                go.transform.SetParentRaw(null);
                go.transform.destroyed = true;
                go.destroyed = true;
                sceneObjects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb)
                {
                    if (mb.live) { mb.live = false; Call(mb, "OnDisable", null); }
                    if (mb.awoken) Call(mb, "OnDestroy", null);
                    StopCoroutines(mb, co => true);
                    invokes.RemoveAll(i => i.target == mb);
                    behaviours.Remove(mb);
                }
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name + argc), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.IsGenericMethodDefinition);
            methods[(type, name + argc)] = m;
            return m;
        }

        internal static object Invoke(MonoBehaviour target, string name, object arg, out bool found)
        {
            MethodInfo m = (arg != null ? FindMethod(target.GetType(), name, 1) : null) ?? FindMethod(target.GetType(), name, 0)
                ?? FindMethod(target.GetType(), name, 1);
            found = m != null;
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static bool Call(MonoBehaviour target, string name, object arg)
        {
            object result = Invoke(target, name, arg, out bool found);
            // Any message that returns an IEnumerator is started as a coroutine here, Update
            // included. Unity allows this only for messages such as Start and reports an error for
            // a coroutine Update.
            if (result is IEnumerator routine && !target.destroyed) StartCoroutine(target, routine, name);
            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == owner && which(co)) { co.done = true; coroutines.Remove(co); }
        }

        static void Advance(Coroutine co)
        {
            co.stepFrame = Time.frameCount;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; co.stack.Clear(); }
                if (!more)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested && !(current is CustomYieldInstruction) && !(current is WWW))
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = current;
                if (current is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
                if (current is WaitForSecondsRealtime wr) co.resumeAt = Time.realtimeSinceStartup + wr.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            switch (co.wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= co.resumeAt - 1e-5f;
                case WaitForSecondsRealtime _: return !endOfFrame && Time.realtimeSinceStartup >= co.resumeAt - 1e-5f;
                case Coroutine other: return !endOfFrame && other.done;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                case WWW www: return !endOfFrame && www.isDone;
                case CustomYieldInstruction cy: return !endOfFrame && !cy.keepWaiting;
                default: return !endOfFrame;
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.stepFrame == Time.frameCount && !endOfFrame) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) continue;
                if (Ready(co, endOfFrame)) Advance(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
            => invokes.Add(new InvokeEntry { target = target, method = method, at = Time.time + time, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour target, string method)
            => invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour target, string method)
            => invokes.Any(i => i.target == target && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (Time.time < e.at - 1e-5f || !invokes.Contains(e)) continue;
                if (e.repeat >= 0) e.at += Mathf.Max(e.repeat, FrameTime); else invokes.Remove(e);
                if (!e.target.destroyed && e.target.gameObject.activeInHierarchy) Call(e.target, e.method, null);
            }
        }

        static void ForLive(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.live && !mb.destroyed) Call(mb, message, null);
        }

        /// <summary>One frame of the player loop.</summary>
        internal static void Frame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.live && !mb.started && !mb.destroyed) { mb.started = true; Call(mb, "Start", null); }
            // FixedUpdate runs exactly once per frame here. Unity runs it zero or more times per
            // frame on its own fixed timestep.
            ForLive("FixedUpdate");
            Collider.StepTriggers();
            ForLive("Update");
            StepCoroutines(false);
            RunInvokes();
            ForLive("LateUpdate");
            AudioSource.TickAll(Time.deltaTime);
            // Animations advance after LateUpdate here. Unity evaluates them after Update and
            // before LateUpdate.
            Animation.TickAll(Time.deltaTime);
            Animator.TickAll(Time.deltaTime);
            StepCoroutines(true);
            foreach (var p in destroyQueue.ToArray())
                if (p.Value <= Time.time + 1e-5f) { destroyQueue.Remove(p); DestroyNow(p.Key); }
            if (pendingScene >= 0 && (pendingLoad == null || pendingLoad.allowSceneActivation)) LoadPendingScene();
        }

        internal static void RequestScene(int index, AsyncOperation op)
        {
            if (!scenes.ContainsKey(index)) { Debug.LogError("Scene " + index + " couldn't be loaded: it is not registered."); return; }
            pendingScene = index;
            pendingLoad = op;
            if (op != null) op.progress = 0.9f;
        }

        internal static void LoadPendingScene()
        {
            int index = pendingScene;
            AsyncOperation op = pendingLoad;
            pendingScene = -1;
            pendingLoad = null;
            foreach (GameObject root in Roots()) if (!root.keepOnLoad) DestroyNow(root);
            destroyQueue.RemoveAll(p => p.Key.destroyed);
            loadedScene = index;
            scenes[index].Value();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.live && !mb.destroyed) Invoke(mb, "OnLevelWasLoaded", index, out _);
            if (op != null) { op.progress = 1f; op.isDone = true; }
        }

        internal static void Quit()
        {
            ForLive("OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float resumeAt;
        internal int stepFrame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
        /// <summary>
        /// This is always false here, unlike Unity, where it stays true until the real time has
        /// passed. The wait is done instead by Ready in the loop, which compares
        /// realtimeSinceStartup with resumeAt.
        /// </summary>
        public override bool keepWaiting => false;
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// Ready has no case for this, so it falls to the default and resumes after the next frame's
    /// Update, like yield return null. Unity resumes it right after FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        /// <summary>
        /// Nothing in this stub reads priority. In Unity it orders pending asynchronous operations.
        /// </summary>
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
