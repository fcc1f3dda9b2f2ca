using EduUtils.Characters;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The pelican flies past food and obstacles (the physics reports what it touches): the first paper,
    /// then the end of the way, where it flies on to the last paper. Tags as the script reads them.
    /// </summary>
    static void PelicanFly()
    {
        Camera();
        PelicanFlyManager game = Obj("PelicanFly").AddComponent<PelicanFlyManager>();
        game.GoodFX = Clip("Good", 0.5f);
        game.BadFX = Clip("Bad", 0.5f);
        game.lifeHud = Lives();
        game.poofFX = Particles("Poof");
        game.starsFX = Particles("Stars");
        GameObject pelican = Obj("Pelican", null, -6, 0);
        pelican.AddComponent<BoxCollider2D>();
        pelican.AddComponent<Rigidbody2D>();
        pelican.AddComponent<Animator>();
        pelican.AddComponent<FlappyChar>().flapVelocity = 5;
        pelican.AddComponent<Pelican>();
        game.Pelican = pelican.transform;
        game.HartieInceput = FlyTrigger("HartieInceput", "hartie", -4, 0);
        FlyTrigger("Food1", "food", -2, 2);
        FlyTrigger("Obstacle1", "obstacle", 0, -2);
        FlyTrigger("Food2", "food", 2, 0);
        FlyTrigger("Obstacle2", "obstacle", 3, 2);
        FlyTrigger("Obstacle3", "obstacle", 3, -2);
        FlyTrigger("EndGame", "endgame", 4, 0);
        game.HartieFinal = FlyTrigger("HartieFinal", "hartieEnd", 8, 0);
    }

    /// <summary>A tagged sprite with a trigger collider, for the pelican to fly into.</summary>
    static GameObject FlyTrigger(string name, string tag, float x, float y)
    {
        GameObject g = Sprite(name, null, x, y).gameObject;
        g.tag = tag;
        g.AddComponent<BoxCollider2D>().isTrigger = true;
        return g;
    }
}
