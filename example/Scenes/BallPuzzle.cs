/*
 * Builds the ball puzzle: a manager with its sounds and reset button, and a Ball prefab whose
 * three colour children form an ObjectSequence. It also makes two inactive level templates from
 * TubeLevel, both using that prefab. Level1 has 3 tubes, 1 empty and 4 mixes; Level2 has 4 tubes,
 * 2 empty and 6 mixes.
 */
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Two small levels kept as inactive templates: tubes of 4 slots and balls of three colours.</summary>
    static void BallPuzzle()
    {
        Camera();
        BallPuzzleLevelManager game = Obj("BallPuzzle").AddComponent<BallPuzzleLevelManager>();
        game.BadFX = Clip("Error");
        game.ClickFX = Clip("Click", 0.2f);
        game.resetButton = Button("ResetButton", null, 7, 4);
        GameObject ball = Prefab("Ball");
        foreach (string colour in new[] { "Red", "Green", "Blue" })
            Sprite(colour, ball.transform);
        ObjectSequence balls = ball.AddComponent<ObjectSequence>();
        game.levels = new[] { TubeLevel("Level1", 3, 1, 4, balls), TubeLevel("Level2", 4, 2, 6, balls) };
    }

    /// <summary>A level template with 8 balls in tubes 2 apart (named Tube1, Tube2...).</summary>
    static BallPuzzleLevel TubeLevel(string name, int tubes, int empty, int mixes, ObjectSequence ball)
    {
        GameObject g = Obj(name);
        // The template is inactive, so its scripts do not run while it only serves as a model.
        g.SetActive(false);
        BallPuzzleLevel level = g.AddComponent<BallPuzzleLevel>();
        level.EprubetaClick = new Sprite();
        level.EprubetaBack = new Sprite();
        level.InitialBallCount = 8;
        level.EmptyEprubete = empty;
        level.MaxNumberOfMixes = mixes;
        level.BallPrefab = ball;
        level.Eprobete = new BallPuzzleEprubeta[tubes];
        for (int i = 0; i < tubes; i++)
        {
            // Tubes sit 2 apart, centred on 0. With 3 tubes, 2i - 2 gives x -2, 0 and 2; with 4
            // tubes, 2i - 3 gives -3, -1, 1 and 3.
            GameObject tube = Button("Tube" + (i + 1), g.transform, 2 * i - tubes + 1, 1);
            level.Eprobete[i] = tube.AddComponent<BallPuzzleEprubeta>();
            level.Eprobete[i].ballPositions = new Transform[4];
            // Four slots one unit apart, centred on the tube: s - 1.5 gives y -1.5, -0.5, 0.5 and
            // 1.5.
            for (int s = 0; s < 4; s++)
            {
                // Inactive: only marks where a ball sits (keeps `tree` short).
                level.Eprobete[i].ballPositions[s] = Obj("Slot" + (s + 1), tube.transform, 0, s - 1.5f).transform;
                level.Eprobete[i].ballPositions[s].gameObject.SetActive(false);
            }
        }
        return level;
    }
}
