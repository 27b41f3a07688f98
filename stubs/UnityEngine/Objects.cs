// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components,
// behaviours and the transform hierarchy. No engine can be had here; this keeps only what the
// game's scripts and host/ use, doing the plain work behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object o) { if (o) Engine.pendingDestroy.Add(o); }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go) go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

        /// <summary>
        /// The rotation argument is ignored in this stub, unlike Unity, which gives the copy that
        /// rotation.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Clone(original);
            GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
            go.transform.position = position;
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.LiveObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        // Deep copy of an object tree, as the engine's Instantiate: references inside the tree are
        // pointed at their copies, so a copied button calls into its own copy.
        static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values)
                if (o is Component c) Remap(c, map);
            Engine.Awaken(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false);
            go.activeSelf = source.activeSelf;
            map[source] = go;
            foreach (Component c in source.components)
            {
                Component cc = c is Transform ? go.transform : (Component)c.MemberwiseClone();
                if (c is RectTransform t) go.rect.CopyFrom(t);
                cc.gameObject = go;
                cc.destroyed = false;
                if (cc is MonoBehaviour mb) mb.ResetLife();
                if (cc is Animator an) an.ResetPlay();
                if (!(c is Transform)) go.components.Add(cc);
                map[c] = cc;
            }
            if (parent != null) go.transform.SetParent(parent, false);
            else Engine.roots.Add(go);
            foreach (Transform child in source.transform.children.ToArray())
                CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsValueType || f.FieldType == typeof(string) || f.Name == "children") continue;
                    object v = f.GetValue(c);
                    f.SetValue(c, RemapValue(v, map));
                }
        }

        internal static object RemapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(RemapValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is Events.UnityEventBase e) return e.CloneWith(map);
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) copy.Add(RemapValue(item, map));
                return copy;
            }
            return v;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, isAsset;
        public RectTransform rect;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool root)
        {
            this.name = name;
            // Every game object gets a RectTransform here, even outside a UI, whereas a new
            // GameObject in Unity gets a plain Transform.
            rect = new RectTransform { gameObject = this };
            components.Add(rect);
            if (root) Engine.roots.Add(this);
        }

        public Transform transform { get { return rect; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy { get { return activeSelf && !destroyed && (rect.parent == null || rect.parent.gameObject.activeInHierarchy); } }
        public bool GetActive() { return activeSelf; }

        /// <summary>
        /// Deactivating calls no OnDisable, and reactivating calls OnEnable only on scripts that
        /// were never awoken, unlike Unity, which calls OnDisable and OnEnable on each change of
        /// activity.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy && !Engine.building) Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return rect;
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Engine.Register(mb);
            if (activeInHierarchy && !Engine.building && !isAsset && c is MonoBehaviour m) Engine.CallAwake(m);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T[] GetComponentsInChildren<T>()
        {
            return Engine.Walk(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Only an exact name is matched here, while Unity also treats a name containing '/' as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in Engine.roots.ToArray())
            {
                if (root.destroyed || root.isAsset || !root.activeSelf) continue;
                foreach (GameObject g in Engine.Walk(root))
                    if (g.activeInHierarchy && g.name == name) return g;
            }
            return null;
        }

        public void SendMessage(string methodName, object value = null) { Send(new[] { this }, methodName, value); }

        public void BroadcastMessage(string methodName, object value = null) { Send(Engine.Walk(this).Where(g => g.activeInHierarchy), methodName, value); }

        static void Send(IEnumerable<GameObject> targets, string methodName, object value)
        {
            bool received = false;
            foreach (GameObject g in targets.ToArray())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
                    received |= Engine.Call(b, methodName, value == null ? null : new[] { value }) || Engine.Call(b, methodName, null);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
        public void BroadcastMessage(string methodName, object value = null) { gameObject.BroadcastMessage(methodName, value); }
        internal new object MemberwiseClone() { return base.MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so setting it calls neither OnEnable nor OnDisable, unlike Unity's
        /// enabled property, which calls them when the value changes.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void ResetLife() { awoken = started = false; Engine.Register(this); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName, 0);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }

        public void StopCoroutine(IEnumerator routine) { Engine.coroutines.RemoveAll(c => c.owner == this && c.stack.Contains(routine)); }
        public void StopCoroutine(Coroutine routine) { Engine.coroutines.Remove(routine); }
        public void StopAllCoroutines() { Engine.coroutines.RemoveAll(c => c.owner == this); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        /// <summary>
        /// World position here is the parent's position plus the local position, ignoring the
        /// parent's rotation and scale, which Unity applies.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Engine.roots.Add(gameObject);
            if (worldPositionStays) position = world;
        }

        public int GetSiblingIndex() { return parentTransform == null ? Engine.roots.IndexOf(gameObject) : parentTransform.children.IndexOf(this); }

        /// <summary>
        /// Root objects keep their order in this stub, while Unity also reorders root objects in
        /// the scene.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(Math.Max(0, Math.Min(index, parentTransform.children.Count)), this);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>
        /// The offset is added to the local position as given, whereas Unity's Translate moves
        /// along the transform's own rotated axes by default.
        /// </summary>
        public void Translate(Vector3 translation) { localPosition += translation; }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin, anchorMax, offsetMin, offsetMax;

        internal void CopyFrom(RectTransform t)
        {
            localPosition = t.localPosition; localScale = t.localScale; eulerAngles = t.eulerAngles;
            anchorMin = t.anchorMin; anchorMax = t.anchorMax; offsetMin = t.offsetMin; offsetMax = t.offsetMax;
        }
    }
}
