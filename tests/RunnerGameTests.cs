/*
 * Drives RunnerGame by moving vehicles and touching stations: the right station switches to the
 * last vehicle named. A wrong station costs a life and puts the bike back, and the plane reaching
 * Finish wins.
 */
using Xunit;

public class RunnerGameTests
{
    [Fact]
    public void SwitchingToEachAskedVehicleThenFlyingToFinishWins()
    {
        Play play = new Play("RunnerGame", 1);
        // At x 9 nothing is said; at 15 Car is named and the camera follows to x 15.
        Assert.Equal("", play.Do("move Vehicles/Bike 9 0", "wait 0.1"));
        Assert.Equal("Sound: Car\n", play.Do("move Vehicles/Bike 15 0", "wait 0.6").Replace("\r", ""));
        Assert.Contains("Main Camera (15, 0)", play.Do("tree"));
        // Station2 is wrong for Car: Bad sound, Life3 gone and the bike back at (15, 0).
        string wrong = play.Do("move Vehicles/Bike 39 3", "touch Vehicles/Bike Stations/Station2", "wait 0.1", "tree Lives", "tree Vehicles");
        Assert.Contains("Sound: Bad", wrong);
        Assert.DoesNotContain("Life3", wrong);
        Assert.Contains("Bike (15, 0)", wrong);
        string car = play.Do("wait 2", "move Vehicles/Bike 39 0", "touch Vehicles/Bike Stations/Station1", "wait 0.1", "tree Vehicles");
        // Station1 gives the car, placed at (39, 0.3).
        Assert.Contains("Car (39, 0.3)", car);
        Assert.Contains("Sound: Tractor", play.Do("move Vehicles/Car 55 0", "wait 0.1", "tree Stations/Station4"));
        Assert.Contains("Sound: Bus", play.Do("move Vehicles/Car 79 3", "touch Vehicles/Car Stations/Station4", "wait 0.1",
            "move Vehicles/Tractor 95 0", "wait 0.1"));
        Assert.Contains("Sound: Plane", play.Do("move Vehicles/Tractor 119 0", "touch Vehicles/Tractor Stations/Station5", "wait 0.1",
            "move Vehicles/Bus 135 0", "wait 0.1"));
        // The bus at Station8 gives the plane, which reaches Finish having lost one life in all.
        string end = play.Do("move Vehicles/Bus 159 3", "touch Vehicles/Bus Stations/Station8", "wait 0.1",
            "move Vehicles/Plane 199 2", "touch Vehicles/Plane Finish", "wait 3", "tree Lives");
        Assert.Contains("Game over: SUCCESS", end);
        Assert.Contains("Life2", end);
    }
}
