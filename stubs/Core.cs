// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour,
// Transform): plain objects that the stand-in player loop in Engine.cs runs. It is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int _lastId;
        internal int id = ++_lastId;
        internal bool destroyed;
        string _name;

        public virtual string name { get => _name; set => _name = value; }
        internal virtual bool IsDead => destroyed;
        internal void NewId() => id = ++_lastId;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.IsDead, bNull = b is null || b.IsDead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;

        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Clone(original, null, position);
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Components<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, isPrefab;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = Add(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsPrefab => isPrefab || (transform.parent is Transform p && p.gameObject.IsPrefab);

        public void SetActive(bool value)
        {
            active = value;
            Engine.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Add(new T());
            Engine.AwakeTree(this);
            return component;
        }

        internal T Add<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Send(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool IsDead => destroyed || gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy()
        {
            var copy = (Component)MemberwiseClone();
            copy.NewId();
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(string methodName) =>
            Engine.StartRoutine(this, methodName, Engine.Send(this, methodName) as IEnumerator);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, null, routine);
        public void StopCoroutine(string methodName) => Engine.StopRoutines(this, methodName);
        public void Invoke(string methodName, float time) => StartCoroutine(Engine.Later(this, methodName, time));
    }

    /// <summary>Positions only: no rotation or scale.</summary>
    public sealed class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent is null ? value : value - _parent.position;
        }

        public Transform parent { get => _parent; set => SetParent(value); }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
