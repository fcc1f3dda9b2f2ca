/*
 * Builds the boxes scene. Three shelf boxes each have three Look children, and each Look holds an
 * Animals sequence of all eleven animals. Each box also has a collider, a kinematic body and a
 * two-point tween path whose completion calls the manager's MakeDynamic. A car with two box
 * places, two wheel joints and two move buttons stands on a tagged Road, and a tagged FinishWall
 * lies to its right. The obstacle sequence takes its length from the manager's ToAsk.
 */
using System.Linq;
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Three boxes on a shelf, each with three looks holding the eleven animals; the voice names the
    /// animal whose box to load. The loaded car drives to the finish wall (`touch Car FinishWall`).
    /// </summary>
    static void Boxes()
    {
        Camera();
        string[] animals = { "Cat", "Dog", "Cow", "Duck", "Pig", "Horse", "Sheep", "Goat", "Hen", "Frog", "Bee" };
        BoxesMainController game = Obj("Boxes").AddComponent<BoxesMainController>();
        game.VoicesFX = Clips(1.5f, animals);
        game.goodFX = Clip("Good");
        game.badFX = Clip("Bad");
        game.lifeHud = Lives();
        game.Boxes = new ObjectSequence[3];
        for (int i = 0; i < game.Boxes.Length; i++)
        {
            GameObject box = Obj("Box" + (i + 1), null, -4 + 4 * i, 2);
            // j runs up to the box count, so each box gets three looks.
            for (int j = 1; j <= game.Boxes.Length; j++)
                Seq("Animals", Obj("Look" + j, box.transform).transform, 0, 0, animals);
            game.Boxes[i] = box.AddComponent<ObjectSequence>();
            box.AddComponent<BoxCollider2D>();
            box.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            DOTweenPath path = box.AddComponent<DOTweenPath>();
            // The path first rises from the box's own x to height 4, then ends at (-6, -2). Box1
            // starts at x -4 and Box3 at x 4.
            path.waypoints = new[] { new Vector3(-4 + 4 * i, 4), new Vector3(-6, -2) };
            path.onComplete.AddListener(game.MakeDynamic);
        }
        game.stopWall = Obj("StopWall", null, -3, -3).transform;
        game.listenButton = Button("ListenButton", null, 7, 4).transform;
        // One obstacle child for each question: a ToAsk of 3 makes Obstacle1 to Obstacle3.
        game.ObstacleSequence = Seq("ObstacleSequence", null, 2, -3, Enumerable.Range(1, game.ToAsk).Select(n => "Obstacle" + n).ToArray());
        game.render = Sprite("Render");
        game.starFX = Particles("StarFX");
        game.poofFX = Particles("PoofFX");

        game.Car = Obj("Car", null, -6, -3).transform;
        game.Car.gameObject.AddComponent<BoxCollider2D>();
        game.CarBoxesPositions = new[] { Obj("CarBoxPosition1", game.Car, -0.5f, 1).transform, Obj("CarBoxPosition2", game.Car, 0.5f, 1).transform };
        game.carMain = game.Car.gameObject.AddComponent<CarMovement>();
        game.carMain.CarBody = game.Car.gameObject.AddComponent<Rigidbody2D>();
        game.carMain.BackWeel = Obj("BackWeel", game.Car, -0.5f, -0.5f).AddComponent<WheelJoint2D>();
        game.carMain.FrontWheel = Obj("FrontWheel", game.Car, 0.5f, -0.5f).AddComponent<WheelJoint2D>();
        game.carMain.MoveButtons = new[] { Button("MoveRight", null, 6, -4.5f).transform, Button("MoveLeft", null, 4, -4.5f).transform };
        Button("FinishWall", null, 8, -3).tag = "finishWall";
        Button("Road", null, 0, -4.5f).tag = "upRoad";
    }
}
