/*
 * Tests scenery pieces in the loaded play scene or in empty worlds built by hand. These cover the
 * speech bubbles fed from IGState.SpitList, the LEVEL_SELECT grid, and IGBackground and
 * IGShapeObjects moving or removing objects around the player. They also cover the boss and foe 4
 * cars, particle and effect components, and components left with no fields set. Tests that use
 * Scene.Empty create each object with PlayScene helpers and assign fields before the first
 * Engine.Frame wakes them.
 */
using UnityEngine;
using Xunit;

// Jobs 15, 18, 19, 20 and 21: speech bubbles, the level grid, the scenery, the other cars and the
// effects.
public class SceneryTests
{
    [Fact]
    public void QueuedMessagesBecomeBubblesThatFadeAndFollowTheTruck()
    {
        Scene.Load();
        Assert.False(Scene.Find("text")); // a prefab's parts are not in the scene
        // A short and a long message are queued; they appear one after the other, as a small and a
        // large bubble.
        IGState.SpitList.Enqueue("hello!");
        IGState.SpitList.Enqueue("a longer message");
        Engine.RunSeconds(3);
        // After 3 s only the small bubble exists, placed 10 to 16 units right of its parent and
        // showing the first message, with its sprite still fully transparent.
        GameObject small = Scene.Find("_SPIT_DIALOG2(Clone)");
        Assert.InRange(small.transform.localPosition.x, 10, 16);
        Assert.Equal("hello!", small.GetComponentInChildren<EasyFontTextMesh>().Text);
        Assert.Equal(0, small.GetComponent<SpriteRenderer>().color.a);
        Assert.False(Scene.Find("_SPIT_DIALOG(Clone)"));

        Engine.RunSeconds(3);
        // Three seconds later the large bubble appears on the left, between -20 and -15, and the
        // small one has become visible.
        GameObject large = Scene.Find("_SPIT_DIALOG(Clone)");
        Assert.InRange(large.transform.localPosition.x, -20, -15);
        Assert.True(small.GetComponent<SpriteRenderer>().color.a > 0);
        Engine.Frame();
        // The large bubble sorts above the small bubble's text, on the GUI layer.
        Assert.True(large.renderer.sortingOrder > small.GetComponentInChildren<MeshRenderer>().sortingOrder);
        Assert.Equal("GUI", large.renderer.sortingLayerName);

        // Moving the truck far away: within 2 s the small bubble is gone and the SpitManager sits
        // exactly at the truck's position.
        IGState.getPlayer().transform.position = new Vector3(50, 3);
        Engine.RunSeconds(2);
        Assert.False(small);
        Assert.Equal(new Vector3(50, 3), Scene.Find("SpitManager").transform.position);
    }

    [Fact]
    public void LevelSelectLaysOutTwentyItems()
    {
        Scene.Empty();
        LEVEL_SELECT grid = new GameObject("grid").AddComponent<LEVEL_SELECT>();
        grid._item = PlayScene.Asset("item");
        // The grid is scaled by 2, yet each item keeps a local scale of one.
        grid.transform.localScale = new Vector3(2, 2, 2);
        Engine.Frame();
        // Twenty items are laid out, from (-270, 208) for the first, through (-180, 108) for the
        // seventh, to (0, -192) for the last.
        Assert.Equal(20, grid.transform.childCount);
        Assert.Equal(new Vector3(-270, 208), grid.transform.GetChild(0).localPosition);
        Assert.Equal(new Vector3(0, -192), grid.transform.GetChild(19).localPosition);
        Assert.Equal(new Vector3(-180, 108), grid.transform.GetChild(6).localPosition);
        Assert.Equal(Vector3.one, grid.transform.GetChild(6).localScale);
    }

    [Fact]
    public void TilesJumpAheadAndObjectsFarBehindAreRemoved()
    {
        Scene.Empty();
        // With the player at x 200, a background tile 200 behind it jumps 240 ahead to x 240,
        // while one 100 behind stays put.
        Transform player = PlayScene.Make("_Player", null, 200, 0).transform;
        GameObject background = new GameObject("background");
        background.AddComponent<IGBackground>();
        Transform far = PlayScene.Make("far", background.transform, 0, 5).transform;
        Transform near = PlayScene.Make("near", background.transform, 100, 5).transform;
        IGShapeObjects shapes = new GameObject("shapes").AddComponent<IGShapeObjects>();
        shapes.player = player;
        // Under IGShapeObjects, the object 100 behind the player is removed, while the ones 50
        // behind and 100 ahead remain.
        GameObject behind = PlayScene.Make("behind", shapes.transform, 100, 0);
        GameObject close = PlayScene.Make("close", shapes.transform, 150, 0);
        GameObject ahead = PlayScene.Make("ahead", shapes.transform, 300, 0);
        Engine.Frame();

        Assert.Equal(new Vector3(240, 0), far.localPosition);
        Assert.Equal(new Vector3(100, 5), near.localPosition);
        Assert.False(behind);
        Assert.True(close);
        Assert.True(ahead);
    }

