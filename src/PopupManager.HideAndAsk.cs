/*
 * Hides named popups and applies each popup's results once its slide-out finishes, shows deferred
 * popups one at a time from a queue, and builds the friend lists for the ask-heart and ask-key
 * popups. Hide_Popup either tweens a popup toward a direction-specific off-screen position, with
 * Hide_CallBack running when the tween completes, or hides it at once when the direction is NONE.
 * Hide_CallBack branches on the popup name to start a game, record a result, spend a life or place
 * an effect, then deactivates the popup and removes it from m_ActivePopup. ShowWaitPopup_Order
 * turns PlayerManager flags into entries of Rev_Popup_List, and ShowWaitPopup shows the head entry
 * only when nothing is active and m_bisWaiting is clear; Hide_CallBack clears that flag again. The
 * list builders create up to 50 two-column entries per page and add each UID to NetworkManager's
 * shared m_NotGameFriendList, which the ask buttons send.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Collections.Generic;
using UnityEngine;

public partial class PopupManager : MonoBehaviour
{
  public void Hide_Popup(string name, Popup_SP dir)
  {
    // Input stays off while the popup slides out. It comes back on immediately in the NONE branch
    // below, or in Hide_CallBack when the tween ends.
    InputManager.PTR.SetInputEnable(false);
    // The counter is lowered but never drops below zero, even if hides outnumber shows.
    if (this.m_iPopup_Cnt > 0)
      --this.m_iPopup_Cnt;
    // The hide target is the same start position a popup uses for that side. NONE and any unlisted
    // direction fall to zero, which only the immediate branch below uses.
    Vector3 hidePos = Vector3.zero;
    this.m_bisPopMove = true;
    switch (dir)
    {
      case Popup_SP.LEFT:
        hidePos = this.m_vStartPosLeft;
        break;
      case Popup_SP.RIGHT:
        hidePos = this.m_vStartPosRight;
        break;
      case Popup_SP.UP:
        hidePos = this.m_vStartPosUp;
        break;
      case Popup_SP.DOWN:
        hidePos = this.m_vStartPosDown;
        break;
      default:
        hidePos = Vector3.zero;
        break;
    }
    // Animated path: a 0.4 second tween of localPosition. The popup name is passed as the single
    // callback parameter, so Hide_CallBack knows which popup finished. Popup_Dragon_Info uses
    // EaseInCirc and every other popup uses EaseInBack.
    if (dir != Popup_SP.NONE)
    {
      if (name.Equals("Popup_Dragon_Info"))
        HOTween.To(this.PopupList[name].transform, 0.4f, new TweenParms().Prop("localPosition", hidePos).Ease(EaseType.EaseInCirc).OnComplete(new TweenDelegate.TweenCallbackWParms(this.Hide_CallBack), new object[1]
        {
          name
        }));
      else
        HOTween.To(this.PopupList[name].transform, 0.4f, new TweenParms().Prop("localPosition", hidePos).Ease(EaseType.EaseInBack).OnComplete(new TweenDelegate.TweenCallbackWParms(this.Hide_CallBack), new object[1]
        {
          name
        }));
    }
    else
    {
      // Immediate path: no tween runs, so the escape flag and input are restored here instead of
      // in Hide_CallBack.
      Main.PTR.m_bEscape = false;
      InputManager.PTR.SetInputEnable(true);
      if (this.PopupList.Count > 0)
      {
        // The popup is moved back to the origin and deactivated only when m_ActivePopup has
        // entries. Otherwise the counts are only logged and the popup stays active.
        if (this.m_ActivePopup.Count > 0)
        {
          this.PopupList[name].transform.localPosition = Vector3.zero;
          this.PopupList[name].SetActive(false);
          this.m_ActivePopup.Remove(name);
        }
        else
        {
          Debug.Log("PopupList : " + this.PopupList.Count);
          Debug.Log("m_ActivePopup : " + this.m_ActivePopup.Count);
        }
      }
      else
      {
        Debug.Log("PopupList : " + this.PopupList.Count);
        Debug.Log("m_ActivePopup : " + this.m_ActivePopup.Count);
      }
      // Closing Popup_Play without animation refreshes the lobby friend ranks only when both
      // logged in and networked. Otherwise the no-network text is shown in their place.
      if (name.Equals("Popup_Play"))
      {
        if (NetworkManager.m_bisLogin && NetworkManager.m_bisNetwork)
        {
          UIManager.PTR.Hide_NoNetwork_Text();
          UIManager.PTR.ResetLevelFriendRank();
          UIManager.PTR.ResetFriendRank();
          UIManager.PTR.SetFriendRank();
        }
        else
          UIManager.PTR.Show_NoNetwork_Text();
      }
      // No tween is pending, so the move flag set above is cleared again before returning.
      this.m_bisPopMove = false;
    }
  }

  /// <summary>
  /// Maps a popup name to the routine that fills that popup's content. A name not listed does
  /// nothing. Popup_Game_Success fills its data through a coroutine started on this component.
  /// </summary>
  public void Show_CallBack(string name)
  {
    switch (name)
    {
      case "Popup_Invite":
        this.SetInviteFriendData();
        break;
      case "Popup_messagecenter":
        this.SetMessageData();
        break;
      case "Popup_NewDragon":
        this.SetNewDragonData();
        break;
      case "Popup_Dragon_Lvup":
        this.SetDragonLevelUpData();
        break;
      case "Popup_scorepassed":
        this.Set_Score_Pass();
        break;
      case "Popup_nomorelife":
        this.SetNoMoreLifeData();
        break;
      case "Popup_AskHeartFriend":
        this.SetAskFriendData();
        break;
      case "Popup_nomorejewel":
        this.Set_NoMore_Jewel_Btn();
        break;
      case "Popup_shop_jewel":
        this.SetPlatformButton();
        break;
      case "Popup_Game_Failed":
        this.Failed_SetPopupData();
        break;
      case "Popup_itemunlocked":
        this.Set_Item_Unlock_Popup();
        break;
      case "Popup_stageunlock":
        this.Set_Stage_Unlock_Data();
        break;
      case "Popup_Dragon_Info":
        this.SetDragonInfoData();
        break;
      case "Popup_Game_Start":
        this.GS_SetPopupData();
        break;
      case "Popup_ingame_Item":
        this.SetInGameItemData();
        break;
      case "Popup_Play":
        this.Play_SetPopupData();
        break;
      case "Popup_Game_Success":
        this.StartCoroutine(PopupManager.PTR.Success_StagePopupData());
        break;
      case "Popup_SComplete":
        this.Complete_SetPopupData();
        break;
      case "Popup_SFailed":
        this.Failed_SetData();
        break;
      case "Popup_AskKeyFriend":
        this.SetKeyAskData();
        break;
      case "Popup_DailyRoulette":
        this.Set_DailyRoullette();
        break;
    }
  }

  // Star type code to table entry. It starts null; Hide_CallBack fills it on first use.
  private static Dictionary<string, int> starTypeEntries;

  /// <summary>
  /// Runs when a Hide_Popup tween completes. It re-enables input first; the Popup_Game_Start branch
  /// may disable it again. Shared cleanup and the m_bisPopMove and m_bisWaiting updates follow the
  /// switch.
  /// </summary>
  private void Hide_CallBack(TweenEvent te)
  {
    InputManager.PTR.SetInputEnable(true);
    // parms is the one-element object array built in Hide_Popup, so element 0 is the popup name.
    string str = (string) ((object[]) te.parms)[0];
    if (te.parms != null)
    {
      switch (str)
      {
        case "Popup_Play":
          // A game starts only if a life is available. Logged in, that means the "Player_Life"
          // preference or either life-item timer; offline, the same checks go through
          // LocalDataManager. A nonzero timer on item 1 or 2 counts as a life. With none, nothing
          // is sent and the popup is simply hidden.
          if (NetworkManager.m_bisLogin)
          {
            if (AESPlayerPrefs.GetInt("Player_Life") > 0 || GameDataManager.PTR.GetLifeItemLeftTime(1) != 0 || GameDataManager.PTR.GetLifeItemLeftTime(2) != 0)
            {
              NetworkManager.PTR.GameStartSendMessage(PlayerManager.PTR.m_iClickLevel, 0);
              break;
            }
            break;
          }
          if (LocalDataManager.PTR.Data.GetLifeCount() > 0 || LocalDataManager.PTR.Data.GetLifeItemLeftTime(1) != 0 || LocalDataManager.PTR.Data.GetLifeItemLeftTime(2) != 0)
          {
            NetworkManager.PTR.GameStartSendMessage(PlayerManager.PTR.m_iClickLevel, 0);
            break;
          }
          break;
        case "Popup_Game_Success":
          // Logged in: the previous star point is kept in m_irw_Point, then the result goes to the
          // server. Local progress is not touched in this branch.
          if (NetworkManager.m_bisLogin)
          {
            this.m_irw_Point = GameDataManager.PTR.GetGameRankPlayerStarPoint(PlayerManager.PTR.m_iClickLevel);
            NetworkManager.PTR.GameEndSendServer(PlayerManager.PTR.m_iClickLevel, PlayerManager.PTR.m_iPlayerScore, PlayerManager.PTR.m_sResult, PlayerManager.PTR.m_sSessionKey, PlayerManager.PTR.m_iStarPoint);
            break;
          }
          // Offline: the clicked level is 1-based, so level 5 becomes index 4 for every
          // LocalDataManager lookup.
          int levelIndex = PlayerManager.PTR.m_iClickLevel - 1;
          int coinReward = 0;
          int iStarPoint = PlayerManager.PTR.m_iStarPoint;
          int iPlayerScore = PlayerManager.PTR.m_iPlayerScore;
          this.m_irw_Point = LocalDataManager.PTR.Data.GetStarPoint(levelIndex);
          // starGain counts only stars beyond the stored best. Example: stored 1 and earned 3
          // gives 2; with reward type 1 and value 10 that adds 20 coins. A gain of zero or less
          // pays no reward, but score and stars are still written below.
          int starGain = iStarPoint - LocalDataManager.PTR.Data.GetStarPoint(levelIndex);
          if (GameDataManager.PTR.GetGameRewardType(levelIndex) == 1 && starGain > 0)
          {
            coinReward = starGain * GameDataManager.PTR.GetGameRewardValue(levelIndex);
            LocalDataManager.PTR.Data.SetCoinValue(coinReward);
          }
          else if (GameDataManager.PTR.GetGameRewardType(levelIndex) == 2 && starGain > 0)
          {
            // Type 2 rewards go to an item count. Reward_Value holds the total for display. IDs 2
            // to 6 map to slots 1 to 5 and ID 12 to slot 6; ID 1 and any other ID change no count.
            int gameRewardId = GameDataManager.PTR.GetGameRewardID(levelIndex);
            int rewardValue = GameDataManager.PTR.GetGameRewardValue(levelIndex);
            this.Reward_Value = rewardValue * starGain;
            switch (gameRewardId)
            {
              case 1:
                break;
              case 2:
                LocalDataManager.PTR.Data.SetitemCntValue(1, rewardValue * starGain);
                break;
              case 3:
                LocalDataManager.PTR.Data.SetitemCntValue(2, rewardValue * starGain);
                break;
              case 4:
                LocalDataManager.PTR.Data.SetitemCntValue(3, rewardValue * starGain);
                break;
              case 5:
                LocalDataManager.PTR.Data.SetitemCntValue(4, rewardValue * starGain);
                break;
              case 6:
                LocalDataManager.PTR.Data.SetitemCntValue(5, rewardValue * starGain);
                break;
              case 12:
                LocalDataManager.PTR.Data.SetitemCntValue(6, rewardValue * starGain);
                break;
            }
          }
          LocalDataManager.PTR.Data.SetScore(levelIndex, iPlayerScore);
          LocalDataManager.PTR.Data.SetStarPoint(levelIndex, iStarPoint);
          // Progress advances only when the finished level is the current frontier. Example: index
          // 4 plus 1 equals GetLevel() 5, so SetLevel_Up runs; replaying an earlier level does
          // not.
          if (levelIndex + 1 == LocalDataManager.PTR.Data.GetLevel())
            LocalDataManager.PTR.Data.SetLevel_Up();
          // A null star type skips the dragon update entirely.
          string sStarType = PlayerManager.PTR.m_sStarType;
          int starTypeEntry;
          if (sStarType != null)
          {
            // The code-to-entry table is built once, on the first successful offline result, and
            // reused afterwards.
            if (PopupManager.starTypeEntries == null)
            {
              PopupManager.starTypeEntries = new Dictionary<string, int>(6)
              {
                {
                  "0101",
                  0
                },
                {
                  "0102",
                  1
                },
                {
                  "0103",
                  2
                },
                {
                  "0104",
                  3
                },
                {
                  "0105",
                  4
                },
                {
                  "0106",
                  5
                }
              };
            }
            // An unknown code is skipped. Entries 0 to 2 use slots 0 to 2, but entry 3 uses slot
            // 4, entry 4 uses slot 5 and entry 5 uses slot 3. Each case adds starGain to that star
            // type, levels up that dragon, and copies its level into m_iCurrDraLv.
            if (PopupManager.starTypeEntries.TryGetValue(sStarType, out starTypeEntry))
            {
              switch (starTypeEntry)
              {
                case 0:
                  LocalDataManager.PTR.Data.SetStarTypeInc(0, starGain);
                  LocalDataManager.PTR.Data.SetDragonLevelUp(0);
                  PlayerManager.PTR.m_iCurrDraLv = LocalDataManager.PTR.Data.GetDragonLevel(0);
                  break;
                case 1:
                  LocalDataManager.PTR.Data.SetStarTypeInc(1, starGain);
                  LocalDataManager.PTR.Data.SetDragonLevelUp(1);
                  PlayerManager.PTR.m_iCurrDraLv = LocalDataManager.PTR.Data.GetDragonLevel(1);
                  break;
                case 2:
                  LocalDataManager.PTR.Data.SetStarTypeInc(2, starGain);
                  LocalDataManager.PTR.Data.SetDragonLevelUp(2);
                  PlayerManager.PTR.m_iCurrDraLv = LocalDataManager.PTR.Data.GetDragonLevel(2);
                  break;
                case 3:
                  LocalDataManager.PTR.Data.SetStarTypeInc(4, starGain);
                  LocalDataManager.PTR.Data.SetDragonLevelUp(4);
                  PlayerManager.PTR.m_iCurrDraLv = LocalDataManager.PTR.Data.GetDragonLevel(4);
                  break;
                case 4:
                  LocalDataManager.PTR.Data.SetStarTypeInc(5, starGain);
                  LocalDataManager.PTR.Data.SetDragonLevelUp(5);
                  PlayerManager.PTR.m_iCurrDraLv = LocalDataManager.PTR.Data.GetDragonLevel(5);
                  break;
                case 5:
                  LocalDataManager.PTR.Data.SetStarTypeInc(3, starGain);
                  LocalDataManager.PTR.Data.SetDragonLevelUp(3);
                  PlayerManager.PTR.m_iCurrDraLv = LocalDataManager.PTR.Data.GetDragonLevel(3);
                  break;
              }
            }
          }
          // After the local save, the key box time is refreshed and the game returns to the lobby.
          PopupManager.PTR.GetKeyBoxTime();
          this.m_bisPopMove = false;
          Main.PTR.ChangeGameStatus(LobbyScene.OBJ);
          break;
        case "Popup_Game_Failed":
          // Nothing happens unless m_bisFailed is set. Logged in, the result is sent to the
          // server; offline, a life is spent unless a life-item timer is running, and the game
          // returns to the lobby.
          if (this.m_bisFailed)
          {
            if (NetworkManager.m_bisLogin)
            {
              NetworkManager.PTR.GameEndSendServer(PlayerManager.PTR.m_iClickLevel, PlayerManager.PTR.m_iPlayerScore, PlayerManager.PTR.m_sResult, PlayerManager.PTR.m_sSessionKey, PlayerManager.PTR.m_iStarPoint);
              break;
            }
            if (LocalDataManager.PTR.Data.GetLifeItemLeftTime(1) == 0 && LocalDataManager.PTR.Data.GetLifeItemLeftTime(2) == 0)
            {
              LocalDataManager.PTR.Data.SetLifeDec(1);
              PlayerManager.PTR.SetPlayerLifeTime_NonLogin();
            }
            PopupManager.PTR.GetKeyBoxTime();
            PopupManager.PTR.m_bisPopMove = false;
            Main.PTR.ChangeGameStatus(LobbyScene.OBJ);
            break;
          }
          break;
        case "Popup_SComplete":
          // Both stage result popups clear the board and switch back to the looping lobby sound.
          BlockManager.PTR.Clear_Level();
          SoundManager.PTR.PlayLoopSound("lobby");
          break;
        case "Popup_SFailed":
          BlockManager.PTR.Clear_Level();
          SoundManager.PTR.PlayLoopSound("lobby");
          break;
        case "Popup_messagecenter":
          this.Hide_Reset_MCData();
          break;
        case "Popup_unlocknextstage":
        case "Popup_OpenStage":
          // The unlock effect is attached to the object named from the previous stage. Example:
          // current stage 3 gives "KBS2_C". The stage comes from GameDataManager when logged in
          // and from LocalDataManager otherwise.
          EffectManager.PTR.CreateEffect("e_lobby_unlock", Vector3.zero, Vector3.zero, "e_lobby_unlock");
          GameObject effectGameObject = EffectManager.PTR.GetEffectGameObject("e_lobby_unlock");
          if (NetworkManager.m_bisLogin)
            this.m_target_name = "KBS" + (GameDataManager.PTR.GetCurrStage() - 1) + "_C";
          else
            this.m_target_name = "KBS" + (LocalDataManager.PTR.Data.GetCurrStage() - 1) + "_C";
          effectGameObject.transform.parent = GameObject.Find(this.m_target_name).transform;
          effectGameObject.transform.localPosition = Vector3.zero;
          break;
        case "Popup_Game_Start":
          // Stage item 3 starts block logic at FIRST_FIRE and disables input again, overriding the
          // re-enable at the top of this method.
          if (PlayerManager.PTR.m_bStageItem_3)
          {
            BlockManager.PTR.m_Status = LogicStatus.LOGIC;
            BlockManager.PTR.m_LogicSta = Logicorder.FIRST_FIRE;
            InputManager.PTR.SetInputEnable(false);
          }
          // The pig behavior runs while in-game tutorial 13 is still pending. Logged in, that
          // means its stored int is 0; offline, GetInGameTutorial(13) returns true.
          if (NetworkManager.m_bisLogin)
          {
            if (AESPlayerPrefs.GetInt("Player_Tuto_Ingame_" + 13) == 0)
              BlockManager.PTR.m_BlockObs.BehaviorPig(BlockManager.PTR.Map_Data, BlockManager.PTR.Map_Cover);
          }
          else if (LocalDataManager.PTR.Data.GetInGameTutorial(13))
            BlockManager.PTR.m_BlockObs.BehaviorPig(BlockManager.PTR.Map_Data, BlockManager.PTR.Map_Cover);
          // The effects for items 1 and 2 are placed at their UI objects' positions with z set to
          // -10.
          if (PlayerManager.PTR.m_bStageItem_1)
          {
            Vector3 position = GameObject.Find("MoveCnt_Font").transform.position;
            EffectManager.PTR.CreateEffect("Effect_Move", new Vector3(position.x, position.y, -10f), Vector3.zero, "2move_effect");
          }
          if (PlayerManager.PTR.m_bStageItem_2)
          {
            Vector3 position = GameObject.Find("InGame_Score").transform.position;
            EffectManager.PTR.CreateEffect("Eff_Ingame_Star", new Vector3(position.x, position.y, -10f), Vector3.zero, "e_ingame_star_2x");
          }
          // The hint is reset, hint logic and the light frame are switched on, and any in-game
          // tutorial is shown. Escape is then allowed again.
          BlockManager.PTR.m_BlockHint.ResetHint();
          BlockManager.PTR.m_bHintLogic = true;
          BlockManager.PTR.m_BlockEffect.LightFrameLogic(BlockManager.PTR.Map_Data, BlockManager.PTR.Map_Frame, BlockManager.PTR.Map_Cover, true);
          TutorialManager.PTR.SetAppearInGameTutorial();
          Main.PTR.m_bEscape = false;
          break;
        case "Popup_Quit_Level":
          // Quitting costs one life unless either life-item timer is running. Logged in, the
          // "Player_Life" preference is decremented directly; offline, LocalDataManager does it.
          if (NetworkManager.m_bisLogin)
          {
            if (GameDataManager.PTR.GetLifeItemLeftTime(1) == 0 && GameDataManager.PTR.GetLifeItemLeftTime(2) == 0)
            {
              AESPlayerPrefs.SetInt("Player_Life", AESPlayerPrefs.GetInt("Player_Life") - 1);
              PlayerManager.PTR.SetPlayerLifeTime();
            }
          }
          else if (LocalDataManager.PTR.Data.GetLifeItemLeftTime(1) == 0 && LocalDataManager.PTR.Data.GetLifeItemLeftTime(2) == 0)
          {
            LocalDataManager.PTR.Data.SetLifeDec(1);
            PlayerManager.PTR.SetPlayerLifeTime_NonLogin();
          }
          Main.PTR.m_bEscape = false;
          BlockManager.PTR.m_iSuccessStage = 2;
          UIManager.PTR.Option_Back_Off();
          Main.PTR.ChangeGameStatus(LobbyScene.OBJ);
          break;
        case "Popup_Exit_Game":
          Main.PTR.m_bEscape = false;
          break;
      }
      // Every name, handled or not, is deactivated and removed from the active set here.
      this.PopupList[str].SetActive(false);
      this.m_ActivePopup.Remove(str);
    }
    // The move flag is left true after Play, Success and Failed and false for every other popup.
    // This overrides the false set inside the Success and Failed branches.
    if (str.Equals("Popup_Play") || str.Equals("Popup_Game_Success") || str.Equals("Popup_Game_Failed"))
      this.m_bisPopMove = true;
    else
      this.m_bisPopMove = false;
    // Clearing m_bisWaiting lets ShowWaitPopup show the next queued popup.
    if (!this.m_bisWaiting)
      return;
    this.m_bisWaiting = false;
  }

  /// <summary>
  /// Queues pending result popups in a fixed order: new dragon, dragon level up, score passed, item
  /// unlocked. A flag is consumed only while the network is up; offline it stays set for a later
  /// call.
  /// </summary>
  public void ShowWaitPopup_Order()
  {
    if (PlayerManager.PTR.m_bisNewDragon && NetworkManager.m_bisNetwork)
    {
      PlayerManager.PTR.m_bisNewDragon = false;
      this.Rev_Popup_List.Add("Popup_NewDragon");
    }
    if (PlayerManager.PTR.m_bisDragonLvUp && NetworkManager.m_bisNetwork)
    {
      PlayerManager.PTR.m_bisDragonLvUp = false;
      this.Rev_Popup_List.Add("Popup_Dragon_Lvup");
    }
    if (PlayerManager.PTR.m_bisScorePass && NetworkManager.m_bisNetwork)
    {
      PlayerManager.PTR.m_bisScorePass = false;
      this.Rev_Popup_List.Add("Popup_scorepassed");
    }
    if (!PlayerManager.PTR.m_bisNewItem || !NetworkManager.m_bisNetwork)
      return;
    PlayerManager.PTR.m_bisNewItem = false;
    this.Rev_Popup_List.Add("Popup_itemunlocked");
  }

  /// <summary>
  /// Shows at most one queued popup per call, and only when the queue is non-empty, nothing is
  /// waiting and no popup is active. m_bisWaiting stays set until a Hide_CallBack runs.
  /// </summary>
  public void ShowWaitPopup()
  {
    if (this.Rev_Popup_List.Count <= 0 || this.m_bisWaiting || this.m_ActivePopup.Count > 0)
      return;
    this.m_bisWaiting = true;
    string sPopupName = this.Rev_Popup_List[0];
    // Most popups enter from the left. Game_Failed and Dragon_Info enter from above. The third
    // argument is false only for shop_coin, the two event popups and NetworkLost.
    switch (sPopupName)
    {
      case "Popup_Invite":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, true);
        break;
      case "Popup_messagecenter":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, true);
        break;
      case "Popup_NewDragon":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, true);
        break;
      case "Popup_Dragon_Lvup":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, true);
        break;
      case "Popup_scorepassed":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, true);
        break;
      case "Popup_nomorelife":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, true);
        break;
      case "Popup_AskHeartFriend":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, true);
        break;
      case "Popup_nomorejewel":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, true);
        break;
      case "Popup_shop_jewel":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, true);
        break;
      case "Popup_shop_coin":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, false);
        break;
      case "Popup_Game_Failed":
        this.Show_Popup(sPopupName, Popup_SP.UP, true);
        break;
      case "Popup_stageunlock":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, true);
        break;
      case "Popup_itemunlocked":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, true);
        break;
      case "Popup_Dragon_Info":
        this.Show_Popup(sPopupName, Popup_SP.UP, true);
        break;
      case "Popup_ingame_Item":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, true);
        break;
      case "Popup_Play":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, true);
        break;
      case "Popup_XMAS_Event":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, false);
        break;
      case "Popup_newYear_event":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, false);
        break;
      case "Popup_DailyRoulette":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, true);
        break;
      case "Popup_NetworkLost":
        this.Show_Popup(sPopupName, Popup_SP.LEFT, false);
        break;
    }
    // The head is removed even when its name matches no case, so an unlisted name is dropped
    // without being shown.
    this.Rev_Popup_List.RemoveAt(0);
  }

  /// <summary>
  /// Shows the ask-heart popup and rebuilds its friend list.
  /// </summary>
  public void Show_Ask_Heart_Btn()
  {
    this.Show_Popup("Popup_AskHeartFriend", Popup_SP.LEFT, false);
    this.SetAskFriendData();
  }

  /// <summary>
  /// Slides the ask-heart popup out to the right.
  /// </summary>
  public void Hide_AskFriend_Btn()
  {
    this.Hide_Popup("Popup_AskHeartFriend", Popup_SP.RIGHT);
  }

  /// <summary>
  /// Sends only the first 50 UIDs of m_NotGameFriendList. After paging, that list can hold more
  /// entries than this.
  /// </summary>
  public void Ask_Heart_Btn()
  {
    List<string> stringList = new List<string>();
    if (NetworkManager.PTR.m_NotGameFriendList.Count > 50)
    {
      for (int index = 0; index < 50; ++index)
        stringList.Add(NetworkManager.PTR.m_NotGameFriendList[index]);
    }
    else
    {
      for (int index = 0; index < NetworkManager.PTR.m_NotGameFriendList.Count; ++index)
        stringList.Add(NetworkManager.PTR.m_NotGameFriendList[index]);
    }
    string[] sRecipientsData = stringList.ToArray();
    NetworkManager.PTR.Heart_Request_FB(sRecipientsData);
  }

  /// <summary>
  /// Rebuilds the first page of the ask-heart list. Earlier entries are destroyed and the counters
  /// and shared UID list are reset first.
  /// </summary>
  public void SetAskFriendData()
  {
    for (int index = 0; index < this.m_goAskHeartInst.Count; ++index)
      UnityEngine.Object.Destroy((UnityEngine.Object) this.m_goAskHeartInst[index]);
    this.m_goAskHeartInst.Clear();
    this.AskHeart_Cnt = 0;
    this.Max_AskHeart_Cnt = 0;
    NetworkManager.PTR.m_NotGameFriendList.Clear();
    // Removing the handlers before adding them keeps each attached exactly once, however often
    // this method runs.
    this.AH_AskBtn.OnClick -= new System.Action(this.Ask_Heart_Btn);
    this.AH_Close.OnClick -= new System.Action(this.Hide_AskFriend_Btn);
    this.AH_AskBtn.OnClick += new System.Action(this.Ask_Heart_Btn);
    this.AH_Close.OnClick += new System.Action(this.Hide_AskFriend_Btn);
    // Names and UIDs are fetched once and cached; later rebuilds reuse the cached lists. The two
    // lists are read with the same index.
    if (this.AskHeart_Name == null)
      this.AskHeart_Name = GameDataManager.PTR.GetInviteFriendName();
    if (this.AskHeart_UID == null)
      this.AskHeart_UID = GameDataManager.PTR.GetInviteFriendUID();
    // A page holds at most 50 entries. Example: 120 names give a first page of indices 0 to 49.
    if (this.AskHeart_Name.Count > 50)
      this.Max_AskHeart_Cnt = 50;
    else
      this.Max_AskHeart_Cnt = this.AskHeart_Name.Count;
    for (int askHeartCnt = this.AskHeart_Cnt; askHeartCnt < this.Max_AskHeart_Cnt; ++askHeartCnt)
    {
      this.m_Inst_Ask_Btn = UnityEngine.Object.Instantiate((UnityEngine.Object) this.m_Res_Invite_Btn, Vector3.zero, Quaternion.identity) as GameObject;
      this.m_Inst_Ask_Btn.transform.parent = this.m_go_HAFriendBoard.transform;
      this.m_Inst_Ask_Btn.transform.name = "Inv_" + askHeartCnt;
      this.m_IFName = this.m_Inst_Ask_Btn.transform.FindChild("I_FName").GetComponent<tk2dTextMesh>();
      this.m_IFName.text = this.AskHeart_Name[askHeartCnt];
      this.m_UIIE = this.m_Inst_Ask_Btn.GetComponent<UI_Invite_Event>();
      this.m_UIIE.UID = this.AskHeart_UID[askHeartCnt];
      NetworkManager.PTR.m_NotGameFriendList.Add(this.AskHeart_UID[askHeartCnt]);
      // Two-column grid: even indices at x 0, odd at x 230, and each row 70 lower. Example: index
      // 5 lands at x 230, y -140 from AskHeart_Pos.
      if (askHeartCnt % 2 == 0)
        this.m_Inst_Ask_Btn.transform.localPosition = this.AskHeart_Pos + new Vector3(0.0f, -(askHeartCnt / 2) * 70, 0.0f);
      else
        this.m_Inst_Ask_Btn.transform.localPosition = this.AskHeart_Pos + new Vector3(230f, -(askHeartCnt / 2) * 70, 0.0f);
      this.m_goAskHeartInst.Add(this.m_Inst_Ask_Btn);
    }
    // Scroll length allows a half row of slack. Example: 50 entries give (25 + 1) * 72 = 1872.
    this.m_HA_SA.ContentLength = (this.Max_AskHeart_Cnt / 2 + 1) * 72;
  }

  /// <summary>
  /// Appends the next page once the scroll area reaches exactly its end value of 1.0. Nothing
  /// happens if every name is already shown.
  /// </summary>
  public void CheckAskHeart_Last()
  {
    if (this.m_HA_SA.Value != 1.0)
      return;
    if (this.AskHeart_Name == null)
      this.AskHeart_Name = GameDataManager.PTR.GetInviteFriendName();
    if (this.AskHeart_UID == null)
      this.AskHeart_UID = GameDataManager.PTR.GetInviteFriendUID();
    if (this.AskHeart_Name.Count <= this.Max_AskHeart_Cnt)
      return;
    // AskHeart_Cnt becomes the start index of the new page, and the end index grows by the smaller
    // of 50 and the remaining count. Example: with 120 names, pages cover 50 to 99, then 100 to
    // 119.
    this.AskHeart_Cnt += 50;
    if (this.AskHeart_Name.Count - this.Max_AskHeart_Cnt < 50)
      this.Max_AskHeart_Cnt += this.AskHeart_Name.Count - this.Max_AskHeart_Cnt;
    else
      this.Max_AskHeart_Cnt += 50;
    for (int askHeartCnt = this.AskHeart_Cnt; askHeartCnt < this.Max_AskHeart_Cnt; ++askHeartCnt)
    {
      this.m_Inst_Ask_Btn = UnityEngine.Object.Instantiate((UnityEngine.Object) this.m_Res_Invite_Btn, Vector3.zero, Quaternion.identity) as GameObject;
      this.m_Inst_Ask_Btn.transform.parent = this.m_go_HAFriendBoard.transform;
      this.m_Inst_Ask_Btn.transform.name = "Inv_" + askHeartCnt;
      this.m_IFName = this.m_Inst_Ask_Btn.transform.FindChild("I_FName").GetComponent<tk2dTextMesh>();
      this.m_IFName.text = this.AskHeart_Name[askHeartCnt];
      this.m_UIIE = this.m_Inst_Ask_Btn.GetComponent<UI_Invite_Event>();
      this.m_UIIE.UID = this.AskHeart_UID[askHeartCnt];
      NetworkManager.PTR.m_NotGameFriendList.Add(this.AskHeart_UID[askHeartCnt]);
      if (askHeartCnt % 2 == 0)
        this.m_Inst_Ask_Btn.transform.localPosition = this.AskKeyPos + new Vector3(0.0f, -(askHeartCnt / 2) * 70, 0.0f);
      else
        this.m_Inst_Ask_Btn.transform.localPosition = this.AskKeyPos + new Vector3(230f, -(askHeartCnt / 2) * 70, 0.0f);
      this.m_goAskHeartInst.Add(this.m_Inst_Ask_Btn);
    }
    // The scroll length is recomputed with the same formula as the first page, using the new end
    // index.
    this.m_HA_SA.ContentLength = (this.Max_AskHeart_Cnt / 2 + 1) * 72;
  }

  /// <summary>
  /// Does nothing when there are no invite friends. Otherwise it logs a screen name built from
  /// login state and current stage, then shows and fills the ask-key popup.
  /// </summary>
  public void ShowKeyAskPopup()
  {
    if (GameDataManager.PTR.GetInviteFriendCount() <= 0)
      return;
    int currStage = GameDataManager.PTR.GetCurrStage();
    if (NetworkManager.m_bisLogin)
      Main.PTR.GA3.LogScreen(new AppViewHitBuilder().SetScreenName("Login_KeyBox_AskFriend_Stage_" + currStage));
    else
      Main.PTR.GA3.LogScreen(new AppViewHitBuilder().SetScreenName("Non_Login_KeyBox_AskFriend_Stage_" + currStage));
    SoundManager.PTR.PlayOnceSound("click");
    this.Show_Popup("Popup_AskKeyFriend", Popup_SP.LEFT, false);
    this.SetKeyAskData();
  }

  /// <summary>
  /// Sets m_bisStopMiddle, then sends the same 50-UID cap as Ask_Heart_Btn through the key request.
  /// </summary>
  public void AskKey_Button()
  {
    this.m_bisStopMiddle = true;
    SoundManager.PTR.PlayOnceSound("click");
    List<string> stringList = new List<string>();
    if (NetworkManager.PTR.m_NotGameFriendList.Count > 50)
    {
      for (int index = 0; index < 50; ++index)
        stringList.Add(NetworkManager.PTR.m_NotGameFriendList[index]);
    }
    else
    {
      for (int index = 0; index < NetworkManager.PTR.m_NotGameFriendList.Count; ++index)
        stringList.Add(NetworkManager.PTR.m_NotGameFriendList[index]);
    }
    string[] sRecipientsData = stringList.ToArray();
    NetworkManager.PTR.Key_Request_FB(sRecipientsData);
  }

  public void Hide_KeyAsk_Popup()
  {
    SoundManager.PTR.PlayOnceSound("click");
    this.Hide_Popup("Popup_AskKeyFriend", Popup_SP.RIGHT);
  }

  /// <summary>
  /// Rebuilds the ask-key list, using the same 50-entry page and two-column grid as the heart list
  /// but on the key board and scroll area.
  /// </summary>
  public void SetKeyAskData()
  {
    for (int index = 0; index < this.m_goAskInst.Count; ++index)
      UnityEngine.Object.Destroy((UnityEngine.Object) this.m_goAskInst[index]);
    this.m_goAskInst.Clear();
    // Both possible handlers are removed first, so the button fires only one key request.
    this.AK_ASK_BTN.OnClick -= new System.Action(this.Ask_Heart_Btn);
    this.AK_ASK_BTN.OnClick -= new System.Action(this.AskKey_Button);
    this.AK_ASK_BTN.OnClick += new System.Action(this.AskKey_Button);
    this.AskKey_Cnt = 0;
    this.Max_AskKey_Cnt = 0;
    // The UID list is shared with the heart list, so the ask buttons send whichever list was built
    // last.
    NetworkManager.PTR.m_NotGameFriendList.Clear();
    if (this.AskKey_Name == null)
      this.AskKey_Name = GameDataManager.PTR.GetInviteFriendName();
    if (this.AskKey_UID == null)
      this.AskKey_UID = GameDataManager.PTR.GetInviteFriendUID();
    if (this.AskKey_Name.Count > 50)
      this.Max_AskKey_Cnt = 50;
    else
      this.Max_AskKey_Cnt = this.AskKey_Name.Count;
    for (int askKeyCnt = this.AskKey_Cnt; askKeyCnt < this.Max_AskKey_Cnt; ++askKeyCnt)
    {
      this.m_Inst_Ask_Btn = UnityEngine.Object.Instantiate((UnityEngine.Object) this.m_Res_Invite_Btn, Vector3.zero, Quaternion.identity) as GameObject;
      this.m_Inst_Ask_Btn.transform.parent = this.m_go_KAFriendBoard.transform;
      this.m_Inst_Ask_Btn.transform.name = "Inv_" + askKeyCnt;
      this.m_IFName = this.m_Inst_Ask_Btn.transform.FindChild("I_FName").GetComponent<tk2dTextMesh>();
      this.m_IFName.text = this.AskKey_Name[askKeyCnt];
      this.m_UIIE = this.m_Inst_Ask_Btn.GetComponent<UI_Invite_Event>();
      this.m_UIIE.UID = this.AskKey_UID[askKeyCnt];
      NetworkManager.PTR.m_NotGameFriendList.Add(this.AskKey_UID[askKeyCnt]);
      if (askKeyCnt % 2 == 0)
        this.m_Inst_Ask_Btn.transform.localPosition = this.AskKeyPos + new Vector3(0.0f, -(askKeyCnt / 2) * 70, 0.0f);
      else
        this.m_Inst_Ask_Btn.transform.localPosition = this.AskKeyPos + new Vector3(230f, -(askKeyCnt / 2) * 70, 0.0f);
      this.m_goAskInst.Add(this.m_Inst_Ask_Btn);
    }
    this.m_KA_SA.ContentLength = (this.Max_AskKey_Cnt / 2 + 1) * 72;
  }
}
