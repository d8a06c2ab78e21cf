/*
 * Exercises the stage gimmicks one at a time in a fresh engine. Each test sets up the arena or a
 * scene and places a gimmick built from Solid or Trigger boxes, which also carry an Animator and
 * an AudioSource. It then advances simulated time with Engine.Run or Engine.Frame and checks HP,
 * points, positions, active flags and played sounds at set moments. The switch tests share the
 * static door and ClearDirector.clearNum, so Switches has to run before
 * CountTheSubSwitchesAndOpenTheDoor.
 */
using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GimmickTests : GameTest
{
    /// <summary>
    /// Expression-bodied, so every use finds the current object named Player, including one built
    /// by a scene reload.
    /// </summary>
    static PlayerCore Core => GameObject.Find("Player").GetComponent<PlayerCore>();

    /// <summary>A static solid box with the given scripts, centred at (x, y).</summary>
    static GameObject Solid(string name, float x, float y, float width, params System.Type[] scripts) =>
        Game.Box(Game.Obj(name, new Vector3(x, y, 0), scripts.Append(typeof(Animator)).Append(typeof(AudioSource)).ToArray()), width, 1, false);

    /// <summary>
    /// Like Solid, but always 1 by 1 and passing true where Solid passes false, which gives a
    /// trigger box rather than a solid one.
    /// </summary>
    static GameObject Trigger(string name, float x, float y, params System.Type[] scripts) =>
        Game.Box(Game.Obj(name, new Vector3(x, y, 0), scripts.Append(typeof(Animator)).Append(typeof(AudioSource)).ToArray()), 1, 1, true);

    [Fact]
    public void BurnerFlameIsOffForItsSpanThenOnForItsFireTimeAndBurns()
    {
        Arena();
        var burner = Game.Obj("Burner", new Vector3(0, 0, 0), typeof(Burner));
        var fire = Game.Child(Trigger("Fire", 0, 0.3f, typeof(BurnerFire)), burner);
        // Timeline in seconds: off at 2.9; on by 3.1 with one hit (HP 3 to 2); still on at 3.8;
        // off at 4.1 and at 6.8; on again by 7.1 with a second hit. That is about three seconds
        // off and one on.
        Engine.Run(2.9f);
        Assert.Equal((false, 3), (fire.activeSelf, Core.GetHP()));
        Engine.Run(0.2f);
        Assert.Equal((true, 2), (fire.activeSelf, Core.GetHP()));
        Engine.Run(0.7f);
        Assert.True(fire.activeSelf);
        Engine.Run(0.3f);
        Assert.False(fire.activeSelf);
        Engine.Run(2.7f);
        Assert.False(fire.activeSelf);
        Engine.Run(0.3f);
        Assert.Equal((true, 1), (fire.activeSelf, Core.GetHP()));
    }

    [Fact]
    public void NeedleHurtsWhileTouchedAfterEachInvincibleSecond()
    {
        Arena(3);
        Solid("Needle", 3, -0.5f, 1, typeof(Needle));
        // The needle's top sits at y 0 under the player at x 3, so contact never breaks. The first
        // hit lands within 0.2 s (3 to 2), and the next only a second later (2 to 1).
        Engine.Run(0.2f);
        Assert.Equal(2, Core.GetHP());
        Engine.Run(1);
        Assert.Equal(1, Core.GetHP());
    }

    [Fact]
    public void PressDropsHurtsThePlayerAndRisesEarlyButStaysDownOtherwiseAndCrushesEnemies()
    {
        Arena();
        GameObject Press(float x, float y = 1.6f)
        {
            var press = Game.Obj("Press", new Vector3(x, y, 0), typeof(PressMachine));
            Game.Child(Solid("PressNeedle", x, y, 1, typeof(PressMachineNeedle)), press);
            return press;
        }
        var onPlayer = Press(0);
        var empty = Press(5);
        var onEnemy = Press(-5, 1);
        var enemy = Game.Enemy(new Vector3(-5, 0, 0));
        Engine.Frame();
        Assert.True(onPlayer.transform.position.y > 4.4f);
        Engine.Run(1);
        Assert.Equal(2, Core.GetHP());
        Assert.Equal(1.6f, empty.transform.position.y, 1);
        Assert.True(enemy == null);
        // Recorded one second in and checked last. Below 4 means the press that hit was still low
        // then, yet five seconds later it is back at 4.6. Meanwhile the empty press stays at 1.6
        // and the enemy's press stays at 1.
        float hit = onPlayer.transform.position.y;
        Engine.Run(5);
        Assert.Equal(4.6f, onPlayer.transform.position.y, 1);
        Assert.Equal(1.6f, empty.transform.position.y, 1);
        Assert.Equal(1, onEnemy.transform.position.y, 1);
        Assert.True(hit < 4);
    }

    [Fact]
    public void SewageFallsOneAtATimeHurtsAndDrainsPointsAndBreaksOnAnAttack()
    {
        Arena();
        var drop = Game.Prefab("Sewage", typeof(Rigidbody2D), typeof(Sewage));
        Game.Box(drop, 0.5f, 0.5f, true);
        Game.Obj("Spawner", new Vector3(4, 4, 0), typeof(SpawnSewage)).GetComponent<SpawnSewage>().Set("sewage", drop);
        var seen = new HashSet<Sewage>();
        // Over 150 frames with the spawner at (4, 4), never more than one drop exists, yet at
        // least two different drops are seen. So a new drop appears only after the last one is
        // gone.
        for (int i = 0; i < 150; i++)
        {
            Engine.Frame();
            var drops = Object.FindObjectsOfType<Sewage>();
            Assert.True(drops.Length <= 1);
            seen.UnionWith(drops);
        }
        Assert.True(seen.Count >= 2);

        Core.SetGrowPoint(20);
        // The one live drop is moved just above the player; within 0.5 s it costs 1 HP (3 to 2)
        // and 5 points (20 to 15).
        Object.FindObjectsOfType<Sewage>().Single().transform.position = new Vector3(0, 2, 0);
        Engine.Run(0.5f);
        Assert.Equal((2, 15), (Core.GetHP(), Core.GetGrowPoint()));

        // The box tagged PL_Attack sits at (4, 2) under the spawner; a second later no drop is
        // left.
        var attack = Game.Box(Game.Obj("Attack", new Vector3(4, 2, 0)), 1, 1, true);
        attack.tag = "PL_Attack";
        Engine.Run(1);
        Assert.Empty(Object.FindObjectsOfType<Sewage>());
    }

    [Fact]
    public void SewageHarmsOnlyWhatTakesBothDamageAndPoints()
    {
        // With the player at x -20, only the HurtOnly box below the drop can be touched; it takes
        // no damage and the drop survives.
        Arena(-20);
        var hurtOnly = Game.Box(Game.Obj("HurtOnly", new Vector3(0, 2, 0), typeof(OnlyHurt)), 1, 1, false);
        var drop = Game.Box(Game.Obj("Sewage", new Vector3(0, 3.2f, 0), typeof(Rigidbody2D), typeof(Sewage)), 0.5f, 0.5f, true);
        Engine.Run(0.6f);
        Assert.Equal(0, hurtOnly.GetComponent<OnlyHurt>().damage);
        Assert.True(drop != null);
    }

    /// <summary>
    /// Implements Bridge.IG2PAttack and nothing else, summing any damage dealt so the test can see
    /// that none came.
    /// </summary>
    class OnlyHurt : MonoBehaviour, Bridge.IG2PAttack
    {
        public int damage;

        public void ToPlayerAttack(int damage) => this.damage += damage;
    }

    [Fact]
    public void ConveyorCarriesWhatStandsOnIt()
    {
        Arena();
        var belt = Solid("Conveyor", 0, 0, 30, typeof(Conveyor));
        belt.GetComponent<Conveyor>().Set("rb2dList", new List<Rigidbody2D>());
        var player = GameObject.Find("Player");
        player.transform.position = new Vector3(0, 1.3f, 0);
        Engine.Run(0.5f);
        // Read after 0.5 s on the belt, so the check covers one later second, in which the player
        // must move 5 units toward +x.
        float x = player.transform.position.x;
        Engine.Run(1);
        Assert.Equal(x + 5, player.transform.position.x, 1);
    }

    [Fact]
    public void TrampolineBouncesThePlayerUpWithSoundAndAnimation()
    {
        var player = Arena();
        Engine.Run(0.5f);
        // Placed under the player after it settles; within 0.3 s the player is above 1.5, one
        // sound has played and SpringBound is set.
        var trampoline = Trigger("Tranporin", 0, 0, typeof(Tranporin));
        Engine.Run(0.3f);
        Assert.True(player.transform.position.y > 1.5f);
        Assert.Single(trampoline.GetComponent<AudioSource>().played);
        Assert.True(trampoline.GetComponent<Animator>().GetBool("SpringBound"));
    }

    [Fact]
    public void CrumblingFloorGoesASecondAfterTheLandingAndComesBackTwoLater()
    {
        var player = Arena();
        var floor = Solid("Floor", 0, 3, 3, typeof(timeLostGround));
        player.transform.position = new Vector3(0, 4.3f, 0);
        // The floor's top is at 3.5. Timeline: the player still stands on it at 0.9 s; its
        // collider is off by 1.1 s; the player is down at 0.3 by 2.1 s; the collider is back with
        // Return set by 3.2 s.
        Engine.Run(0.9f);
        Assert.True(floor.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(4.3f, player.transform.position.y, 1);
        Engine.Run(0.2f);
        Assert.False(floor.GetComponent<BoxCollider2D>().enabled);
        Engine.Run(1);
        Assert.Equal(0.3f, player.transform.position.y, 1);
        Engine.Run(1.1f);
        Assert.True(floor.GetComponent<BoxCollider2D>().enabled);
        Assert.True(floor.GetComponent<Animator>().GetBool("Return"));
    }

    [Fact]
    public void MovingFloorsCarrySwingAndTurnAfterATouch()
    {
        var player = Arena();
        var swing = Solid("MoveGround", 0, 0, 3, typeof(MoveGround));
        swing.tag = "MoveGround";
        swing.layer = LayerMask.NameToLayer("Ground");
        swing.GetComponent<MoveGround>().Set("move", 2);
        player.transform.position = new Vector3(0, 1.3f, 0);
        var platform = Solid("MovePlatform", 10, 0, 3, typeof(MovePlatform));
        var turning = Solid("PlatformTurning", -10, 0, 3, typeof(PlatformTurning));
        Engine.Run(1);
        Assert.Same(swing.transform, player.transform.parent);
        Assert.Equal(swing.transform.position.x, player.transform.position.x, 1);
        // x is 0.8 at one second and again at three, with the player parented to the swing and at
        // the same x each time.
        Assert.Equal(0.8f, swing.transform.position.x, 1);
        Engine.Run(2);
        Assert.Equal(0.8f, swing.transform.position.x, 1);
        Assert.Equal(0.8f, player.transform.position.x, 1);
        Assert.Equal(10, platform.transform.position.x);
        var box = Solid("Box", 1.65f, 1.3f, 1);
        Engine.Run(0.1f);
        box.transform.position = new Vector3(30, 30, 0);
        Engine.Run(0.1f);
        Assert.Same(swing.transform, player.transform.parent);
        // Jumping unparents the player, landing within 1.8 s reparents it, and walking right for a
        // second unparents it again.
        Tap(KeyCode.Space);
        Engine.Run(0.1f);
        Assert.Null(player.transform.parent);
        Engine.Run(1.8f);
        Assert.Same(swing.transform, player.transform.parent);
        Hold(1, KeyCode.RightArrow);
        Assert.Null(player.transform.parent);

        player.transform.position = new Vector3(10, 1.3f, 0);
        // Untouched earlier, the platform stayed at 10. After the player lands it reaches 11 at
        // 1.05 s, is back at 10 at 2.05 s and is at 10.5 at 2.55 s.
        Engine.Run(1.05f);
        Assert.Equal(11, platform.transform.position.x, 1);
        Engine.Run(1);
        Assert.Equal(10, platform.transform.position.x, 1);
        Engine.Run(0.5f);
        Assert.Equal(10.5f, platform.transform.position.x, 1);

        player.transform.position = new Vector3(-10, 1.3f, 0);
        // Still at 0 degrees 0.9 s after the player lands, and at 180 by 1.6 s.
        Engine.Run(0.9f);
        Assert.Equal(0, turning.transform.localEulerAngles.z, 1);
        Engine.Run(0.7f);
        Assert.Equal(180, turning.transform.localEulerAngles.z, 1);
    }

    [Fact]
    public void BreakablesBreakUnderAnAttackIntoDebrisAndClashObjLeavesAPoint()
    {
        Arena();
        var debri = Game.Prefab("Debri", typeof(Rigidbody2D), typeof(Debri));
        var point = Game.Prefab("Point", typeof(AudioSource), typeof(PointObj));
        var crash = Solid("GroundCrash", 1.5f, 0.3f, 1, typeof(GroundCrash));
        crash.GetComponent<GroundCrash>().Set("debriObj", debri);
        var clash = Solid("ClashObj", -1.5f, 0.3f, 1, typeof(ClashObj));
        clash.GetComponent<ClashObj>().Set("debriObj", debri).Set("pointObj", point);
        Engine.Run(0.6f);
        // This first Z reaches GroundCrash at x 1.5. It leaves ten debris pieces, each moving
        // faster than 1, turns the sprite and collider off and plays one sound.
        Tap(KeyCode.Z);
        Engine.Run(0.1f);
        Assert.Equal(10, Object.FindObjectsOfType<Debri>().Length);
        Assert.False(crash.GetComponent<SpriteRenderer>().enabled);
        Assert.False(crash.GetComponent<BoxCollider2D>().enabled);
        Assert.Single(crash.GetComponent<AudioSource>().played);
        Assert.True(Object.FindObjectsOfType<Debri>().All(d => d.GetComponent<Rigidbody2D>().velocity.magnitude > 1));

        Engine.Run(0.5f);
        // A short left step turns the player toward ClashObj at -1.5, and its attack leaves one
        // PointObj. Three seconds on, both breakables and all debris are gone.
        Hold(0.1f, KeyCode.LeftArrow);
        Tap(KeyCode.Z);
        Engine.Run(0.1f);
        Assert.Single(Object.FindObjectsOfType<PointObj>());
        Assert.False(clash.GetComponent<SpriteRenderer>().enabled);
        Engine.Run(3);
        Assert.True(crash == null && clash == null);
        Assert.Empty(Object.FindObjectsOfType<Debri>());
    }

    /// <summary>
    /// Assigned by the Switches scene builder and read by the switch tests.
    /// </summary>
    static GameObject door;

    /// <summary>Loads a scene with the player at -10, the main switch beside it, four sub switches ahead and the switch door.</summary>
    static void Switches()
    {
        ClearDirector.clearNum = 0;
        // Registered as a builder, so the death test's reload rebuilds the layout and points door
        // at the new door.
        SceneManager.Register("Switches", () =>
        {
            Game.Obj("RetryPoint", new Vector3(-10, 0.3f, 0));
            Game.Ground(new Vector3(0, -1, 0), 80);
            Game.Player(new Vector3(-10, 0.3f, 0));
            door = Solid("SwitchDoor", 20, 0.5f, 1, typeof(Switch_Door));
            Trigger("MainSwitch", -8.5f, 0.3f, typeof(MainSwitch)).GetComponent<MainSwitch>().Set("switchDoorObj", door);
            for (int i = 0; i < 4; i++)
            {
                Trigger("SubSwitch", -6 + i, 0.3f, typeof(SubSwitch));
            }
        });
        Load("Switches");
        Engine.Run(0.6f);
    }

    /// <summary>Walks over the sub switches and back, then attacks the main switch, which opens the door.</summary>
    static void CountTheSubSwitchesAndOpenTheDoor(int count)
    {
        // Walking right for 1.5 s crosses all four sub switches at -6 to -3, and walking left for
        // 1.5 s crosses them back. count is the total expected by then.
        Hold(1.5f, KeyCode.RightArrow);
        Hold(1.5f, KeyCode.LeftArrow);
        Assert.Equal(count, ClearDirector.clearNum);
        // Beside the main switch at -8.5 and facing left after the walk back, so the Z attack hits
        // it.
        GameObject.Find("Player").transform.position = new Vector3(-7.6f, 0.3f, 0);
        Engine.Run(0.1f);
        Tap(KeyCode.Z);
        Engine.Run(0.1f);
        Assert.False(door.activeSelf);
    }

    [Fact]
    public void SubSwitchesCountOnceEachAndTheMainSwitchOpensTheDoorAtFour()
    {
        Switches();
        // An extra Switch on the main switch's spot. An attack before any sub switch turns it on
        // but leaves the door shut; by the end the main switch has played one sound per attack.
        var latch = Trigger("Switch", -8.5f, 0.3f, typeof(Switch));
        Engine.Frame();
        Tap(KeyCode.Z);
        Engine.Run(0.6f);
        Assert.True(door.activeSelf);
        Assert.True(latch.GetComponent<Switch>().SwitchOnGet());
        CountTheSubSwitchesAndOpenTheDoor(4);
        Assert.Equal(2, GameObject.Find("MainSwitch").GetComponent<AudioSource>().played.Count);
    }

    [Fact]
    public void AfterADeathBetweenTheSubSwitchesTheCountIsKeptAndTheDoorOpens()
    {
        Switches();
        // At -5.5 the player touches two sub switches and is then killed with 3 damage. After the
        // reload the count is still 2 and the main switch still refuses. A full walk then adds all
        // four again, for 6.
        GameObject.Find("Player").transform.position = new Vector3(-5.5f, 0.3f, 0);
        Engine.Run(0.2f);
        Core.ToPlayerAttack(3);
        Engine.Run(1.5f);
        Assert.Equal(2, ClearDirector.clearNum);
        Tap(KeyCode.Z);
        Engine.Run(0.6f);
        Assert.True(door.activeSelf);
        CountTheSubSwitchesAndOpenTheDoor(6);
    }

    [Fact]
    public void DoorLoadsItsSceneOnlyWithUpPressedWhileInside()
    {
        // Holding up away from the door changes nothing. At x 6 the door sets Door_Change, but
        // only pressing up there loads Perfect_1.
        Load("Select");
        Engine.Run(0.2f);
        Hold(0.5f, KeyCode.UpArrow);
        Engine.Run(1);
        Assert.Equal("Select", SceneManager.GetActiveScene().name);
        GameObject.Find("Player").transform.position = new Vector3(6, 0.3f, 0);
        Engine.Run(1);
        Assert.Equal("Select", SceneManager.GetActiveScene().name);
        Assert.True(GameObject.Find("Door").GetComponent<Animator>().GetBool("Door_Change"));
        Hold(0.1f, KeyCode.UpArrow);
        Engine.Run(0.5f);
        Assert.Equal("Perfect_1", SceneManager.GetActiveScene().name);
    }
}
