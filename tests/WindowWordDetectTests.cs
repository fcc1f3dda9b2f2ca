/*
 * Plays the WindowWordDetect scene by clicking windows row by row, checking the spoken sounds, the
 * lives left and Elina's position. One test climbs to row 3 after a single wrong click. The other
 * loses every life.
 */
using Xunit;

public class WindowWordDetectTests
{
    [Fact]
    public void ClickingTheSpokenObjectsWindowsClimbsToTheTopAndWins()
    {
        Play play = new Play("WindowWordDetect", 1);
        Assert.Contains("Sound: Cat", play.Do());
        // Window2 shows a car: a life is lost, once only however often it is clicked.
        Assert.Contains("Sound: Bad", play.Do("click Row1/Window2", "click Row1/Window2"));
        string lives = play.Do("tree Lives");
        Assert.Contains("Life2", lives);
        Assert.DoesNotContain("Life3", lives);
        Assert.Contains("Sound: Fish", play.Do("click Row1/Window1", "wait 1"));
        // After the right window in row 1 and a one-second wait, Elina stands at (-3, -1.5).
        Assert.Contains("(-3, -1.5)", play.Do("tree Elina"));
        Assert.Contains("Sound: Ball", play.Do("click Row2/Window2", "wait 1"));
        Assert.Contains("Game over: SUCCESS", play.Do("click Row3/Window2", "wait 1"));
    }

    [Fact]
    public void TheLastLifeLostEndsTheGameLost()
    {
        Play play = new Play("WindowWordDetect", 1);
        // Two wrong windows in row 1 and one in row 2, on each side of the right Row1/Window1,
        // take all three lives.
        string lost = play.Do("click Row1/Window2", "click Row1/Window3", "click Row1/Window1", "wait 1", "click Row2/Window1");
        Assert.Contains("Game over: FAIL", lost);
        Assert.DoesNotContain("Life1", play.Do("tree Lives"));
    }
}
