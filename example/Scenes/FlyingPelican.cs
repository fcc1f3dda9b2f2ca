/*
 * Builds the flying scene with no camera. A pelican moved by ArrowKeyMover at speed 4 starts at x
 * -4, with a Fulger trigger tagged thunder behind it at x -8. Two tagged obstacle triggers come
 * next, and the tower stands at x 12.
 */
using EduUtils.Characters;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The pelican flies right past two obstacles to the tower; the lightning Fulger follows behind it.</summary>
    static void FlyingPelican()
    {
        FlyingPelican game = Obj("FlyingPelican").AddComponent<FlyingPelican>();
        game.BadFX = Clip("Bad");
        game.lifeHud = Lives();
        GameObject pelican = Sprite("Pelican", null, -4, 0).gameObject;
        pelican.AddComponent<Animator>();
        pelican.AddComponent<BoxCollider2D>();
        game.pelican = pelican.AddComponent<ArrowKeyMover>();
        game.pelican.speed = 4;
        game.Fulger = Sprite("Fulger", null, -8, 0).transform;
        game.Fulger.gameObject.tag = "thunder";
        game.Fulger.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        game.moveIndex = 1.5f;
        for (int i = 1; i <= 2; i++)
        {
            // Obstacle1 sits at (4, 1) and Obstacle2 at (8, -1).
            GameObject obstacle = Sprite("Obstacle" + i, null, 4 * i, 3 - 2 * i).gameObject;
            obstacle.tag = "obstacle";
            obstacle.AddComponent<PolygonCollider2D>().isTrigger = true;
        }
        game.finalTower = Sprite("FinalTower", null, 12, 0).transform;
        game.poofFX = Particles("Poof", 0.5f);
        game.thunder = Particles("Thunder", 1);
    }
}
