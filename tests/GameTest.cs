using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine with the example's scenes registered.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Reset();
        Game.Register();
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>Holds the keys for that many seconds, then lets them go.</summary>
    protected static void Hold(float seconds, params KeyCode[] keys)
    {
        foreach (var key in keys)
        {
            Input.Press(key);
        }
        Engine.Run(seconds);
        Input.ReleaseAll();
    }

    protected static void Tap(params KeyCode[] keys) => Hold(1 / 60f, keys);

    /// <summary>The player standing at x on wide ground, with its retry point there, started.</summary>
    protected static GameObject Arena(float x = 0)
    {
        Game.Obj("RetryPoint", new Vector3(x, 0.3f, 0));
        Game.Ground(new Vector3(0, -1, 0), 80);
        var player = Game.Player(new Vector3(x, 0.3f, 0));
        Engine.Frame();
        return player;
    }
}
