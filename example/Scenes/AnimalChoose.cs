/*
 * Sets up four animals side by side, 4 apart from x -6. Each animal is a sequence of all four
 * kinds, and every kind has its own collider. The scene also has voice clips named after the
 * kinds, a Sfera sequence with one sprite for each kind, a listen button and a Paw.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Four animals, each showing a different kind; the voice says the kind to click.</summary>
    static void AnimalChoose()
    {
        Camera();
        string[] kinds = { "Cat", "Dog", "Cow", "Duck" };
        AnimalChooseManager game = Obj("AnimalChoose").AddComponent<AnimalChooseManager>();
        game.VoiceFX = Clips(1.5f, kinds);
        game.GoodFX = Clip("Good");
        game.BadFX = Clip("Bad");
        game.LifeHud = Lives();
        game.CanClick = false;
        game.Animals = new ObjectSequence[kinds.Length];
        for (int i = 0; i < kinds.Length; i++)
        {
            game.Animals[i] = Seq("Animal" + (i + 1), null, -6 + 4 * i, -2, kinds);
            // Every kind gets a collider, so whichever kind an animal shows can be clicked.
            foreach (GameObject kind in game.Animals[i].children)
                kind.AddComponent<BoxCollider2D>();
        }
        game.Sfera = Seq("Sfera", null, 0, 3, kinds.Select(k => "Sfera" + k).ToArray());
        game.ListenButton = Button("ListenButton", null, 7, 4);
        Sprite("Paw").gameObject.AddComponent<AnimalMousePosition>();
    }
}
