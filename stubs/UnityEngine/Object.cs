// Stand-in for the Unity engine: objects, components and their lifecycle, as the game calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;
        //-------------------------------------------------------
        // A destroyed object tests false, as a missing one does.
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }
        //-------------------------------------------------------
        // A live copy with copies of its components and children.
        public static GameObject Instantiate(GameObject original)
        {
            // The copy keeps the original's name, whereas Unity's Instantiate appends "(Clone)" to
            // it.
            GameObject copy = original.Copy(null);
            copy.Refresh();
            return copy;
        }
        //-------------------------------------------------------
        // Destroyed at the end of the frame, or t seconds of game time later.
        public static void Destroy(GameObject obj, float t = 0f)
        {
            Engine.doomed.Add((obj, Time.time + t));
        }
        //-------------------------------------------------------
        public static T[] FindObjectsOfType<T>()
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
        //-------------------------------------------------------
        public static T FindObjectOfType<T>()
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();
        //-------------------------------------------------------
        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            // Every object carries a RectTransform here, which is a Transform.
            AddComponent<RectTransform>();
        }
        //-------------------------------------------------------
        public Transform transform
        {
            get { return (Transform)components[0]; }
        }
        public GameObject gameObject
        {
            get { return this; }
        }
        internal List<MonoBehaviour> behaviours
        {
            get { return components.OfType<MonoBehaviour>().ToList(); }
        }
        //-------------------------------------------------------
        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        //-------------------------------------------------------
        public void SetActive(bool value)
        {
            activeSelf = value;
            Refresh();
        }
        //-------------------------------------------------------
        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
        //-------------------------------------------------------
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            (component as MonoBehaviour)?.Refresh();
            return component;
        }
        //-------------------------------------------------------
        public static GameObject Find(string name)
        {
            // Only an exact whole name matches here, whereas Unity's GameObject.Find also reads a
            // name containing '/' as a path through the hierarchy.
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        //-------------------------------------------------------
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in behaviours)
            {
                received |= behaviour.Send(methodName, value);
            }
            if (!received)
            {
                // Unity reports a missing receiver as a logged error; the stub only writes this
                // line to the console and carries on.
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
            }
        }
        //-------------------------------------------------------
        // Wakes, enables or disables the behaviours of this object and its children as their state asks.
        internal void Refresh()
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                behaviour.Refresh();
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Refresh();
            }
        }
        //-------------------------------------------------------
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            copy.transform.forward = transform.forward;
            foreach (Component component in components.Skip(1))
            {
                copy.components.Add(component.Clone(copy));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }
        //-------------------------------------------------------
        internal void Kill()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.Kill();
            }
            destroyed = true;
            foreach (Component component in components)
            {
                component.destroyed = true;
                (component as MonoBehaviour)?.Refresh();
            }
            transform.parent = null;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } }
        //-------------------------------------------------------
        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
        //-------------------------------------------------------
        public Component GetComponent(Type type)
        {
            return gameObject.components.FirstOrDefault(type.IsInstanceOfType);
        }
        //-------------------------------------------------------
        public T GetComponentInChildren<T>()
        {
            // Inactive children are searched too, and this object's own component counts even when
            // inactive; Unity's GetComponentInChildren<T>() skips inactive objects unless asked to
            // include them.
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null) found = child.GetComponentInChildren<T>();
            }
            return found;
        }
        //-------------------------------------------------------
        internal Component Clone(GameObject owner)
        {
            // MemberwiseClone is shallow, so a field that referred to a child or component of the
            // original still refers to it in the copy; Unity's Instantiate redirects such
            // references to the matching copies.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour)
            {
                behaviour.awoken = behaviour.started = behaviour.live = false;
            }
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        Vector3 _forward = Vector3.forward;
        //-------------------------------------------------------
        // Setting the parent keeps the world position.
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 world = position;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = world;
            }
        }
        //-------------------------------------------------------
        public Vector3 position
        {
            // World position is the parent's position plus the local offset, with none of the
            // parent's rotation or scale that Unity applies.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }
        //-------------------------------------------------------
        public Vector3 forward
        {
            get { return _forward; }
            set { if (value.magnitude > 0) _forward = value.normalized; }
        }
        //-------------------------------------------------------
        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                (this as MonoBehaviour)?.Refresh();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        //-------------------------------------------------------
        public static void print(object message)
        {
            Console.WriteLine(message);
        }
        //-------------------------------------------------------
        // Runs to the first yield; the engine's frames resume it.
        public void StartCoroutine(IEnumerator routine)
        {
            // Unity returns a Coroutine handle here; this one returns nothing.
            Engine.Resume(new Engine.Routine { owner = this, steps = routine });
        }
        //-------------------------------------------------------
        // Awake when the object first becomes active (once its scene is built), then OnEnable or OnDisable as it changes.
        internal void Refresh()
        {
            bool on = !destroyed && !Engine.building && gameObject.activeInHierarchy;
            if (on && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            on = on && enabled;
            if (on != live)
            {
                live = on;
                Send(on ? "OnEnable" : "OnDisable");
            }
        }
        //-------------------------------------------------------
        // The game's messages are private methods, found by name; a typed argument is converted to the parameter.
        internal bool Send(string method, object value = null)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return false;
            ParameterInfo[] p = m.GetParameters();
            if (value is string s && p.Length == 1 && p[0].ParameterType != typeof(string))
            {
                value = Convert.ChangeType(s, p[0].ParameterType, CultureInfo.InvariantCulture);
            }
            m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, p.Length == 0 ? null : new[] { value }, null);
            return true;
        }
    }
}
