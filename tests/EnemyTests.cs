using System.Collections.Generic;
using System.Linq;
using Enemy;
using Player;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    /// <summary>
    /// Damage goes to this child core, while the sprite renderer, rigidbody and knock-back are read
    /// from the body itself.
    /// </summary>
    static EnemyCore Core(GameObject body) => body.transform.GetChild(0).GetComponent<EnemyCore>();

    /// <summary>
    /// Adds EnemyKnockBack and the movement script T to the body that Game.Enemy builds.
    /// </summary>
    static GameObject Enemy<T>(float x, float y = 0) where T : MonoBehaviour, new()
    {
        var body = Game.Enemy(new Vector3(x, y, 0));
        body.AddComponent<EnemyKnockBack>();
        body.AddComponent<T>();
        return body;
    }

    [Fact]
    public void HitsFlashAndKnockBackAndAtZeroTheEnemyBecomesABombThatGoes()
    {
        Arena();
        var body = Enemy<CanMove>(3);
        Engine.Run(0.1f);
        var sprite = body.GetComponent<SpriteRenderer>();
        Core(body).ToEnemyAttack(10);
        // 10 damage leaves 20 HP, so this core starts at 30; 19 more leaves 1 and it is still up,
        // and the last 1 reaches 0.
        Assert.Equal((20, false), (Core(body).GetHP(), Core(body).GetIsDefeat()));
        Assert.Equal(Color.red, sprite.color);
        // The enemy at x = 3 is knocked toward +x, and its red flash is gone 0.15 s after the hit.
        Assert.True(body.GetComponent<Rigidbody2D>().velocity.x > 0);
        Engine.Run(0.15f);
        Assert.Equal(Color.white, sprite.color);

        Core(body).ToEnemyAttack(19);
        Engine.Frame();
        Assert.False(Core(body).GetIsDefeat());
        Core(body).ToEnemyAttack(1);
        Engine.Frame();
        // Single demands exactly one Bomb; the body is removed in the same frame, and the bomb is
        // gone within 0.6 s.
        var bomb = Object.FindObjectsOfType<Bomb>().Single();
        Assert.True(body == null);
        Engine.Run(0.6f);
        Assert.True(bomb == null);
    }

    [Fact]
    public void KnockBackPushesAwayFromThePlayerOnEitherSide()
    {
        Arena();
        // Enemies at -3 and 3 take one point each and are knocked in opposite directions; the
        // knock-back flag clears within 0.6 s.
        var left = Enemy<CanMove>(-3);
        var right = Enemy<CanMove>(3);
        Engine.Run(0.1f);
        Core(left).ToEnemyAttack(1);
        Core(right).ToEnemyAttack(1);
        Assert.True(left.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.True(right.GetComponent<Rigidbody2D>().velocity.x > 0);
        Assert.True(left.GetComponent<EnemyKnockBack>().GetIsKnockBack());
        Engine.Run(0.6f);
        Assert.False(left.GetComponent<EnemyKnockBack>().GetIsKnockBack());
    }

    [Fact]
    public void ContactDealsTheCoresAttackPowerAndABulletItsDamage()
    {
        var player = Arena();
        // At x = 0.5 the enemy already overlaps the player; an attack power of 2 leaves the player
        // at 1 HP after 0.1 s.
        var body = Game.Enemy(new Vector3(0.5f, 0, 0));
        Core(body).Set("enemyAttackPower", 2);
        Engine.Run(0.1f);
        Assert.Equal(1, player.GetComponent<PlayerCore>().GetHP());

        Engine.Run(1.1f);
        // The bullet is made at (-3, 0.3) and then moved onto the player; its hit takes the last
        // HP, leaving 0.
        var bullet = Game.Box(Game.Obj("Bullet", new Vector3(-3, 0.3f, 0), typeof(EnemyBulletAttack)), 0.5f, 0.5f, true);
        bullet.transform.position = player.transform.position;
        Engine.Run(0.1f);
        Assert.Equal(0, player.GetComponent<PlayerCore>().GetHP());
    }

    [Fact]
    public void BottleStopsWithinRangeWindsUpAndThrowsAnArcingBulletThatBreaksOnGround()
    {
        Arena();
        var bottle = Enemy<BottleMove>(8);
        var bullet = Game.Prefab("BottleBullet", typeof(Rigidbody2D), typeof(BottleBullet), typeof(EnemyBulletAttack));
        Game.Box(bullet, 0.5f, 0.5f, true);
        bottle.GetComponent<BottleMove>().Set("bullet", bullet);
        Engine.Run(1.2f);
        float stop = bottle.transform.position.x;
        // Starting at x = 8, the bottle halts between 4.5 and 5.05 within 1.2 s and has thrown
        // nothing yet.
        Assert.InRange(stop, 4.5f, 5.05f);
        Assert.Empty(Object.FindObjectsOfType<BottleBullet>());

        Engine.Run(1.1f);
        // While throwing, it holds its x to two decimals, squashes its y scale below 1 and sends
        // the bullet toward -x; 1.5 s later its scale is back to 1 and the bullet has broken.
        Assert.Equal(stop, bottle.transform.position.x, 2);
        var thrown = Object.FindObjectsOfType<BottleBullet>().Single();
        Assert.True(thrown.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.True(bottle.transform.localScale.y < 1);
        Engine.Run(1.5f);
        Assert.Equal(1, bottle.transform.localScale.y, 3);
        Assert.True(thrown == null);
    }

    [Fact]
    public void BottleBulletPassesThroughEnemiesButBreaksOnGround()
    {
        Arena();
        // The zero-gravity enemy shares the bullet's start point; the bullet still exists 0.2 s
        // later and goes only after falling to the ground.
        var enemy = Game.Enemy(new Vector3(5, 3, 0));
        enemy.GetComponent<Rigidbody2D>().gravityScale = 0;
        var bullet = Game.Box(Game.Obj("Bullet", new Vector3(5, 3, 0), typeof(Rigidbody2D), typeof(BottleBullet)), 0.5f, 0.5f, true);
        Engine.Run(0.2f);
        Assert.True(bullet != null);
        Engine.Run(1.5f);
        Assert.True(bullet == null);
    }

    [Fact]
    public void BottleBulletTurnsOneHundredFiftyDegreesEitherWayAndStops()
    {
        Arena();
        // Released at height 50, both are still falling after 1.5 s. The one starting at -5 ends
        // at 210 degrees, which is -150 wrapped into 0 to 360, and the one at 5 at 150: mirror
        // turns of 150 degrees.
        var right = Game.Obj("Bullet", new Vector3(-5, 50, 0), typeof(Rigidbody2D), typeof(BottleBullet));
        var left = Game.Obj("Bullet", new Vector3(5, 50, 0), typeof(Rigidbody2D), typeof(BottleBullet));
        Engine.Run(1.5f);
        Assert.Equal(210, right.transform.localEulerAngles.z, 2);
        Assert.Equal(150, left.transform.localEulerAngles.z, 2);
    }

    [Fact]
    public void CanHopsTowardThePlayerPausesAndTurnsAtAWall()
    {
        Arena();
        var can = Enemy<CanMove>(5);
        // With jumpPower 5, after 0.3 s the can moves toward -x above y = 0.2; by 1.5 s it is left
        // of x = 4 and still has x scale 1.
        can.GetComponent<CanMove>().Set("jumpPower", 5f);
        Engine.Run(0.3f);
        Assert.True(can.GetComponent<Rigidbody2D>().velocity.x < 0);
        Assert.True(can.transform.position.y > 0.2f);
        Engine.Run(1.2f);
        Assert.True(can.transform.position.x < 4);
        Assert.Equal(1, can.transform.localScale.x);

        // A block 1.1 to the can's left, stretched to twice its height; an x scale of -1 in any of
        // the next 120 frames shows the can turned.
        var wall = Game.Ground(new Vector3(can.transform.position.x - 1.1f, 0.5f, 0), 1);
        wall.transform.localScale = new Vector3(1, 2, 1);
        var scales = new List<float>();
        for (int i = 0; i < 120; i++)
        {
            Engine.Frame();
            scales.Add(can.transform.localScale.x);
        }
        Assert.Contains(-1, scales);
    }

    [Fact]
    public void UmbrellaHoversAboveThePlayerDivesUntilItHitsPausesAndGoesBack()
    {
        var player = Arena();
        var umbrella = Enemy<UmbrellaMove>(4, 3);
        umbrella.GetComponent<Rigidbody2D>().gravityScale = 0;
        // After 4 s it hovers at x 0 to 0.6, 3 above the player to within 0.1, and tilted away
        // from 0 degrees.
        umbrella.GetComponent<UmbrellaMove>().Set("overheadDistance", 3f).Set("range", 0.5f);
        Engine.Run(4);
        var start = umbrella.transform.position;
        Assert.InRange(start.x, 0, 0.6f);
        Assert.Equal(player.transform.position.y + 3, start.y, 0.1f);
        Assert.NotEqual(0, umbrella.transform.localEulerAngles.z);

        // Within 1.6 s more the dive has hit the player, now below 3 HP, and is below y = 2; for
        // the next 0.5 s it holds that height.
        Engine.Run(1.6f);
        Assert.True(player.GetComponent<PlayerCore>().GetHP() < 3);
        var hit = umbrella.transform.position;
        Assert.True(hit.y < 2);
        Engine.Run(0.5f);
        Assert.Equal(hit.y, umbrella.transform.position.y, 2);
        bool back = false;
        for (int i = 0; i < 120; i++)
        {
            Engine.Frame();
            float z = umbrella.transform.localEulerAngles.z;
            // A frame counts only when it is within 0.05 of the start height and upright; z < 1 or
            // z > 359 covers angles either side of 0, as they wrap at 360.
            back |= Mathf.Abs(umbrella.transform.position.y - start.y) < 0.05f && (z < 1 || z > 359);
        }
        Assert.True(back);
    }

    [Fact]
    public void WheelPatrolsTurnsAtWallsChargesNearThePlayerRecoversAndYieldsToKnockBack()
    {
        var player = Arena();
        // With its collider off and no gravity, the player neither touches nor blocks the wheels.
        player.GetComponent<CapsuleCollider2D>().enabled = false;
        player.GetComponent<Rigidbody2D>().gravityScale = 0;
        var wheel = Enemy<WheelMove>(5);
        var walled = Enemy<WheelMove>(-6);
        // This block sits just left of the wheel at -6, so that wheel turns and patrols at +5
        // while the one at 5 patrols at -5.
        Game.Ground(new Vector3(-7.3f, 0.5f, 0), 1);
        var body = wheel.GetComponent<Rigidbody2D>();
        Engine.Run(0.3f);
        Assert.Equal(-5, body.velocity.x, 1);
        Assert.Equal(5, walled.GetComponent<Rigidbody2D>().velocity.x, 1);
        Engine.Run(0.4f);
        // By 0.7 s the wheel near the player is in its attack animation and off the ground; by 1.3
        // s it charges at speed 10.
        Assert.True(wheel.GetComponent<Animator>().GetBool("wheel_attack"));
        Assert.True(wheel.transform.position.y > 0.1f);
        Engine.Run(0.6f);
        Assert.Equal(10, Mathf.Abs(body.velocity.x), 1);
        Core(wheel).ToEnemyAttack(1);
        Engine.Run(0.05f);
        // 0.05 s after a hit it moves at 10 with the sign of its own x, away from x = 0; 3.5 s
        // later the attack flag is off and it patrols at 5 again.
        Assert.Equal(10 * System.MathF.Sign(wheel.transform.position.x), body.velocity.x, 1);
        Engine.Run(3.5f);
        Assert.False(wheel.GetComponent<Animator>().GetBool("wheel_attack"));
        Assert.Equal(5, Mathf.Abs(body.velocity.x), 1);
    }

    [Fact]
    public void AnEnemyOutOfViewStaysStillUntilTheCameraHasSeenIt()
    {
        var player = Arena();
        // At x = 15 the can stays exactly put for 1 s while not rendered; once the player is at x
        // = 10 it is seen within 0.5 s and moves left.
        var can = Enemy<CanMove>(15);
        Engine.Run(1);
        Assert.Equal(15, can.transform.position.x, 2);
        Assert.False(can.GetComponent<VisibleCheck>().GetIsRendered());
        player.transform.position = new Vector3(10, 0.3f, 0);
        Engine.Run(0.5f);
        Assert.True(can.GetComponent<VisibleCheck>().GetIsRendered());
        Assert.True(can.transform.position.x < 15);
    }

    [Fact]
    public void SpawnerLaunchesEnemiesShowsDamageOpensTheDoorAndExplodes()
    {
        var player = Arena();
        var door = Game.Box(Game.Obj("SwitchDoor", new Vector3(10, 0.5f, 0), typeof(Switch_Door)), 1, 2, false);
        var spawned = Game.Enemy(Vector3.zero);
        spawned.AddComponent<LayerChange>();
        Engine.Prefab(spawned);
        var spawner = Game.Obj("Spawner", new Vector3(5, 0, 0), typeof(VisibleCheck), typeof(SpawnPoint));
        var core = Game.Child(Game.Obj("Core", new Vector3(5, 0, 0), typeof(EnemyCore), typeof(DamageEffect), typeof(SpawnPointDefeat)), spawner);
        core.GetComponent<SpawnPointDefeat>().Set("debri", Game.Prefab("Debri", typeof(Rigidbody2D), typeof(Debri)));
        Sprite damaged1 = new Sprite(), damaged2 = new Sprite();
        // One spawn per second, with the first damaged sprite at 20 HP and the second at 10.
        spawner.GetComponent<SpawnPoint>().Set("enemyList", new List<GameObject> { spawned }).Set("spawnSpan", 1f)
            .Set("damagedHP_1", 20).Set("damagedHP_2", 10).Set("machine_Damaged_1", damaged1).Set("machine_Damaged_2", damaged2);

        Engine.Run(1.05f);
        var launched = Object.FindObjectsOfType<LayerChange>().Single();
        // The first copy appears by 1.05 s, drawn behind at sorting order -1 and moving toward -x;
        // a second later its order is 1 and a second copy exists.
        Assert.Equal(-1, launched.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.True(launched.GetComponent<Rigidbody2D>().velocity.x < 0);
        Engine.Run(1);
        Assert.Equal(1, launched.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(2, Object.FindObjectsOfType<LayerChange>().Length);

        var sprite = spawner.GetComponent<SpriteRenderer>();
        // Each hit takes 10: the first shows damaged1, the second damaged2 with the door still
        // active, and the third defeats the core and deactivates the door.
        core.GetComponent<EnemyCore>().ToEnemyAttack(10);
        Engine.Frame();
        Assert.Same(damaged1, sprite.sprite);
        core.GetComponent<EnemyCore>().ToEnemyAttack(10);
        Engine.Frame();
        Assert.Same(damaged2, sprite.sprite);
        Assert.True(door.activeSelf);
        core.GetComponent<EnemyCore>().ToEnemyAttack(10);
        Engine.Frame();
        Assert.False(door.activeSelf);
        Engine.Run(0.2f);
        // Within 0.2 s of defeat more than one Bomb exists, and the spawner is removed 0.3 s after
        // that.
        Assert.True(Object.FindObjectsOfType<Bomb>().Length > 1);
        Engine.Run(0.3f);
        Assert.True(spawner == null);
    }
}
