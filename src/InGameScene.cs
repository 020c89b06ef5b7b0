using UnityEngine;

/// <summary>
/// Scene state driven by Main.ChangeGameStatus: OnEnter runs once per switch into this state,
/// OnUpdate every frame from Main.Update, OnExit when leaving.
/// </summary>
public class InGameScene : GameStatus, IGameStatus
{
    public InGameScene() { }
    #region Singleton
    /// <summary>
    /// Created lazily on first OBJ access; Main compares its current state against this same
    /// instance, so there must only ever be one.
    /// </summary>
    static InGameScene obj = null;
    public static InGameScene OBJ
    {
        get
        {
            if (null == obj)
            {
                obj = new InGameScene();
                return obj;
            }
            return obj;
        }
    }
    #endregion
    /// <summary>
    /// Shared by the start-popup wait and the success-popup wait; each phase resets it to 0 when
    /// done so the next phase counts from zero.
    /// </summary>
    private float m_fTime = 0.0f;                                               // InGameScene 시간을 체크할 변수
    /// <summary>
    /// Stays false for the first 1.5 seconds after entering, so input and block logic are held back
    /// while the start popup shows.
    /// </summary>
    private bool m_bisLoop = false;                                             // 메인 로직 체크 변수
    public void OnEnter()
    {
        // Cleared on every level entry so the lobby popup setup runs again after the level.
        UIMGR.m_bisLobbyPopupInit = false;                                      // 루비나 생명이 무료로 차게 되는 것을 체크 하기 위함

        Main.PTR.m_Scene = "InGameScene";                                       // 현재 씬은 InGameScene
        Main.PTR.m_Level = PlayerManager.PTR.m_iClickLevel.ToString();          // 현재 레벨 저장
        // Each level start is sent as one event, split by login state and platform, for example
        // category "Login_StartGame" with action "AND_Level12" for level 12 on Android. A device
        // string other than "android" or "ios" sends nothing.
        if (NetworkManager.m_bisLogin)
        {
            if (Main.PTR.m_sDevice.Equals("android"))
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_StartGame").SetEventAction("AND_Level" + PlayerManager.PTR.m_iClickLevel).SetEventLabel("AND_Level" + PlayerManager.PTR.m_iClickLevel).SetEventValue(1));
            }
            else if (Main.PTR.m_sDevice.Equals("ios"))
            {                
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_StartGame").SetEventAction("IOS_Level" + PlayerManager.PTR.m_iClickLevel).SetEventLabel("IOS_Level" + PlayerManager.PTR.m_iClickLevel).SetEventValue(1));
            }
        }
        else
        {
            if (Main.PTR.m_sDevice.Equals("android"))
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_StartGame").SetEventAction("AND_Level" + PlayerManager.PTR.m_iClickLevel).SetEventLabel("AND_Level" + PlayerManager.PTR.m_iClickLevel).SetEventValue(1));
            }
            else if (Main.PTR.m_sDevice.Equals("ios"))
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_StartGame").SetEventAction("IOS_Level" + PlayerManager.PTR.m_iClickLevel).SetEventLabel("IOS_Level" + PlayerManager.PTR.m_iClickLevel).SetEventValue(1));
            }
        }

        // The back key quit popup is only wanted during a level, so this flag is switched on here.
        Main.PTR.m_bEscape = true;                                              // 인게임에서만 탈출 팝업을 나오게 함
                                                                                // 로그인 안된 사용자의 경우 튜토리얼이 보여지는 스테이지에서 부스터 아이템 카운트를 계산하여 로컬에 저장한다.
        if (false == NetworkManager.m_bisLogin)                                 // 로그인을 안한 사용자
        {
            // Guest progress is saved before the starter items below are changed, so the changes
            // made in this call are only written by a later save.
            LocalDataManager.PTR.SaveLocalData();
            // Guest starter items: at levels 6, 14, 23, 33, 62, 82 and 147, item slots 0 to 6 are
            // set to 1. Level 6 checks that the count is 0; the other levels check their tutorial
            // flag.
            if (6 == PlayerManager.PTR.m_iClickLevel && 0 == LocalDataManager.PTR.Data.GetItemCnt(0))
            {
                LocalDataManager.PTR.Data.SetitemCntValue(0, 1);
            }
            if (14 == PlayerManager.PTR.m_iClickLevel && true == LocalDataManager.PTR.Data.GetInGameTutorial(Tutorial_ID.STAGE14))
            {
                LocalDataManager.PTR.Data.SetitemCntValue(1, 1);
            }
            if (23 == PlayerManager.PTR.m_iClickLevel && true == LocalDataManager.PTR.Data.GetInGameTutorial(Tutorial_ID.STAGE23))
            {
                LocalDataManager.PTR.Data.SetitemCntValue(2, 1);
            }
            if (33 == PlayerManager.PTR.m_iClickLevel && true == LocalDataManager.PTR.Data.GetInGameTutorial(Tutorial_ID.STAGE33))
            {
                LocalDataManager.PTR.Data.SetitemCntValue(3, 1);
            }
            if (62 == PlayerManager.PTR.m_iClickLevel && true == LocalDataManager.PTR.Data.GetInGameTutorial(Tutorial_ID.STAGE62))
            {
                LocalDataManager.PTR.Data.SetitemCntValue(4, 1);
            }
            if (82 == PlayerManager.PTR.m_iClickLevel && true == LocalDataManager.PTR.Data.GetInGameTutorial(Tutorial_ID.STAGE82))
            {
                LocalDataManager.PTR.Data.SetitemCntValue(5, 1);
            }
            if (147 == PlayerManager.PTR.m_iClickLevel && true == LocalDataManager.PTR.Data.GetInGameTutorial(Tutorial_ID.STAGE147))
            {
                LocalDataManager.PTR.Data.SetitemCntValue(6, 1);
            }
        }
        else                                                                    // 로그인을 한 사용자
        {
            // A logged-in player only gets item 0 at level 6, and only when its count is 0.
            if (6 == PlayerManager.PTR.m_iClickLevel && 0 == GameDataManager.PTR.GetItemLeftCount(0))
            {
                GameDataManager.PTR.SetitemLeftCount(0, 1);
            }
        }

        UIMGR.SetPanelUI("InGame");                                             // 인게임 UI 셋팅

        SoundManager.PTR.PlayLoopSound("ingame");                               // 인게임에서는 흥겨운 것이 들리게 함

        // Block data and move count must be set before Create_Level builds the board for the same
        // level.
        GameDataMGR.SetStageCreateBlockData(PlayerManager.PTR.m_iClickLevel);   // 현재 스테이지에 대한 블록 정보를 설정
        GameDataMGR.SetMapMoveCnt(PlayerManager.PTR.m_iClickLevel);             // 현재 스테이지에 대한 이동 횟수 설정

        // The status is set to INPUT before the board is built, so the first update after the
        // start delay goes to input handling.
        BlockMGR.m_Status = LogicStatus.INPUT;                                  // 블록의 현재 상태를 나타냄
        BlockMGR.Create_Level(PlayerManager.PTR.m_iClickLevel);                 // 현재 클릭한 레벨의 블록을 생성

        UIMGR.SetStageMaxScore();                                               // G 일 경우 점수를 이동횟수에 따라 변경

        // Popup_Game_Start is hidden by OnUpdate once m_fTime reaches 1.5 seconds.
        PopupMGR.Show_Popup("Popup_Game_Start", Popup_SP.UP, true);             // 맨 처음에 visiable을 true 시켜준다.

        /********* 힌트 셋팅 **********/
        UIManager.PTR.ResetBlockCursor();                                       // 이전 스테이지에서 블록 커서로 선택한 블록을 토글해준다.

    }
    public void OnUpdate()
    {
        SoundMGR.FindEndOnceSound();                                            // loop가 아닌 사운드 재생시 일정 값의 딜레이가 되면 다른 사운드와 겹치므로 끄준다.

        UIMGR.Update_InGame_Option_Btn();                                       // 옵션 버튼을 눌러 제대로 사운드가 흘러 나오나 체크

        PopupMGR.ShowWaitPopup();                                               // 대기 화면 팝업 출력

        EffectMgr.UpdateEffect();                                               // 인게임 화면에 나오는 이펙트를 compare 와 count에 대한 값을 증가 시킴

        /*************** StartGame Popup *******************/
        if (m_fTime < 1.5f && false == m_bisLoop)                               // 시간에 기다려야 함.
        {
            m_fTime += Time.deltaTime;
        }
        else if (m_fTime >= 1.5f && false == m_bisLoop)                         // 시간이 일정 값에 지나면
        {
            m_bisLoop = true;                                                   // 루프 변수를 true로 바꿔주어 아래 if문 실행이 가능하게 만듬
            PopupMGR.Hide_Popup("Popup_Game_Start", Popup_SP.UP);               // 시간이 일정 값에 지나면 팝업을 death 함
            m_fTime = 0.0f;                                                     // 시간 초기화
        }
        // Runs in the same frame the delay ends, so input becomes active straight after the start
        // popup is hidden.
        if (true == m_bisLoop)                                                  // 게임
        {
            if (LogicStatus.INPUT == BlockMGR.m_Status)                         // 인풋 처리
            {
                InputMGR.CheckUserInput();
            }
            else if (LogicStatus.LOGIC == BlockMGR.m_Status)                    // 로직 처리
            {
                BlockMGR.BlockLogic();
            }
        }
        /*************** StartGame Popup *******************/

        /************** End Success Popup ******************/
        if (1 == BlockMGR.m_iSuccessStage)                                      // 성공시
        {
            // This reuses m_fTime. It was reset to 0 when the start delay ended, so the success
            // popup also stays up for 1.5 seconds.
            if (m_fTime < 1.5f && true == BlockMGR.m_bisEndInGame)              // 시간에 기다려야 함.
            {
                m_fTime += Time.deltaTime;
            }
            else if (m_fTime >= 1.5f && true == BlockMGR.m_bisEndInGame)        // 시간이 일정 값에 지나면
            {
                PopupMGR.Hide_Popup("Popup_Game_Success", Popup_SP.UP);         // 1.5초 후에 사라지게 함
                // Clearing the loop flag stops all input and block logic for this stage until the
                // scene is entered again.
                m_bisLoop = false;                                              // 현재 스테이지의 로직 및 인풋은 모두 끝났다.
                BlockMGR.m_bisEndInGame = false;
                m_fTime = 0.0f;                                                 // 시간 초기화
            }
        }
        /************** End Success Popup ******************/


        /*********** For Show_Quit Popup *******************/
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (false == PopupManager.PTR.m_bisStopMiddle &&                          // 빈 공간을 눌러 다른 팝업 창으로 변경시 또는 팝업창을 2개이상 띄우지 못 하도록 함
                false == PopupManager.PTR.m_bisPopMove)                               // 왼쪽, 위 등의 스택에서 아래로 팝업이 내려갈 때
            {
                // The start and success popups close on their own timers, so the back key cannot
                // dismiss them.
                if (0 < PopupManager.PTR.m_ActivePopup.Count &&                         // 하나의 팝업이 사라지는 시간을 주기 위함이다. && 시작 팝업 또는 성공 팝업은 실행되지 않는다.
                    false == PopupManager.PTR.m_ActivePopup[0].Equals("Popup_Game_Start") &&
                    false == PopupManager.PTR.m_ActivePopup[0].Equals("Popup_Game_Success"))
                {
                    if (true == PopupManager.PTR.m_ActivePopup[0].Equals("Popup_Quit_Level"))// Popup_Quit 배경음 제거
                    {
                        PopupManager.PTR.Hide_Popup(PopupManager.PTR.m_ActivePopup[0], Popup_SP.NONE);
                    }
                    else if (true == PopupManager.PTR.m_ActivePopup[0].Equals("Popup_Game_Failed"))
                    {
                        PopupManager.PTR.m_bisFailed = true;            // 실패 했다고 적져준다.
                        // A failure is written to both managers before the popup is hidden, so
                        // whatever the hide step triggers sees the stage as failed.
                        BlockManager.PTR.m_iSuccessStage = 2;       // 상태를 관리하는 변수에 실패했다고 적어준다.
                        PopupManager.PTR.Hide_Popup(PopupManager.PTR.m_ActivePopup[0], Popup_SP.UP);
                    }
                    else    // Popup_Quit 제외 나머지 배경음 재생 중지
                    {
                        PopupManager.PTR.Hide_Popup(PopupManager.PTR.m_ActivePopup[0], Popup_SP.RIGHT);
                    }
                }
                else if (0 >= PopupManager.PTR.m_ActivePopup.Count)                     // 현재 활성화된 팝업이 없으면
                {
                    PopupManager.PTR.Show_Popup("Popup_Quit_Level", Popup_SP.LEFT, false);
                }
            }

        }
    }
    /// <summary>
    /// Resets the timer and loop flag so the start delay runs again the next time a level is
    /// entered.
    /// </summary>
    public void OnExit()
    {
        /*********** InGame 에 대한 초기화 ********************/
        m_fTime = 0.0f;
        m_bisLoop = false;
        InputManager.PTR.ClearInput();
        /***************************************************/
        /************ 힌트에 대한 초기화 **********************/
        UIManager.PTR.ResetSelectItem();
        BlockManager.PTR.m_bHintLogic = false;
        BlockManager.PTR.m_BlockHint.ResetHint();
        /***************************************************/
    }

}
