using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Four levels of eleven balloons (eight and three extras) over a pelican; the voice says a count and a
    /// colour, the shown child of a balloon is its colour. Balloon names repeat from level to level:
    /// only the level on screen is active.
    /// </summary>
    static void PelicanFall()
    {
        Camera();
        string[] colours = { "blue", "green", "red", "yellow" };
        string[] counts = { "2", "3", "4", "5" };
        PelicanFall game = Obj("PelicanFall").AddComponent<PelicanFall>();
        AudioClip[][] voices = colours.Select(c => Clips(1.5f, counts.Select(n => n + " " + c).ToArray())).ToArray();
        game.blueVoicesFX = voices[0];
        game.greenVoicesFX = voices[1];
        game.redVoicesFX = voices[2];
        game.yellowVoicesFX = voices[3];
        game.lifeHud = Lives();
        game.goodFX = Clip("Good", 0.5f);
        game.badFX = Clip("Bad", 0.5f);
        game.blackScreen = Sprite("BlackScreen");
        game.soundButton = Button("SoundButton", null, 7, 4);
        game.levels = new PelicanFallLevel[4];
        for (int l = 0; l < 4; l++)
        {
            GameObject level = Obj("Level" + (l + 1));
            level.SetActive(false);
            PelicanFallLevel fall = level.AddComponent<PelicanFallLevel>();
            fall.main = game;
            fall.pelican = Sprite("Pelican", level.transform, 0, -2).transform;
            fall.baloons = new EduUtils.Visual.ObjectSequence[11];
            for (int i = 0; i < 11; i++)
            {
                fall.baloons[i] = Seq("Baloon" + (i + 1), level.transform, -7.5f + 1.5f * i, 1, colours);
                fall.baloons[i].gameObject.AddComponent<BoxCollider2D>();
                fall.baloons[i].gameObject.AddComponent<Baloon>();
            }
            game.levels[l] = fall;
        }
    }
}
