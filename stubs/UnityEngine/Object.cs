// Stand-in for Unity's UnityEngine core objects (Object, GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject): only what src/ calls, plus what the host builds scenes with. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        internal readonly int instanceId = Engine.NextId();

        public virtual string name { get => objectName; set => objectName = value; }

        // Fake null: a destroyed object compares equal to null, as in Unity.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => instanceId;
        /// <summary>
        /// Gives the bare name, unlike Unity, which adds the type in brackets after it.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // Marks the whole tree's root even for a child, unlike Unity, which applies
            // DontDestroyOnLoad only to root objects and warns otherwise.
            go.transform.root.gameObject.dontDestroy = true;
        }
        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var go = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = Engine.Copy(go, parent, map);
            copy.name = go.name + "(Clone)";
            Engine.Wake(copy);
            return (T)map[original];
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true, dontDestroy, prefab, asleep;
        public string tag { get; set; } = "Untagged";

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            bool rect = types.Contains(typeof(RectTransform));
            Engine.Attach(this, rect ? new RectTransform() : new Transform());
            Engine.Created(this);
            foreach (var t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            Engine.Refresh(this);
        }
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Engine.Serialize(c);
            Engine.Attach(this, c);
            Engine.Refresh(this, c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        // Searches this object, then its children depth first; children that are not activeSelf are
        // left out unless includeInactive.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>(GetComponents<T>());
            foreach (var child in transform.children)
                if (includeInactive || child.gameObject.activeSelf)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            return found.ToArray();
        }
        /// <summary>
        /// Inactive objects are searched too, unlike Unity's default GetComponentInParent, which
        /// skips components on inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) =>
            Engine.objects.FirstOrDefault(g => !g.destroyed && g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public bool CompareTag(string t) => owner.CompareTag(t);
    }

    public class Behaviour : Component
    {
        bool selfEnabled = true;
        internal bool awoken, started, notifiedEnabled;
        public bool enabled
        {
            get => selfEnabled;
            set { if (selfEnabled == value) return; selfEnabled = value; Engine.Refresh(owner, this); }
        }
        public bool isActiveAndEnabled => selfEnabled && owner.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Only the constructor runs, unlike Unity, which also calls the new instance's Awake and
        /// OnEnable.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
