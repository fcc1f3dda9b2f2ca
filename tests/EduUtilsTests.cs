/*
 * Unit tests for the shared EduUtils pieces, each started with Host.Reset and a seed so random
 * draws repeat. Helper methods build parents with numbered children and read which children are
 * active. The tests cover Randomizer draw and block rules, ObjectSequence, ScalingBar, LifeHUD,
 * TimeCalculator, CandyCrushGrid neighbours, mouse routing, particle events and SoundManager
 * reset.
 */
using System.Collections.Generic;
using System.Linq;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

/// <summary>The EduUtils rules the games rest on.</summary>
public class EduUtilsTests
{
    /// <summary>
    /// Draws n values in a row from one Randomizer, so state carried between draws is exercised;
    /// noBlock is passed to every call.
    /// </summary>
    static int[] Draw(Randomizer r, int n, bool noBlock = false) => Enumerable.Range(0, n).Select(_ => r.getRandom(noBlock)).ToArray();

    /// <summary>
    /// Children are added in order with worldPositionStays false, so child i is named Child plus i.
    /// </summary>
    static GameObject Parent(int children)
    {
        GameObject parent = new GameObject("Parent");
        for (int i = 0; i < children; i++)
            new GameObject("Child" + i).transform.SetParent(parent.transform, false);
        return parent;
    }

