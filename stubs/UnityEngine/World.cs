// Stand-in for the engine's player loop: the scene's objects, activation, the frame loop, destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>The host's handle on the engine: run frames, clear the world, choose the data folder.</summary>
    public static class EngineHost
    {
        /// <summary>Runs the given number of frames of simulated time (0.02 s each).</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) World.Frame();
        }

        /// <summary>Destroys every object, kept ones included, and starts time again from zero.</summary>
        public static void ClearWorld()
        {
            World.Clear();
        }

        /// <summary>The folder behind Application.persistentDataPath (PlayerPrefs live there).</summary>
        public static void SetPersistentDataPath(string path)
        {
            Application.persistentDataPathValue = path;
            PlayerPrefs.Reload();
        }
    }

    static class World
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> doomed = new List<Object>();

        public static IEnumerable<GameObject> AllSceneObjects()
        {
            var stack = new Stack<Transform>(roots.Select(r => r.transform).Reverse());
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        /// <summary>Puts an object under a parent, or at the scene's root when parent is null.</summary>
        public static void Adopt(GameObject go, Transform parent)
        {
            Transform t = go.transform;
            if (t.parentValue != null) t.parentValue.children.Remove(t);
            else roots.Remove(go);
            t.parentValue = parent;
            if (parent != null) parent.children.Add(t);
            else roots.Add(go);
            foreach (Component c in AllComponents(go))
                if (c is MonoBehaviour mb && !behaviours.Contains(mb)) behaviours.Add(mb);
            Refresh(go);
        }

        static IEnumerable<Component> AllComponents(GameObject go)
        {
            foreach (Component c in go.components) yield return c;
            foreach (Transform child in go.transform.children)
                foreach (Component c in AllComponents(child.gameObject)) yield return c;
        }

        public static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (c.gameObject.activeState) Activate(mb);
        }

        static bool InScene(GameObject go)
        {
            Transform t = go.transform;
            return t.parentValue == null ? roots.Contains(go) && !go.destroyed : t.parentValue.gameObject.activeState;
        }

        /// <summary>Recomputes active-in-hierarchy below go and runs Awake/OnEnable/OnDisable as it changes.</summary>
        public static void Refresh(GameObject go)
        {
            bool now = go.activeSelfValue && InScene(go);
            if (now == go.activeState) return;
            go.activeState = now;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (now) Activate(mb);
                    else Deactivate(mb, true);
                }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        public static void Refresh(MonoBehaviour mb)
        {
            if (!mb.gameObject.activeState) return;
            if (mb.enabledValue) Activate(mb);
            else Deactivate(mb, false);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabledValue && !mb.enabledCalled && mb.gameObject.activeState && !mb.destroyed)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb, bool objectOff)
        {
            if (mb.enabledCalled)
            {
                mb.enabledCalled = false;
                Call(mb, "OnDisable");
            }
            if (objectOff) mb.StopAllCoroutines();
        }

        static void Call(MonoBehaviour mb, string method)
        {
            var m = Messages.Find(mb.GetType(), method, 0);
            if (m != null) Messages.Call(mb, m, null);
        }

        /// <summary>Object.Destroy: the object goes at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            doomed.Add(obj);
        }

        public static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray())
                    if (!(c is Transform)) DestroyNow(c);
                Transform t = go.transform;
                if (t.parentValue != null) t.parentValue.children.Remove(t);
                else roots.Remove(go);
                go.activeState = false;
                go.destroyed = true;
                t.destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb)
                {
                    Deactivate(mb, true);
                    if (mb.awoken) Call(mb, "OnDestroy");
                    mb.CancelInvoke();
                    behaviours.Remove(mb);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        /// <summary>Application.LoadLevel: every object not kept by DontDestroyOnLoad goes.</summary>
        public static void LoadLevel()
        {
            foreach (GameObject go in roots.ToArray())
                if (!go.keepOnLoad) DestroyNow(go);
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                var m = Messages.Find(mb.GetType(), "OnLevelWasLoaded", 1);
                if (m != null && mb.gameObject.activeState) Messages.Call(mb, m, new object[] { Application.loadedLevel });
            }
        }

        public static void Clear()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear();
            behaviours.Clear();
            doomed.Clear();
            Time.Reset();
            PlayerPrefs.Reload();
        }

        static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabledValue && mb.gameObject.activeState;
        }

        static void Each(MonoBehaviour[] list, string method)
        {
            foreach (MonoBehaviour mb in list)
                if (Live(mb) && mb.started) Call(mb, method);
        }

        public static void Frame()
        {
            Time.Advance();
            for (int round = 0; round < 10; round++)
            {
                MonoBehaviour[] waiting = behaviours.Where(mb => !mb.started && Live(mb)).ToArray();
                if (waiting.Length == 0) break;
                foreach (MonoBehaviour mb in waiting)
                {
                    if (mb.started || !Live(mb)) continue;
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            MonoBehaviour[] all = behaviours.ToArray();
            // FixedUpdate runs exactly once per frame on the fixed 0.02 s step. Unity runs it zero
            // or more times per frame, depending on how much time has passed.
            Each(all, "FixedUpdate");
            Each(all, "Update");
            foreach (MonoBehaviour mb in all)
                if (!mb.destroyed && mb.gameObject.activeState) RunInvokes(mb);
            foreach (MonoBehaviour mb in all)
                foreach (Coroutine co in mb.coroutines.ToArray()) Coroutines.Tick(co);
            Each(all, "LateUpdate");
            foreach (Object d in doomed.ToArray())
            {
                doomed.Remove(d);
                DestroyNow(d);
            }
        }

        static void RunInvokes(MonoBehaviour mb)
        {
            foreach (MonoBehaviour.Invocation inv in mb.invocations.ToArray())
            {
                if (inv.at > Time.time + 0.0001f || !mb.invocations.Contains(inv)) continue;
                if (inv.repeat > 0f) inv.at += inv.repeat;
                else mb.invocations.Remove(inv);
                var m = Messages.Find(mb.GetType(), inv.method, 0);
                if (m != null) Messages.Call(mb, m, null);
                else Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called.");
            }
        }
    }

    static class Coroutines
    {

        public static void Stop(Coroutine co)
        {
            co.done = true;
            co.owner.coroutines.Remove(co);
        }

        public static void Tick(Coroutine co)
        {
            if (co.done || co.lastFrame == Time.frameCount) return;
            if (co.waitingFor is WWW www && !www.isDone) return;
            if (co.waitingFor is Coroutine inner && !inner.done) return;
            if (co.resumeAt > Time.time + 0.0001f) return;
            Advance(co);
        }

        /// <summary>Runs the routine to its next yield and records what it waits for.</summary>
        public static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                co.lastFrame = Time.frameCount;
                co.waitingFor = null;
                co.resumeAt = 0f;
                bool more;
                try { more = co.routine.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    more = false;
                }
                if (!more)
                {
                    Stop(co);
                    return;
                }
                object current = co.routine.Current;
                if (current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                else if (current is WWW www)
                {
                    co.waitingFor = www;
                    if (www.isDone) continue;
                }
                else if (current is Coroutine inner)
                {
                    co.waitingFor = inner;
                    if (inner.done) continue;
                }
                else if (current is IEnumerator nested)
                {
                    Coroutine child = co.owner.StartCoroutine(nested);
                    co.waitingFor = child;
                    if (child.done) continue;
                }
                return;
            }
        }
    }
}
