// The host's side of the Unity engine stand-in (not Unity API): it holds the scene, wakes its
// scripts, runs the frame loop and reports contacts as Unity's physics would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static bool loading = true, quit;
        internal static int pendingLevel = -1;
        static int frameCount;
        static float fixedTime;
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // What the program would have shown or done outside itself.
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<string> Sounds = new List<string>();
        public static readonly List<string> Urls = new List<string>();
        public static readonly List<string> Labels = new List<string>();
        public static bool Quit { get { return quit; } }

        // A new, empty world: objects built after this wake on the first frame, all together.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            foreach (Object a in Resources.assets.Values.ToArray()) DestroyNow(a);
            objects.Clear();
            scenes.Clear();
            Resources.assets.Clear();
            PlayerPrefs.values.Clear();
            pendingAwake.Clear();
            routines.Clear();
            destroys.Clear();
            Errors.Clear(); Sounds.Clear(); Urls.Clear(); Labels.Clear();
            Input.Reset();
            // A fixed seed makes every run draw the same numbers, unlike Unity, which seeds its
            // generator differently each launch.
            Random.rng = new System.Random(1);
            Time.time = Time.deltaTime = fixedTime = 0;
            frameCount = 0;
            loading = true;
            quit = false;
            pendingLevel = -1;
            Application.loadedLevel = 0;
        }

        // Registers a scene by build index; a null builder loads an empty scene.
        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        // Destroys the current scene's objects, builds the scene and wakes it.
        public static void LoadScene(int index)
        {
            pendingLevel = -1;
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            Application.loadedLevel = index;
            Debug.Log("[load scene] " + index);
            loading = true;
            if (index >= 0 && index < scenes.Count && scenes[index].Value != null) scenes[index].Value();
            loading = false;
            WakePending();
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !quit; i++) Frame();
        }

        public static void RunSeconds(float seconds)
        {
            float end = Time.time + seconds - 1e-4f;
            while (Time.time < end && !quit) Frame();
        }

        // One frame: Start, FixedUpdate and the physics step, Update, coroutines, OnGUI, destroys.
        public static void Frame()
        {
            loading = false;
            WakePending();
            frameCount++;
            Labels.Clear();
            // Each frame lasts exactly one fixed step, so the fixed loop below runs once a frame,
            // unlike Unity, where deltaTime is measured time and a frame may hold no fixed step or
            // several.
            Time.deltaTime = Time.fixedDeltaTime;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                MethodInfo start = FindMethod(b.GetType(), "Start", 0);
                object r = start == null ? null : Call(b, start, null);
                if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, null);
            }
            while (fixedTime + Time.fixedDeltaTime <= Time.time + 1e-4f)
            {
                fixedTime += Time.fixedDeltaTime;
                Send("FixedUpdate");
                foreach (GameObject go in SceneObjects())
                    foreach (Rigidbody2D rb in go.GetComponents<Rigidbody2D>()) rb.Step(Time.fixedDeltaTime);
            }
            Send("Update");
            foreach (Routine r in routines.ToArray())
            {
                if (r.done || !r.owner || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
                if (r.resumeFrame > frameCount || r.resumeTime > Time.time + 1e-4f) continue;
                r.Step();
            }
            routines.RemoveAll(r => r.done);
            // OnGUI is called once a frame here, while Unity calls it several times a frame, once
            // per GUI event.
            Send("OnGUI");
            foreach (var d in destroys.ToArray())
            {
                if (d.Value > Time.time + 1e-4f) continue;
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
            Input.EndFrame();
            if (pendingLevel >= 0) LoadScene(pendingLevel);
        }

        // Reports a trigger contact to both objects, as Unity's physics does.
        public static void Trigger(Collider2D a, Collider2D b)
        {
            a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
            b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
        }

        // Reports a collision to both objects, each with the other's collider.
        public static void Collide(Collider2D a, Collider2D b, Vector2 relativeVelocity)
        {
            a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = b, relativeVelocity = relativeVelocity }, SendMessageOptions.DontRequireReceiver);
            b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { collider = a, relativeVelocity = -relativeVelocity }, SendMessageOptions.DontRequireReceiver);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return objects.Where(g => !g.destroyed && !g.asset && g.activeInHierarchy).ToArray();
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(b => b.awake && b.enabled && !b.destroyed).ToArray();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                MethodInfo m = FindMethod(b.GetType(), message, 0);
                if (m != null) Call(b, m, null);
            }
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            if (c is MonoBehaviour) pendingAwake.Add(c);
        }

        // Awake for the scripts of active scene objects that have not woken yet.
        internal static void WakePending()
        {
            while (true)
            {
                Component c = pendingAwake.FirstOrDefault(p => p.destroyed || p.go.asset || p.go.activeInHierarchy);
                if (c is null) return;
                pendingAwake.Remove(c);
                if (c.destroyed || c.go.asset) continue;
                ((MonoBehaviour)c).awake = true;
                MethodInfo awake = FindMethod(c.GetType(), "Awake", 0);
                if (awake != null) Call(c, awake, null);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters = -1)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1 && (parameters < 0 || x.GetParameters().Length == parameters))
                    .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return methods[key] = m;
        }

        // A script's exception is logged and the frame goes on, as in Unity.
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var made = new List<Component>();
            GameObject clone = CloneTree(source, null, map, made);
            clone.name = source.name + "(Clone)";
            clone.transform.localPosition = position ?? source.transform.position;
            clone.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (Component c in made) Remap(c, map);
            if (!loading) WakePending();
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> made)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParentLocal(parent);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                CopyFields(c, copy);
                copy.OnClone();
                Attach(go, copy);
                map[c] = copy;
                made.Add(copy);
            }
            foreach (Transform child in source.transform) CloneTree(child.gameObject, go.transform, map, made);
            return go;
        }

        // The engine's own components copy all their state; scripts copy their serialized fields.
        static void CopyFields(Component from, Component to)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (t.Assembly == typeof(Engine).Assembly || Serialized(f))
                    {
                        object v = f.GetValue(from);
                        f.SetValue(to, v is Array ? ((Array)v).Clone() : v);
                    }
            if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
        }

        static bool Serialized(FieldInfo f)
        {
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            // Only public fields count, unlike Unity, which also copies private fields marked
            // SerializeField and fields of List or Serializable class types; such fields keep the
            // clone's constructor defaults here.
            return f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly
                && (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                    || (t.IsValueType && t.Namespace == "UnityEngine"));
        }

        // References into the copied hierarchy point at the copies.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    Object mapped;
                    if (v is Object && map.TryGetValue((Object)v, out mapped)) f.SetValue(c, mapped);
                    var array = v as Object[];
                    if (array != null)
                        for (int i = 0; i < array.Length; i++)
                            if (array[i] is not null && map.TryGetValue(array[i], out mapped)) array.SetValue(mapped, i);
                }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        /// <summary>
        /// Destroying a Transform on its own is ignored without a message, where Unity logs an
        /// error.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            // A transform goes only with its object.
            if (obj.destroyed || obj is Transform) return;
            obj.destroyed = true;
            var go = obj as GameObject;
            var c = obj as Component;
            if (go is not null)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component part in go.components) part.destroyed = true;
                go.transform.SetParentLocal(null);
                objects.Remove(go);
            }
            else if (c is not null) c.go.components.Remove(c);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var r = new Routine { owner = owner, name = name };
            r.stack.Push(routine);
            routines.Add(r);
            r.Step();
            // The returned Coroutine is not tied to the routine, so yielding it waits one frame,
            // unlike Unity, where it waits until that coroutine ends.
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines.Where(r => r.owner == owner && r.name == name)) r.done = true;
        }

        // A coroutine: null or a number waits a frame, WaitForSeconds that much game time, and a
        // nested IEnumerator runs to its end first.
        class Routine
        {
            internal MonoBehaviour owner;
            internal string name;
            internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            internal int resumeFrame;
            internal float resumeTime;
            internal bool done;

            internal void Step()
            {
                while (!done)
                {
                    IEnumerator top = stack.Peek();
                    bool more;
                    try { more = top.MoveNext(); }
                    catch (Exception e) { Debug.LogError(e); done = true; return; }
                    if (!more)
                    {
                        stack.Pop();
                        done = stack.Count == 0;
                        continue;
                    }
                    object y = top.Current;
                    if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                    resumeFrame = frameCount + 1;
                    resumeTime = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : 0;
                    return;
                }
            }
        }
    }
}
