/*
 * Feeds Muzo each food it names after one wrong food costs a life, then expects success with Life2
 * still shown.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MuzoEatTests
{
    [Fact]
    public void FeedingMuzoEveryNamedFoodWins()
    {
        Play play = new Play("MuzoEat", 1);
        Assert.Contains("Sound: Apple", play.Do("wait 1"));
        Assert.Contains("Bad", play.Do("click Banana", "wait 1.5"));
        Assert.False(GameObject.Find("Lives/Life3"));
        string said = "Sound: Apple";
        for (int food = 0; food < 4; food++)
            said = play.Do("click " + Regex.Match(said, "Sound: (?!Good)(\\w+)").Groups[1].Value, "wait 3.5");
        Assert.EndsWith("Game over: SUCCESS\n", play.All);
        Assert.True(GameObject.Find("Lives/Life2"));
    }
}
