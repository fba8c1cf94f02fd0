/*
 * Runs the console example end to end: each test feeds a script of commands through redirected
 * standard input, calls Program.Main, and parses the printed status lines. Because Main and the
 * engine keep state in static fields, the tests share one class so they never run in parallel.
 * Each assertion checks scene, health, score, motion, animation flags or the enemy's position
 * after a known sequence of clicks, held keys, contacts and frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time.
public class GameTests
{
    // Feeds the example its lines, split at ';', and returns each `show` line as its name-value pairs.
    static List<Dictionary<string, string>> Play(string lines)
    {
        var output = new StringWriter();
        // Main reads until end of input, so the whole script is consumed in one call unless a quit
        // stops the loop early.
        Console.SetIn(new StringReader(lines.Replace(';', '\n')));
        Console.SetOut(output);
        Program.Main();
        // Splits each status line into alternating names and values, so "scene 1 player 0.00,0.00
        // ..." gives scene → 1 and player → 0.00,0.00.
        return output.ToString().Split('\n').Where(l => l.StartsWith("scene ")).Select(l => l.Split(' '))
            .Select(w => Enumerable.Range(0, w.Length / 2).ToDictionary(i => w[2 * i], i => w[2 * i + 1])).ToList();
    }

    /// <summary>
    /// Turns "4.00,-2.50" into { 4, -2.5 }, with x at index 0 and y at index 1.
    /// </summary>
    static float[] At(string pair) => Array.ConvertAll(pair.Split(','), v => float.Parse(v, CultureInfo.InvariantCulture));

    [Fact]
    public void PlayGameLoadsLevelOneWithFullHealth()
    {
        var shown = Play("click PlayGame;frames 1;show").Single();
        Assert.Equal("1 3", shown["scene"] + " " + shown["health"]);
    }

    [Fact]
    public void MenuShowsHowToPlayReturnsAndQuits()
    {
        // Only two results are expected, since the quit click ends Main before the last show is
        // read.
        Assert.Equal(new[] { "4", "0" }, Play("click HowPlay;show;click BackMenu;show;click QuitGame;show").Select(s => s["scene"]));
    }

    [Fact]
    public void PlayerWalksSprintsAndTurns()
    {
        var shown = Play("click PlayGame;hold Horizontal=1;frames 10;show;hold Horizontal=1 LeftShift;frames 2;show;"
            + "hold Horizontal=-1;frames 2;show;hold Horizontal=1;frames 2;show");
        // Walking gives x velocity 4 and sprinting with LeftShift gives 8; facing follows the sign
        // of the axis.
        Assert.Equal(new[] { "4.00,0.00 right isJalan", "8.00,0.00 right isJalan,isLari", "-4.00,0.00 left isJalan", "4.00,0.00 right isJalan" },
            shown.Select(s => s["velocity"] + " " + s["facing"] + " " + s["anim"]));
    }

    [Fact]
    public void PlayerJumpsFromTheGroundOnlyAndLands()
    {
        var shown = Play("click PlayGame;press Jump;frames 5;show;frames 40;show;press Jump;frames 1;show;frames 60;show");
        Assert.Equal(new[] { "isLompat", "isJatuh", "isJatuh", "-" }, shown.Select(s => s["anim"]));
        var up = shown.Select(s => At(s["velocity"])[1]).ToList();
        Assert.True(up[0] > 0 && up[1] < 0 && up[2] < up[1]);
        Assert.Equal("0.00,0.00", shown[3]["player"]);
    }

    [Fact]
    public void SawAndEnemyHurtAndKnockBackWhileADiamondDoesNot()
    {
        var shown = Play("click PlayGame;hold Horizontal=1;frames 10;touch Saw;frames 20;show;frames 20;show;"
            + "hold Horizontal=-1;frames 5;touch Enemy1;frames 1;show;touch Diamon;frames 1;show");
        Assert.Equal(new[] { "2", "2", "1", "1" }, shown.Select(s => s["health"]));
        // Knock-back opposes the direction of travel: after walking right the saw pushes x
        // negative, and after walking left the enemy pushes it positive.
        Assert.True(At(shown[0]["velocity"])[0] < 0 && At(shown[2]["velocity"])[0] > 0);
        Assert.Contains("isDiam", shown[1]["anim"]);
        // After the knock-back has ended, the held axis restores the plain walking speed.
        Assert.Equal("4.00,0.00", shown[1]["velocity"]);
    }

    [Fact]
    public void ThirdHitReloadsTheLevel()
    {
        // Two saw hits leave health 1, and the enemy's third hit reloads scene 1 with health back
        // at 3.
        var shown = Play("click PlayGame;touch Saw;touch Saw;frames 1;show;touch Enemy1;frames 1;show");
        Assert.Equal(new[] { "1 1", "1 3" }, shown.Select(s => s["scene"] + " " + s["health"]));
    }

    [Fact]
    public void DiamondScoresTenAndLeaves()
    {
        // After the first touch the diamond is destroyed and removed from the list, so the second
        // touch finds no object, fails, and the score stays at 10.
        Assert.Equal(new[] { "10", "10" }, Play("click PlayGame;frames 1;touch Diamon;frames 1;show;touch Diamon;frames 1;show").Select(s => s["score"]));
    }

    [Fact]
    public void NextLevelNeedsADiamondAndStartsTheScoreAgain()
    {
        // Touching NextLevel without a diamond leaves scene 1; in level 2 the score reads 0 again.
        var shown = Play("click PlayGame;frames 1;touch NextLevel;show;touch Diamon;touch NextLevel;frames 1;show");
        Assert.Equal(new[] { "1 0", "2 0" }, shown.Select(s => s["scene"] + " " + s["score"]));
    }

    [Fact]
    public void EndInLevelThreeLoadsTheEnding()
    {
        var shown = Play("click PlayGame;frames 1;touch Diamon;touch NextLevel;frames 1;touch Diamon;touch NextLevel;frames 1;touch END;show");
        Assert.Equal("5", shown.Single()["scene"]);
    }

    [Fact]
    public void PauseFreezesAndRestartAndMainMenuResumeTime()
    {
        var shown = Play("click PlayGame;hold Horizontal=1;frames 10;click PauseControl;show;frames 30;show;click PauseControl;frames 10;show;"
            + "click PauseControl;click Restart;frames 10;show;click PauseControl;click MainMenu;show");
        Assert.Equal("true", shown[0]["paused"]);
        // While paused, 30 frames change nothing at all, so both status lines match pair for pair.
        Assert.Equal(shown[0], shown[1]);
        Assert.Equal("false", shown[2]["paused"]);
        var x = shown.Take(4).Select(s => At(s["player"])[0]).ToList();
        // Restart reloads the level with the player back at x = 0, so after 10 frames it is ahead
        // of the origin but short of where it stood before.
        Assert.True(x[2] > x[1] && x[3] > 0 && x[3] < x[2]);
        Assert.Equal("0", shown[4]["scene"]);
        // Time.timeScale is static, so a pause left in force would slow every later test.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EnemyClosesInAndTurnsAfterThePlayer()
    {
        var enemy = Play("click PlayGame;frames 30;show;frames 30;show;hold Horizontal=1 LeftShift;frames 240;show;frames 60;show")
            .Select(s => At(s["enemy"])).ToList();
        // From (10, 5) the enemy moves toward the player near the origin, so both coordinates
        // fall.
        Assert.True(enemy[0][0] < 10 && enemy[1][0] < enemy[0][0] && enemy[1][1] < enemy[0][1]);
        // Once the sprinting player has passed it, the enemy's x starts to grow as it follows.
        Assert.True(enemy[3][0] > enemy[2][0]);
    }
}
