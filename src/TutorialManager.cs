/*
 * Drives the intro slideshow and the tutorial overlays for the in-game, lobby and popup screens.
 * FirstInit must run first: it caches the four intro materials and the OK button, then collects
 * the tutorial objects by name into three index-ordered lists and hides them. The SetAppear
 * methods pick a first page and an optional follow-up index from the current level or the goal
 * blocks. Enable_* shows a page unless it is already recorded as seen, and the Tuto_*_Callback
 * methods record the page as seen, hide it and let Next_Tutorial show the follow-up. Seen flags
 * are kept in AESPlayerPrefs or in LocalDataManager, depending on the network and login flags.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Holoville.HOTween;

public class TutorialManager : MonoBehaviour
{
	/// <summary>
	/// SetTutorial finds names numbered 1..count and SetTutorialDataFirst seeds keys numbered
	/// 0..count-1, so list index i holds object Tuto_InGame_(i+1) and matches key
	/// Player_Tuto_Ingame_i.
	/// </summary>
	private const int InGameCnt = 59;
	private const int LobbyCnt  = 1;
	private const int PopupCnt  = 4;

	//-------------------------------------------------
	private Material[] m_Material;
	private tk2dUIItem m_goIntro_OK;
	private GameObject m_goIntro_OK_BTN;

	/// <summary>
	/// Seconds accumulated since the last intro step; SetIntro advances m_iIntroStatus each time
	/// this reaches 1.5.
	/// </summary>
	private float m_fIntroTime = 0f;
	/// <summary>
	/// Intro step: steps 0 to 2 cross-fade to the next image, and step 3 shows the OK button and
	/// ends the intro at 4.
	/// </summary>
	private int m_iIntroStatus = 0;
	/// <summary>
	/// Set when the intro has finished; SetIntro returns at once while it is true.
	/// </summary>
	private bool m_bisIntro = false;
	/// <summary>
	/// Makes sure the fade-in tween for the first image starts only once per intro run.
	/// </summary>
	private bool m_bisFirstIntro = false;

	/// <summary>
	/// Category that Next_Tutorial uses for m_iNextIndex; the SetAppear methods set it.
	/// </summary>
	private Tuto_Type m_Tuto_Type;

	private List<GameObject> m_InGameTuto = new List<GameObject>();
	private List<GameObject> m_LobbyTuto = new List<GameObject>();
	private List<GameObject> m_PopupTuto = new List<GameObject>();

	/// <summary>
	/// Index of the page open in each category, or -1 when none is open; the callbacks use -1 to
	/// ignore a close with nothing open.
	/// </summary>
	private int m_iInGameIndex = -1;
	private int m_iLobbyIndex = -1;
	private int m_iPopupIndex = -1;
	/// <summary>
	/// Follow-up page that Next_Tutorial shows after the current page closes, or -1 for none.
	/// </summary>
	private int m_iNextIndex = -1;

	private CTutorial m_Tutorial = null;
	//-------------------------------------------------
	public bool m_bisComboTuto = false;
	public bool m_bisBluePig = false;
	public bool m_bisRedPig = false;
	//-------------------------------------------------
	// Singletone Instance
	private static TutorialManager m_inst = null;
	/// <summary>
	/// Returns the scene's TutorialManager, or adds one to a new GameObject; a created instance has
	/// not run FirstInit, so its lists and materials are empty.
	/// </summary>
	public static TutorialManager PTR
	{
		get
		{
			if (null == m_inst)
			{
				m_inst = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
			}
			
			if (null == m_inst)
			{
				GameObject goTutorialManager = new GameObject("TutorialManager");
				m_inst = goTutorialManager.AddComponent<TutorialManager>();
			}
			
			return m_inst;
		}
	}

	//---------------------------------------------
	public void FirstInit()
	{
		// The materials come from Intro_Img1..Intro_Img4; because these are sharedMaterial, the
		// fades change the material for every renderer that uses it.
		m_Material = new Material[4];
		for(int i=0; i<4; i++)
		{
			m_Material[i] = GameObject.Find("Intro_Img"+(i+1)).renderer.sharedMaterial;
		}

		m_goIntro_OK_BTN = GameObject.Find("Intro_OK");
		m_goIntro_OK = m_goIntro_OK_BTN.GetComponent<tk2dUIItem>();
		// Intro_OK is wired to the button click, but the button stays hidden until SetIntro
		// reaches its last step.
		m_goIntro_OK.OnClick += Intro_OK;
		
		m_goIntro_OK_BTN.SetActive(false);

		SetTutorial();
	}

	//---------------------------------------------
	public void init_Intro()
	{
		// Resets the intro so SetIntro can replay it: flags and step cleared, all four images made
		// fully transparent through _Color, which Material.color also addresses, and the OK button
		// hidden.
		m_bisIntro = false;
		m_bisFirstIntro = false;
		m_iIntroStatus = 0;
		
		m_Material[0].SetColor("_Color", new Color( 1f, 1f,1f, 0.0f ) );
		m_Material[1].SetColor("_Color", new Color( 1f, 1f,1f, 0.0f ) );
		m_Material[2].SetColor("_Color", new Color( 1f, 1f,1f, 0.0f ) );
		m_Material[3].SetColor("_Color", new Color( 1f, 1f,1f, 0.0f ) );
		
		m_goIntro_OK_BTN.SetActive(false);
	}

	//---------------------------------------------
	public void SetIntro()
	{
		// Meant to run every frame; it adds Time.deltaTime, so steps follow elapsed time and not
		// the frame count.
		if(m_bisIntro == true)
			return;

		if(m_bisFirstIntro == false)
		{
			m_bisFirstIntro = true;
			HOTween.To( m_Material[0], 0.7f, new TweenParms().Prop("color", new Color( 1f, 1f,1f, 1f )).Ease(EaseType.Linear) );
		}
		
		// Worked timing: image 1 fades in on the first call, images cross-fade over 0.7 s at about
		// 1.5 s, 3 s and 4.5 s, and the OK button appears at about 6 s. Each step also takes one
		// extra frame, because the frame that resets the timer adds no delta.
		if( m_fIntroTime < 1.5f )
		{
			m_fIntroTime += Time.deltaTime;
		}
		else
		{
			m_fIntroTime = 0f;
			
			switch(m_iIntroStatus)
			{
			case 0:
				m_iIntroStatus += 1;
				HOTween.To( m_Material[0], 0.7f, new TweenParms().Prop("color", new Color( 1f, 1f,1f, 0.0f )).Ease(EaseType.Linear) );
				HOTween.To( m_Material[1], 0.7f, new TweenParms().Prop("color", new Color( 1f, 1f,1f, 1f )).Ease(EaseType.Linear) );
				break;
			case 1:
				m_iIntroStatus += 1;
				HOTween.To( m_Material[1], 0.7f, new TweenParms().Prop("color", new Color( 1f, 1f,1f, 0.0f )).Ease(EaseType.Linear) );
				HOTween.To( m_Material[2], 0.7f, new TweenParms().Prop("color", new Color( 1f, 1f,1f, 1f )).Ease(EaseType.Linear) );
				break;
			case 2:
				m_iIntroStatus += 1;
				HOTween.To( m_Material[2], 0.7f, new TweenParms().Prop("color", new Color( 1f, 1f,1f, 0.0f )).Ease(EaseType.Linear) );
				HOTween.To( m_Material[3], 0.7f, new TweenParms().Prop("color", new Color( 1f, 1f,1f, 1f )).Ease(EaseType.Linear) );
				break;
			// The last step starts no tween; it marks the intro done and shows the OK button, and
			// the early return then stops further steps.
			case 3:
				m_iIntroStatus += 1;
				m_bisIntro = true;
				m_goIntro_OK_BTN.SetActive(true);
				break;
			}
		}
	}

	//---------------------------------------------
	private void Intro_OK()
	{
		// Both branches start level 1, stage 1 and send the game-start request for level 1; the
		// logged-in branch also loads the previous rank, and the offline branch also sets the
		// stage dirt frame.
		Main.PTR.m_bEscape = true;

		if( NetworkManager.m_bisLogin )
		{
			PlayerManager.PTR.m_iClickLevel = 1;
			PlayerManager.PTR.m_iCurrStage = 1;
			GameDataManager.PTR.GetGameClearData(PlayerManager.PTR.m_iClickLevel);
			PlayerManager.PTR.m_sStarType = GameDataManager.PTR.GetGameStarType(PlayerManager.PTR.m_iClickLevel);
			PlayerManager.PTR.m_iPrevRank = GameDataManager.PTR.GetGameRankPlayer(PlayerManager.PTR.m_iClickLevel);
			NetworkManager.PTR.GameStartSendMessage(PlayerManager.PTR.m_iClickLevel, 0);
		}
		else
		{
			PlayerManager.PTR.m_iClickLevel = 1;
			PlayerManager.PTR.m_iCurrStage = 1;
			GameDataManager.PTR.GetGameClearData(PlayerManager.PTR.m_iClickLevel);
			GameDataManager.PTR.SetStageDirtFrame(PlayerManager.PTR.m_iClickLevel);
			PlayerManager.PTR.m_sStarType = GameDataManager.PTR.GetGameStarType(PlayerManager.PTR.m_iClickLevel);
			NetworkManager.PTR.GameStartSendMessage(PlayerManager.PTR.m_iClickLevel, 0);
		}
	}

	//---------------------------------------------
	private void SetTutorial()
	{
		GameObject goTuto = null;

		// GameObject.Find returns only active objects, so these must be active in the scene when
		// FirstInit runs; each one is hidden right after lookup and then stored in order.
		for(int i=0; i<InGameCnt; i++)
		{
			goTuto = GameObject.Find("Tuto_InGame_"+(i+1));
			goTuto.SetActive(false);
			m_InGameTuto.Add(goTuto);
		}

		for(int i=0; i<LobbyCnt; i++)
		{
			goTuto = GameObject.Find("Tuto_Lobby_"+(i+1));
			goTuto.SetActive(false);
			m_LobbyTuto.Add(goTuto);
		}

		for(int i=0; i<PopupCnt; i++)
		{
			goTuto = GameObject.Find("Tuto_Popup_"+(i+1));
			goTuto.SetActive(false);
			m_PopupTuto.Add(goTuto);
		}
	}

	//---------------------------------------------
	public void SetTutorialDataFirst()
	{
		// Seeds a not-seen value of 0 for each tutorial key that does not exist yet; keys already
		// present, including ones set to 1, keep their value.
		for(int i=0; i<InGameCnt; i++)
		{
			if (false == AESPlayerPrefs.HasKey("Player_Tuto_Ingame_" + i))
			{
				AESPlayerPrefs.SetInt("Player_Tuto_Ingame_" + i, 0);
			}
		}
		
		for(int i=0; i<LobbyCnt; i++)
		{
			if (false == AESPlayerPrefs.HasKey("Player_Tuto_Lobby_" + i))
			{
				AESPlayerPrefs.SetInt("Player_Tuto_Lobby_" + i, 0);
			}
		}
		
		for(int i=0; i<PopupCnt; i++)
		{
			if (false == AESPlayerPrefs.HasKey("Player_Tuto_Popup_" + i))
			{
				AESPlayerPrefs.SetInt("Player_Tuto_Popup_" + i, 0);
			}
		}
	}

	//---------------------------------------------
	public void SetAppearInGameTutorial()
	{
		// Uses the clicked level, not the saved current level, and does nothing outside the
		// in-game scene.
		int iStage = PlayerManager.PTR.m_iClickLevel;
		int index = -1;

		if( Main.PTR.GS != InGameScene.OBJ )
			return;

		// Maps a stage to its first page, and stages with a second page also set m_iNextIndex. For
		// example, stage 2 shows index 2 (object Tuto_InGame_3) and then index 3. Unlisted stages
		// leave index at -1 and do not touch m_iNextIndex or m_Tuto_Type.
		if(iStage == 1)
		{
			index = 0;
			m_iNextIndex = 1;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 2)
		{
			index = 2;
			m_iNextIndex = 3;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 3)
		{
			index = 4;
			m_iNextIndex = 5;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 4)
		{
			index = 6;
			m_iNextIndex = 7;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 5)
		{
			index = 8;
			m_iNextIndex = 9;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 6)
		{
			index = 10;
			m_iNextIndex = 11;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 7)
		{
			index = 12;
		}
		else if(iStage == 10)
		{
			index = 13;
			m_iNextIndex = 14;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 11)
		{
			index = 16;
			m_iNextIndex = 17;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 14)
		{
			index = 18;
			m_iNextIndex = 19;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 21)
		{
			index = 20;
			m_iNextIndex = 21;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 23)
		{
			index = 22;
			m_iNextIndex = 23;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 33)
		{
			index = 24;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 41)
		{
			index = 25;
			m_iNextIndex = 26;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 51)
		{
			index = 27;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 62)
		{
			index = 28;
			m_iNextIndex = 29;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 71)
		{
			index = 30;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 81)
		{
			index = 31;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 82)
		{
			index = 32;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 101)
		{
			index = 33;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 116)
		{
			index = 34;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 146)
		{
			index = 35;
			m_iNextIndex = 36;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 147)
		{
			index = 37;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 176)
		{
			index = 38;
			m_iNextIndex = 39;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 221)
		{
			index = 40;
			m_iNextIndex = 41;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 251)
		{
			index = 42;
			m_iNextIndex = 43;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 296)
		{
			// Stage 296 runs pages 50 and 51, and then 52 through the chain insert in
			// Next_Tutorial.
			index = 50;
			m_iNextIndex = 51;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 356)
		{
			index = 53;
			m_iNextIndex = 54;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 416)
		{
			index = 55;
			m_iNextIndex = 56;
			m_Tuto_Type = Tuto_Type.INGAME;
		}
		else if(iStage == 476)
		{
			index = 57;
			m_iNextIndex = 58;
			m_Tuto_Type = Tuto_Type.INGAME;
		}

		// Goal blocks override the stage choice, and the first block that matches any rule ends
		// the loop. An ID containing 600 anywhere selects page 44, ID 7002 selects pages 45 then
		// 46, and ID 7001 selects 47, 48 and, through the chain, 49. Each rule fires once per
		// player, because its flag is set to 1 as soon as it is chosen, before the page is shown
		// or closed.
		for(int i=0; i<GameDataManager.PTR.GOALBLOCK.Count; i++ )
		{
			if(GameDataManager.PTR.GOALBLOCK[i].BlockID.Contains("600") && AESPlayerPrefs.GetInt("Player_Tuto_Combo") == 0 )
			{
				index = 44;
				m_Tuto_Type = Tuto_Type.INGAME;
				AESPlayerPrefs.SetInt("Player_Tuto_Combo",1);
				break;
			}
			else if(GameDataManager.PTR.GOALBLOCK[i].BlockID.Equals("7002") && AESPlayerPrefs.GetInt("Player_Tuto_Blue") == 0 )
			{
				index = 45;
				m_iNextIndex = 46;
				m_Tuto_Type = Tuto_Type.INGAME;
				AESPlayerPrefs.SetInt("Player_Tuto_Blue",1);
				break;
			}
			else if(GameDataManager.PTR.GOALBLOCK[i].BlockID.Equals("7001") && AESPlayerPrefs.GetInt("Player_Tuto_Red") == 0 )
			{
				index = 47;
				m_iNextIndex = 48;
				m_Tuto_Type = Tuto_Type.INGAME;
				AESPlayerPrefs.SetInt("Player_Tuto_Red",1);
				break;
			}
		}

		// Input is enabled here even when Enable_InGame_Tutorial then skips a page already seen;
		// with nothing chosen, input is left as it is.
		if(index != -1)
		{
			InputManager.PTR.SetInputEnable(true);
			Enable_InGame_Tutorial(index);
		}
	}

	//---------------------------------------------
	public void SetAppearLobbyTutorial()
	{
		// The lobby and popup checks use the player's saved current level, read from
		// GameDataManager when logged in and from LocalDataManager otherwise.
		int iStage = 0;
		int index = -1;

		if( NetworkManager.m_bisLogin )
		{
			iStage = GameDataManager.PTR.GetCurrLevel();
		}
		else
		{
			iStage = LocalDataManager.PTR.Data.GetCurrLevel();
		}

		// Level 2 shows lobby page 0 and queues index 0 under the popup category, so closing it
		// makes Next_Tutorial enable popup page 0.
		if(iStage == 2)
		{
			index = 0;
			m_iNextIndex = 0;
			m_Tuto_Type = Tuto_Type.POPUP;
		}

		if(index != -1)
			Enable_Lobby_Tutorial(index);
	}

	//---------------------------------------------
	public void SetAppearPopupTutorial()
	{
		int iStage = 0;
		int index = -1;

		if( NetworkManager.m_bisLogin )
		{
			iStage = GameDataManager.PTR.GetCurrLevel();
		}
		else
		{
			iStage = LocalDataManager.PTR.Data.GetCurrLevel();
		}

		// Level 8 shows popup page 1 and queues page 2, and Next_Tutorial then extends the chain
		// to page 3.
		if(iStage == 8)
		{
			index = 1;
			m_iNextIndex = 2;
			m_Tuto_Type = Tuto_Type.POPUP;
		}

		if(index != -1)
			Enable_Popup_Tutorial(index);
	}

	//---------------------------------------------
	private void Enable_InGame_Tutorial(int index)
	{
		// Only negative indexes are rejected here; callers must also keep the index below
		// InGameCnt, since the list indexer throws otherwise.
		if(index < 0)
			return;

		// When online and logged in, a stored 1 means the page was already seen; otherwise
		// LocalDataManager decides, and a false result from GetInGameTutorial skips the page.
		if(NetworkManager.m_bisNetwork && NetworkManager.m_bisLogin)
		{
			if (AESPlayerPrefs.HasKey("Player_Tuto_Ingame_" + index) && AESPlayerPrefs.GetInt("Player_Tuto_Ingame_" + index) == 1)
			{
				return;
			}
		}
		else if(!LocalDataManager.PTR.Data.GetInGameTutorial(index))
		{
			return;
		}

		m_InGameTuto[index].SetActive(true);
		m_iInGameIndex = index;
		
		InputManager.PTR.SetInputEnable(true);
	}

	//---------------------------------------------
	private void Enable_Lobby_Tutorial(int index)
	{
		if(index < 0)
			return;

		// This check looks at the login flag only; the network flag is not consulted here.
		if(NetworkManager.m_bisLogin)
		{
			if (AESPlayerPrefs.HasKey("Player_Tuto_Lobby_" + index) && AESPlayerPrefs.GetInt("Player_Tuto_Lobby_" + index) == 1)
			{
				return;
			}
		}
		else if(!LocalDataManager.PTR.Data.GetLobbyTutorial(index))
		{
			return;
		}
		
		m_LobbyTuto[index].SetActive(true);
		m_iLobbyIndex = index;
	}

	//---------------------------------------------
	private void Enable_Popup_Tutorial(int index)
	{
		if(index < 0)
			return;

		if(NetworkManager.m_bisNetwork && NetworkManager.m_bisLogin)
		{
			if (AESPlayerPrefs.HasKey("Player_Tuto_Popup_" + index) && AESPlayerPrefs.GetInt("Player_Tuto_Popup_" + index) == 1)
			{
				return;
			}
		}
		else if(!LocalDataManager.PTR.Data.GetPopupTutorial(index))
		{
			return;
		}
		
		m_PopupTuto[index].SetActive(true);
		m_iPopupIndex = index;
	}
	
	//---------------------------------------------
	public void Disable_InGame_Tutorial()
	{
		// Precondition: a page is open (m_iInGameIndex not -1). Tuto_InGame_Callback checks this
		// before calling.
		if(NetworkManager.m_bisNetwork && NetworkManager.m_bisLogin)
		{
			// The seen flag is saved before the page is hidden, and the index is cleared before
			// Next_Tutorial so that a follow-up can set it again.
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_" + m_iInGameIndex, 1);
		}
		else
		{
			LocalDataManager.PTR.Data.SetInGameTutorial(m_iInGameIndex);
		}
		
		m_InGameTuto[m_iInGameIndex].SetActive(false);
		m_iInGameIndex = -1;
		
		Next_Tutorial();
	}
	
	//---------------------------------------------
	public void Disable_Lobby_Tutorial()
	{
		if(NetworkManager.m_bisNetwork && NetworkManager.m_bisLogin)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Lobby_" + m_iLobbyIndex, 1);
		}
		else
		{
			LocalDataManager.PTR.Data.SetLobbyTutorial(m_iLobbyIndex);
		}
		
		m_LobbyTuto[m_iLobbyIndex].SetActive(false);
		m_iLobbyIndex = -1;
		
		Next_Tutorial();
	}

	//---------------------------------------------
	public void Disable_Popup_Tutorial()
	{
		if(NetworkManager.m_bisNetwork && NetworkManager.m_bisLogin)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Popup_" + m_iPopupIndex, 1);
		}
		else
		{
			LocalDataManager.PTR.Data.SetPopupTutorial(m_iPopupIndex);
		}
		
		m_PopupTuto[m_iPopupIndex].SetActive(false);
		m_iPopupIndex = -1;
		
		Next_Tutorial();
	}

	//-------------------------------------------------
	private void Next_Tutorial()
	{
		// Shows the queued follow-up, then advances the queue: the in-game inserts turn 14 into
		// 15, 48 into 49 and 51 into 52, and popup 2 turns into 3, which makes three-page chains.
		// Any other value ends the chain. If Enable skips a page already seen, nothing opens and
		// no callback arrives, so the advanced index stays queued until another Disable call or
		// SetAppear method replaces it.
		if(m_iNextIndex != -1)
		{
			switch(m_Tuto_Type)
			{
			case Tuto_Type.INGAME:
				Enable_InGame_Tutorial(m_iNextIndex);
				if( m_iNextIndex == 14)
				{
					m_iNextIndex = 15;	//1-10 튜토리얼 끼워넣기
				}
				else if( m_iNextIndex == 48)
				{
					m_iNextIndex = 49;	//4-xx 금지 튜토리얼 끼워넣기
				}
				else if( m_iNextIndex == 51)
				{
					m_iNextIndex = 52;	//4-xx 튜토리얼 끼워넣기
				}
				else
				{
					m_iNextIndex = -1;
				}
				break;
			case Tuto_Type.LOBBY:
				Enable_Lobby_Tutorial(m_iNextIndex);
				m_iNextIndex = -1;
				break;
			case Tuto_Type.POPUP:
				Enable_Popup_Tutorial(m_iNextIndex);
				if( m_iNextIndex == 2)
				{
					m_iNextIndex = 3;	//2-3 끼워넣기
				}
				else
				{
					m_iNextIndex = -1;
				}
				break;
			}
		}
		else
		{
			// When an in-game chain has ended, input is turned off again while the board logic
			// state is not NONE.
			if(m_Tuto_Type == Tuto_Type.INGAME && BlockManager.PTR.m_LogicSta != Logicorder.NONE)
			{
				InputManager.PTR.SetInputEnable(false);
			}
		}
	}

	//-------------------------------------------------
	public void Tuto_InGame_Callback()
	{
		// Entry points for the overlays' close action; each does nothing when no page of its
		// category is open.
		if(m_iInGameIndex != -1)
		{
			Disable_InGame_Tutorial();
		}
	}

	//-------------------------------------------------
	public void Tuto_Lobby_Callback()
	{
		if(m_iLobbyIndex != -1)
		{
			Disable_Lobby_Tutorial();
		}
	}

	//-------------------------------------------------
	public void Tuto_Popup_Callback()
	{
		if(m_iPopupIndex != -1)
		{
			Disable_Popup_Tutorial();
		}
	}
}
