/*
 * Checks the enemy cars, the foe 9 missile and the navigation bar in the loaded play scene. Foe1
 * fetches the scene's ENEMY_CAR_FOE1 component, and BodySprite reads the name of the sprite its
 * body shows, so damage stages can be compared as strings. The foe 9 car is put together by hand
 * from PlayScene boxes, and the missile is driven directly with iTween.MoveTo.
 */
using UnityEngine;
using Xunit;

// Jobs 12, 13 and 14: the enemy cars, the missile and the navigation bar.
public class EnemyTests
{
    static IGENEMY_CAR_FOE1 Foe1()
    {
        return Scene.Find("ENEMY_CAR_FOE1").GetComponent<IGENEMY_CAR_FOE1>();
    }

    static string BodySprite(IGENEMY_CAR_FOE1 foe)
    {
        Sprite sprite = foe._body.GetComponent<SpriteRenderer>().sprite;
        // A missing or destroyed sprite tests false, so the name comes back null rather than
        // throwing.
        return sprite ? sprite.name : null;
    }

    [Fact]
    public void EnemyChasesThePlayerAndBreaksUpUnderDamage()
    {
        Scene.Load();
        IGENEMY_CAR_FOE1 foe = Foe1();
        // Each enemy has an avatar parented under the navigation bar.
        Assert.Same(Scene.Find("navigationBar").transform, foe._avatar.transform.parent);
        Assert.True(foe._avatar.activeSelf);
        Engine.RunSeconds(0.5f);
        // After half a second the foe faces left, its body is mirrored with x scale -1, and it
        // moves toward negative x.
        Assert.False(foe.facingRight);
        Assert.Equal(-1, foe._body.transform.localScale.x);
        Assert.True(foe.rigidbody2D.velocity.x < 0);

        // The hits are counted out: after 13 the body shows the subhealth sprite, after 17 the
        // injured one, and after 25 the car is destroyed on the next frame together with its
        // avatar, leaving the bar's enemy list empty and a loose door behind.
        for (int hit = 0; hit < 13; hit++) foe.TakeDamage();
        Assert.Equal("foe1_subhealth", BodySprite(foe));
        for (int hit = 0; hit < 4; hit++) foe.TakeDamage();
        Assert.Equal("foe1_injured", BodySprite(foe));
        for (int hit = 0; hit < 8; hit++) foe.TakeDamage();
        Engine.Frame();
        Assert.False(foe);
        Assert.False(foe._avatar);
        Assert.Empty(IGUINavigationBar.Instance.EnemyList);
        Assert.True(Scene.Find("FX Explosion Fireball 3 Large(Clone)"));
        Assert.True(Scene.Find("door").rigidbody2D);
    }

    [Fact]
    public void TouchingThePlayerStopsTheEnemyAndCostsHealth()
    {
        Scene.Load();
        IGENEMY_CAR_FOE1 foe = Foe1();
        foe._health = 25;
        // A bare box named Player at x 50 is enough to count as the player; one contact takes
        // health from 25 to 24, which already shows the subhealth sprite.
        Engine.Collide(foe.collider2D, PlayScene.Box("Player", null, 50, 0, 1, 1), Vector2.zero);
        Assert.Equal(24, foe._health);
        Assert.Equal("foe1_subhealth", BodySprite(foe));
        Engine.RunSeconds(0.5f);
        // The foe then stays stopped until it touches the hill, after which it drives left again.
        Assert.Equal(Vector2.zero, foe.rigidbody2D.velocity);

        Engine.Collide(foe.collider2D, Scene.Find("EasyHill2DDeko").collider2D, Vector2.zero);
        Engine.Frame();
        Assert.True(foe.rigidbody2D.velocity.x < 0);
    }

