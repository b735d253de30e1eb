/*
 * Plays the game through Game.Load and Game.Do, checking the returned status lines, the hero's
 * transform, stub audio play counts and the live platform objects. Both facts reload the scene but
 * share static Game, PlayerLoop, Time and Application state. Platforms matches the tag exactly, so
 * its default finds the platforms copied from the prefabs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;
using static UnityEngine.PlayerLoop;

public class GameTests
{
    static Transform Body => Hero.transform;

    static GameObject[] Platforms(string tag = "") => [.. objects.Where(g => g.tag == tag && g.GetComponent<PlatformController>() != null)];

    static int Plays(Component owner) => owner.GetComponent<AudioSource>().plays;

    [Fact]
    public void HeroSteersWrapsScoresEndsRestartsSpeedsUpAndExits()
    {
        Load();
        Assert.Contains("hero (1.18", Do("start 10") + Do("right 10"));
        Frame(1 / 30f);
        Assert.Contains("hero (1.42", Do("right 0"));
        Assert.Equal(-0.2f, Body.localScale.x);
        Body.position.x = 2.3f;
        // Pushed past x 2.3, one frame of left input must bring the hero out near -2.3 on the
        // other side.
        Assert.Contains("hero (-2.32", Do("left"));
        Assert.Equal(0.2f, Body.localScale.x);
        Assert.StartsWith("score 4, high score 4", Do("wait 40"));
        Body.position.y = 201;
        Do("wait");
        // Raising the hero to y 201 must lift time scale to 1.5 and SpeedMove to 600 within one
        // frame.
        Assert.Equal((1.5f, 600f), (Time.timeScale, Hero.SpeedMove));
        Body.position.y = 0;
        Assert.Equal(Do("wait"), Do("right 30"));
        Assert.Equal(1, Plays(Hero));
        Assert.Matches("^score 0.*start]$", Do("restart"));
        Assert.EndsWith("[exit]", Do("esc"));
        Do("exit");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void StartBouncesTheHeroAndPlatformsAreLaidBounceFallAndGo()
    {
        Assert.Equal(Load(), Do("wait 30"));
        Assert.EndsWith(")", Do("start 30"));
        Hero.IsGameActive = false;
        var main = Platforms("MainPlatform")[0];
        Assert.Equal(1, Plays(main));
        Assert.Equal(Body.position.y, objects.Single(g => g.GetComponent<BackGroundFollower>() != null).transform.position.y, 0.2f);
        var heights = Platforms().Select(g => g.transform.position.y).Prepend(0).ToArray();
        // Heights start from the main platform at 0, and each spawned platform must sit 1.22 to
        // 1.60 above the one before it.
        Assert.All(heights.Zip(heights.Skip(1)), h => Assert.InRange(h.Second - h.First, 1.2199f, 1.6001f));
        Assert.Equal(502, heights.Length);
        Assert.Equal(0.5f, Platforms().Min(g => g.transform.localScale.x), 0.02f);
        GameObject low = Platforms()[0], high = Platforms()[^1];
        foreach (var (platform, above) in new[] { (high, -0.3f), (high, 0.3f), (low, 0.3f) })
        {
            Body.position = platform.transform.position;
            Body.position.y += above;
            // Velocity -10 times the offset sends the hero at 3 units/s toward the platform: up
            // from 0.3 below, down from 0.3 above.
            Hero.GetComponent<Rigidbody2D>().velocity.y = -10 * above;
            Do("wait 5");
        }
        Assert.Equal(1, Plays(high));
        Do("wait 180");
        Assert.Equal([main, high], objects.Intersect([low, high, main]));
        Do("wait 130");
        Assert.Equal([main], objects.Intersect([high, main]));
        Do("wait 1800");
        Assert.InRange(Platforms().Length, 502, 1002);
    }
}
