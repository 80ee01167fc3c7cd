// Stand-in for the Unity engine: Object, GameObject, Component, Transform and the scene's object
// tree. Objects are kept in one list per loaded scene; Find looks them up by name or path.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string name_;
        public virtual string name { get { return name_; } set { name_ = value; } }
        internal bool destroyed;

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object o) { Destroy(o, 0f); }
        public static void Destroy(Object o, float t)
        {
            if (ReferenceEquals(o, null)) return;
            if (t > 0f) { Engine.Later(t, () => Destroy(o)); return; }
            // Destruction here happens at once, inside the call; Unity delays it until after the
            // current Update loop.
            if (o is GameObject go) go.DestroyTree();
            else if (o is Component c) c.gameObject.RemoveComponent(c);
            else o.destroyed = true;
        }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o is Component c ? c.gameObject : o as GameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object[] FindObjectsOfType(Type t)
        {
            var list = new List<Object>();
            foreach (GameObject go in Engine.Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                if (t == typeof(GameObject)) list.Add(go);
                else list.AddRange(go.components.Where(c => t.IsInstanceOfType(c)));
            }
            return list.ToArray();
        }
        public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        public static Object Instantiate(Object original) { return Instantiate(original, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (original is GameObject go)
            {
                GameObject copy = go.Clone(null);
                copy.name = go.name + "(Clone)";
                // The rotation argument is ignored here and the copy keeps the original's local
                // rotation; Unity applies it.
                copy.transform.position = position;
                copy.Activate();
                return copy;
            }
            if (original is Component c)
                return ((GameObject)Instantiate(c.gameObject, position, rotation)).GetComponent(c.GetType());
            // Any other object is returned itself, not copied as Unity would copy it.
            return original;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool keepOnLoad;
        /// <summary>False for a prefab loaded by Resources.Load: it is a template, not in the scene.</summary>
        internal bool live;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool live)
        {
            this.name = name;
            this.live = live;
            transform = new Transform();
            transform.owner = this;
            components.Add(transform);
            if (live) Engine.Objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy
        {
            get { return activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf_ = value;
            if (!was && activeInHierarchy) Activate();
            else if (was && !activeInHierarchy) foreach (MonoBehaviour m in AllBehaviours()) m.OnDisabledByTree();
        }
        public void SetActiveRecursively(bool value)
        {
            foreach (Transform t in transform.Tree()) t.gameObject.activeSelf_ = value;
            if (value) Activate();
            else foreach (MonoBehaviour m in AllBehaviours()) m.OnDisabledByTree();
        }

        IEnumerable<MonoBehaviour> AllBehaviours()
        {
            return transform.Tree().SelectMany(t => t.gameObject.components.OfType<MonoBehaviour>()).ToArray();
        }
        /// <summary>Runs Awake and OnEnable of every behaviour of the tree that is active now.</summary>
        internal void Activate()
        {
            if (!live) return;
            foreach (MonoBehaviour m in AllBehaviours()) if (m.gameObject.activeInHierarchy) m.Wake();
        }

        /// <summary>
        /// With no Renderer this stub adds a MeshRenderer, and guiText below adds a GUIText;
        /// Unity's properties give null instead.
        /// </summary>
        public Renderer renderer { get { return GetComponent<Renderer>() ?? AddComponent<MeshRenderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>() ?? AddComponent<GUIText>(); } }

        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t, true);
            c.owner = this;
            components.Add(c);
            if (c is MonoBehaviour m && live && activeInHierarchy) m.Wake();
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour m) m.Finish();
            components.Remove(c);
            c.destroyed = true;
        }

        public Component GetComponent(Type t) { return components.FirstOrDefault(c => t.IsInstanceOfType(c)); }
        public T GetComponent<T>() { return (T)(object)components.FirstOrDefault(c => c is T); }
        public Component GetComponent(string typeName) { return components.FirstOrDefault(c => c.GetType().Name == typeName); }
        public Component[] GetComponents(Type t) { return components.Where(c => t.IsInstanceOfType(c)).ToArray(); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive)
        {
            return transform.Tree().Where(x => includeInactive || x.gameObject.activeInHierarchy)
                .SelectMany(x => x.gameObject.components.Where(c => t.IsInstanceOfType(c))).ToArray();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
                any |= Engine.CallByName(m, method, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver on " + name);
        }
        public void BroadcastMessage(string method, object value, SendMessageOptions options)
        {
            // The options argument is ignored here, so a missing receiver is never logged, unlike
            // Unity with RequireReceiver.
            foreach (Transform t in transform.Tree().ToArray())
                if (t.gameObject.activeInHierarchy) t.gameObject.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Finds an active object by name, or by a path of names ("a/b/c") from a root.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in Engine.Objects.ToArray())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && (!path.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.Objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name, true);
            copy.tag = tag;
            copy.activeSelf_ = activeSelf_;
            copy.transform.CopyFrom(transform);
            if (parent != null) copy.transform.SetParentQuiet(parent);
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.owner = copy;
                n.CopyFrom(c);
                copy.components.Add(n);
            }
            foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
            return copy;
        }

        internal void DestroyTree()
        {
            foreach (Transform t in transform.Tree().Reverse().ToArray())
            {
                GameObject g = t.gameObject;
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) m.Finish();
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
                Engine.Objects.Remove(g);
            }
            if (transform.parent != null) transform.parent.children.Remove(transform);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner != null ? owner.name : base.name; } set { if (owner != null) owner.name = value; else base.name = value; } }
        public Renderer renderer { get { return owner.renderer; } }
        public Collider collider { get { return owner.collider; } }
        public Rigidbody rigidbody { get { return owner.rigidbody; } }
        public Animation animation { get { return owner.animation; } }
        public GUIText guiText { get { return owner.guiText; } }

        /// <summary>Copies the public fields of a prefab's component into its instance.</summary>
        internal virtual void CopyFrom(Component c)
        {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || f.Name.StartsWith("view_"))
                        f.SetValue(this, f.GetValue(c));
        }

        public Component GetComponent(Type t) { return owner.GetComponent(t); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string method) { owner.SendMessage(method); }
    }

    public class SerializeField : Attribute { }

    public class Transform : Component, System.Collections.IEnumerable
    {
        internal Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parent_; }
            set
            {
                // Setting the parent keeps localPosition here, so the world position moves; Unity
                // keeps the world position.
                SetParentQuiet(value);
                if (gameObject.activeInHierarchy) gameObject.Activate();
            }
        }
        internal void SetParentQuiet(Transform p)
        {
            if (parent_ != null) parent_.children.Remove(this);
            parent_ = p;
            if (p != null) p.children.Add(this);
        }
        public Transform root { get { Transform t = this; while (t.parent_ != null) t = t.parent_; return t; } }
        public int GetChildCount() { return children.Count; }
        public Transform GetChild(int i) { return children[i]; }
        public System.Collections.IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        internal IEnumerable<Transform> Tree()
        {
            yield return this;
            foreach (Transform c in children.ToArray())
                foreach (Transform t in c.Tree()) yield return t;
        }
        internal void CopyFrom(Transform t)
        {
            localPosition = t.localPosition; localScale = t.localScale; localRotation = t.localRotation;
        }

        public Vector3 position
        {
            // Parent rotation and scale are left out here, unlike Unity, which composes them into
            // the world position.
            get { return parent_ == null ? localPosition : parent_.position + localPosition; }
            set { localPosition = parent_ == null ? value : value - parent_.position; }
        }
        /// <summary>
        /// Only the local rotation is used; Unity turns forward by the world rotation, parents
        /// included.
        /// </summary>
        public Vector3 forward { get { return localRotation * Vector3.forward; } }
    }
}
