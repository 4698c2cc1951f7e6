/*
 * Stand-in for Unity's player loop (a plain API of this stand-in, not Unity's): Engine.Step runs
 * one frame with a fixed step (Start, FixedUpdate with the 2D triggers, Update, coroutines,
 * Invoke, then the frame's Destroy calls and scene loads); Engine.Run runs game time. It also
 * holds the object registry, the message calls and Instantiate's cloning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>一帧的时长（秒）</summary>
        public static float frameTime = 1f / 30f;

        internal class Invocation { public MonoBehaviour target; public string method; public float at; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static int nextOrder;
        internal static int frameCount;
        static float fixedAccumulator;
        static bool cloning;

        internal static void Register(GameObject go)
        {
            go.sceneName = SceneManager.GetActiveScene().name;
            go.order = nextOrder++;
            objects.Add(go);
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(g => !g.destroyed).ToList();
        }

        /// <summary>运行一帧；第一帧的 Time.time 为 0</summary>
        public static void Step()
        {
            Time.Advance(frameCount++ == 0 ? 0f : frameTime);
            Time.deltaTime = frameTime * Time.timeScale;
            StartPass();
            fixedAccumulator += Time.deltaTime;
            float dt = Time.deltaTime;
            while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in behaviours.ToList())
                {
                    if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Message(mb, "FixedUpdate");
                }
                Physics2DStep();
            }
            Time.deltaTime = dt;
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Message(mb, "Update");
            }
            foreach (Invocation inv in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(inv);
                if (!inv.target.destroyed) Call(inv.target, FindMethod(inv.target.GetType(), inv.method, 0), null, inv.method);
            }
            foreach (Coroutine co in coroutines.ToList()) co.Resume();
            EndOfFrame();
        }

        /// <summary>运行给定秒数的游戏时间</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / frameTime));
            for (int i = 0; i < frames; i++) Step();
        }

        static void StartPass()
        {
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (!mb.started && !mb.destroyed && mb.awoken && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Message(mb, "Start");
                }
            }
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                List<Object> list = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            SceneManager.Progress();
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>卸载当前场景的物体（DontDestroyOnLoad 的除外），换成新场景</summary>
        internal static void SwapScene()
        {
            foreach (GameObject g in objects.ToList())
            {
                if (!g.destroyed && g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
            }
            invokes.RemoveAll(i => i.target.destroyed);
        }

        // ---- components and messages ----

        internal static Component AddComponent(GameObject go, Type type, bool lifecycle)
        {
            if (type == typeof(RectTransform))
            {
                if (!(go.transform is RectTransform)) go.ReplaceTransform(new RectTransform());
                return go.transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(go);
            go.components.Add(c);
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (lifecycle && !cloning && go.activeInHierarchy) Awaken(mb);
            }
            return c;
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Message(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed) Message(mb, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (cloning) return;
            foreach (Component c in go.components.ToList())
            {
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (active) Awaken(mb);
                    else if (mb.awoken && mb.enabled)
                    {
                        Message(mb, "OnDisable");
                        StopCoroutines(mb);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelfFlag) ActivationChanged(child.gameObject, active);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethod);
            }
            methods[key] = m;
            return m;
        }

        internal static void Message(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return;
            object r = Call(mb, m, null, name);
            if (r is IEnumerator e && name == "Start") StartCoroutine(mb, e);
        }

        internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args, string name)
        {
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
                return null;
            }
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogException(ex.InnerException ?? ex);
                return null;
            }
        }

        internal static void SendMessage(GameObject go, string name, object value, bool withValue)
        {
            if (!go.activeInHierarchy) return;
            bool received = false;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.destroyed) continue;
                MethodInfo m = withValue ? FindMethod(mb.GetType(), name, 1) : null;
                if (m != null)
                {
                    Call(mb, m, new[] { value }, name);
                    received = true;
                    continue;
                }
                m = FindMethod(mb.GetType(), name, 0);
                if (m != null)
                {
                    Call(mb, m, null, name);
                    received = true;
                }
            }
            if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        /// <summary>2D 触发器消息发给双方物体上的脚本</summary>
        static void TriggerMessage(Collider2D self, Collider2D other, string name)
        {
            if (self.destroyed || self.gameObject.destroyed) return;
            foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                // Scripts that are disabled get no trigger message in this stub. Unity sends
                // trigger events to disabled MonoBehaviours as well, so a script can enable itself
                // in response.
                if (!mb.destroyed && mb.enabled)
                {
                    MethodInfo m = FindMethod(mb.GetType(), name, 1);
                    if (m != null) Call(mb, m, new object[] { other }, name);
                }
            }
        }

        static void Physics2DStep()
        {
            List<Collider2D> all = objects.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
                    if (a.Overlaps(b)) now.Add((a, b));
                }
            }
            foreach (var pair in touching.ToList())
            {
                if (!now.Contains(pair))
                {
                    touching.Remove(pair);
                    TriggerMessage(pair.Item1, pair.Item2, "OnTriggerExit2D");
                    TriggerMessage(pair.Item2, pair.Item1, "OnTriggerExit2D");
                }
            }
            foreach (var pair in now)
            {
                string msg = touching.Add(pair) ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                TriggerMessage(pair.Item1, pair.Item2, msg);
                TriggerMessage(pair.Item2, pair.Item1, msg);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            coroutines.Add(co);
            co.Resume();
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == owner).ToList()) co.Finish();
        }

        internal static void Finished(Coroutine co) { coroutines.Remove(co); }

        // ---- destruction ----

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToList()) DestroyComponent(c, active);
                go.transform.m_Parent?.children.Remove(go.transform);
                go.transform.destroyed = true;
                go.destroyed = true;
            }
            else if (o is Component c)
            {
                // Destroying a Transform here destroys its whole GameObject. Unity refuses to
                // destroy a Transform component and logs an error that points to destroying the
                // GameObject instead.
                if (c is Transform) DestroyNow(c.gameObject);
                else
                {
                    DestroyComponent(c, c.gameObject.activeInHierarchy);
                    c.gameObject.components.Remove(c);
                }
            }
            else o.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (active && mb.awoken && mb.enabled) Message(mb, "OnDisable");
                if (mb.awoken) Message(mb, "OnDestroy");
                StopCoroutines(mb);
            }
            c.destroyed = true;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            cloning = true;
            GameObject copy;
            try
            {
                copy = CloneTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                {
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                }
                if (parent != null) copy.transform.SetParent(parent, false);
            }
            finally
            {
                cloning = false;
            }
            if (copy.activeInHierarchy) ActivationChanged(copy, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.activeSelfFlag = src.activeSelfFlag;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (go.transform is RectTransform rt) rt.sizeDelta = ((RectTransform)src.transform).sizeDelta;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (!(c is Transform) && !c.destroyed) map[c] = AddComponent(go, c.GetType(), false);
            }
            foreach (Transform child in src.transform.children)
            {
                if (child.gameObject.destroyed) continue;
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.m_Parent = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static readonly object Skip = new object();

        /// <summary>复制可序列化字段（Unity 的规则）；指向原层级内的引用改指克隆体</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = CloneValue(f.GetValue(from), map, depth);
                    if (v != Skip) f.SetValue(to, v);
                }
            }
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null field of a serializable custom class stays null in the clone. Unity's
            // serializer has no null for such classes, so its clone gets a new empty instance.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (depth > 7) return Skip;
            // A list or array whose elements are themselves lists or arrays is copied level by
            // level here. Unity does not serialize nested containers, so its clone would not carry
            // them.
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e = CloneValue(a.GetValue(i), map, depth + 1);
                    copy.SetValue(e == Skip ? null : e, i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v)
                {
                    object c = CloneValue(e, map, depth + 1);
                    copy.Add(c == Skip ? null : c);
                }
                return copy;
            }
            if (t.IsSerializable && !(v is Delegate) && !(v is IDictionary) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                // The copy takes the runtime type of the value, so a derived instance stays
                // derived. Unity's plain field serialization stores a custom class by the field's
                // declared type.
                object copy = Activator.CreateInstance(t);
                CopyFields(v, copy, map, depth + 1);
                return copy;
            }
            return Skip;
        }

        /// <summary>清空所有物体、时间与场景（测试之间用）</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList())
            {
                if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            touching.Clear();
            fixedAccumulator = 0;
            frameCount = 0;
            Time.Reset();
            SceneManager.Reset();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            if (routine != null) stack.Push(routine);
        }

        internal void Finish()
        {
            done = true;
            Engine.Finished(this);
        }

        internal void Resume()
        {
            if (done) return;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy) { Finish(); return; }
            if (waitFor is AsyncOperation op && !op.isDone) return;
            if (waitFor is Coroutine co && !co.done) return;
            waitFor = null;
            while (stack.Count > 0)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    Finish();
                    return;
                }
                if (!more) { stack.Pop(); continue; }
                if (e.Current is IEnumerator nested) { stack.Push(nested); continue; }
                // Any other yielded value, null included, waits exactly one frame here, because
                // the next Resume clears it. Unity's own yield instructions, such as
                // WaitForSeconds or WaitForFixedUpdate, wait by their own rules instead.
                waitFor = e.Current;
                return;
            }
            Finish();
        }
    }
}
