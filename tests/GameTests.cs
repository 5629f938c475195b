/*
 * Drives the game through Program.Step, one 0.1 s frame per call, and checks scene switching,
 * stick and dash forces, the sonar light, fruit pickup, hits between players, the light pulse and
 * the score order. Each test builds its scene with Program.Load, which clears the engine's objects
 * and timers, while the constructor resets the other static state the tests depend on: the clock,
 * the previous frame's buttons and the quit flag. Input lines use Step's word format.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        Time.time = 0;
        Input.previous.Clear();
        Application.ended = false;
    }

    static T Get<T>(string tag)
    {
        // First throws when no live object has the tag.
        return Engine.objects.First(o => o.tag == tag).GetComponent<T>();
    }

    static void Steps(int count, string line = "")
    {
        for (int i = 0; i < count; i++)
        {
            Program.Step(line);
        }
    }

    /// <summary>
    /// Takes pairs of an input line and the scene name expected after that frame; an odd count runs
    /// past the end of the array.
    /// </summary>
    static void AssertScenes(params string[] linesThenScenes)
    {
        for (int i = 0; i < linesThenScenes.Length; i += 2)
        {
            Program.Step(linesThenScenes[i]);
            Assert.Equal(linesThenScenes[i + 1], SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void MenuButtonsLoadScenesAndQuit()
    {
        Program.Load("Menu");
        // Expected path: click in Menu goes to Game, a click in Game stays there, B returns to
        // Menu, X opens Credits, B goes back, A starts Game and B leaves it.
        AssertScenes("click", "Game", "click", "Game", "B", "Menu", "X", "Credits", "B", "Menu", "A", "Game", "B", "Menu", "", "Menu");
        // B pressed in Menu ends the program.
        Program.Step("B");
        Assert.True(Application.ended);
    }

    [Fact]
    public void SticksMoveOnlyTheirOwnPlayer()
    {
        Program.Load("Game");
        Program.Step("PL01_LS_X=1 PL02_LS_Y=-0.5");
        Vector2 first = Get<Rigidbody2D>("Pl01").velocity;
        Vector2 second = Get<Rigidbody2D>("Pl02").velocity;
        // Velocity is force times 0.1 s, so the expected 24 means a force of 240 for a full stick,
        // and the stick's Y value of -0.5 yields a positive y of 12.
        Assert.Equal((24f, 0f, 0f, 12f), (first.x, first.y, second.x, second.y));
    }

    [Fact]
    public void DashPushesTurnsGreenThenWhiteAndCoolsDown()
    {
        Program.Load("Game");
        // Eleven empty frames, 1.1 s of game time, come before the first dash.
        Steps(11);
        Program.Step("PL01_A PL01_LS_X=1");
        TrailRenderer trail = Get<TrailRenderer>("Pl01");
        Assert.Equal((0f, 1f, 0f), (trail.startColor.r, trail.startColor.g, trail.startColor.b));
        // 224 is the stick's 24 from the previous test plus 200 from the dash.
        Assert.Equal(224, Get<Rigidbody2D>("Pl01").velocity.x, 3);
        Steps(11);
        Program.Step("PL01_A");
        Assert.Equal((1f, 1f, 1f), (trail.startColor.r, trail.startColor.g, trail.startColor.b));
        Assert.Equal(1, Get<movement>("Pl01").dash_sound.plays);
    }

    [Fact]
    public void SonarLightsRedForFiveSecondsAndCannotRestart()
    {
        Program.Load("Game");
        Program.Step("PL01_B");
        Light red = Get<LightBat>("Pl01").red;
        Program.Step("");
        Program.Step("PL01_B");
        // The first press came at 0.1 s; at 4.9 s the light is still on and the second press
        // played no sound.
        Steps(46);
        Assert.True(red.enabled);
        Assert.Equal(1, Get<movement>("Pl01").sonar_sound.plays);
        // At 5.2 s the light is off.
        Steps(3);
        Assert.False(red.enabled);
    }

    [Fact]
    public void FruitAddsItsValueAndLeaves()
    {
        Program.Load("Game");
        Program.Step("Pl01@fruit");
        // The first contact took the fruit worth 1, which left at the end of that frame, so this
        // one takes the fruit worth 5: 1 + 5 = 6.
        Program.Step("Pl01@fruit");
        Program.Step("");
        movement player = Get<movement>("Pl01");
        Assert.Equal((6, "6", 2), (player.score, player.textScore.text, player.fruit_sound.plays));
        Assert.DoesNotContain(Engine.objects, o => o.tag == "fruit");
    }

    [Fact]
    public void DashingPlayerHitsOnlyHittableRivals()
    {
        Program.Load("Game");
        Steps(11);
        movement[] players = Enumerable.Range(1, 4).Select(i => Get<movement>("Pl0" + i)).ToArray();
        players[1].score = 1;
        players[3].score = 1;
        // Pl02 and Pl04 start with one point each; the expectations show Pl01 taking Pl02's point
        // and Pl02 becoming unhittable.
        Program.Step("PL01_A PL04_A Pl01@Pl02");
        Assert.Equal((1, 0, false), (players[0].score, players[1].score, players[1].can_get_hit));
        // Pl03 has no point, so Pl01 gains nothing, yet Pl03 still becomes unhittable.
        Program.Step("Pl01@Pl03");
        Assert.Equal((1, 0, false), (players[0].score, players[2].score, players[2].can_get_hit));
        players[1].score = 1;
        // Neither the just-hit Pl02 nor the dashing Pl04 loses its point.
        Program.Step("Pl01@Pl02 Pl01@Pl04");
        Assert.Equal((1, 1, 1), (players[0].score, players[1].score, players[3].score));
    }

    [Fact]
    public void LightPulseWrapsWhenAnAngleLandsOnItsMaximum()
    {
        Program.Load("Game");
        // This frame lets Start run, since Engine.Frame calls it on a behaviour's first frame,
        // before the angles are set by hand.
        Program.Step("");
        LightBat bat = Get<LightBat>("Pl01");
        bat.white.spotAngle = 77;
        bat.red.spotAngle = 56;
        Program.Step("");
        // White grows 30 × 0.1 = 3 to reach its maximum of 80 and goes back to 20; red grows 40 ×
        // 0.1 = 4 to reach 60 and goes back to 0.
        Assert.Equal((20f, 0f), (bat.white.spotAngle, bat.red.spotAngle));
    }

    [Fact]
    public void ScoreScreenShowsScoresHighestFirst()
    {
        ScoreScreen.score1 = 3;
        ScoreScreen.score2 = 9;
        ScoreScreen.score3 = 5;
        ScoreScreen.score4 = 1;
        Program.Load("Score");
        // The report's end lists the four texts, expected highest first.
        Assert.EndsWith("Score 9 5 3 1", Program.Step(""));
    }
}
