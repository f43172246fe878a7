// Stand-in for the Unity player's frame loop, called by the host: Start once before the first
// Update of an active behaviour, Update, coroutines, LateUpdate, end of frame, then destroys.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> Colliders = new List<Collider>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Object> DestroyQueue = new List<Object>();

        /// <summary>While above zero (scene building, cloning) no message is sent.</summary>
        internal static int Suppress = 1;

        internal static int FrameCount { get; private set; }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour b)
            {
                Behaviours.Add(b);
                // No Awake is ever sent in this stub, so an added behaviour gets only OnEnable;
                // Unity sends Awake first, then OnEnable.
                if (Suppress == 0 && b.gameObject.activeInHierarchy) b.Call("OnEnable");
            }
            if (c is Collider col) Colliders.Add(col);
        }

        /// <summary>The scene is built: every active behaviour gets OnEnable, and messages flow from now on.</summary>
        public static void Load()
        {
            Suppress = 0;
            foreach (var b in Behaviours.ToArray())
                if (b.gameObject.activeInHierarchy && b.enabled) b.Call("OnEnable");
        }

        internal static void SetHierarchyActive(GameObject go, bool active)
        {
            if (Suppress > 0) return;
            foreach (var c in go.Components.ToArray())
            {
                if (!(c is MonoBehaviour b) || !b.enabled || b.Destroyed) continue;
                if (!active) Coroutines.RemoveAll(r => r.Owner == b);
                b.Call(active ? "OnEnable" : "OnDisable");
            }
            foreach (var child in go.transform.Children.ToArray())
                if (child.gameObject.activeSelf) SetHierarchyActive(child.gameObject, active);
        }

        public static void Frame(float deltaTime)
        {
            FrameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var b in Behaviours.ToArray())
            {
                if (b.Started || !Live(b)) continue;
                b.Started = true;
                var routine = b.Call("Start") as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
            }
            Send("Update");
            Resume(c => c.Wait == null || c.Wait is WaitForSeconds && Time.time >= c.Until);
            Send("LateUpdate");
            Resume(c => c.Wait is WaitForEndOfFrame);
            // Delayed destroys run here, after the end-of-frame coroutines have resumed. Unity
            // finishes them after the Update loop and before rendering, so before those coroutines
            // resume.
            foreach (var o in DestroyQueue.ToArray()) DestroyNow(o);
            DestroyQueue.Clear();
            Input.EndFrame();
        }

        private static bool Live(MonoBehaviour b)
        {
            return !b.Destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static void Send(string message)
        {
            foreach (var b in Behaviours.ToArray())
                if (b.Started && Live(b)) b.Call(message);
        }

        private static void Resume(Predicate<Coroutine> ready)
        {
            foreach (var c in Coroutines.ToArray())
            {
                if (c.Frame == FrameCount && !(c.Wait is WaitForEndOfFrame) || !Coroutines.Contains(c) || !ready(c)) continue;
                if (!Step(c)) Coroutines.Remove(c);
            }
        }

        /// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
        internal static bool Step(Coroutine c)
        {
            try
            {
                if (!c.Routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            c.Wait = c.Routine.Current;
            c.Frame = FrameCount;
            var wait = c.Wait as WaitForSeconds;
            if (wait != null) c.Until = Time.time + wait.Seconds;
            return true;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.Destroyed) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = obj as Component;
                if (c != null)
                {
                    Forget(c);
                    c.gameObject.Components.Remove(c);
                }
                obj.Destroyed = true;
                return;
            }
            foreach (var child in go.transform.Children.ToArray()) DestroyNow(child.gameObject);
            foreach (var c in go.Components.ToArray()) Forget(c);
            go.transform.SetParentLocal(null);
            go.Destroyed = true;
        }

        private static void Forget(Component c)
        {
            if (c is MonoBehaviour b)
            {
                Coroutines.RemoveAll(r => r.Owner == b);
                // This stub sends OnDestroy even to a behaviour that was never active, and sends
                // no OnDisable first. Unity sends OnDisable to an active behaviour before
                // OnDestroy, and sends OnDestroy only to objects that have been active.
                b.Call("OnDestroy");
                Behaviours.Remove(b);
            }
            if (c is Collider col) Colliders.Remove(col);
            c.Destroyed = true;
        }
    }
}
