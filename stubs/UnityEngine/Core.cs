// Stand-in for Unity's scene objects: Object, GameObject, Component, Transform, RectTransform,
// Behaviour, MonoBehaviour, the inspector attributes and the coroutine yield instructions.
// Everything is 2D: rotation is about z only (x and y angles are stored). The frame loop,
// lifecycle and scene loading that drive these objects live in Runtime.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Object
    {
        string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static GameObject Instantiate(GameObject original) { return Runtime.Clone(original, null); }
        public static GameObject Instantiate(GameObject original, Transform parent) { return Runtime.Clone(original, parent); }
        public static void Destroy(Object obj) { Runtime.Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Runtime.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target) { Runtime.DontDestroyOnLoad(target); }
        public static Object[] FindObjectsOfType(Type type) { return Runtime.FindObjectsOfType(type); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool keptOnLoad;
        internal bool active = true;
        Transform ownTransform;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) : this(name, new Type[0]) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            Runtime.Register(this);
            ownTransform = rect ? new RectTransform() : new Transform();
            Runtime.Attach(this, ownTransform);
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform) && type != typeof(Transform)) AddComponent(type);
            }
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            // Turning an object off only clears this flag, whereas Unity also calls OnDisable on
            // its behaviours.
            active = value;
            if (value) Runtime.AwakeActivated(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.requiredType) == null) AddComponent(required.requiredType);
            }
            // A second Transform could be attached here, which Unity refuses; only the constructor
            // filters Transform and RectTransform out.
            var component = (Component)Activator.CreateInstance(type, true);
            Runtime.Attach(this, component);
            Runtime.AwakeAdded(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found && !c.destroyed) return found;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            }
            return null;
        }

        /// <summary>
        /// A name holding '/' is compared whole with object names here, whereas Unity reads it as a
        /// path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Runtime.Find(go => go.name == name); }
        /// <summary>
        /// No list of defined tags is checked here, whereas Unity throws for a tag the project does
        /// not define.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Runtime.Find(go => go.tag == tag); }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        /// <summary>Self first, then depth first in sibling order.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy) return;
            foreach (Component c in t.gameObject.components)
            {
                if (c is T match && !c.destroyed) found.Add(match);
            }
            for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), includeInactive, found);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 localPos;
        Vector3 localAngles;
        Vector3 scale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Vector3 localScale { get { return scale; } set { scale = value; } }
        public Vector3 localEulerAngles
        {
            get { return localAngles; }
            set { localAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 eulerAngles
        {
            // x and y come back as the local angles, since no rotation about them is composed with
            // the parents' rotations.
            get { return new Vector3(localAngles.x, localAngles.y, Wrap(WorldAngle())); }
            set
            {
                float parentAngle = parentTransform == null ? 0 : parentTransform.WorldAngle();
                localEulerAngles = new Vector3(value.x, value.y, value.z - parentAngle);
            }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null) return scale;
                Vector3 p = parentTransform.lossyScale;
                // Scales multiply axis by axis, ignoring rotation: a child turned 90 degrees under
                // a parent scaled (2, 1, 1) gets (2, 1, 1) here, where Unity gives (1, 2, 1).
                return new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z);
            }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 worldPos = position;
            float worldAngle = WorldAngle();
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPos;
                float parentAngle = p == null ? 0 : p.WorldAngle();
                localAngles.z = Wrap(worldAngle - parentAngle);
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                scale = new Vector3(Divide(worldScale.x, ps.x, scale.x), Divide(worldScale.y, ps.y, scale.y), Divide(worldScale.z, ps.z, scale.z));
            }
            if (!wasActive && gameObject.activeInHierarchy) Runtime.AwakeActivated(gameObject);
        }

        /// <summary>Moves in the object's own axes (its world rotation, not its scale).</summary>
        public void Translate(Vector3 translation)
        {
            position = position + Rotate(translation, WorldAngle());
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            if (relativeTo == Space.World) position = position + translation;
            else Translate(translation);
        }

        public void Rotate(Vector3 eulers)
        {
            // Unity composes the rotation in self space; here the angles are just added and
            // wrapped, which comes to the same for z alone: z 350 plus 20 gives 10.
            localEulerAngles = localAngles + eulers;
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPos + Rotate(new Vector3(p.x * scale.x, p.y * scale.y, p.z * scale.z), localAngles.z);
            return parentTransform == null ? q : parentTransform.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 q = parentTransform == null ? w : parentTransform.InverseTransformPoint(w);
            Vector3 d = Rotate(q - localPos, -localAngles.z);
            return new Vector3(Divide(d.x, scale.x, 0), Divide(d.y, scale.y, 0), Divide(d.z, scale.z, 0));
        }

        internal float WorldAngle()
        {
            return localAngles.z + (parentTransform == null ? 0 : parentTransform.WorldAngle());
        }

        static Vector3 Rotate(Vector3 v, float degrees)
        {
            if (degrees % 360f == 0) return v;
            double r = degrees * Math.PI / 180.0;
            double c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }

        static float Divide(float a, float b, float fallback) { return b == 0 ? fallback : a / b; }

        static float Wrap(float degrees)
        {
            float w = degrees % 360f;
            return w < 0 ? w + 360f : w;
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        /// <summary>
        /// enabled is a plain field here, so setting it runs no OnEnable or OnDisable as it does in
        /// Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }
        public void Invoke(string methodName, float time) { Runtime.Invoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.Invoke(this, methodName, time, repeatRate); }
        public static void print(object message) { Debug.Log(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
        public readonly string tooltip;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { requiredType = requiredComponent; }
        public readonly Type requiredType;
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object waitingFor;
        internal float resumeAt;
        internal int stepFrame;
        internal bool steppedAtEnd;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
        internal readonly float seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
