/*
 * Runs the host offline as a guest and checks where Start_Play_Btn leads. An empty data folder
 * writes LocalData.dat and enters the intro, while a save with levels cleared goes to the lobby.
 * The intro's pictures fade in turn before Intro_OK appears and starts level one with 20 moves and
 * a full board.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class GuestTests
{
    [Fact]
    public void PlayAsANewGuestSavesAndEntersTheIntro()
    {
        Host host = new Host();
        string output = host.Run("wait 3\nclick Start_Play_Btn\nwait 2\nshow Intro\nshow Lobby\n");

        Assert.True(File.Exists(Path.Combine(host.DataPath, "LocalData.dat")));
        Assert.Contains("Intro active", output);
        Assert.Contains("Lobby inactive", output);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void PlayAsAGuestPastLevelOneEntersTheLobby()
    {
        Host host = new Host();
        Directory.CreateDirectory(host.DataPath);
        LocalData data = new LocalData();
        data.SetDataInit();
        // A save with level 3 cleared is enough for the game to skip the intro.
        data.SetLevelClear(3);
        AESPlayerPrefs.SaveNormalData(Path.Combine(host.DataPath, "LocalData.dat"), data);

        string output = host.Run("wait 3\nclick Start_Play_Btn\nwait 2\nshow Intro\nshow Lobby\n");

        Assert.Contains("Intro inactive", output);
        Assert.Contains("Lobby active", output);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void TheIntroFadesItsPicturesThenOkStartsLevelOne()
    {
        string output = new Host().Run(
            "wait 3\nclick Start_Play_Btn\nwait 2.5\nshow Intro_Img1\nshow Intro_Img2\nshow Intro_OK\nwait 4\n" +
            "show Intro_Img1\nshow Intro_Img4\nshow Intro_OK\nclick Intro_OK\nwait 3\nshow MoveCnt_Font\nshow UseBlock\n");
        // The host echoes each command with "> ", so this split leaves the intro's first look in
        // parts[0] and the look after four more seconds in parts[1].
        string[] parts = output.Split("> wait 4");

        Assert.Matches("Intro_Img1 active .* alpha=0\\s", parts[0]);
        Assert.Matches("Intro_Img2 active .* alpha=1\\s", parts[0]);
        Assert.Contains("Intro_OK inactive", parts[0]);
        Assert.Matches("Intro_Img4 active .* alpha=1\\s", parts[1]);
        Assert.Contains("Intro_OK active", parts[1]);
        Assert.Contains("MoveCnt_Font active (0, 0) text=\"20\"", output);
        // Counts the board cells named digit_digit whose sprite ends in _normal1, one match per
        // filled cell, so 64 means every expected cell holds a plain piece.
        MatchCollection cells = Regex.Matches(output, @"^  (\d)_(\d) active \(-?\d+, -?\d+\) sprite=(\w+)_normal1", RegexOptions.Multiline);
        Assert.Equal(64, cells.Count);
        // (-265, 295) is cell 0_0. Host.Play uses it as its origin and turns positions into
        // columns and rows at 76 units a step, so (-189, 219) would be column 1, row 1.
        Assert.Contains("  0_0 active (-265, 295) sprite=", output);
        Assert.DoesNotContain("Exception", output);
    }
}
