/*
 * Tests PelicanFall: a played game popping the asked count of balloons of the asked colour over
 * four levels. Through reflection on PelicanFallLevel, it also checks the colour counts and the
 * questions drawn from them.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class PelicanFallTests
{
    /// <summary>
    /// Balloons 1 to 11 still visible (x scale above 0) whose current child is the given colour.
    /// </summary>
    static GameObject[] Shown(string colour) => Enumerable.Range(1, 11).Select(i => GameObject.Find("Baloon" + i))
        .Where(b => b.transform.localScale.x > 0 && b.GetComponent<ObjectSequence>().CurrentChild.name == colour).ToArray();

    static object Run(PelicanFallLevel level, string method) =>
        typeof(PelicanFallLevel).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(level, null);

    static int[] Colors(PelicanFallLevel level) =>
        (int[])typeof(PelicanFallLevel).GetField("colors", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(level);

    [Fact]
    public void PoppingTheAskedBalloonsDropsFourPelicans()
    {
        Play play = new Play("PelicanFall", 1);
        string said = play.Do("wait 1");
        string colour = Regex.Match(said, @"nr of (\w+)").Groups[1].Value;
        // Clicking the first balloon not of the asked colour leaves two lives.
        GameObject wrong = Enumerable.Range(1, 11).Select(i => GameObject.Find("Baloon" + i)).First(b => !Shown(colour).Contains(b));
        Assert.Contains("Bad click", play.Do("click " + wrong.name));
        Assert.Equal(2, GameObject.Find("Lives").GetComponentsInChildren<SpriteRenderer>().Length);
        for (int level = 0; level < 4; level++)
        {
            // Each question reads "n nr of colour"; popping n matching balloons yields the next
            // question, until none is printed and the pelican is moved down to end the level.
            for (Match m; (m = Regex.Match(said, @"(\d) nr of (\w+)")).Success;)
            {
                said = "";
                foreach (GameObject b in Shown(m.Groups[2].Value).Take(int.Parse(m.Groups[1].Value)))
                    said += play.Do("click " + b.name, "wait 0.5");
            }
            said = play.Do("move Pelican 0 -8", "wait 1.5");
        }
        Assert.EndsWith("Game over: SUCCESS\n", said);
        // At least one question asked for four.
        Assert.Contains("4 nr of", play.All);
    }

    [Fact]
    public void ColoursStartAtTwoEachAndTheExtrasSpread()
    {
        new Play("PelicanFall", 5);
        PelicanFallLevel level = GameObject.Find("Level1").GetComponent<PelicanFallLevel>();
        int[] colors = Colors(level);
        for (int c = 0; c < 4; c++)
            Assert.Equal(colors[c], level.baloons.Count(b => b.CurrentChildIndex == c));
        for (int i = 0; i < 100; i++)
        {
            Run(level, "GenerateColorArray");
            // Eleven balloons with every colour between two and four, e.g. 2+2+3+4.
            Assert.True(colors.Sum() == 11 && colors.Min() == 2 && colors.Max() <= 4, string.Join(",", colors));
        }
    }

    [Fact]
    public void QuestionsNeverLeaveOneBalloonOfAColour()
    {
        new Play("PelicanFall", 7);
        PelicanFallLevel level = GameObject.Find("Level1").GetComponent<PelicanFallLevel>();
        int[] colors = Colors(level);
        // With counts set to 5, 4, 3 and 0, each question asks at least two and leaves none or at
        // least two. From 5 it may ask 2, 3 or 5 but not 4, and colour 3 is never asked.
        new[] { 5, 4, 3, 0 }.CopyTo(colors, 0);
        for (int i = 0; i < 100; i++)
        {
            Run(level, "NextQuestion");
            int left = colors[level.getQuestionColor] - level.getQuestionNr;
            Assert.True(level.getQuestionNr >= 2 && (left == 0 || left >= 2), level.getQuestionColor + ": " + level.getQuestionNr);
        }
    }
}
