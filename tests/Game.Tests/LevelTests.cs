using System.IO;
using Xunit;

public class LevelTests
{
    [Fact]
    public void AClearedLevelShowsTheCompletePopupWhoseButtonsCloseIt()
    {
        Host host = new Host();
        host.Start();
        host.Send("wait 3\nclick Start_Play_Btn\nwait 8.5\nclick Intro_OK\nwait 3");
        Assert.Contains("Popup_Game_Success active", host.Play("red", true));
        string shown = host.Send("wait 15\nshow Popup_SComplete\nshow SC_Level_Label");
        string closed = host.Send("click SC_OK_Btn\nwait 1\nshow Popup_SComplete\nshow BGM\nshow Lobby\nkey Escape\nwait 1\nshow Popup_Exit_Game\nkey Escape\nwait 1");
        host.Send("click Level2\nwait 1\nclick P_Play_Btn\nwait 4");
        Assert.Contains("Popup_Game_Success active", host.Play("blue", true));
        string shownAgain = host.Send("wait 15\nshow Popup_SComplete");
        string closedAgain = host.Send("click SC_Close\nwait 1\nshow Popup_SComplete");
        host.Finish();

        Assert.Contains("Popup_SComplete active", shown);
        Assert.Contains("SC_Level_Label active (0, 0) text=\"Level 1\"", shown);
        Assert.Contains("Popup_SComplete inactive", closed);
        Assert.Contains("BGM active (0, 0) sound=lobby", closed);
        Assert.Contains("Lobby active", closed);
        Assert.Contains("Popup_Exit_Game active", closed);
        Assert.Contains("Popup_SComplete active", shownAgain);
        Assert.Contains("Popup_SComplete inactive", closedAgain);
        LocalData saved = (LocalData)AESPlayerPrefs.LoadNormalData(Path.Combine(host.DataPath, "LocalData.dat"));
        Assert.Equal(3, saved.GetLevel());
        Assert.DoesNotContain("Exception", host.Output);
    }

    [Fact]
    public void AFailedLevelSellsFiveMovesThenGivingUpShowsTheFailedPopup()
    {
        Host host = new Host();
        host.Save(25);
        host.Start();
        host.Send("wait 3\nclick Start_Play_Btn\nwait 3\nclick Level25\nwait 1\nclick P_Play_Btn\nwait 4");
        Assert.Contains("Popup_Game_Failed active", host.Play("red", false));
        string bought = host.Send("wait 1\nclick GF_Buy_Btn\nwait 1\nshow Popup_Game_Failed\nshow MoveCnt_Font\nshow InGame");
        Assert.Contains("Popup_Game_Failed active", host.Play("red", false));
        string gaveUp = host.Send("wait 1\nclick GF_GiveUp_Btn\nwait 4\nshow Lobby\nshow Popup_SFailed");
        string retried = host.Send("click SF_Retry_Btn\nwait 1\nshow Popup_SFailed\nshow Popup_Play");
        host.Send("click P_Play_Btn\nwait 4");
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
        Assert.Equal(2, saved.GetCredit());
        Assert.DoesNotContain("Exception", host.Output);
    }
}
