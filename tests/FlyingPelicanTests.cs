/*
 * Flies the pelican up and right, then checks that an obstacle hit brings the lightning level with
 * it. Touching the lightning costs a life and hides it, and EndGame leads to success.
 */
using UnityEngine;
using Xunit;

public class FlyingPelicanTests
{
    [Fact]
    public void FliesToTheTowerAfterTheLightningCostsALife()
    {
        Play play = new Play("FlyingPelican");
        play.Do("key Horizontal 1", "key Vertical 1", "wait 1", "key Vertical 0");
        Transform fulger = GameObject.Find("Fulger").transform;
        Vector3 pelican = GameObject.Find("Pelican").transform.position;
        // One second of input leaves the pelican at (0,4) to three decimals.
        Assert.Equal(0, pelican.x, 3);
        Assert.Equal(4, pelican.y, 3);
        Assert.Contains("Hit...", play.Do("touch Pelican Obstacle1", "wait 0.6"));
        // After the hit the lightning stands at x -6.5, level with the pelican.
        Assert.Equal(-6.5f, fulger.position.x, 3);
        Assert.Equal(4, fulger.position.y, 3);
        play.Do("touch Pelican Fulger", "wait 0.5");
        Assert.DoesNotContain("Life3", play.Do("tree Lives"));
        Assert.False(fulger.gameObject.activeSelf);
        play.Do("wait 0.6");
        // 0.6 s after being touched it is back at x -8.
        Assert.Equal(-8, fulger.position.x);
        Assert.Contains("Game over: SUCCESS", play.Do("wait 1", "send FlyingPelican EndGame", "wait 2.1"));
    }
}