    /// <summary>
    /// activeSelf per child in index order, e.g. {true, false, false} when only the first shows.
    /// </summary>
    static bool[] Shown(GameObject parent) => Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).gameObject.activeSelf).ToArray();

    [Fact]
    public void RandomizerDrawsEachValueOfItsInclusiveRangeOnceThenMinusOneWithoutClearing()
    {
        Host.Reset(1);
        // Range 2 to 5 includes both ends, giving four values; with clearing off the fifth draw
        // returns -1. The sort key places -1 last (as 9).
        Assert.Equal(new[] { 2, 3, 4, 5, -1 }, Draw(new Randomizer(2, 5, false), 5).OrderBy(v => v == -1 ? 9 : v));
        // The array form covers the indices of the given array, here 0, 1 and 2.
        Assert.Equal(new[] { 0, 1, 2 }, Draw(new Randomizer(new int[3], false), 3).OrderBy(v => v));
    }

    [Fact]
    public void RandomizerKeepsBlocksOutAndClearsThemWhenExhausted()
    {
        Host.Reset(1);
        Randomizer r = new Randomizer(0, 3);
        // Blocking 2 up front leaves the first three draws to 0, 1 and 3.
        r.randomRule.addBlock(2);
        int[] first = Draw(r, 3);
        Assert.Equal(new[] { 0, 1, 3 }, first.OrderBy(v => v));
        // Once the unblocked values are used up, the blocks clear and all four values come round
        // again.
        Assert.Equal(new[] { 0, 1, 2, 3 }, Draw(r, 4).OrderBy(v => v));
    }

    [Fact]
    public void GetRandomTrueDrawsAmongTheUnblockedWithoutBlocking()
    {
        Host.Reset(1);
        Randomizer r = new Randomizer(0, 2, false);
        r.randomRule.addBlock(1);
        // Twenty noBlock draws give only 0 and 2 and block neither. The next three plain draws
        // therefore still give 0 and 2, then -1, since 1 stays blocked.
        Assert.Equal(new[] { 0, 2 }, Draw(r, 20, true).Distinct().OrderBy(v => v));
        Assert.Equal(new[] { 0, 2, -1 }, Draw(r, 3).OrderBy(v => v == -1 ? 9 : v));
    }

    [Fact]
    public void SemiRandomNeverRepeatsTheLastValueAndNeverRunsOut()
    {
        Host.Reset(1);
        // Forty draws from three values with clearing off would run out under the plain rule;
        // SemiRandom keeps producing values.
        int[] draws = Draw(Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(0, 2, false), 40);
        Assert.Equal(new[] { 0, 1, 2 }, draws.Distinct().OrderBy(v => v));
        // Every adjacent pair of draws differs.
        Assert.All(draws.Zip(draws.Skip(1)), p => Assert.NotEqual(p.First, p.Second));
    }

    [Fact]
    public void ObjectSequenceShowsExactlyOneChild()
    {
        Host.Reset(1);
        GameObject parent = Parent(3);
        ObjectSequence seq = parent.AddComponent<ObjectSequence>();
        // One frame lets the component start, leaving only the first child shown.
        Host.Frame();
        Assert.Equal(new[] { true, false, false }, Shown(parent));
        seq.setCurrentChildIndex(2);
        Assert.Equal(new[] { false, false, true }, Shown(parent));
        seq.setRandomCurrentChildIndex();
        // A random pick still leaves exactly one child active, and CurrentChild is that child.
        Assert.Single(Shown(parent), s => s);
        Assert.True(seq.CurrentChild.activeSelf);
    }

    [Fact]
    public void ScalingBarClampsAndScalesAndPercentageStopsAtHundred()
    {
        Host.Reset(1);
        ScalingBar bar = new GameObject("Bar").AddComponent<ScalingBar>();
        // The setter clamps to 0..100.
        bar.precentage = -20;
        Assert.Equal(0f, bar.precentage);
        bar.precentage = 150;
        Assert.Equal(100f, bar.precentage);
        bar.precentage = 50;
        // 50 percent gives an x scale of 0.5.
        Assert.Equal(0.5f, bar.transform.localScale.x);
        // Part over whole as a percentage: 3 of 4 is 75, and 5 of 4 caps at 100.
        Assert.Equal(75f, ScalingBar.calculatePrecentage(3, 4));
        Assert.Equal(100f, ScalingBar.calculatePrecentage(5, 4));
    }

    [Fact]
    public void LifeHudHidesOneLifeEachTimeDownToZero()
    {
        Host.Reset(1);
        GameObject hud = Parent(3);
        LifeHUD lives = hud.AddComponent<LifeHUD>();
        // Each call hides one more child from the end and returns the lives left: 2, 1, 0, then 0
        // again without error.
        Assert.Equal(2, lives.decreaseLifes());
        Assert.Equal(new[] { true, true, false }, Shown(hud));
        Assert.Equal(1, lives.decreaseLifes());
        Assert.Equal(0, lives.decreaseLifes());
        Assert.Equal(0, lives.decreaseLifes());
        Assert.Equal(new[] { false, false, false }, Shown(hud));
    }

    [Fact]
    public void TimeCalculatorIsDistanceOverSpeedNeverBelowTheMinimum()
    {
        // Distance from the origin to (3,4) is 5, so speed 2 gives 2.5; with a minimum of 4 the
        // result is raised to 4.
        Assert.Equal(2.5f, new TimeCalculator(2).calcTime(Vector3.zero, new Vector3(3, 4)));
        Assert.Equal(4f, new TimeCalculator(2, 4).calcTime(Vector3.zero, new Vector3(3, 4)));
    }

    [Fact]
    public void GridFindsNeighboursInsideItsEdges()
    {
        Host.Reset(1);
        // 2 rows of 3: row 0 on top.
        CandyCrushGrid grid = new GameObject("Grid").AddComponent<CandyCrushGrid>();
        // Two rows, each given three cells, so cells[r,c] sits at row r, column c.
        grid.grid = new CandyCrushCellArray(2);
        CandyCrushCell[,] cells = new CandyCrushCell[2, 3];
        for (int r = 0; r < 2; r++)
        {
            for (int c = 0; c < 3; c++)
                cells[r, c] = new GameObject("Cell" + r + c).AddComponent<CandyCrushCell>();
            grid.grid.rows[r].cells = Enumerable.Range(0, 3).Select(c => cells[r, c]).ToArray();
        }
        // Enumerating the grid yields all six cells.
        Assert.Equal(6, grid.Count());
        Assert.True(grid.hasToRight(cells[0, 1]) && grid.hasToLeft(cells[0, 1]) && grid.hasBelow(cells[0, 1]));
        // Edges: nothing above row 0, right of column 2, left of column 0 or below row 1.
        Assert.False(grid.hasAbove(cells[0, 1]) || grid.hasToRight(cells[1, 2]) || grid.hasToLeft(cells[1, 0]) || grid.hasBelow(cells[1, 0]));
        Assert.Same(cells[0, 2], grid.getToRight(cells[0, 1]));
        Assert.Same(cells[0, 0], grid.getToLeft(cells[0, 1]));
        Assert.Same(cells[1, 1], grid.getBelow(cells[0, 1]));
        Assert.Same(cells[0, 1], grid.getAbove(cells[1, 1]));
        string Points(GridPoint[] points) => string.Join(" ", points.Select(p => p.row + "," + p.column).OrderBy(s => s));
        // Without diagonals the corner (0,0) has two neighbours; with diagonals (0,1) also gains
        // (1,0) and (1,2). Sorting makes return order irrelevant.
        Assert.Equal("0,1 1,0", Points(grid.getNeighbors(new GridPoint(0, 0), false)));
        Assert.Equal("0,0 0,2 1,1", Points(grid.getNeighbors(new GridPoint(0, 1), false)));
        Assert.Equal("0,0 0,2 1,0 1,1 1,2", Points(grid.getNeighbors(new GridPoint(0, 1), true)));
    }

    [Fact]
    public void MouseEventsGoToTheObjectPressed()
    {
        Host.Reset(1);
        new GameObject("Camera").AddComponent<Camera>();
        List<string> log = new List<string>();
        GameObject[] objects = { new GameObject("A"), new GameObject("B") };
        foreach (GameObject g in objects)
        {
            // A sits at x -2 and B at x 2, each with a 2D collider so a press at its position hits
            // it.
            g.transform.position = new Vector3(g.name == "A" ? -2 : 2, 0);
            g.AddComponent<BoxCollider2D>();
            g.AddComponent<MouseEventSystem>().MouseEvent += (target, type) => log.Add(target.name + " " + type);
        }
        // One frame lets the camera and event components start before any press.
        Host.Frame();
        // Presses at down's position and runs a frame, then moves to up's position, releases and
        // runs another frame.
        void Click(GameObject down, GameObject up)
        {
            log.Clear();
            Host.Press(down.transform.position);
            Host.Frame();
            Host.Point(up.transform.position);
            Host.Release();
            Host.Frame();
        }
        Click(objects[0], objects[0]);
        // Pressing and releasing on the same object gives DOWN, LeftClickUp and CLICK in that
        // order.
        Assert.Equal(new[] { "A DOWN", "A LeftClickUp", "A CLICK" }, log);
        Click(objects[0], objects[1]);
        // Releasing over the other object sends LeftClickUp to it and no CLICK to either.
        Assert.Equal(new[] { "A DOWN", "B LeftClickUp" }, log);
    }

    [Fact]
    public void ParticleEventIsRaisedOnceWhenFinishedAndTheCleanerDestroysItsObject()
    {
        Host.Reset(1);
        Host.Frame();
        int raised = 0;
        ParticleSystemEvent Effect<T>() where T : ParticleSystemEvent
        {
            GameObject g = new GameObject("Effect");
            // With a half-second duration, nothing is raised at 0.4 s and exactly one event by 1.4
            // s.
            g.AddComponent<ParticleSystem>().duration = 0.5f;
            T e = g.AddComponent<T>();
            e.ParticleSystemDone += _ => raised++;
            return e;
        }
        ParticleSystemEvent kept = Effect<ParticleSystemEvent>();
        Host.Run(0.4f);
        Assert.Equal(0, raised);
        Host.Run(1);
        Assert.Equal(1, raised);
        // The plain event keeps its object, while the cleaner variant destroys its object after
        // raising.
        Assert.True(kept);
        ParticleSystemEvent cleaner = Effect<ParticleSystemCleaner>();
        Host.Run(1);
        Assert.Equal(2, raised);
        Assert.False(cleaner.gameObject);
    }

    [Fact]
    public void ResetStopsAPlayingSound()
    {
        Host.Reset(1);
        // Output is discarded so the sound lines do not print.
        Host.Output = System.IO.TextWriter.Null;
        SoundManager manager = SoundManager.getInstance();
        // 1000 samples at 1000 Hz make a one-second voice clip.
        SoundClip sound = manager.addSound(AudioClip.Create("Voice", 1000, 1, 1000, false), SoundTypes.VOICE);
        sound.Play();
        Assert.True(manager.IsPlaying(sound));
        // The static reset stops the sound, so the same manager reports it as not playing.
        SoundManager.reset();
        Assert.False(manager.IsPlaying(sound));
    }
}
