/*
 * Builds the match grid. It has a FamilyMember prefab whose five member sprites form an
 * ObjectSequence, and one prefab with an Animator for each member. The grid is 5 x 5 with a
 * clickable cell in each place, and each member gets a scaling bar and a sign button. The manager
 * needs one correct match and moves a cell in 0.5 s.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>A 5 x 5 grid, empty at the start, that the game fills with the five members; a sign
    /// and a bar a member.</summary>
    static void FamilyMemberCrush()
    {
        Camera();
        string[] members = { "Father", "Mother", "Sister", "Brother", "Grandmother" };
        FamilyMemberCrush game = Obj("FamilyMemberCrush").AddComponent<FamilyMemberCrush>();
        game.familyMember = Prefab("FamilyMember");
        foreach (string m in members)
            Sprite(m, game.familyMember.transform);
        game.familyMember.AddComponent<ObjectSequence>();
        game.spufuri = members.Select(m => Prefab("Spuf" + m)).ToArray();
        foreach (GameObject spuf in game.spufuri)
            spuf.AddComponent<Animator>();
        game.gameGrid = Obj("GameGrid", null, -4, 3).AddComponent<CandyCrushGrid>();
        game.gameGrid.grid = new CandyCrushCellArray(5);
        for (int i = 0; i < 5; i++)
        {
            // The grid array is built with size 5, and each row's cells are filled here.
            game.gameGrid.grid.rows[i].cells = new CandyCrushCell[5];
            // Cells are 1.33 apart, with rows going down from the grid at (-4, 3). Cell23 is row
            // 2, column 3, at local (2.66, -1.33).
            for (int j = 0; j < 5; j++)
                game.gameGrid.grid.rows[i].cells[j] = Button("Cell" + (i + 1) + (j + 1), game.gameGrid.transform, 1.33f * j, -1.33f * i).AddComponent<CandyCrushCell>();
        }
        // Bars and signs line up by member index, 1.5 apart from y 4 down.
        game.scalingBars = members.Select((m, i) => Obj(m + "Bar", null, 6, 4 - 1.5f * i).AddComponent<ScalingBar>()).ToArray();
        game.listenButtons = members.Select((m, i) => Button(m + "Sign", null, 4, 4 - 1.5f * i)).ToArray();
        game.familyMemebers = Clips(1, members);
        game.clickFX = Clip("Click", 0.3f);
        game.badFX = Clip("Bad");
        game.requiredCorrectMatch = 1;
        game.cellMoveDuration = 0.5f;
    }
}