    [Fact]
    public void BossTurnsWithTheAxisAndFoe4ShowsItsThirdSprite()
    {
        Scene.Empty();
        CarBoss2 boss = new GameObject("boss").AddComponent<CarBoss2>();
        boss.body = PlayScene.Sprite("body", boss.transform, 0, 0);
        boss._wheelfront = PlayScene.Make("front", boss.transform, 0, 0);
        boss._wheelback = PlayScene.Make("back", null, 0, 0);
        boss._wheelfront.AddComponent<HingeJoint2D>();
        boss._wheelback.AddComponent<HingeJoint2D>();
        CAR_FOE4 foe = new GameObject("foe4").AddComponent<CAR_FOE4>();
        foe._body = PlayScene.Sprite("body4", foe.transform, 0, 0);
        // Foe 4 is given three sprites and shows the third, "c", after its first frame.
        foe._bodysp = new[] { new Sprite { name = "a" }, new Sprite { name = "b" }, new Sprite { name = "c" } };
        Engine.Frame();

        Assert.Equal("c", foe._body.GetComponent<SpriteRenderer>().sprite.name);
        // On waking, the boss sets its wheels to (-9, -3.7) and (5, -5.2) and takes the back
        // wheel, made without a parent, as its child.
        Assert.Equal(new Vector3(-9, -3.7f), boss._wheelfront.transform.localPosition);
        Assert.Equal(new Vector3(5, -5.2f), boss._wheelback.transform.localPosition);
        Assert.Same(boss.transform, boss._wheelback.transform.parent);
        // Three frames with the horizontal axis at 1 turn the boss right: the body is mirrored to
        // x scale -1, the front wheel moves to x 9, and the back wheel's hinge anchor moves to x
        // -5.
        Input.SetAxis("Horizontal", 1);
        Engine.Run(3);
        Assert.True(boss.facingRight);
        Assert.Equal(-1, boss.body.transform.localScale.x);
        Assert.Equal(new Vector3(9, -3.7f), boss._wheelfront.transform.localPosition);
        Assert.Equal(new Vector2(-5, -5.2f), boss._wheelback.GetComponent<HingeJoint2D>().connectedAnchor);
    }

    [Fact]
    public void EffectsSpawnSortAndRestart()
    {
        Scene.Empty();
        GameObject view = PlayScene.Make("view", null, 10, 10);
        view.AddComponent<Camera>();
        Destruction destruction = view.AddComponent<Destruction>();
        destruction.par = PlayScene.Make("dust", null, 0, 0).AddComponent<ParticleSystem>();
        GameObject gold = new GameObject("gold");
        gold.AddComponent<IGGoldItems>();
        Animator coin = PlayScene.Make("coin", gold.transform, 0, 0).AddComponent<Animator>();
        // A coin animation time of -1 is brought into the range 0 to 1.
        coin.normalizedTime = -1;
        GameObject fire = new GameObject("fire");
        fire.AddComponent<IGParticleSortLayer>();
        GameObject spark = new GameObject("spark");
        spark.AddComponent<IGParticle>();
        foreach (GameObject effect in new[] { fire, spark, PlayScene.Make("ember", fire.transform, 0, 0), PlayScene.Make("glow", spark.transform, 0, 0) })
        {
            effect.AddComponent<ParticleSystem>();
            effect.AddComponent<Renderer>();
        }
        Engine.Frame();

        Assert.InRange(coin.normalizedTime, 0, 1);
        // IGParticleSortLayer puts its own renderer and its child's on the UI layer; under
        // IGParticle the child goes to Foreground.
        Assert.Equal("UI", fire.renderer.sortingLayerName);
        Assert.Equal("UI", Scene.Find("ember").renderer.sortingLayerName);
        Assert.Equal("Foreground", Scene.Find("glow").renderer.sortingLayerName);
        // Destruction also draws an on-screen hint label.
        Assert.Contains("Click or Touch on the terrain to destroy it.", Engine.Labels);

        // A held mouse spawns the dust effect at the world point under it.
        Input.SetMouse(view.camera.WorldToScreenPoint(new Vector3(12, 8)), true);
        Engine.Frame();
        Assert.Equal(new Vector3(12, 8), Scene.Find("dust(Clone)").transform.position);
        Object.Destroy(Scene.Find("dust(Clone)"));
        // A touch at (512, 384) spawns the dust at (10, 10), the camera's own position, so that
        // point is the screen centre here.
        Input.touches = new[] { new Touch { position = new Vector2(512, 384), phase = TouchPhase.Began } };
        Engine.Frame();
        Assert.Equal(new Vector3(10, 10), Scene.Find("dust(Clone)").transform.position);

        // Jump stops the spark and sets its time to 10; releasing Escape then quits.
        Input.PressButton("Jump");
        Engine.Frame();
        Assert.True(spark.particleSystem.isStopped);
        Assert.Equal(10, spark.particleSystem.time);
        Input.ReleaseKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void ComponentsLeftEmptyRunWithoutError()
    {
        // Components added with none of their fields set must run two frames and take the OnClick,
        // OnActivate and onClick messages without logging an error.
        Scene.Empty();
        GameObject ui = new GameObject("ui");
        ui.AddComponent<btnLevel>();
        ui.AddComponent<btnIsEditing>();
        ui.AddComponent<btnSimulationPlay>();
        ui.AddComponent<btnPauseShow>();
        ui.AddComponent<btnPauseHide>();
        ui.AddComponent<UITest>();
        ui.AddComponent<_tttest>();
        ui.AddComponent<_Upgrades_Panel>();
        Engine.Run(2);
        ui.SendMessage("OnClick");
        ui.SendMessage("OnActivate", true);
        ui.SendMessage("onClick");
        Assert.Empty(Engine.Errors);
    }
}
