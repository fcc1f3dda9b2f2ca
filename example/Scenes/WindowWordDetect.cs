/*
 * Builds the window scene. A WindowWordDetect gets one voice clip per object kind and a Row parent
 * holding maxRows + 1 rows. Each row has a WindowManager whose three windows and three object
 * sequences share the same places.
 */
using EduUtils.Visual;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>Row0 (where Elina starts) and three rows of three windows, each window showing an
    /// object; the voice says the object whose window to click.</summary>
    static void WindowWordDetect()
    {
        Camera();
        string[] kinds = { "Ball", "Cat", "Apple", "Car", "Fish", "Sun" };
        WindowWordDetect game = Obj("WindowWordDetect").AddComponent<WindowWordDetect>();
        game.VoicesFX = Clips(1, kinds);
        game.goodFX = Clip("Good");
        game.badFX = Clip("Bad");
        game.lifeHud = Lives();
        game.maxRows = 3;
        game.Row = Obj("Row").transform;
        // The <= builds Row0 to Row3, four rows for a maxRows of 3, at y values of -4, -1.5, 1 and
        // 3.5.
        for (int r = 0; r <= game.maxRows; r++)
        {
            Transform row = Obj("Row" + r, game.Row, 0, -4 + 2.5f * r).transform;
            WindowManager windows = row.gameObject.AddComponent<WindowManager>();
            windows.rowObjects = new ObjectSequence[3];
            windows.windowArr = new ObjectSequence[3];
            for (int i = 0; i < 3; i++)
            {
                windows.windowArr[i] = Seq("Window" + (i + 1), row, -3 + 3 * i, 0, "Open", "Shut");
                // Only the window is given a collider here, not the object at the same place.
                windows.windowArr[i].gameObject.AddComponent<BoxCollider2D>();
                windows.rowObjects[i] = Seq("Object" + (i + 1), row, -3 + 3 * i, 0, kinds);
            }
        }
        game.Elina = Sprite("Elina", null, 0, -4).transform;
        game.listenButton = Button("ListenButton", null, 7, 4).transform;
    }
}
