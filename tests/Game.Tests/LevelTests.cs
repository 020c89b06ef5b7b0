/*
 * Each test runs the game host as a child process on its own temporary data folder, which
 * Host.Save can seed with a guest save so that a level is open. It drives the game with text
 * commands and asserts on the state lines of the named objects that the host prints. Tests that
 * must react to the board call Start, then Send and Play, then Finish, in that order. Fixed
 * scripts go through Run, which returns all output once the process exits. Some tests then load
 * LocalData.dat to check what was saved.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class LevelTests
{
    [Fact]
    public void AClearedLevelShowsTheCompletePopupWhoseButtonsCloseIt()
    {
        Host host = new Host();
        host.Start();
        // No save has been seeded, so the start button leads to an intro that needs Intro_OK. The
        // script then starts playing without clicking a level or P_Play_Btn.
        host.Send("wait 3\nclick Start_Play_Btn\nwait 8.5\nclick Intro_OK\nwait 3");
        Assert.Contains("Popup_Game_Success active", host.Play("red", true));
        // Each button closes the popup as soon as it takes a click, while its stars are still to come.
        string CloseAtOnce(string button)
        {
            string popup = string.Empty;
            // Polls every 0.1 s of game time, up to 300 times, until the complete popup is shown.
            // The last listing is kept so the test can check its level label.
            for (int i = 0; i < 300 && !popup.Contains("Popup_SComplete active"); i++)
            {
                popup = host.Send("wait 0.1\nshow Popup_SComplete\nshow SC_Level_Label");
            }
            // Clicks as soon as the host stops answering "refused", retrying every 0.05 s up to
            // 100 times. The loop condition does all the work, so the body is empty.
            for (int i = 0; i < 100 && host.Send("wait 0.05\nclick " + button).Contains("refused"); i++)
            {
            }
            return popup;
        }
        string shown = CloseAtOnce("SC_OK_Btn");
        // After the popup closes, the game should be back in the lobby with its music playing. The
        // first Escape there must bring up the exit popup.
        string closed = host.Send("wait 2\nshow Popup_SComplete\nshow SC_Star1\nshow BGM\nshow Lobby\nkey Escape\nwait 1\nshow Popup_Exit_Game\nkey Escape\nwait 1");
        // Level2 can be clicked only because clearing level 1 opened it.
        host.Send("click Level2\nwait 1\nclick P_Play_Btn\nwait 4");
        Assert.Contains("Popup_Game_Success active", host.Play("blue", true));
        string shownAgain = CloseAtOnce("SC_Close");
        string closedAgain = host.Send("wait 2\nshow Popup_SComplete\nshow SC_Star1");
        host.Finish();

        Assert.Contains("Popup_SComplete active", shown);
        Assert.Contains("SC_Level_Label active (0, 0) text=\"Level 1\"", shown);
        Assert.Contains("Popup_SComplete inactive", closed);
        Assert.Contains("SC_Star1 inactive", closed);
        Assert.Contains("BGM active (0, 0) sound=lobby", closed);
        Assert.Contains("Lobby active", closed);
        Assert.Contains("Popup_Exit_Game active", closed);
        Assert.Contains("Popup_SComplete active", shownAgain);
        Assert.Contains("Popup_SComplete inactive", closedAgain);
        Assert.Contains("SC_Star1 inactive", closedAgain);
        LocalData saved = (LocalData)AESPlayerPrefs.LoadNormalData(Path.Combine(host.DataPath, "LocalData.dat"));
        // Clearing levels 1 and 2 from a fresh save leaves the saved level at 3.
        Assert.Equal(3, saved.GetLevel());
        Assert.DoesNotContain("Exception", host.Output);
    }

    [Fact]
    public void AFailedLevelSellsFiveMovesThenGivingUpShowsTheFailedPopup()
    {
        Host host = new Host();
        // Save(25) marks level 24 cleared, so Level25 can be chosen from the map.
        host.Save(25);
        host.Start();
        host.Send("wait 3\nclick Start_Play_Btn\nwait 3\nclick Level25\nwait 1\nclick P_Play_Btn\nwait 4");
        // With clear false, Play prefers swaps without the goal colour, highest on the board
        // first, so the moves run out.
        Assert.Contains("Popup_Game_Failed active", host.Play("red", false));
        // Buying must close the failed popup and return to play with 5 moves.
        string bought = host.Send("wait 1\nclick GF_Buy_Btn\nwait 1\nshow Popup_Game_Failed\nshow MoveCnt_Font\nshow InGame");
        Assert.Contains("Popup_Game_Failed active", host.Play("red", false));
        string gaveUp = host.Send("wait 1\nclick GF_GiveUp_Btn\nwait 4\nshow Lobby\nshow Popup_SFailed");
        string retried = host.Send("click SF_Retry_Btn\nwait 1\nshow Popup_SFailed\nshow Popup_Play");
        host.Send("click P_Play_Btn\nwait 4");
        // A third failure whose output is not checked; it only leads to the second give-up.
        host.Play("red", false);
        string gaveUpAgain = host.Send("wait 1\nclick GF_GiveUp_Btn\nwait 4\nshow Popup_SFailed");
        string closed = host.Send("click SF_Close\nwait 1\nshow Popup_SFailed");
        host.Finish();

        Assert.Contains("Popup_Game_Failed inactive", bought);
        Assert.Contains("MoveCnt_Font active (0, 0) text=\"5\"", bought);
        Assert.Contains("InGame active", bought);
        Assert.Contains("Lobby active", gaveUp);
        Assert.Contains("Popup_SFailed active", gaveUp);
        Assert.Contains("Popup_SFailed inactive", retried);
        Assert.Contains("Popup_Play active", retried);
        Assert.Contains("Popup_SFailed active", gaveUpAgain);
        Assert.Contains("Popup_SFailed inactive", closed);
        LocalData saved = (LocalData)AESPlayerPrefs.LoadNormalData(Path.Combine(host.DataPath, "LocalData.dat"));
        // The one purchase of moves is paid from credit, which the save holds as 2 afterwards.
        Assert.Equal(2, saved.GetCredit());
        Assert.DoesNotContain("Exception", host.Output);
    }

    [Fact]
    public void ALevelsFlowerWrapsStandWhereItsDataPutsThemAndMatchesBesideThemCount()
    {
        Host host = new Host();
        host.Save(10);
        host.Start();
        // Captures the board and goal counter before any move is made.
        string start = host.Send("wait 3\nclick Start_Play_Btn\nwait 3\nclick Level10\nwait 1\nclick P_Play_Btn\nwait 4\nshow UseBlock\nshow Goal_Block_2");
        // Play never swaps wrapped cells, so matches happen only around them.
        host.Play("blue", true);
        string end = host.Send("show Goal_Block_2");
        host.Finish();

        // Wrapped cells are listed with _OBS after a single-digit column_row name and use the
        // ob_flower sprite.
        string[] wraps = Regex.Matches(start, @"^  (\d_\d)_OBS active \(-?\d+, -?\d+\) sprite=ob_flower", RegexOptions.Multiline)
            .Select(m => m.Groups[1].Value).OrderBy(c => c).ToArray();
        Assert.Equal(new[] { "2_3", "2_4", "5_3", "5_4" }, wraps);
        Assert.Contains("GB_Cnt_Text active (105, -72) text=\"0/4\"", start);
        Assert.Contains("GB_Cnt_Text active", end);
        // Any change from 0/4 shows that matches beside the wraps were counted.
        Assert.DoesNotContain("text=\"0/4\"", end);
        Assert.DoesNotContain("Exception", host.Output);
    }

    [Fact]
    public void MatchesFillTheDragonsGaugeThenItFiresAndEmptiesItWhileTheLevelGoesOn()
    {
        Host host = new Host();
        host.Save(25);
        host.Start();
        host.Send("wait 3\nclick Start_Play_Btn\nwait 3\nclick Level25\nwait 1\nclick P_Play_Btn\nwait 4");
        // Dragon_Progress1 is shown after every move, so each move's output carries the gauge.
        host.Play("red", true, "show Dragon_Progress1");
        host.Finish();

        // The gauge of each move that left the level going on.
        List<int> lit = host.Output.Split("> drag").Skip(1)
            .Where(move => move.Contains("InGame active") && move.Contains("Popup_Game_Failed inactive") && move.Contains("Popup_Game_Success inactive"))
            .Select(move => Regex.Matches(move, "Dragon_gauge0\\d active").Count).ToList();
        // The first move whose gauge had any segment lit.
        int filled = lit.FindIndex(count => count > 0);
        Assert.True(filled >= 0);
        // A later move with no segment lit means the gauge fired and emptied while play went on.
        Assert.Contains(0, lit.Skip(filled));
        Assert.DoesNotContain("Exception", host.Output);
    }

    [Fact]
    public void TheTrickleAddsThreeToAFruitAndWithNoneLeftItIsBoughtWithJewels()
    {
        Host host = new Host();
        host.Save(6, data => data.SetitemCntValue(0, 1));
        host.Start();
        string board = host.Send("wait 3\nclick Start_Play_Btn\nwait 3\nclick Level5\nwait 1\nclick P_Play_Btn\nwait 4\nshow UseBlock");
        // Takes the first plain red cell; the pattern has no _OBS, so wrapped cells are skipped.
        Match red = Regex.Match(board, @"^  \d_\d active \((-?\d+), (-?\d+)\) sprite=red", RegexOptions.Multiline);
        int x = int.Parse(red.Groups[1].Value), y = int.Parse(red.Groups[2].Value);
        // Taps are given in screen coordinates, shifted by (320, 480) from the listed position.
        // For example, a cell listed at (-265, 295) is tapped at (55, 775), the same point Play
        // drags from for cell (0, 0).
        string used = host.Send(string.Format("click itembox_01\nwait 1\ntap {0} {1}\nwait 3\nshow UseBlock\nshow Item_Cnt1", x + 320, y + 480));
        string bought = host.Send("click itembox_01\nwait 1\nshow Popup_ingame_Item\nshow BI_Item_Price\nclick BI_Item_Btn\nwait 2\nshow Item_Cnt1");
        host.Finish();

        // The +3 must appear at the very cell that was tapped.
        Assert.Contains(string.Format("Point active ({0}, {1}) text=\"+3\"", x, y), used);
        // With its one fruit used up, the item counter shows no text.
        Assert.Contains("Item_Cnt1 active (0, 0) text=\"\"", used);
        Assert.Contains("Popup_ingame_Item active", bought);
        // The fruit is offered for 4 jewels, and buying it adds 3.
        Assert.Contains("BI_Item_Price active (0, 0) text=\"4\"", bought);
        Assert.Contains("Item_Cnt1 active (0, 0) text=\"3\"", bought);
        LocalData saved = (LocalData)AESPlayerPrefs.LoadNormalData(Path.Combine(host.DataPath, "LocalData.dat"));
        Assert.Equal(6, saved.GetCredit());
        Assert.DoesNotContain("Exception", host.Output);
    }

    [Fact]
    public void WithoutAMoveAHintPlaysOnALineOfThree()
    {
        Host host = new Host();
        host.Save(9);
        // Lists the board 1 s into play, before any hint, then four more times 0.3 s apart after a
        // 3 s wait.
        string output = host.Run("wait 3\nclick Start_Play_Btn\nwait 3\nclick Level9\nwait 1\nclick P_Play_Btn\nwait 1\nshow UseBlock\nwait 3\n" +
            string.Concat(Enumerable.Repeat("wait 0.3\nshow UseBlock\n", 4)));
        // Part 0 is the output before the first listing, part 1 is the early listing, and later
        // parts are the listings after the wait.
        string[] shown = output.Split("> show UseBlock");

        Assert.DoesNotContain("_adjend_hint", shown[1]);
        // At least three hint clips in one listing mark a whole line of three.
        Assert.Contains(shown.Skip(2), part => Regex.Matches(part, @"clip=\w+_adjend_hint").Count >= 3);
    }

    [Fact]
    public void TheInGameOptionsSwitchTheMusicShowTheHelpAndQuitCostsALife()
    {
        Host host = new Host();
        host.Save(5);
        string output = host.Run(
            "wait 3\nclick Start_Play_Btn\nwait 3\nclick Level5\nwait 1\nclick P_Play_Btn\nwait 4\nclick IG_Option\nwait 1\n" +
            "click IG_BGM_Btn\nshow IG_BGM_NOT\nclick IG_BGM_Btn\nshow IG_BGM_NOT\nclick IG_Help_Btn\nwait 1\nshow Popup_HowToPlay\nclick HTP_Arrow_L\nshow HTP_Page_3\n" +
            "click HTP_Close\nwait 1\nclick IG_Quit_Btn\nwait 1\nshow Popup_Quit_Level\nclick Quit_Game\nwait 5\nshow Lobby\nshow Popup_SFailed\nshow Life_Cnt_Text\n");

        // (.|\n)* spans lines, so the indicator must turn on at the first click and off at the
        // second.
        Assert.Matches("IG_BGM_NOT active(.|\n)*IG_BGM_NOT inactive", output);
        Assert.Contains("Popup_HowToPlay active", output);
        Assert.Contains("HTP_Page_3 active", output);
        Assert.Contains("Popup_Quit_Level active", output);
        Assert.Contains("Lobby active", output);
        Assert.Contains("Popup_SFailed active", output);
        // Quitting the level must cost one life, which leaves 4 shown.
        Assert.Contains("Life_Cnt_Text active (0, 0) text=\"4\"", output);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void TutorialsShowOnLevelOneInTheLobbyAtLevelTwoAndOnThePlayPopupAtLevelEight()
    {
        Host host = new Host();
        // Drags from cell (0, 0) to cell (1, 0), using the pixel mapping from Play. Part 0 of the
        // split is before the drag and part 1 is after it.
        string[] inGame = host.Run("wait 3\nclick Start_Play_Btn\nwait 8.5\nclick Intro_OK\nwait 3\nshow Tuto_InGame_1\n" +
            "drag 55 775 131 775\nwait 2.5\nshow Tuto_InGame_1\nshow Tuto_InGame_2\n").Split("> drag");
        // Overwrites the save in the same data folder; each Run then starts a fresh process on it.
        host.Save(2);
        string lobby = host.Run("wait 3\nclick Start_Play_Btn\nwait 3\nshow Tuto_Lobby_1\nclick Level2\nwait 1\nshow Tuto_Lobby_1\n");
        host.Save(8);
        string popup = host.Run("wait 3\nclick Start_Play_Btn\nwait 3\nclick Level8\nwait 1\nshow Tuto_Popup_2\nclick Item_Buy_Btn3\nshow Tuto_Popup_3\n" +
            "click P_Play_Btn\nwait 1\nshow Tuto_Popup_4\n");

        Assert.Contains("Tuto_InGame_1 active", inGame[0]);
        Assert.Contains("Tuto_InGame_1 inactive", inGame[1]);
        Assert.Contains("Tuto_InGame_2 active", inGame[1]);
        Assert.Matches("Tuto_Lobby_1 active(.|\n)*Tuto_Lobby_1 inactive", lobby);
        Assert.Contains("Tuto_Popup_2 active", popup);
        Assert.Contains("Tuto_Popup_3 active", popup);
        Assert.Contains("Tuto_Popup_4 active", popup);
        // Output builds up across all three runs, so this check covers each of them.
        Assert.DoesNotContain("Exception", host.Output);
    }
}
