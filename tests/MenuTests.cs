/*
 * Starts the built game as its own dotnet process for each run, feeds it a command script and
 * reads all of its output, which Play cuts into blocks at each "level " that show prints.
 * GamePlayTests reuses Play and Has. The tests here cover menu scaling, the music toggle, ad
 * counts, the Escape key on Android and the crash screen.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
    // Runs the built game with the commands typed in; block k holds show k and what came after it.
    internal static string[] Play(string commands)
    {
        var game = Process.Start(new ProcessStartInfo("dotnet", AppContext.BaseDirectory + "Game.dll") { RedirectStandardInput = true, RedirectStandardOutput = true });
        // Closing stdin gives the host's read loop its end of input, so the process exits and
        // ReadToEnd can return.
        game.StandardInput.Write(commands.Replace(';', '\n'));
        game.StandardInput.Close();
        return game.StandardOutput.ReadToEnd().Split("level ");
    }

    internal static void Has(string block, params string[] parts) => Array.ForEach(parts, part => Assert.Contains(part, block));

    static int Ads(string block) => Regex.Matches(block, "^ad: ", RegexOptions.Multiline).Count;

    [Fact]
    public void MenuScalesToTheScreenTogglesMusicAndPlays()
    {
        var s = Play("screen 2048 1536;frames 1;show;click 1850 100;frames 1;show;click 1850 100;frames 1;show;"
            + "click 5 5;frames 1;show;click 130 800;frames 2;show");
        Has(s[1], "Button play at 120,760 738x306", "music playing");
        Has(s[2], "music paused");
        Has(s[3], "music playing");
        Has(s[4], "MainMenu");
        Assert.StartsWith("GamePlay", s[5]);
    }

    [Fact]
    public void MenuShowsOneAdAfterASecondAndMoreGamesAnother()
    {
        var s = Play("frames 48;show;frames 1;show;click 100 600;frames 50;show;frames 1;show");
        Assert.Equal(new[] { 0, 1, 0, 1, 0 }, s.Select(Ads));
    }

    [Theory]
    [InlineData("")]
    [InlineData("click 100 400;frames 2;touch 850 100;frames 300;")]
    public void BackKeyQuitsOnAndroidOnly(string toScreen)
    {
        Assert.StartsWith("MainMenu", Play("key Escape;frames 1;show")[1]);
        // On Android the process exits before show runs, so the output has no "level " and Split
        // leaves a single block that ends in "quit\n".
        Assert.EndsWith("quit\n", Assert.Single(Play(toScreen + "platform Android;key Escape;frames 1;show")));
    }

    [Fact]
    public void CrashScreenOffersAnAdPlayAgainAndHome()
    {
        var s = Play("frames 50;click 100 400;frames 2;touch 850 100;frames 300;release;frames 60;show;click 300 350;frames 50;show;"
            + "frames 1;show;click 300 150;frames 2;show;touch 850 100;frames 300;click 300 250;frames 2;show");
        Assert.StartsWith("GameOver", s[1]);
        Assert.Equal(new[] { 0, 1 }, new[] { Ads(s[1]), Ads(s[2]) });
        Assert.StartsWith("GamePlay", s[4]);
        Assert.StartsWith("MainMenu", s[5]);
    }
}
