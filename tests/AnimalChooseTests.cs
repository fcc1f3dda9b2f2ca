/*
 * Plays AnimalChoose through text commands (waits and clicks on objects by name), reads the kind
 * the voice asked for from the printed "Sound:" lines, clicks it, and then checks the final
 * message and which life icons are still found.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AnimalChooseTests
{
    static readonly string[] Kinds = { "Cat", "Dog", "Cow", "Duck" };

    /// <summary>The kind the voice asked for last.</summary>
    static string Asked(string printed) => Regex.Matches(printed, @"Sound: (?!Good|Bad)(\w+)").Last().Groups[1].Value;

    [Fact]
    public void FindsEveryAnimalItHearsDespiteOneWrongPick()
    {
        Play play = new Play("AnimalChoose", 1);
        string printed = play.Do("wait 1.5");
        for (int round = 0; round < Kinds.Length; round++)
        {
            // Asked skips any "Sound:" line whose word starts with Good or Bad and takes the last
            // one left, so "Sound: Dog\nSound: Good" gives "Dog".
            string kind = Asked(printed);
            if (round == 0)
                Assert.Contains("Bad", play.Do("click " + Kinds.First(k => k != kind)));
            printed = play.Do("click " + kind, "wait 2.4");
        }
        // The carriage returns are removed so the end check matches with either line ending.
        Assert.EndsWith("Game over: SUCCESS\n", play.All.Replace("\r", ""));
        Assert.NotNull(GameObject.Find("Lives/Life2"));
        Assert.Null(GameObject.Find("Lives/Life3"));
    }

    [Fact]
    public void WrongPickIsIgnoredTheSecondTime()
    {
        Play play = new Play("AnimalChoose", 1);
        string wrong = Kinds.First(k => k != Asked(play.Do("wait 1.5")));
        // The same wrong kind is clicked twice, and Life2 must still be found afterwards.
        play.Do("click " + wrong, "click " + wrong);
        Assert.NotNull(GameObject.Find("Lives/Life2"));
    }
}
