using System.Linq;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Three screens, an animal each with its bars (Sleep, Garbage, Food) and what answers them: the
    /// Door, the garbage pieces (hidden until asked for) and the Bowl. The answer is the sibling index:
    /// the Bowl comes before the Door, so the script's Start (Bowl to 1, then Door to 0) leaves Door,
    /// Trash, Bowl in bar order. The camera's arrows and the bubbles (showing the other animals) move
    /// between screens.
    /// </summary>
    static void HappyFarm()
    {
        string[] kinds = { "Cow", "Pig", "Dog" };
        float[] screens = { 0f, 19.25f, 38.4f };
        string[] looks = { "Cow1", "Cow2", "Pig1", "Pig2", "Dog1", "Dog2" };
        HappyFarm game = Obj("HappyFarm").AddComponent<HappyFarm>();
        Transform cam = Camera().transform;
        game.MainCam = cam;
        game.VoicesFX = Clips(1.5f, kinds);
        game.goodFX = Clip("Good");
        game.badFX = Clip("Bad");
        game.clickFX = Clip("Click", 0.3f);
        game.lifeHud = Lives();
        game.Arrows = new[] { Button("RightArrow", cam, 8, 0).transform, Button("LeftArrow", cam, -8, 0).transform };
        game.listenButton = Button("ListenButton", cam, 8, 4).transform;
        game.toAsk = 3;
        game.animals = new AnimalEventManager[3];
        game.Bubbles = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            AnimalEventManager animal = game.animals[i] = Sprite(kinds[i], null, screens[i], 0).gameObject.AddComponent<AnimalEventManager>();
            animal.foodBol = Button("Bowl", animal.transform, 5, 0).transform;
            Sprite("Meal", animal.foodBol);
            animal.Trash = Seq("Trash", animal.transform, 0, -3, "Empty", "Full");
            animal.sleepDoor = Seq("Door", animal.transform, -5, 0, "Shut", "Open");
            animal.sleepDoor.gameObject.AddComponent<BoxCollider2D>();
            animal.Garbages = new Transform[2];
            for (int j = 0; j < 2; j++)
            {
                animal.Garbages[j] = Button("Garbage" + (j + 1), animal.transform, -3 + 6 * j, -3).transform;
                animal.Garbages[j].localScale = Vector3.zero;
            }
            BarrManager bars = animal.animalBar = Obj("Bars", animal.transform, 0, 2).AddComponent<BarrManager>();
            bars.scalingBars = new[] { "Sleep", "Garbage", "Food" }.Select(n => Obj(n, bars.transform).AddComponent<ScalingBar>()).ToArray();
            bars.decayRate = new[] { 10f, 10f, 10f };
            game.Bubbles[i] = Obj("Bubble" + (i + 1), null, screens[i], 3.5f).transform;
            for (int j = 0; j < 4; j++)
                Seq("B" + (j + 1), game.Bubbles[i], -4.5f + 3 * j, 0, looks).gameObject.AddComponent<BoxCollider2D>();
            game.Bubbles[i].gameObject.SetActive(i == 0);
        }
    }
}
