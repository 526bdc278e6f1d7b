// Stand-in for the Unity engine's player loop: the scene's objects, Start and Update each frame,
// Invoke and coroutines on scaled time. The host calls Frame or Run, and Clear for a new scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Pending> waiting = new List<Pending>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double time, due;
        static int frame;

        class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double at;
            public int frame;
        }

        internal static void Later(MonoBehaviour owner, string method, IEnumerator routine, float delay)
        {
            Pending pending = new Pending { owner = owner, method = method, routine = routine, at = time + delay, frame = frame };
            waiting.Add(pending);
            if (routine != null)
            {
                Resume(pending);
            }
        }

        // A coroutine runs to its next yield; WaitForSeconds counts scaled time, anything else a frame.
        static void Resume(Pending pending)
        {
            bool more;
            try
            {
                more = pending.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                more = false;
            }
            pending.at = time + (pending.routine.Current is WaitForSeconds w ? w.seconds : 0);
            pending.frame = frame;
            if (!more)
            {
                waiting.Remove(pending);
            }
        }

        internal static void Activated(GameObject o, bool active)
        {
            foreach (Component c in o.components.ToArray())
            {
                if (c is MonoBehaviour m && active)
                {
                    m.Enable();
                }
                else if (c is MonoBehaviour stopped)
                {
                    // Deactivation only ends the scripts' coroutines; no OnDisable is called,
                    // unlike Unity, which calls it on each enabled script that goes inactive.
                    waiting.RemoveAll(pending => pending.owner == stopped && pending.routine != null);
                }
            }
            foreach (Transform child in o.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    Activated(child.gameObject, active);
                }
            }
        }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject o in objects.ToArray())
            {
                foreach (Component c in o.components)
                {
                    if (c is MonoBehaviour m)
                    {
                        running.Add(m);
                    }
                }
            }
            return running;
        }

        public static void Frame()
        {
            due = Math.Max(due + step, clock.Elapsed.TotalSeconds);
            Thread.Sleep(TimeSpan.FromSeconds(Math.Max(0, due - clock.Elapsed.TotalSeconds)));
            frame++;
            // deltaTime is always the fixed step times timeScale, 0.02 at scale 1, where Unity's
            // measures the frame that passed.
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            List<MonoBehaviour> scripts = Running();
            foreach (MonoBehaviour m in scripts)
            {
                if (!m.started && m.enabled && m.gameObject.activeInHierarchy)
                {
                    m.started = true;
                    m.Call("Start");
                }
            }
            foreach (MonoBehaviour m in scripts)
            {
                if (m.started && m.enabled && m.gameObject.activeInHierarchy)
                {
                    m.Call("Update");
                }
            }
            foreach (Pending pending in waiting.ToArray())
            {
                if (pending.frame >= frame || pending.at > time + 1e-6 || !waiting.Contains(pending))
                {
                    continue;
                }
                if (pending.routine != null)
                {
                    Resume(pending);
                }
                else if (waiting.Remove(pending) && pending.owner.Method(pending.method) == null)
                {
                    Debug.LogError("Trying to Invoke method: " + pending.owner.GetType().Name + "." + pending.method + " couldn't be called.");
                }
                else
                {
                    pending.owner.Call(pending.method);
                }
            }
            SceneManager.Tick();
            Input.keysDown.Clear();
            Input.wasHeld = Input.mouseHeld;
        }

        // Frames for the given seconds at a fixed step, in real time.
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / step); i++)
            {
                Frame();
            }
        }

        public static void Clear()
        {
            // Objects are only marked destroyed; no OnDisable or OnDestroy runs, unlike Unity when
            // a scene's objects are destroyed.
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            waiting.Clear();
            SceneManager.loading.Clear();
        }
    }
}
