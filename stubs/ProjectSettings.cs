// Stand-in for the Unity project's settings: its layers and sorting layers, kept in this one place.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class ProjectSettings
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "flash", 8 }, { "normal", 9 }, { "Ground", 10 }, { "Explosion", 11 },
        };

        static readonly List<string> sortingLayers = new List<string> { "Default", "Background", "Foreground", "UI", "GUI" };

        internal static int Layer(string name) { int i; return layers.TryGetValue(name, out i) ? i : -1; }

        internal static int SortingLayerID(string name) { return System.Math.Max(0, sortingLayers.IndexOf(name)); }

        internal static string SortingLayerName(int id) { return id >= 0 && id < sortingLayers.Count ? sortingLayers[id] : string.Empty; }
    }
}
