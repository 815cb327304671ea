// Stand-in for the Unity player loop: object registry, Awake/Start/Update lifecycle, messages,
// coroutines, Invoke, deferred Destroy, Instantiate, scene loading and prefab assets. Host is the
// surface that the example program and the tests use to play Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Scene builders by scene name; a builder creates the scene's objects in code.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>Prefab builders by Resources path; each is built once, as an asset.</summary>
        public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();

        /// <summary>Exceptions thrown by scripts during messages (logged and skipped, as the engine does).</summary>
        public static readonly List<string> Errors = new List<string>();

        public static string ActiveScene { get; internal set; }

        /// <summary>Builds a prefab template outside the scene: never found, updated or awakened.</summary>
        public static GameObject Asset(Func<GameObject> build)
        {
            Runtime.buildingAsset++;
            try { return build(); }
            finally { Runtime.buildingAsset--; }
        }

        public static void Frame() { Runtime.Frame(); }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.fixedDeltaTime);
            for (int i = 0; i < frames; i++) Runtime.Frame();
        }

        /// <summary>Loads a scene at once (as the player does for its first scene).</summary>
        public static void LoadScene(string name)
        {
            Runtime.pendingScene = name;
            Runtime.LoadPendingScene();
        }

        /// <summary>Clicks a Button as a touch would; returns why it could not, or null.</summary>
        public static string Click(GameObject go)
        {
            if (go == null) return "no such object";
            if (!go.activeInHierarchy) return go.name + " is not active";
            Button button = go.GetComponent<Button>();
            if (button == null || !button.enabled) return go.name + " has no enabled Button";
            if (!button.interactable) return go.name + " is not interactable";
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.gameObject.GetComponent<CanvasGroup>();
                if (group != null && !group.interactable) return go.name + " is under a CanvasGroup that is not interactable (" + t.name + ")";
                if (group != null && !group.blocksRaycasts) return go.name + " is under a CanvasGroup that blocks no raycasts (" + t.name + ")";
            }
            EventSystem.current.currentSelectedGameObject = go;
            button.onClick.Invoke();
            return null;
        }

        /// <summary>A finger comes onto the object: its pointer-enter handlers run and a touch is held.</summary>
        public static void PointerEnter(GameObject go)
        {
            foreach (MonoBehaviour mb in Handlers(go))
            {
                if (mb is IPointerEnterHandler h) Runtime.Guard(() => h.OnPointerEnter(new PointerEventData(EventSystem.current)));
            }
            Input.TouchDown(new Vector2(Screen.width / 2f, Screen.height / 2f));
        }

        public static void PointerExit(GameObject go)
        {
            foreach (MonoBehaviour mb in Handlers(go))
            {
                if (mb is IPointerExitHandler h) Runtime.Guard(() => h.OnPointerExit(new PointerEventData(EventSystem.current)));
            }
            Input.TouchUp();
        }

        static List<MonoBehaviour> Handlers(GameObject go)
        {
            var list = new List<MonoBehaviour>();
            if (go == null || !go.activeInHierarchy) return list;
            foreach (Component c in go.components)
            {
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) list.Add(mb);
            }
            return list;
        }

        /// <summary>SendMessage, as an animation event or a button's argument does; false when nothing receives it.</summary>
        public static bool Send(GameObject go, string method, object arg) { return Runtime.Send(go, method, arg); }

        /// <summary>The scene's root objects, in creation order.</summary>
        public static List<Transform> Roots() { return Runtime.Roots(); }

        public static void PressKey(KeyCode key) { Input.Press(key); }
        public static void ReleaseKey(KeyCode key) { Input.Release(key); }

        /// <summary>One finger drags from x0 to x1 across the middle of the screen in 0.2 s.</summary>
        public static void Swipe(float x0, float x1)
        {
            float y = Screen.height / 2f;
            Input.TouchDown(new Vector2(x0, y));
            Runtime.Frame();
            for (int i = 1; i < 9; i++)
            {
                Input.TouchMove(new Vector2(x0 + (x1 - x0) * i / 9f, y));
                Runtime.Frame();
            }
            Input.TouchMove(new Vector2(x1, y));
            Input.TouchUp();
            Runtime.Frame();
            Runtime.Frame();
        }

        /// <summary>For tests: an empty world, fresh in-memory PlayerPrefs, time, input and gravity.</summary>
        public static void Reset()
        {
            Runtime.Clear();
            PlayerPrefs.Reset(null);
            Input.Reset();
            Screen.Reset();
            Physics2D.Reset();
            DOTween.Reset();
            Advertisements.Advertisement.Reset();
            GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
            global::Admob.Reset();
            global::IronSource.Reset();
            ChartboostSDK.Chartboost.Reset();
            global::IAPInternal.Reset();
            Random.InitState(0);
            EventSystem.current.currentSelectedGameObject = null;
            Errors.Clear();
            ActiveScene = null;
        }
    }

    internal static class Runtime
    {
        internal static int frame;
        internal static int buildingAsset;
        internal static int holdAwake;
        internal static string pendingScene;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> unawoken = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        const float Epsilon = 0.0001f;

        sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
            objects.Clear();
            components.Clear();
            behaviours.Clear();
            unawoken.Clear();
            coroutines.Clear();
            invocations.Clear();
            destroys.Clear();
            loads.Clear();
            Resources.Clear();
            frame = 0;
            holdAwake = 0;
            buildingAsset = 0;
            pendingScene = null;
        }

        internal static void Register(GameObject go)
        {
            if (buildingAsset > 0) go.isAsset = true;
            else objects.Add(go);
        }

        internal static void Attach(GameObject go, Component component)
        {
            component.owner = go;
            go.components.Add(component);
            if (go.isAsset) return;
            components.Add(component);
            if (component is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                unawoken.Add(mb);
            }
        }

        internal static void AwakeAdded(Component component)
        {
            if (holdAwake == 0 && component is MonoBehaviour mb && !mb.awoken && !mb.gameObject.isAsset && mb.gameObject.activeInHierarchy)
            {
                CallAwake(mb);
            }
        }

        internal static void AwakeActivated(GameObject go)
        {
            if (holdAwake == 0 && !go.isAsset) ReleaseAwake();
        }

        static void ReleaseAwake()
        {
            foreach (MonoBehaviour mb in unawoken.ToArray())
            {
                if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) CallAwake(mb);
            }
        }

        static void CallAwake(MonoBehaviour mb)
        {
            mb.awoken = true;
            unawoken.Remove(mb);
            Call(mb, "Awake", null);
        }

        /// <summary>Live components of type T on active scene objects, in creation order.</summary>
        internal static List<T> Live<T>() where T : Component
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T match && !c.destroyed && c.gameObject.activeInHierarchy) list.Add(match);
            }
            return list;
        }

        internal static GameObject Find(Predicate<GameObject> match)
        {
            foreach (GameObject go in objects)
            {
                if (!go.destroyed && go.activeInHierarchy && match(go)) return go;
            }
            return null;
        }

        internal static List<Transform> Roots()
        {
            return objects.FindAll(go => !go.destroyed && go.transform.parent == null).ConvertAll(go => go.transform);
        }

        internal static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Component>();
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.activeInHierarchy) found.Add(c);
            }
            Array array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
            return (Object[])array;
        }

        /// <summary>Delivers a message to the enabled behaviours of an active object; false when none has it.</summary>
        internal static bool Send(GameObject go, string method, object arg)
        {
            bool received = false;
            if (go == null || !go.activeInHierarchy) return false;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed && Method(mb.GetType(), method) != null)
                {
                    received = true;
                    Call(mb, method, arg);
                }
            }
            return received;
        }

        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
                }
            }
            methods[key] = found;
            return found;
        }

        static void Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                object value = arg;
                if (value != null && !ps[0].ParameterType.IsInstanceOfType(value)) value = Convert.ChangeType(value, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
                args = new[] { value };
            }
            object result = null;
            Guard(() => result = m.Invoke(mb, args));
            if (result is IEnumerator routine) StartCoroutine(mb, routine);
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Host.Errors.Add(inner.ToString());
                Console.WriteLine("Exception: " + inner);
            }
        }

        /// <summary>
        /// Each frame here runs FixedUpdate and one physics step exactly once, using
        /// Time.fixedDeltaTime. Unity runs them zero or more times per frame to keep pace with the
        /// time that has elapsed.
        /// </summary>
        internal static void Frame()
        {
            frame++;
            Input.BeginFrame();
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.awoken && !mb.started && Runs(mb, false))
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
            Broadcast("FixedUpdate");
            Physics2D.Step(Time.fixedDeltaTime);
            Broadcast("Update");
            RunCoroutines(false);
            RunInvocations();
            RunLoads();
            DOTween.Step(Time.deltaTime);
            Broadcast("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
            LoadPendingScene();
        }

        static bool Runs(MonoBehaviour mb, bool mustBeStarted)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy && (!mustBeStarted || mb.started);
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (Runs(mb, true)) Call(mb, message, null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co, false);
            return co;
        }

        static void Step(Coroutine co, bool atEndOfFrame)
        {
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            co.waitingFor = co.routine.Current;
            co.stepFrame = frame;
            co.steppedAtEnd = atEndOfFrame;
            if (co.waitingFor is WaitForSeconds wait) co.resumeAt = Time.time + wait.seconds;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
                {
                    co.done = true;
                    coroutines.Remove(co);
                    continue;
                }
                bool resume;
                if (co.waitingFor is WaitForEndOfFrame) resume = endOfFrame && (co.stepFrame < frame || !co.steppedAtEnd);
                else if (endOfFrame || co.stepFrame >= frame) resume = false;
                else if (co.waitingFor is WaitForSeconds) resume = Time.time >= co.resumeAt - Epsilon;
                else if (co.waitingFor is Coroutine inner) resume = inner.done;
                else resume = true;
                if (resume) Step(co, endOfFrame);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        static void RunInvocations()
        {
            foreach (Invocation inv in invocations.ToArray())
            {
                if (inv.owner.destroyed) { invocations.Remove(inv); continue; }
                if (Time.time < inv.due - Epsilon || !inv.owner.gameObject.activeInHierarchy) continue;
                if (inv.repeat > 0) inv.due += inv.repeat;
                else invocations.Remove(inv);
                Call(inv.owner, inv.method, null);
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null) return;
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> entry in destroys.ToArray())
            {
                if (Time.time < entry.Value - Epsilon) continue;
                destroys.Remove(entry);
                DestroyNow(entry.Key);
            }
        }

        /// <summary>
        /// Neither DestroyNow nor MarkDestroyed sends OnDisable or OnDestroy to the behaviours it
        /// removes. Unity calls OnDisable on enabled behaviours and OnDestroy on those that were
        /// awakened.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            // Only a GameObject, a component other than a Transform, or a non-component object is
            // handled below. A Transform passed here is left alone with no message, while Unity
            // refuses it too but logs an error.
            if (obj is GameObject go)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.owner.components.Remove(c);
                Forget(c);
            }
            else if (!(obj is Component))
            {
                obj.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) Forget(c);
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            components.Remove(c);
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                unawoken.Remove(mb);
            }
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keptOnLoad = true;
        }

        internal static void AddLoad(AsyncOperation op) { loads.Add(op); }

        static void RunLoads()
        {
            foreach (AsyncOperation op in loads.ToArray())
            {
                // Progress climbs by a fixed 0.3 each frame and is capped at 0.9, so from 0 it
                // reaches 0.9 on the third call and completes on the fourth if activation is
                // allowed. In Unity the pace follows the real load, though the hold at 0.9 until
                // allowSceneActivation is set is the same.
                if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    pendingScene = op.sceneName;
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
        }

        /// <summary>End of frame: drops every root not kept, builds the scene with Awake held back, then wakes it.</summary>
        internal static void LoadPendingScene()
        {
            string name = pendingScene;
            if (name == null) return;
            pendingScene = null;
            if (!Host.Scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' has no builder");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            }
            holdAwake++;
            try { Guard(build); }
            finally { holdAwake--; }
            Host.ActiveScene = name;
            ReleaseAwake();
        }

        /// <summary>Instantiate: clones a hierarchy, copies serialized (public) fields with references into it remapped, then wakes it.</summary>
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            holdAwake++;
            GameObject copy;
            try
            {
                copy = CopyObject(source, parent, true, map, pairs);
                foreach (KeyValuePair<Component, Component> pair in pairs) CopyFields(pair.Key, pair.Value, map);
            }
            finally { holdAwake--; }
            if (holdAwake == 0 && !copy.isAsset) ReleaseAwake();
            return copy;
        }

        static GameObject CopyObject(GameObject source, Transform parent, bool isRoot, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var copy = new GameObject(isRoot ? source.name + "(Clone)" : source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.active = source.activeSelf;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(copy, clone);
                map[c] = clone;
                pairs.Add(new KeyValuePair<Component, Component>(c, clone));
            }
            foreach (Transform child in source.transform.children) CopyObject(child.gameObject, copy.transform, false, map, pairs);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool standIn = from.GetType().Namespace != null && from.GetType().Namespace.StartsWith("UnityEngine");
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // For types whose namespace does not start with UnityEngine, only public
                    // fields are copied, including ones marked NonSerialized. Unity's Instantiate
                    // skips NonSerialized fields and also copies private fields marked
                    // SerializeField, so such private fields keep their initial values in this
                    // clone.
                    if (standIn || f.IsPublic) f.SetValue(to, MapValue(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object MapValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out object mapped) ? mapped : o;
                case Array array:
                    Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) arrayCopy.SetValue(MapValue(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) listCopy.Add(MapValue(item, map));
                    return listCopy;
                // Every listener of a UnityEvent is carried into the clone with its target
                // remapped. Unity's Instantiate keeps only persistent listeners and drops those
                // added with AddListener.
                case Events.UnityEvent unityEvent:
                    return unityEvent.Copy(d => (Events.UnityAction)MapValue(d, map));
                // Delegate fields are copied, with targets inside the cloned hierarchy remapped.
                // Unity does not serialize delegates, so its clone keeps the field's initial
                // value.
                case Delegate d:
                    Delegate result = null;
                    foreach (Delegate single in d.GetInvocationList())
                    {
                        object target = single.Target != null && map.TryGetValue(single.Target, out object t) ? t : single.Target;
                        result = Delegate.Combine(result, target == single.Target ? single : Delegate.CreateDelegate(d.GetType(), target, single.Method));
                    }
                    return result;
                // Any other value is assigned as is, so a reference-type field such as a
                // Dictionary or a Serializable class object is shared between source and clone.
                // Unity deep-copies Serializable class objects and does not copy a Dictionary at
                // all.
                default:
                    return value;
            }
        }
    }
}
