// Stand-in for the Unity engine's rendering and sound: it keeps what would be drawn or played, and
// draws and plays nothing.
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public int sortingLayerID;
        Material[] _materials = { new Material() };

        public string sortingLayerName
        {
            get { return ProjectSettings.SortingLayerName(sortingLayerID); }
            set { sortingLayerID = ProjectSettings.SortingLayerID(value); }
        }

        /// <summary>
        /// The renderer's own array is handed out, so changing an entry changes the renderer, and
        /// there is no setter; Unity returns a copy that must be assigned back through its setter.
        /// </summary>
        public Material[] materials { get { return _materials; } }

        internal override void OnClone()
        {
            _materials = _materials.Select(m => new Material { name = m.name, color = m.color }).ToArray();
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class Material : Object
    {
        public Color color = Color.white;
    }

    public sealed class Sprite : Object { }

    public sealed class TextAsset : Object
    {
        public string text;
    }

    public sealed class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
    }

    public sealed class ParticleSystem : Component
    {
        public bool isStopped;
        public float time;
        public void Stop() { isStopped = true; }
        public void Simulate(float t) { time += t; }
    }

    public sealed class Animator : Behaviour
    {
        public float normalizedTime;
        public void ForceStateNormalizedTime(float normalizedTime) { this.normalizedTime = normalizedTime; }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;

        // The enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                return Engine.SceneObjects().Where(g => g.tag == "MainCamera")
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        float unit { get { return 2 * orthographicSize / Screen.height; } }

        // Orthographic: the screen's centre is the camera's x and y.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
        }
    }

    public static class Screen
    {
        public static int width = 1024;
        public static int height = 768;
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { Engine.Labels.Add(text); }
    }

    public sealed class AudioClip : Object { }

    // A device stand-in: it records the clips that were played.
    public sealed class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Engine.Sounds.Add(clip.name);
            Debug.Log("[sound] " + clip.name);
        }
    }
}
