/*
 * Drives the Splash scene through scripted commands given to Play.Do, and checks the printed
 * output and the scene tree. One test plays a whole game: a wrong paint click costs a life, then
 * two rounds of picking the asked paint and hitting characters end in success. The other test
 * drives the CharacterSpawner component directly over two rounds. It checks that the two
 * characters on screen never share a look.
 */
using System.Linq;
using EduUtils.Visual;
using UnityEngine;
using Xunit;

public class SplashTests
{
    [Fact]
    public void TwoRoundsOfPickingThePaintAndHittingTwoCharactersWinAfterAWrongSplashCostsALife()
    {
        Play play = new Play("Splash", 5);
        Assert.Contains("Asking for Green", play.Do("wait 1.2"));
        Assert.Contains("Bad!", play.Do("click Red"));
        // The wrong splash removes Life3, so lives are taken from the highest number down.
        Assert.DoesNotContain("Life3", play.Do("tree Lives"));
        play.Do("click Green", "wait 1.5", "click Girl/Walk", "wait 1", "touch Bullet(Clone) Girl/Walk", "wait 5.1",
            "touch Dog/Walk Bush", "wait 0.6");
        Assert.Contains("Dog (0, 1)", play.Do("tree Character(Clone)"));
        // "Asking for Red" appears only after the first round's two hits, which marks the start of
        // the second round.
        Assert.Contains("Asking for Red", play.Do("wait 7", "click Boy/Walk", "wait 0.5", "touch Bullet(Clone) Boy/Walk", "wait 2.5"));
        play.Do("click Red", "wait 1.5", "click Boy/Walk", "wait 1", "touch Bullet(Clone) Boy/Walk", "wait 6",
            "click Girl/Walk", "wait 0.5", "touch Bullet(Clone) Girl/Walk");
        Assert.EndsWith("Game over: SUCCESS", play.Do("wait 2").Trim());
    }

    [Fact]
    public void SpawnerNeverShowsALookTwiceAtOnceAcrossRounds()
    {
        new Play("Splash", 1);
        GameObject script = GameObject.Find("SCRIPT");
        CharacterSpawner spawner = script.GetComponent<CharacterSpawner>();
        for (int round = 0; round < 2; round++)
        {
            // Each round enables spawning and asks for the next character, then runs 6.1 seconds
            // so that two characters are on scene before the checks.
            spawner.CanSpawn = true;
            spawner.NextCharacter();
            Host.Run(6.1f);
            for (int i = 0; i < 20; i++)
            {
                // The first character walks off: the next one comes in at once.
                spawner.CharactersOnScene[0].transform.position = new Vector3(14, 0);
                Host.Frame();
                uint[] looks = spawner.CharactersOnScene.Select(c => c.GetComponent<ObjectSequence>().CurrentChildIndex).ToArray();
                // Comparing the count with the distinct count asserts two things at once: exactly
                // two characters are on scene, and their look indices differ. For example, looks
                // {1, 1} give {2, 1} and fail.
                Assert.Equal(new[] { 2, 2 }, new[] { looks.Length, looks.Distinct().Count() });
            }
            // Ends the round with both characters on screen.
            script.GetComponent<SplashManager>().ShowPanel();
        }
    }
}
