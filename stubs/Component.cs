// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

        public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }
        public Collider2D collider2D { get { return go.collider2D; } }
        public Renderer renderer { get { return go.renderer; } }
        public Camera camera { get { return go.camera; } }
        public ParticleSystem particleSystem { get { return go.particleSystem; } }
        public ConstantForce constantForce { get { return go.GetComponent<ConstantForce>(); } }

        // Copies the state that a clone must not share with its original.
        internal virtual void OnClone() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// enabled is a plain field here, so changing it calls no OnEnable or OnDisable, unlike
        /// Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The coroutine takes its first step even on an inactive object, where Unity refuses
            // it with an error.
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        // Stops the coroutines that were started by that name.
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine : YieldInstruction { }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
