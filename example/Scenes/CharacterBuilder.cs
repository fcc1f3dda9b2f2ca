/*
 * Builds the character builder. There are five part buttons, each an ObjectSequence of all five
 * icons. Each part has a panel under Elements with three clickable sequences of its variants, and
 * a hidden Face sequence under BodyParts. The clip fields are filled from the variants rows in
 * part order, and the manager is set to ask 3 parts over 2 rounds.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Five body-part buttons; each part's panel shows its three variants, and the voice names one.</summary>
    static void CharacterBuilder()
    {
        Camera();
        string[] parts = { "Hair", "Eyes", "Mouth", "Ears", "Nose" };
        // Row i belongs to parts[i], and the clip fields, panels and faces below all index it that
        // way.
        string[][] variants =
        {
            new[] { "CurlyHair", "StraightHair", "RedHair" }, new[] { "BlueEyes", "GreenEyes", "BrownEyes" },
            new[] { "SmileMouth", "OpenMouth", "SadMouth" }, new[] { "BigEars", "SmallEars", "PointyEars" },
            new[] { "LongNose", "RoundNose", "SmallNose" },
        };
        CharacterBuilder game = Obj("CharacterBuilder").AddComponent<CharacterBuilder>();
        game.lifeHud = Lives();
        game.GoodFX = Clip("Good");
        game.BadFX = Clip("Bad");
        game.ClickFX = Clip("Click", 0.2f);
        game.hairClips = Clips(1, variants[0]);
        game.eyesClips = Clips(1, variants[1]);
        game.mouthClips = Clips(1, variants[2]);
        game.earClips = Clips(1, variants[3]);
        game.noseClips = Clips(1, variants[4]);
        game.ToAsk = 3;
        game.maxRounds = 2;
        game.ButtonsSequence = new ObjectSequence[parts.Length];
        game.Elements = Seq("Elements", null, 11.167f, 0);
        game.BodyParts = Obj("BodyParts").transform;
        // Buttons stand 1.5 apart down the right side, at y 3, 1.5, 0, -1.5 and -3.
        for (int i = 0; i < parts.Length; i++)
        {
            // A button shows its own part's icon: its index is the part it stands for.
            game.ButtonsSequence[i] = Seq(parts[i], null, 8.651f, 3 - 1.5f * i, parts.Select(p => p + "Icon").ToArray());
            game.ButtonsSequence[i].setCurrentChildIndex(i);
            game.ButtonsSequence[i].gameObject.AddComponent<BoxCollider2D>();
            Transform panel = Obj(parts[i] + "Panel", game.Elements.transform).transform;
            // Each panel stacks three sequences 2 apart, at y 2, 0 and -2. Every sequence holds
            // all three variants and has a collider.
            for (int e = 0; e < 3; e++)
                Seq(parts[i] + (e + 1), panel, 0, 2 - 2 * e, variants[i]).gameObject.AddComponent<BoxCollider2D>();
            // Face sequences start inactive.
            Seq("Face" + parts[i], game.BodyParts, 0, 0, variants[i].Select(v => "Face" + v).ToArray()).gameObject.SetActive(false);
        }
        game.ListenButton = Button("ListenButton", null, 0, 4).transform;
        game.StarsSFX = Particles("Stars");
        game.Render = Sprite("Render");
    }
}
