/*
 * Tests the shop screen, buying upgrades and bombs, and the truck's starting outfit and how it
 * breaks up when destroyed. Shop builds a fresh scene holding the state object, the player config
 * with the equipage, and the named labels, boxes and art the shop looks up by name. It steps
 * frames so those components wake before the shop is added. The tests then drive IGState and
 * IGPlayerEquipage directly and read sprite names, collider state and label texts back from the
 * scene.
 */
using UnityEngine;
using Xunit;

// Jobs 9, 10 and 11: the shop screen, buying and the truck's outfit.
public class ShopTests
{
    /// <summary>
    /// The four upgrade kinds; each name is spliced into the object and art names Shop creates, so
    /// "wheel" gives _upgrade_wheel_price and _SHOP/_upgrades_wheel_03.
    /// </summary>
    static readonly string[] Tags = { "armor", "wheel", "jet", "engine" };

    // The shop's items with their art; the equipage wakes with it.
    static IGShopManager Shop(int rubies)
    {
        // Starting from an empty scene keeps objects left by an earlier test from being found by
        // name.
        Scene.Empty();
        new GameObject("IGState").AddComponent<IGState>();
        new GameObject("_PlayerConfig").AddComponent<IGPlayerEquipage>();
        foreach (string tag in Tags)
        {
            PlayScene.Sprite("_upgrade_" + tag + "_anim", null, 0, 0);
            PlayScene.Make("_upgrade_" + tag + "_level", null, 0, 0).AddComponent<TextMesh>();
            PlayScene.Make("_upgrade_" + tag + "_price", null, 0, 0).AddComponent<TextMesh>();
            // The label is made a child of the clickable box, so it is found through the box
            // rather than by its own name.
            PlayScene.Make("label", PlayScene.Box("_upgrade_" + tag, null, 0, 0, 1, 1).transform, 0, 0).AddComponent<TextMesh>();
            // Art for levels 0 through 5 is registered, matching names such as _upgrades_armor_05
            // asserted later.
            for (int level = 0; level <= 5; level++) PlayScene.Art("_SHOP/_upgrades_" + tag + "_0" + level);
        }
        for (int i = 1; i <= 5; i++)
        {
            PlayScene.Make("price", PlayScene.Box("_bomb" + i, null, 0, 0, 1, 1).transform, 0, 0).AddComponent<TextMesh>();
            // Each bomb slot gets four art states, _00 to _03, which the first test expects to
            // change with rubies and ownership.
            for (int state = 0; state <= 3; state++) PlayScene.Art("_SHOP/_bomb" + i + "_0" + state);
        }
        PlayScene.Art("_SHOP/_upgrades_maxed");
        // This frame lets the state and equipage wake before rubies are set and before the shop
        // exists.
        Engine.Frame();
        IGState.setRubies(rubies);
        IGShopManager shop = new GameObject("shop").AddComponent<IGShopManager>();
        // The second frame lets the newly added shop run its first sync against the state set
        // above.
        Engine.Frame();
        return shop;
    }

    /// <summary>
    /// The shop shows its choice by swapping sprites, so the sprite name is how the tests see which
    /// art state was picked.
    /// </summary>
    static string Icon(string name) { return Scene.Find(name).GetComponent<SpriteRenderer>().sprite.name; }

    /// <summary>
    /// A box counts as clickable when its 2D collider is enabled.
    /// </summary>
    static bool Clickable(string name) { return Scene.Find(name).collider2D.enabled; }

