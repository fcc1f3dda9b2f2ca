/*
 * Tests SidewalkPass: stepping on the asked stone of each row across every level wins. Through
 * reflection, SetLevelRowNumber must show the control values and four different numbers in a row.
 */
using System.Linq;
using System.Reflection;
using EduUtils.GameUtil;
using UnityEngine;
using Xunit;

public class SidewalkPassTests
{
    [Fact]
    public void CrossingEveryRowOfEveryLevelWinsAfterAWrongStoneCostsALife()
    {
        Play play = new Play("SidewalkPass", 3);
        // Play's constructor starts the game, so the first request is already in All.
        Assert.Contains("Asking for: Zero", play.All);
        Assert.Contains("Bad!", play.Do("click Row1/Stone1"));
        Assert.DoesNotContain("Life3", play.Do("tree Lives"));
        play.Do("click Row1/Stone4", "wait 1.2", "click Row2/Stone3", "wait 1.5", "click Row3/Stone2", "wait 1.2",
            "click Row4/Stone2", "wait 1.5", "click Row5/Stone4", "wait 1.2");
        // The last stone shows a Paw before the final wait ends the game.
        Assert.Contains("Paw", play.Do("click Row6/Stone3", "tree Row6/Stone3"));
        Assert.EndsWith("Game over: SUCCESS", play.Do("wait 1.5").Trim());
    }

    [Fact]
    public void ControlValuesShiftAtTheEdgesAndTheDecoyNeverRepeatsOne()
    {
        new Play("SidewalkPass", 1);
        SidewalkPassScript game = GameObject.Find("SidewalkPass").GetComponent<SidewalkPassScript>();
        // Level 0's first row asks 0; level 2 asks what correctRandom draws, here always 9.
        foreach ((int level, string row, int[] control) in new[] { (0, "Row1", new[] { 0, 1, 2 }), (2, "Row5", new[] { 7, 8, 9 }) })
        {
            for (int i = 0; i < 20; i++)
            {
                // Each pass resets level and row and pins correctRandom to a Randomizer whose only
                // value is 9.
                Set(game, "currentLevel", level);
                Set(game, "currentRow", -1);
                Set(game, "correctRandom", new Randomizer(9, 9));
                typeof(SidewalkPassScript).GetMethod("SetLevelRowNumber", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(game, null);
                // CurrentChildIndex is the number each stone shows. Asked 0 must show 0, 1 and 2,
                // and asked 9 must show 7, 8 and 9, staying inside 0..9.
                int[] shown = GameObject.Find(row).GetComponent<DalaNumberManager>().Stones.Select(s => (int)s.CurrentChildIndex).ToArray();
                Assert.Empty(control.Except(shown));
                Assert.Equal(4, shown.Distinct().Count());
            }
        }
    }

    /// <summary>
    /// Sets a private instance field by name.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
