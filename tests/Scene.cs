// Drives the play scene that example/ builds, through the engine stand-in's input and frame loop.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Scene
{
    // A new world with the play scene loaded and started; the game's static lists start empty.
    public static void Load()
    {
        IGState.GoodsList.Clear();
        IGState.SpitList.Clear();
        PlayScene.Load();
    }

    // A new, empty world whose objects wake on the first frame.
    public static void Empty()
    {
        IGState.GoodsList.Clear();
        Engine.Reset();
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static string Text(string name) { return Find(name).GetComponent<EasyFontTextMesh>().Text; }

    public static Camera Ui { get { return Find("UICamera").camera; } }

    // Sets the pointer over a world point, held or not, and runs a frame.
    public static void Mouse(Camera cam, Vector3 at, bool held)
    {
        Input.SetMouse(cam.WorldToScreenPoint(at), held);
        Engine.Frame();
    }

    public static void Click(Camera cam, string name)
    {
        Vector3 at = Find(name).transform.position;
        PlayScene.Drag(cam, at, at);
    }

    // Loads both goods onto the trailer.
    public static void LoadGoods()
    {
        PlayScene.Drag(Camera.main, new Vector3(-20, 10), new Vector3(-11, 2));
        PlayScene.Drag(Camera.main, new Vector3(-16, 10), new Vector3(-8, 2));
    }
}
