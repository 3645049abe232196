// Stand-in for the Unity engine's object model: game objects, their components, transforms and
// behaviours. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Engine.Clone(original, null);
            clone.transform.localPosition = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Clone(original, parent);
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A new object at the scene's root; a RectTransform among the types replaces its Transform.</summary>
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Transform t = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            t.gameObject = this;
            components.Add(t);
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity runs Awake at this point, but this stub never calls Awake at all; only Start
            // and Update run.
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return null;
        }

        /// <summary>
        /// Only the flag changes here, and OnEnable and OnDisable, which Unity calls at this point,
        /// are not sent.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// A name containing a slash is matched as a whole name here, not as a path through parents
        /// as in Unity.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);

        public void SendMessage(string methodName) => Engine.Send(this, methodName, false, null);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, true, value);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public void SendMessageUpwards(string methodName) => Upwards(methodName, false, null);
        public void SendMessageUpwards(string methodName, object value) => Upwards(methodName, true, value);

        void Upwards(string methodName, bool withValue, object value)
        {
            for (Transform t = transform; t != null; t = t.parent)
                Engine.Send(t.gameObject, methodName, withValue, value);
        }

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation;
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps localPosition; the game passes false only.</summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void SetSiblingIndex(int index)
        {
            parent.children.Remove(this);
            parent.children.Insert(Math.Min(index, parent.children.Count), this);
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine up to its first yield now, and on in the frames that follow.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { body = routine });

        /// <summary>Calls the named method of this behaviour after the given seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.Step(new Engine.Routine { body = Later(methodName, time) });

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName, false, null);
        }
    }
}
