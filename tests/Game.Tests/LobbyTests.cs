using System.Linq;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void ALevelBallOpensThePlayPopupWhoseStartEntersTheLevel()
    {
        Host host = new Host();
        host.Save(5);
        string output = host.Run(
            "wait 3\nclick Start_Play_Btn\nwait 3\nclick Level5\nwait 1\nshow Popup_Play\nshow P_Play_Level_Text\nclick P_Close\nwait 1\nshow Popup_Play\n" +
            "click Level5\nwait 1\nclick P_Play_Btn\nwait 3\nshow InGame\nshow Lobby\n");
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
        host.Save(15, data => data.SetCoinValue(550 - data.GetCoin()));
        string output = host.Run(
            "wait 3\nclick Start_Play_Btn\nwait 3\nclick Level15\nwait 1\nclick Item_Buy_Btn1\nshow Coin_Text\nclick Item_Buy_Btn3\nshow Coin_Text\n" +
            "click Item_Cancel_Btn1\nshow Coin_Text\nkey Escape\nwait 1\nshow Coin_Text\n" +
            "click Level15\nwait 1\nclick Item_Buy_Btn1\nclick Item_Buy_Btn3\nclick Item_Buy_Btn2\nwait 1\nshow Coin_Text\nshow Popup_Play\nshow Popup_shop_coin\n" +
            "click Shop_Coin_Close\nwait 1\nclick Level15\nwait 1\nclick Item_Buy_Btn1\nclick Item_Buy_Btn3\nclick Item_Buy_Btn4\nwait 1\nshow Coin_Text\n");
        string[] coins = System.Text.RegularExpressions.Regex.Matches(output, "Coin_Text active \\(0, 0\\) text=\"(\\d+)\"")
            .Select(m => m.Groups[1].Value).ToArray();

        Assert.Equal(new[] { "350", "250", "450", "550", "550", "550" }, coins);
        Assert.Contains("Popup_Play inactive", output);
        Assert.Contains("Popup_shop_coin active", output);
        Assert.DoesNotContain("Exception", output);
    }
}
