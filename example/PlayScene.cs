// The host's part: the play scene as Unity would load it, built from the game's own components,
// with blank placeholders for its art and effects.
using UnityEngine;

public static class PlayScene
{
    // A new world holding the menu (index 0, empty here) and the play scene (index 1), loaded and
    // started.
    public static void Load()
    {
        // Reset also empties the scene list, so the scenes are added after it; the order of the
        // AddScene calls sets the build indexes, so a reload of the loaded index 1 runs Build
        // again.
        Engine.Reset();
        Engine.AddScene("menu", null);
        Engine.AddScene("play", Build);
        // LoadScene runs Build with loading set and wakes the new objects only after Build
        // returns, so each Awake sees the whole scene whatever order Build creates it in.
        Engine.LoadScene(1);
        // Start waits for the first frame, so after this frame every enabled script on an active
        // object has had Awake, Start, one FixedUpdate and one Update.
        Engine.Frame();
    }

    /// <summary>
    /// The parent is set before the local position, so x and y are offsets from the parent; with a
    /// null parent they are world coordinates. Example: groundCheck at (0, -4.5) under the truck
    /// sits 4.5 below the truck's origin.
    /// </summary>
    public static GameObject Make(string name, Transform parent, float x, float y)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static GameObject Sprite(string name, Transform parent, float x, float y)
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    // A sprite with a box collider: a button, a good or an obstacle.
    public static BoxCollider2D Box(string name, Transform parent, float x, float y, float w, float h)
    {
        // The collider goes on the new sprite's object, reached through the returned box's
        // gameObject. Example: the ground box at (0, -5) with height 2 spans y -6 to -4.
        BoxCollider2D box = Sprite(name, parent, x, y).AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        return box;
    }

    public static EasyFontTextMesh Label(string name, Transform parent, float x, float y)
    {
        // The MeshRenderer is added before the text component, and the text component is what
        // comes back, so callers reach the object through its gameObject.
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<MeshRenderer>();
        return go.AddComponent<EasyFontTextMesh>();
    }

    public static GameObject Asset(string path)
    {
        // The name is the last path segment: "_ENEMY/ENEMY_CAR_FOE9_MISSILE" becomes
        // "ENEMY_CAR_FOE9_MISSILE"; with no slash LastIndexOf gives -1, and -1 + 1 = 0 keeps the
        // whole path, as for the effect names.
        var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        Resources.Register(path, go);
        return go;
    }

    public static void Art(string path)
    {
        Resources.Register(path, new Sprite());
    }

    // Presses at one world point, drags to another and releases there, a frame each.
    public static void Drag(Camera cam, Vector3 from, Vector3 to)
    {
        // Positions go through the given camera to screen coordinates, so the drag hits what that
        // camera shows; the button stays down for two frames and is released at the target, so a
        // call with from equal to to is a click in place.
        Input.SetMouse(cam.WorldToScreenPoint(from), true);
        Engine.Frame();
        Input.SetMouse(cam.WorldToScreenPoint(to), true);
        Engine.Frame();
        Input.SetMouse(cam.WorldToScreenPoint(to), false);
        Engine.Frame();
    }

