using UnityEngine;

/// <summary>
/// Root object for the app. It survives scene loads and passes Update to the current game state.
/// </summary>
public class Main : MonoBehaviour
{
    static Main m_Inst = null;
    /// <summary>
    /// Looks for an existing Main in the scene first and creates a new GameObject only if none is
    /// found.
    /// </summary>
    public static Main PTR
    {
        get
        {
            if (null == m_Inst)
            {
                m_Inst = FindObjectOfType(typeof(Main)) as Main;
            }
            if (null == m_Inst)
            {
                GameObject obj = new GameObject("Main");
                m_Inst = obj.AddComponent<Main>();
            }
            return m_Inst;
        }
    }

    #region
    IGameStatus m_currGameStatus;//실행중인 게임 상태 클래스
    #endregion
    #region GameStatus Get
    public IGameStatus GS
    {
        get { return m_currGameStatus; }
    }
    #endregion

    public string m_sDevice = string.Empty;          // Mobil OS Platform 구분
    public string m_Scene = string.Empty;            // 현재 Scene 구분
    public string m_Level = string.Empty;             // 현재 선택한 레벨
    public string m_sVersion = string.Empty;         // data.xml 버전 비교
    public bool m_bisFirstStart = false;        // 페이스북 로그인 버튼을 눌러 로그인 창이 뜬 상태 일 경우
    public bool m_bEscape = false;              // Android Back키를 누를 경우 Bool값을 가지고 ESC키 사용 여부를 체크
    public int m_iLoginStatus = 0;              // 로그인 Status를 나타내는 변수
    public GoogleAnalyticsV3 GA3;

     void Awake()
    {
        // GA3 is a serialized field, so it must be assigned in the inspector before Awake runs.
        GA3.StartSession();

        // The platform is always set to "android" here, so InGameScene only ever sends the AND_
        // analytics events.
        m_sDevice = "android";

        Application.targetFrameRate = 60;
        Screen.orientation = ScreenOrientation.Portrait;
        DontDestroyOnLoad(this);//최초 자동으로 작성한 타이틀씬 보낸다.

        // The first state is entered during Awake. Update calls OnUpdate with no null check, so a
        // state must be set before the first frame.
        ChangeGameStatus(LogoScene.OBJ);
    }

     void Update()
    {
        m_currGameStatus.OnUpdate();

        /* =========== Sound Manager =============== */
        SoundManager.PTR.SetBGMSwitcher();
        /* =========== Sound Manager =============== */

        /* =================== PlayerManager ============================ */
        if (m_currGameStatus == LobbyScene.OBJ) // 플레이어의 Life 비교 및 Life 코로틴 Start
        {   
            PlayerManager.PTR.UpdatePlayerLife();           // 로비 스테이지 일 경우
            UIManager.PTR.SetFRankTimeUpdate();             // 추가로 일일 선물 카운트와 Rank 시간을 체크한다. (Time Srinig Check)
        }
        if (m_currGameStatus == InGameScene.OBJ)
        {
            // Runs after the state's own OnUpdate, so hint and mark timers use the board as it
            // stands after this frame's logic.
            BlockManager.PTR.m_BlockEffect.UpdateMark_X_Time();

            if (BlockManager.PTR.m_bHintLogic)
            {
                BlockManager.PTR.m_BlockHint.HintUpdate(BlockManager.PTR.Map_Data, BlockManager.PTR.Map_Cover);
            }
        }
        PopupManager.PTR.KeyBoxTimeUpdate();                    // 키박스 시간을 체크한다.
        
        if (false == NetworkManager.m_bisLogin)
        {
            PopupManager.PTR.DailyBounsNLTimeUpdate();      // 미로그인시 출첵, NL, 일일선물 시간을 체크한다.
        }
        /* =================== PlayerManager ============================ */
    }

    void OnApplicationPause()                               // Application 종료|실행 전에 호출, (홈버튼 클릭시)
    {
        // Nothing is saved until m_bisFirstStart is true, which stops saving before the player
        // data has loaded.
        if (false == m_bisFirstStart)
        {
            return;
        }

        if (NetworkManager.m_bisLogin)
        {
            PlayerManager.PTR.SetPlayerLifeTime();          // Application 종료시 인게임의 Life 가 종료되는 시점을 서버에 기록한다.
            UIManager.PTR.SetCoinTimeDate();                // Application 실행시 최신 날짜와 코인을 서버에 저장
        }
        else
        {
            PlayerManager.PTR.SetPlayerKeyBoxTime_NonLogin();
            PlayerManager.PTR.SetPlayerLifeTime_NonLogin();
            LocalDataManager.PTR.SaveLocalData();
        }
    }

