// Stand-in for the Unity engine: GameObject, its components, look-ups and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;
        readonly Transform _transform;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            Engine.Attach(this, _transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return _transform; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.WakePending();
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
        }

        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().Where(c => !c.destroyed).ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            if (activeInHierarchy) Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found) where T : Component
        {
            found.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform)
                if (child.gameObject.active) Collect(child.gameObject, found);
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            Engine.Attach(this, c);
            if (!Engine.loading) Engine.WakePending();
            return c;
        }

        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

        public static GameObject Find(string name)
        {
            return Engine.SceneObjects().FirstOrDefault(g => g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that is not defined just finds nothing here, where Unity throws a
            // UnityException for it.
            return Engine.SceneObjects().FirstOrDefault(g => g.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // An undefined tag gives an empty array here, while Unity throws for it instead.
            return Engine.SceneObjects().Where(g => g.tag == tag).ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        // Calls the method of that name, public or not, on each script of the object.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            int receivers = 0;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = Engine.FindMethod(b.GetType(), methodName);
                if (m == null) continue;
                receivers++;
                Engine.Call(b, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (receivers == 0 && options == SendMessageOptions.RequireReceiver)
                Debug.LogError(string.Format("SendMessage {0} has no receiver!", methodName));
        }
    }
}
