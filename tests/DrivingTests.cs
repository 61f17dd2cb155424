/*
 * Drives the play scene end to end. Every test starts from Scene.Load, feeds pointer or touch
 * input through Scene.Mouse, PlayScene.Drag or the local Touch helper, and advances time with
 * Engine.Frame or Engine.RunSeconds. It then asserts on transforms, physics bodies, IGState and
 * the texts of EasyFontTextMesh objects. IGState and IGPlayerControl.Instance are static and
 * shared by all tests, so the tests run one at a time, as the assembly attribute in tests/Scene.cs
 * sets.
 */
using UnityEngine;
using Xunit;

// Jobs 4, 5, 6, 16, 23 and 24: the throttle, the spin, the truck's contacts, the cargo breaking,
// touch input and the camera zoom.
public class DrivingTests
{
    [Fact]
    public void ThrottleSetsTheSpeedAndTheTruckDrivesRight()
    {
        Scene.Load();
        Transform handle = Scene.Find("carstalls").transform;
        Vector3 at = handle.position;
        // The pointer is pressed on the throttle handle, then moved 8 units up while still held;
        // the handle scales to 1.2 while held and follows the pointer in world y.
        Scene.Mouse(Scene.Ui, at, true);
        Scene.Mouse(Scene.Ui, at + new Vector3(0, 8), true);
        Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), handle.localScale);
        Assert.Equal(at.y + 8, handle.position.y, 3);
        // On release the handle settles at local y 3, its top stop, and the drive is set to
        // forward 1 with maxSpeed 50.
        Scene.Mouse(Scene.Ui, at + new Vector3(0, 8), false);

        Assert.Equal(Vector3.one, handle.localScale);
        Assert.Equal(3, handle.localPosition.y);
        Assert.Equal(1, IGPlayerControl.Instance._forward);
        Assert.Equal(50, IGPlayerControl.Instance.maxSpeed);

        // The first drag also started the run.
        Engine.RunSeconds(6);
        Assert.Equal(PlayingStatus.playing, IGState.Status);
        Rigidbody2D truck = IGState.getPlayer().rigidbody2D;
        Engine.RunSeconds(1);
        Assert.InRange(truck.velocity.x, 19, 21);
        Assert.True(truck.transform.position.x > 10);
        // A negative angular velocity is clockwise, the way a wheel turns when it rolls toward
        // positive x.
        Assert.True(Scene.Find("PlayerWheelFront").rigidbody2D.angularVelocity < 0);

        // Setting x above the cap shows the clamp: after one frame x is cut from 80 to maxSpeed 50
        // while y keeps its 3.
        truck.velocity = new Vector2(80, 3);
        Engine.Frame();
        Assert.Equal(new Vector2(50, 3), truck.velocity);
    }

    [Fact]
    public void ThrottleIsClampedAtTheBottomAndGivesNoDrive()
    {
        Scene.Load();
        Vector3 at = Scene.Find("carstalls").transform.position;
        // A drag 5 units down passes the bottom stop, so the handle ends at local y -3 and both
        // the forward flag and maxSpeed read 0.
        PlayScene.Drag(Scene.Ui, at, at - new Vector3(0, 5));
        Assert.Equal(-3, Scene.Find("carstalls").transform.localPosition.y);
        Assert.Equal(0, IGPlayerControl.Instance._forward);
        Assert.Equal(0, IGPlayerControl.Instance.maxSpeed);
    }

    [Fact]
    public void SpinButtonsTurnTheTruckAndFireFollowsFastSpins()
    {
        Scene.Load();
        Scene.Click(Scene.Ui, "carstalls"); // the throttle frees the truck
        // Forcing the status skips the start delay that the first test waits six seconds for.
        IGState.Status = PlayingStatus.playing;
        Transform left = Scene.Find("_rotate_left").transform;
        Scene.Mouse(Scene.Ui, left.position, true);
        // Holding the mouse on a spin button scales it to 1.25 and sets _ratate to 1 for left; the
        // right button gives -1.
        Assert.Equal(1.25f, left.localScale.x, 3);
        Assert.Equal(1, IGPlayerControl.Instance._ratate);
        Engine.RunSeconds(0.3f);
        // Within 0.3 s the spin passes 600 degrees a second and the left-spin fire appears.
        Assert.True(IGState.getPlayer().rigidbody2D.angularVelocity > 600);
        Assert.True(Scene.Find("CycloneFire(Clone)"));
        Scene.Mouse(Scene.Ui, left.position, false);
        Engine.Frame();
        Assert.Equal(1, left.localScale.x, 3);

        Vector3 right = Scene.Find("_rotate_right").transform.position;
        Scene.Mouse(Scene.Ui, right, true);
        Assert.Equal(-1, IGPlayerControl.Instance._ratate);
        // After switching to the right button the left fire is gone by 0.5 s, and the right fire
        // has appeared a second later.
        Engine.RunSeconds(0.5f);
        Assert.False(Scene.Find("CycloneFire(Clone)"));
        Engine.RunSeconds(1);
        Assert.True(Scene.Find("CycloneFire_right(Clone)"));
    }

    [Fact]
    public void ObstaclesCountOncePerParentAndItemsAreTaken()
    {
        Scene.Load();
        Collider2D truck = IGState.getPlayer().collider2D;
        Transform pipe = Scene.Find("pipe").transform;
        // A second trigger box is added under the same pipe, so the truck touches two parts of one
        // obstacle in the same frame.
        BoxCollider2D second = PlayScene.Box("pipe_part2", pipe, 0, 4, 1, 1);
        Engine.Trigger(truck, Scene.Find("pipe_part").collider2D);
        Engine.Trigger(truck, second);
        // Both contacts count as one hit: the score is 1, one "hit" sound plays, and the touched
        // part is replaced by a loose piece with a rigidbody.
        Engine.Frame();
        Assert.Equal("score:1", Scene.Text("_Score_Panel"));
        Assert.Equal(new[] { "hit" }, Engine.Sounds);
        Assert.True(Scene.Find("FX Explosion Fireball 3 Large(Clone)"));
        Assert.False(Scene.Find("pipe_part"));
        Assert.True(Scene.Find("pipe_part_piece").rigidbody2D);

        Engine.Trigger(truck, Scene.Find("_ruby_red_small").collider2D);
        // The turbo box has no parent; together with the ruby it raises the score from 1 to 3, and
        // both items leave the scene.
        Engine.Trigger(truck, PlayScene.Box("_TURBO", null, 5, 0, 1, 1));
        Engine.Frame();
        Assert.Equal(1, IGState.getRubies());
        Assert.False(Scene.Find("_ruby_red_small"));
        Assert.False(Scene.Find("_TURBO"));
        Assert.Equal("score:3", Scene.Text("_Score_Panel"));

        // Escape is handled on release, which sets the engine's quit flag.
        Input.ReleaseKey(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void DeadlineAndWallEndTheGameOnce()
    {
        Scene.Load();
        GameObject truck = IGState.getPlayer();
        // A wide box named deadline, 30 units below the origin, is enough to end the run.
        Engine.Trigger(truck.collider2D, PlayScene.Box("deadline", null, 0, -30, 100, 1));
        Engine.Frame();
        Assert.True(Scene.Find("CFXM_ElectricGround(Clone)"));
        Assert.False(Scene.Find("deadline"));
        Assert.Equal(PlayingStatus.gameOver, IGState.Status);
        // At game over the truck gets gravity 10 and its collider stops being a trigger.
        Assert.Equal(10, truck.rigidbody2D.gravityScale);
        Assert.False(truck.collider2D.isTrigger);
        // The reward text is kept so the test can show later that the second ending leaves it as
        // it is.
        string reward = Scene.Text("_GameOverPanel_3reward");

        // Gold is zeroed so that any payout from the wall contact would show.
        IGState.setGolden(-IGState.getGolden());
        Engine.Trigger(truck.collider2D, Scene.Find("_WALL_RIGHT").collider2D);
        Engine.Frame();
        // The wall still adds drag and disables the collider, but gold stays 0 and the reward text
        // is unchanged, so the game-over results are not produced twice.
        Assert.Equal(10, truck.rigidbody2D.drag);
        Assert.False(truck.collider2D.enabled);
        Assert.Equal(0, IGState.getGolden());
        Assert.Equal(reward, Scene.Text("_GameOverPanel_3reward"));
    }

    [Fact]
    public void HardHitsWhilePlayingBreakGoodsAndTheHillDropsThem()
    {
        Scene.Load();
        Scene.LoadGoods();
        Collider2D good = Scene.Find("_shape_110").collider2D, other = Scene.Find("_shape_222").collider2D;
        Collider2D wall = Scene.Find("_WALL_RIGHT").collider2D;
        // Each good carries its own break threshold: 70 for _shape_110 and 50 for _shape_222.
        Assert.Equal(70, good.GetComponent<IGShapeCollision>().magnitude);
        Assert.Equal(50, other.GetComponent<IGShapeCollision>().magnitude);

        // A hit of 80 before the run starts leaves the good whole, since goods break only while
        // playing.
        Engine.Collide(good, wall, new Vector2(0, 80));
        Engine.Frame();
        Assert.True(good.gameObject);

        Scene.Click(Camera.main, "play");
        // Clicking play and waiting 5 s reaches the playing status.
        Engine.RunSeconds(5);
        Vector3 at = good.transform.position;
        // 60 is below the good's 70 and leaves it whole; 71 is above and breaks it.
        Engine.Collide(good, wall, new Vector2(0, 60));
        Engine.Frame();
        Assert.True(good.gameObject);
        Engine.Collide(good, wall, new Vector2(0, 71));
        Engine.Frame();
        Assert.False(good.gameObject);
        Assert.True(Scene.Find("_shape_110_piece"));
        // The explosion is placed where the good was before the hit.
        Assert.Equal(at, Scene.Find("FX Explosion Fireball 3 Large(Clone)").transform.position);
        Assert.Empty(Engine.Errors);
        // With _shape_110 broken, the loadage billboard reads 500.
        Assert.Equal("500", Scene.Text("_billboard_loadage"));

        // Touching the hill takes the other good off the list at once, without a frame, and the
        // loadage falls to 0.
        Engine.Collide(other, Scene.Find("EasyHill2DDeko").collider2D, Vector2.zero);
        Assert.Empty(IGState.GoodsList);
        Assert.Equal("0", Scene.Text("_billboard_loadage"));
    }

    [Fact]
    public void TouchesPressAndDispatchButtons()
    {
        Scene.Load();
        // Both the control panel and the input manager are switched to touch input for this test.
        Scene.Find("ControlPanel").GetComponent<IGControlPanel>().useTouch = true;
        Scene.Find("InputManager").GetComponent<IGInputMainManager>().useTouch = true;
        Transform handle = Scene.Find("carstalls").transform, play = Scene.Find("play").transform;

        // A second finger presses the button under it, not the one under the first finger.
        Transform left = Scene.Find("_rotate_left").transform;
        Touch(At(Scene.Ui, new Vector3(10, 505), TouchPhase.Stationary), At(Scene.Ui, left.position, TouchPhase.Began));
        // Under a touch a pressed button scales to 0.8, not the 1.25 or 1.2 that the mouse gives.
        Assert.Equal(0.8f, left.localScale.x, 3);
        Touch(At(Scene.Ui, left.position, TouchPhase.Ended));
        Assert.Equal(1, left.localScale.x, 3);

        Vector3 at = handle.position;
        // This is the same throttle drag as the first test, done by touch: pressed at 0.8, moved 8
        // units up and released, giving forward drive 1.
        Touch(At(Scene.Ui, at, TouchPhase.Began));
        Assert.Equal(0.8f, handle.localScale.x, 3);
        Touch(At(Scene.Ui, at + new Vector3(0, 8), TouchPhase.Moved));
        Touch(At(Scene.Ui, at + new Vector3(0, 8), TouchPhase.Ended));
        Assert.Equal(1, handle.localScale.x, 3);
        Assert.Equal(1, IGPlayerControl.Instance._forward);

        // This drag on the main camera matches the first drag of Scene.LoadGoods and puts one good
        // on the trailer.
        Touch(At(Camera.main, new Vector3(-20, 10), TouchPhase.Began));
        Touch(At(Camera.main, new Vector3(-11, 2), TouchPhase.Moved));
        Touch(At(Camera.main, new Vector3(-11, 2), TouchPhase.Ended));
        Assert.Single(IGState.GoodsList);

        Touch(At(Camera.main, play.position, TouchPhase.Began));
        Assert.Equal(0.8f, play.localScale.x, 3);
        Touch(At(Camera.main, play.position, TouchPhase.Ended));
        Assert.Equal(1, play.localScale.x, 3);
        // Releasing the play button starts the run; six seconds later the status is playing.
        Engine.RunSeconds(6);
        Assert.Equal(PlayingStatus.playing, IGState.Status);
    }

    /// <summary>
    /// Converts a world point through the given camera into a touch's screen position.
    /// </summary>
    static Touch At(Camera cam, Vector3 at, TouchPhase phase)
    {
        return new Touch { position = cam.WorldToScreenPoint(at), phase = phase };
    }

    // On a device Unity also moves the mouse with the first touch.
    static void Touch(params Touch[] touches)
    {
        // The mouse stays held for every phase except Ended, so an Ended first touch also releases
        // the mouse.
        Input.SetMouse(touches[0].position, touches[0].phase != TouchPhase.Ended);
        Input.touches = touches;
        Engine.Frame();
    }

    [Fact]
    public void CameraZoomStepsToItsLimits()
    {
        Scene.Load();
        // From 36, zooming with true steps the orthographic size down to 30 within 2 s, and false
        // steps it back to 36; the ranges accept a small overshoot past each limit.
        Camera.main.orthographicSize = 36;
        IGPlayerControl.Instance.StartCoroutine(IGPlayerControl.Instance.cameraOutOrIn(true));
        Engine.RunSeconds(2);
        Assert.InRange(Camera.main.orthographicSize, 29.9f, 30);
        IGPlayerControl.Instance.StartCoroutine(IGPlayerControl.Instance.cameraOutOrIn(false));
        Engine.RunSeconds(2);
        Assert.InRange(Camera.main.orthographicSize, 36, 36.1f);
    }
}