    void OnApplicationFocus()                               // Application 종료|실행 후에 호출, (홈버튼 클릭시)
    {
        if (false == m_bisFirstStart)
        {
            return;
        }

        if (m_currGameStatus == LobbyScene.OBJ)
        {
            PlayerManager.PTR.SetCurrPlayerLifeTime();      // 유저의 현재 Life 와 최신 Life 시간을 비교한다. (키박스 3개, 생명체 5개 이하)
        }
    }

    void OnApplicationQuit()                                // 종료 직전에 호출, (리얼 종료시 호출, 백버튼 호출)
    {
        // The session is stopped and Facebook is logged out on every quit, even before
        // m_bisFirstStart is set.
        GA3.StopSession();

        if (FB.IsLoggedIn)                                  // 페이스북 로그인 상태일 경우, 로그아웃 함
        {
            FB.Logout();
        }

        if (false == m_bisFirstStart)
        {
            return;
        }

        if (NetworkManager.m_bisLogin)
        {
            PlayerManager.PTR.SetPlayerLifeTime();          // Application 종료시 인게임의 Life 가 종료되는 시점을 서버에 기록한다.
            UIManager.PTR.SetCoinTimeDate();                // Application 실행시 최신 날짜와 코인을 서버에 저장
        }
        else
        {
            PlayerManager.PTR.SetPlayerKeyBoxTime_NonLogin();
            PlayerManager.PTR.SetPlayerLifeTime_NonLogin();
            LocalDataManager.PTR.SaveLocalData();
        }
    }

    public void ChangeGameStatus(IGameStatus GS)            // 게임에 대한 상태 변경
    {
        // A full garbage collection runs on every call, including calls that change nothing
        // because the state is already current.
        System.GC.Collect();
        // Entering the state that is already current does nothing, so OnExit and OnEnter never run
        // twice in a row.
        if (m_currGameStatus == GS)
        {
            return;
        }

        if (null != m_currGameStatus)
        {
            m_currGameStatus.OnExit();
        }

        m_currGameStatus = GS;
        m_currGameStatus.OnEnter();
    }

    void SetCameraRatio()
    {
        tk2dCamera CameraSettings = null;

        CameraSettings = GameObject.Find("tk2dCamera").GetComponent<tk2dCamera>();

        if (CameraSettings)
        {
            // Zoom is scaled to a 640-pixel-wide layout: a 1080-wide screen gives 1080 / 640 =
            // 1.6875.
            float screenRatio = Screen.width / 640f; //아이폰4 화면비(960x640)
            CameraSettings.ZoomFactor = screenRatio;
        }
    }
    
    #region GetCurrState()
    public IGameStatus GetCurrGameStatus() //현재 게임 상태 받아오기
    {
        return m_currGameStatus;
    }
    #endregion


    public void SetMemoryDebug()
    {
        // Unused assets are released first so the reserved and unused memory figures below reflect
        // the state after cleanup.
        Resources.UnloadUnusedAssets();

        // 사용되는 할당 메모리를 조회하여 문자열로 컨버팅한다.
        string sUsedMemory = string.Format("{0:0,0}", UnityEngine.Profiler.GetTotalAllocatedMemory());
        // 사용되는 예약된 메모리를 조회하여 문자열로 컨버팅한다.
        string sReadMemory = string.Format("{0:0,0}", UnityEngine.Profiler.GetTotalReservedMemory());
        // 사용되는 예약된 메모리 중 사용되지 않는 메모리를 조회하여 문자열로 컨버팅한다.
        string sUnusedMemory = string.Format("{0:0,0}", UnityEngine.Profiler.GetTotalUnusedReservedMemory());

        Debug.Log("사용 메모리 : " + sUsedMemory);
        Debug.Log("미사용 메모리 : " + sUnusedMemory);
        Debug.Log("예약 메모리 : " + sReadMemory);
    }

}
