using Player;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void SpaceOnGroundJumpsRisesAndLandsWithItsSound()
    {
        Load("Perfect_1");
        Engine.Run(0.5f);
        var player = GameObject.Find("Player");
        var audio = player.GetComponent<AudioSource>();
        float ground = player.transform.position.y;
        audio.played.Clear();

        Tap(KeyCode.Space);
        Engine.Run(0.3f);
        Assert.True(player.transform.position.y > ground + 1.5f);
        Assert.Contains(audio.played, c => c.name == "jump");

        Engine.Run(1.5f);
        Assert.Equal(ground, player.transform.position.y, 2);
        Assert.Contains(audio.played, c => c.name == "touchdown");
    }
}
