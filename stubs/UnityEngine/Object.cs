// A stand-in for the Unity engine (not Unity's code): objects, components and cloning.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Clones a GameObject with its children and components into the scene.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var clones = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, clones);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            foreach (var pair in clones)
            {
                if (pair.Key is Component source && !(source is Transform))
                {
                    for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
                    {
                        // Unlike Unity, which copies only serialized fields, this copies every
                        // field, private ones included. References to objects inside the cloned
                        // tree point at their copies; all other references are shared.
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            object value = f.GetValue(source);
                            f.SetValue(pair.Value, value is Object o && clones.TryGetValue(o, out Object c) ? c : value);
                        }
                    }
                    if (pair.Value is MonoBehaviour b) b.started = false;
                }
            }
            copy.JoinScene();
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> clones)
        {
            var copy = new GameObject(original.name, false) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            clones[original] = copy;
            clones[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                var made = (Component)Activator.CreateInstance(c.GetType());
                made.gameObject = copy;
                copy.components.Add(made);
                clones[c] = made;
            }
            foreach (Transform child in original.transform.children)
                CloneTree(child.gameObject, clones).transform.parent = copy.transform;
            return copy;
        }

        /// <summary>Takes a GameObject and its children out of the scene at the end of the frame.</summary>
        public static void Destroy(GameObject obj)
        {
            // Unlike Unity's Destroy, which also accepts components, only GameObjects can be
            // passed here.
            if (!(obj is null)) Engine.doomed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool inScene;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool join)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (join) JoinScene();
        }

        /// <summary>A template kept outside the scene, as Unity keeps prefab assets.</summary>
        public static GameObject Asset(string name) => new GameObject(name, false);

        internal void JoinScene()
        {
            inScene = true;
            Engine.objects.Add(this);
            foreach (Component c in components) Engine.Register(c);
            foreach (Transform child in transform.children) child.gameObject.JoinScene();
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This only sets the flag; unlike Unity, no OnEnable or OnDisable is sent.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, which calls Awake at once, no message is sent here. Start comes in the
            // first Frame where the object is live.
            var c = new T { gameObject = this };
            components.Add(c);
            if (inScene) Engine.Register(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invoke { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }
    }

    /// <summary>Position and z angle; a child's position follows its parent's position and z angle.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 eulerAngles;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Unlike Unity, there is no scale, and only the parent's z angle turns a child's
            // offset.
            get => parentTransform is null ? localPosition : parentTransform.position + Turn(localPosition, parentTransform.eulerAngles.z);
            set => localPosition = parentTransform is null ? value : Turn(value - parentTransform.position, -parentTransform.eulerAngles.z);
        }

        static Vector3 Turn(Vector3 v, float degrees)
        {
            double a = Math.PI * degrees / 180, cos = Math.Cos(a), sin = Math.Sin(a);
            return new Vector3((float)(v.x * cos - v.y * sin), (float)(v.x * sin + v.y * cos), v.z);
        }
    }
}
