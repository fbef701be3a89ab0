/*
 * Runs the game through GamePlay by piping command scripts to its process and checks the text each
 * show prints: HUD labels, the camera pose, the level name and the volume. Every test opens with
 * Gas, which clicks Play, waits two frames for the level to load and holds a finger at 850,100,
 * inside the gas button's inset of x 774 to 974 and y 0 to 200 that the host sets for the default
 * 1024-wide screen.
 */
using Xunit;
using static MenuTests;

public class GamePlayTests
{
    // From the menu into GamePlay with a finger on the gas paddle.
    const string Gas = "click 100 400;frames 2;touch 850 100;";

    [Fact]
    public void GasShiftsUpTiltSteersBrakeReversesAndLiftingCoasts()
    {
        // s[k] is the output of the k-th show, and s[0] holds whatever printed before the first
        // one.
        var s = Play(Gas + "frames 151;show;release;touch 500 400;frames 10;show;release;frames 10;show;"
            + "tilt 1;frames 25;show;tilt 0;touch 150 100;frames 300;show");
        Has(s[1], "Score: 150", "Speed: 54 mph", "Gear: 3/5", "Revs: 40%", "Throttle: 100%");
        Has(s[2], "Speed: 57 mph", "Throttle: 100%");
        Has(s[3], "Speed: 56 mph", "Throttle: 0%");
        Has(s[4], "angles 20 14.22 0");
        Has(s[5], "Speed: 6 mph");
    }

    [Fact]
    public void ChaseCameraFollowsSwingsRoundIsPulledInByWallsAndSwitchesViews()
    {
        var s = Play(Gas + "frames 151;show;frames 26;release;touch 150 100;frames 130;show;"
            + "key C;frames 1;show;key C;frames 1;show;key C;frames 1;show;click 900 300;frames 2;show");
        Has(s[1], "camera 0 6.71 31.54 angles 20 0 0 fov 61.2");
        Has(s[2], "camera -2.68 6.6 79 angles 20 142.32 0 fov 60");
        Has(s[3], "camera 15 6 20");
        Has(s[4], "camera 0 60 40");
        Has(s[5], "angles 20 148.46 0");
        Has(s[6], "camera 15 6 20");
    }

    [Fact]
    public void PauseStopsTimeAndTheCarAndShowsHelp()
    {
        var s = Play(Gas + "frames 50;click 550 50;frames 10;show;frames 10;show;click 400 150;frames 10;show");
        Assert.Equal(s[1].Split("Button")[0], s[2].Split("Button")[0]);
        Assert.Equal(s[1].Split("Speed")[1], s[2].Split("Speed")[1]);
        Has(s[1], "Label Tilt to Steer Right paddle");
        // 1.26 is 63 frames of 0.02 s: 1 for the menu load, 2 and 50 from Gas and the wait, 1 for
        // the frame that handles the pause click, and 9 after the resume frame. The two paused
        // blocks of 10 add nothing.
        Has(s[3], "time 1.26");
        Assert.DoesNotContain("Tilt to Steer", s[3]);
    }

    [Fact]
    public void SoundChoiceMutesAndHoldsAfterARestart()
    {
        var s = Play(Gas + "click 900 150;frames 2;show;key R;frames 2;show;click 900 150;frames 2;show");
        Has(s[1], "volume 0");
        Has(s[2], "volume 0", "Button audioOff");
        Has(s[3], "volume 1", "Button audioOn");
    }

    [Theory]
    [InlineData("click 600 200")]
    [InlineData("key R")]
    public void RestartFromPausePutsTheCarBackAndRunsFromScoreZero(string restart)
    {
        // The trailing space after -4.7 makes the camera's z match exactly and keeps values such
        // as -4.71 from passing.
        Has(Play(Gas + "frames 100;click 400 150;frames 1;" + restart + ";frames 2;show")[1], "Score: 1 at", "camera 0 6.71 -4.7 ");
    }

    [Fact]
    public void DrivingIntoTheWallsCrashes()
    {
        var s = Play(Gas + "frames 200;show;frames 30;show");
        Has(s[1], "GamePlay");
        Has(s[2], "GameOver");
    }
}