    [Fact]
    public void ShopShowsUpgradesAndBombsByPriceAndOwnership()
    {
        // With 350 rubies the wheel, priced 300, is affordable, but the engine, which costs 400 in
        // the next test, is not. The engine box is dimmed to alpha 128, and bomb 1 shows _00 and
        // can't be clicked.
        Shop(350);
        Assert.Equal("_upgrades_wheel_00", Icon("_upgrade_wheel_anim"));
        Assert.Equal("1", Scene.Find("_upgrade_wheel_level").GetComponent<TextMesh>().text);
        Assert.Equal("300", Scene.Find("_upgrade_wheel_price").GetComponent<TextMesh>().text);
        Assert.True(Clickable("_upgrade_wheel"));
        Assert.False(Clickable("_upgrade_engine"));
        Assert.Equal(128, ((Color32)Scene.Find("_upgrade_engine").GetComponent<SpriteRenderer>().color).a);
        Assert.Equal("_bomb1_00", Icon("_bomb1"));
        Assert.False(Clickable("_bomb1"));

        // After the state changes, the screen only shows them once shop_sync is called. Armor at
        // level 5 then shows the maxed icon and can't be clicked. With two bombs owned and 500
        // rubies, the slots show states _03, _01, _02 and _00, and bomb 3's price text becomes
        // fully transparent.
        IGPlayerEquipage.Instance.set_upgrades_armorlevel(5);
        IGState.setInt("_bombs_fragBomb", 1);
        IGState.setInt("_bombs_heBomb", 1);
        IGState.setRubies(500);
        Scene.Find("shop").GetComponent<IGShopManager>().shop_sync();
        Assert.Equal("_upgrades_armor_05", Icon("_upgrade_armor_anim"));
        Assert.Equal("_upgrades_maxed", Icon("_upgrade_armor"));
        Assert.False(Clickable("_upgrade_armor"));
        Assert.Equal("_bomb1_03", Icon("_bomb1"));
        Assert.True(Clickable("_bomb1"));
        Assert.Equal("_bomb2_01", Icon("_bomb2"));
        Assert.Equal("_bomb3_02", Icon("_bomb3"));
        Assert.Equal("_bomb4_00", Icon("_bomb4"));
        Assert.Equal(0, Scene.Find("_bomb3").GetComponentInChildren<TextMesh>().color.a);
    }

    [Fact]
    public void UpgradesChargeTheirPriceUpToLevelFive()
    {
        Shop(1000);
        IGPlayerEquipage shop = IGPlayerEquipage.Instance;
        // The wheel costs 300 (1000 to 700) and the engine 400 (700 to 300).
        shop.buy_upgrades_wheel();
        Assert.Equal(700, IGState.getRubies());
        Assert.Equal(1, shop.get_upgrades_wheellevel());
        shop.buy_upgrades_engine();
        Assert.Equal(300, IGState.getRubies());

        // At level 5, a jet purchase still charges 4000 (5000 to 1000) and the level stays 5.
        // Armor preset to 7 is charged 3500, leaving -2500 rubies, and reads back as 5.
        shop._jet._level = 5;
        IGState.setRubies(5000);
        shop.buy_upgrades_jet();
        Assert.Equal(1000, IGState.getRubies());
        Assert.Equal(5, shop.get_upgrades_jetlevel());
        shop._armor._level = 7;
        shop.buy_upgrades_armor();
        Assert.Equal(-2500, IGState.getRubies());
        Assert.Equal(5, shop.get_upgrades_armorlevel());

        // The bought armor is kept when the shop's scene wakes again.
        new GameObject("_PlayerConfig").AddComponent<IGPlayerEquipage>();
        Assert.Equal(5, shop.get_upgrades_armorlevel());
    }

