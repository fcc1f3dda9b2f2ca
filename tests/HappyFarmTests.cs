/*
 * Tests HappyFarm: a full game answering each animal's requests while the camera moves between
 * pens. It also covers BarrManager decay and its empty event, which click answers which active
 * bar, and garbage that fills the trash once every piece is picked.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class HappyFarmTests
{
    [Fact]
    public void AnswersEveryRequestAfterAWrongPick()
    {
        Play play = new Play("HappyFarm", 4);
        // Eight seconds in, the cow asks for food; the door is wrong and takes Life3, while the
        // bowl is right.
        Assert.Contains("Asking for Cow Food", play.Do("wait 8"));
        Assert.Contains("Bad!", play.Do("click Cow/Door"));
        Assert.DoesNotContain("Life3", play.Do("tree Lives"));
        Assert.Contains("Good!", play.Do("click Cow/Bowl"));
        Assert.Contains("Asking for Dog Garbage", play.Do("wait 10", "click RightArrow", "wait 1.6", "click RightArrow", "wait 1.6"));
        // Two right arrows bring the camera to x 38.4; clicking Pig1 later brings it to 19.25.
        Assert.Equal(38.4f, Camera.main.transform.position.x);
        Assert.Contains("Asking for Pig Garbage", play.Do("click Dog/Garbage1", "click Dog/Garbage2", "wait 10", "click Pig1", "wait 1.6"));
        Assert.Equal(19.25f, Camera.main.transform.position.x);
        Assert.EndsWith("Game over: SUCCESS\n", play.Do("click Pig/Garbage1", "click Pig/Garbage2", "wait 15"));
    }

    [Fact]
    public void BarAsksWhenItReachesZeroAndNotWhilePaused()
    {
        Host.Reset(1);
        BarrManager bars = new GameObject("Bars").AddComponent<BarrManager>();
        bars.transform.SetParent(new GameObject("Cow").transform);
        // Bar 0 never decays; bar 1 decays at 10 and starts at 0.3.
        bars.scalingBars = new[] { "Sleep", "Food" }.Select(n => new GameObject(n).AddComponent<ScalingBar>()).ToArray();
        bars.decayRate = new[] { 0f, 10f };
        bars.SetPrecentage(new[] { 50f, 0.3f });
        List<int> asked = new List<int>();
        bars.BarIsEmpty += asked.Add;
        // After one frame nothing is reported; after the second, BarIsEmpty passes index 1 once.
        Host.Frame();
        Assert.Empty(asked);
        Host.Frame();
        Assert.Equal(new[] { 1 }, asked);
        // While paused, a further second raises nothing more.
        bars.isPaused = true;
        Host.Run(1);
        Assert.Single(asked);
    }

    [Fact]
    public void DoorAnswersSleepBowlAnswersFoodAndNeitherGarbage()
    {
        Play play = new Play("HappyFarm");
        BarrManager bars = GameObject.Find("Cow/Bars").GetComponent<BarrManager>();
        // With bar 0 active the door answers; with bar 1 neither bowl nor door does; with bar 2
        // the bowl does.
        bars.MakeActive(0);
        Assert.Equal("Good!", Answers(play.Do("click Cow/Door")));
        bars.MakeActive(1);
        Assert.Equal("Bad! Bad!", Answers(play.Do("click Cow/Bowl", "click Cow/Door")));
        bars.MakeActive(2);
        Assert.Equal("Good!", Answers(play.Do("click Cow/Bowl")));
    }

    [Fact]
    public void GarbageFillsTheBarOnceEveryPieceIsPicked()
    {
        Play play = new Play("HappyFarm");
        BarrManager bars = GameObject.Find("Cow/Bars").GetComponent<BarrManager>();
        for (int round = 0; round < 2; round++)
        {
            // With bar 1 active the first garbage piece earns nothing; the second plays Good and
            // the trash shows Full, again on the second round.
            bars.MakeActive(1);
            Assert.DoesNotContain("Good", play.Do("click Cow/Garbage1"));
            Assert.Contains("Sound: Good", play.Do("click Cow/Garbage2"));
            Assert.Contains("Full", play.Do("tree Cow/Trash"));
        }
    }

    /// <summary>
    /// Keeps only the Good! and Bad! lines, joined by spaces, e.g. "Bad! Bad!".
    /// </summary>
    static string Answers(string output) => string.Join(" ", output.Split('\n').Where(l => l == "Good!" || l == "Bad!"));
}