    [Fact]
    public void Foe9FiresMissilesThatExplodeAtThePlayer()
    {
        Scene.Load();
        // The foe 9 car is built from parts: a rigidbody, a ground check 4.5 below, a body, and a
        // launch point 2 above.
        GameObject car = PlayScene.Box("ENEMY_CAR_FOE9", null, 80, 0, 10, 4).gameObject;
        car.AddComponent<Rigidbody2D>();
        PlayScene.Make("groundCheck", car.transform, 0, -4.5f);
        IGENEMY_CAR_FOE9 foe = car.AddComponent<IGENEMY_CAR_FOE9>();
        foe._body = PlayScene.Box("body9", car.transform, 0, 0, 10, 4).gameObject;
        foe._launch = PlayScene.Make("launch", car.transform, 0, 2);
        // Just over one second gives the car time to drive left and fire its first missile, which
        // moves by iTween.
        Engine.RunSeconds(1.01f);
        Assert.True(car.rigidbody2D.velocity.x < 0);
        GameObject missile = Scene.Find("ENEMY_CAR_FOE9_MISSILE(Clone)");
        Assert.True(missile.GetComponent<iTween>());
        // The missile outlives the destroyed car and explodes within three seconds.
        Object.Destroy(car);

        Engine.RunSeconds(3);
        Assert.False(missile);
        Assert.True(Scene.Find("FX Explosion Fireball 3 Large(Clone)"));
    }

    [Fact]
    public void MissileChasesAPlayerItMissedAndExplodesOnAnyTrigger()
    {
        Scene.Load();
        GameObject missile = IGState.loadObject("_ENEMY/ENEMY_CAR_FOE9_MISSILE");
        Engine.Frame();
        // From x 60 to 30 at 60 units a second, the path is 30 long and lasts 0.5 s, after which
        // onBombComplete is sent.
        var args = new System.Collections.Hashtable { { "path", new[] { new Vector3(60, 0), new Vector3(30, 0) } }, { "speed", 60f }, { "oncomplete", "onBombComplete" } };
        iTween.MoveTo(missile, args);
        Engine.RunSeconds(0.52f);
        Assert.True(missile);
        // At 0.52 s the missile is already past the end of the path, between x 26 and 29, so it
        // keeps going after the tween; 0.3 s later it is gone, with no explosion even 3 s on.
        Assert.InRange(missile.transform.position.x, 26, 29);
        Engine.RunSeconds(0.3f);
        Assert.False(missile);
        Engine.RunSeconds(3);
        Assert.False(Scene.Find("FX Explosion Fireball 3 Large(Clone)"));

        missile = IGState.loadObject("_ENEMY/ENEMY_CAR_FOE9_MISSILE");
        // A trigger with anything, here a ruby, makes a fresh missile explode.
        Engine.Trigger(missile.collider2D, Scene.Find("_ruby_red_small").collider2D);
        Engine.Frame();
        Assert.False(missile);
        Assert.True(Scene.Find("FX Explosion Fireball 3 Large(Clone)"));
    }

    [Fact]
    public void NavigationBarShowsTheProgressOfPlayerAndEnemies()
    {
        Scene.Load();
        GameObject enemy = Scene.Find("ENEMY_CAR_FOE1");
        // A kinematic enemy stays at its start, so its avatar position can be checked.
        enemy.rigidbody2D.isKinematic = true;
        IGState.getPlayer().transform.position = new Vector3(1500, 0);
        Engine.RunSeconds(0.3f);
        // The bar maps 3000 units of x: the player at 1500 gives a value scale of 0.5 and a bar
        // offset of 31, half of its 62 length, and the enemy at x 60 maps to 60 / 3000 × 62 ≈
        // 1.24.
        Assert.Equal(0.5f, Scene.Find("navigationBar_value").transform.localScale.x);
        Assert.Equal(31, Scene.Find("navigationBar_bar").transform.localPosition.x, 3);
        Assert.Equal(60 / 3000f * 62, Scene.Find("avatar_foe1").transform.localPosition.x, 3);

        Object.Destroy(enemy);
        // A destroyed enemy leaves the list within 0.3 s.
        Engine.RunSeconds(0.3f);
        Assert.Empty(IGUINavigationBar.Instance.EnemyList);
    }
}
