/*
 * Builds the store scene. A StoreMainScript gets one voice clip per garment, three clothes slots
 * that each hold all six garments in the garments order, and a sequence of three levels. Each
 * level gets a TweenPathManager with two characters and one DOTween path per slot, so path i leads
 * to slot i.
 */
using DG.Tweening;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Three clothes slots showing garments in look-alike pairs (0-1, 2-3, 4-5); the voice names the
    /// garment to click. Each level has a right and a wrong character and a path to every slot.
    /// </summary>
    static void Store()
    {
        Camera();
        string[] garments = { "Shirt", "TShirt", "Coat", "Jacket", "Boots", "Shoes" };
        StoreMainScript game = Obj("Store").AddComponent<StoreMainScript>();
        game.VoicesFX = Clips(1f, garments);
        game.goodFX = Clip("Good");
        game.badFX = Clip("Bad");
        game.lifeHud = Lives();
        game.toAsk = 3;
        game.dist = 10;
        game.Clothes = new ObjectSequence[3];
        for (int i = 0; i < game.Clothes.Length; i++)
        {
            // -4 + 4 * i puts the slots at x values of -4, 0 and 4, all at y 2.
            game.Clothes[i] = Seq("Clothes" + (i + 1), null, -4 + 4 * i, 2, garments);
            game.Clothes[i].gameObject.AddComponent<BoxCollider2D>();
        }
        game.LevelSequence = Seq("LevelSequence", null, 0, 0, "Level1", "Level2", "Level3");
        foreach (GameObject level in game.LevelSequence.children)
        {
            TweenPathManager paths = level.AddComponent<TweenPathManager>();
            paths.Characters = new Transform[2];
            paths.Points = new Transform[game.Clothes.Length];
            for (int c = 0; c < 2; c++)
            {
                // Index 0 is the wrong character and index 1 the right one; both are placed at
                // (-7, -3), the same place as the path objects.
                paths.Characters[c] = Obj(c == 0 ? "WrongCharacter" : "RightCharacter", level.transform, -7, -3).transform;
                Obj("Body", paths.Characters[c]).AddComponent<Animator>().enabled = false;
            }
            for (int i = 0; i < paths.Points.Length; i++)
            {
                DOTweenPath path = Obj("Point" + (i + 1), level.transform, -7, -3).AddComponent<DOTweenPath>();
                // Each path rises at its slot's x from y -2 to y 1, just below the slot at y 2;
                // for slot 0 the waypoints are (-4, -2) then (-4, 1).
                path.waypoints = new[] { new Vector3(-4 + 4 * i, -2), new Vector3(-4 + 4 * i, 1) };
                path.pathType = PathType.CatmullRom;
                paths.Points[i] = path.transform;
            }
        }
        game.FadeScreen = Sprite("FadeScreen");
        game.starsFX = Particles("Stars");
        game.poofFX = Particles("Poof");
        game.listenButton = Button("ListenButton", null, 7, 4).transform;
    }
}
