/*
 * Builds the feeding scene. Four foods are each a one-sprite ObjectSequence with a collider on the
 * shown child. Voice clips are named after the foods, and a Muzo head with an Animator has a mouth
 * child.
 */
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Four foods on the table; the voice names the one to feed Muzo.</summary>
    static void MuzoEat()
    {
        Camera();
        string[] foods = { "Apple", "Banana", "Carrot", "Bread" };
        MuzoEatManager game = Obj("MuzoEat").AddComponent<MuzoEatManager>();
        game.VoicesFX = Clips(1.5f, foods);
        game.goodFX = Clip("Good");
        game.badFx = Clip("Bad");
        game.lifeHud = Lives();
        game.MuzoFoods = new ObjectSequence[foods.Length];
        for (int i = 0; i < foods.Length; i++)
        {
            // Foods sit 4 apart at y -3, at x -6, -2, 2 and 6.
            game.MuzoFoods[i] = Seq("Food" + (i + 1), null, -6 + 4 * i, -3, foods[i]);
            game.MuzoFoods[i].CurrentChild.AddComponent<BoxCollider2D>();
        }
        game.MuzoHead = Obj("MuzoHead", null, 0, 2);
        game.MuzoHead.AddComponent<Animator>();
        game.MuzoMouth = Obj("MuzoMouth", game.MuzoHead.transform, 0, -1);
        game.ListenButton = Button("ListenButton", null, 7, 4);
    }
}
