// Stand-in for the Unity player, the host side of UnityEngine's stand-in: what the example and the tests
// do in the player's place. It keeps the scene, runs frames, and presses the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Player
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> running = new List<(MonoBehaviour, IEnumerator)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> started = new List<(MonoBehaviour, IEnumerator)>();

        // Scene builders for Application.LoadLevel, by scene name.
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        // The scene that Application.LoadLevel asked for, loaded at the next frame.
        internal static string loading;

        // One frame: the scene asked for is loaded, then Start on each new enabled script, Update on each
        // enabled script, then each coroutine goes on to its next yield. A script added during the frame
        // starts in the next one.
        public static void Frame()
        {
            if (loading != null)
            {
                scene.Clear();
                Scenes[loading]();
                Application.loadedLevelName = loading;
                loading = null;
            }
            var scripts = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var script in scripts.Where(s => s.enabled && !s.started))
            {
                script.started = true;
                // Only Start and Update are called; Unity also calls Awake, OnEnable, LateUpdate
                // and more.
                Call(script, "Start");
            }
            foreach (var script in scripts.Where(s => s.started))
                if (script.enabled && scene.Contains(script.gameObject)) Call(script, "Update");
            // A yielded value is ignored: the coroutine resumes next frame, where Unity waits as
            // the value asks.
            running.RemoveAll(c => !scene.Contains(c.owner.gameObject) || !Run(c.routine.MoveNext));
            running.AddRange(started);
            started.Clear();
        }

        // Frames for that many seconds, at the pace of the clock, as the player plays them.
        public static void Play(float seconds)
        {
            for (float t = 0; t < seconds; t += Time.deltaTime)
            {
                Frame();
                Thread.Sleep((int)(Time.deltaTime * 1000));
            }
        }

        // The screen pressed, or released, at a screen point for one frame.
        public static void Press(Vector3 screenPoint) => Mouse(screenPoint, ref Input.pressed);
        public static void Release(Vector3 screenPoint) => Mouse(screenPoint, ref Input.released);

        static void Mouse(Vector3 screenPoint, ref bool button)
        {
            Input.mousePosition = screenPoint;
            button = true;
            Frame();
            button = false;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Run(routine.MoveNext)) started.Add((owner, routine));
        }

        static void Call(MonoBehaviour script, string methodName)
        {
            var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) Invoke(script, method, null);
        }

        internal static void Invoke(MonoBehaviour script, MethodInfo method, object[] arguments) =>
            Run(() => { method.Invoke(script, arguments); return true; });

        // A script that throws is logged, and the frame goes on.
        internal static bool Run(Func<bool> step)
        {
            try
            {
                return step();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.Log(e.GetType().Name + ": " + e.Message);
                return false;
            }
        }
    }
}
