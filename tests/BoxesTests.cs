/*
 * Plays the Boxes game through the Play helper and checks both the printed text and the scene
 * objects. The first test loads each animal named in an "Asking for:" line and steers the car both
 * ways. It then touches the finish wall, for five levels. The second test drops a box onto the
 * road and expects the same level asked again.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BoxesTests
{
    /// <summary>
    /// Looked up on each use, so it finds the controller in whatever scene the current Play
    /// started.
    /// </summary>
    static BoxesMainController Game => GameObject.Find("Boxes").GetComponent<BoxesMainController>();

    [Fact]
    public void LoadingTheAskedBoxesAndDrivingToTheWallWinsEveryLevel()
    {
        Play play = new Play("Boxes", 1);
        // Holds the first level's request text; the loop reads the animal names from it.
        string said = play.Do("wait 2");
        // Pig is clicked before any request is answered, so it is wrong and takes Life3.
        Assert.Contains("Bad!", play.Do("click Pig"));
        Assert.False(GameObject.Find("Lives/Life3"));
        for (int level = 0; level < 5; level++)
        {
            foreach (Match asked in Regex.Matches(said, "Asking for: (\\w+)"))
            {
                Assert.Contains("Good!", play.Do("click " + asked.Groups[1].Value, "wait 2"));
                // Its box (Box/Look/Animals/animal), loaded, clicked again while a second waits costs no life.
                Assert.DoesNotContain("Bad!", play.Do("click " + GameObject.Find(asked.Groups[1].Value).transform.parent.parent.parent.name));
            }
            // MoveRight should drive the back wheel motor at -500; the Horizontal axis at -1
            // should drive the front wheel at 500.
            play.Do("press MoveRight", "wait 0.1");
            Assert.Equal(-500, Game.carMain.BackWeel.motor.motorSpeed);
            play.Do("release", "key Horizontal -1", "wait 0.1");
            Assert.Equal(500, Game.carMain.FrontWheel.motor.motorSpeed);
            // The output after the finish wall holds the next level's requests, which the next
            // pass of the loop reads.
            said = play.Do("key Horizontal 0", "touch Car FinishWall", "wait 4.5");
        }
        Assert.EndsWith("Game over: SUCCESS\n", play.All);
        // Life2 still present shows that only the one wrong click cost a life.
        Assert.True(GameObject.Find("Lives/Life2"));
    }

    [Fact]
    public void AFallenBoxReplaysTheSameLevel()
    {
        Play play = new Play("Boxes", 1);
        play.Do("wait 2", "click Goat", "wait 2");
        // Box3 touching the road counts as a fallen box: levelIndex stays 0 and Goat is asked
        // again.
        Assert.Contains("Asking for: Goat", play.Do("touch Box3 Road", "wait 4.5"));
        Assert.Equal(0, Game.levelIndex);
        Assert.False(GameObject.Find("Lives/Life3"));
    }
}
