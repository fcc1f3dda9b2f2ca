/*
 * Tests FamilyMemberCrush, a match-three game on a CandyCrushGrid. It covers a scripted
 * play-through and checks that no cell is picked while a refill is pending. On a grid forced to a
 * known pattern, it also tests the private isMatch rule and the fall-and-refill step.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class FamilyMemberCrushTests
{
    [Fact]
    public void SwapsFillEveryBarAndWin()
    {
        Play play = new Play("FamilyMemberCrush", 1);
        // Eight seconds pass before the board is used; FatherSign plays the Father sound.
        Assert.Contains("Sound: Father", play.Do("wait 8", "click FatherSign"));
        // Father beside Sister makes no line: the swap is undone with the bad sound.
        Assert.Contains("Sound: Bad", play.Do("click Cell44", "click Cell45", "wait 1"));
        // The undone swap leaves Father in Cell44.
        Assert.Contains("Father", play.Do("tree Cell44"));
        // Five swaps, each but the last followed by four seconds for lines to clear, fill every
        // bar; the final wait reaches success.
        play.Do("click Cell42", "click Cell43", "wait 4", "click Cell33", "click Cell34", "wait 4", "click Cell33", "click Cell43", "wait 4",
            "click Cell34", "click Cell44", "wait 4", "click Cell43", "click Cell53");
        Assert.Contains("Game over: SUCCESS", play.Do("wait 6"));
    }

    [Fact]
    public void NoCellIsTakenWhileOneWaitsToBeRefilled()
    {
        Play play = new Play("FamilyMemberCrush", 1);
        // The swap's line empties Cell32, Cell42 and Cell52; Cell52 is picked before its candy goes.
        Assert.Contains("ok", play.Do("wait 8", "click Cell42", "click Cell43", "click Cell52", "wait 0.6"));
        // A null candySequence marks Cell52 as emptied and awaiting refill.
        Assert.Null(GameObject.Find("Cell52").GetComponent<CandyCrushCell>().candySequence);
        // These clicks print nothing while that refill is pending.
        Assert.Equal("", play.Do("click Cell51", "click Cell11", "click Cell21"));
    }

    // The filled grid set to kinds (row + 2 column) % 5: no two neighbours alike.
    static CandyCrushGrid Grid(out FamilyMemberCrush game)
    {
        // A new Play with the default seed replaces the scene; eight seconds lets the grid fill.
        new Play("FamilyMemberCrush").Do("wait 8");
        game = GameObject.Find("FamilyMemberCrush").GetComponent<FamilyMemberCrush>();
        foreach (CandyCrushCell cell in game.gameGrid)
        {
            var p = game.gameGrid.getPositionOfDirectChild(cell);
            // Kinds (row + 2 column) % 5: e.g. (0,0)=0, (0,1)=2, (1,0)=1. Right neighbours differ
            // by 2 and lower ones by 1, so no pair matches.
            cell.candySequence.setCurrentChildIndex((p.row + 2 * p.column) % 5);
        }
        return game.gameGrid;
    }

    static bool IsMatch(FamilyMemberCrush game, CandyCrushCell cell) =>
        (bool)typeof(FamilyMemberCrush).GetMethod("isMatch", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, new object[] { cell });

    [Fact]
    public void ThreeInARowOrColumnMatchButAnLDoesNot()
    {
        CandyCrushGrid grid = Grid(out FamilyMemberCrush game);
        // Kind 0 at [0][0], [0][1] and [1][0] forms an L with no match. Adding [2][0] makes three
        // in a column. Resetting that cell and setting [0][2] gives three in a row, found from the
        // middle cell.
        grid[0][1].candySequence.setCurrentChildIndex(0);
        grid[1][0].candySequence.setCurrentChildIndex(0);
        Assert.False(IsMatch(game, grid[0][0]));
        grid[2][0].candySequence.setCurrentChildIndex(0);
        Assert.True(IsMatch(game, grid[0][0]));
        grid[2][0].candySequence.setCurrentChildIndex(2);
        grid[0][2].candySequence.setCurrentChildIndex(0);
        Assert.True(IsMatch(game, grid[0][1]));
    }

    [Fact]
    public void CandiesAboveAnEmptyCellFallAndANewOneDropsInAtTheTop()
    {
        CandyCrushGrid grid = Grid(out FamilyMemberCrush game);
        var (top, middle) = (grid[0][1].candySequence, grid[1][1].candySequence);
        // Destroying [2][1]'s candy and clearing its reference leaves that cell empty.
        Object.DestroyImmediate(grid[2][1].candySequence.gameObject);
        grid[2][1].candySequence = null;
        Commands.Do("wait 0.6");
        // After 0.6 s each candy above moves down one cell and a new candy fills [0][1]; the moved
        // candy sits at its cell's local origin.
        Assert.Same(middle, grid[2][1].candySequence);
        Assert.Same(top, grid[1][1].candySequence);
        Assert.NotNull(grid[0][1].candySequence);
        Assert.NotSame(top, grid[0][1].candySequence);
        Assert.Equal(Vector3.zero, grid[2][1].candySequence.transform.localPosition);
    }
}
