/*
 * Builds the runner scene. The camera is the manager's target and carries the hidden listen button
 * and two bubbles. A Vehicles sequence holds five vehicles, each with a collider, a body and a
 * CarController linked back to the manager. Eight stations, two per round, carry a sign and a
 * mask, and each round has a reset point 25 before its stations. An obstacle at x 180, Finish at
 * 200 and the farm at 210 end the road.
 */
using EduUtils.Characters;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// A road to the right with four rounds of two stations (x 40, 80, 120, 160; y 0 and 3), each
    /// showing a vehicle; the voice says the vehicle to switch to. Then the plane flies past an
    /// obstacle to Finish and the farm.
    /// </summary>
    static void RunnerGame()
    {
        string[] kinds = { "Bike", "Car", "Bus", "Tractor", "Plane" };
        RunnerGame game = Obj("RunnerGame").AddComponent<RunnerGame>();
        game.VoicesFX = Clips(1.5f, kinds);
        game.goodFX = Clip("Good");
        game.badFX = Clip("Bad");
        game.lifeHud = Lives();
        game.target = Camera().transform;
        game.listenButton = Button("ListenButton", game.target, 7, 4).transform;
        game.listenButton.gameObject.tag = "button";
        game.listenButton.gameObject.SetActive(false);
        game.Bubbles = new[] { Seq("Bubble1", game.target, 11, 0, kinds), Seq("Bubble2", game.target, 11, 3, kinds) };
        game.poofFX = Particles("PoofFX");
        game.starsFX = Particles("StarsFX", 1);

        game.Vehicles = Seq("Vehicles", null, 0, 0, kinds);
        foreach (GameObject vehicle in game.Vehicles.children)
        {
            vehicle.AddComponent<BoxCollider2D>();
            vehicle.AddComponent<Rigidbody2D>();
            CarController car = vehicle.AddComponent<CarController>();
            (car.main, car.speed, car.jumpForce) = (game, 5, 3);
            // Every vehicle except the plane gets a clickable Wheel child.
            if (vehicle.name != "Plane")
                Button("Wheel", vehicle.transform, 0, -0.5f);
        }
        // Index 4 is Plane, the last entry of kinds, so this must change if kinds is reordered.
        game.plane = game.Vehicles.children[4].transform;
        game.plane.gameObject.AddComponent<FlappyChar>().flapVelocity = 4;
        // The road is centred at x 100 and scaled 220 along x.
        Button("Road", null, 100, -1).transform.localScale = new Vector3(220, 1, 1);

        Transform stations = Obj("Stations").transform;
        game.Stations = new Transform[8];
        game.ResetPoints = new Transform[4];
        for (int i = 0; i < 8; i++)
        {
            // i / 2 is the round and i % 2 the lane: Station3 (i = 2) is at (80, 0) and Station4
            // at (80, 3).
            Transform station = game.Stations[i] = Obj("Station" + (i + 1), stations, 40 + 40 * (i / 2), 3 * (i % 2)).transform;
            station.gameObject.tag = "station";
            station.gameObject.AddComponent<EdgeCollider2D>().isTrigger = true;
            Seq("Sign", station, 0, 1, kinds);
            station.gameObject.AddComponent<MaskSwitcher>().mask = Sprite("Mask", station).transform;
            // Only even i adds a reset point, one per round: ResetPoint2 is at x 55.
            if (i % 2 == 0)
                game.ResetPoints[i / 2] = Obj("ResetPoint" + (i / 2 + 1), null, 15 + 40 * (i / 2), 0).transform;
        }
        foreach ((string name, float x) in new[] { ("Obstacle", 180f), ("Finish", 200f) })
        {
            GameObject thing = Obj(name, null, x, 2);
            // Finish uses its own name as its tag, and the other object is tagged obstacle.
            thing.tag = name == "Finish" ? name : "obstacle";
            thing.AddComponent<BoxCollider2D>().isTrigger = true;
        }
        game.ferma = Obj("Ferma", null, 210, 0).transform;
    }
}