    public static void Build()
    {
        // This one fireball object is shared as the explosion of the missile, the truck and both
        // goods.
        GameObject fireball = Asset("FX Explosion Fireball 3 Large");
        foreach (string fx in new[] { "CFXM_ElectricGround", "FX Explosion Fireball Upward Medium Ver 2", "CycloneFire", "CycloneFire_right" })
            Asset(fx);
        Asset("_PLAYER/_JET/_JET3").AddComponent<SpriteRenderer>();
        GameObject bomb = new GameObject("BOMB0");
        // The bomb prefab carries one child, "count", that holds both an EasyFontTextMesh and a
        // TextMesh.
        Label("count", bomb.transform, 0, 0).gameObject.AddComponent<TextMesh>();
        Resources.Register("_BOMB/BOMB0", bomb);
        Resources.Register("hit", new AudioClip());
        Art("_PLAYER/_WHEEL/__WHEEL6");
        Art("_PLAYER/_BODY_SPRITE/body00");
        GameObject missile = Asset("_ENEMY/ENEMY_CAR_FOE9_MISSILE");
        missile.AddComponent<SpriteRenderer>();
        missile.AddComponent<CircleCollider2D>().isTrigger = true;
        missile.AddComponent<IGENEMY_CAR_FOE9_MISSILE>().Explosion = fireball;
        foreach (string dialog in new[] { "_SPIT_DIALOG", "_SPIT_DIALOG2" })
        {
            // Each dialog prefab gets the same parts: a sprite, the dialog script and a child
            // label named "text".
            GameObject bubble = new GameObject(dialog);
            bubble.AddComponent<SpriteRenderer>();
            bubble.AddComponent<IGSpitDialog>();
            Label("text", bubble.transform, 0, 0);
            Resources.Register(dialog, bubble);
        }

        new GameObject("IGState").AddComponent<IGState>();
        new GameObject("IGManager").AddComponent<IGManager>();
        GameObject mainCamera = Make("Main Camera", null, 0, 0);
        // The tag is what lets Camera.main find this camera.
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>().orthographicSize = 20;
        // The UI camera sits at y 500, the height of the control panel, far from the play area
        // near y 0, so each camera frames only its own part; its size of 10 shows half the height
        // of the main camera's 20.
        GameObject uiCamera = Make("UICamera", null, 0, 500);
        uiCamera.AddComponent<Camera>().orthographicSize = 10;
        // The ground strip, 4000 wide and centred at x 0, covers x -2000 to 2000 and y -6 to -4.
        Box("EasyHill2DDeko", null, 0, -5, 4000, 2).gameObject.layer = LayerMask.NameToLayer("Ground");

        // The truck.
        BoxCollider2D truck = Box("_Player", null, 0, 0, 10, 4);
        // The truck's box spans x -5 to 5 and y -2 to 2, and as a trigger its contacts arrive as
        // OnTriggerEnter2D messages.
        truck.isTrigger = true;
        GameObject player = truck.gameObject;
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>().isKinematic = true;
        player.AddComponent<IGPlayerControl>();
        player.AddComponent<IGPlayerCollision>().explosions = new[] { fireball };
        // At y -4.5 the point lies 2.5 below the truck's bottom edge and inside the ground strip.
        Make("groundCheck", player.transform, 0, -4.5f);
        foreach (string wheel in new[] { "PlayerWheelFront", "PlayerWheelBack" })
        {
            // The front wheel goes to x 4 and the back one to x -4, both at y -3, and each is
            // tagged with its own name.
            GameObject w = Sprite(wheel, player.transform, wheel == "PlayerWheelFront" ? 4 : -4, -3);
            w.tag = wheel;
            w.AddComponent<HingeJoint2D>();
            w.AddComponent<CircleCollider2D>();
            w.AddComponent<Rigidbody2D>();
        }
        Sprite("body", player.transform, 0, 0).tag = "PlayerBody";
        Sprite("jet", player.transform, -5, 0).tag = "PlayerJet";
        // The trailer, 8 wide at x -10, spans x -14 to -6, just behind the truck's box, which
        // starts at -5.
        Box("trailer", player.transform, -10, -1, 8, 2).tag = "PlayerTrailer";
        GameObject piece = Sprite("body_piece", player.transform, 2, 1);
        piece.tag = "PlayerBodyDestory";
        piece.GetComponent<SpriteRenderer>().enabled = false;

        GameObject config = new GameObject("_PlayerConfig");
        config.AddComponent<IGPlayerEquipage>();
        config.AddComponent<IGPlayerEquipageManager>();

        // The controls, seen through the UI camera.
        IGControlPanel panel = Make("ControlPanel", null, 0, 500).AddComponent<IGControlPanel>();
        panel._camera = uiCamera.camera;
        // The handle "carstalls" hangs under "throttle": panel (0, 500) plus throttle (8, -6) plus
        // its own (0, -3) puts it at world (8, 491).
        Box("carstalls", Make("throttle", panel.transform, 8, -6).transform, 0, -3, 2, 1);
        Box("_rotate_left", panel.transform, -8, -7, 2, 2);
        Box("_rotate_right", panel.transform, -5, -7, 2, 2);
        Sprite("bomb_ui", panel.transform, 0, -8);

        // Loading: the goods and the play button, seen through the main camera.
        new GameObject("InputManager").AddComponent<IGInputMainManager>();
        Box("play", null, 20, 15, 4, 2);
        foreach (string good in new[] { "_shape_110", "_shape_222" })
        {
            // The goods start at (-20, 10) and (-16, 10), each tagged "Shape" with a body and the
            // shared fireball.
            GameObject g = Box(good, null, good == "_shape_110" ? -20 : -16, 10, 2, 2).gameObject;
            g.tag = "Shape";
            g.AddComponent<Rigidbody2D>();
            g.AddComponent<IGShapeCollision>().explosions = new[] { fireball };
        }
        Label("_billboard_loadage", null, -20, 18);
        Label("_billboard_carriage", null, -10, 18);

        GameObject score = Sprite("_Score_Panel", panel.transform, 0, 8);
        score.AddComponent<EasyFontTextMesh>();
        score.AddComponent<_Score_Panel>();
        Label("_Score_Panel_golden", score.transform, -2, 0);
        Label("_Score_Panel_rubies", score.transform, 2, 0);
        Make("_Score_Panel_golden2", score.transform, -2, -1).AddComponent<TextMesh>();
        Make("_Score_Panel_rubies2", score.transform, 2, -1).AddComponent<TextMesh>();

        GameObject gameOver = Sprite("_GameOverPanel", panel.transform, 0, 0);
        gameOver.AddComponent<IGGameOverManager>();
        Sprite("_GameOverPanel_Background", gameOver.transform, 0, 0).GetComponent<SpriteRenderer>().enabled = false;
        // Each name is "_GameOverPanel_" plus the suffix, such as "_GameOverPanel_1task", and
        // these full names are what the labels are looked up by.
        foreach (string label in new[] { "1task", "2loss", "3reward", "4earning", "5grossincome", "Usersign" })
            Label("_GameOverPanel_" + label, gameOver.transform, 0, 0);
        string[] buttons = { "_btn_next", "_btn_replay", "replay", "_ui_mainmenu", "jalleria_logo" };
        // x = 3i - 6 puts the five buttons at -6, -3, 0, 3 and 6.
        for (int i = 0; i < buttons.Length; i++)
            Box(buttons[i], gameOver.transform, 3 * i - 6, -3, 2, 1);

        // NGUI's buttons, whose messages the host sends.
        Make("btnReplay", panel.transform, 0, 0).AddComponent<btnReplay>();
        Make("btnTestPlay", panel.transform, 0, 0).AddComponent<btnTestPlay>();
        Make("btnNextLevel", panel.transform, 0, 0).AddComponent<btnNextLevel>();
        Make("btnObjectsZoon", panel.transform, 0, 0).AddComponent<btnObjectsZoon>();

        GameObject bar = Make("navigationBar", panel.transform, 0, 9);
        bar.AddComponent<IGUINavigationBar>();
        Sprite("navigationBar_bar", bar.transform, 0, 0);
        Sprite("navigationBar_value", bar.transform, 0, 0);

        // One enemy car ahead.
        GameObject enemy = Box("ENEMY_CAR_FOE1", null, 60, 0, 10, 4).gameObject;
        enemy.AddComponent<Rigidbody2D>();
        IGENEMY_CAR_FOE1 foe = enemy.AddComponent<IGENEMY_CAR_FOE1>();
        // The body is a second box of the same size on a child, so the enemy has two colliders;
        // the door sprite hangs under the body.
        foe._body = Box("body", enemy.transform, 0, 0, 10, 4).gameObject;
        Sprite("door", foe._body.transform, 1, 0);
        foe._sprite_subhealth = new Sprite { name = "foe1_subhealth" };
        foe._sprite_injured = new Sprite { name = "foe1_injured" };
        foe._avatar = Sprite("avatar_foe1", enemy.transform, 0, 0);
        foe._avatar.SetActive(false);
        Make("groundCheck", enemy.transform, 0, -4.5f);

        Make("SpitManager", null, 0, 0).AddComponent<IGSpitManager>();
        // The pipe's collider is its child "pipe_part" at world (40, 0); with the ruby at x 15 and
        // the wall at x 100, the three triggers lie in that order along the truck's way.
        Box("pipe_part", Make("pipe", null, 40, 0).transform, 0, 0, 2, 6).isTrigger = true;
        Box("_ruby_red_small", null, 15, 0, 1, 1).isTrigger = true;
        Box("_WALL_RIGHT", null, 100, 0, 2, 40).isTrigger = true;
    }
}
