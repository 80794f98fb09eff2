// Stand-in for the Unity engine's player loop: object lifetimes, messages, the frame order, scene loading,
// Invoke and trigger physics, as ../shared/ENGINE.md describes them. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    /// <summary>
    /// Objects made inside Build sleep until it returns and then wake in the order they were made;
    /// Refresh sends Awake, OnEnable and OnDisable as activity changes; each Frame advances time by
    /// a fixed FrameTime, sends Start, FixedUpdate, Update and due Invokes, steps the tweens, then
    /// runs queued destroys and any pending scene load.
    /// </summary>
    internal static class Engine
    {
        public const float FrameTime = 0.02f;
        static int lastId;
        internal static int NextId() => ++lastId;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static readonly List<string> log = new List<string>();
        internal static readonly List<string> errors = new List<string>();
        internal static int pendingScene = -1, activeScene = -1;
        internal static bool justLoaded;   // a scene was loaded and no frame has run since: its Start is due
        internal static float hostTime;

        static int building;
        static readonly List<GameObject> built = new List<GameObject>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static void Attach(GameObject go, Component c)
        {
            c.owner = go;
            go.components.Add(c);
        }

        // A script's public string, array and List fields start empty, not null, as Unity's serializer leaves them.
        internal static void Serialize(Component c)
        {
            // Unity's serializer also fills private fields marked SerializeField this way, but
            // this stub looks only at public fields.
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        internal static void Created(GameObject go)
        {
            objects.Add(go);
            if (building > 0)
            {
                go.asleep = true;
                built.Add(go);
            }
        }

        internal static void Reset()
        {
            foreach (var go in objects) Kill(go);
            objects.Clear();
            built.Clear();
            pendingDestroy.Clear();
            invokes.Clear();
            builders.Clear();
            log.Clear();
            errors.Clear();
            pendingScene = activeScene = -1;
            justLoaded = false;
            hostTime = 0;
            building = 0;
            Physics2D.contacts.Clear();
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
        }

        #region messages and log
        internal static void Log(string line)
        {
            log.Add(line);
            Console.Error.WriteLine(line);
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            string line = e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace;
            errors.Add(line);
            Log(line);
        }

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { LogException(e); }
        }

        // Calls a message (Awake, Update, OnTriggerEnter2D, ...) found by name on the script, private ones too.
        internal static void Send(Behaviour b, string message, params object[] args)
        {
            var type = b.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[(type, message)] = method;
            }
            if (method != null) Guard(() => method.Invoke(b, args));
        }
        #endregion

        #region waking and enabling
        internal static void Refresh(GameObject go)
        {
            if (go.asleep || go.prefab || go.destroyed) return;
            foreach (var c in go.components.ToList()) Refresh(go, c);
            foreach (var child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        // Awake once the object is first active in the hierarchy, then OnEnable/OnDisable as the
        // behaviour's activeInHierarchy-and-enabled state changes.
        internal static void Refresh(GameObject go, Component c)
        {
            if (go.asleep || go.prefab || go.destroyed || c.destroyed || !(c is Behaviour b)) return;
            if (b is Collider2D collider && !collider.isActiveAndEnabled) Physics2D.Disable(collider);
            bool active = go.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            bool enable = go.activeInHierarchy && b.enabled && !b.destroyed;
            if (enable && !b.notifiedEnabled)
            {
                b.notifiedEnabled = true;
                Send(b, "OnEnable");
            }
            else if (!enable && b.notifiedEnabled)
            {
                b.notifiedEnabled = false;
                Send(b, "OnDisable");
            }
        }

        internal static void Wake(GameObject go)
        {
            if (building == 0) Refresh(go);
        }

        // Objects made inside make() get their fields first and wake, in the order they were made, when it returns.
        internal static void Build(Action make)
        {
            building++;
            try { Guard(make); }
            finally { building--; }
            if (building > 0) return;
            var made = built.ToList();
            built.Clear();
            foreach (var go in made) go.asleep = false;
            foreach (var go in made)
                if (!go.destroyed && !go.prefab && go.activeInHierarchy)
                    foreach (var c in go.components.ToList()) Refresh(go, c);
            ProcessDestroys();
        }

        internal static void MarkPrefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (var child in go.transform.children) MarkPrefab(child.gameObject);
        }
        #endregion

        #region copying (Instantiate)
        internal static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.selfActive = original.selfActive;
            var ot = original.transform;
            if (ot is RectTransform)
            {
                copy.components.Clear();
                Attach(copy, new RectTransform());
            }
            var ct = copy.transform;
            map[original] = copy;
            map[ot] = ct;
            CopyFields(ot, ct);
            if (parent != null)
            {
                ct.parentTransform = parent;
                parent.children.Add(ct);
            }
            foreach (var c in original.components.Skip(1))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(copy, cc);
                map[c] = cc;
            }
            foreach (var child in ot.children) Copy(child.gameObject, ct, map);
            foreach (var c in original.components.Skip(1)) CopyFields(c, (Component)map[c], map);
            return copy;
        }

        // Copies a component's fields as Unity's serializer would: the public ones of scripts, every field of
        // the stand-in's own components; references into the copied tree point at the copies.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map = null)
        {
            bool standIn = from.GetType().Assembly == typeof(Engine).Assembly;
            for (var t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity, this stub does not copy a script's private SerializeField
                    // fields, and it copies public fields of any type, whereas Unity's Instantiate
                    // leaves fields of types it cannot serialize, such as dictionaries, at the new
                    // instance's own initial values.
                    if (!(standIn || f.IsPublic) || f.Name.Contains("children") || f.Name.Contains("parentTransform")) continue;
                    var value = f.GetValue(from);
                    if (value is Object o && map != null && map.TryGetValue(o, out var mapped)) value = mapped;
                    else if (value is Array a) value = a.Clone();
                    else if (value is System.Collections.IList list && value.GetType().IsGenericType)
                        value = Activator.CreateInstance(value.GetType(), list);
                    else if (value is ICopyable copyable) value = copyable.Copy();
                    f.SetValue(to, value);
                }
            }
        }
        #endregion

        #region destroying
        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        internal static void ProcessDestroys()
        {
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            // Destroying a Transform does nothing in this stub, whereas Unity refuses it and logs
            // an error.
            if (o is GameObject go)
            {
                var tree = go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
                foreach (var g in tree) foreach (var c in g.components.ToList()) Disable(c);
                foreach (var g in tree) foreach (var c in g.components.ToList()) Finish(c);
                foreach (var g in tree)
                {
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.parentTransform?.children.Remove(go.transform);
            }
            else if (o is Component c && !(c is Transform))
            {
                Disable(c);
                Finish(c);
                c.gameObject.components.Remove(c);
            }
            else if (!(o is Component)) o.destroyed = true;
        }

        static void Disable(Component c)
        {
            if (c is Collider2D collider) Physics2D.Disable(collider);
            if (c is Behaviour b && b.notifiedEnabled)
            {
                b.notifiedEnabled = false;
                Send(b, "OnDisable");
            }
        }

        static void Finish(Component c)
        {
            if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
            c.destroyed = true;
        }
        #endregion

        #region the frame
        internal static void Invoke(MonoBehaviour b, string method, float delay) => invokes.Add((b, method, Time.time + delay));

        static IEnumerable<Behaviour> Running() =>
            objects.ToList().SelectMany(g => g.components.OfType<Behaviour>().ToList())
                .Where(b => !b.destroyed && b.started && b.isActiveAndEnabled);

        internal static void Frame()
        {
            justLoaded = false;
            hostTime += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()))
                if (b.awoken && !b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // Unity runs FixedUpdate zero or more times per frame to keep pace with scaled time,
            // but this stub runs it exactly once per frame whenever timeScale is above zero, and
            // physics always steps by the unscaled FrameTime.
            if (Time.timeScale > 0)
            {
                foreach (var b in Running()) Send(b, "FixedUpdate");
                Physics2D.Step(FrameTime);
            }
            // This stub never sends LateUpdate, whereas Unity calls it on every running script
            // after Update.
            foreach (var b in Running()) Send(b, "Update");
            foreach (var due in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (!due.behaviour.destroyed) Send(due.behaviour, due.method);
            }
            DG.Tweening.DOTween.Step(Time.deltaTime);
            Input.EndFrame();
            ProcessDestroys();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadNow(index);
            }
        }

        // Every object not marked DontDestroyOnLoad is destroyed (children with their root), then the builder
        // for the build index makes the new scene.
        internal static void LoadNow(int index)
        {
            foreach (var go in objects.Where(g => g.transform.parentTransform == null && !g.dontDestroy).ToList())
                DestroyNow(go);
            activeScene = index;
            justLoaded = true;
            if (builders.TryGetValue(index, out var builder)) Build(builder);
            else Log("Error: no scene has build index " + index);
        }
        #endregion
    }

    // A field value that Instantiate copies rather than shares (a UnityEvent's listeners).
    internal interface ICopyable
    {
        object Copy();
    }
}
