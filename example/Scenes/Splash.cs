/*
 * Builds the splash-shooting scene. A SplashManager on the SCRIPT object holds the voices,
 * feedback sounds, lives and the panel of splashes. A BulletSpawner on the gun and a
 * CharacterSpawner on the same SCRIPT object each get a reference back to that manager, and the
 * manager gets a reference to each of them. Every per-colour list (voices, splashes, paint
 * bullets, hit spots) is built from the one colours array, so index i means the same colour in
 * each.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// A panel of three splashes, each with its hover highlight; the voice names the colour to pick.
    /// Then characters of three looks walk in from x ±12 on three rows, a click fires a paint bullet
    /// at the mouse, and a bush they may hide behind stands in the middle.
    /// </summary>
    static void Splash()
    {
        Camera();
        string[] colours = { "Red", "Green", "Blue" };
        GameObject script = Obj("SCRIPT");
        SplashManager game = script.AddComponent<SplashManager>();
        game.VoicesFX = Clips(1f, colours);
        game.goodFX = Clip("Good");
        game.badFX = Clip("Bad");
        game.lifeHud = Lives();
        game.toAsk = 2;
        // The panel must exist before the Select below, because its lambda parents each splash to
        // the panel; ToArray runs that lambda at once.
        game.splashPanel = Obj("SplashPanel", null, -16, 0).transform;
        game.SplashArray = colours.Select((c, i) =>
        {
            // 4 * i - 4 gives x values of -4, 0 and 4 for Red, Green and Blue.
            Transform splash = Sprite(c, game.splashPanel, 4 * i - 4, 0).transform;
            splash.gameObject.AddComponent<PolygonCollider2D>();
            Sprite(c + "Highlight", splash);
            return splash;
        }).ToArray();
        game.listenButton = Button("ListenButton", null, 7, 4).transform;

        GameObject gun = Obj("Gun", null, 0, -4.5f);
        gun.AddComponent<LookAtMouse>();
        BulletSpawner spawner = game.spawner = gun.AddComponent<BulletSpawner>();
        spawner.main = game;
        spawner.speed = 10;
        spawner.spawnPosition = gun.transform;
        spawner.target = Sprite("Crosshair").transform;
        spawner.bulletPrefab = Seq("Bullet", Prefab("Bullets").transform, 0, 0, colours.Select(c => c + "Paint").ToArray());
        spawner.bulletPrefab.gameObject.tag = "bullet";
        spawner.bulletPrefab.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        spawner.splashEffect = Seq("SplashHit", Prefab("SplashHits").transform, 0, 0, colours.Select(c => c + "Spot").ToArray());

        CharacterSpawner characters = game.character = script.AddComponent<CharacterSpawner>();
        characters.mainScript = game;
        characters.maxShootsPerMatch = 2;
        // 2 * i - 3 puts Spawn1 to Spawn3 at y values of -3, -1 and 1.
        characters.SpawnPositions = Enumerable.Range(0, 3).Select(i => Obj("Spawn" + (i + 1), null, 0, 2 * i - 3).transform).ToArray();
        GameObject character = Prefab("Character");
        foreach (string look in new[] { "Boy", "Girl", "Dog" })
        {
            // Three looks each get Idle, Hit and Walk frames, so nine frames in all get a collider
            // and an Animator.
            foreach (GameObject frame in Seq(look, character.transform, 0, 0, "Idle", "Hit", "Walk").children)
            {
                frame.AddComponent<PolygonCollider2D>();
                frame.AddComponent<Animator>();
            }
        }
        characters.CharacterSequence = character.AddComponent<ObjectSequence>();
        character.AddComponent<CharacterAI>().speed = 2;
        Obj("Bush", null, 0, -2).AddComponent<BoxCollider2D>().isTrigger = true;
    }
}
