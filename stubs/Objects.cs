// Stand-in for the Unity engine's object model: objects, components, transforms and the
// life-cycle messages. Leaves out serialization, assets, prefabs as files and the editor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal virtual bool destroyed { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.Clone(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Activate(true);
            return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
        }

        /// <summary>
        /// Unlike Unity, which removes only the given component when passed a component, this stub
        /// queues the component's whole GameObject for removal.
        /// </summary>
        public static void Destroy(Object obj) => Host.pending.Add(obj as GameObject ?? ((Component)obj).gameObject);

        public static void DontDestroyOnLoad(Object obj) => (obj as GameObject ?? ((Component)obj).gameObject).kept = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        /// <summary>
        /// Unity's parameterless GameObject constructor names the object "New Game Object", while
        /// this stub uses "GameObject".
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public bool active => activeSelf;

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Activate(value);
        }

        /// <summary>Sends Awake and OnEnable, or OnDisable, down the part of the tree that changed.</summary>
        internal void Activate(bool on)
        {
            if (on && !activeInHierarchy) return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                if (on) b.Wake();
                else if (b.enabled && b.awakened) b.Call("OnDisable");
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Activate(on);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T));
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) b.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string value) => tag == value;

        /// <summary>Calls the method of that name, private ones included, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Where no script has the method, nothing happens here, while Unity's SendMessage by
            // default logs an error for a missing receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                var method = Host.Method(b.GetType(), methodName, true);
                method?.Invoke(b, System.Reflection.BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, layer = layer, activeSelf = false };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component c in components.Skip(1))
            {
                Component clone = c.Copy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) { b.awakened = b.started = false; }
                copy.components.Add(clone);
            }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Clone(copy.transform);
            copy.activeSelf = activeSelf;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool destroyed { get => gameObject.destroyed; set { } }

        internal Component Copy() => (Component)MemberwiseClone();
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string value) => gameObject.CompareTag(value);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        public T GetComponentInChildren<T>()
        {
            // The object's own component is returned even while the object is inactive, while
            // Unity's default GetComponentInChildren returns only components found on active
            // GameObjects.
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                if (found == null && child.gameObject.activeInHierarchy) found = child.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent is null ? found : transform.parent.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (value == _enabled) return;
                _enabled = value;
                if (this is MonoBehaviour b && b.awakened && gameObject.activeInHierarchy) b.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awakened, started;

        /// <summary>Awake the first time its object is active, then OnEnable while enabled.</summary>
        internal void Wake()
        {
            if (!awakened) { awakened = true; Call("Awake"); }
            if (enabled && gameObject.activeInHierarchy) Call("OnEnable");
        }

        internal void Call(string methodName) =>
            Host.Method(GetType(), methodName, false)?.Invoke(this, System.Reflection.BindingFlags.DoNotWrapExceptions, null, null, null);

        /// <summary>Runs the routine up to its first yield now, then once a frame after Update.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing here, while Unity's StartCoroutine returns a Coroutine handle.
            var r = new Host.Routine { owner = this, body = routine };
            if (r.Step()) Host.routines.Add(r);
        }

        public void StopCoroutine(IEnumerator routine) => Host.routines.RemoveAll(r => r.body == routine);

        public void StopAllCoroutines() => Host.routines.RemoveAll(r => r.owner == this);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent is null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Keeps the world position and rotation, as the engine does by default.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = pos;
            rotation = rot;
            if (was != gameObject.activeInHierarchy) gameObject.Activate(!was);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } }
}
