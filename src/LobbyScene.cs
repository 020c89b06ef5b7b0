/*
 * Runs the lobby as a scene state, reached through a single instance that OBJ creates on first
 * access. OnEnter records the scene, logs a screen view and sets the lobby panel and music. It
 * lays out the stage map and queues the lobby popups, each only while its flag is set. It
 * refreshes friend rankings and currency displays, then reads BlockMGR.m_iSuccessStage to show and
 * log the last stage's result before clearing it. OnUpdate drives animation, popups, tutorial and
 * key handling each frame, and OnExit does nothing.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;

public class LobbyScene : GameStatus, IGameStatus {
    /// <summary>
    /// The constructor is public, so code outside OBJ can still create separate instances.
    /// </summary>
    public LobbyScene() {
    }
    /// <summary>
    /// Stays null until OBJ is first read; every later read returns this same instance.
    /// </summary>
    private static LobbyScene obj = null;
    public static LobbyScene OBJ {
        get {
            if (obj == null) {
                obj = new LobbyScene();
                return obj;
            }
            return obj;
        }
    }
    public void OnEnter() {
        // Other code reading Main.PTR sees the lobby scene with no level selected.
        Main.PTR.m_Scene = "LobbyScene";
        Main.PTR.m_Level = string.Empty;
        // The screen-view name depends only on whether the player is logged in.
        if (NetworkManager.m_bisLogin) {
            Main.PTR.GA3.LogScreen(new AppViewHitBuilder().SetScreenName("Login_Lobby"));
        } else {
            Main.PTR.GA3.LogScreen(new AppViewHitBuilder().SetScreenName("Non_Login_Lobby"));
        }
        Main.PTR.m_bEscape = true;
        UIMGR.SetPanelUI("Lobby");
        // The loop starts only when the lobby track is not already playing, so re-entering the
        // lobby does not restart it.
        if (!SoundManager.PTR.SameBGMPlay("lobby")) {
            SoundManager.PTR.PlayLoopSound("lobby");
        }
        // The stage level is set first because the stage layout below reads m_iCurrStage.
        PlayerMGR.SetPlayerStageLevel();
        // The layout runs only while the flag is set and then clears it, so later entries keep the
        // existing map. The index is capped at 47: a current stage of 52 gives 47, while 30 stays
        // 30.
        if (UIMGR.m_bisLobbyStagePrefab) {
            if (47 <= PlayerManager.PTR.m_iCurrStage) {
                UIMGR.m_iStgPreIdx = 47;
            } else {
                UIMGR.m_iStgPreIdx = PlayerManager.PTR.m_iCurrStage;
            }
            UIMGR.SetStagePosCalc();
            UIMGR.SetStagePrefab();
            UIMGR.m_bisLobbyStagePrefab = false;
            if (!NetworkManager.m_bisLogin) {
                // The daily bonus time is calculated here only for players who are not logged in.
                PopupMGR.SetDailyBounsCalcTime();
            }
        }
        // The queue is filled once per flag, and only for logged-in players above level 1. Daily
        // roulette is always added first, then invite and message center when their conditions
        // hold.
        if (UIMGR.m_bisLobbyPopupInit && NetworkManager.m_bisLogin && GameDataManager.PTR.GetPlayerGameLevel() > 1) {
            PopupMGR.Rev_Popup_List.Add("Popup_DailyRoulette");
            // The invite popup needs the Player_Intro pref to equal 2 and at least one invite
            // friend.
            if (AESPlayerPrefs.GetInt("Player_Intro") == 2 && GameDataManager.PTR.GetInviteFriendCount() > 0) {
                PopupMGR.Rev_Popup_List.Add("Popup_Invite");
            }
            if (GameDataMGR.GetMessageAllMsgCount() > 0) {
                PopupMGR.Rev_Popup_List.Add("Popup_messagecenter");
            }
            UIMGR.m_bisLobbyPopupInit = false;
        }
        // When m_iSuccessStage is 1, the ranking shown is for the clicked level; otherwise it is
        // the overall friend ranking. Logged-out players get the no-network text in both cases.
        if (BlockMGR.m_iSuccessStage != 1) {
            if (NetworkManager.m_bisLogin) {
                UIMGR.ResetFriendRank();
                UIMGR.ResetLevelFriendRank();
                UIMGR.Hide_NoNetwork_Text();
                UIMGR.SetFriendRank();
            } else {
                UIMGR.Show_NoNetwork_Text();
            }
        } else if (NetworkManager.m_bisLogin) {
            UIMGR.ResetFriendRank();
            UIMGR.ResetLevelFriendRank();
            UIMGR.Hide_NoNetwork_Text();
            UIMGR.SetLevelFriendRank(PlayerManager.PTR.m_iClickLevel);
        } else {
            UIMGR.Show_NoNetwork_Text();
        }
        // Life state is brought up to date before the heart display below reads it.
        PlayerMGR.SetPlayerLifeUpdateType();
        PlayerMGR.SetCurrPlayerLifeTime();
        UIMGR.LobbyDataUpdate();
        UIMGR.ShowPlayerCoinUI();
        UIMGR.ShowPlayerJewelUI();
        UIMGR.ShowPlayerHeartUI();
        UIMGR.SetSoundBtn();
        UIMGR.SetMsgBtn();
        if (NetworkManager.m_bisLogin) {
            PlayerMGR.CheckScorePass();
        }
        PlayerMGR.CheckNewDragon();
        PlayerMGR.CheckDragonLevelUp();
        PlayerMGR.CheckNewItem();
        // A value of 1 shows the completion popup and 2 shows the failure popup; any other value
        // shows neither and logs nothing.
        if (BlockMGR.m_iSuccessStage == 1) {
            SoundManager.PTR.PlayLoopSound("success");
            PopupMGR.Show_Popup("Popup_SComplete", Popup_SP.LEFT, false);
            PopupMGR.Complete_SetPopupData();
            // The category depends on login state, and the action and label depend on the device.
            // For example, a logged-in "android" player on level 12 logs "Login_Success_Game" /
            // "AND_Level12" with value 1. Device strings other than "android" and "ios" log no
            // event.
            if (NetworkManager.m_bisLogin) {
                if (Main.PTR.m_sDevice.Equals("android")) {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Success_Game").SetEventAction("AND_Level" + PlayerManager.PTR.m_iClickLevel).SetEventLabel("AND_Level" + PlayerManager.PTR.m_iClickLevel).SetEventValue(1L));
                } else if (Main.PTR.m_sDevice.Equals("ios")) {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Success_Game").SetEventAction("IOS_Level" + PlayerManager.PTR.m_iClickLevel).SetEventLabel("IOS_Level" + PlayerManager.PTR.m_iClickLevel).SetEventValue(1L));
                }
            } else if (Main.PTR.m_sDevice.Equals("android")) {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Success_Game").SetEventAction("AND_Level" + PlayerManager.PTR.m_iClickLevel).SetEventLabel("AND_Level" + PlayerManager.PTR.m_iClickLevel).SetEventValue(1L));
            } else if (Main.PTR.m_sDevice.Equals("ios")) {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Success_Game").SetEventAction("IOS_Level" + PlayerManager.PTR.m_iClickLevel).SetEventLabel("IOS_Level" + PlayerManager.PTR.m_iClickLevel).SetEventValue(1L));
            }
        } else if (BlockMGR.m_iSuccessStage == 2) {
            SoundManager.PTR.PlayLoopSound("fail");
            PopupMGR.Show_Popup("Popup_SFailed", Popup_SP.LEFT, false);
            PopupMGR.Failed_SetData();
            if (NetworkManager.m_bisLogin) {
                if (Main.PTR.m_sDevice.Equals("android")) {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Failed_Game").SetEventAction("AND_Level" + PlayerManager.PTR.m_iClickLevel).SetEventLabel("AND_Level" + PlayerManager.PTR.m_iClickLevel).SetEventValue(1L));
                } else if (Main.PTR.m_sDevice.Equals("ios")) {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Failed_Game").SetEventAction("IOS_Level" + PlayerManager.PTR.m_iClickLevel).SetEventLabel("IOS_Level" + PlayerManager.PTR.m_iClickLevel).SetEventValue(1L));
                }
            } else if (Main.PTR.m_sDevice.Equals("android")) {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Failed_Game").SetEventAction("AND_Level" + PlayerManager.PTR.m_iClickLevel).SetEventLabel("AND_Level" + PlayerManager.PTR.m_iClickLevel).SetEventValue(1L));
            } else if (Main.PTR.m_sDevice.Equals("ios")) {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Failed_Game").SetEventAction("IOS_Level" + PlayerManager.PTR.m_iClickLevel).SetEventLabel("IOS_Level" + PlayerManager.PTR.m_iClickLevel).SetEventValue(1L));
            }
        }
        // Cleared so a later lobby entry neither repeats the result popup nor keeps the level
        // ranking.
        BlockMGR.m_iSuccessStage = 0;
        // Called after every popup above has been queued or shown.
        PopupMGR.ShowWaitPopup_Order();
    }
    public void OnUpdate() {
        // These update calls run every frame, whether or not popups are open.
        UIMGR.UpdateStagePrefabMove();
        UIMGR.UpdateStagePrefab();
        PopupMGR.ShowWaitPopup();
        UIMGR.Update_Lobby_Option_Btn();
        SoundMGR.FindEndOnceSound();
        EffectMgr.UpdateEffect();
        // The lobby tutorial may appear only when no popup is counted, queued or active.
        if (PopupManager.PTR.m_iPopup_Cnt == 0 && PopupManager.PTR.Rev_Popup_List.Count == 0 && PopupManager.PTR.m_ActivePopup.Count == 0) {
            TutorialManager.PTR.SetAppearLobbyTutorial();
        }
        UIMGR.CheckFriendRank_Last();
        // Each of these checks runs only while its popup is open.
        if (PopupMGR.m_ActivePopup.Contains("Popup_Invite")) {
            PopupMGR.CheckFriendList_Last();
        }
        if (PopupMGR.m_ActivePopup.Contains("Popup_AskKeyFriend")) {
            PopupMGR.CheckAskKey_Last();
        }
        if (PopupMGR.m_ActivePopup.Contains("Popup_AskHeartFriend")) {
            PopupMGR.CheckAskHeart_Last();
        }
        // Escape is ignored while m_bisStopMiddle or m_bisPopMove is set. Otherwise it closes only
        // the last entry of m_ActivePopup, or opens the exit popup when none are open.
        if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Escape) && !PopupManager.PTR.m_bisStopMiddle && !PopupManager.PTR.m_bisPopMove) {
            if (PopupManager.PTR.m_ActivePopup.Count > 0) {
                int topIndex = PopupManager.PTR.m_ActivePopup.Count - 1;
                // The play popup closes as its close button does, giving back the boosters' coins.
                // These popups close with no slide direction, and the dragon info popup closes
                // upward; the rest slide right.
                if (PopupManager.PTR.m_ActivePopup[topIndex].Equals("Popup_Play")) {
                    PopupManager.PTR.Play_HidePopup();
                } else if (PopupManager.PTR.m_ActivePopup[topIndex].Equals("Popup_unlocknextstage") || PopupManager.PTR.m_ActivePopup[topIndex].Equals("Popup_OpenStage")) {
                    PopupManager.PTR.Hide_Popup(PopupManager.PTR.m_ActivePopup[topIndex], Popup_SP.NONE);
                } else if (PopupManager.PTR.m_ActivePopup[topIndex].Equals("Popup_Dragon_Info")) {
                    PopupManager.PTR.Hide_Popup(PopupManager.PTR.m_ActivePopup[topIndex], Popup_SP.UP);
                } else if (PopupManager.PTR.m_ActivePopup[topIndex].Equals("Popup_SComplete")) {
                    // The rankings are reset first, switching back from the level ranking that
                    // OnEnter set after a completed stage to the overall friend ranking.
                    UIManager.PTR.ResetFriendRank();
                    UIManager.PTR.ResetLevelFriendRank();
                    UIManager.PTR.SetFriendRank();
                    PopupManager.PTR.Hide_Popup(PopupManager.PTR.m_ActivePopup[topIndex], Popup_SP.RIGHT);
                } else {
                    PopupManager.PTR.Hide_Popup(PopupManager.PTR.m_ActivePopup[topIndex], Popup_SP.RIGHT);
                }
            } else {
                PopupManager.PTR.Show_Popup("Popup_Exit_Game", Popup_SP.LEFT, false);
            }
        }
        // Keys 3 to 8 set m_iReward_index to the key's digit minus one, so 5 gives 4. The keys are
        // checked separately, so if several are released in one frame, the highest one wins.
        if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Alpha3)) {
            PopupManager.PTR.m_iReward_index = 2;
        }
        if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Alpha4)) {
            PopupManager.PTR.m_iReward_index = 3;
        }
        if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Alpha5)) {
            PopupManager.PTR.m_iReward_index = 4;
        }
        if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Alpha6)) {
            PopupManager.PTR.m_iReward_index = 5;
        }
        if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Alpha7)) {
            PopupManager.PTR.m_iReward_index = 6;
        }
        if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Alpha8)) {
            PopupManager.PTR.m_iReward_index = 7;
        }
    }
    /// <summary>
    /// Leaving the lobby changes no state here.
    /// </summary>
    public void OnExit() {
    }
}
