/*
 * Tests the saved game state, loading and charging goods, starting a run with its camera move, the
 * scanner's counting and the score panel. Most tests load the play scene and drive it through
 * IGState and simulated clicks, drags and triggers, then read totals, status and label texts back.
 * The first test and the scanner test build a bare scene by hand instead.
 */
using UnityEngine;
using Xunit;

// Jobs 1, 2, 3, 17 and 22: the saved state, loading the cargo, starting the run, the scanner and
// the score panel.
public class StateTests
{
    [Fact]
    public void GameStateIsKeptThroughTheDataManager()
    {
        // A bare scene with only the state and a score panel carrying a rubies label, so saved
        // values can be checked apart from the play scene.
        Scene.Empty();
        new GameObject("IGState").AddComponent<IGState>();
        GameObject panel = new GameObject("_Score_Panel");
        panel.AddComponent<_Score_Panel>();
        PlayScene.Label("_Score_Panel_rubies", panel.transform, 0, 0);
        Engine.Frame();

        // The level index starts at 1 here, and setLevelNext writes 2 straight into PlayerPrefs.
        Assert.Equal(1, IGState.getLevelIndex());
        IGState.setLevelNext();
        Assert.Equal(2, PlayerPrefs.GetInt("_levelIndex"));
        // setGolden adds: two calls of 100 give 200. setRubies replaces the value, gainRubies adds
        // one to reach 6, and the panel label follows.
        IGState.setGolden(100);
        IGState.setGolden(100);
        Assert.Equal(200, IGState.getGolden());
        IGState.setRubies(5);
        IGState.gainRubies();
        Assert.Equal(6, IGState.getRubies());
        Assert.Equal("6", Scene.Text("_Score_Panel_rubies"));
        // Ending the game stores the elapsed time under a key suffixed with the current level
        // index, 2, and that time must be positive.
        IGState.setGameEnd();
        Assert.Equal(PlayingStatus.gameOver, IGState.Status);
        Assert.Equal(PlayerPrefs.GetFloat("_usingTotalSeconds_2"), IGState.getUsingTotaltime());
        Assert.True(IGState.getUsingTotaltime() > 0);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GoodsDroppedOnTheTrailerAreLoadedAndCharged()
    {
        Scene.Load();
        IGState.initLevelIndex(); // the equipage manager's Start wiped the saved level
        Scene.LoadGoods();

        // Two goods worth 1500 in all are loaded, and the carriage label shows 20% of the load:
        // 1500X20%=300.
        Assert.Equal(new Vector3(-8, 2), Scene.Find("_shape_222").transform.position);
        Assert.Equal(2, IGState.GoodsList.Count);
        Assert.Equal("1500", Scene.Text("_billboard_loadage"));
        Assert.Equal("1500X20%=300", Scene.Text("_billboard_carriage"));
        Assert.Equal(1500, IGState.getRubies());

        // Dropped off the trailer, the good leaves the load.
        PlayScene.Drag(Camera.main, new Vector3(-8, 2), new Vector3(-30, 12));
        // Dropping a good worth 500 leaves a load of 1000, and the fee label updates to 200.
        Assert.Single(IGState.GoodsList);
        Assert.Equal("1000X20%=200", Scene.Text("_billboard_carriage"));
    }

    [Fact]
    public void ChargeSkipsDestroyedGoodsAndLoadsAGoodOnce()
    {
        Scene.Load();
        Scene.LoadGoods();
        // Loading an already loaded good leaves the count at 2. Once a good is destroyed, the
        // charge counts only the rest, 500.
        IGState.LoadGoods(Scene.Find("_shape_110"));
        Assert.Equal(2, IGState.GoodsList.Count);
        // The destroy completes at the end of the frame, so a frame is stepped before the charge
        // is read.
        Object.Destroy(Scene.Find("_shape_110"));
        Engine.Frame();
        Assert.Equal(500, IGState.getCharge());
    }

    [Fact]
    public void APressOnEmptySpaceDispatchesNothing()
    {
        Scene.Load();
        // A drag that starts on empty space leaves the status normal and the play button at scale
        // one.
        PlayScene.Drag(Camera.main, new Vector3(0, 15), new Vector3(20, 15));
        Assert.Equal(PlayingStatus.normal, IGState.Status);
        Assert.Equal(Vector3.one, Scene.Find("play").transform.localScale);
    }

    [Fact]
    public void PlayZoomsAndPansTheCameraAndStoresTheTotals()
    {
        Scene.Load();
        Scene.LoadGoods();
        // Starting from size 30, within five seconds the camera zooms to about 36 and pans to x
        // 60. The status becomes playing, and both totals are stored as 1500.
        Camera.main.orthographicSize = 30;
        Scene.Click(Camera.main, "play");
        Engine.RunSeconds(5);

        Assert.Equal(Vector3.one, Scene.Find("play").transform.localScale);
        Assert.InRange(Camera.main.orthographicSize, 36, 36.1f);
        Assert.Equal(60, Camera.main.transform.position.x, 3);
        Assert.Equal(PlayingStatus.playing, IGState.Status);
        Assert.Equal(1500, IGState.getTotalPrice());
        Assert.Equal(1500, IGState.getTotalPriceFinally());

        // A second start while playing keeps the first totals.
        IGState.LoadGoods(Scene.Find("_shape_110"));
        IGState.UnLoadGoods(Scene.Find("_shape_222"));
        IGManager.Instance.Play();
        Engine.RunSeconds(2);
        Assert.Equal(1500, IGState.getTotalPriceFinally());
    }

    [Fact]
    public void ScannerCountsEachGoodOnceAndStoresTotalsAtTheEnd()
    {
        Scene.Empty();
        // The scanner box overlaps the goods and the end marker at the origin, and its triggers
        // are fired by hand.
        BoxCollider2D scanner = PlayScene.Box("scanner", null, 0, 0, 2, 2);
        scanner.gameObject.AddComponent<IGScanners>();
        BoxCollider2D good = PlayScene.Box("_shape_110", null, 0, 0, 1, 1);
        BoxCollider2D bottle = PlayScene.Box("_shape_bottle", null, 0, 0, 1, 1);
        BoxCollider2D end = PlayScene.Box("_END", null, 0, 0, 1, 1);
        Engine.Frame();

        // The same good triggered twice plus the bottle sums to 2000, so each good counts once.
        // The _END trigger stores the final total, and both the scanner and the end marker are
        // destroyed.
        Engine.Trigger(scanner, good);
        Engine.Trigger(scanner, good);
        Engine.Trigger(scanner, bottle);
        Engine.Trigger(scanner, end);
        Engine.Frame();
        Assert.Equal(2000, IGState.getTotalPrice());
        Assert.Equal(2000, IGState.getTotalPriceFinally());
        Assert.False(scanner.gameObject);
        Assert.False(end.gameObject);
    }

    [Fact]
    public void ScorePanelShowsGoldenAndRubiesOnBothKindsOfLabel()
    {
        Scene.Load();
        // The plain labels and the TextMesh labels with the suffix 2 both show the new values.
        IGState.setRubies(7);
        IGState.setGolden(42);
        Assert.Equal("42", Scene.Text("_Score_Panel_golden"));
        Assert.Equal("7", Scene.Text("_Score_Panel_rubies"));
        Assert.Equal("42", Scene.Find("_Score_Panel_golden2").GetComponent<TextMesh>().text);
        Assert.Equal("7", Scene.Find("_Score_Panel_rubies2").GetComponent<TextMesh>().text);
    }
}
