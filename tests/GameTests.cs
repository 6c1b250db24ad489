/*
 * Drives the game through Host commands and checks the one-line status it prints: texts, scores
 * and visible buttons after each sequence. Each test gets a new Host, but
 * Application.quitRequested is static and stays set once QuitIsAsked has run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    const string Start = " |  |  | hpModeButton timeModeButton hpLeapButton timeLeapButton";
    const string Over = " | restartButton restartLeapButton";
    readonly Host host = new Host();

    /// <summary>
    /// Runs the commands in order and keeps only the last command's output.
    /// </summary>
    string Do(params string[] commands) => commands.Aggregate("", (_, command) => host.Do(command));

    [Fact]
    public void StartShowsOnlyTheModeButtons() => Assert.Equal(Start, Do("wait 0.1"));

    [Fact]
    public void HpModeStartsAtFive() => Assert.Equal("HP:  5 | Score:  0 |  | ", Do("hp", "time"));

    [Fact]
    public void TimeModeCountsDownToGameOver() =>
        Assert.Equal("Time:  0 | Score:  0 | Game Over Score: 0" + Over, Do("time", "wait 30"));

    [Fact]
    public void TargetScoresASecondLater()
    {
        // hit 3 runs one frame and wait 0.9 runs nine more, so after ten frames nothing is scored;
        // the eleventh adds target 3's hp 2 and score 3.
        Assert.StartsWith("HP:  5 | Score:  0", Do("hp", "hit 3", "wait 0.9"));
        Assert.StartsWith("HP:  7 | Score:  3", Do("wait 0.1"));
        Assert.StartsWith("HP:  10 | Score:  9", Do("hit 3", "wait 1", "hit 3", "wait 1"));
    }

    [Theory]
    [InlineData("hit 1", "Time:  29.299995")]
    [InlineData("hit 2", "Time:  31.799995")]
    [InlineData("hit 3", "Time:  33.799995")]
    public void TargetAddsTime(string hit, string time) => Assert.StartsWith(time + " |", Do("time", hit, "wait 1"));

    [Theory]
    [InlineData("hp", "HP:  3")]
    [InlineData("time", "Time:  29.699999")]
    public void LostBallCostsHp(string mode, string left) => Assert.StartsWith(left, Do(mode, "drop", "out"));

    [Fact]
    public void GameOverWaitsForAFallingTarget()
    {
        // HP is already 0 here, yet no game over text appears until the hit target scores a second
        // later.
        Assert.StartsWith("HP:  0 | Score:  0 |  |", Do("hp", "drop", "drop", "drop", "drop", "hit 1", "drop"));
        Assert.Equal("HP:  0 | Score:  1 | Game Over Score: 1" + Over, Do("wait 1"));
    }

    [Fact]
    public void RestartBringsBackTheStart() => Assert.Equal(Start, Do("time", "wait 30", "restart"));

    [Fact]
    public void QuitIsAsked()
    {
        Do("quit");
        Assert.True(Application.quitRequested);
    }
}
