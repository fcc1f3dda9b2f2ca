/*
 * Tests BallPuzzle in two ways: a full game played by tube clicks and waits, checked by its
 * printed lines, and single levels driven directly. Level loads a fresh scene and copies one level
 * prefab from the manager, Call runs a private level method by reflection, and Random.InitState
 * over seeds 0 to 9 repeats the random draws of CreateLevel and MixBalls for each seed.
 */
using System.Linq;
using System.Reflection;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class BallPuzzleTests
{
    [Fact]
    public void SolvesBothLevelsAfterARefusedDrop()
    {
        Play p = new Play("BallPuzzle", 1);
        p.Do("click Tube2", "wait 4", "click Tube3", "wait 6", "click Tube1", "wait 4");
        // After the trimming, this click prints only the Error sound and nothing else.
        Assert.Equal("Sound: Error", p.Do("click Tube3").Trim());
        p.Do("wait 1", "click Tube2", "wait 6", "click Tube1", "wait 4", "click Tube2", "wait 8");
        p.Do("click Tube1", "wait 4", "click Tube3", "wait 6", "click Tube1", "wait 4", "click Tube2", "wait 6");
        p.Do("click Tube4", "wait 4", "click Tube2", "wait 8");
        Assert.Contains("level complete!\nend game good!\nGame over: SUCCESS", p.All.Replace("\r", ""));
    }

    static BallPuzzleLevel Level(int index)
    {
        // The Play is built only so that its scene exists for GameObject.Find, and each call
        // builds a new one, so every seed starts from a fresh scene.
        new Play("BallPuzzle");
        return Object.Instantiate(GameObject.Find("BallPuzzle").GetComponent<BallPuzzleLevelManager>().levels[index]);
    }

    static void Call(BallPuzzleLevel level, string method) =>
        typeof(BallPuzzleLevel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(level, null);

    [Fact]
    public void TubeIsCorrectAndAcceptsBalls()
    {
        BallPuzzleLevel level = Level(0);
        // A ball is a copy of the level's ball prefab, with its colour chosen by the child index,
        // so Ball(2) is colour 2.
        ObjectSequence Ball(int colour) { ObjectSequence b = Object.Instantiate(level.BallPrefab); b.setCurrentChildIndex(colour); return b; }
        BallPuzzleEprubeta tube = level.Eprobete[0], full = level.Eprobete[1];
        Assert.True(tube.IsCorrect);
        Assert.True(tube.CanAddBall(Ball(2)));
        foreach (int c in new[] { 0, 0, 0 })
            tube.AddBall(Ball(c));
        Assert.False(tube.IsCorrect);
        Assert.True(tube.CanAddBall(Ball(0)));
        Assert.False(tube.CanAddBall(Ball(1)));
        tube.AddBall(Ball(1));
        Assert.False(tube.IsCorrect);
        // The ball taken is whatever the tube holds on top after the colour 1 add; the tube takes
        // it back but still refuses a new colour 1 ball.
        ObjectSequence taken = tube.RemoveBall();
        Assert.True(tube.CanAddBall(taken));
        Assert.False(tube.CanAddBall(Ball(1)));
        foreach (int c in new[] { 1, 1, 1, 1 })
            full.AddBall(Ball(c));
        Assert.True(full.IsCorrect);
        Assert.False(full.CanAddBall(Ball(1)));
    }

    [Fact]
    public void CreateLevelFillsDistinctTubesWithTheBalls()
    {
        for (int seed = 0; seed < 10; seed++)
        {
            BallPuzzleLevel level = Level(1);
            Random.InitState(seed);
            Call(level, "CreateLevel");
            // The sorted counts 0, 0, 4, 4 mean two tubes hold four balls each and two are empty,
            // and CheckLevel counts that layout as solved.
            Assert.Equal(new[] { 0, 0, 4, 4 }, level.Eprobete.Select(t => t.BallCount).OrderBy(n => n));
            Assert.True(level.CheckLevel());
            // One ball taken from each filled tube gives two different colours, so the two full
            // tubes are not the same colour.
            Assert.Equal(2, level.Eprobete.Where(t => t.BallCount > 0).Select(t => t.RemoveBall().CurrentChildIndex).Distinct().Count());
        }
    }

    [Fact]
    public void MixBallsNeverLeavesASolvedLevel()
    {
        for (int seed = 0; seed < 10; seed++)
        {
            BallPuzzleLevel level = Level(0);
            level.MaxNumberOfMixes = 2;
            Random.InitState(seed);
            Call(level, "CreateLevel");
            Call(level, "MixBalls");
            // With at most two mixes, CheckLevel must still be false after mixing for every seed.
            Assert.False(level.CheckLevel());
        }
    }
}
