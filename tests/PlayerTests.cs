/*
 * Checks the player's running, jumping, attacks, growth stages, points, HP and death in the
 * Perfect_1 stage. Stage moves the player and the first EnemyCore's parent 1.5 units ahead of it.
 * It lets them settle and clears recorded sounds, so each test counts only sounds from its own
 * inputs. Growth and points are driven by the test keys P, C, O and others.
 */
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using Enemy;
using Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
    static GameObject Player => GameObject.Find("Player");
    static PlayerCore Core => Player.GetComponent<PlayerCore>();
    static AudioSource Audio => Player.GetComponent<AudioSource>();
    /// <summary>
    /// Counts objects with exactly that name that have a sprite, to tell whether an effect such as
    /// Sand_Dust or JumpEffect was spawned.
    /// </summary>
    static int Count(string name) => Object.FindObjectsOfType<SpriteRenderer>().Count(r => r.gameObject.name == name);

    /// <summary>The stage, settled, with the player standing at x and the enemy (HP 30) 1.4 ahead of it.</summary>
    static EnemyCore Stage(float x = -40)
    {
        Load("Perfect_1");
        Engine.Run(0.2f);
        Player.transform.position = new Vector3(x, 0.3f, 0);
        var enemy = Object.FindObjectsOfType<EnemyCore>()[0];
        enemy.transform.parent.position = new Vector3(x + 1.5f, 0, 0);
        Engine.Run(0.6f);
        Audio.played.Clear();
        return enemy;
    }

    /// <summary>P, P, C: 60 points and one growth; twice makes a flower.</summary>
    static void Grow()
    {
        // P adds 30 points each time and C spends the 60 to grow. Input stays locked until the 1.1
        // s wait ends.
        Tap(KeyCode.P);
        Tap(KeyCode.P);
        Tap(KeyCode.C);
        Engine.Run(1.1f);
    }

    [Fact]
    public void ArrowsRunAtSpeedFacingTheWayWithDustFromStandingAndChildrenFollow()
    {
        Stage();
        Hold(0.1f, KeyCode.RightArrow);
        Assert.Equal(1, Count("Sand_Dust"));
        Hold(0.9f, KeyCode.RightArrow);
        // From -40 to -35 in one second of holding: 5 units per second.
        Assert.Equal(-35, Player.transform.position.x, 0);
        Assert.Equal(1, Player.transform.localScale.x);

        Hold(0.5f, KeyCode.LeftArrow);
        Assert.Equal(-1, Player.transform.localScale.x);
        Assert.Equal(-1, GameObject.Find("Effect").transform.localScale.x);
        Assert.Equal(Player.transform.position.x, GameObject.Find("PlayerPosition").transform.position.x);
    }

    [Fact]
    public void SpaceOnGroundJumpsRisesAndLandsWithItsSound()
    {
        Stage();
        float ground = Player.transform.position.y;
        Tap(KeyCode.Space);
        Engine.Run(0.3f);
        Assert.True(Player.transform.position.y > ground + 1.5f);
        Assert.Contains(Audio.played, c => c.name == "jump");

        Engine.Run(1.5f);
        // Back to the starting height, to two decimals, within 1.8 s.
        Assert.Equal(ground, Player.transform.position.y, 2);
        Assert.Contains(Audio.played, c => c.name == "touchdown");
    }

    [Fact]
    public void BudJumpsOnceMoreInTheAirWithItsEffectButSeedDoesNot()
    {
        Stage();
        int effects = 0;
        // Two Space taps 0.3 s apart, then 120 frames tracking the highest y. effects keeps adding
        // across calls: 0 after the seed, 1 after the bud.
        float Peak()
        {
            float top = Player.transform.position.y;
            Audio.played.Clear();
            Tap(KeyCode.Space);
            Engine.Run(0.3f);
            Tap(KeyCode.Space);
            Engine.Run(0.05f);
            effects += Count("JumpEffect");
            for (int i = 0; i < 120; i++)
            {
                Engine.Frame();
                top = System.Math.Max(top, Player.transform.position.y);
            }
            return top;
        }
        float single = Peak();
        Assert.Single(Audio.played, c => c.name == "jump");
        Assert.Equal(0, effects);

        Grow();
        float twice = Peak();
        Assert.True(twice > single + 1, $"{twice} after {single}");
        Assert.Equal(2, Audio.played.Count(c => c.name == "jump"));
        Assert.Equal(1, effects);
    }
    [Fact]
    public void SideAndUpAttacksHitHalfASecondApartWithSoundPointsShakeAndEffect()
    {
        var enemy = Stage();
        var hitbox = GameObject.Find("Player").transform.GetChild(0).GetComponent<CinemachineImpulseSource>();
        Tap(KeyCode.Z);
        Engine.Run(0.1f);
        // One Z from 1.5 units away takes enemy HP from 30 to 20 and gives 7 points. It also fires
        // two impulses from the attack child, puts the effect ahead of the player and plays one
        // attack sound.
        Assert.Equal(20, enemy.GetHP());
        Assert.Equal(7, Core.GetGrowPoint());
        Assert.Equal(2, hitbox.impulseCount);
        Assert.True(Object.FindObjectsOfType<Attack_Effect>().Single().transform.position.x > Player.transform.position.x);
        Assert.Single(Audio.played, c => c.name == "attack");

        Engine.Run(0.2f);
        // This Z, about 0.3 s after the first, does nothing. The next one, about 0.7 s after, is
        // taken as an up attack using child 1 instead of child 0.
        Tap(KeyCode.Z);
        Engine.Run(0.1f);
        Assert.Equal(20, enemy.GetHP());
        Assert.Single(Audio.played, c => c.name == "attack");

        Engine.Run(0.3f);
        Tap(KeyCode.UpArrow, KeyCode.Z);
        Assert.True(Player.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(Player.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(2, Audio.played.Count(c => c.name == "attack"));
    }

    [Fact]
    public void FlowerFiresTheSpecialForFifteenPointsAndItHurtsUntilItsTimeEnds()
    {
        var enemy = Stage(-45);
        Grow();
        Grow();
        int before = Core.GetGrowPoint();
        Tap(KeyCode.X);
        // X takes the 15 points at once. After 0.5 s the special is more than 2 ahead and the
        // enemy is gone; the special itself is gone by 1.1 s.
        Assert.Equal(before - 15, Core.GetGrowPoint());
        Engine.Run(0.5f);
        var special = Object.FindObjectsOfType<PlayerSpecial>().Single();
        Assert.True(special.transform.position.x > Player.transform.position.x + 2);
        Assert.True(enemy == null);
        Engine.Run(0.6f);
        Assert.True(special == null);
    }

    [Fact]
    public void SpecialIsRefusedUnderTwentyPointsAndForABud()
    {
        Stage();
        Grow();
        Tap(KeyCode.P);
        // As a bud with 30 points, X leaves the points unchanged; as a flower with 19 points, it
        // makes no special.
        Tap(KeyCode.X);
        Assert.Equal(30, Core.GetGrowPoint());
        Tap(KeyCode.P);
        Tap(KeyCode.C);
        Engine.Run(1.1f);
        Core.SetGrowPoint(19);
        Tap(KeyCode.X);
        Engine.Run(0.1f);
        Assert.Empty(Object.FindObjectsOfType<PlayerSpecial>());
        Assert.True(Core.GetGrowPoint() <= 19);
    }

    [Fact]
    public void GrowingMakesABudThenAFlowerThatDrainsBackToSeed()
    {
        Stage();
        var panel = GameObject.Find("PointPanel").transform;
        var animator = Player.GetComponent<Animator>();
        Tap(KeyCode.P);
        Tap(KeyCode.P);
        Tap(KeyCode.C);
        // Right after C, input is locked with HP 5, points 0 and double jump on. After 1.1 s input
        // returns, and the panel and animator show the bud (child 2, State 1).
        Assert.False(Core.InputFlg);
        Assert.Equal((5, 0, true, false), (Core.GetHP(), Core.GetGrowPoint(), Core.DoubleJumpFlg, Core.SpecialFlg));
        Engine.Run(1.1f);
        Assert.True(Core.InputFlg);
        Assert.True(panel.GetChild(2).gameObject.activeSelf);
        Assert.False(panel.GetChild(1).gameObject.activeSelf);
        Assert.Equal(1, animator.GetInteger("State"));
        Assert.Equal(5, Hearts());

        Grow();
        Assert.Equal((7, 3, true), (Core.GetHP(), Core.StateImage, Core.SpecialFlg));
        Assert.True(panel.GetChild(3).gameObject.activeSelf);
        Assert.Equal(2, animator.GetInteger("State"));

        // Between 25 and 35 points six seconds later. By 12.5 s they are 0 and the player is a
        // seed again, with HP 3 and no double jump.
        Engine.Run(6);
        Assert.Equal(3, Core.StateImage);
        Assert.InRange(Core.GetGrowPoint(), 25, 35);
        Engine.Run(6.5f);
        Assert.Equal((3, 1, 0, false), (Core.GetHP(), Core.StateImage, Core.GetGrowPoint(), Core.DoubleJumpFlg));
        Assert.True(panel.GetChild(1).gameObject.activeSelf);
        Assert.Equal(0, animator.GetInteger("State"));
    }

    [Fact]
    public void GrowthIsRefusedBelowSixtyPointsAndAsAFlower()
    {
        Stage();
        Tap(KeyCode.P);
        Tap(KeyCode.C);
        // With only 30 points, C changes nothing and leaves input unlocked; as a flower, C refuses
        // again and keeps HP at 7.
        Assert.Equal((1, 30, true), (Core.StateImage, Core.GetGrowPoint(), Core.InputFlg));
        Grow();
        Grow();
        Tap(KeyCode.C);
        Assert.Equal((3, 7, true), (Core.StateImage, Core.GetHP(), Core.InputFlg));
    }

   [Fact]
    public void PointLightAddsItsValueWithASoundAndFillsTheGauge()
    {
        Stage(-40.8f);
        var light = GameObject.Find("PointLight");
        Hold(0.3f, KeyCode.LeftArrow);
        Assert.Equal(10, Core.GetGrowPoint());
        Assert.Single(light.GetComponent<AudioSource>().played);
        // The gauge fill is points over 60, here 10 / 60.
        Assert.Equal(10 / 60f, GameObject.Find("PointGauge").GetComponent<Image>().fillAmount);
        Engine.Run(0.2f);
        Assert.True(light == null);
    }

    [Fact]
    public void PointsStayWithinZeroToSixtyAndHpWithinZeroToSeven()
    {
        Stage();
        // Each call adds, clamps and returns the new value. Points: 0 + 90 gives 60, then 60 + 10
        // gives 60, 60 - 70 gives 0, and 0 + 5 gives 5. HP: 3 + 9 gives 7, 7 - 8 gives 0, and 0 +
        // 2 gives 2.
        Assert.Equal(60, Core.AddSetPoint(90));
        Assert.Equal(60, Core.AddSetPoint(10));
        Assert.Equal(0, Core.AddSetPoint(-70));
        Assert.Equal(5, Core.AddSetPoint(5));
        Assert.Equal(7, Core.AddSetHP(9));
        Assert.Equal(0, Core.AddSetHP(-8));
        Assert.Equal(2, Core.AddSetHP(2));
    }

    [Fact]
    public void EnemyContactHurtsOnceABlinkingInvincibleSecondWithHeartsShakeAndSound()
    {
        var enemy = Stage();
        var sprite = Player.GetComponent<SpriteRenderer>();
        Input.Press(KeyCode.RightArrow);
        // 18 frames walking right into the enemy, then a direct hit inside the invincible time,
        // which is ignored. So HP 2 comes from the contact alone.
        var alphas = Enumerable.Range(0, 18).Select(_ => { Engine.Frame(); return sprite.color.a; }).ToList();
        Input.ReleaseAll();
        Core.ToPlayerAttack(1);
        alphas.AddRange(Enumerable.Range(0, 72).Select(_ => { Engine.Frame(); return sprite.color.a; }));
        Assert.Equal(2, Core.GetHP());
        Assert.Equal(2, Hearts());
        Assert.Equal(1, Player.GetComponent<CinemachineImpulseSource>().impulseCount);
        Assert.Single(Audio.played, c => c.name == "damage");
        Assert.Equal(1f, alphas[0]);
        // Alpha starts at 1 and touches 0 over a span of 50 to 60 frames while blinking. It is 1
        // again after the last frame, when a new hit counts (2 to 1).
        Assert.InRange(alphas.LastIndexOf(0f) - alphas.IndexOf(0f), 50, 60);
        Assert.Equal(1, alphas[^1]);
        Core.ToPlayerAttack(1);
        Assert.Equal(1, Core.GetHP());
    }

    [Fact]
    public void AtZeroHpThePlayerTurnsBlackAndTheSceneReloadsOnceAtTheRetryPoint()
    {
        Stage(-30);
        var dying = Player;
        var sprite = dying.GetComponent<SpriteRenderer>();
        Core.AddSetHP(-2);
        Input.Press(KeyCode.RightArrow);
        var colors = new List<Color>();
        // Unity's null check turns true once the reload destroys the old player, which ends the
        // loop.
        while (dying != null)
        {
            Engine.Frame();
            if (dying != null && Core.GetHP() == 0)
            {
                Assert.False(Core.InputFlg);
                colors.Add(sprite.color);
            }
        }
        Input.ReleaseAll();
        Assert.InRange(colors.Count, 10, 40);
        // 10 to 40 frames at HP 0, each with input off and the sprite opaque black.
        Assert.All(colors, color => Assert.Equal(new Color(0, 0, 0, 1), color));
        var reborn = Player;
        Engine.Run(1);
        Assert.Same(reborn, Player);
        // Not replaced again within a second, and standing at the stage's retry point x -45 with
        // HP 3 and input back.
        Assert.Equal((-45f, 3), (Player.transform.position.x, Core.GetHP()));
        Assert.True(Core.InputFlg);
    }

    [Fact]
    public void RetryPointIsTakenWithOrWithoutTheSelectFlagAndTheFlagIsCleared()
    {
        foreach (var flag in new[] { false, true })
        {
            // Reset for each pass, because the constructor resets only once per test.
            Engine.Reset();
            Player_RetryPoint.selectSceneFlg = flag;
            SceneManager.Register("Retry", () =>
            {
                Game.Player(Vector3.zero);
                Game.Obj("RetryPoint", new Vector3(7, 2, 0));
            });
            Load("Retry");
            Engine.Frame();
            Assert.Equal((7, 2), (Player.transform.position.x, System.MathF.Round(Player.transform.position.y)));
            Assert.False(Player_RetryPoint.selectSceneFlg);
        }
    }

    [Fact]
    public void TestKeysChangePointsInputAndHpAndLoadScenes()
    {
        Stage();
        Tap(KeyCode.P);
        Assert.Equal(30, Core.GetGrowPoint());
        Tap(KeyCode.O);
        Assert.Equal(0, Core.GetGrowPoint());
        Tap(KeyCode.I);
        Assert.False(Core.InputFlg);
        Tap(KeyCode.U);
        Assert.True(Core.InputFlg);
        Tap(KeyCode.Y);
        Assert.Equal((4, 4), (Core.GetHP(), Hearts()));
        Tap(KeyCode.T);
        Assert.Equal((3, 3), (Core.GetHP(), Hearts()));
        Tap(KeyCode.Alpha5);
        Assert.Equal("Select", SceneManager.GetActiveScene().name);
        Tap(KeyCode.Alpha2);
        Assert.Equal("Perfect_2", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// The HP object's first seven children are hearts, one active per HP point.
    /// </summary>
    static int Hearts()
    {
        var hp = GameObject.Find("HP").transform;
        return Enumerable.Range(0, 7).Count(i => hp.GetChild(i).gameObject.activeSelf);
    }
}
