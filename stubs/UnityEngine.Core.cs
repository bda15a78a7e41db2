// Stand-in for the Unity engine's object model (Object, GameObject, Component, MonoBehaviour, Transform)
// and its frame loop. It is not Unity: it does the engine's plain work so that the game's scripts run
// on a machine without Unity. The host (example/) builds scenes through SceneManager and drives Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Clone(original, null, null, null);
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Clone(original, parent, null, null);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, null, position, rotation);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Engine.Clone(original, parent, position, rotation);
        }

        public static void Destroy(Object obj, float t = 0)
        {
            if (obj == null) return;
            if (t > 0) Engine.delayedDestroys.Add((obj, Time.time + t));
            else Engine.pendingDestroys.Add(obj);
            if (t <= 0 && obj is GameObject g) g.pendingDestroy = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object keeps its whole root hierarchy here, whereas Unity honours
            // DontDestroyOnLoad only for root objects and their components.
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, keep, asset, pendingDestroy;
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)))
        {
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            Attach(rect ? new RectTransform() : new Transform());
            Engine.all.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get { return activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool IsAsset { get { return transform.root.gameObject.asset; } }

        public void SetActive(bool value)
        {
            activeSelfFlag = value;
            // Activation only sends Awake here; Unity also sends OnEnable on activation and
            // OnDisable on deactivation, and this stub never sends either.
            if (value) Engine.AwakeTree(this);
        }

        internal Component Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            Engine.SerializerDefaults(c);
            Engine.AwakeTree(this);
            return c;
        }

        public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }
        static void Collect<T>(GameObject g, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            found.AddRange(g.components.Where(c => !c.destroyed).OfType<T>());
            foreach (Transform child in g.transform.children) Collect(child.gameObject, found, includeInactive);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so switching it sends no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal string name;
        internal float wait;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<(string method, float due)> invokes = new List<(string, float)>();
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public void Invoke(string methodName, float time) { invokes.Add((methodName, Time.time + time)); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
        public bool IsInvoking(string methodName) { return invokes.Any(i => i.method == methodName); }

        // As in Unity, the routine runs at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.stack.Push(routine);
            coroutines.Add(c);
            Engine.Advance(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            // Only a public parameterless method is found here, and any other name fails with an
            // exception; Unity also starts private coroutine methods by name.
            Coroutine c = StartCoroutine((IEnumerator)GetType().GetMethod(methodName).Invoke(this, null));
            c.name = methodName;
            return c;
        }
        public void StopCoroutine(string methodName) { coroutines.RemoveAll(c => c.name == methodName); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// Only position and the z angle keep their world values here; Unity's SetParent also keeps
        /// the full 3D rotation and the world scale.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            float angle = rotation.eulerAngles.z;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                localRotation = Quaternion.Euler(0, 0, angle - (newParent == null ? 0 : newParent.rotation.eulerAngles.z));
            }
            if (newParent != null) Engine.AwakeTree(gameObject);
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }
        public Quaternion rotation
        {
            // Rotations are composed about z alone in this stub, for both get and set; Unity
            // composes the full 3D quaternions.
            get { return parentTransform == null ? localRotation : Quaternion.Euler(0, 0, parentTransform.rotation.eulerAngles.z + localRotation.eulerAngles.z); }
            set { localRotation = parentTransform == null ? value : Quaternion.Euler(0, 0, value.eulerAngles.z - parentTransform.rotation.eulerAngles.z); }
        }
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 q = Quaternion.Euler(0, 0, -rotation.eulerAngles.z) * (p - position);
            return new Vector3(s.x == 0 ? 0 : q.x / s.x, s.y == 0 ? 0 : q.y / s.y, s.z == 0 ? 0 : q.z / s.z);
        }
        public void Rotate(float x, float y, float z) { localRotation = Quaternion.Euler(localRotation.eulerAngles + new Vector3(x, y, z)); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        /// <summary>
        /// The rect is always centred on the object here; Unity places it by the pivot, and
        /// stretches it when the anchors are apart.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    /// <summary>
    /// The host's side of the stand-in: object registry, cloning, messages and the frame loop.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<(Object obj, float due)> delayedDestroys = new List<(Object, float)>();
        internal static bool loading, inFrame;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>A prefab: an object that lives outside the scene, is never updated and survives scene loads.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            bool was = loading;
            loading = true;
            GameObject go = new GameObject(name, components) { asset = true };
            loading = was;
            return go;
        }

        /// <summary>Builds objects as a scene load does: every Awake runs after the whole build.</summary>
        public static void Build(Action build)
        {
            bool was = loading;
            loading = true;
            try { build(); }
            finally { loading = was; }
            foreach (GameObject g in Live().ToList()) AwakeTree(g);
        }

        internal static IEnumerable<GameObject> Live()
        {
            return all.Where(g => !g.destroyed && !g.IsAsset);
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return Live().Where(g => !g.pendingDestroy && g.activeInHierarchy).SelectMany(g => g.components)
                .OfType<MonoBehaviour>().Where(b => b.awoken && b.enabled && !b.destroyed).ToList();
        }

        internal static void AwakeTree(GameObject g)
        {
            if (loading || g.destroyed || !g.activeInHierarchy || g.IsAsset) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            }
            foreach (Transform child in g.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        /// <summary>Calls the most derived declaration of a message, private ones included, as Unity does.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMessage(b.GetType(), message);
            // An unknown name is skipped without a word, even for Invoke; Unity logs an error when
            // Invoke names a method it cannot find.
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, an exception in a script is logged and the frame goes on.
                Debug.LogError(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + message + ": " + e.InnerException.Message);
                if (ThrowScriptErrors) throw e.InnerException;
            }
        }

        /// <summary>Tests set this so that a script error fails them instead of being only logged.</summary>
        public static bool ThrowScriptErrors;

        static MethodInfo FindMessage(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message);
                if (found != null) break;
            }
            messages[(type, message)] = found;
            return found;
        }

        internal static void SendToObject(GameObject g, string message, object arg)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken && !b.destroyed).ToList()) Send(b, message, arg);
        }

        /// <summary>Runs one frame of dt seconds of real time.</summary>
        public static void Step(float dt)
        {
            inFrame = true;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            foreach (MonoBehaviour b in Running())
            {
                if (!b.started && b.isActiveAndEnabled && !b.destroyed)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            if (Time.deltaTime > 0)
            {
                // FixedUpdate runs once per frame with the frame's own delta here; Unity runs it
                // zero or more times per frame on a fixed timestep.
                foreach (MonoBehaviour b in Running().Where(b => b.started)) Send(b, "FixedUpdate");
                Physics2D.Simulate(Time.deltaTime);
            }
            // No LateUpdate pass follows this loop, unlike Unity, which sends LateUpdate after
            // every Update.
            foreach (MonoBehaviour b in Running().Where(b => b.started))
            {
                if (b.isActiveAndEnabled && !b.gameObject.pendingDestroy) Send(b, "Update");
            }
            foreach (MonoBehaviour b in Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
            {
                RunTimers(b);
            }
            Input.EndFrame();
            EndFrame();
            inFrame = false;
        }

        static void RunTimers(MonoBehaviour b)
        {
            foreach (var due in b.invokes.Where(i => i.due <= Time.time).ToList())
            {
                if (b.destroyed) return;
                b.invokes.Remove(due);
                Send(b, due.method);
            }
            if (!b.gameObject.activeInHierarchy) b.coroutines.Clear();
            foreach (Coroutine c in b.coroutines.ToList())
            {
                if (c.frame == Time.frameCount) continue;
                c.wait -= Time.deltaTime;
                if (c.wait <= 0 && b.coroutines.Contains(c) && !b.destroyed) Advance(c);
            }
            b.coroutines.RemoveAll(c => c.stack.Count == 0);
        }

        internal static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext())
                {
                    c.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.wait = top.Current is WaitForSeconds w ? w.seconds : 0;
                c.frame = Time.frameCount;
                return;
            }
        }

        static void EndFrame()
        {
            foreach (var d in delayedDestroys.Where(d => d.due <= Time.time).ToList())
            {
                delayedDestroys.Remove(d);
                pendingDestroys.Add(d.obj);
            }
            foreach (Object o in pendingDestroys.ToList()) DestroyNow(o);
            pendingDestroys.Clear();
            SceneManagement.SceneManager.LoadPending();
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken && !b.destroyed)) Send(b, "OnDestroy");
                foreach (Component c in g.components) c.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                g.destroyed = true;
                all.Remove(g);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b && b.awoken) Send(b, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        // ---- Cloning, as Unity's serializer copies an object on Instantiate ----

        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("Instantiate needs a GameObject or a Component");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool was = loading;
            loading = true;
            GameObject copy = CloneTree(source, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            loading = was;
            AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform);
            copy.layer = source.layer;
            copy.activeSelfFlag = source.activeSelfFlag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
            {
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            // Only public fields count as serialized here; Unity's Instantiate also copies private
            // fields marked SerializeField.
            return type.GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => !f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType));
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                if (TryCopy(f.GetValue(from), f.FieldType, map, out object value)) f.SetValue(to, value);
            }
        }

        static bool TryCopy(object value, Type type, Dictionary<Object, Object> map, out object copy)
        {
            copy = value;
            if (value == null) return true;
            if (value is Object o)
            {
                if (map.TryGetValue(o, out Object mapped)) copy = mapped;
                return true;
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType) return true;
            if (type.IsArray)
            {
                Array source = (Array)value;
                Array array = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++)
                {
                    TryCopy(source.GetValue(i), type.GetElementType(), map, out object item);
                    array.SetValue(item, i);
                }
                copy = array;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                Type item = type.GetGenericArguments()[0];
                foreach (object element in (IList)value)
                {
                    TryCopy(element, item, map, out object itemCopy);
                    list.Add(itemCopy);
                }
                copy = list;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(value is IDictionary))
            {
                copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
                ConstructorInfo ctor = value.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                ctor?.Invoke(copy, null);
                CopyFields(value, copy, map);
                return true;
            }
            return false;
        }

        // AddComponent fills null public strings, lists and arrays as the serializer does.
        internal static void SerializerDefaults(Component c)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()).Where(f => f.GetValue(c) == null))
            {
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        /// <summary>Ends every scene object, kept ones and prefabs too, and resets time: a fresh start for the host.</summary>
        public static void Reset()
        {
            bool throwing = ThrowScriptErrors;
            ThrowScriptErrors = false;
            foreach (GameObject g in all.OrderBy(g => g.transform.root.gameObject.keep).ToList()) DestroyNow(g);
            ThrowScriptErrors = throwing;
            all.Clear();
            pendingDestroys.Clear();
            delayedDestroys.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            Application.quitRequested = false;
            SceneManagement.SceneManager.Reset();
        }
    }
}
