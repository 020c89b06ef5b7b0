/*
 * Drives the lobby screen: a vertically scrolling map of 47 stages loaded as prefabs, the friend
 * leaderboards, the coin, jewel and life counters, and the slide-out option menu. Init must run
 * first, because it looks up by name every scene object that the other methods use.
 * SetStagePosCalc fills the stage offsets and SetStagePrefab loads the current stage with its
 * neighbours. UpdateStagePrefab and UpdateStagePrefabMove then keep the centre stage and its
 * neighbours active as the player drags, and each change runs LobbyDataUpdate to repaint level
 * balls, clouds, markers, friend faces, landmarks and key boxes. Stage objects are named by their
 * number and most methods parse that name; data comes from GameDataManager when logged in and from
 * LocalDataManager otherwise.
 */
using UnityEngine;
using Holoville.HOTween; 
using System.Collections.Generic;
using System;

/// <summary>
/// Declares no base class, so it is not a MonoBehaviour. Its owner has to call
/// UpdateStagePrefabMove, StageClearMove, SetFRankTimeUpdate and Update_Lobby_Option_Btn every
/// frame, because each one reads Time.deltaTime or the mouse state once per call.
/// </summary>
public class UI_Lobby
{
	private tk2dUIItem m_UIItem = null;
	private tk2dTextMesh m_TM_LevelText = null;
	
	//유저 캐릭터 파츠
	private GameObject m_goRes = null;
	private GameObject m_goInst = null;
	
	/// <summary>
	/// Reused every frame by UpdateStagePrefabMove for the pointer raycast.
	/// </summary>
	private Ray ray;
	private RaycastHit hit;
	
	
	//Stage Prefab
	private int m_iStage_Cnt = 1;
	/// <summary>
	/// Local y offset of each stage, with index equal to the stage number minus 1, filled by
	/// SetStagePosCalc. Stages 1–11 are 830 apart and later ones 1245 apart, so stage 12 sits at
	/// 9545 and stage 47 at 53120.
	/// </summary>
	private List<float> m_lStagePos = new List<float>();
	/// <summary>
	/// Stage instances currently loaded under the Stage root, each named by its stage number, plus
	/// one named "Top" above stage 47. Hidden stages stay in the list. Every entry except Top must
	/// keep a numeric name, because several methods parse it with Convert.ToInt32.
	/// </summary>
	private List<GameObject> m_lStage2 = new List<GameObject>();
	private GameObject[] m_lStage = new GameObject[3];
	
	
	
	/// <summary>
	/// Gates dragging in UpdateStagePrefabMove. SetStageClear turns it off and StageClearMove turns
	/// it back on when its scroll ends.
	/// </summary>
	private bool m_bisStageMove = true;
	

	//Face
	private GameObject m_goResPlayerFace = null;
	/// <summary>
	/// Marker over the player's current level. When logged in it is an instantiated player face;
	/// offline it is the Lobby_Arrow effect object. SetLevelArrow destroys it before placing a new
	/// one.
	/// </summary>
	private GameObject m_goStageFace = null;
	
	//Stage
	private GameObject m_goStage = null;
	/// <summary>
	/// Transform of the Stage root. Every stage prefab is parented here, so scrolling the root
	/// moves them all together.
	/// </summary>
	private Transform m_tStageParent = null;
	
	//KeyBox Dummy
	private List<GameObject[]> KeyBoxImg = new List<GameObject[]>();
	private GameObject[,] DummyPic = new GameObject[47,3];
	
	
	//Clear
	private Dictionary<int, int> m_dStgFrilv = new Dictionary<int, int>();
	private int m_iClearMem = 0;
	/// <summary>
	/// Pool for the friend faces shown on level balls. Every face spawned from it is tracked in
	/// m_lStageFace so the next refresh can return it.
	/// </summary>
	private Pool Lobby_Face = null;
	private GameObject m_goFace = null;
	private List<GameObject> m_lStageFace = new List<GameObject>();
	
	/// <summary>
	/// Inertia decay rate for the drag scroll, in scroll units per second. It is taken off the last
	/// drag step each frame after release.
	/// </summary>
	private float m_fDec = 200;
	/// <summary>
	/// m_fMoveDist is the total scroll requested by SetStageClear, and m_fCurrMoveDist is how much
	/// StageClearMove has applied so far. Both return to 0 when the scroll ends.
	/// </summary>
	private float m_fMoveDist = 0;
	private float m_fCurrMoveDist = 0;
	
	/// <summary>
	/// Name of the landmark effect last created by SetStageLandMark, kept so the next call can
	/// delete it.
	/// </summary>
	private string LandMark_Name = string.Empty;
	
	//Level Move
	private string m_sStarType = string.Empty;
	/// <summary>
	/// Drag state. m_fSrc is the pointer y on the previous frame, m_fDes the current one, and
	/// m_fCalc the last step applied, which becomes the inertia speed after release.
	/// </summary>
	private float m_fSrc;
	private float m_fDes;
	private float m_fCalc;
	
	/// <summary>
	/// Set on mouse release and cleared once the inertia step has decayed to nothing.
	/// </summary>
	private bool m_bisEndMove = false;
	
	
	//Rank
	private Pool m_Rank = MainPool.Pools.ObjPool["Rank_Face"];
	/// <summary>
	/// Rows spawned for the all-friends ranking. The index matches the rank position k used by the
	/// coin and life buttons.
	/// </summary>
	private List<GameObject> m_lFriendRank = new List<GameObject>();
	private List<GameObject> m_lLevelRank = new List<GameObject>();
	
	/// <summary>
	/// Friend indices sorted by star points, highest first. Position k in this list is shown as
	/// rank k + 1, and the indices are passed to GameDataManager's friend getters.
	/// </summary>
	private List<int> m_lFRank = new List<int>();
	/// <summary>
	/// One-based ranks chosen by LevelFriendRankSort for the level ranking.
	/// </summary>
	private List<int> m_lLFRank = new List<int>();
	
	
	
	/// <summary>
	/// Button lists filled by SetFriendRank and CheckFriendRank_Last and cleared by both reset
	/// methods. The player's own row adds entries too, so each list stays aligned with rank
	/// positions.
	/// </summary>
	private List<GameObject> m_lCoinBtn = new List<GameObject>();
	private List<GameObject> m_lHeartBtn = new List<GameObject>();
	
	private tk2dUIScrollableArea m_UISA = null;
	private Dictionary<int, int> m_dFRankTime = new Dictionary<int, int>();
	
	/// <summary>
	/// Scratch references reassigned for each row while building a ranking page.
	/// </summary>
	private GameObject[] m_goMedal = new GameObject[3];
	private GameObject m_goRanking = null;
	private GameObject m_GORankText = null;
	private tk2dTextMesh m_RankText = null;
	
	
	
	private tk2dTextMesh m_tmName = null;
	private tk2dTextMesh m_tmStarCnt = null;
	private tk2dTextMesh m_tmTime = null;
	
	
	private tk2dUIItem m_ItemAddFriend = null;
	private GameObject m_goAddFriend = null;
	
	//FriendTime
	private List<int> m_lFCoin_Idx = new List<int>();

	/// <summary>
	/// Timestamp read from the "Player_Friend_Time" pref. Its difference to DateTime.Now is
	/// subtracted from coin waiting times, and DateTime.MinValue means no stamp is pending.
	/// </summary>
	private DateTime m_FRankDT1 = DateTime.MinValue;
	private DateTime m_FRankDT2 = DateTime.MinValue;
	private TimeSpan m_FRankTSpan = TimeSpan.Zero;
	
	/// <summary>
	/// True while the all-friends ranking is shown. CheckFriendRank_Last and SetFRankTimeUpdate do
	/// nothing otherwise.
	/// </summary>
	private bool m_bisFriendRank = false;
	/// <summary>
	/// Start and end (exclusive) of the rank positions spawned by the last page, moved in steps of
	/// 20.
	/// </summary>
	private int m_iFRank_Idx = 0;
	private int m_iMaxFRank_idx = 0;
	/// <summary>
	/// Seconds accumulated since the last countdown tick in SetFRankTimeUpdate.
	/// </summary>
	private float m_fFRankTime = 0;
	
	
	
	//Lobby UI
	private int m_iCoin = 0;
	private int m_iJewel = 0;
	private int m_iLife = 0;
	private int m_iDayLeft = 0;
	private int m_iUnlimLeft = 0;
	private tk2dTextMesh m_CoinText = null;
	private tk2dTextMesh m_LifeText = null;
	private tk2dTextMesh m_JewelText = null;
	
	private GameObject m_goBuy_Life = null;
	private GameObject m_goLifeCntText = null;
	private tk2dTextMesh m_LifeCntText = null;
	
	private GameObject m_UnlimitImg = null;
	private GameObject m_goAllRankText = null;
	private GameObject m_goFriendRankText = null;
	private GameObject m_goFriendContent = null;
	private GameObject m_goLevelContent = null;
	
	//LeaderBoard no network, nologin
	private GameObject m_LB_Main = null;
	private GameObject m_LB_NoNetText = null;
	private GameObject m_LB_NoLogText = null;
	private GameObject m_go_Rank_Login = null;
	private tk2dUIItem m_UI_Rank_Login = null;
	private GameObject m_GO_Message = null;
	
	//Option
	private tk2dUIItem m_LBOption_Btn = null;
	private tk2dUIItem m_LBOption_Back_Btn = null;
	
	private tk2dUIItem m_LBBGM_Btn = null;
	private tk2dUIItem m_LBSFX_Btn = null;
	private tk2dUIItem m_LBHelp_Btn = null;
	private tk2dUIItem m_LBQuit_Btn = null;
	
	private GameObject m_goLBBGM = null;
	private GameObject m_goLBSFX = null;
	private GameObject m_goLBHelp = null;
	private GameObject m_goLBQuit = null;
	private GameObject m_goLBBGM_NOT = null;
	private GameObject m_goLBSFX_NOT = null;
	
	private BoxCollider m_bcLBBGM = null;
	private BoxCollider m_bcLBSFX = null;
	private BoxCollider m_bcLBHelp = null;
	private BoxCollider m_bcLBQuit = null;
	
	private GameObject m_goLBBack = null;
	
	/// <summary>
	/// m_bLBShow tells whether the option buttons are out. m_bLBOption starts a slide, which
	/// Update_Lobby_Option_Btn runs and then clears.
	/// </summary>
	public bool m_bLBShow = false;
	public bool m_bLBOption = false;
	private float m_fLBTime = 0;
	/// <summary>
	/// Step of the option slide: values 0 to 3 start the four button tweens one at a time, and 4
	/// finishes the slide.
	/// </summary>
	private int m_iLBStatus = 0;
	
	public UI_Lobby()
	{
		
	}
	~UI_Lobby()
	{
		
	}
	
	/// <summary>
	/// Looks up every lobby scene object by name and subscribes the click handlers. All other
	/// methods use these references, so Init must run first. The handlers are added with +=, so a
	/// second call subscribes each one again.
	/// </summary>
	public void Init()
	{
		m_goStage = GameObject.Find("Stage");
		m_tStageParent = m_goStage.transform;
		// Prefab for the logged-in level marker, loaded once and instantiated by SetLevelArrow.
		m_goResPlayerFace = Resources.Load("Prefab/Face/Player_Face") as GameObject;
		
		
		m_CoinText = GameObject.Find("Coin_Text").GetComponent<tk2dTextMesh>();
		m_LifeText = GameObject.Find("Life_Text").GetComponent<tk2dTextMesh>();
		m_JewelText = GameObject.Find("Jewel_Text").GetComponent<tk2dTextMesh>();
		m_goBuy_Life = GameObject.Find("Life_Buy_Img");
		m_goLifeCntText = GameObject.Find("Life_Cnt_Text");
		m_LifeCntText = m_goLifeCntText.GetComponent<tk2dTextMesh>();
		m_UnlimitImg = GameObject.Find("Life_Inf_Img");
		
		Lobby_Face = MainPool.Pools.ObjPool["Lobby_Face"];
		
		m_goRanking = GameObject.Find("Ranking");
		m_goFriendContent = GameObject.Find("FriendContent");
		m_goLevelContent = GameObject.Find("RankingContent");
		m_UISA = m_goRanking.GetComponent<tk2dUIScrollableArea>();
		// Both ranking contents start hidden; SetFriendRank or SetLevelFriendRank later shows one
		// of them and makes it the scroll area's container.
		m_goFriendContent.SetActive(false);
		m_goLevelContent.SetActive(false);
		
		m_goAddFriend = GameObject.Find("Btn_Invite");
		m_ItemAddFriend = m_goAddFriend.GetComponent<tk2dUIItem>();
		m_ItemAddFriend.OnClick += PopupManager.PTR.ShowInvitePopup;
		
		m_goAllRankText = GameObject.Find("All_Rank_Text");
		m_goFriendRankText = GameObject.Find("Friend_Rank_Text");
		m_goAllRankText.SetActive(false);
		m_goFriendRankText.SetActive(false);
		
		//랭킹없을때
		m_LB_Main = GameObject.Find("LB_NoLogin");
		m_LB_NoNetText = GameObject.Find("LB_Local_FList");
		m_LB_NoLogText = GameObject.Find("LB_LoginText");
		m_go_Rank_Login = GameObject.Find("LB_FBLogin");
		m_UI_Rank_Login = m_go_Rank_Login.GetComponent<tk2dUIItem>();
		m_UI_Rank_Login.OnClick += RankFBLogin;
		m_GO_Message = GameObject.Find("Btn_Message");
		
		//UI 옵션
		m_goLBBGM = GameObject.Find("LB_BGM_Btn");
		m_goLBSFX = GameObject.Find("LB_SFX_Btn");
		m_goLBHelp = GameObject.Find("LB_Help_Btn");
		m_goLBQuit = GameObject.Find("LB_Quit_Btn");
		m_goLBBack = GameObject.Find("LB_Option_Back");
		m_LBOption_Back_Btn = m_goLBBack.GetComponent<tk2dUIItem>();
		m_goLBBack.SetActive(false);
		m_goLBBGM_NOT = GameObject.Find("LB_BGM_NOT");
		m_goLBSFX_NOT = GameObject.Find("LB_SFX_NOT");
		
		m_LBOption_Btn = GameObject.Find("LB_Option").GetComponent<tk2dUIItem>();
		m_LBBGM_Btn = m_goLBBGM.GetComponent<tk2dUIItem>();
		m_LBSFX_Btn = m_goLBSFX.GetComponent<tk2dUIItem>();
		m_LBHelp_Btn = m_goLBHelp.GetComponent<tk2dUIItem>();
		m_LBQuit_Btn = m_goLBQuit.GetComponent<tk2dUIItem>();
		
		m_bcLBBGM = m_goLBBGM.GetComponent<BoxCollider>();
		m_bcLBSFX = m_goLBSFX.GetComponent<BoxCollider>();
		m_bcLBHelp = m_goLBHelp.GetComponent<BoxCollider>();
		m_bcLBQuit = m_goLBQuit.GetComponent<BoxCollider>();
		
		// The option buttons start with their colliders off so they cannot be pressed while tucked
		// away. On_Option turns them on after the slide-in ends.
		m_bcLBBGM.enabled = false;
		m_bcLBSFX.enabled = false;
		m_bcLBHelp.enabled = false;
		m_bcLBQuit.enabled = false;
		
		m_LBOption_Btn.OnClick += UIManager.PTR.Click_LBOption;
		m_LBOption_Back_Btn.OnClick += UIManager.PTR.Click_Back_Option;
		m_LBBGM_Btn.OnClick += Click_Lobby_BGM_Btn;
		m_LBSFX_Btn.OnClick += Click_Lobby_SFX_Btn;
		m_LBHelp_Btn.OnClick += Click_Lobby_Help_Btn;
		m_LBQuit_Btn.OnClick += Click_Lobby_Quit_Btn;
	}
	
