/*
 * Runs the host against a GameServer process, so online paths can be checked on screen and in the
 * server's log. Most tests drive a live host with Start, Send and Finish because they act between
 * commands. They play a level move by move with Host.Play, or stop and restart the server while
 * the host waits. OnlineTests covers login, the version check, guest purchases, the daily
 * roulette, the dragon info with its item unlock, and lost connections. LoggedInTests starts each
 * test from a logged-in lobby reached by clearing level 1.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class OnlineTests
{
    /// <summary>
    /// This reaches the lobby only for a player the server already holds past level 1; a first
    /// login lands in the intro.
    /// </summary>
    const string Login = "wait 3\nclick Start_Login_Btn\nwait 1\nclick Start_Play_Btn\nwait 4";

    [Fact]
    public void LoginLoadsThePlayerFromTheServerIntoTheIntroThenTheLobby()
    {
        using (GameServer server = new GameServer())
        {
            // The first host logs in as a new player and clears level 1 from the intro, matching
            // red first. It waits 15 seconds before Finish closes its input, and the server log's
            // m_xml_game_end shows the result was sent.
            Host first = new Host { Server = server };
            first.Start();
            string title = first.Send("wait 3\nshow Start_Login_Btn\nshow Start_Guest_Btn");
            string intro = first.Send("click Start_Login_Btn\nwait 1\nclick Start_Play_Btn\nwait 10\nshow Intro\nclick Intro_OK\nwait 3");
            Assert.Contains("Popup_Game_Success active", first.Play("red", true));
            first.Send("wait 15");
            first.Finish();

            // A second host on the same server starts with an empty data folder. Its 5,030 coins
            // and open Level2 therefore come from the server, against the 5,000 a new guest save
            // shows.
            Host second = new Host { Server = server };
            string lobby = second.Run(Login + "\nshow Lobby\nshow Coin_Text\nshow Jewel_Text\nshow Level2\n");

            Assert.Contains("Start_Login_Btn active", title);
            Assert.Contains("Start_Guest_Btn active", title);
            Assert.Contains("Intro active", intro);
            Assert.Contains("Lobby active", lobby);
            Assert.Contains("Coin_Text active (0, 0) text=\"5,030\"", lobby);
            Assert.Contains("Jewel_Text active (0, 0) text=\"10\"", lobby);
            Assert.Contains("m_xml_game_end", server.Log);
            Assert.DoesNotContain("Exception", first.Output + second.Output);
        }
    }

    [Fact]
    public void AnOutOfDateVersionShowsThePopupWhoseOkGoesOnToTheTitle()
    {
        // The server reports version 149, which the popup prints as 1.4.9. The title's login
        // button stays hidden until Version_OK_Btn is pressed.
        using (GameServer server = new GameServer("149"))
        {
            string output = new Host { Server = server }.Run(
                "wait 3\nshow Popup_Version_Check\nshow Version_Text_2\nshow Start_Login_Btn\nclick Version_OK_Btn\nwait 1\nshow Popup_Version_Check\nshow Start_Login_Btn\n");
            string[] parts = output.Split("> click Version_OK_Btn");

            Assert.Contains("Popup_Version_Check active", parts[0]);
            Assert.Contains("Version_Text_2 active (0, 0) text=\"1.4.9\"", parts[0]);
            Assert.Contains("Start_Login_Btn inactive", parts[0]);
            Assert.Contains("Popup_Version_Check inactive", parts[1]);
            Assert.Contains("Start_Login_Btn active", parts[1]);
        }
    }

    [Fact]
    public void AGuestWithANetworkBuysCoinsAndLivesWithJewelsButNoJewels()
    {
        using (GameServer server = new GameServer())
        {
            Host host = new Host { Server = server };
            // The expected counts trace as follows. item_life_btn_3 leaves 5 lives and 9 jewels.
            // item_coin_btn_1 then adds 1,000 coins, from 5,000 to 6,000, and takes the last 9
            // jewels. The second coin buy therefore finds none and opens the jewel shop.
            host.Save(5, data => { data.SetCreditValue(7); data.SetLifeCount(2); });
            string output = host.Run(
                "wait 3\nclick Start_Guest_Btn\nwait 3\nclick Lobby_Life\nwait 1\nclick item_life_btn_3\nwait 1\nshow Life_Cnt_Text\nshow Jewel_Text\n" +
                "click Shop_Life_Close\nwait 1\nclick Lobby_Coin\nwait 1\nclick item_coin_btn_1\nwait 1\nshow Coin_Text\nshow Jewel_Text\n" +
                "click item_coin_btn_1\nwait 1\nshow Popup_shop_coin\nshow Popup_shop_jewel\nclick item_jewel_btn_1\nshow UI_Loading\nshow Jewel_Text\n");
            // The split gives three parts: the life purchase, the first coin purchase, and the
            // second try with the jewel shop.
            string[] parts = output.Split("> click item_coin_btn_1");

            Assert.Contains("Life_Cnt_Text active (0, 0) text=\"5\"", parts[0]);
            Assert.Contains("Jewel_Text active (0, 0) text=\"9\"", parts[0]);
            Assert.Contains("Coin_Text active (0, 0) text=\"6,000\"", parts[1]);
            Assert.Contains("Jewel_Text active (0, 0) text=\"0\"", parts[1]);
            // A guest pressing a jewel item gets no loading screen and no jewels, so the count
            // stays 0.
            Assert.Contains("Popup_shop_coin inactive", parts[2]);
            Assert.Contains("Popup_shop_jewel active", parts[2]);
            Assert.Contains("UI_Loading inactive", parts[2]);
            Assert.Contains("Jewel_Text active (0, 0) text=\"0\"", parts[2]);
            Assert.DoesNotContain("Exception", output);
        }
    }

    [Fact]
    public void TheDailyRoulettePaysTheFreeAndThePaidSpinsPrizesAndWithoutJewelsOpensTheJewelShop()
    {
        using (GameServer server = new GameServer())
        {
            Host host = new Host { Server = server };
            // The save is read before and after the spins, so every prize paid can be summed
            // straight from the file.
            host.Save(5, data => { data.SetCreditValue(-8); data.SetLifeCount(0); });
            LocalData before = (LocalData)AESPlayerPrefs.LoadNormalData(Path.Combine(host.DataPath, "LocalData.dat"));
            // Each spin opens the roulette, spins, waits 12 seconds for the result, reads the
            // prize text and closes. The first run uses the free spin, as DR_Free_Spin going from
            // active to inactive shows, and the second pays.
            const string spin = "click Btn_DailyRoulette\nwait 1\nshow DR_Free_Spin\nclick DR_Spin_Btn\nwait 12\nshow DR_Reward_Text\nclick DR_CLOSE\nwait 1\n";
            string spins = host.Run("wait 3\nclick Start_Guest_Btn\nwait 3\n" + spin + spin);
            LocalData after = (LocalData)AESPlayerPrefs.LoadNormalData(Path.Combine(host.DataPath, "LocalData.dat"));
            // The second save marks the free spin as used and holds one jewel fewer, so the paid
            // spin cannot be afforded.
            host.Save(5, data => { data.SetCreditValue(-9); data.SetDailyBounsFree(false); data.SetDailyBoundTime(82800); });
            string shortOf = host.Run("wait 3\nclick Start_Guest_Btn\nwait 3\nclick Btn_DailyRoulette\nwait 1\nclick DR_Spin_Btn\nwait 2\nshow Popup_DailyRoulette\nshow Popup_shop_jewel\n")
                .Split("> click DR_Spin_Btn").Last();

            Assert.Matches("DR_Free_Spin active(.|\n)*DR_Free_Spin inactive", spins);
            // Prize texts read "x N", and prizes is the sum of N over both spins.
            int prizes = Regex.Matches(spins, "DR_Reward_Text active \\(0, 0\\) text=\"x (\\d+)\"").Sum(m => int.Parse(m.Groups[1].Value));
            int gained = after.GetCoin() - before.GetCoin() + after.GetCredit() - before.GetCredit() + after.GetLifeCount() - before.GetLifeCount();
            for (int i = 0; i < 3; i++)
            {
                gained += after.GetItemCnt(i) - before.GetItemCnt(i);
            }
            // The gain in coins, jewels, lives and the three item counts must equal the prizes
            // less the 2 jewels the paid spin cost.
            Assert.Equal(prizes - 2, gained);
            Assert.Contains("Popup_DailyRoulette inactive", shortOf);
            Assert.Contains("Popup_shop_jewel active", shortOf);
            Assert.DoesNotContain("Exception", host.Output);
        }
    }

    [Fact]
    public void TheDragonInfoOpensAndClosesAndAClearedLevelFiveUnlocksTheTrickle()
    {
        using (GameServer server = new GameServer())
        {
            Host host = new Host { Server = server };
            host.Save(5);
            host.Start();
            string info = host.Send("wait 3\nclick Start_Guest_Btn\nwait 3\nclick Btn_DragonInfo\nwait 1\nshow Popup_Dragon_Info\nclick Dragon_Info_Close\nwait 1\nshow Popup_Dragon_Info");
            // With the save at 5, Level5 is open, and P_Play_Btn enters it from its play popup.
            host.Send("click Level5\nwait 1\nclick P_Play_Btn\nwait 4");
            Assert.Contains("Popup_Game_Success active", host.Play("red", true));
            // 15 seconds after the clear, SC_OK_Btn closes the complete popup, and clearing level
            // five shows the Trickle unlock.
            string unlocked = host.Send("wait 15\nclick SC_OK_Btn\nwait 2\nshow Popup_itemunlocked\nshow IU_ItemName");
            host.Finish();

            Assert.Matches("Popup_Dragon_Info active(.|\n)*Popup_Dragon_Info inactive", info);
            Assert.Contains("Popup_itemunlocked active", unlocked);
            Assert.Contains("IU_ItemName active (0, 0) text=\"Trickle\"", unlocked);
            Assert.DoesNotContain("Exception", host.Output);
        }
    }

    [Fact]
    public void ARequestWithTheServerDownShowsConnectionLostAndRetrySendsItAgain()
    {
        using (GameServer server = new GameServer())
        {
            Host host = new Host { Server = server };
            host.Start();
            host.Send("wait 3\nclick Start_Login_Btn\nwait 1");
            // Stopping the server after login but before play makes the play request fail and
            // raises the connection-lost popup.
            server.Stop();
            string lost = host.Send("click Start_Play_Btn\nwait 3\nshow Popup_connectionlost");
            // Start reuses the same port, so the host's GAME_SERVER URL reaches the new process on
            // retry.
            server.Start();
            string retried = host.Send("click CL_Retry\nwait 4\nshow Popup_connectionlost\nshow Intro");
            host.Finish();

            Assert.Contains("Popup_connectionlost active", lost);
            Assert.Contains("Popup_connectionlost inactive", retried);
            Assert.Contains("Intro active", retried);
            // The log keeps lines from both runs, and m_xml_gameinfo confirms the server received
            // a gameinfo request.
            Assert.Contains("m_xml_gameinfo", server.Log);
        }
    }

    [Fact]
    public void ConnectionLostHidesEveryOpenPopupAndKeepsThePopupManagerFound()
    {
        using (GameServer server = new GameServer())
        {
            Host host = new Host { Server = server };
            host.Start();
            host.Send("wait 3\nclick Start_Login_Btn\nwait 1\nclick Start_Play_Btn\nwait 10\nclick Intro_OK\nwait 3");
            host.Play("red", true);
            // The coin and life shops are opened in turn before the server stops. The failing life
            // purchase then shows whether connection loss hides them while PopupManager stays
            // active.
            host.Send("wait 15\nclick SC_OK_Btn\nwait 2\nclick Lobby_Coin\nwait 1\nclick Lobby_Life\nwait 1");
            server.Stop();
            string lost = host.Send("click item_life_btn_1\nwait 3\nshow Popup_connectionlost\nshow Popup_shop_coin\nshow Popup_shop_life\nshow PopupManager");
            host.Finish();

            Assert.Contains("Popup_connectionlost active", lost);
            Assert.Contains("Popup_shop_coin inactive", lost);
            Assert.Contains("Popup_shop_life inactive", lost);
            Assert.Contains("PopupManager active", lost);
        }
    }
}

public class LoggedInTests
{
    // Logs in, plays level 1 from the intro and closes its complete popup, in the lobby.
    static Host InTheLobby(GameServer server)
    {
        Host host = new Host { Server = server };
        host.Start();
        host.Send("wait 3\nclick Start_Login_Btn\nwait 1\nclick Start_Play_Btn\nwait 10\nclick Intro_OK\nwait 3");
        Assert.Contains("Popup_Game_Success active", host.Play("red", true));
        // The 15-second wait comes before SC_OK_Btn closes the complete popup. The host is still
        // running when returned, so the caller must Finish it.
        host.Send("wait 15\nclick SC_OK_Btn\nwait 2");
        return host;
    }

    [Fact]
    public void FriendsRankMessagesAndInvitesGoThroughTheServer()
    {
        using (GameServer server = new GameServer())
        {
            Host host = InTheLobby(server);
            // A slash path clicks a child under RankingContent. The coin button of the cloned row
            // Prefab6 collects a friend bonus of 100, taking 5,030 to 5,130, and the server logs
            // m_xml_collect_friend_bonus.
            string ranking = host.Send("show RankingContent\nclick RankingContent/Prefab6(Clone)/btn_coin\nwait 2\nshow Coin_Text");
            // Accepting the coin gift in Msg_3 adds another 100, taking 5,130 to 5,230, and drops
            // the received count from 4 to 3.
            string messages = host.Send("click Btn_Message\nwait 1\nshow M_MsgCnt\nclick M_Content/Msg_3/MC_CoinAccept_Btn\nwait 2\nshow Coin_Text\nshow M_MsgCnt\nclick M_Close\nwait 1");
            string invite = host.Send("click Btn_Invite\nwait 1\nshow I_Content\nclick I_Invite_Btn\nwait 2\nshow Popup_Invite");
            host.Finish();

            Assert.Contains("Rank_Name active (0, 0) text=\"Bob\"", ranking);
            Assert.Contains("text=\"Alice\"", ranking);
            Assert.Contains("Coin_Text active (0, 0) text=\"5,130\"", ranking);
            Assert.Contains("M_MsgCnt active (0, 0) text=\"4 Received gifts\"", messages);
            Assert.Contains("Coin_Text active (0, 0) text=\"5,230\"", messages);
            Assert.Contains("M_MsgCnt active (0, 0) text=\"3 Received gifts\"", messages);
            Assert.Contains("I_FName active (115, -40) text=\"Cara\"", invite);
            Assert.Contains("Popup_Invite inactive", invite);
            Assert.Contains("m_xml_collect_friend_bonus", server.Log);
            Assert.Contains("m_xml_accept_gift", server.Log);
            // The invite line must carry at least two comma-separated numeric ids.
            Assert.Matches("m_invite .* ids=\\d+,\\d+", server.Log);
            Assert.DoesNotContain("Exception", host.Output);
        }
    }

    [Fact]
    public void LevelsAndPurchasesChangeTheServersBalances()
    {
        using (GameServer server = new GameServer())
        {
            Host host = InTheLobby(server);
            string lobby = host.Send("show Coin_Text\nshow Jewel_Text");
            string bought = host.Send("click Lobby_Coin\nwait 1\nclick item_coin_btn_1\nwait 2\nshow Coin_Text\nshow Jewel_Text\nclick Shop_Coin_Close\nwait 1");
            string shortOf = host.Send("click Lobby_Life\nwait 1\nclick item_life_btn_1\nwait 2\nshow Popup_shop_life\nshow Popup_shop_jewel");
            host.Finish();

            // Level 1 logs both its start and its successful end under the same player and gid=1.
            Assert.Contains("m_xml_game_start [100000000000001] gid=1", server.Log);
            Assert.Contains("m_xml_game_end [100000000000001] gid=1 result=success", server.Log);
            Assert.Contains("Coin_Text active (0, 0) text=\"5,030\"", lobby);
            Assert.Contains("Jewel_Text active (0, 0) text=\"10\"", lobby);
            Assert.Contains("Coin_Text active (0, 0) text=\"6,030\"", bought);
            Assert.Contains("Jewel_Text active (0, 0) text=\"1\"", bought);
            // Trace: 10 jewels less 9 is 1, and 5,030 coins plus 1,000 is 6,030. With 1 jewel
            // left, the first life item cannot be paid, so the jewel shop opens instead.
            Assert.Contains("paid 9 jewels, level 2, coin 6030, jewel 1", server.Log);
            Assert.Contains("Popup_shop_life inactive", shortOf);
            Assert.Contains("Popup_shop_jewel active", shortOf);
            Assert.DoesNotContain("Exception", host.Output);
        }
    }
}
