/*
 * Plays a game from text commands. Start checks the game name against Scenes.Names, resets Host
 * with the seed, clears MainManager.Result, gives Host its end test, builds the scene and runs one
 * frame. Do then takes one command line at a time, finds the object it names and turns the command
 * into Host input, frames, waits or a printed tree. Do relies on the scene that Start built.
 */
using System;
using System.Globalization;
using System.Linq;
using EduUtils.Interface;
using UnityEngine;

/// <summary>
/// Does the host's part of a game: loads its scene, runs the player loop and turns the player's
/// commands into input (the tests play through it too).
/// </summary>
public static class Commands
{
    /// <summary>
    /// Builds the game's scene with Random seeded and runs its first frame; false for an unknown game.
    /// The game stops at its result, as Unity leaves its scene.
    /// </summary>
    public static bool Start(string game, int seed)
    {
        if (!Scenes.Names.Contains(game))
            return false;
        Host.Reset(seed);
        MainManager.Result = null;
        // Host counts the game as over once a result is set; clearing the result first keeps an
        // old game's result from ending this one at once.
        Host.Ended = () => MainManager.Result != null;
        Scenes.Build(game);
        Host.Frame();
        return true;
    }

    public static void Do(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        // These commands need a found object, and GameObject.Find only returns active ones: "touch
        // Car Wall" with no active Car prints "No active object Car". A bare "tree" needs none.
        bool named = words[0] is "click" or "press" or "point" or "touch" or "move" or "send" || (words[0] == "tree" && words.Length > 1);
        if (named && target == null)
        {
            Host.Output.WriteLine("No active object " + (words.Length > 1 ? words[1] : "named"));
            return;
        }
        switch (words[0])
        {
            // A click is a press and a release with a frame after each, so scripts see the button
            // go down and come up in separate frames.
            case "click":
                Host.Press(target.transform.position);
                Host.Frame();
                Host.Release();
                Host.Frame();
                break;
            case "press":
                Host.Press(target.transform.position);
                Host.Frame();
                break;
            case "release":
                Host.Release();
                Host.Frame();
                break;
            case "point":
                Host.Point(target.transform.position);
                Host.Frame();
                break;
            case "key":
                Host.SetAxis(words[1], Number(words[2]));
                break;
            case "touch":
                GameObject other = GameObject.Find(words[2]);
                if (other == null)
                    Host.Output.WriteLine("No active object " + words[2]);
                else
                    Host.Contact(target, other);
                break;
            case "move":
                // Keeps the object's z, so only x and y change.
                target.transform.position = new Vector3(Number(words[2]), Number(words[3]), target.transform.position.z);
                break;
            case "send":
                target.SendMessage(words[2]);
                break;
            case "wait":
                Host.Run(Number(words[1]));
                break;
            case "tree":
                // A named root prints only that subtree; without one, every active root prints.
                foreach (GameObject root in target != null ? new[] { target } : Host.Roots.Where(g => g.activeSelf).ToArray())
                    Print(root.transform, 0);
                break;
            default:
                Host.Output.WriteLine("Unknown command " + words[0]);
                break;
        }
    }

    /// <summary>
    /// The invariant culture parses "0.5" the same whatever the machine's locale is.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static void Print(Transform t, int depth)
    {
        // Indents two spaces for each level of depth; the cast to Vector2 prints only x and y.
        Host.Output.WriteLine(new string(' ', depth * 2) + t.name + " " + (Vector2)t.position);
        for (int i = 0; i < t.childCount; i++)
        {
            // Inactive children are skipped together with their whole subtrees.
            if (t.GetChild(i).gameObject.activeSelf)
                Print(t.GetChild(i), depth + 1);
        }
    }
}
