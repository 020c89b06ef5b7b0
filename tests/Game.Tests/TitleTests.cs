/*
 * Drives the game through a Host that runs a script of wait, click and show commands, one per
 * line. Each test checks the returned text output, and the second also checks the saved
 * preferences and the exit code.
 */
using Xunit;

public class TitleTests
{
    [Fact]
    public void StartReachesTheTitleScreenOffline()
    {
        // Waits three units for startup, then asks for the state of three objects. Each state is
        // printed as the object name followed by active or inactive.
        string output = new Host().Run("wait 3\nshow Start_Play_Btn\nshow UI_Loading\nshow BGM\n");

        Assert.Contains("버전 검사 넘어감", output);
        Assert.Contains("Start_Play_Btn active", output);
        Assert.Contains("UI_Loading inactive", output);
        Assert.Matches("BGM active .*sound=lobby", output);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void TitleOptionsKeepTheSoundSwitchesAndQuitEndsTheRun()
    {
        Host host = new Host();
        // Opens options, turns off both sounds, goes back, then opens and cancels the quit dialog
        // before quitting for real. One of the clicks is expected to be refused.
        string output = host.Run(
            "wait 3\nclick TTL_Option\nwait 1\nclick TTL_BGM_Btn\nshow TTL_BGM_NOT\nclick TTL_SFX_Btn\nshow TTL_SFX_NOT\n" +
            "click TTL_Option_Back\nwait 1\nclick TTL_Quit_Btn\nclick Exit_Cancel\nwait 1\nclick Exit_Cancel\nwait 1\n" +
            "click TTL_Quit_Btn\nwait 1\nclick Exit_Game\nwait 1\n");

        Assert.Contains("TTL_BGM_NOT active", output);
        Assert.Contains("TTL_SFX_NOT active", output);
        // Preferences are read as name, tab, value, and a switched-off sound is stored as 0.
        Assert.Contains("Player_Sound_BGM\t0", host.Prefs);
        Assert.Contains("Player_Sound_SFX\t0", host.Prefs);
        Assert.Contains("host: click refused, input is disabled", output);
        Assert.Contains("[GA] StopSession", output);
        // Carriage returns are stripped first, so the check works with either line ending. Nothing
        // may be printed after StopSession, not even for the last wait.
        Assert.EndsWith("> click Exit_Game\n[GA] StopSession\n", output.Replace("\r", ""));
        Assert.Equal(0, host.ExitCode);
        Assert.DoesNotContain("Exception", output);
    }
}
