/*
 * Covers what happens after a run ends. IGManager.Gameover shows the game-over panel, and the
 * onComplete message fills its result texts and pays out gold. Sorting orders are set on the
 * panel's sprites, and the control and NGUI buttons change the level, the scene or the state.
 * TimeKey names the PlayerPrefs entry that holds a level's run time; the tests overwrite it before
 * onComplete so the rate and reward have fixed inputs.
 */
using System;
using UnityEngine;
using Xunit;

// Jobs 7 and 8: the game-over results and the buttons after the game.
public class GameOverTests
{
    /// <summary>
    /// The key carries the current level index, so each level keeps its own time.
    /// </summary>
    static string TimeKey { get { return String.Format("_usingTotalSeconds_{0}", IGState.getLevelIndex()); } }

    [Fact]
    public void GameOverPanelShowsTheRunsResults()
    {
        Scene.Load();
        Scene.LoadGoods();
        IGState.setTotalPriceFinally(2000);
        IGManager.Instance.Gameover();
        // Gameover shows the panel background and records a run time above zero.
        Assert.True(Scene.Find("_GameOverPanel_Background").GetComponent<SpriteRenderer>().enabled);
        Assert.True(IGState.getUsingTotaltime() > 0);

        // Charge 1500 of 2000 in 10 s: rate 75, loss 500, reward 2000 x 0.75, earning 1500 - 500 + 300.
        IGState.setGolden(-IGState.getGolden());
        // Overwrites the time Gameover stored, so the result uses exactly 10 s.
        PlayerPrefs.SetFloat(TimeKey, 10);
        IGGameOverManager._GOM.SendMessage("onComplete");
        Assert.Equal("75%", Scene.Text("_GameOverPanel_1task"));
        Assert.Equal("500", Scene.Text("_GameOverPanel_2loss"));
        Assert.Equal("1500", Scene.Text("_GameOverPanel_3reward"));
        Assert.Equal("1300", Scene.Text("_GameOverPanel_4earning"));
        // With gold zeroed first, the gross income and the stored gold both equal the earning.
        Assert.Equal("1300", Scene.Text("_GameOverPanel_5grossincome"));
        Assert.Equal(1300, IGState.getGolden());
        // The signature shown must be one of the comma-separated names in the user text asset.
        Assert.Contains(Scene.Text("_GameOverPanel_Usersign"), IGManager.Instance.LoadTextAsset("user").Split(','));
    }

    [Fact]
    public void ZeroTotalsGiveNoRateAndALongRunNoReward()
    {
        Scene.Load();
        // With no goods loaded and a total of 0, the rate shows 0% and the reward 0.
        IGState.setTotalPriceFinally(0);
        PlayerPrefs.SetFloat(TimeKey, 10);
        IGGameOverManager._GOM.SendMessage("onComplete");
        Assert.Equal("0%", Scene.Text("_GameOverPanel_1task"));
        Assert.Equal("0", Scene.Text("_GameOverPanel_3reward"));

        Scene.LoadGoods();
        IGState.setTotalPriceFinally(1500);
        // All 1500 is charged, but in 40 s: the rate is 100% yet the reward is 0, and the earning
        // of 300 fits reward − loss + 300 with both at zero.
        PlayerPrefs.SetFloat(TimeKey, 40);
        IGGameOverManager._GOM.SendMessage("onComplete");
        Assert.Equal("100%", Scene.Text("_GameOverPanel_1task"));
        Assert.Equal("0", Scene.Text("_GameOverPanel_3reward"));
        Assert.Equal("300", Scene.Text("_GameOverPanel_4earning"));
    }

    [Fact]
    public void PanelChildrenGetTheirSortingOrders()
    {
        // An empty world holds only the panel, its children and the score panel, so the orders
        // come from the one IGGameOverManager.
        Scene.Empty();
        GameObject panel = PlayScene.Sprite("_GameOverPanel", null, 0, 0);
        panel.AddComponent<IGGameOverManager>();
        foreach (string child in new[] { "_GameOverPanelBackground", "replay", "Colored", "Coloredback", "label" })
            PlayScene.Sprite(child, panel.transform, 0, 0);
        PlayScene.Sprite("_Score_Panel", null, 0, 0);
        Engine.Frame();

        Assert.Equal("GUI", panel.renderer.sortingLayerName);
        Assert.Equal(100, panel.renderer.sortingOrder);
        // The slice skips the panel's own renderer, which GetComponentsInChildren lists first; the
        // children then get 1, 1000, 1005, 1004 and 1001 in creation order.
        Assert.Equal(new[] { 1, 1000, 1005, 1004, 1001 }, Array.ConvertAll(panel.GetComponentsInChildren<SpriteRenderer>()[1..], r => r.sortingOrder));
        Assert.Equal("GUI", Scene.Find("label").renderer.sortingLayerName);
        // The score panel, outside the game-over panel, also gets an order: 2.
        Assert.Equal(2, Scene.Find("_Score_Panel").renderer.sortingOrder);
    }

    [Fact]
    public void ControlPanelButtonsChangeLevelAndScene()
    {
        Scene.Load();
        IGState.initLevelIndex();
        GameObject player = IGState.getPlayer();

        // Next raises the level index to 2 and reloads scene 1, so the old player is destroyed and
        // a new one exists.
        Scene.Click(Scene.Ui, "_btn_next");
        Assert.Equal(2, IGState.getLevelIndex());
        Assert.False(player);
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(IGState.getPlayer());

        // Both replay buttons reload scene 1 with a new player.
        foreach (string button in new[] { "_btn_replay", "replay" })
        {
            player = IGState.getPlayer();
            Scene.Click(Scene.Ui, button);
            Assert.False(player);
            Assert.True(IGState.getPlayer());
            Assert.Equal(1, Application.loadedLevel);
        }

        // The logo opens one web page, which the engine records.
        Scene.Click(Scene.Ui, "jalleria_logo");
        Assert.Equal(new[] { "http://studio.example/page" }, Engine.Urls);

        // The main menu loads scene 0, which has no player.
        Scene.Click(Scene.Ui, "_ui_mainmenu");
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(IGState.getPlayer());
    }

    [Fact]
    public void NguiButtonsReplayAdvanceAndToggleZoom()
    {
        // Each button is tried on a fresh scene after a forced game over, and clicking it hides
        // the panel background again.
        foreach (string button in new[] { "btnReplay", "btnTestPlay" })
        {
            Scene.Load();
            IGManager.Instance.Gameover();
            Assert.True(Scene.Find("_GameOverPanel_Background").GetComponent<SpriteRenderer>().enabled);
            Scene.Find(button).SendMessage("OnClick");
            Assert.False(Scene.Find("_GameOverPanel_Background").GetComponent<SpriteRenderer>().enabled);
        }
        // The next-level button resets the score, and the zoom toggle sets IsZoonOut to the value
        // it is sent.
        IGState._gameScore = 5;
        Scene.Find("btnNextLevel").SendMessage("OnClick");
        Assert.Equal(0, IGState._gameScore);
        GameObject zoom = Scene.Find("btnObjectsZoon");
        zoom.SendMessage("OnActivate", true);
        Assert.True(IGState.IsZoonOut);
        zoom.SendMessage("OnActivate", false);
        Assert.False(IGState.IsZoonOut);
        Assert.Empty(Engine.Errors);
    }
}
