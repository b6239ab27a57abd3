// A stand-in for the Unity engine (not Unity's code): the player loop that the host drives, the scene
// list and build settings, time, input, random numbers and the plain value types.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        /// <summary>The build settings: the builder of scene i is scenes[i].</summary>
        public static readonly List<Action> scenes = new List<Action>();
        /// <summary>The objects of the current scene.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static int scene = -1;
        public static long frame;

        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static int requested = -1;

        internal class Invoke { public MonoBehaviour target; public string method; public float due, rate; }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour b) behaviours.Add(b);
            Physics2D.Register(c);
        }

        /// <summary>Starts the host afresh: time and input at zero, scene i built.</summary>
        public static void Start(int i)
        {
            frame = 0;
            Input.Reset();
            Load(i);
        }

        static void Load(int i)
        {
            foreach (GameObject o in objects) Gone(o);
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            Physics2D.Clear();
            scene = i;
            scenes[i]();
        }

        static void Gone(GameObject o)
        {
            o.destroyed = true;
            foreach (Component c in o.components) c.destroyed = true;
        }

        /// <summary>Runs one frame of 0.02 s.</summary>
        public static void Frame()
        {
            frame++;
            foreach (MonoBehaviour b in Live())
            {
                if (!b.started) { b.started = true; Call(b, "Start"); }
            }
            foreach (MonoBehaviour b in Live()) Call(b, "FixedUpdate");
            Physics2D.Step();
            foreach (MonoBehaviour b in Live()) Call(b, "Update");
            foreach (Invoke due in invokes.ToArray())
            {
                if (due.target.destroyed || Time.time < due.due) continue;
                due.due += due.rate;
                Call(due.target, due.method);
            }
            EndFrame();
        }

        static List<MonoBehaviour> Live() => behaviours.FindAll(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy);

        static void EndFrame()
        {
            Input.EndFrame();
            for (int i = 0; i < doomed.Count; i++)
            {
                Gone(doomed[i]);
                foreach (Transform child in doomed[i].transform.children) doomed.Add(child.gameObject);
            }
            doomed.Clear();
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            invokes.RemoveAll(i => i.target.destroyed);
            if (requested >= 0)
            {
                int i = requested;
                requested = -1;
                Load(i);
            }
        }

        /// <summary>Calls a script's message by name; as in Unity, what it throws is printed and the frame goes on.</summary>
        internal static void Call(Component target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length) return;
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }
    }

    public static class Time
    {
        public static float time => (float)(Engine.frame * (double)Engine.step);
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), once = new HashSet<string>();
        static bool clicked;
        /// <summary>In screen pixels.</summary>
        public static Vector3 mousePosition;

        public static bool anyKeyDown => down.Count > 0 || clicked;
        public static bool GetKey(string key) => held.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && clicked;

        /// <summary>The key goes down and is held from the next frame on.</summary>
        public static void Hold(string key) { held.Add(key); down.Add(key); }
        /// <summary>The key goes down and is held for the next frame only.</summary>
        public static void Press(string key) { Hold(key); once.Add(key); }
        public static void Release(string key) => held.Remove(key);
        /// <summary>The left button goes down in the next frame.</summary>
        public static void Click() => clicked = true;

        internal static void EndFrame()
        {
            held.ExceptWith(once);
            once.Clear();
            down.Clear();
            clicked = false;
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            mousePosition = new Vector3(400, 300, 0);
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        /// <summary>min included, max excluded.</summary>
        public static int Range(int min, int max) => source.Next(min, max);
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Scene i replaces the current one at the end of the frame.</summary>
        public static void LoadScene(int i) => Engine.requested = i;
    }
}
