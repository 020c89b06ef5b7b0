/*
 * Singleton that owns the title, lobby, in-game, popup and prefab UI helpers and forwards most
 * calls to them; it also switches the top-level panels and the loading overlays. FirstInit must
 * run before anything else: it creates any missing helper, finds the loading objects, initialises
 * the in-game, lobby and title helpers, registers the four panels and hides the login loading
 * screen. Most other public methods are one-line forwards, so their behaviour lives in the helper
 * classes. The methods with logic of their own set option flags, loading state and input together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
	//------------------------------------------------------
	private UI_InGame	m_InGame;
	private UI_Prefab	m_Prefab;
	private UI_Title	m_Title;
	private UI_Lobby	m_Lobby;
	private UI_Popup	m_Popup;

	/// <summary>
	/// Panels keyed by the same names used to find them; InitPanelUI fills it.
	/// </summary>
	private Dictionary<string, GameObject>	m_lPanel;
	
	private GameObject m_goPanelObj;

	private GameObject m_goLoading;
	/// <summary>
	/// Tracks whether the loading overlay is shown; ShowLoading keeps it in step with the overlay
	/// and with input.
	/// </summary>
	public bool m_bisNowLoading = false;

	public bool m_bisItemClick = false;

	public int m_iRankIndex = 1;
	public int m_iFHIndex = 0;
	public int m_iFHCalcIdx = 0;

	public bool m_bCoinOK = false;
	public bool m_bHeartOK = false;

	public bool m_bFriendUpdate = true;
	public Dictionary<int, int> Friend_Time = new Dictionary<int, int>();

	public bool m_bisLobbyPopupInit = true;
	public bool m_bisLobbyStagePrefab = true;

	//------------------------------------------------------
	private GameObject m_goLoadingBack;
	public int m_iStgPreIdx = 1;
	//------------------------------------------------------
	// Singletone Instance
	private static UIManager m_Inst = null;
	/// <summary>
	/// Returns the scene's UIManager, or adds one to a new GameObject; a created instance has not
	/// run FirstInit, so its helpers are null.
	/// </summary>
	public static UIManager PTR
	{
		get
		{
			if(null == m_Inst)
			{ 
				m_Inst = FindObjectOfType(typeof(UIManager)) as UIManager;
			}
			
			if(null == m_Inst)
			{
				GameObject goUIManager = new GameObject("UIManager");
				m_Inst = goUIManager.AddComponent<UIManager>();
			}
			
			return	m_Inst;
		}
	}

	//------------------------------------------------------
	public void FirstInit()
	{
		// The dictionary is recreated on each FirstInit, so the Add calls in InitPanelUI start
		// from an empty map.
		m_lPanel = new Dictionary<string, GameObject>();
		// Helpers are created only when missing, so a second FirstInit keeps the existing
		// instances and just runs their Init again; m_Popup.Init runs only through UI_PopupInit.
		if( null == m_InGame )
			m_InGame = new UI_InGame();

		if( null == m_Prefab )
			m_Prefab = new UI_Prefab();

		if( null == m_Title )
			m_Title = new UI_Title();

		if( null == m_Lobby )
			m_Lobby = new UI_Lobby();

		if( null == m_Popup )
			m_Popup = new UI_Popup();

		// m_goLoading must be found before InitPanelUI runs, because that method hides it.
		m_goLoading = GameObject.Find("UI_Loading");

		m_InGame.Init();
		m_Lobby.Init();
		m_Title.Init();
		InitPanelUI();

		// Looked up after the panels are set up and hidden at once; SetLogin_Loading toggles it
		// later.
		m_goLoadingBack = GameObject.Find("Login_Loading");
		SetLogin_Loading(false);
	}

	//------------------------------------------------------
	public void UI_TitleInit()
	{
		m_Title.Init();
	}

	//------------------------------------------------------
	public void UI_LobbyInit()
	{
		m_Lobby.Init();
	}

	//------------------------------------------------------
	public void UI_InGameInit()
	{
		m_InGame.Init();
	}

	//------------------------------------------------------
	public void UI_PopupInit()
	{
		m_Popup.Init();
	}

	//------------------------------------------------------
	public void InitPanelUI()
	{
		// Each panel is found while still active, since GameObject.Find skips inactive objects,
		// and only then are all but the title panel hidden. Calling this again without a new
		// FirstInit throws, because Dictionary.Add rejects an existing key.
		m_goPanelObj = GameObject.Find("UI_Game_Title");
		m_lPanel.Add("UI_Game_Title",m_goPanelObj);
		
		m_goPanelObj = GameObject.Find("Intro");
		m_lPanel.Add("Intro",m_goPanelObj);
		
		m_goPanelObj = GameObject.Find("Lobby");
		m_lPanel.Add("Lobby",m_goPanelObj);
		
		m_goPanelObj = GameObject.Find("InGame");
		m_lPanel.Add("InGame",m_goPanelObj);
		
		m_lPanel["UI_Game_Title"].SetActive( true );
		m_lPanel["Intro"].SetActive( false );
		m_lPanel["Lobby"].SetActive( false );
		m_lPanel["InGame"].SetActive( false );
		
		m_goLoading.SetActive(false);
	}

	//------------------------------------------------------
	public void SetPanelUI( string curr_scene )
	{
		// Matches by GameObject name rather than by dictionary key; the two are equal because the
		// panels were found by those names. Only the matching panel is shown and the rest are
		// hidden, so an unknown name hides all four.
		List<GameObject> values = new List<GameObject>(m_lPanel.Values);
		
		for(int i=0;i<values.Count;i++)
		{
			if( values[i].name == curr_scene )
			{
			
				values[i].SetActive( true );
			}
			else
			{
				values[i].SetActive( false );
			}
		}
	}

	//------------------------------------------------------
	public void ShowLoading(bool show)
	{
		// Loading and input are tied together: showing the overlay disables input, and hiding it
		// enables input, whatever the input state was before.
		m_goLoading.SetActive(show);
		m_bisNowLoading = show;
		InputManager.PTR.SetInputEnable(!show);
	}

	//------------------------------------------------------
	public void SetLogin_Loading(bool show)
	{
		m_goLoadingBack.SetActive(show);
	}

	//------------------------------------------------------
	public void Play_Btn()
	{
		m_Title.UI_Start_Btn();
	}
	public void Login_Btn()
	{
		m_Title.UI_Login_Btn();
	}
	public void Hide_login_Btn()
	{
		m_Title.Hide_Login_Btn();
	}
	public void Show_Login_Btn()
	{
		m_Title.Show_Login_Btn();
	}
	public void Hide_All_Btn()
	{
		m_Title.Hide_All_Btn();
	}

	//------------------------------------------------------
	public void SetAssetBundle_Screen()
	{
		// The title screen's asset bundle screen and progress display are handled entirely by
		// m_Title; these forwards add no checks.
		m_Title.SetAssetBundle_Screen();
	}
	public void Show_AB_Progress()
	{
		m_Title.Show_AB_Progress();
	}
	public void Hide_AB_Progress()
	{
		m_Title.Hide_AB_Progress();
	}
	public void Update_AB_Pregress()
	{
		m_Title.Update_AB_Pregress();
	}
	public void Update_Title_Option()
	{
		m_Title.Update_Title_Option();
	}

	//------------------------------------------------------
	public void SetStagePosCalc()
	{
		// Lobby stage layout, prefabs and data updates are passed to m_Lobby unchanged.
		m_Lobby.SetStagePosCalc();
	}

	//------------------------------------------------------
	public void SetStagePrefab()
	{
		m_Lobby.SetStagePrefab();
	}
	public void UpdateStagePrefab()
	{
		m_Lobby.UpdateStagePrefab();
	}
	public void UpdateStagePrefabMove()
	{
		m_Lobby.UpdateStagePrefabMove();
	}
	public void DeleteStagePrefab()
	{
		m_Lobby.DeleteStagePrefab();	
	}

	//------------------------------------------------------
	public void LobbyDataUpdate()
	{
		m_Lobby.LobbyDataUpdate();
	}

	//------------------------------------------------------
	public void SetStageKeyBoxData()
	{
		// Stage Detail
		m_Lobby.SetStageKeyBoxData();
	}

	//------------------------------------------------------
	public void SelectLevel(int level)
	{
		// Forwards to SelectGameLevel; the level number is not checked here.
		m_Lobby.SelectGameLevel(level);
	}

	//------------------------------------------------------
	public IEnumerator StageScrollMove()
	{
		// This is a coroutine and must be started with StartCoroutine. It prepares the clear
		// state, waits one frame, then steps the scroll once per frame until StageClearMove
		// returns true.
		bool m_bisLoop = true;
		m_Lobby.SetStageClear();
		yield return null;

		while(m_bisLoop)
		{
			// Input is switched off again each frame, so it stays off for the whole move even if
			// it is enabled elsewhere between frames.
			InputManager.PTR.SetInputEnable(false);
			if(m_Lobby.StageClearMove())
				m_bisLoop = false;
			yield return null;
		}

		// Runs once after the scroll finishes; input is not enabled again here.
		PopupManager.PTR.Show_Popup("Popup_stageunlock", Popup_SP.LEFT, true);
	}

	//------------------------------------------------------
	// 코인 Update
	public void ShowPlayerCoinUI()
	{
		m_Lobby.ShowPlayerCoinUI();
	}

	//------------------------------------------------------
	// 젤리 Update
	public void ShowPlayerJewelUI()
	{
		m_Lobby.ShowPlayerJewelUI();
	}
	
	//------------------------------------------------------
	// 하트 Update
	public void ShowPlayerHeartUI()
	{
		m_Lobby.ShowPlayerHeartUI();
	}

	//------------------------------------------------------
	public void SetFriendRank()
	{
		m_Lobby.SetFriendRank();
	}
	
	//------------------------------------------------------
	public void CheckFriendRank_Last()
	{
		m_Lobby.CheckFriendRank_Last();
	}

	//------------------------------------------------------
	public void ResetFriendRank()
	{
		m_Lobby.ResetFriendRank();
	}

	//------------------------------------------------------
	public void SetLevelFriendRank(int level)
	{
		m_Lobby.SetLevelFriendRank(level);
	}

	//------------------------------------------------------
	public void ResetLevelFriendRank()
	{
		m_Lobby.ResetLevelFriendRank();
	}

	//------------------------------------------------------
	public void Show_NoNetwork_Text()
	{
		m_Lobby.Show_NoNetwork_Text();
	}
	public void Hide_NoNetwork_Text()
	{
		m_Lobby.Hide_NoNetwork_Text();
	}

	//------------------------------------------------------
	public void SetMsgBtn()
	{
		m_Lobby.SetMsgBtn();
	}
	public void GetFriendCoin(int index)
	{
		m_Lobby.GetFriendCoin(index);
	}
	public void SetFRankTimeUpdate()
	{
		m_Lobby.SetFRankTimeUpdate();
	}
	public void SetCoinTimeDate()
	{
		m_Lobby.SetCoinTimeDate();
	}

	//------------------------------------------------------
	public void GetFriendHeart(int index)
	{
		m_Lobby.GetFriendHeart(index);
	}

	//------------------------------------------------------
	public void SetFriendHeartButton()
	{
		m_Lobby.SetFriendHeartButton();
	}

	//------------------------------------------------------
	public void SetSoundBtn()
	{
		m_Lobby.SetSoundBtn();
	}

	//------------------------------------------------------
	public void Click_LBOption()
	{
		SoundManager.PTR.PlayOnceSound("click");
		// Opening and closing the lobby options both set m_bLBOption; the back variant also sets
		// m_bLBShow, and both disable input.
		m_Lobby.m_bLBOption = true;
		InputManager.PTR.SetInputEnable(false);
	}

	//------------------------------------------------------
	public void Click_Back_Option()
	{
		SoundManager.PTR.PlayOnceSound("click");
		m_Lobby.m_bLBOption = true;
		m_Lobby.m_bLBShow = true;
		InputManager.PTR.SetInputEnable(false);
	}
	public void Update_Lobby_Option_Btn()
	{
		m_Lobby.Update_Lobby_Option_Btn();
	}

	//------------------------------------------------------
	// InGame
	public void Reset_InGameUI()
	{
		// In-game item selection, move count, goal and score display all pass straight to
		// m_InGame.
		m_InGame.Reset_InGameUI();
	}

	public void Set_InGame_ItemUI()
	{
		m_InGame.SelectItem();
	}

	//------------------------------------------------------
	public void SetMoveCount()
	{
		m_InGame.SetMoveCnt();
	}

	//------------------------------------------------------
	public void SetGoalBlockLabel()
	{
		m_InGame.Update_GoalBlockText();
	}

	//------------------------------------------------------
	public void SetPlayerScoreUI()
	{
		m_InGame.SetPlayerScoreUI();
	}

	//------------------------------------------------------
	public void SetStageMaxScore()
	{
		m_InGame.SetStageMaxScore();
	}

	//------------------------------------------------------
	public void Reset_All_Item_Toggle()
	{
		m_InGame.Reset_All_Item_Toggle();
	}
	public void ResetSelectItem()
	{
		m_InGame.ResetSelectItem();
	}
	public void ResetItemData()
	{
		m_InGame.ResetItemData();
	}
	public void SelectTrickle()
	{
		m_InGame.SelectTrickle();
	}
	public void SelectSpoon()
	{
		m_InGame.SelectSpoon();
	}
	public void SelectStraw()
	{
		m_InGame.SelectStraw();
	}
	public void SelectRain()
	{
		m_InGame.SelectRain();
	}
	public void SelectPocket()
	{
		m_InGame.SelectPocket();
	}
	public void SelectClean()
	{
		m_InGame.SelectClean();
	}

	//------------------------------------------------------
	// InGame Option
	public void Click_Option()
	{
		SoundManager.PTR.PlayOnceSound("click");
		// As with the lobby pair, opening and closing both set m_bIGOption; the close variant also
		// sets m_bisShow, and both disable input.
		m_InGame.m_bIGOption = true;
		InputManager.PTR.SetInputEnable(false);
	}

	//------------------------------------------------------
	public void Click_Close_Option()
	{
		SoundManager.PTR.PlayOnceSound("click");
		m_InGame.m_bIGOption = true;
		m_InGame.m_bisShow = true;
		InputManager.PTR.SetInputEnable(false);
	}

	//------------------------------------------------------
	public void Update_InGame_Option_Btn()
	{
		m_InGame.Update_InGame_Option_Btn();
	}
	public void Option_Back_Off()
	{
		m_InGame.Off_Option();
	}

	//------------------------------------------------------
	// Surprise 아이템 사용시 표시
	public void Show5MoveLeft()
	{
		m_InGame.ShowLeft5Move();
	}

	//------------------------------------------------------
	public void SetBlockCursor( Vector3 pos )
	{
		// Forwards pos unchanged to m_InGame; this class keeps no cursor state of its own.
		m_InGame.SetBlockCursor( pos );
	}

	//------------------------------------------------------
	public void ResetBlockCursor()
	{
		m_InGame.ResetBlockCursor();
	}

}
