/*
 * Checks scene flow and scenery. Each test loads a scene or places scenery objects, drives keys or
 * moves the player, then reads the active scene name, visible texts, music and positions. Texts
 * keeps only the non-empty strings of every Text component. Static flags such as
 * ClearDirector.clearNum, Player_RetryPoint.selectSceneFlg and BGM.clearBGMStart are set first by
 * the tests that read them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests : GameTest
{
    static string Scene => SceneManager.GetActiveScene().name;
    static GameObject Player => GameObject.Find("Player");
    static string[] Texts => Object.FindObjectsOfType<Text>().Select(t => t.text).Where(t => t != "").ToArray();

    [Fact]
    public void TitleResetsTheSwitchCountAndAnyKeyClicksAndFadesToSelect()
    {
        // Nonzero beforehand, so a 0 afterwards shows the title screen zeroes it.
        ClearDirector.clearNum = 3;
        Load("Title");
        Engine.Frame();
        Assert.Equal(0, ClearDirector.clearNum);
        Tap(KeyCode.Space);
        Assert.Single(GameObject.Find("TitleDirector").GetComponent<AudioSource>().played);
        // Still Title 0.4 s after the key, Select by 0.6 s.
        Engine.Run(0.4f);
        Assert.Equal("Title", Scene);
        Engine.Run(0.2f);
        Assert.Equal("Select", Scene);
    }

    [Fact]
    public void StageIsLeftByTheGoalAndTheSceneKeysAndTheSelectFlagIsSet()
    {
        Player_RetryPoint.selectSceneFlg = false;
        Load("Select");
        Hold(1.2f, KeyCode.RightArrow);
        Assert.True(Player_RetryPoint.selectSceneFlg);

        Load("Perfect_1");
        Engine.Run(0.1f);
        // V returns to Select within 1.1 s with the player at x 0. R on TestLoadSceneChange then
        // loads GameTestScene, and FadeSample switches to Scene1 between 1.9 and 2.1 s.
        Tap(KeyCode.V);
        Engine.Run(1.1f);
        Assert.Equal("Select", Scene);
        Assert.Equal(0, Player.transform.position.x);
        Game.Obj("Tester", Vector3.zero, typeof(TestLoadSceneChange));
        Engine.Frame();
        Tap(KeyCode.R);
        Engine.Run(1.1f);
        Assert.Equal("GameTestScene", Scene);
        Game.Obj("Fader", Vector3.zero, typeof(FadeSample)).GetComponent<FadeSample>().FadeScene();
        Engine.Run(1.9f);
        Assert.Equal("GameTestScene", Scene);
        Engine.Run(0.2f);
        Assert.Equal("Scene1", Scene);

        Engine.Run(2);
        Load("Perfect_1");
        Engine.Run(0.1f);
        // At -28 the player reaches the goal, which loads Clear within 0.6 s.
        Player.transform.position = new Vector3(-28, 0.3f, 0);
        Engine.Run(0.6f);
        Assert.Equal("Clear", Scene);
    }

    [Fact]
    public void ClearScreenSlidesInItsPromptAtTwelveSecondsAndAnyKeyButF12ReturnsFromFourteen()
    {
        Load("Clear");
        var banner = GameObject.Find("MissionComplete").transform;
        // Timeline: no text at 11.9 s and the prompt by about 12.1 s. The banner is at x 0 by 13.1
        // s, and F12 at about 13.1 and 14.1 s is ignored. Return at about 15.1 s loads Title.
        Engine.Run(11.9f);
        Assert.Empty(Texts);
        Tap(KeyCode.Space);
        Engine.Run(0.2f);
        Assert.Equal(new[] { "Press Any Key" }, Texts);
        Engine.Run(1);
        Assert.Equal(0, banner.position.x, 2);
        Tap(KeyCode.F12);
        Engine.Run(1);
        Assert.Equal("Clear", Scene);
        Tap(KeyCode.F12);
        Engine.Run(1);
        Assert.Equal("Clear", Scene);
        Assert.Equal(2, Object.FindObjectsOfType<Cloud>().Length);
        Tap(KeyCode.Return);
        Engine.Run(0.6f);
        Assert.Equal("Title", Scene);
    }

    [Fact]
    public void EndRoleScrollsUp()
    {
        var role = Game.Obj("EndRole", Vector3.zero, typeof(EndRole));
        Engine.Run(1);
        // From y 0 to about 50 in one second.
        Assert.Equal(50, role.transform.position.y, 0);
    }

    [Fact]
    public void StageTextFollowsThePlayersBandAndClearsBetweenBands()
    {
        Load("Perfect_1");
        Engine.Run(0.1f);
        Assert.Contains("←→キー 移動", Texts);
        // At x -20, 10 and 170 exactly one message shows; at -14.5 and 120, between bands, none
        // does.
        foreach (var (x, text) in new[] { (-20f, "ゴミをふやしているキカイがあるとかないとか..."), (-14.5f, null), (10f, "↑キー ＋ Zキー  上攻撃"), (120f, null), (170f, "↑キー 扉に入る") })
        {
            Player.transform.position = new Vector3(x, 5, 0);
            Engine.Frame();
            Assert.Equal(text == null ? new string[0] : new[] { text }, Texts);
        }
    }

    [Fact]
    public void SelectHintShowsOnlyWhileNoSubSwitchIsOn()
    {
        foreach (var count in new[] { 1, 0 })
        {
            ClearDirector.clearNum = count;
            Load("Select");
            Hold(0.6f, KeyCode.RightArrow);
            Assert.Equal(count == 0 ? new[] { "↑キーで入る" } : new string[0], Texts);
        }
    }

    [Fact]
    public void TheGoalFadesTheStageMusicAndTheClearScenePlaysTheClearMusicOnce()
    {
        BGM.clearBGMStart = false;
        Load("Perfect_1");
        Engine.Run(0.6f);
        var stage = GameObject.Find("BGM").GetComponent<AudioSource>();
        Player.transform.position = new Vector3(-29.5f, 0.3f, 0);
        Hold(0.4f, KeyCode.RightArrow);
        // Walking to the goal from -29.5 lowers the stage music to between 0.6 and 0.9 in 0.4 s.
        // The Clear scene's BGM then plays clear once and leaves the flag false.
        Assert.InRange(stage.volume, 0.6f, 0.9f);
        Engine.Run(2);
        Assert.Equal("Clear", Scene);
        var clear = GameObject.Find("BGM").GetComponent<AudioSource>();
        Assert.Equal(new[] { "clear" }, clear.played.Select(clip => clip.name));
        Assert.False(BGM.clearBGMStart);
    }

    [Fact]
    public void MusicComesBackToFullVolumeWithoutTheFlag()
    {
        BGM.clearBGMStart = false;
        var audio = Game.Obj("BGM", Vector3.zero, typeof(AudioSource), typeof(BGM)).GetComponent<AudioSource>();
        audio.volume = 0.5f;
        Engine.Run(0.1f);
        // With the flag off, volume goes from 0.5 back to 1 within 0.1 s.
        Assert.Equal(1, audio.volume);
    }

    [Fact]
    public void SceneryCloudsWrapFloorsLeapfrogPetalsDriftAndThingsGo()
    {
        var cloud = Game.Obj("Cloud", new Vector3(-14.9f, 3, 0), typeof(Cloud));
        cloud.GetComponent<Cloud>().Set("speed", 6f);
        var floorA = Game.Obj("FloorA", new Vector3(-24.9f, -2.5f, 0), typeof(GroundMove));
        var floorB = Game.Obj("FloorB", new Vector3(4, -2.5f, 0), typeof(GroundMove));
        floorA.GetComponent<GroundMove>().Set("moveSpeed", 6f).anotherGround = floorB;
        floorB.GetComponent<GroundMove>().Set("moveSpeed", 6f).anotherGround = floorA;
        var petal = Game.Prefab("Blossom", typeof(BlossomMove));
        Game.Obj("Blossoms", Vector3.zero, typeof(BlossomGenerate)).GetComponent<BlossomGenerate>().Set("blossom", petal).Set("instInterVal", 1f);
        var factory = Game.Obj("Factory", Vector3.zero, typeof(LostingFactory));
        var effect = Game.Obj("Effect", Vector3.zero, typeof(Destroy_Obj));
        Engine.Run(0.1f);
        // At speed 6 the cloud at -14.9 is past 30 within 0.1 s, and the two floors end up about
        // 29 apart.
        Assert.True(cloud.transform.position.x > 30);
        Assert.InRange(floorA.transform.position.x - floorB.transform.position.x, 28.8f, 29.2f);
        Engine.Run(0.2f);
        Assert.True(effect == null);

        Engine.Run(1);
        var blossom = Object.FindObjectsOfType<BlossomMove>().Single().transform;
        Assert.InRange(blossom.position.x, -3, 20);
        var start = blossom.position;
        Engine.Run(1);
        // In one second the petal moves 5 left and 4.5 down. The factory is at -9.2 at 2.3 s and
        // gone by 4.3 s; the petal is gone by 7.3 s.
        Assert.Equal(start.x - 5, blossom.position.x, 0);
        Assert.Equal(start.y - 4.5f, blossom.position.y, 0);
        Assert.Equal(-9.2f, factory.transform.position.x, 1);
        Engine.Run(2);
        Assert.True(factory == null);
        Engine.Run(3);
        Assert.True(blossom == null);
    }

    [Fact]
    public void FadeLoadsOnceHoweverOftenItIsAskedDuringAFade()
    {
        Load("Perfect_1");
        Engine.Run(0.1f);
        Game.Obj("Fader", Vector3.zero, typeof(FadeSample)).GetComponent<FadeSample>().FadeScene();
        Engine.Run(1);
        // Half faded one second in. Reaching the goal and holding V during the fade change
        // nothing: Scene1 loads, stays loaded, and the fade ends at alpha 0.
        Assert.InRange(FadeManager.Instance.fadeAlpha, 0.4f, 0.6f);
        Player.transform.position = new Vector3(-28, 0.3f, 0);
        Hold(0.5f, KeyCode.V);
        Engine.Run(1.2f);
        Assert.Equal("Scene1", Scene);
        Engine.Run(2);
        Assert.Equal("Scene1", Scene);
        Assert.Equal(0, FadeManager.Instance.fadeAlpha);
    }
}
