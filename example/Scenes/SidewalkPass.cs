using System.Linq;
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Three levels stacked 11 and 21.8 above each other (where the script scrolls them), two rows of
    /// stepping stones each: four stones where the row's parity matches the level's, else three. Each
    /// stone shows one of the numbers Zero..Nine; the voice says the number to step on.
    /// </summary>
    static void SidewalkPass()
    {
        Camera();
        string[] numbers = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };
        SidewalkPassScript game = Obj("SidewalkPass").AddComponent<SidewalkPassScript>();
        game.VoicesFX = Clips(1f, numbers);
        game.GoodFX = Clip("Good");
        game.BadFX = Clip("Bad");
        game.lifeHUD = Lives();
        game.Level = Obj("Level").transform;
        float[] heights = { 0, 11, 21.8f };
        game.Levels = new GameObject[heights.Length];
        int rowNumber = 0;
        for (int level = 0; level < heights.Length; level++)
        {
            game.Levels[level] = Obj("Level" + (level + 1), game.Level, 0, heights[level]);
            for (int row = 0; row < 2; row++)
            {
                GameObject rowObject = Obj("Row" + ++rowNumber, game.Levels[level].transform, 0, -3 + 4 * row);
                int count = row % 2 == level % 2 ? 4 : 3;
                DalaNumberManager stones = rowObject.AddComponent<DalaNumberManager>();
                stones.Stones = Enumerable.Range(0, count)
                    .Select(i => Seq("Stone" + (i + 1), rowObject.transform, 3 * i - 1.5f * (count - 1), 0, numbers)).ToArray();
                foreach (ObjectSequence stone in stones.Stones)
                    stone.gameObject.AddComponent<BoxCollider2D>();
            }
        }
        game.SideObjects = new[] { Seq("SideLeft", null, -8, 0, "Tree", "Bush", "Lamp"), Seq("SideRight", null, 8, 0, "Tree", "Bush", "Lamp") };
        game.RelistenButton = Button("RelistenButton", null, 7, 4);
        game.StarsFX = Particles("StarsFX", 0.5f);
        game.Paw = Sprite("Paw", null, 0, -4.5f).gameObject;
    }
}
