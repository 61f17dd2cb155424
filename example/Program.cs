// The start: loads the play scene and plays one run through the engine stand-in's input and frame
// loop, printing what the screen would show.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        PlayScene.Load();
        // The UI camera has no tag, so it is found by object name.
        Camera main = Camera.main, ui = GameObject.Find("UICamera").camera;

        // Each good is dragged from its start point to a point at y 2 over the trailer, which
        // spans x -14 to -6.
        PlayScene.Drag(main, new Vector3(-20, 10), new Vector3(-11, 2));
        PlayScene.Drag(main, new Vector3(-16, 10), new Vector3(-8, 2));
        Show("loaded", "_billboard_loadage", "_billboard_carriage");

        // Same start and end point: a click on the play button at (20, 15).
        PlayScene.Drag(main, new Vector3(20, 15), new Vector3(20, 15));
        Engine.RunSeconds(5);
        Console.WriteLine("camera: size {0:F1}, x {1:F1}, status {2}", main.orthographicSize, main.transform.position.x, IGState.Status);

        Vector3 handle = GameObject.Find("carstalls").transform.position;
        // The handle at world (8, 491) is dragged 8 up, to (8, 499), through the UI camera.
        PlayScene.Drag(ui, handle, handle + new Vector3(0, 8));
        Console.WriteLine("throttle: forward {0}, maxSpeed {1}", IGPlayerControl.Instance._forward, IGPlayerControl.Instance.maxSpeed);

        // The truck meets what lies ahead; the host reports each contact as the physics engine would.
        GameObject player = IGState.getPlayer();
        string[] ahead = { "_ruby_red_small", "pipe_part", "_WALL_RIGHT" };
        // Engine.Frame() is the step clause, so a frame passes on every pass, also while nothing
        // is reached; i moves on only after a contact. The front edge is 5 past the truck's
        // centre, so the ruby at x 15 is met once the truck reaches x 10.
        for (int i = 0; i < ahead.Length && !IGState.IsGameOver; Engine.Frame())
        {
            GameObject thing = GameObject.Find(ahead[i]);
            if (player.transform.position.x + 5 < thing.transform.position.x) continue;
            Console.WriteLine("truck at x {0:F1} meets {1}", player.transform.position.x, thing.name);
            Engine.Trigger(player.collider2D, thing.collider2D);
            i++;
        }
        Show("run", "_Score_Panel", "_Score_Panel_rubies", "_Score_Panel_golden");
        Show("game over", "_GameOverPanel_1task", "_GameOverPanel_2loss", "_GameOverPanel_3reward",
            "_GameOverPanel_4earning", "_GameOverPanel_5grossincome", "_GameOverPanel_Usersign");
        Console.WriteLine("errors: {0}", Engine.Errors.Count);
    }

    static void Show(string title, params string[] labels)
    {
        Console.WriteLine("-- " + title);
        foreach (string label in labels)
            Console.WriteLine("{0}: {1}", label, GameObject.Find(label).GetComponent<EasyFontTextMesh>().Text);
    }
}
