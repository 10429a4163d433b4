// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// ScriptableObject and the serialization attributes): no engine, just the hierarchy, activation,
// Unity's null semantics and the message calls (Awake, OnEnable, Start, Update, OnDisable, OnDestroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = x is null || x.destroyed;
            bool yNull = y is null || y.destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        public static implicit operator bool(Object exists) => !(exists is null) && !exists.destroyed;

        public override bool Equals(object other) => other is Object o ? this == o : (other == null && destroyed);

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Gives the bare name, or the type name when there is none. Unity instead writes the name
        /// followed by the type's full name in brackets.
        /// </summary>
        public override string ToString() => name ?? GetType().Name;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            switch (original)
            {
                case GameObject go:
                    return (T)(Object)Cloner.Clone(go, parent);
                case Component c:
                    return (T)(Object)Cloner.Clone(c.gameObject, parent).GetComponent(c.GetType());
                default:
                    var copy = (Object)Activator.CreateInstance(original.GetType());
                    Cloner.CopyFields(original, copy, null);
                    copy.name = original.name + "(Clone)";
                    return (T)copy;
            }
        }

        /// <summary>
        /// Destruction happens at once here, so OnDisable and OnDestroy run before Destroy returns.
        /// Unity defers destruction to the end of the current frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            switch (obj)
            {
                case null:
                    return;
                case GameObject go:
                    go.DestroyNow();
                    break;
                case Component c:
                    c.DestroyComponent();
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = GameObject.Of(target);
            if (go != null)
            {
                // Marks the root of the target's hierarchy, even when the target is a child. Unity
                // accepts only a root object or a component on one, and for a child it only logs a
                // warning.
                go.transform.root.gameObject.dontDestroyOnLoad = true;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in GameObject.Live.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                var c = go.GetComponent(type);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public sealed class GameObject : Object
    {
        /// <summary>Every object of the scene (prefab templates are not here), in creation order.</summary>
        internal static readonly List<GameObject> Live = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool dontDestroyOnLoad;
        private bool activeSelfValue = true;
        private List<Action> onDestroyed;

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag. Unity throws when the tag is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => activeSelfValue;
        /// <summary>
        /// Reading this on a destroyed object gives false here. Unity throws
        /// MissingReferenceException when a destroyed object is used this way.
        /// </summary>
        public bool activeInHierarchy => !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Live.Add(this);
            foreach (var t in components)
            {
                AddComponent(t);
            }
        }

        internal bool Lives => !destroyed && !isPrefab;

        /// <summary>The object itself, or the object a component is on.</summary>
        internal static GameObject Of(Object obj) => obj as GameObject ?? (obj as Component)?.gameObject;

        /// <summary>Runs the callback when this object is destroyed (at once if it already is).</summary>
        internal void OnDestroyed(Action callback)
        {
            if (destroyed)
            {
                callback();
                return;
            }
            (onDestroyed ??= new List<Action>()).Add(callback);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>Sets activeSelf without any message (a clone being built, a prefab template).</summary>
        internal void SetActiveSilently(bool value) => activeSelfValue = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform existing)
                {
                    return existing;
                }
                var rect = new RectTransform();
                transform.MoveTo(rect);
                components[components.IndexOf(transform)] = rect;
                transform = rect;
                return rect;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type0) == null)
                {
                    AddComponent(req.m_Type0);
                }
            }
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (Lives && activeInHierarchy && component is Behaviour)
            {
                Lifecycle.Activate(component);
            }
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            Collect(this, includeInactive, result);
            return result.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> result)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            result.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children)
            {
                Collect(child.gameObject, includeInactive, result);
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            var before = ActiveSnapshot();
            activeSelfValue = value;
            Reconcile(before);
        }

        internal List<GameObject> ActiveSnapshot() => SelfAndDescendants().Where(g => g.activeInHierarchy).ToList();

        /// <summary>Wakes or disables the objects whose activeInHierarchy changed since the snapshot.</summary>
        internal void Reconcile(List<GameObject> before)
        {
            if (!Lives)
            {
                return;
            }
            foreach (var go in SelfAndDescendants().ToList())
            {
                bool was = before.Contains(go);
                if (was == go.activeInHierarchy)
                {
                    continue;
                }
                foreach (var c in go.components.ToList())
                {
                    if (was)
                    {
                        Lifecycle.Deactivate(c);
                    }
                    else
                    {
                        Lifecycle.Activate(c);
                    }
                }
            }
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in transform.children.ToList())
            {
                foreach (var go in child.gameObject.SelfAndDescendants())
                {
                    yield return go;
                }
            }
        }

        internal void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            foreach (var go in SelfAndDescendants().Reverse().ToList())
            {
                foreach (var c in go.components.ToList())
                {
                    if (go.activeInHierarchy)
                    {
                        Lifecycle.Deactivate(c);
                    }
                    Lifecycle.Destroyed(c);
                    c.destroyed = true;
                }
                go.destroyed = true;
                Live.Remove(go);
                var callbacks = go.onDestroyed;
                go.onDestroyed = null;
                callbacks?.ForEach(a => a());
            }
            transform.SetParent(null, false, true);
        }

        /// <summary>
        /// A tag that is not defined gives null here, and an empty array from
        /// FindGameObjectsWithTag. Unity throws in both cases.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Live.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Live.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        private GameObject owner;

        public GameObject gameObject
        {
            get => owner;
            internal set => owner = value;
        }

        public override string name
        {
            get => owner?.name;
            set
            {
                if (owner != null)
                {
                    owner.name = value;
                }
            }
        }

        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }

        public bool CompareTag(string tag) => owner.tag == tag;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);

        /// <summary>
        /// Parents are searched whether or not they are active. Unity's overload without
        /// includeInactive returns components on active objects only.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null)
                {
                    return c;
                }
            }
            return default;
        }

        internal void DestroyComponent()
        {
            if (destroyed)
            {
                return;
            }
            if (owner.activeInHierarchy)
            {
                Lifecycle.Deactivate(this);
            }
            Lifecycle.Destroyed(this);
            destroyed = true;
            owner.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        private bool enabledValue = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                if (awoken && gameObject.Lives && gameObject.activeInHierarchy)
                {
                    Lifecycle.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public bool isActiveAndEnabled => enabledValue && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type);
            // The new instance is named after its type here. In Unity its name starts empty.
            so.name = type.Name;
            return so;
        }
    }

    /// <summary>Calls Unity's messages on behaviours by name, as the engine finds them.</summary>
    internal static class Lifecycle
    {
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Behaviours of the scene in the order they woke; Start and Update walk this list.</summary>
        internal static readonly List<Behaviour> Behaviours = new List<Behaviour>();

        internal static MethodInfo Find(Type type, string message)
        {
            if (!Methods.TryGetValue((type, message), out var method))
            {
                for (var t = type; t != null && t != typeof(MonoBehaviour) && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                Methods[(type, message)] = method;
            }
            return method;
        }

        internal static void Call(Component c, string message)
        {
            if (!(c is MonoBehaviour))
            {
                return;
            }
            var method = Find(c.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown inside a message goes on to whoever caused the message, such
                // as SetActive, AddComponent or Destroy. Unity logs such an exception and carries
                // on.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void Activate(Component c)
        {
            if (!(c is Behaviour b) || c.destroyed)
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Behaviours.Add(b);
                Call(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                Call(b, "OnEnable");
            }
        }

        internal static void Deactivate(Component c)
        {
            if (c is Behaviour b && b.awoken && b.enabled)
            {
                Call(b, "OnDisable");
            }
        }

        internal static void Destroyed(Component c)
        {
            if (c is Behaviour b && b.awoken)
            {
                Call(b, "OnDestroy");
                Behaviours.Remove(b);
            }
        }
    }

    /// <summary>Instantiate's copy: a new hierarchy whose references into the original point at the copy.</summary>
    internal static class Cloner
    {
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var clone = CopyTree(original, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, pair.Value, map);
                }
            }
            clone.name = original.name + "(Clone)";
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            if (clone.activeInHierarchy)
            {
                foreach (var go in clone.SelfAndDescendants().ToList())
                {
                    if (go.activeInHierarchy)
                    {
                        go.components.ToList().ForEach(Lifecycle.Activate);
                    }
                }
            }
            return clone;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag };
            map[original] = go;
            go.SetActiveSilently(original.activeSelf);
            if (original.transform is RectTransform)
            {
                go.AddComponent(typeof(RectTransform));
            }
            original.transform.CopyTo(go.transform);
            map[original.transform] = go.transform;
            foreach (var c in original.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in original.transform.children)
            {
                var childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(go.transform, false);
            }
            return go;
        }

        /// <summary>
        /// Copies what Unity serializes: for the game's scripts their public and [SerializeField]
        /// fields; for the stand-ins' own components all of their state.
        /// </summary>
        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            bool stub = from.GetType().Assembly == typeof(Object).Assembly;
            for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                if (t == typeof(Behaviour))
                {
                    ((Behaviour)to).enabled = ((Behaviour)from).enabled;
                    continue;
                }
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), false);
                    if (IsEvent(f.FieldType))
                    {
                        if ((from as Component)?.gameObject.isPrefab == true)
                        {
                            CopyListeners(f.GetValue(from), f.GetValue(to), map);
                        }
                        continue;
                    }
                    if (f.IsInitOnly || f.IsNotSerialized || !(stub || serialized) || f.FieldType.IsPointer)
                    {
                        continue;
                    }
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        /// <summary>
        /// A prefab's listeners are the editor's (persistent) ones, and its clones get them, aimed at
        /// the clone's own parts; a clone of a scene object starts with none.
        /// </summary>
        private static void CopyListeners(object fromEvent, object toEvent, Dictionary<Object, Object> map)
        {
            var field = fromEvent?.GetType().BaseType?.GetField("listeners", BindingFlags.Instance | BindingFlags.NonPublic)
                ?? fromEvent?.GetType().GetField("listeners", BindingFlags.Instance | BindingFlags.NonPublic);
            if (field == null || toEvent == null)
            {
                return;
            }
            var target = (IList)field.GetValue(toEvent);
            foreach (Delegate d in (IList)field.GetValue(fromEvent))
            {
                target.Add(d.Target is Object o && map.TryGetValue(o, out var mapped) ? Delegate.CreateDelegate(d.GetType(), mapped, d.Method) : d);
            }
        }

        /// <summary>Events and delegates are not copied as values.</summary>
        private static bool IsEvent(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                if (type.Namespace == "UnityEngine.Events" || typeof(Delegate).IsAssignableFrom(type))
                {
                    return true;
                }
            }
            return false;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o when map != null && map.TryGetValue(o, out var mapped):
                    return mapped;
                case Array array when map != null:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < newArray.Length; i++)
                    {
                        newArray.SetValue(Remap(newArray.GetValue(i), map), i);
                    }
                    return newArray;
                case IList list when map != null && value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                    {
                        newList.Add(Remap(item, map));
                    }
                    return newList;
                default:
                    return value;
            }
        }
    }
}
