// Stand-in for the Unity engine, not Unity's code: the clock and the frame loop that runs the
// scripts' messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float time => (float)now;
        public static float timeSinceLevelLoad => (float)now;

        internal static void Advance(float frameTime)
        {
            frameCount++;
            deltaTime = frameTime * timeScale;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = 0;
            frameCount = 0;
            deltaTime = 0f;
            timeScale = 1f;
        }
    }

    /// <summary>
    /// Not part of Unity's API: the stand-in's frame loop, which the example and the tests drive as
    /// the engine would. Each frame lasts 0.02 s of real time, scaled by Time.timeScale.
    /// </summary>
    public static class EngineLoop
    {
        private const float frameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object target, double time)> doomed = new List<(Object, double)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Starts a clean scene, as at launch: no objects, the clock at zero, no saved prefs, the
        /// default sky, no ad service.
        /// </summary>
        public static void NewScene()
        {
            foreach (GameObject o in objects.ToList())
            {
                Kill(o);
            }
            doomed.Clear();
            Time.Reset();
            PlayerPrefs.DeleteAll();
            RenderSettings.Reset();
            Resources.assets.Clear();
            Random.InitState(0);
            Advertisement.Reset();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / frameTime); i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// Start for new scripts, FixedUpdate (not while time stands still), Update, the engine's
        /// own work, coroutines, OnGUI, then the destroys that are due.
        /// </summary>
        public static void Frame()
        {
            Time.Advance(frameTime);
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                if (Call(behaviour, "Start") is IEnumerator routine)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            if (Time.timeScale > 0f)
            {
                Send("FixedUpdate");
            }
            Send("Update");
            foreach (Component component in Live<Component>())
            {
                component.Tick(Time.deltaTime);
            }
            foreach (Coroutine coroutine in Live<MonoBehaviour>().SelectMany(b => b.routines).ToList())
            {
                if (coroutine.Due)
                {
                    coroutine.Step();
                }
            }
            Send("OnGUI");
            foreach (var doom in doomed.Where(d => d.time <= Time.now + 1e-6).ToList())
            {
                doomed.Remove(doom);
                Kill(doom.target);
            }
        }

        internal static List<T> Live<T>() where T : Component
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        private static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.enabled && b.started))
            {
                Call(behaviour, message);
            }
        }

        /// <summary>
        /// Calls a script's method by name, whatever its access; an exception is logged, as the
        /// engine does.
        /// </summary>
        internal static object Call(Component target, string method, object value = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                methods[(type, method)] = info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                return info?.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        private static void Kill(Object target)
        {
            if (target is GameObject o)
            {
                foreach (Transform child in o.transform.children.ToList())
                {
                    Kill(child.gameObject);
                }
                o.transform.parent?.children.Remove(o.transform);
                objects.Remove(o);
                o.components.ForEach(c => c.destroyed = true);
            }
            else if (target is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            target.destroyed = true;
        }
    }
}