    [Fact]
    public void BombsNeedMoreThanTheirPriceAndAreChargedOnce()
    {
        Shop(500);
        IGPlayerEquipage shop = IGPlayerEquipage.Instance;
        // With exactly 500 rubies, the first bomb isn't bought and nothing is charged. At 1200,
        // two purchases charge 500 only once, leaving 700.
        shop.buy_bombs1_bomb();
        Assert.False(shop.get_bombs_bomb());
        Assert.Equal(500, IGState.getRubies());
        IGState.setRubies(1200);
        shop.buy_bombs1_bomb();
        shop.buy_bombs1_bomb();
        Assert.True(shop.get_bombs_bomb());
        Assert.Equal(700, IGState.getRubies());

        shop.set_gaogets_ruby_magnet();
        shop.set_gaogets_turborecharger();
        Assert.True(shop.get_gaogets_rubymagnet());
        Assert.True(shop.get_gaogets_turborecharger());
        // Zeroing and then decreasing the bomb count gives -1, so the count is not held at zero.
        shop.set_bomb_number_zero();
        shop.set_bomb_number_decrease();
        Assert.Equal(-1, shop.get_bomb_number());
        // Setting 2 and then 3 reads back 2. Writing _player_health through IGState changes the
        // result, so the getter reads that saved key.
        shop.set_player_health(2);
        shop.set_player_health(3);
        Assert.Equal(2, shop.get_player_health());
        IGState.setInt("_player_health", 7);
        Assert.Equal(0, shop.get_player_health());
    }

    [Fact]
    public void TruckIsOutfittedAtStartAndBreaksApartWhenDestroyed()
    {
        // The loaded play scene starts at level index 0 with the truck outfitted: WHEEL6 wheels of
        // radius 2.25 hinged at (±4, -3.3), the body00 sprite, and a JET3 clone parented to the
        // player at (-5, 0).
        Scene.Load();
        Assert.Equal(0, IGState.getLevelIndex());
        foreach (string wheel in new[] { "PlayerWheelFront", "PlayerWheelBack" })
        {
            GameObject w = GameObject.FindWithTag(wheel);
            Assert.Equal("__WHEEL6", w.GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(2.25f, w.GetComponent<CircleCollider2D>().radius, 4);
            Assert.Equal(new Vector2(wheel == "PlayerWheelFront" ? 4 : -4, -3.3f), w.GetComponent<HingeJoint2D>().connectedAnchor);
        }
        Assert.Equal("body00", GameObject.FindWithTag("PlayerBody").GetComponent<SpriteRenderer>().sprite.name);
        GameObject jet = GameObject.FindWithTag("PlayerJet");
        Assert.Equal("_JET3(Clone)", jet.name);
        Assert.Equal(new Vector3(-5, 0), jet.transform.localPosition);
        Assert.Same(IGState.getPlayer().transform, jet.transform.parent);
        // There is no object named bomb_ui. The bomb UI is the object tagged BombUI, named BOMB0,
        // with a count label showing 0 as its child.
        Assert.False(Scene.Find("bomb_ui"));
        Assert.Equal("0", GameObject.FindWithTag("BombUI").GetComponentInChildren<TextMesh>().text);
        Assert.Equal("BOMB0", GameObject.FindWithTag("BombUI").name);
        Assert.Same(GameObject.FindWithTag("BombUI").transform, Scene.Find("count").transform.parent);

        GameObject player = IGState.getPlayer();
        // The player is moved first so the later check can confirm the explosion spawns at its
        // last position, (30, 2).
        player.transform.position = new Vector3(30, 2);
        IGPlayerEquipageManager.Instance.DestoryPlayer();
        // Destroyed objects are gone only after the frame ends, so the checks follow Engine.Frame.
        Engine.Frame();
        Assert.False(player);
        Assert.False(GameObject.FindWithTag("PlayerBody"));
        Assert.False(GameObject.FindWithTag("PlayerWheelFront"));
        // The wheels and body are replaced by loose pieces with rigidbodies. The body piece is
        // visible and already moving.
        Assert.True(Scene.Find("PlayerWheelFront_piece").rigidbody2D);
        GameObject piece = GameObject.FindWithTag("PlayerBodyDestory");
        Assert.True(piece.GetComponent<SpriteRenderer>().enabled);
        Assert.True(piece.rigidbody2D.velocity.magnitude > 0);
        Assert.Equal(new Vector3(30, 2), Scene.Find("FX Explosion Fireball Upward Medium Ver 2(Clone)").transform.position);
    }
}
