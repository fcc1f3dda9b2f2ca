using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Two lanes (y 2 and -2); obstacles come from the right in either lane. A click switches the
    /// player's lane; when the script's timer (61 s) runs out the player drives off and wins.
    /// </summary>
    static void PlayerPositionSwitch()
    {
        Camera();
        PlayerPositionSwitchManager game = Obj("PlayerPositionSwitch").AddComponent<PlayerPositionSwitchManager>();
        game.GoodFX = Clip("Good");
        game.BadFX = Clip("Bad");
        game.ClickFX = Clip("Click", 0.2f);
        game.lifeHud = Lives();
        game.Player = Button("Player", null, -8, 0);
        game.StartPositions = new[] { Obj("StartPosition1", null, -8, 2).transform, Obj("StartPosition2", null, -8, -2).transform };
        game.moveSpeed = 0.3f;
        game.PoofFX = Particles("PoofFX");
        game.bgMover = Obj("Background").AddComponent<ScrollingBgScript>();
        game.bgMover.bgRender = game.bgMover.gameObject.AddComponent<SpriteRenderer>();
        game.bgMover.speed = 0.5f;

        ObstacleSpawner spawner = game.spawner = Obj("ObstacleSpawner").AddComponent<ObstacleSpawner>();
        spawner.spawnPoints = new[] { Obj("SpawnPoint1", null, 10, 2).transform, Obj("SpawnPoint2", null, 10, -2).transform };
        spawner.WaitSpawnTime = 1;
        spawner.minDist = 1.5f;
        spawner.maxDist = 2.5f;
        spawner.ObstacleSequence = Seq("Obstacle", Prefab("Obstacles").transform, 0, 0, "Cone", "Barrel");
        spawner.ObstacleSequence.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        spawner.ObstacleSequence.gameObject.AddComponent<ObstacleMover>().moveSpeed = 10;
    }
}
