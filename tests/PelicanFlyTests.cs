/*
 * Plays PelicanFly: a click flaps upward, and touching the start paper or food removes it. An
 * obstacle costs one life even when touched twice, and after EndGame the final paper moves into
 * place and touching it wins.
 */
using UnityEngine;
using Xunit;

public class PelicanFlyTests
{
    [Fact]
    public void FlapsEatsAndFliesToTheLastPaper()
    {
        Play play = new Play("PelicanFly", 1);
        play.Do("click Pelican");
        // A click sets the upward velocity to 5.
        Assert.Equal(5, GameObject.Find("Pelican").GetComponent<Rigidbody2D>().velocity.y);
        play.Do("touch Pelican HartieInceput");
        Assert.Null(GameObject.Find("HartieInceput"));
        Assert.Contains("Sound: Good", play.Do("touch Pelican Food1"));
        Assert.Null(GameObject.Find("Food1"));
        // Two touches of the same obstacle still leave two lives.
        Assert.Contains("Bad!", play.Do("touch Pelican Obstacle1", "touch Pelican Obstacle1"));
        Assert.Equal(2, GameObject.Find("Lives").GetComponentsInChildren<SpriteRenderer>().Length);
        play.Do("move Pelican 4 0", "touch Pelican EndGame", "wait 2");
        Assert.Equal(new Vector3(6, 0, 0), GameObject.Find("HartieFinal").transform.position);
        Assert.EndsWith("Game over: SUCCESS\n", play.Do("touch Pelican HartieFinal"));
    }
}
