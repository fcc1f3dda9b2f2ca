/*
 * Tests PlayerPositionSwitch: clicks move the player between y 2 and -2, a hit costs a life, and
 * outlasting the timer wins while three hits lose. ObstacleSpawner.Next is checked for its runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerPositionSwitchTests
{
    [Fact]
    public void DodgingTakingAHitAndOutlastingTheTimerWins()
    {
        Play play = new Play("PlayerPositionSwitch", 1);
        Assert.Contains("Player (-8, 2)", play.Do("wait 1.1", "tree Player"));
        // A click moves the player from y 2 to -2 within 0.4 s.
        Assert.Contains("Player (-8, -2)", play.Do("click Player", "wait 0.4", "tree Player"));
        Assert.Contains("Obstacle(Clone) (-7.6, -2)", play.Do("wait 3.5", "tree Obstacle(Clone)"));
        string hit = play.Do("touch Player Obstacle(Clone)", "tree Lives");
        Assert.Contains("Sound: Bad", hit);
        Assert.DoesNotContain("Life3", hit);
        // Sixty seconds outlasts the timer with two lives left.
        Assert.EndsWith("Game over: SUCCESS\n", play.Do("wait 60").Replace("\r", ""));
        Assert.Contains("Life2", play.Do("tree Lives"));
    }

    [Fact]
    public void ThreeHitsBeforeTheTimerEndsLose()
    {
        Play play = new Play("PlayerPositionSwitch", 1);
        string printed = play.Do("wait 4");
        for (int hit = 0; hit < 3; hit++)
            printed = play.Do("touch Player Obstacle(Clone)", "wait 5");
        Assert.EndsWith("END GAME BAD!\nGame over: FAIL\n", printed.Replace("\r", ""));
    }

    [Fact]
    public void NextSwitchesSidesAfterThreeInARow()
    {
        Host.Reset(3);
        ObstacleSpawner spawner = new GameObject("Spawner").AddComponent<ObstacleSpawner>();
        // Of 200 draws with seed 3, each side shows a run of three, and neither shows a run of
        // four.
        string sides = string.Concat(Enumerable.Range(0, 200).Select(_ => spawner.Next()));
        Assert.Contains("000", sides);
        Assert.Contains("111", sides);
        Assert.DoesNotContain("0000", sides);
        Assert.DoesNotContain("1111", sides);
    }
}
