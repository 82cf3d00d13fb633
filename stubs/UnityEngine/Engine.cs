// Stand-in for the Unity player loop: the world's objects, life-cycle calls, frames, coroutines,
// destruction and scene loading. The host (example/) registers scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static float step = 1f / 60f;
        internal static int frame;
        internal static string sceneName = string.Empty;
        static long serials;
        static int building;
        static string requestedScene;
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<GameObject> pending = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static long NextSerial() { return ++serials; }

        // ---- host side ----

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // Objects made inside build come alive together when it returns, as a scene file's do.
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building > 0) return;
            GameObject[] made = pending.ToArray();
            pending.Clear();
            foreach (GameObject go in made) if (!go.isTemplate && !go.destroyed) SetLive(go);
            foreach (GameObject go in made) if (go.live) Wake(go);
        }

        // A prefab template: kept out of the world, never alive; its copies are.
        public static GameObject MakePrefab(GameObject go)
        {
            MarkTemplate(go);
            roots.Remove(go);
            return go;
        }

        static void MarkTemplate(GameObject go)
        {
            go.isTemplate = true;
            foreach (Transform child in go.transform) MarkTemplate(child.gameObject);
        }

        public static void LoadSceneNow(string name)
        {
            requestedScene = name;
            SwitchScene();
        }

        public static void Frame()
        {
            RunStarts();
            // FixedUpdate and the physics step run exactly once per frame with the frame's own
            // step. Unity runs them zero or more times a frame on a separate fixed timestep, which
            // is 0.02 seconds by default.
            Broadcast("FixedUpdate");
            Physics2D.Simulate(step);
            Broadcast("Update");
            StepCoroutines();
            Broadcast("LateUpdate");
            EndFrame();
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / step));
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed && b.gameObject.live) Invoke(b, "OnApplicationPause", paused);
        }

        // Clears the whole world, kept objects too, and restarts game time.
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear();
            pending.Clear();
            behaviours.Clear();
            coroutines.Clear();
            doomed.Clear();
            requestedScene = null;
            sceneName = string.Empty;
            frame = 0;
            Input.Reset();
            Physics2D.Reset();
        }

        public static IEnumerable<GameObject> Roots() { return roots.Where(r => r.live).ToArray(); }

        // ---- engine side ----

        internal static void Adopt(GameObject go)
        {
            if (go.transform.parent == null) roots.Add(go);
            if (building > 0) { pending.Add(go); return; }
            if (go.transform.parent != null && !go.transform.parent.gameObject.live) return;
            SetLive(go);
            Wake(go);
        }

        static void SetLive(GameObject go)
        {
            go.live = true;
            foreach (Transform child in go.transform) if (!child.gameObject.destroyed) SetLive(child.gameObject);
        }

        internal static void Reparented(GameObject go)
        {
            if (go == null || go.isTemplate || !(go.live || pending.Contains(go) || roots.Contains(go))) return;
            if (go.transform.parent == null) { if (!roots.Contains(go)) roots.Add(go); }
            else roots.Remove(go);
            if (go.transform.parent != null && go.transform.parent.gameObject.live && !go.live && building == 0)
            {
                SetLive(go);
                Wake(go);
            }
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (GameObject root in roots.ToArray())
                if (root.live)
                    foreach (GameObject go in Walk(root)) yield return go;
        }

        static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
                foreach (GameObject g in Walk(child.gameObject)) yield return g;
        }

        internal static void Wake(GameObject go)
        {
            if (!go.live || go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.awoken || b.destroyed) continue;
                b.awoken = true;
                behaviours.Add(b);
                // Only Awake is sent here, never OnEnable. Unity calls OnEnable right after Awake
                // on each enabled behaviour of an active object.
                Invoke(b, "Awake");
            }
            foreach (Transform child in go.transform) Wake(child.gameObject);
        }

        static bool Running(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.live && b.gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                MonoBehaviour[] waiting = behaviours.Where(b => !b.started && Running(b)).ToArray();
                if (waiting.Length == 0) return;
                foreach (MonoBehaviour b in waiting)
                {
                    if (b.started || !Running(b)) continue;
                    b.started = true;
                    Invoke(b, "Start");
                }
            }
        }

        static void Broadcast(string callback)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Running(b)) Invoke(b, callback);
        }

        static void Invoke(MonoBehaviour b, string callback, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), callback, args.Length == 0 ? null : args[0]);
            if (m != null && m.GetParameters().Length == args.Length) Call(b, m, args);
        }

        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            string key = type.FullName + "." + name + (value == null ? "/0" : "/1");
            if (methods.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                MethodInfo[] named = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                found = named.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1)) ?? named.FirstOrDefault();
            }
            methods[key] = found;
            return found;
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            try { return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture); }
            catch (Exception) { return value; }
        }

        // An exception in a callback prints as Unity's console does, and the frame goes on.
        internal static void Call(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e)
            {
                co.done = true;
                Debug.LogException(e);
                return;
            }
            object current = co.routine.Current;
            co.resumeFrame = frame + 1;
            co.resumeAt = current is WaitForSeconds w ? frame * (double)step + w.seconds - 1e-4 : 0;
            co.waitingFor = current as Coroutine;
            if (current is IEnumerator nested) co.waitingFor = StartCoroutine(co.owner, nested);
        }

        static void StepCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (frame < co.resumeFrame || frame * (double)step < co.resumeAt) continue;
                if (co.waitingFor != null && !co.waitingFor.done) continue;
                Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (Coroutine co in coroutines)
                if (co.owner.gameObject == null || !co.owner.gameObject.activeInHierarchy) co.done = true;
        }

        // ---- destruction and scenes ----

        internal static void QueueDestroy(Object obj, float due) { doomed.Add(new KeyValuePair<Object, float>(obj, due)); }

        /// <summary>
        /// Destruction here sends no OnDisable or OnDestroy to the object's behaviours. Unity calls
        /// OnDestroy on each behaviour that had been awoken.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                Kill(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            foreach (Transform child in go.transform) Kill(child.gameObject);
            go.destroyed = true;
            go.live = false;
            foreach (Component c in go.components) c.destroyed = true;
        }

        internal static void RequestScene(string name) { requestedScene = name; }

        static void EndFrame()
        {
            float now = Time.time + 1e-4f;
            foreach (var entry in doomed.Where(d => d.Value <= now).ToArray())
            {
                doomed.Remove(entry);
                DestroyNow(entry.Key);
            }
            behaviours.RemoveAll(b => b.destroyed);
            if (requestedScene != null) SwitchScene();
            Input.EndFrame();
            frame++;
        }

        static void SwitchScene()
        {
            string name = requestedScene;
            requestedScene = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject root in roots.ToArray()) if (!root.keepOnLoad) DestroyNow(root);
            doomed.RemoveAll(d => Object.IsNull(d.Key));
            behaviours.RemoveAll(b => b.destroyed);
            sceneName = name;
            Build(build);
        }
    }
}