	/// <summary>
	/// Appends 47 offsets to m_lStagePos without clearing it. SetStagePrefab, UpdateStagePrefab and
	/// the scroll clamps all read this list.
	/// </summary>
	public void SetStagePosCalc()
	{
		for(int i = 0; i < 47; i++)
		{
			if(i < 11)
			{
				// At i = 10 the offset is 8300, and at i = 11 it is 8300 + 1245 = 9545, so the
				// spacing widens from the twelfth stage onward.
				m_lStagePos.Add(i * 830);
			}
			else
			{
				m_lStagePos.Add(8300 + (i - 10) * 1245);
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the loaded stages around UIManager.PTR.m_iStgPreIdx, resetting it to 1 when the
	/// player is on stage 1, then repaints through LobbyDataUpdate. SetStagePosCalc must have run
	/// first, because every position comes from m_lStagePos.
	/// </summary>
	public void SetStagePrefab()
	{
		if(PlayerManager.PTR.m_iCurrStage == 1)
		{
			UIManager.PTR.m_iStgPreIdx = 1;
		}
		int i = UIManager.PTR.m_iStgPreIdx; //player Stage
		
		// Old stages are destroyed and the list emptied first, so m_lStage2 holds only the new
		// set.
		DeleteStagePrefab();
		string name;
		
		
		if(i == 1)
		{
			// Prefab names are zero-padded to three digits, so stage 7 loads
			// Prefab/Stage/Stage007.
			name = string.Format("{0:D3}", i);
			m_goRes = Resources.Load("Prefab/Stage/Stage" + name) as GameObject;
			m_goInst = GameObject.Instantiate(m_goRes) as GameObject;
			m_goInst.transform.parent = m_tStageParent;
			m_goInst.transform.localPosition = new Vector3(0, m_lStagePos[i - 1], 0);
			// This numeric name is how every later method identifies the stage.
			m_goInst.name = i.ToString();
			m_lStage2.Add(m_goInst);
			
			name = string.Format("{0:D3}", i + 1);
			m_goRes = Resources.Load("Prefab/Stage/Stage" + name) as GameObject;
			m_goInst = GameObject.Instantiate(m_goRes) as GameObject;
			m_goInst.transform.parent = m_tStageParent;
			m_goInst.transform.localPosition = new Vector3(0, m_lStagePos[i], 0);
			m_goInst.name = (i + 1).ToString();
			m_lStage2.Add(m_goInst);
			
			// Moves the Stage root by the negative offset so the chosen stage sits at the root's
			// origin. For example, stage 12 shifts the root to y = -9545.
			m_goStage.transform.localPosition = new Vector3(0, -m_lStagePos[i - 1], 0);
		}
		else if(i == 47)
		{
			name = string.Format("{0:D3}", i);
			m_goRes = Resources.Load("Prefab/Stage/Stage" + name) as GameObject;
			m_goInst = GameObject.Instantiate(m_goRes) as GameObject;
			m_goInst.transform.parent = m_tStageParent;
			m_goInst.transform.localPosition = new Vector3(0, m_lStagePos[i - 1], 0);
			m_goInst.name = i.ToString();
			m_lStage2.Add(m_goInst);
			
			name = string.Format("{0:D3}", i - 1);
			m_goRes = Resources.Load("Prefab/Stage/Stage" + name) as GameObject;
			m_goInst = GameObject.Instantiate(m_goRes) as GameObject;
			m_goInst.transform.parent = m_tStageParent;
			m_goInst.transform.localPosition = new Vector3(0, m_lStagePos[i - 2], 0);
			m_goInst.name = (i - 1).ToString();
			m_lStage2.Add(m_goInst);
			
			// Stage 47 has no stage above it, so the Top piece is loaded there instead.
			m_goRes = Resources.Load("Prefab/Stage/Stage_Top") as GameObject;
			m_goInst = GameObject.Instantiate(m_goRes) as GameObject;
			m_goInst.transform.parent = m_tStageParent;
			// Top sits one wide stage plus 148 above stage 47, at 53120 + 1245 + 148 = 54513, and
			// 10 units nearer in z.
			m_goInst.transform.localPosition = new Vector3(0, m_lStagePos[i - 1] + 1245 + 148, -10);
			m_goInst.name = "Top";
			m_lStage2.Add(m_goInst);
			
			m_goStage.transform.localPosition = new Vector3(0, -m_lStagePos[i - 1], 0);
		}
		else
		{
			// Stages 2 to 46 load the stage itself plus the one below and the one above.
			name = string.Format("{0:D3}", i);
			m_goRes = Resources.Load("Prefab/Stage/Stage" + name) as GameObject;
			m_goInst = GameObject.Instantiate(m_goRes) as GameObject;
			m_goInst.transform.parent = m_tStageParent;
			m_goInst.transform.localPosition = new Vector3(0, m_lStagePos[i - 1], 0);
			m_goInst.name = i.ToString();
			m_lStage2.Add(m_goInst);
			
			name = string.Format("{0:D3}", i - 1);
			m_goRes = Resources.Load("Prefab/Stage/Stage" + name) as GameObject;
			m_goInst = GameObject.Instantiate(m_goRes) as GameObject;
			m_goInst.transform.parent = m_tStageParent;
			m_goInst.transform.localPosition = new Vector3(0, m_lStagePos[i - 2], 0);
			m_goInst.name = (i - 1).ToString();
			m_lStage2.Add(m_goInst);
			
			name = string.Format("{0:D3}", i + 1);
			m_goRes = Resources.Load("Prefab/Stage/Stage" + name) as GameObject;
			m_goInst = GameObject.Instantiate(m_goRes) as GameObject;
			m_goInst.transform.parent = m_tStageParent;
			m_goInst.transform.localPosition = new Vector3(0, m_lStagePos[i], 0);
			m_goInst.name = (i + 1).ToString();
			m_lStage2.Add(m_goInst);
			
			m_goStage.transform.localPosition = new Vector3(0, -m_lStagePos[i - 1], 0);
		}
		LobbyDataUpdate();
	}
	
	
	/// <summary>
	/// Moves the centre stage by one when the current centre has scrolled far enough, loading a
	/// missing stage two steps ahead. It then shows only the new centre and its neighbours and
	/// repaints.
	/// </summary>
	public void UpdateStagePrefab()
	{
		int stgPreIdx = UIManager.PTR.m_iStgPreIdx;
		
		GameObject goT = null;
		bool b = true;
		bool top = true;
		string name;
		
		for(int i = 0; i < m_lStage2.Count; i++ )
		{
			// Only active objects count here, so the search finds the stage currently used as the
			// centre. The method expects that object to exist.
			if(m_lStage2[i].activeSelf && m_lStage2[i].name.Equals(stgPreIdx.ToString()))
			{
				goT = m_lStage2[i];
				break;
			}
		}
		// The centre has scrolled below world y -1000, so it advances by one. For example, centre
		// 5 loads Stage007 at 4980, becomes 6, and leaves 5, 6 and 7 active.
		if(goT.transform.position.y < -1000)
		{
			for(int i = 0; i < m_lStage2.Count; i++)
			{
				// Loaded stages stay in m_lStage2 when hidden. These flags skip reloading stage
				// idx+2 or a second Top.
				if(m_lStage2[i].transform.name.Equals((stgPreIdx + 2).ToString()))
				{
					b = false;
				}
				if(m_lStage2[i].transform.name.Equals("Top"))
				{
					top = false;
				}
			}
			if(stgPreIdx + 2 < 47 && b)
			{
				name = string.Format("{0:D3}", stgPreIdx + 2);
				m_goRes = Resources.Load("Prefab/Stage/Stage" + name) as GameObject;
				m_goInst = GameObject.Instantiate(m_goRes) as GameObject;
				m_goInst.transform.parent = m_tStageParent;
				m_goInst.name = (stgPreIdx + 2).ToString();
				m_goInst.transform.localPosition = new Vector3(0, m_lStagePos[stgPreIdx + 1], 0);
				m_lStage2.Add(m_goInst);
			}
			else if(stgPreIdx + 2 == 47 && b)
			{
				// Reaching stage 47 also adds the Top piece above it.
				name = string.Format("{0:D3}", stgPreIdx + 2);
				m_goRes = Resources.Load("Prefab/Stage/Stage" + name) as GameObject;
				m_goInst = GameObject.Instantiate(m_goRes) as GameObject;
				m_goInst.transform.parent = m_tStageParent;
				m_goInst.name = (stgPreIdx + 2).ToString();
				m_goInst.transform.localPosition = new Vector3(0, m_lStagePos[stgPreIdx + 1], 0);
				m_lStage2.Add(m_goInst);
				
				m_goRes = Resources.Load("Prefab/Stage/Stage_Top") as GameObject;
				m_goInst = GameObject.Instantiate(m_goRes) as GameObject;
				m_goInst.transform.parent = m_tStageParent;
				m_goInst.name = "Top";
				m_goInst.transform.localPosition = new Vector3(0, m_lStagePos[stgPreIdx + 1] + 1245 + 148, -10);
				m_lStage2.Add(m_goInst);
			}
			else if(stgPreIdx + 2 >= 47 && top)
			{
				// For a centre of 46 or more there is no stage idx+2 to load, so only Top is added
				// if it is missing.
				m_goRes = Resources.Load("Prefab/Stage/Stage_Top") as GameObject;
				m_goInst = GameObject.Instantiate(m_goRes) as GameObject;
				m_goInst.transform.parent = m_tStageParent;
				m_goInst.name = "Top";
				m_goInst.transform.localPosition = new Vector3(0, m_lStagePos[stgPreIdx] + 1245 + 148, -10);
				m_lStage2.Add(m_goInst);
			}
			
			// The index is capped at 47, the last stage.
			if(UIManager.PTR.m_iStgPreIdx < 47)
			{
				UIManager.PTR.m_iStgPreIdx += 1;
			}
			// All stages except Top are hidden, then only the new centre and its two neighbours
			// are shown. Hidden objects stay loaded for reuse.
			for(int i = 0; i < m_lStage2.Count; i++)
			{
				if(m_lStage2[i].name.Equals("Top"))
				{
					continue;
				}
				m_lStage2[i].SetActive(false);
			}
			for(int i = 0; i < m_lStage2.Count; i++)
			{
				if(m_lStage2[i].name.Equals((UIManager.PTR.m_iStgPreIdx).ToString()))
				{
					m_lStage2[i].SetActive(true);
				}
				if(m_lStage2[i].name.Equals((UIManager.PTR.m_iStgPreIdx - 1).ToString()))
				{
					m_lStage2[i].SetActive(true);
				}
				if(m_lStage2[i].name.Equals((UIManager.PTR.m_iStgPreIdx + 1).ToString()))
				{
					m_lStage2[i].SetActive(true);
				}
				// Past the last stage, Top is forced active as well.
				if(UIManager.PTR.m_iStgPreIdx+1 > 47)
				{
					
					for(int j = 0; j < m_lStage2.Count; j++)
					{
						if(m_lStage2[j].name.Contains("Top"))
						{
							m_lStage2[j].SetActive(true);
							break;
						}
					}
				}
			}
			LobbyDataUpdate();
		}
		// The centre has scrolled above world y 300, so it steps back by one and loads stage idx-2
		// if missing. For example, centre 8 loads Stage006 at m_lStagePos[5] = 4150 and becomes 7.
		if(goT.transform.position.y > 300)
		{
			for(int i = 0; i < m_lStage2.Count; i++)
			{
				if(m_lStage2[i].transform.name.Equals((stgPreIdx - 2).ToString()))
				{
					b = false;
				}
			}
			
			if(stgPreIdx - 2 > 0 && b)
			{
				name = string.Format("{0:D3}", stgPreIdx - 2);
				m_goRes = Resources.Load("Prefab/Stage/Stage" + name) as GameObject;
				m_goInst = GameObject.Instantiate(m_goRes) as GameObject;
				m_goInst.transform.parent = m_tStageParent;
				m_goInst.name = (stgPreIdx - 2).ToString();
				m_goInst.transform.localPosition = new Vector3(0, m_lStagePos[stgPreIdx - 3], 0);
				m_lStage2.Add(m_goInst);
			}
			if(UIManager.PTR.m_iStgPreIdx > 1)
			{
				UIManager.PTR.m_iStgPreIdx -= 1;
			}
			// Same visibility pass as above, for the new, lower centre.
			for(int i = 0; i < m_lStage2.Count; i++)
			{
				if(m_lStage2[i].name.Equals("Top"))
				{
					continue;
				}
				m_lStage2[i].SetActive(false);
			}
			for(int i = 0; i < m_lStage2.Count; i++)
			{
				if(m_lStage2[i].name.Equals((UIManager.PTR.m_iStgPreIdx).ToString()))
				{
					m_lStage2[i].SetActive(true);
				}
				if(m_lStage2[i].name.Equals((UIManager.PTR.m_iStgPreIdx - 1).ToString()))
				{
					m_lStage2[i].SetActive(true);
				}
				if(m_lStage2[i].name.Equals((UIManager.PTR.m_iStgPreIdx + 1).ToString()))
				{
					m_lStage2[i].SetActive(true);
				}
			}
			LobbyDataUpdate();
		}
	}
	
	
	/// <summary>
	/// Per-frame drag scroll of the Stage root along y, with inertia after release. It does nothing
	/// while m_bisStageMove is false.
	/// </summary>
	public void UpdateStagePrefabMove()
	{
		if(!m_bisStageMove)
		{
			return;
		}
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		// A hit on any collider not tagged StageMove blocks scrolling this frame. When the ray
		// hits nothing within 3000 units, scrolling still goes ahead.
		if (Physics.Raycast(ray, out hit, 3000))
		{
			if(hit.transform.tag != "StageMove")
			{
				return;
			}
		}
		
		if (Input.GetMouseButtonDown(0))
		{
			// A press records its height, so the first held frame moves by the pointer travel
			// since the press.
			m_fSrc = Input.mousePosition.y;
			m_fDes = Input.mousePosition.y;
		}
		else if (Input.GetMouseButton(0))
		{
			m_fDes = Input.mousePosition.y;
			// The step is the pointer's vertical travel since the last frame, and the root moves
			// by it one to one.
			m_fCalc = m_fDes - m_fSrc;
			// The root may not go above 0 (stage 1 at the origin) or below -(53120 + 450) =
			// -53570, the last stage offset plus a 450 margin. Hitting either bound also zeroes
			// the step, so no inertia carries on.
			if(m_goStage.transform.localPosition.y + m_fCalc > 0)
			{
				m_fCalc = 0;
				m_goStage.transform.localPosition = Vector3.zero;
			}
			else if(m_goStage.transform.localPosition.y + m_fCalc <= -m_lStagePos[m_lStagePos.Count - 1] - 450)
			{
				m_fCalc = 0;
				m_goStage.transform.localPosition = new Vector3(0, -m_lStagePos[m_lStagePos.Count - 1] - 450, 0);
			}
			else
			{
				m_goStage.transform.localPosition += new Vector3(0, m_fCalc, 0);
			}
			m_fSrc = m_fDes;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			// Release keeps the last frame's step in m_fCalc as the starting speed for the inertia
			// below.
			m_fSrc = Input.mousePosition.y;
			m_fDes = Input.mousePosition.y;
			m_bisEndMove = true;
		}
		
		// The inertia step shrinks toward zero by m_fDec * deltaTime each frame and is applied
		// until the next cut would cross zero. For example, at 50 fps a step of 30 loses 4 per
		// frame, giving 26, 22 and so on down to 2, then stops.
		if(m_bisEndMove)
		{
			if(m_fCalc > 0)
			{
				if(m_fCalc - Time.deltaTime * m_fDec > 0)
				{
					m_fCalc -= Time.deltaTime * m_fDec;
					if(m_goStage.transform.localPosition.y + m_fCalc > 0)
					{
						m_fCalc = 0;
						m_goStage.transform.localPosition = Vector3.zero;
					}
					else if(m_goStage.transform.localPosition.y + m_fCalc <= -m_lStagePos[m_lStagePos.Count - 1] - 450)
					{
						m_fCalc = 0;
						m_goStage.transform.localPosition = new Vector3(0, -m_lStagePos[m_lStagePos.Count - 1] - 450, 0);
					}
					else
					{
						m_goStage.transform.localPosition += new Vector3(0, m_fCalc, 0);
					}
				}
				else
				{
					m_bisEndMove = false;
				}
			}
			else if(m_fCalc + Time.deltaTime * m_fDec < 0)
			{
				// Mirror of the positive case for an upward fling, with the same clamps.
				m_fCalc += Time.deltaTime * m_fDec;
				if(m_goStage.transform.localPosition.y + m_fCalc > 0)
				{
					m_fCalc = 0;
					m_goStage.transform.localPosition = Vector3.zero;
				}
				else if(m_goStage.transform.localPosition.y + m_fCalc <= -m_lStagePos[m_lStagePos.Count - 1] - 450)
				{
					m_fCalc = 0;
					m_goStage.transform.localPosition = new Vector3(0, -m_lStagePos[m_lStagePos.Count - 1] - 450, 0);
				}
				else
				{
					m_goStage.transform.localPosition += new Vector3(0, m_fCalc, 0);
				}
			}
			else
			{
				m_bisEndMove = false;
			}
		}
	}

	
	/// <summary>
	/// Destroys every loaded stage, Top included, and empties the list.
	/// </summary>
	public void DeleteStagePrefab()
	{
		for(int i = 0; i < m_lStage2.Count; i++)
		{
			GameObject.Destroy(m_lStage2[i]);
		}
		m_lStage2.Clear();
	}
	
	/// <summary>
	/// Repaints everything that depends on the active stages. SetStageDummyPic must stay before
	/// SetStageKeyBoxData, which indexes the KeyBoxImg it builds. Friend faces are drawn only when
	/// logged in.
	/// </summary>
	public void LobbyDataUpdate()
	{
		SetStageData();
		SetStageCloud();
		SetLevelArrow();
		if(NetworkManager.m_bisLogin)
		{
			ShowStageFriend();
		}
		SetStageLandMark();
		SetStageDummyPic();
		SetStageKeyBoxData();
	}

	
	/// <summary>
	/// For each active stage, colours every level ball by star type and star count, and sets the
	/// clicks of the balls and of the stage's key box.
	/// </summary>
	private void SetStageData()
	{
		int n = 0;
		int idx = 0;
		int level = 0;
		int star = 0;
		
		string type = string.Empty;
		
		string starSprite = string.Empty;

		GameObject[] goArrStars = new GameObject[3];
		tk2dSprite ItemStarSprite = null;
		tk2dSprite[] spriteStar = new tk2dSprite[3];
		
		GameObject keyBox;
		tk2dUIItem ui;
		tk2dUIItem KeyBoxUI;
		
		for(int i = 0; i < m_lStage2.Count; i++)
		{
			if(m_lStage2[i] != null && !m_lStage2[i].name.Contains("Top") && m_lStage2[i].activeSelf)
			{
				//Setdata Level
				idx = Convert.ToInt32(m_lStage2[i].name);
				
				// Stages 1–10 hold 10 levels each (1–100). From stage 11 onward each stage holds
				// 15 levels, starting at 101.
				if(idx <= 10)
				{
					n = 10;
				}
				else
				{
					n = 15;
				}
				
				level = 0;
				// Stage 11 takes the else branch: (11 - 1) * 10 + 1 = 101. Stage 12 gives 100 + (2
				// - 1) * 15 + 1 = 116, so stage 12 covers levels 116–130.
				if(idx - 11 > 0)
				{
					level += 100;
					idx -= 10;
					level += (idx - 1) * 15 + 1;
				}
				else
				{
					level = (idx - 1) * 10 + 1;
				}
				
				// idx was changed above, so it is read again from the name for the key box lookup.
				idx = Convert.ToInt32(m_lStage2[i].name);
				for(int j = 0; j < n; j++)
				{
					string name = "Level";
					// GameObject.Find searches the whole scene for an active object named
					// Level<n>.
					GameObject go = GameObject.Find(name + (level + j).ToString());
					ItemStarSprite = go.GetComponent<tk2dSprite>();
					
					type = GameDataManager.PTR.GetGameStarType(level + j);
					
					
					// When logged in, stars come from the ranking data keyed by level. The local
					// save is indexed from zero, hence level - 1.
					if(NetworkManager.m_bisLogin)
					{
						star = GameDataManager.PTR.GetGameRankPlayerStarPoint(level + j);
					}
					else
					{
						star = LocalDataManager.PTR.Data.GetStarPoint(level + j - 1);
					}
					
					
					// The player's current level always shows its type colour, while any other
					// level with 0 stars shows the disabled ball. A type code outside 0101–0106
					// leaves the sprite unchanged.
					if(PlayerManager.PTR.m_iLevel == level + j)
					{
						switch(type)
						{
						case "0101":
							ItemStarSprite.SetSprite("bg_levelball_red");
							break;
						case "0102":
							ItemStarSprite.SetSprite("bg_levelball_blue");
							break;
						case "0103":
							ItemStarSprite.SetSprite("bg_levelball_yellow");
							break;
						case "0104":
							ItemStarSprite.SetSprite("bg_levelball_green");
							break;
						case "0105":
							ItemStarSprite.SetSprite("bg_levelball_purple");
							break;
						case "0106":
							ItemStarSprite.SetSprite("bg_levelball_orange");
							break;
						}
					}
					else
					{
						if(star == 0)
						{
							ItemStarSprite.SetSprite("bg_levelball_disable");
						}
						else
						{
							switch(type)
							{
							case "0101":
								ItemStarSprite.SetSprite("bg_levelball_red");
								break;
							case "0102":
								ItemStarSprite.SetSprite("bg_levelball_blue");
								break;
							case "0103":
								ItemStarSprite.SetSprite("bg_levelball_yellow");
								break;
							case "0104":
								ItemStarSprite.SetSprite("bg_levelball_green");
								break;
							case "0105":
								ItemStarSprite.SetSprite("bg_levelball_purple");
								break;
							case "0106":
								ItemStarSprite.SetSprite("bg_levelball_orange");
								break;
							}
						}
					}
					
					// Each ball has three star groups, Level_Star1 to Level_Star3. Every sprite in
					// all three is recoloured, and each group is expected to have no more than
					// three children, the length of spriteStar.
					for(int k = 0; k < 3; k++)
					{
						goArrStars[k] = go.transform.FindChild("Level_Star" + (k + 1)).gameObject;
					}
					switch(type)
					{
					case "0101":
						starSprite = "icon_star_red";
						break;
					case "0102":
						starSprite = "icon_star_blue";
						break;
					case "0103":
						starSprite = "icon_star_yellow";
						break;
					case "0104":
						starSprite = "icon_star_green";
						break;
					case "0105":
						starSprite = "icon_star_purple";
						break;
					case "0106":
						starSprite = "icon_star_orange";
						break;
					}
					
					for(int k = 0; k < 3; k++)
					{
						for(int l = 0; l < goArrStars[k].transform.childCount; l++)
						{
							spriteStar[l] = goArrStars[k].transform.GetChild(l).GetComponent<tk2dSprite>();
							spriteStar[l].SetSprite(starSprite);
						}
					}

					// Only the group matching the star count stays active. Any count outside 1–3,
					// including 0, hides all three.
					switch(star)
					{
					case 1:
						goArrStars[0].SetActive(true);
						goArrStars[1].SetActive(false);
						goArrStars[2].SetActive(false);
						break;
					case 2:
						goArrStars[0].SetActive(false);
						goArrStars[1].SetActive(true);
						goArrStars[2].SetActive(false);
						break;
					case 3:
						goArrStars[0].SetActive(false);
						goArrStars[1].SetActive(false);
						goArrStars[2].SetActive(true);
						break;
					default:
						goArrStars[0].SetActive(false);
						goArrStars[1].SetActive(false);
						goArrStars[2].SetActive(false);
						break;
					}
					
					// The ball's tk2dUIItem is set to call SelectLevel on the object named
					// UIManager, with the level number as its int value.
					ui = go.GetComponent<tk2dUIItem>();
					ui.m_bisValue = true;
					ui.m_sTargetName = "UIManager";
					ui.m_sMethodName = "SelectLevel";
					ui.VT = ValueType.INT;
					ui.m_iValue = level + j;
					
				}
				// The stage's key box, KB_S<stage>, is wired the same way to ShowKeyBoxPopup, with
				// the stage number as its value.
				keyBox = GameObject.Find("KB_S" + idx);
				KeyBoxUI = keyBox.GetComponent<tk2dUIItem>();
				KeyBoxUI.m_bisValue = true;
				KeyBoxUI.m_sTargetName = "PopupManager";
				KeyBoxUI.m_sMethodName = "ShowKeyBoxPopup";
				KeyBoxUI.VT = ValueType.INT;
				KeyBoxUI.m_iValue = idx;
			}
		}
	}
	
	
	/// <summary>
	/// Hides the Cloud_&lt;n&gt; child of every active stage up to the player's current stage.
	/// Clouds of later stages are left as they are, and nothing here turns a cloud back on.
	/// </summary>
	private void SetStageCloud()
	{
		string name = string.Empty;
		GameObject goCloud;

		
		for(int i = 0; i < m_lStage2.Count; i++)
		{
			if(m_lStage2[i] != null && !m_lStage2[i].name.Contains("Top") && m_lStage2[i].activeSelf)
			{
				name = m_lStage2[i].name;
				goCloud = m_lStage2[i].transform.FindChild("Cloud_"+ name).gameObject;

				if(PlayerManager.PTR.m_iCurrStage >= Convert.ToInt32(name))
				{
					goCloud.SetActive(false);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Places one marker on the player's current level, but only when the current stage is among
	/// the active stages. The previous marker and any Lobby_Arrow effect are removed first.
	/// </summary>
	private void SetLevelArrow()
	{
		int n = 0;
		int lastLv = 0;
		int level = 0;
		
		if(m_goStageFace != null)
		{
			GameObject.Destroy(m_goStageFace);
			m_goStageFace = null;
		}
		
		if(EffectManager.PTR.EffectExist("Lobby_Arrow"))
		{
			EffectManager.PTR.DeleteSMEffByName("Lobby_Arrow");
		}

		for(int i = 0; i < m_lStage2.Count; i++)
		{
			if(m_lStage2[i] == null || m_lStage2[i].name.Contains("Top") || !m_lStage2[i].activeSelf)
			{
				continue;
			}

			if(Convert.ToInt32(m_lStage2[i].name) == PlayerManager.PTR.m_iCurrStage)
			{
				// n is the last level number of the current stage (stage 3 gives 30, stage 12
				// gives 130). lastLv and level are the positions of m_iCurrLevel and m_iLevel
				// within their stage.
				if(PlayerManager.PTR.m_iCurrStage < 11)
				{
					n = PlayerManager.PTR.m_iCurrStage * 10;
					lastLv = PlayerManager.PTR.m_iCurrLevel % 10;
					level = PlayerManager.PTR.m_iLevel % 10;
				}
				else
				{
					n = 100 + (PlayerManager.PTR.m_iCurrStage - 10) * 15;
					lastLv = PlayerManager.PTR.m_iCurrLevel - 100;
					lastLv %= 15;
					
					level = PlayerManager.PTR.m_iLevel - 100;
					level %= 15;
				}
				
				Transform tr;
				// If m_iCurrLevel is the stage's last level with a position that is a multiple of
				// 10, and m_iLevel's position ends in 1, the marker goes on the key box
				// KBS<stage>_C. For example, stage 3 with m_iCurrLevel 30 and m_iLevel 31 gives n
				// = 30, lastLv = 0 and level = 1.
				if(n == PlayerManager.PTR.m_iCurrLevel && lastLv % 10 == 0 && level % 10 == 1)
				{
					tr = GameObject.Find("KBS" + PlayerManager.PTR.m_iCurrStage + "_C").transform;
				}
				else
				{
					tr = GameObject.Find("Level" + PlayerManager.PTR.m_iCurrLevel).transform;
				}

				// When logged in, a player face is instantiated once and textured with the
				// player's picture, 70 units above the target. Offline, the Lobby_Arrow effect is
				// placed 80 units above it.
				if(NetworkManager.m_bisLogin)
				{
					if(null == m_goStageFace)
					{
						m_goStageFace = GameObject.Instantiate(m_goResPlayerFace) as GameObject;
						m_goStageFace.transform.parent = tr.transform;
					}
					else
					{
						m_goStageFace.transform.parent = tr;
					}
					
					GameDataManager.PTR.CreateFriendImg2(GameDataManager.PTR.GetPlayerImgSrc(), m_goStageFace);
					m_goStageFace.transform.localPosition = new Vector3 (0, 70, -20);
				}
				else
				{
					EffectManager.PTR.CreateEffect("Lobby_Arrow", Vector3.zero, Vector3.zero, string.Empty);
					m_goStageFace = EffectManager.PTR.GetEffectGameObject("Lobby_Arrow");
					m_goStageFace.transform.parent = tr;
					m_goStageFace.transform.localPosition = new Vector3 (0, 80, -20);
				}
			}
		}
	}

	
	/// <summary>
	/// Puts up to three friend faces on each level of the active stages, based on each friend's
	/// game level. The player's own entry in the friend list is skipped.
	/// </summary>
	private void ShowStageFriend()
	{
		int n = 0;
		int minLv = 0;
		int maxLv = 0;
		
		Transform tr;
		int lv = 0;
		string imgSrc = string.Empty;
		int cnt = 0;
		
		bool makeMan = false;
		Vector3 pv = Vector3.zero;
		
		// Faces from the previous call go back to the pool first, so repeated refreshes don't
		// stack faces.
		for(int i = 0; i < m_lStageFace.Count; i++)
		{
			if(m_lStageFace[i] != null)
			{
				Lobby_Face.DeSpawn(m_lStageFace[i]);
			}
		}
		m_lStageFace.Clear();
		
		for(int i = 0; i < m_lStage2.Count; i++)
		{
			if(m_lStage2[i] == null || m_lStage2[i].name.Contains("Top") || !m_lStage2[i].activeSelf)
			{
				continue;
			}
			
			n = Convert.ToInt32(m_lStage2[i].name);
			
			// Level range of stage n, matching SetStageData: stage 4 covers 31–40, stage 11 covers
			// 101–115 and stage 12 covers 116–130.
			if(n < 11)
			{
				minLv = (n - 1) * 10 + 1;
				maxLv = n * 10;
			}
			else
			{
				minLv = 100 + (n - 11) * 15 + 1;
				maxLv = 100 + (n - 10) * 15;
			}
			
			for(int j = 0; j < GameDataManager.PTR.GetFriendCount(); j++)
			{
				if(GameDataManager.PTR.GetFriendUID(j).Equals(GameDataManager.PTR.GetPlayerUID()))
				{
					continue;
				}
				
				if(minLv <= GameDataManager.PTR.GetFriendGameLevel(j) && GameDataManager.PTR.GetFriendGameLevel(j) <= maxLv)
				{
					lv = GameDataManager.PTR.GetFriendGameLevel(j);
					imgSrc = GameDataManager.PTR.GetFriendImgSrc(j);
				
					// The per-level count caps faces at three, so later friends on a full level
					// are skipped.
					if(m_dStgFrilv.ContainsKey(lv))
					{
						cnt = m_dStgFrilv[lv];
						if(cnt < 3)
						{
							m_dStgFrilv[lv] = cnt + 1;
							makeMan = true;
						}
						else
						{
							makeMan = false;
						}
					}
					else
					{
						m_dStgFrilv.Add(lv, 1);
						makeMan = true;
					}
					
					if(makeMan)
					{
						tr = GameObject.Find("Level" + lv).transform;
						// Faces come from the "Lobby_Face" pool under the level ball. They are
						// returned to the pool at the start of the next refresh.
						m_goFace = Lobby_Face.Spawn(tr);
						m_lStageFace.Add(m_goFace);
						// Each extra face on the same level sits 5 further right, 5 lower and 2
						// further back, so the pictures fan out.
						switch(m_dStgFrilv[lv])
						{
						case 1:
							pv = new Vector3(0, -58, -15);
							break;
						case 2:
							pv = new Vector3(5, -63, -13);
							break;
						case 3:
							pv = new Vector3(10, -68, -11);
							break;
						case 4:
							pv = new Vector3(15, -73, -9);
							break;
							
						}
						m_goFace.transform.localPosition = pv;
						
						GameDataManager.PTR.CreateFriendImg2(imgSrc, m_goFace);
						makeMan = false;
					}
				}
			}
			// Counts are cleared after each stage. Stages cover different levels, so no count
			// carries between them.
			m_dStgFrilv.Clear();
		}
	}
	
	/// <summary>
	/// Shows the landmark animation of the player's current stage when that stage is active, after
	/// deleting the previous landmark effect.
	/// </summary>
	private void SetStageLandMark()
	{
		int n = 0;
		int lastLv = 0;
		int level = 0;
		int cnt = 0;
		
		bool fxB = false;
		
		Vector3 pv = Vector3.zero;
		
		GameObject go;
		
		string name;
		
		bool init = false;

		if(EffectManager.PTR.EffectExist(LandMark_Name))
		{
			EffectManager.PTR.DeleteSMEffByName(LandMark_Name);
		}
		
		for(int i = 0; i < m_lStage2.Count; i++)
		{
			if(m_lStage2[i] == null || m_lStage2[i].name.Contains("Top") || !m_lStage2[i].activeSelf)
			{
				continue;
			}
			
			if(PlayerManager.PTR.m_iCurrStage == Convert.ToInt32(m_lStage2[i].name))
			{
				init = true;
				if(PlayerManager.PTR.m_iCurrStage < 11)
				{
					n = PlayerManager.PTR.m_iCurrStage * 10;
					lastLv = PlayerManager.PTR.m_iCurrLevel % 10;
					level = PlayerManager.PTR.m_iLevel % 10;
				}
				else
				{
					n = 100 + (PlayerManager.PTR.m_iCurrStage - 10) * 15;
					lastLv = PlayerManager.PTR.m_iCurrLevel - 100;
					lastLv %= 15;
					
					level = PlayerManager.PTR.m_iLevel - 100;
					level %= 15;
				}
				
				// Same test as in SetLevelArrow: when it holds, the "_after" clip plays, otherwise
				// "_before".
				if(n == PlayerManager.PTR.m_iCurrLevel && lastLv % 10 == 0 && level % 10 == 1)
				{
					fxB = false;
				}
				else
				{
					fxB = true;
				}
				
				// Stages above 30 reuse landmarks 11–30 in a cycle of 20, using cnt = (stage - 30)
				// % 20 + 10, with 10 mapped to 30. For example, 31 gives 11, 40 gives 20, 47 gives
				// 27 and 50 gives 30.
				cnt = PlayerManager.PTR.m_iCurrStage;
				
				if(cnt > 30)
				{
					cnt = (cnt - 30) % 20 + 10;
					if(cnt == 10)
					{
						cnt += 20;
					}
				}
				
				name = "im_stg" + cnt;

				// Hand-set position of each landmark inside its stage prefab.
				switch(cnt)
				{
				case 1:
					pv = new Vector3(-10, 512, -10);
					break;
				case 2:
					pv = new Vector3(-53, 530, -10);
					break;
				case 3:
					pv = new Vector3(38, 540, -10);
					break;
				case 4:
					pv = new Vector3(-22, 565, -10);
					break;
				case 5:
					pv = new Vector3(24, 567, -10);
					break;
				case 6:
					pv = new Vector3(-49, 540, -10);
					break;
				case 7:
					pv = new Vector3(-100, 506, -10);
					break;
				case 8:
					pv = new Vector3(77, 500, -10);
					break;
				case 9:
					pv = new Vector3(147, 553, -10);
					break;
				case 10:
					pv = new Vector3(-9, 514, -10);
					break;
				case 11:
					pv = new Vector3(32, 850, -10);
					break;
				case 12:
					pv = new Vector3(-109, 850, -10);
					break;
				case 13:
					pv = new Vector3(9, 778, -10);
					break;
				case 14:
					pv = new Vector3(10, 646, -10);
					break;
				case 15:
					pv = new Vector3(-66, 730, -10);
					break;
				case 16:
					pv = new Vector3(40, 600, -10);
					break;
				case 17:
					pv = new Vector3(-64, 420, -10);
					break;
				case 18:
					pv = new Vector3(74, 700, -10);
					break;
				case 19:
					pv = new Vector3(66, 606, -10);
					break;
				case 20:
					pv = new Vector3(86, 820, -10);
					break;
				case 21:
					pv = new Vector3(-10, 866, -10);
					break;
				case 22:
					pv = new Vector3(-10, 264, -10);
					break;
				case 23:
					pv = new Vector3(-75, 600, -10);
					break;
				case 24:
					pv = new Vector3(64, 405, -10);
					break;
				case 25:
					pv = new Vector3(-60, 456, -10);
					break;
				case 26:
					pv = new Vector3(37, 306, -10);
					break;
				case 27:
					pv = new Vector3(-56, 728, -10);
					break;
				case 28:
					pv = new Vector3(-94, 948, -10);
					break;
				case 29:
					pv = new Vector3(-120, 900, -10);
					break;
				case 30:
					pv = new Vector3(85, 230, -10);
					break;
				}
				
				LandMark_Name = name;
				
				if(fxB)
				{
					EffectManager.PTR.CreateEffect(name, pv, Vector3.zero, "stg_" + cnt + "_before");
				}
				else
				{
					EffectManager.PTR.CreateEffect(name, pv, Vector3.zero, "stg_" + cnt + "_after");
				}
				 
				// The effect is re-parented under the stage object so it scrolls with the map.
				// localPosition is set again after the parent change.
				go = EffectManager.PTR.GetEffectGameObject(name + "");
				go.transform.parent = m_lStage2[i].transform;
				go.transform.localPosition = pv;
			}
		}
		
		// If the current stage is not active, no landmark stays on screen.
		if(!init)
		{
			if(EffectManager.PTR.EffectExist(LandMark_Name))
			{
				EffectManager.PTR.DeleteSMEffByName(LandMark_Name);
			}
		}
	}
	
	/// <summary>
	/// Collects, for each entry of m_lStage2, the three key-slot placeholders
	/// KBS&lt;stage&gt;_IMG_L, _C and _R. Top, inactive and null entries still get an array of
	/// nulls, so KeyBoxImg[i] always matches m_lStage2[i].
	/// </summary>
	private void SetStageDummyPic()
	{
		int idx = 0;
		GameObject[] goArr = null;

		KeyBoxImg.Clear();
		
		for(int i = 0; i < m_lStage2.Count; i++)
		{
			goArr = new GameObject[3];
			
			for(int j = 0; j < 3; j++)
			{
				if(m_lStage2[i] == null || m_lStage2[i].name.Contains("Top") || !m_lStage2[i].activeSelf)
				{
					continue;
				}
				idx = Convert.ToInt32(m_lStage2[i].name);
				
				switch(j)
				{
				case 0: 
					goArr[0] = GameObject.Find("KBS" + idx + "_IMG_L");
					break;
				case 1:
					goArr[1] = GameObject.Find("KBS" + idx + "_IMG_C");
					break;
				case 2:
					goArr[2] = GameObject.Find("KBS" + idx + "_IMG_R");
					break;
				}
			}
			KeyBoxImg.Add(goArr);
			goArr = null;
		}
	}

	/// <summary>
	/// Shows or hides each of the three key slots of every active stage by scaling its placeholder
	/// to one or zero. A friend who sent a key gets their picture under KBS&lt;stage&gt;_L, _C or
	/// _R instead.
	/// </summary>
	public void SetStageKeyBoxData()
	{
		int idx = 0;
		string imgSrc = string.Empty;
		GameObject goTrans = null;

		for( int i = 0; i < m_lStage2.Count; i++)
		{
			if(m_lStage2[i] == null || m_lStage2[i].name.Contains("Top") || !m_lStage2[i].activeSelf)
			{
				continue;
			}
			idx = Convert.ToInt32(m_lStage2[i].name);
			
			for(int j = 0; j < 3; j++)
			{
				if(NetworkManager.m_bisLogin)
				{
					// When logged in, stages 1 and 2 show all three placeholders only once their
					// box is opened.
					if(idx == 1 || idx == 2)
					{
						if(GameDataManager.PTR.GetTBoxKeyOpened(idx - 1))
						{
							KeyBoxImg[i][j].transform.localScale = Vector3.one;
						}
						else
						{
							KeyBoxImg[i][j].transform.localScale = Vector3.zero;
						}
					}
					else if(GameDataManager.PTR.GetTBoxLevelRequire(idx - 1) > PlayerManager.PTR.m_iLevel)
					{
						// A box whose level requirement is above the player's level shows no
						// slots, and neither does the box of the current stage.
						KeyBoxImg[i][j].transform.localScale = Vector3.zero;
					}
					else if(PlayerManager.PTR.m_iCurrStage == idx)
					{
						KeyBoxImg[i][j].transform.localScale = Vector3.zero;
					}
					else if(GameDataManager.PTR.GetTBoxKeyOpened(idx - 1))
					{
						// For an opened box, a sender id of "-1" keeps the placeholder. Any other
						// id hides it and loads that sender's picture into the matching slot.
						if(GameDataManager.PTR.GetTBoxSendUID(idx - 1, j).Equals(("-1")))
						{
							KeyBoxImg[i][j].transform.localScale = Vector3.one;
						}
						else
						{
							KeyBoxImg[i][j].transform.localScale = Vector3.zero;
							imgSrc = GameDataManager.PTR.GetTBoxSendImgSrc(idx - 1 , j);
							switch(j)
							{
							case 0:
								goTrans = GameObject.Find("KBS" + idx + "_L");
								GameDataManager.PTR.CreateFriendImg(imgSrc, goTrans, new Vector3(0, -3 ,-5), new Vector3(45, 45, 0));
								break;
							case 1:
								goTrans = GameObject.Find("KBS" + idx + "_C");
								GameDataManager.PTR.CreateFriendImg(imgSrc, goTrans, new Vector3(0, -3, -5), new Vector3(45, 45, 0));
								break;
							case 2:
								goTrans = GameObject.Find("KBS" + idx + "_R");
								GameDataManager.PTR.CreateFriendImg(imgSrc, goTrans, new Vector3(0, -3, -5), new Vector3(45, 45, 0));
								break;
							}
						}
					}
					else
					{
						// For an unopened box, only slots below the sender count are considered,
						// and slot j with j at or above the count is hidden. For example, two
						// senders show slots 0 and 1 and hide slot 2.
						if(GameDataManager.PTR.GetKeySenderInfo(idx - 1))
						{
							if((GameDataManager.PTR.GetKeySenderCount(idx - 1) - 1) >= j)
							{
								if(GameDataManager.PTR.GetKeySenderUID(idx - 1, j).Equals(("-1")))
								{
									KeyBoxImg[i][j].transform.localScale = Vector3.one;
								}
								else
								{
									KeyBoxImg[i][j].transform.localScale = Vector3.zero;
									imgSrc = GameDataManager.PTR.GetKeySenderImgSrc(idx - 1 , j);
									switch(j)
									{
									case 0:
										goTrans = GameObject.Find("KBS" + idx + "_L");
										GameDataManager.PTR.CreateFriendImg(imgSrc, goTrans, new Vector3(0, -3 ,-5), new Vector3(45, 45, 0));
										break;
									case 1:
										goTrans = GameObject.Find("KBS" + idx + "_C");
										GameDataManager.PTR.CreateFriendImg(imgSrc, goTrans, new Vector3(0, -3, -5), new Vector3(45, 45, 0));
										break;
									case 2:
										goTrans = GameObject.Find("KBS" + idx + "_R");
										GameDataManager.PTR.CreateFriendImg(imgSrc, goTrans, new Vector3(0, -3, -5), new Vector3(45, 45, 0));
										break;
									}
								}
							}
							else
							{
								KeyBoxImg[i][j].transform.localScale = Vector3.zero;
							}
						}
						else
						{
							KeyBoxImg[i][j].transform.localScale = Vector3.zero;
						}
					}
				}
				else
				{
					// Offline, stage 1 shows all slots only when opened. Later stages show all
					// slots when opened; otherwise they show as many slots from the left as keys
					// held: one key shows slot 0, two keys show slots 0 and 1, three show all.
					if(idx < 2)
					{
						if(LocalDataManager.PTR.Data.isKeyBoxOpen(idx - 1))
						{
							KeyBoxImg[i][j].transform.localScale = Vector3.one;
						}
						else
						{
							KeyBoxImg[i][j].transform.localScale = Vector3.zero;
						}
					}
					else
					{
						if(LocalDataManager.PTR.Data.isKeyBoxOpen(idx - 1))
						{
							KeyBoxImg[i][j].transform.localScale = Vector3.one;
						}
						else
						{
							if(LocalDataManager.PTR.Data.GetKeyCount(idx - 1) == 0)
							{
								KeyBoxImg[i][j].transform.localScale = Vector3.zero;
							}
							else if(LocalDataManager.PTR.Data.GetKeyCount(idx - 1) == 1)
							{
								if(j == 0)
								{
									KeyBoxImg[i][j].transform.localScale = Vector3.one;
								}
								else
								{
									KeyBoxImg[i][j].transform.localScale = Vector3.zero;
								}
							}
							else if(LocalDataManager.PTR.Data.GetKeyCount(idx - 1) == 2)
							{
								if(j == 2)
								{
									KeyBoxImg[i][j].transform.localScale = Vector3.zero;
								}
								else
								{
									KeyBoxImg[i][j].transform.localScale = Vector3.one;
								}
							}
							else if(LocalDataManager.PTR.Data.GetKeyCount(idx - 1) == 3)
							{
								KeyBoxImg[i][j].transform.localScale = Vector3.one;
							}
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Starts the post-clear scroll: it locks dragging, hides the current stage's cloud and
	/// computes in m_fMoveDist how far the root must move to centre that stage. A distance is set
	/// only if the current stage is active; StageClearMove then performs the scroll.
	/// </summary>
	public void SetStageClear()
	{
		string name;
		GameObject goC = null;
		
		m_bisStageMove = false;
		
		for(int i = 0; i < m_lStage2.Count; i++)
		{
			if(m_lStage2[i] == null || m_lStage2[i].name.Contains("Top") || !m_lStage2[i].activeSelf)
			{
				continue;
			}
			
			if(PlayerManager.PTR.m_iCurrStage == Convert.ToInt32(m_lStage2[i].name))
			{
				// The target root y is the negative offset of the current stage. For example, with
				// the root at -3320 (stage 5 centred) and current stage 6 at 4150, the distance is
				// -4150 - (-3320) = -830.
				m_fMoveDist = -m_lStagePos[PlayerManager.PTR.m_iCurrStage - 1] - m_goStage.transform.localPosition.y;
				name = PlayerManager.PTR.m_iCurrStage.ToString();
				
				goC = m_lStage2[i].transform.FindChild("Cloud_" + name).gameObject;
				goC.SetActive(false);
			}
		}
	}
	
	
	/// <summary>
	/// Advances the scroll started by SetStageClear. It returns false while moving and true once
	/// done, which also unlocks dragging, so it has to be called every frame until it returns true.
	/// </summary>
	public bool StageClearMove()
	{
		bool b = false;
		// Only a negative distance moves anything: m_fCurrMoveDist grows more negative until it
		// reaches m_fMoveDist. A zero or positive distance finishes at once.
		if(m_fMoveDist < m_fCurrMoveDist)
		{
			// Each frame moves by half the total times deltaTime, so the scroll lasts about two
			// seconds whatever its length and may pass the target by one frame's step. For
			// example, a distance of -830 moves -415 per second.
			m_fCurrMoveDist += Time.deltaTime * m_fMoveDist * 0.5f;
			m_goStage.transform.localPosition = new Vector3(m_goStage.transform.localPosition.x, m_goStage.transform.localPosition.y + Time.deltaTime * m_fMoveDist * 0.5f, m_goStage.transform.localPosition.z);
		}
		else
		{
			b = true;
			m_fMoveDist = 0;
			m_fCurrMoveDist = 0;
		}
		
		if(!b)
		{
			return false;
		}
		
		m_bisStageMove = true;
		return true;
	}
	
	
	public void ShowPlayerCoinUI()
	{
		if(NetworkManager.m_bisLogin)
		{
			m_iCoin = GameDataManager.PTR.GetPlayerCoin();
		}
		else
		{
			m_iCoin = LocalDataManager.PTR.Data.GetCoin();
		}

		// {0:#,0} groups thousands and prints 0 for zero. For example, 12345 becomes "12,345"
		// under a culture that uses commas.
		m_CoinText.text = string.Format("{0:#,0}", m_iCoin);
	}
	
	
	public void ShowPlayerJewelUI()
	{
		if(NetworkManager.m_bisLogin)
		{
			m_iJewel = GameDataManager.PTR.GetPlayerCredit();
		}
		else
		{
			m_iJewel = LocalDataManager.PTR.Data.GetCredit();
		}
		
		m_JewelText.text = string.Format("{0:#,0}", m_iJewel);
	}
	
	
	/// <summary>
	/// Fills the life display. m_iPLUType 0 shows "Unlimited", 1 shows an hh:mm:ss countdown, and
	/// any other value shows the life count with a refill countdown or "Full Life".
	/// </summary>
	public void ShowPlayerHeartUI()
	{
		if(NetworkManager.m_bisLogin)
		{
			if(PlayerManager.PTR.m_iPLUType == 0)
			{
				m_LifeText.text = "Unlimited";
				m_UnlimitImg.SetActive(true);
				m_goLifeCntText.SetActive(false);
				m_goBuy_Life.SetActive(false);
				m_LifeCntText.text = string.Empty;
			}
			else if(PlayerManager.PTR.m_iPLUType == 1)
			{
				int iTime = PlayerManager.PTR.m_iRemain_Time;
				// For example, 3725 seconds gives 1 h, (3725 % 3600) / 60 = 2 min and 5 s, shown
				// as "01:02:05".
				int iTime_Hour = iTime / 3600;
				int iTime_Min = (iTime % 3600) / 60;
				int iTime_Sec = (iTime%3600) % 60;
				
				m_LifeText.text = iTime_Hour.ToString("00") + ":" + iTime_Min.ToString("00") + ":" + iTime_Sec.ToString("00");
				m_UnlimitImg.SetActive(true);
				m_goLifeCntText.SetActive(false);
				m_goBuy_Life.SetActive(true);
				m_LifeCntText.text = string.Empty;
			}
			else
			{
				m_UnlimitImg.SetActive(false);
				m_goLifeCntText.SetActive(true);
				m_goBuy_Life.SetActive(true);
				// Below the maximum, the label shows the refill time from "RemainTime" as mm:ss
				// with the hours dropped, so 3725 shows "02:05".
				if(AESPlayerPrefs.GetInt("Player_Life") < GameDataManager.PTR.GetPlayerMaxLife())
				{
					int iTime = AESPlayerPrefs.GetInt("RemainTime");
					int iTime_Min = (iTime % 3600) / 60;
					int iTime_Sec = (iTime%3600) % 60;
					
					m_LifeCntText.text = AESPlayerPrefs.GetInt("Player_Life").ToString();
					m_LifeText.text = iTime_Min.ToString("00") + ":" + iTime_Sec.ToString("00");
				}
				else
				{
					m_LifeCntText.text = AESPlayerPrefs.GetInt("Player_Life").ToString();
					m_LifeText.text = "Full Life";
				}
			}
		}
		else
		{
			if(PlayerManager.PTR.m_iPLUType == 0)
			{
				m_LifeText.text = "Unlimited";
				m_UnlimitImg.SetActive(true);
				m_goLifeCntText.SetActive(false);
				m_goBuy_Life.SetActive(false);
				m_LifeCntText.text = string.Empty;
			}
			else if(PlayerManager.PTR.m_iPLUType == 1)
			{
				int iTime = LocalDataManager.PTR.Data.GetLifeItemLeftTime(1);
				int iTime_Hour = iTime / 3600;
				int iTime_Min = (iTime % 3600) / 60;
				int iTime_Sec = (iTime%3600) % 60;
				
				m_LifeText.text = iTime_Hour.ToString("00") + ":" + iTime_Min.ToString("00") + ":" + iTime_Sec.ToString("00");
				m_UnlimitImg.SetActive(true);
				m_goLifeCntText.SetActive(false);
				m_goBuy_Life.SetActive(true);
				m_LifeCntText.text = string.Empty;
			}
			else
			{
				m_UnlimitImg.SetActive(false);
				m_goLifeCntText.SetActive(true);
				m_goBuy_Life.SetActive(true);
				if(LocalDataManager.PTR.Data.GetLifeCount() < LocalDataManager.PTR.Data.GetMaxLife())
				{
					// Offline mirror of the same display, reading the counts and remaining time
					// from the local save.
					int iTime = LocalDataManager.PTR.Data.GetRemainTime();
					int iTime_Min = (iTime % 3600) / 60;
					int iTime_Sec = (iTime%3600) % 60;
					
					m_LifeCntText.text = LocalDataManager.PTR.Data.GetLifeCount().ToString();
					m_LifeText.text = iTime_Min.ToString("00") + ":" + iTime_Sec.ToString("00");
				}
				else
				{
					m_LifeCntText.text = LocalDataManager.PTR.Data.GetLifeCount().ToString();
					m_LifeText.text = "Full Life";
				}
			}
		}
	}


	#region FriendRank
	/// <summary>
	/// Shows the all-friends ranking sorted by star points, spawning the first page of at most 20
	/// rows from the Rank_Face pool. ResetFriendRank must have run first, because FriendRankSort
	/// and the row lists only append.
	/// </summary>
	public void SetFriendRank()
	{
		m_bisFriendRank = true;
		GameObject tempFace = null;
		GameObject tempFriendFace = null;
		GameObject tempCoin = null;
		GameObject tempHeart = null;
		GameObject tempStarImg = null;
		GameObject tempPhoto = null;
		tk2dUIItem UIcoin;
		string imgSrc = string.Empty;
		int tempHour = 0;
		int tempMin = 0;
		int tempSec = 0;
		int tempTime = 0;
		
		m_goAllRankText.SetActive(true);
		m_goFriendRankText.SetActive(false);
		m_goLevelContent.SetActive(true);
		m_goFriendContent.SetActive(false);
		m_UISA.contentContainer = m_goLevelContent;

		
		FriendRankSort();
		m_iFRank_Idx = 0;
		
		if(m_lFRank.Count > 20)
		{
			m_iMaxFRank_idx = 20;
		}
		else
		{
			m_iMaxFRank_idx = m_lFRank.Count;
		}
		
		// A saved stamp tells how long coin waits have run since it was written. Unparsable text
		// leaves DateTime.MinValue, which skips the subtraction.
		DateTime.TryParse(AESPlayerPrefs.GetString("Player_Friend_Time"), out m_FRankDT1);
		
		for(int k = m_iFRank_Idx; k < m_iMaxFRank_idx; k++)
		{
			tempFace = m_Rank.Spawn(m_UISA.contentContainer.transform);
			
			// Rows are laid out horizontally, 180 units apart by rank position, matching the
			// ContentLength of 180 per row set at the end.
			tempFace.transform.localPosition = new Vector3(k * 180, 0, -10);
			
			m_tmName = tempFace.transform.FindChild("Rank_Name").GetComponent<tk2dTextMesh>();
			m_tmName.text = GameDataManager.PTR.GetFriendFName(m_lFRank[k]);
			
			m_goMedal[0] = tempFace.transform.FindChild("Photo_frame").FindChild("LRC_NO_1").gameObject;
			m_goMedal[1] = tempFace.transform.FindChild("Photo_frame").FindChild("LRC_NO_2").gameObject;
			m_goMedal[2] = tempFace.transform.FindChild("Photo_frame").FindChild("LRC_NO_3").gameObject;
			
			m_GORankText = tempFace.transform.FindChild("Photo_frame").FindChild("LRC_RANK").gameObject;
			m_RankText = m_GORankText.GetComponent<tk2dTextMesh>();
			
			// Positions 0–2 show the three medals, and later rows show the rank number k + 1.
			if(k == 0)
			{
				m_goMedal[0].SetActive(true);
				m_goMedal[1].SetActive(false);
				m_goMedal[2].SetActive(false);
				m_GORankText.SetActive(false);
			}
			else if(k == 1)
			{
				m_goMedal[0].SetActive(false);
				m_goMedal[1].SetActive(true);
				m_goMedal[2].SetActive(false);
				m_GORankText.SetActive(false);
			}
			else if(k == 2)
			{
				m_goMedal[0].SetActive(false);
				m_goMedal[1].SetActive(false);
				m_goMedal[2].SetActive(true);
				m_GORankText.SetActive(false);
			}
			else
			{
				m_goMedal[0].SetActive(false);
				m_goMedal[1].SetActive(false);
				m_goMedal[2].SetActive(false);
				m_GORankText.SetActive(true);
				m_RankText.text = (k + 1).ToString();
			}
			
			tempPhoto = tempFace.transform.FindChild("Photo").gameObject;
			imgSrc = GameDataManager.PTR.GetFriendImgSrc(m_lFRank[k]);
			tempFriendFace = tempFace.transform.FindChild("FriendPhoto").gameObject;
			GameDataManager.PTR.CreateFriendImg2(imgSrc, tempFriendFace);
			
			// For the player's own row, the coin and life buttons are still added to the lists,
			// hidden, so the lists stay aligned with rank positions. Its star points come from the
			// player record.
			if(NetworkManager.PTR.m_sUID.Equals(GameDataManager.PTR.GetFriendUID(m_lFRank[k])))
			{
				tempCoin = tempFace.transform.FindChild("btn_coin").gameObject;
				m_lCoinBtn.Add(tempCoin);
				tempCoin.SetActive(false);
				tempHeart = tempFace.transform.FindChild("btn_life").gameObject;
				tempHeart.SetActive(false);
				m_lHeartBtn.Add(tempHeart);
				tempStarImg = tempFace.transform.FindChild("Star_Img").gameObject;
				tempStarImg.SetActive(true);
				
				m_tmStarCnt = tempFace.transform.FindChild("Rank_Level").GetComponent<tk2dTextMesh>();
				m_tmStarCnt.text = GameDataManager.PTR.GetPlayerStarPoint().ToString();
				
				m_tmTime = tempFace.transform.FindChild("Rank_Time").GetComponent<tk2dTextMesh>();
				m_tmTime.text = string.Empty;
			}
			else
			{
				m_tmStarCnt = tempFace.transform.FindChild("Rank_Level").GetComponent<tk2dTextMesh>();
				m_tmStarCnt.text = GameDataManager.PTR.GetFriendStarPoint(m_lFRank[k]).ToString();
				
				m_tmTime = tempFace.transform.FindChild("Rank_Time").GetComponent<tk2dTextMesh>();
				m_tmTime.text = "00:00:00";
				
				// For friend rows, both buttons are set to call UIManager's GetFriendCoin and
				// GetFriendHeart with rank position k, which those methods map back to a friend
				// index through m_lFRank.
				tempCoin = tempFace.transform.FindChild("btn_coin").gameObject;
				UIcoin = tempCoin.GetComponent<tk2dUIItem>();
				UIcoin.m_bisValue = true;
				UIcoin.m_sTargetName = "UIManager";
				UIcoin.m_sMethodName = "GetFriendCoin";
				UIcoin.VT = ValueType.INT;
				UIcoin.m_iValue = k;
				
				m_lCoinBtn.Add(tempCoin);
				
				tempHeart = tempFace.transform.FindChild("btn_life").gameObject;
				UIcoin = tempHeart.GetComponent<tk2dUIItem>();
				UIcoin.m_bisValue = true;
				UIcoin.m_sTargetName = "UIManager";
				UIcoin.m_sMethodName = "GetFriendHeart";
				UIcoin.VT = ValueType.INT;
				UIcoin.m_iValue = k;
				m_lHeartBtn.Add(tempHeart);
				
				if(GameDataManager.PTR.GetFriendSendable(m_lFRank[k]))
				{
					m_lHeartBtn[m_lHeartBtn.Count - 1].SetActive(true);
				}
				else
				{
					m_lHeartBtn[m_lHeartBtn.Count - 1].SetActive(false);
				}
				// A waiting time of 0 shows the coin button. Otherwise the time left, less the
				// time since the saved stamp and floored at 0, is shown and written back, and k is
				// queued in m_lFCoin_Idx for the per-second countdown. For example, 600 s waiting
				// with a 90 s old stamp shows "00:08:30".
				if(GameDataManager.PTR.GetFriendWaiting(m_lFRank[k])== 0)
				{
					m_lCoinBtn[m_lCoinBtn.Count - 1].SetActive(true);
				}
				else
				{
					m_lCoinBtn[m_lCoinBtn.Count - 1].SetActive(false);
					
					if(m_FRankDT1 != DateTime.MinValue)
					{
						m_FRankDT2 = DateTime.Now;
						m_FRankTSpan = m_FRankDT2 - m_FRankDT1;
					}
					
					tempTime = GameDataManager.PTR.GetFriendWaiting(m_lFRank[k]);

					if(tempTime - (int)m_FRankTSpan.TotalSeconds > 0)
					{
						tempTime -= (int)m_FRankTSpan.TotalSeconds;
					}
					else
					{
						tempTime = 0;
					}
					
					tempHour = tempTime / 3600;
					tempMin = (tempTime % 3600) / 60;
					tempSec = (tempTime % 3600) % 60;
					
					m_tmTime = tempFace.transform.FindChild("Rank_Time").GetComponent<tk2dTextMesh>();
					m_tmTime.text = tempHour.ToString("00") + ":" + tempMin.ToString("00") + ":" + tempSec.ToString("00");
					
					GameDataManager.PTR.SetFriendWaitingTime(m_lFRank[k], tempTime);
					m_lFCoin_Idx.Add(k);
				}
			}
			m_lFriendRank.Add(tempFace);
		}
		
		// The stamp is used up: MinValue is written back, so a later page or tick does not
		// subtract the same elapsed time again.
		m_FRankDT2 = DateTime.MinValue;
		m_FRankDT1 = DateTime.MinValue;
		AESPlayerPrefs.SetString("Player_Friend_Time", m_FRankDT1.ToString());
		
		m_UISA.ContentLength = m_iMaxFRank_idx * 180;
	}
	
	/// <summary>
	/// Loads the next page of up to 20 friend rows when the scroll area reaches its end (Value 1)
	/// while the all-friends ranking is shown. The rows are built as in SetFriendRank.
	/// </summary>
	public void CheckFriendRank_Last()
	{
		GameObject tempFace = null;
		GameObject tempFriendFace = null;
		GameObject tempCoin = null;
		GameObject tempHeart = null;
		GameObject tempStarImg = null;
		GameObject tempPhoto = null;
		tk2dUIItem UIcoin;
		
		string imgSrc = string.Empty;
		int tempHour = 0;
		int tempMin = 0;
		int tempSec = 0;
		int tempTime = 0;
		
		if(m_UISA.Value == 1f && m_bisFriendRank)
		{
			m_iFRank_Idx += 20;
			
			// For example, with 45 friends the first page covers 0–19, and reaching the end adds
			// 20–39, then 40–44. Later calls move the start past the end and add nothing.
			if(m_lFRank.Count - m_iMaxFRank_idx < 20)
			{
				m_iMaxFRank_idx += m_lFRank.Count - m_iMaxFRank_idx;
			}
			else
			{
				m_iMaxFRank_idx += 20;
			}
			
			DateTime.TryParse(AESPlayerPrefs.GetString("Player_Friend_Time"), out m_FRankDT1);

			for(int k = m_iFRank_Idx; k < m_iMaxFRank_idx; k++)
			{
				tempFace = m_Rank.Spawn(m_UISA.contentContainer.transform);
				tempFace.transform.localPosition = new Vector3(k * 180, 0, -10);
				
				m_tmName = tempFace.transform.FindChild("Rank_Name").GetComponent<tk2dTextMesh>();
				m_tmName.text = GameDataManager.PTR.GetFriendFName(m_lFRank[k]);
				
				m_goMedal[0] = tempFace.transform.FindChild("Photo_frame").FindChild("LRC_NO_1").gameObject;
				m_goMedal[1] = tempFace.transform.FindChild("Photo_frame").FindChild("LRC_NO_2").gameObject;
				m_goMedal[2] = tempFace.transform.FindChild("Photo_frame").FindChild("LRC_NO_3").gameObject;
				
				m_GORankText = tempFace.transform.FindChild("Photo_frame").FindChild("LRC_RANK").gameObject;
				m_RankText = m_GORankText.GetComponent<tk2dTextMesh>();
				
				
				if(k == 0)
				{
					m_goMedal[0].SetActive(true);
					m_goMedal[1].SetActive(false);
					m_goMedal[2].SetActive(false);
					m_GORankText.SetActive(false);
				}
				else if(k == 1)
				{
					m_goMedal[0].SetActive(false);
					m_goMedal[1].SetActive(true);
					m_goMedal[2].SetActive(false);
					m_GORankText.SetActive(false);
				}
				else if(k == 2)
				{
					m_goMedal[0].SetActive(false);
					m_goMedal[1].SetActive(false);
					m_goMedal[2].SetActive(true);
					m_GORankText.SetActive(false);
				}
				else
				{
					m_goMedal[0].SetActive(false);
					m_goMedal[1].SetActive(false);
					m_goMedal[2].SetActive(false);
					m_GORankText.SetActive(true);
					m_RankText.text = (k + 1).ToString();
				}
				
				tempPhoto = tempFace.transform.FindChild("Photo").gameObject;
				imgSrc = GameDataManager.PTR.GetFriendImgSrc(m_lFRank[k]);
				tempFriendFace = tempFace.transform.FindChild("FriendPhoto").gameObject;
				GameDataManager.PTR.CreateFriendImg2(imgSrc, tempFriendFace);
				
				if(NetworkManager.PTR.m_sUID.Equals(GameDataManager.PTR.GetFriendUID(m_lFRank[k])))
				{
					tempCoin = tempFace.transform.FindChild("btn_coin").gameObject;
					m_lCoinBtn.Add(tempCoin);
					tempCoin.SetActive(false);
					tempHeart = tempFace.transform.FindChild("btn_life").gameObject;
					tempHeart.SetActive(false);
					m_lHeartBtn.Add(tempHeart);
					tempStarImg = tempFace.transform.FindChild("Star_Img").gameObject;
					tempStarImg.SetActive(true);
					
					m_tmStarCnt = tempFace.transform.FindChild("Rank_Level").GetComponent<tk2dTextMesh>();
					m_tmStarCnt.text = GameDataManager.PTR.GetPlayerStarPoint().ToString();
					
					m_tmTime = tempFace.transform.FindChild("Rank_Time").GetComponent<tk2dTextMesh>();
					m_tmTime.text = string.Empty;
				}
				else
				{
					m_tmStarCnt = tempFace.transform.FindChild("Rank_Level").GetComponent<tk2dTextMesh>();
					m_tmStarCnt.text = GameDataManager.PTR.GetFriendStarPoint(m_lFRank[k]).ToString();
					
					m_tmTime = tempFace.transform.FindChild("Rank_Time").GetComponent<tk2dTextMesh>();
					m_tmTime.text = "00:00:00";
					
					tempCoin = tempFace.transform.FindChild("btn_coin").gameObject;
					UIcoin = tempCoin.GetComponent<tk2dUIItem>();
					UIcoin.m_bisValue = true;
					UIcoin.m_sTargetName = "UIManager";
					UIcoin.m_sMethodName = "GetFriendCoin";
					UIcoin.VT = ValueType.INT;
					UIcoin.m_iValue = k;
					
					m_lCoinBtn.Add(tempCoin);
					
					tempHeart = tempFace.transform.FindChild("btn_life").gameObject;
					UIcoin = tempHeart.GetComponent<tk2dUIItem>();
					UIcoin.m_bisValue = true;
					UIcoin.m_sTargetName = "UIManager";
					UIcoin.m_sMethodName = "GetFriendHeart";
					UIcoin.VT = ValueType.INT;
					UIcoin.m_iValue = k;
					m_lHeartBtn.Add(tempHeart);
					
					if(GameDataManager.PTR.GetFriendSendable(m_lFRank[k]))
					{
						m_lHeartBtn[m_lHeartBtn.Count - 1].SetActive(true);
					}
					else
					{
						m_lHeartBtn[m_lHeartBtn.Count - 1].SetActive(false);
					}
					
					if(GameDataManager.PTR.GetFriendWaiting(m_lFRank[k])== 0)
					{
						m_lCoinBtn[m_lCoinBtn.Count - 1].SetActive(true);
					}
					else
					{
						m_lCoinBtn[m_lCoinBtn.Count - 1].SetActive(false);
						
						if(m_FRankDT1 != DateTime.MinValue)
						{
							m_FRankDT2 = DateTime.Now;
							m_FRankTSpan = m_FRankDT2 - m_FRankDT1;
						}
						
						tempTime = GameDataManager.PTR.GetFriendWaiting(m_lFRank[k]);
						
						if(tempTime - m_FRankTSpan.Seconds > 0)
						{
							tempTime -= m_FRankTSpan.Seconds;
						}
						else
						{
							tempTime = 0;
						}
						
						tempHour = tempTime / 3600;
						tempMin = (tempTime % 3600) / 60;
						tempSec = (tempTime % 3600) % 60;
						
						m_tmTime = tempFace.transform.FindChild("Rank_Time").GetComponent<tk2dTextMesh>();
						m_tmTime.text = tempHour.ToString("00") + ":" + tempMin.ToString("00") + ":" + tempSec.ToString("00");
						
						GameDataManager.PTR.SetFriendWaitingTime(m_lFRank[k], tempTime);
						m_lFCoin_Idx.Add(k);
					}
				}
				m_lFriendRank.Add(tempFace);
			}
			
			m_FRankDT2 = DateTime.MinValue;
			m_FRankDT1 = DateTime.MinValue;
			AESPlayerPrefs.SetString("Player_Friend_Time", m_FRankDT1.ToString());
			
			m_UISA.ContentLength = m_iMaxFRank_idx * 180;
		}
	}

	/// <summary>
	/// Selection sort of friend indices by star points, highest first, appended to m_lFRank. For
	/// example, stars [5, 9, 7] for friends 0, 1 and 2 give [1, 2, 0]. The order of friends with
	/// equal stars is not guaranteed, because swaps can move a tied entry behind another.
	/// </summary>
	private void FriendRankSort()
	{
		int tempIdx = 0;
		int tempValue = 0;

		int[] arrRank = new int[GameDataManager.PTR.GetFriendCount()];
		int[] arrStar = new int[GameDataManager.PTR.GetFriendCount()];
		
		List<int> m_lFTemp = new List<int>();
		List<int> m_lFSort = new List<int>();
		
		for(int i = 0; i < GameDataManager.PTR.GetFriendCount(); i++)
		{
			arrRank[i] = i;
			arrStar[i] = GameDataManager.PTR.GetFriendStarPoint(i);
		}
		
		for(int i = 0; i < arrStar.Length - 1; i++)
		{
			tempIdx = i;
			for(int j = i + 1; j < arrStar.Length; j++)
			{
				// Strict < keeps the first of several equal maxima found in this pass.
				if(arrStar[tempIdx] < arrStar[j])
				{
					tempIdx = j;
				}
			}
			
			tempValue = arrStar[tempIdx];
			arrStar[tempIdx] = arrStar[i];
			arrStar[i] = tempValue;
			
			tempValue = arrRank[tempIdx];
			arrRank[tempIdx] = arrRank[i];
			arrRank[i] = tempValue;
		}
		
		for(int i = 0; i < arrStar.Length; i++)
		{
			m_lFTemp.Add(arrRank[i]);
		}

		for(int i = 0; i < m_lFTemp.Count;i++)
		{
			m_lFRank.Add(m_lFTemp[i]);
		}
	}
	
	/// <summary>
	/// Clears the all-friends ranking: it stops paging and the countdown, empties every shared list
	/// and returns the rows to the pool. Each row's photo first gets the material
	/// Prefab/QuadMesh/Temp, so a reused row does not keep the previous friend's picture.
	/// </summary>
	public void ResetFriendRank()
	{
		Material mat = null;
		mat = Resources.Load("Prefab/QuadMesh/Temp") as Material;
		
		GameObject goFriend = null;

		m_bisFriendRank = false;
		
		// Only the field is set; the stored "Player_Friend_Time" pref is left unchanged.
		m_FRankDT1 = DateTime.Now;
		
		m_lFRank.Clear();
		m_lCoinBtn.Clear();
		m_lHeartBtn.Clear();
		m_lFCoin_Idx.Clear();
		
		for(int i = 0; i < m_lFriendRank.Count; i++)
		{
			goFriend = m_lFriendRank[i].transform.FindChild("FriendPhoto").GetComponent<MeshRenderer>().gameObject;
			goFriend.renderer.material = mat;
			m_Rank.DeSpawn(m_lFriendRank[i]);
		}
		m_lFriendRank.Clear();
		// The scroll position goes back to the start for the next ranking.
		m_UISA.Value = 0;
	}
	#endregion
	
	
	#region LevelFriendRank
	/// <summary>
	/// Shows the friend ranking for one level: the top three plus the player and their neighbours.
	/// m_lLFRank holds one-based ranks, so the star and score lookups use rank - 1 and the shown
	/// rank number is the rank itself.
	/// </summary>
	public void SetLevelFriendRank(int Level)
	{
		GameObject tempFace = null;
		GameObject tempPhoto = null;
		GameObject tempCoin = null;
		GameObject tempHeart = null;
		string imgSrc = string.Empty;

		m_goAllRankText.SetActive(false);
		m_goFriendRankText.SetActive(true);
		m_goLevelContent.SetActive(false);
		m_goFriendContent.SetActive(true);
		m_UISA.contentContainer = m_goFriendContent;
		
		LevelFriendRankSort(Level);
		
		for(int i = 0; i < m_lLFRank.Count; i++)
		{
			tempFace = m_Rank.Spawn(m_UISA.contentContainer.transform);
			
			tempFace.transform.localPosition = new Vector3(i * 180, 0, -10);
			
			m_tmName = tempFace.transform.FindChild("Rank_Name").GetComponent<tk2dTextMesh>();
			m_tmName.text = GameDataManager.PTR.GetGameRankFriendFName(Level, m_lLFRank[i]);
			
			m_goMedal[0] = tempFace.transform.FindChild("Photo_frame").FindChild("LRC_NO_1").gameObject;
			m_goMedal[1] = tempFace.transform.FindChild("Photo_frame").FindChild("LRC_NO_2").gameObject;
			m_goMedal[2] = tempFace.transform.FindChild("Photo_frame").FindChild("LRC_NO_3").gameObject;
			
			
			m_GORankText = tempFace.transform.FindChild("Photo_frame").FindChild("LRC_RANK").gameObject;
			m_RankText = m_GORankText.GetComponent<tk2dTextMesh>();
			
			
			
			if(i == 0)
			{
				m_goMedal[0].SetActive(true);
				m_goMedal[1].SetActive(false);
				m_goMedal[2].SetActive(false);
				m_GORankText.SetActive(false);
			}
			else if(i == 1)
			{
				m_goMedal[0].SetActive(false);
				m_goMedal[1].SetActive(true);
				m_goMedal[2].SetActive(false);
				m_GORankText.SetActive(false);
			}
			else if(i == 2)
			{
				m_goMedal[0].SetActive(false);
				m_goMedal[1].SetActive(false);
				m_goMedal[2].SetActive(true);
				m_GORankText.SetActive(false);
			}
			else
			{
				m_goMedal[0].SetActive(false);
				m_goMedal[1].SetActive(false);
				m_goMedal[2].SetActive(false);
				m_GORankText.SetActive(true);
				m_RankText.text = m_lLFRank[i].ToString();
			}
			
			tempPhoto = tempFace.transform.FindChild("FriendPhoto").gameObject;
			imgSrc = GameDataManager.PTR.GetGameRankFriendImgSrc(Level, m_lLFRank[i]);
			
			GameDataManager.PTR.CreateFriendImg2(imgSrc, tempPhoto);
			
			tempCoin = tempFace.transform.FindChild("btn_coin").gameObject;
			tempHeart = tempFace.transform.FindChild("btn_life").gameObject;
			
			tempCoin.SetActive(false);
			tempHeart.SetActive(false);
			
			m_tmStarCnt = tempFace.transform.FindChild("Rank_Level").GetComponent<tk2dTextMesh>();
			m_tmStarCnt.text = GameDataManager.PTR.GetGameRankFriendStarPoint(Level, m_lLFRank[i] - 1).ToString();
			m_tmTime = tempFace.transform.FindChild("Rank_Time").GetComponent<tk2dTextMesh>();
			m_tmTime.text = GameDataManager.PTR.GetGameRankFriendBestScore(Level, m_lLFRank[i] - 1).ToString();
			
			m_lLevelRank.Add(tempFace);
		}
		
		m_UISA.ContentLength = m_lLFRank.Count * 180;
	}
	
	/// <summary>
	/// Builds the ranks to show: the first three (or fewer if the ranking is shorter), then the
	/// player's rank with the ranks just above and below, skipping any already listed. For example,
	/// with 10 entries and the player 6th the list is [1, 2, 3, 5, 6, 7]; with the player 4th it is
	/// [1, 2, 3, 4, 5]; with rank -1 it is the top three only.
	/// </summary>
	private void LevelFriendRankSort(int Level)
	{
		int iRank = 0;
		
		if(GameDataManager.PTR.GetGameRankLength(Level-1) >= 3)
		{
			for(int i = 1; i <= 3; i++)
			{
				m_lLFRank.Add(i);
			}
		}
		else
		{
			for(int i = 1; i <= GameDataManager.PTR.GetGameRankLength(Level-1) ; i++)
			{
				m_lLFRank.Add(i);
			}
		}
		
		iRank = GameDataManager.PTR.GetGameRankPlayer(Level);
		
		if(iRank != -1)
		{
			if(iRank > 1 && !m_lLFRank.Contains(iRank - 1))
			{
				m_lLFRank.Add(iRank - 1);
			}
			
			if(!m_lLFRank.Contains(iRank))
			{
				m_lLFRank.Add(iRank);
			}
			
			if(iRank + 1 <= GameDataManager.PTR.GetGameRankLength(Level - 1) && !m_lLFRank.Contains(iRank + 1))
			{
				m_lLFRank.Add(iRank + 1);
			}
		}
	}
	
	/// <summary>
	/// Clears the level ranking in the same way as ResetFriendRank: it restores placeholder photos,
	/// despawns the rows and empties m_lLFRank. The list must be emptied before the next
	/// LevelFriendRankSort, which only appends.
	/// </summary>
	public void ResetLevelFriendRank()
	{
		Material mat = null;
		mat = Resources.Load("Prefab/QuadMesh/Temp") as Material;
		GameObject temp = null;

		m_lLFRank.Clear();
		m_lCoinBtn.Clear();
		m_lHeartBtn.Clear();
		
		for(int i = 0; i < m_lLevelRank.Count; i++)
		{
			temp = m_lLevelRank[i].transform.FindChild("FriendPhoto").GetComponent<MeshRenderer>().gameObject;
			temp.renderer.material = mat;
			m_Rank.DeSpawn(m_lLevelRank[i]);
		}
		
		m_lLevelRank.Clear();
		
		m_UISA.Value = 0;
	}
	#endregion
	
	
	/// <summary>
	/// Replaces the ranking panel with the LB_NoLogin placeholder after clearing both rankings.
	/// Without a network it shows the local text; with a network but no login it shows the login
	/// text and button.
	/// </summary>
	public void Show_NoNetwork_Text()
	{
		ResetFriendRank();
		ResetLevelFriendRank();

		
		m_goAllRankText.SetActive(false);
		m_goFriendRankText.SetActive(false);
		m_goLevelContent.SetActive(false);
		m_goFriendContent.SetActive(false);
		m_goRanking.SetActive(false);
		m_goAddFriend.SetActive(false);
		
		
		m_LB_Main.SetActive(true);
		if(!NetworkManager.m_bisNetwork)
		{
			m_LB_NoNetText.SetActive(true);
			m_LB_NoLogText.SetActive(false);
			m_go_Rank_Login.SetActive(false);
		}
		else
		{
			m_LB_NoNetText.SetActive(false);
			m_LB_NoLogText.SetActive(true);
			m_go_Rank_Login.SetActive(true);
		}
	}
	
	/// <summary>
	/// Shows both ranking texts and content roots again; whichever Set method runs next switches
	/// one of each pair back off. The login button is hidden only when there is no network.
	/// </summary>
	public void Hide_NoNetwork_Text()
	{
		m_goAllRankText.SetActive(true);
		m_goFriendRankText.SetActive(true);
		m_goLevelContent.SetActive(true);
		m_goFriendContent.SetActive(true);
		m_goRanking.SetActive(true);
		m_goAddFriend.SetActive(true);
		
		m_LB_NoNetText.SetActive(false);
		m_LB_NoLogText.SetActive(false);
		m_LB_Main.SetActive(false);
		
		if(!NetworkManager.m_bisNetwork)
		{
			m_go_Rank_Login.SetActive(false);
		}
	}
	
	public void SetMsgBtn()
	{
		if(NetworkManager.m_bisLogin)
		{
			m_GO_Message.SetActive(true);
		}
		else
		{
			m_GO_Message.SetActive(false);
		}
		
	}

	/// <summary>
	/// Handler for a friend row's coin button, where index is the rank position. It stores the rank
	/// position and friend index on UIManager, hides the coin, restarts the wait at the option's
	/// refresh time, queues the row for the countdown and sends the request.
	/// </summary>
	public void GetFriendCoin(int index)
	{
		
		SoundManager.PTR.PlayOnceSound("coin");
		
		Vector3 pv = m_lFriendRank[index].transform.FindChild("btn_coin").transform.position;
		// The effect is placed at the button's world position, pulled to z -50 so it draws in
		// front of the row.
		EffectManager.PTR.CreateEffect2("Effect_Coin", new Vector3(pv.x, pv.y, -50), Vector3.zero, "coin_action");
		
		int m_iFHIndex = m_lFRank[index];
		UIManager.PTR.m_iRankIndex = index;
		UIManager.PTR.m_iFHIndex = m_iFHIndex;
		
		m_lFriendRank[index].transform.FindChild("btn_coin").gameObject.SetActive(false);
		// SetFriendHeartButton reads the indices just stored on UIManager, so those assignments
		// must come first.
		SetFriendHeartButton();
		
		m_tmStarCnt = m_lFriendRank[index].transform.FindChild("Rank_Level").GetComponent<tk2dTextMesh>();
		m_tmStarCnt.text = GameDataManager.PTR.GetFriendStarPoint(m_iFHIndex).ToString();
		
		GameDataManager.PTR.SetFriendWaitingTime(m_iFHIndex, GameDataManager.PTR.GetOptionCoinRefreshTime());
		int iTime = GameDataManager.PTR.GetFriendWaiting(m_iFHIndex);
		int iTime_Hour = iTime / 3600;
		int iTime_Min = (iTime % 3600) / 60;
		int iTime_Sec = (iTime%3600) % 60;
		
		m_tmTime = m_lFriendRank[index].transform.FindChild("Rank_Time").GetComponent<tk2dTextMesh>();
		m_tmTime.text = iTime_Hour.ToString("00") + ":" + iTime_Min.ToString("00") + ":" + iTime_Sec.ToString("00");
		
		m_lFCoin_Idx.Add(index);
		NetworkManager.PTR.GetFriendCoin(m_iFHIndex);
	}
	
	/// <summary>
	/// Per-frame countdown for queued coin waits while the all-friends ranking is shown. Once more
	/// than a second has accumulated, each queued friend's time drops by one second, and at zero
	/// the coin and life buttons come back with "00:00:00".
	/// </summary>
	public void SetFRankTimeUpdate()
	{
		int tempTime = 0;
		int iHour = 0;
		int iMin = 0;
		int iSec = 0;
		
		
		if(m_lFCoin_Idx.Count > 0 && m_bisFriendRank)
		{
			if(m_fFRankTime > 1.0f)
			{
				m_fFRankTime = 0;
				// A saved stamp, if present, is used up here, and its span is subtracted as
				// catch-up before the one-second step.
				DateTime.TryParse(AESPlayerPrefs.GetString("Player_Friend_Time"), out m_FRankDT1);
				
				if(m_FRankDT1 != DateTime.MinValue)
				{
					m_FRankDT2 = DateTime.Now;
					m_FRankTSpan = m_FRankDT2 - m_FRankDT1;
					m_FRankDT2 = DateTime.MinValue;
					m_FRankDT1 = DateTime.MinValue;
					
					AESPlayerPrefs.SetString("Player_Friend_Time", m_FRankDT1.ToString());
				}
				
				for(int i = 0; i < m_lFCoin_Idx.Count; i++)
				{
					// m_lFCoin_Idx holds rank positions, and m_lFRank turns them into friend
					// indices for GameDataManager.
					int tempIdx = m_lFRank[m_lFCoin_Idx[i]];
					
					tempTime = GameDataManager.PTR.GetFriendWaiting(tempIdx);
					
					
					if(m_FRankTSpan.Seconds != 0)
					{
						if(tempTime - m_FRankTSpan.Seconds > 0)
						{
							tempTime -= m_FRankTSpan.Seconds;
						}
						else
						{
							tempTime = 0;
						}
						m_FRankTSpan = TimeSpan.Zero;
					}
					
					
					// For example, 61 s left becomes 60, stored and shown as "00:01:00".
					if(tempTime > 0)
					{
						tempTime -= 1;
						GameDataManager.PTR.SetFriendWaitingTime(tempIdx, tempTime);
						iHour = tempTime / 3600;
						iMin = (tempTime % 3600) / 60;
						iSec = (tempTime % 3600) % 60;
						
						m_tmTime = m_lFriendRank[m_lFCoin_Idx[i]].transform.FindChild("Rank_Time").GetComponent<tk2dTextMesh>();
						m_tmTime.text = iHour.ToString("00") + ":" + iMin.ToString("00") + ":" + iSec.ToString("00");
					}
					else
					{
						// Finished entries stay queued, so later ticks set their buttons active
						// again.
						GameDataManager.PTR.SetFriendWaitingTime(tempIdx, 0);
						m_lFriendRank[m_lFCoin_Idx[i]].transform.FindChild("btn_coin").gameObject.SetActive(true);
						m_lFriendRank[m_lFCoin_Idx[i]].transform.FindChild("btn_life").gameObject.SetActive(true);
						
						m_tmTime = m_lFriendRank[m_lFCoin_Idx[i]].transform.FindChild("Rank_Time").GetComponent<tk2dTextMesh>();
						m_tmTime.text = "00:00:00";
					}
				}
			}
			else
			{
				m_fFRankTime += Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// Saves the current time as the stamp that SetFriendRank, CheckFriendRank_Last and
	/// SetFRankTimeUpdate use to subtract elapsed time from coin waits.
	/// </summary>
	public void SetCoinTimeDate()
	{
		AESPlayerPrefs.SetString("Player_Friend_Time", DateTime.Now.ToString());
	}

	
	/// <summary>
	/// Handler for a friend row's life button. It stores the rank position and friend index on
	/// UIManager and sends the request; SetFriendHeartButton later reads the same two values.
	/// </summary>
	public void GetFriendHeart(int index)
	{
		int m_iFHIndex = m_lFRank[index];
		UIManager.PTR.m_iRankIndex = index;
		UIManager.PTR.m_iFHIndex = m_iFHIndex;
		
		NetworkManager.PTR.GetFriendHeart();
	}
	
	/// <summary>
	/// Shows or hides the life button of the row at UIManager.PTR.m_iRankIndex, following
	/// GetFriendSendable for the friend at m_iFHIndex.
	/// </summary>
	public void SetFriendHeartButton()
	{
		int iRankIndex = UIManager.PTR.m_iRankIndex;
		int iFHIndex = UIManager.PTR.m_iFHIndex;
		
		if(GameDataManager.PTR.GetFriendSendable(iFHIndex))
		{
			m_lFriendRank[iRankIndex].transform.FindChild("btn_life").gameObject.SetActive(true);
		}
		else
		{
			m_lFriendRank[iRankIndex].transform.FindChild("btn_life").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Login button on the placeholder leaderboard. It saves local data first, shows the loading
	/// state and starts the Facebook login with the email and publish_actions permissions.
	/// </summary>
	private void RankFBLogin()
	{
		LocalDataManager.PTR.SaveLocalData();
		UIManager.PTR.SetLogin_Loading(true);
		UIManager.PTR.ShowLoading(true);
		FB.Login("email,publish_actions", Rank_Login_CallBack);
	}
		
	private void Rank_Login_CallBack(FBResult result)
	{
		// An error, or a reply text containing "cancelled", "error" or "false", only clears the
		// loading state. Otherwise the login flags, user id and access token are stored, the lobby
		// is flagged to rebuild its popups and stage prefabs, the game switches to the login scene
		// and player data is requested.
		if(result.Error != null)
		{
			UIManager.PTR.SetLogin_Loading(false);
			UIManager.PTR.ShowLoading(false);
		}
		else
		{
			if(result.Text.Contains("cancelled") || result.Text.Contains("error") || result.Text.Contains("false"))
			{
				UIManager.PTR.SetLogin_Loading(false);
				UIManager.PTR.ShowLoading(false);
			}
			else
			{
				
				NetworkManager.m_bisLogin = true;
				NetworkManager.PTR.m_sUID = FB.UserId;
				NetworkManager.PTR.Access_Token = FB.AccessToken;
				
				UIManager.PTR.m_bisLobbyPopupInit = true;
				UIManager.PTR.m_bisLobbyStagePrefab = true;
				Main.PTR.ChangeGameStatus(LoginScene.OBJ);
				NetworkManager.PTR.GetPlayerData();
			}
		}
	}
	
	//라벨사운드 초기화
	public void SetSoundBtn()
	{
		// A pref value of 1 hides the _NOT overlay; any other value shows it.
		if(AESPlayerPrefs.GetInt("Player_Sound_BGM") == 1)
		{
			m_goLBBGM_NOT.SetActive(false);
		}
		else
		{
			m_goLBBGM_NOT.SetActive(true);
		}
		
		if(AESPlayerPrefs.GetInt("Player_Sound_SFX") == 1)
		{
			m_goLBSFX_NOT.SetActive(false);
		}
		else
		{
			m_goLBSFX_NOT.SetActive(true);
		}
	}
	
	/// <summary>
	/// Per-frame runner for the option menu slide. While m_bLBOption is set, it starts one button
	/// tween at a time at 0.1 s intervals (BGM, SFX, Help, then Quit). On the frame after the last
	/// tween starts, it resets the timer and step, flips m_bLBShow, clears m_bLBOption and turns
	/// input back on.
	/// </summary>
	public void Update_Lobby_Option_Btn()
	{
		float i_time = .5f;
		
		if (m_bLBOption) //버튼 눌렀을 때
		{
			m_fLBTime += Time.deltaTime;
			if (!m_bLBShow)//오른쪽에서 가운데로
			{
				m_goLBBack.SetActive(true);

				if (m_fLBTime > .1f && m_iLBStatus == 0)
				{
					// Slide-in targets, using EaseOutBack. The last tween's OnComplete, On_Option,
					// turns the colliders on only once the Quit button has arrived.
					HOTween.To(m_goLBBGM.transform, i_time, new TweenParms().Prop("localPosition", new Vector3(78.0f, -50.0f, -90.0f)).Ease(EaseType.EaseOutBack));
					m_iLBStatus++;
				}
				else if (m_fLBTime > .2f && m_iLBStatus == 1)
				{
					HOTween.To(m_goLBSFX.transform, i_time, new TweenParms().Prop("localPosition", new Vector3(110.0f, -147.0f, -90.0f)).Ease(EaseType.EaseOutBack));
					m_iLBStatus++;
				}
				else if (m_fLBTime > .3f && m_iLBStatus == 2)
				{
					HOTween.To(m_goLBHelp.transform, i_time, new TweenParms().Prop("localPosition", new Vector3(185.0f, -219.0f, -90.0f)).Ease(EaseType.EaseOutBack));
					m_iLBStatus++;
				}
				else if (m_fLBTime > .4f && m_iLBStatus == 3)
				{
					HOTween.To(m_goLBQuit.transform, i_time, new TweenParms().Prop("localPosition", new Vector3(275.0f, -257.0f, -90.0f)).Ease(EaseType.EaseOutBack).OnComplete(On_Option));
					m_iLBStatus++;
				}
				else if (m_iLBStatus == 4)//초기화
				{
					m_fLBTime = 0.0f;
					m_iLBStatus = 0;
					m_bLBShow = true;
					m_bLBOption = false;
					
					InputManager.PTR.SetInputEnable(true);
				}
			}
			else//가운데서 오른쪽으로
			{
				// While sliding out, input and the four colliders are disabled every frame until
				// the finish step turns input back on. Off_Option hides the back panel when the
				// Quit tween completes.
				InputManager.PTR.SetInputEnable(false);
				m_bcLBBGM.enabled = false;
				m_bcLBSFX.enabled = false;
				m_bcLBHelp.enabled = false;
				m_bcLBQuit.enabled = false;
				if (m_fLBTime > .1f && m_iLBStatus == 0)
				{
					HOTween.To(m_goLBBGM.transform, i_time, new TweenParms().Prop("localPosition", new Vector3(400.0f, -50.0f, -90.0f)).Ease(EaseType.EaseInBack));
					m_iLBStatus++;
				}
				else if (m_fLBTime > .2f && m_iLBStatus == 1)
				{
					HOTween.To(m_goLBSFX.transform, i_time, new TweenParms().Prop("localPosition", new Vector3(385.0f, 7.0f, -90.0f)).Ease(EaseType.EaseInBack));
					m_iLBStatus++;
				}
				else if (m_fLBTime > .3f && m_iLBStatus == 2)
				{
					HOTween.To(m_goLBHelp.transform, i_time, new TweenParms().Prop("localPosition", new Vector3(335.0f, 52.0f, -90.0f)).Ease(EaseType.EaseInBack));
					m_iLBStatus++;
				}
				else if (m_fLBTime > .4f && m_iLBStatus == 3)
				{
					
					HOTween.To(m_goLBQuit.transform, i_time, new TweenParms().Prop("localPosition", new Vector3(275.0f, 70.0f, -90.0f)).Ease(EaseType.EaseInBack).OnComplete(Off_Option));
					m_iLBStatus++;
				}
				else if (m_iLBStatus == 4)//초기화
				{
					m_fLBTime = 0.0f;
					m_iLBStatus = 0;
					m_bLBShow = false;
					m_bLBOption = false;
					
					InputManager.PTR.SetInputEnable(true);
				}
			}
		}
	}
		
	private void On_Option()
	{
		m_bcLBBGM.enabled = true;
		m_bcLBSFX.enabled = true;
		m_bcLBHelp.enabled = true;
		m_bcLBQuit.enabled = true;
	}
	
	private void Off_Option()
	{
		m_goLBBack.SetActive(false);
	}
	
	private void Click_Lobby_BGM_Btn()
	{
		SoundManager.PTR.PlayOnceSound("click");
		// Toggles the pref between 1 and 0 and the matching overlay; only the pref and the overlay
		// change here.
		if(AESPlayerPrefs.GetInt("Player_Sound_BGM") == 1)
		{
			AESPlayerPrefs.SetInt("Player_Sound_BGM", 0);
			m_goLBBGM_NOT.SetActive(true);
		}
		else
		{
			AESPlayerPrefs.SetInt("Player_Sound_BGM", 1);
			m_goLBBGM_NOT.SetActive(false);
		}
	}
	
	private void Click_Lobby_SFX_Btn()
	{	
		SoundManager.PTR.PlayOnceSound("click");
		// Same toggle for the sound effects pref.
		if(AESPlayerPrefs.GetInt("Player_Sound_SFX") == 1)
		{
			AESPlayerPrefs.SetInt("Player_Sound_SFX", 0);
			m_goLBSFX_NOT.SetActive(true);
		}
		else
		{
			AESPlayerPrefs.SetInt("Player_Sound_SFX", 1);
			m_goLBSFX_NOT.SetActive(false);
		}
	}
	
	
	private void Click_Lobby_Help_Btn()
	{
		SoundManager.PTR.PlayOnceSound("click");
		PopupManager.PTR.Show_HTP_Popup();
	}
	
	private void Click_Lobby_Quit_Btn()
	{
		SoundManager.PTR.PlayOnceSound("click");
		PopupManager.PTR.ShowExitPopup();
	}
	
	
	/// <summary>
	/// Level ball click. It always records the clicked level and notifies the tutorial for level 2.
	/// Only for levels up to m_iCurrLevel does it play the click sound, open the play popup with
	/// that level's clear data, and show the level's friend ranking, or the placeholder without
	/// login or network.
	/// </summary>
	public void SelectGameLevel(int level)
	{
		int currLv = PlayerManager.PTR.m_iCurrLevel;
		PlayerManager.PTR.m_iClickLevel = level;
		
		if(level == 2)
		{
			TutorialManager.PTR.Tuto_Lobby_Callback();
		}
		if(currLv >= level)
		{
			SoundManager.PTR.PlayOnceSound("click");
			PopupManager.PTR.Show_Popup("Popup_Play", Popup_SP.LEFT, false);
			
			// Old clear data is removed and dirt frames are reset before the new level's data
			// loads, and the popup data is set only after that.
			GameDataManager.PTR.GetGameClearData_Delete();
			GameDataManager.PTR.ResetStageDirtFrame();
			GameDataManager.PTR.GetGameClearData(level);
			GameDataManager.PTR.SetStageDirtFrame(level);
			
			PopupManager.PTR.Play_SetPopupData();
			
			if(NetworkManager.m_bisLogin && NetworkManager.m_bisNetwork)
			{
				UIManager.PTR.m_bFriendUpdate = false;
				// Only the all-friends rows are cleared here; SetLevelFriendRank then fills the
				// level content.
				ResetFriendRank();
				SetLevelFriendRank(level);
			}
			else
			{
				Show_NoNetwork_Text();
			}
		}
	}

}
