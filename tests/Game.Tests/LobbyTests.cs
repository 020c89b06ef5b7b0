/*
 * Drives the lobby from a guest save written by Host.Save, with one scripted host run per test.
 * The tests cover a level's play popup, the no-lives popup, paying for boosters with coins, the
 * life refill countdown, opening a stage with a key box, and the options, help and exit popups.
 * The assertions search the printed show lines. Output is often split on an echoed command, so
 * that the state before that command can be told from the state after it.
 */
using System.Linq;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void ALevelBallOpensThePlayPopupWhoseStartEntersTheLevel()
    {
        Host host = new Host();
        // Save(5) clears levels up to 4, so Level5 is the newest open level ball.
        host.Save(5);
        string output = host.Run(
            "wait 3\nclick Start_Play_Btn\nwait 3\nclick Level5\nwait 1\nshow Popup_Play\nshow P_Play_Level_Text\nclick P_Close\nwait 1\nshow Popup_Play\n" +
            "click Level5\nwait 1\nclick P_Play_Btn\nwait 3\nshow InGame\nshow Lobby\n");
        // parts[0] holds the first visit to the popup. parts[1] holds the close and the second
        // visit, whose P_Play_Btn enters the level.
        string[] parts = output.Split("> click P_Close");

        Assert.Contains("Popup_Play active", parts[0]);
        Assert.Contains("P_Play_Level_Text active (0, 0) text=\"Level 5\"", parts[0]);
        Assert.Contains("Popup_Play inactive", parts[1]);
        Assert.Contains("InGame active", parts[1]);
        Assert.Contains("Lobby inactive", parts[1]);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void WithNoLivesStartShowsTheNoMoreLifePopup()
    {
        Host host = new Host();
        host.Save(5, data => data.SetLifeCount(0));
        string output = host.Run("wait 3\nclick Start_Play_Btn\nwait 3\nclick Level5\nwait 1\nclick P_Play_Btn\nwait 2\nshow Popup_nomorelife\nshow InGame\n");

        Assert.Contains("Popup_nomorelife active", output);
        Assert.Contains("InGame inactive", output);
    }

    [Fact]
    public void BoostersAreChargedOnToggleAndAllGivenBackWhenCoinsRunShort()
    {
        Host host = new Host();
        // The argument is 550 minus the save's coins. The first read of 350 after one 200-coin
        // booster shows that the balance starts at 550.
        host.Save(15, data => data.SetCoinValue(550 - data.GetCoin()));
        string output = host.Run(
            "wait 3\nclick Start_Play_Btn\nwait 3\nclick Level15\nwait 1\nclick Item_Buy_Btn1\nshow Coin_Text\nclick Item_Buy_Btn3\nshow Coin_Text\n" +
            "click Item_Cancel_Btn1\nshow Coin_Text\nkey Escape\nwait 1\nshow Coin_Text\n" +
            "click Level15\nwait 1\nclick Item_Buy_Btn1\nclick Item_Buy_Btn3\nclick Item_Buy_Btn2\nwait 1\nshow Coin_Text\nshow Popup_Play\nshow Popup_shop_coin\n" +
            "click Shop_Coin_Close\nwait 1\nclick Level15\nwait 1\nclick Item_Buy_Btn1\nclick Item_Buy_Btn3\nclick Item_Buy_Btn4\nwait 1\nshow Coin_Text\n");
        // Expected trace: 550 less 200 for booster 1 is 350, and less 100 for booster 3 is 250.
        // Cancelling booster 1 gives 200 back, making 450, and Escape closing the popup returns
        // the rest, making 550. The two later tries end at 550, with the coin shop opened in place
        // of the play popup.
        string[] coins = System.Text.RegularExpressions.Regex.Matches(output, "Coin_Text active \\(0, 0\\) text=\"(\\d+)\"")
            .Select(m => m.Groups[1].Value).ToArray();

        Assert.Equal(new[] { "350", "250", "450", "550", "550", "550" }, coins);
        Assert.Contains("Popup_Play inactive", output);
        Assert.Contains("Popup_shop_coin active", output);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void TheHudCountsTheRefillDownAndALifeComesBackWhenItEnds()
    {
        Host host = new Host();
        // Three lives and 20 seconds left on the refill, so the countdown runs out inside the
        // later wait 20.
        host.Save(5, data => { data.SetLifeCount(3); data.SetRemainTime(20); });
        string output = host.Run(
            "wait 3\nclick Start_Play_Btn\nwait 3\nshow Coin_Text\nshow Jewel_Text\nshow Life_Cnt_Text\nshow Life_Text\nwait 2\nshow Life_Text\n" +
            "wait 20\nshow Life_Cnt_Text\nshow Life_Text\n");
        string[] parts = output.Split("> wait 20");

        Assert.Contains("Coin_Text active (0, 0) text=\"5,000\"", parts[0]);
        Assert.Contains("Jewel_Text active (0, 0) text=\"10\"", parts[0]);
        Assert.Contains("Life_Cnt_Text active (0, 0) text=\"3\"", parts[0]);
        // Two countdowns read two seconds apart, both of the form 00:ss. With zero padding, an
        // ordinal compare puts the later, smaller time first.
        string[] countdown = System.Text.RegularExpressions.Regex.Matches(parts[0], "Life_Text active \\(0, 0\\) text=\"(00:\\d\\d)\"")
            .Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(2, countdown.Length);
        Assert.True(string.CompareOrdinal(countdown[1], countdown[0]) < 0);
        Assert.Contains("Life_Cnt_Text active (0, 0) text=\"4\"", parts[1]);
        // Once the refill ends, the fourth life shows, and the next countdown starts just under
        // fifteen minutes, so it reads 14:5x.
        Assert.Matches("Life_Text active \\(0, 0\\) text=\"14:5\\d\"", parts[1]);

        // Away for 16 minutes with 3 of 5 lives: one comes back and the next one's countdown goes on.
        Host away = new Host();
        // Saved with 900 seconds left on the refill.
        away.Save(5, data => { data.SetLifeCount(3); data.SetRemainTime(900); });
        // The prefs file holds a tab-separated key and value, with the time written in the local
        // DateTime format. Trace: sixteen minutes away use up the 900 seconds, which gives one
        // life back. One more minute passes on the next fifteen-minute countdown, so the timer
        // shows about 14:00, and the pattern allows 13 or 14.
        System.IO.File.WriteAllText(System.IO.Path.Combine(away.DataPath, "PlayerPrefs.txt"), "Player_Life_NoLogin_Time\t" + System.DateTime.Now.AddMinutes(-16) + "\n");
        string back = away.Run("wait 3\nclick Start_Play_Btn\nwait 3\nshow Life_Cnt_Text\nshow Life_Text\n");
        Assert.Contains("Life_Cnt_Text active (0, 0) text=\"4\"", back);
        Assert.Matches("Life_Text active \\(0, 0\\) text=\"1[34]:\\d\\d\"", back);
    }

    [Fact]
    public void AKeyBoxOpensTheNextStageWhoseLevelsThenOpen()
    {
        Host host = new Host();
        host.Save(11);
        string output = host.Run(
            "wait 3\nclick Start_Play_Btn\nwait 3\nclick Level11\nwait 1\nshow Popup_Play\nclick KB_S1\nwait 1\nshow Popup_OpenStage\n" +
            "click OS_Unlock\nwait 3\nshow Popup_stageunlock\nclick SU_Close\nwait 1\nclick Level11\nwait 1\nshow Popup_Play\n");
        // Before OS_Unlock the key box has swapped the play popup for the open-stage popup. After
        // it, the unlock popup shows and Level11 opens its play popup again.
        string[] parts = output.Split("> click OS_Unlock");

        Assert.Contains("Popup_Play inactive", parts[0]);
        Assert.Contains("Popup_OpenStage active", parts[0]);
        Assert.Contains("Popup_stageunlock active", parts[1]);
        Assert.Contains("Popup_Play active", parts[1]);
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void TheLobbyOptionsSwitchTheMusicAndShowTheHelpAndTheBackKeyAsksToExit()
    {
        Host host = new Host();
        host.Save(5);
        string output = host.Run(
            "wait 3\nclick Start_Play_Btn\nwait 3\nclick LB_Option\nwait 1\nclick LB_BGM_Btn\nshow LB_BGM_NOT\nclick LB_BGM_Btn\nshow LB_BGM_NOT\n" +
            "click LB_Help_Btn\nwait 1\nshow Popup_HowToPlay\nclick HTP_Arrow_R\nshow HTP_Page_2\nclick HTP_Close\nwait 1\nclick LB_Option_Back\nwait 1\n" +
            "key Escape\nwait 1\nshow Popup_Exit_Game\nclick Exit_Cancel\nwait 1\nshow Popup_Exit_Game\n");

        // (.|\n)* lets the match span lines: the first BGM click turns LB_BGM_NOT on and the
        // second turns it off. The exit check below uses the same pattern.
        Assert.Matches("LB_BGM_NOT active(.|\n)*LB_BGM_NOT inactive", output);
        Assert.Contains("Popup_HowToPlay active", output);
        Assert.Contains("HTP_Page_2 active", output);
        Assert.Matches("Popup_Exit_Game active(.|\n)*Popup_Exit_Game inactive", output);
        Assert.DoesNotContain("Exception", output);
    }
}
