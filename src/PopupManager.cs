/*
 * Keeps one scene-wide popup controller. It holds references for many popup windows, including
 * their buttons, labels, sprites, and per-popup counters. PTR returns the cached instance; if
 * there is none, it searches the scene, and as a last resort it builds a new GameObject carrying
 * the component. The caller must run FirstInit once before any popup work. FirstInit starts the
 * HOTween engine, creates the name-to-object registry and the active-name list, sets four
 * off-screen offsets, then calls Popup_Buy_Life_init and CreatePopup. CreatePopup fills the
 * registry by scene lookup, calls SetPopupObj while the popups are still active, and then hides
 * every registered popup.
 */
using UnityEngine;
using Holoville.HOTween;
using Ionic.Zlib;
using System.Collections.Generic;
using mygame.dorderio.prometheus;
using System;

public partial class PopupManager : MonoBehaviour 
{

		/// <summary>
		/// Cached singleton instance read by PTR. Unity's overloaded null check also treats a
		/// destroyed component as null, so PTR looks up or rebuilds the instance again after a
		/// scene unload destroys it.
		/// </summary>
		static PopupManager				m_Inst;

		/// <summary>
		/// Resolves in three steps. First the cached field, then the first PopupManager the scene
		/// search finds, then a freshly made GameObject named "PopupManager" with the component
		/// added. Creating it does not call FirstInit, so a caller that gets a brand-new instance
		/// still has null PopupList and m_ActivePopup until FirstInit runs.
		/// </summary>
		public static PopupManager PTR
		{
				get
				{
						// Scene search only on a cache miss. FindObjectOfType walks loaded
						// objects, so later calls skip this cost once m_Inst is set.
						if ( null == m_Inst )
						{
								m_Inst = FindObjectOfType( typeof( PopupManager ) ) as PopupManager;
						}

						// Reached only when no PopupManager exists in the loaded scene. The new
						// object is kept in m_Inst, so later calls return it instead of making
						// another one.
						if ( null == m_Inst )
						{
								GameObject go = new GameObject( "PopupManager" );
								m_Inst = go.AddComponent<PopupManager>();
						}

						return m_Inst;
				}
		}

		/// <summary>
		/// Unlike PopupList and m_ActivePopup, this list is created at declaration, so it is
		/// non-null as soon as the component exists, even before FirstInit.
		/// </summary>
		public List<string> Rev_Popup_List = new List<string>();

		/// <summary>
		/// Registry from popup name to its scene object. It stays null until FirstInit runs, and
		/// CreatePopup fills it using the same string as both the key and the searched object name.
		/// </summary>
		public Dictionary< string, GameObject > PopupList;
		/// <summary>
		/// Created empty in FirstInit; nothing in this part of the class adds to it.
		/// </summary>
		public List< string > m_ActivePopup;

		/// <summary>
		/// Scratch holder reused by every lookup in CreatePopup. After that method returns it still
		/// points at the last popup found, the daily roulette one.
		/// </summary>
		GameObject m_goPopTemp;
		/// <summary>
		/// Both item-id fields start at -1, not 0, so the starting value differs from any item id
		/// at or above zero.
		/// </summary>
		public int         m_iInGameItemId                   = -1;
		public int         m_iPrevItemID                     = -1;
		public int         m_iPopup_Cnt                      = 0;

		/// <summary>
		/// The four start offsets stay at Vector3.zero until FirstInit assigns them. FirstInit puts
		/// them 1200 units above and below the origin and 800 units to the left and right.
		/// </summary>
		Vector3         m_vStartPosUp;
		Vector3         m_vStartPosDown;
		Vector3         m_vStartPosLeft;
		Vector3         m_vStartPosRight;

		bool            m_bisWaiting                      = false;

		public bool     m_bisStopMiddle                   = false;
		public bool     m_bisPopMove                      = false;
		public bool     m_bisFailed                       = false;
		string          m_sScore                          = string.Empty;
		string			m_sStarType						  = string.Empty;
		#region AskHeart Zone

		/// <summary>
		/// Starts empty rather than null, so it can be iterated or cleared before anything is
		/// added.
		/// </summary>
		private List<GameObject>       m_goAskHeartInst                  = new List<GameObject>();
		/// <summary>
		/// Same value as AskKeyPos: x 115, y -40, z -30. m_vInvitePos differs only in y, which is 0
		/// instead of -40.
		/// </summary>
		Vector3                        AskHeart_Pos                      = new Vector3(115.0f, -40.0f, -30.0f);

		int                     m_iRank                           = 0;
		tk2dUIItem              AK_ASK_BTN                        = null;

		#endregion
		#region Popup Reward
		string                  m_target_name                     = string.Empty;
		int                     m_irw_Point                       = 0;
		int Reward_Value = 0;
		#endregion		
		#region Popup AskHeartBack
		GameObject              m_goPopupBack;
		tk2dUIItem              AH_AskBtn                         = null;
		tk2dUIItem              AH_Close                          = null;

		GameObject              m_Inst_AskHeart_Btn               = null;
		GameObject              m_go_HAFriendBoard                = null;
		tk2dUIScrollableArea    m_HA_SA                           = null;

		/// <summary>
		/// The name and uid lists start null, unlike the GameObject lists above. They must be
		/// assigned before Count or indexing is used.
		/// </summary>
		List<string>            AskHeart_Name                     = null;
		List<string>            AskHeart_UID                      = null;
		int                     AskHeart_Cnt                      = 0;
		int                     Max_AskHeart_Cnt                  = 0;
		#endregion
		#region Popup AskKeyBack
		List<GameObject> m_goAskInst                    = new List<GameObject>();
		GameObject m_Inst_Ask_Btn                       = null;
		GameObject m_go_KAFriendBoard                   = null;
		tk2dUIScrollableArea m_KA_SA                    = null;

		tk2dUIItem m_AK_Close;

		Vector3 AskKeyPos                               = new Vector3(115.0f, -40.0f, -30.0f);
		List<string> AskKey_Name                        = null;
		List<string> AskKey_UID                         = null;
		int AskKey_Cnt                                  = 0;
		int Max_AskKey_Cnt                              = 0;
		
		#endregion

		#region Popup Choose Dragon
		tk2dUIItem m_CS_Dragon                          = null;
		tk2dUIItem m_CS_Close                           = null;
		#endregion

		#region Popup Communication Failure
		GameObject m_goCL_Close                         = null;
		tk2dUIItem m_CL_Close                           = null;
		tk2dUIItem m_CL_Retry                           = null;
		#endregion

		#region Popup Dragon Info
		tk2dUIItem m_Btn_DragonInfo                     = null;
		/// <summary>
		/// Dragon arrays hold 6 slots and egg arrays hold 5. The progress, level, star-count and
		/// image arrays below also have 6 slots, so one index 0 to 5 fits all dragon arrays, but
		/// only 0 to 4 fits the egg arrays.
		/// </summary>
		GameObject[] m_goDragon                         = new GameObject[6];
		GameObject[] m_goEgg                            = new GameObject[5];

		tk2dUIProgressBar[] m_Dragon_Progress           = new tk2dUIProgressBar[6];
		tk2dTextMesh[] m_Dragon_Level                   = new tk2dTextMesh[6];
		tk2dTextMesh[] m_Dragon_Star_Cnt                = new tk2dTextMesh[6];

		tk2dTextMesh[] m_EggLevel                       = new tk2dTextMesh[5];

		tk2dSprite[] m_Dragon_Img                       = new tk2dSprite[6];

		#endregion

		#region Popup Dragon Level Up
		tk2dSprite m_DL_DragonImg                       = null;
		tk2dTextMesh m_DL_DESText                       = null;
		GameObject m_DL_Check                           = null;
		GameObject m_goDL_Check                         = null;
		tk2dTextMesh m_DL_ButtonText                    = null;
		#endregion

		#region Popup Game Failed
		/// <summary>
		/// The target objects, check sprites, target images and target labels for this popup all
		/// have 4 slots, so a single index 0 to 3 addresses them in parallel.
		/// </summary>
		GameObject[] m_goTarget                         = new GameObject[4];
		tk2dSprite[] m_goFCheck                         = new tk2dSprite[4];

        tk2dSprite m_GF_TChkImg                         = null;

		tk2dTextMesh m_ScoreLabel                       = null;
		tk2dSprite[] m_spTargetImg                      = new tk2dSprite[4];
		tk2dTextMesh[] m_tmTarget                       = new tk2dTextMesh[4];
		bool    m_bisGameFailed                         = false;
		tk2dTextMesh m_GF_Jewel_Cnt                     = null;


		#endregion
		#region Popup Game_Success
		/// <summary>
		/// The success popup keeps 4 goal slots and 3 star slots. Star objects and star sprites
		/// share indices 0 to 2, and goal sprites, labels and objects share 0 to 3.
		/// </summary>
		tk2dSprite[] m_GS_GBImg                         = new tk2dSprite[4];
		tk2dTextMesh[] m_GS_SGLabel                     = new tk2dTextMesh[4];
		GameObject[] m_GS_Obj                           = new GameObject[4];
		GameObject[] GS_Succ_Star                       = new GameObject[3];
		tk2dSprite[] GS_Succ_Star_Spr                   = new tk2dSprite[3];
		tk2dTextMesh m_GS_GoalText;
		tk2dSprite m_GS_Target_Star                     = null;
		tk2dTextMesh m_GS_Succ_Label = null;
		#endregion
		#region Popup help received
		GameObject m_HR_Open                            = null;
		GameObject m_HR_Send                            = null;
		tk2dTextMesh m_HR_Name                          = null;
		#endregion
		#region Popup in_game_item
		bool m_bisInGameItem                            = false;
		tk2dSprite m_BI_Sprite                          = null;
		tk2dTextMesh    m_BI_ItemName                   = null;
		tk2dTextMesh m_BI_ItemDes                       = null;
		tk2dTextMesh m_BI_JewelCnt                      = null;
		tk2dUIItem m_BI_JewelBtn                        = null;
		tk2dTextMesh m_BI_Item_Price                    = null;
		tk2dUIItem m_BI_ItemBtn                         = null;
		tk2dUIItem m_BI_Close                           = null;
		#endregion
		#region Popup Inivite
		/// <summary>
		/// Both lists start empty and non-null. The invite name and uid lists further down start
		/// null.
		/// </summary>
		List<GameObject> m_goInviteInst                 = new List<GameObject>();
		List<GameObject> m_goICheck                     = new List<GameObject>();

		GameObject                  m_go_FriendBoard                = null;
		GameObject                  m_Res_Invite_Btn                = null;
		GameObject                  m_Inst_Invite_Btn               = null;
		tk2dUIScrollableArea        m_ISA                           = null;

		UI_Invite_Event             m_UIIE                          = null;
		tk2dTextMesh                m_IFName                        = null;

		/// <summary>
		/// Fixed bound of 50 set at declaration. Invite_Index has no initializer, so it starts at
		/// 0.
		/// </summary>
		int Max_Invite_index = 50;
		int Invite_Index;

		Vector3 m_vInvitePos                 = new Vector3(115.0f, 0.0f, -30.0f);

		List<string> Invite_Name             = null;
		List<string> Invite_UID              = null;
		#endregion 
		#region Popup item unlocked
		tk2dTextMesh m_IU_ItemName                      = null;
		tk2dTextMesh m_IU_ItemDes                       = null;
		tk2dSprite m_IU_ItemImg                         = null;
		GameObject m_go_ItemImg_Back                    = null;
		tk2dSprite m_IU_Item_Back                       = null;
		tk2dUIItem m_IU_Close                           = null;
		tk2dUIItem m_IU_Getitem                         = null;
		tk2dUIItem m_IU_Check                           = null;
		GameObject m_IU_go_Check                        = null;
		GameObject m_goIU_Check                         = null;
		#endregion
		#region Popup Message Center
		Pool        m_MC_Lobby_Face                     = null;
		tk2dUIScrollableArea m_MSA                      = null;

		GameObject m_go_MsgBoard                        = null;
		GameObject m_Res_MsgBtn                         = null;
		GameObject m_Inst_MsgBtn                        = null;
		List<GameObject> m_M_MsgBtn                     = new List<GameObject>();

		tk2dTextMesh m_M_MsgCnt                         = null;
		tk2dSprite m_MC_Title_Img                       = null;
		tk2dTextMesh     m_MC_Title_Text                = null;

		/// <summary>
		/// The five message dictionaries are created empty at declaration, so they are usable
		/// before FirstInit. Each pairs with a flag below that starts true.
		/// </summary>
		public Dictionary<string, string> m_dGLMsg      = new Dictionary<string, string>();
		public Dictionary<string, string> m_dKeyMsg     = new Dictionary<string, string>();
		public Dictionary<string, string> m_dSendMsg    = new Dictionary<string, string>();
		public Dictionary<string, string> m_dHeartMsg   = new Dictionary<string, string>();
		public Dictionary<string, string> m_dCoinMsg    = new Dictionary<string, string>();

		public bool m_bisGLive                      	= true;
		public bool m_bisKeyMsg                     	= true;
		public bool m_bisSendMsg                    	= true;
		public bool m_bisHeartMsg                   	= true;
		public bool m_bisCoinMsg                    	= true;
		/// <summary>
		/// Starts at -1, outside the zero-based range of any list index.
		/// </summary>
		public int m_iMC_click_Idx                  	= -1;
        tk2dTextMesh m_MC_Des_Text                      = null;
		GameObject m_goPicture;

		GameObject m_goCoinAccept_Btn                   = null;
		GameObject m_goGiveLives_Btn                    = null;
		GameObject m_goHammerHelp_Btn                   = null;
		GameObject m_goHeartAccept_Btn                  = null;
		GameObject m_goHeartHelp_Btn                    = null;

		tk2dUIItem m_Btn_Message                        = null;

		bool m_bisReq                                   = false;
		bool m_bisHeart                                 = false;
		bool m_bisCoin                                  = false;
		#endregion
		#region Popup nomorelife
		tk2dSprite m_ND_DragonImg                       = null;
		tk2dTextMesh m_ND_DESText                       = null;
		GameObject m_ND_Check                           = null;
		GameObject m_goND_Check                         = null;
		tk2dTextMesh m_ND_ButtonText                    = null;

		#endregion
		#region Popup No More Jewel
		tk2dUIItem m_go_NMJ_Shop                        = null;
		tk2dUIItem m_go_NMJ_Close                       = null;
		#endregion
		#region Popup No More Life
		tk2dUIItem m_NL_Close                           = null;
		tk2dUIItem m_NL_OK                              = null;
		GameObject m_goNML_Ask_Btn						= null;
		GameObject m_goNML_Buy_Heart                    = null;
		tk2dUIItem NML_Ask_Btn                          = null;
		tk2dUIItem NML_Buy_Heart                        = null;
		tk2dUIItem NML_Close                            = null;
		#endregion
		#region Op_ Pop up object
		GameObject m_goParent                           = null;

		tk2dTextMesh m_P_StageLabel                     = null;
		tk2dTextMesh m_P_TargetLabel                    = null;

		GameObject m_goBreathLock                       = null;
		GameObject m_goSpoonLock                        = null;

		/// <summary>
		/// Stars use 3 slots. The target-board and item arrays use 4, matching m_Item_Cost below,
		/// so item slot i lines up across check, buy, cancel, label, image and cost.
		/// </summary>
		GameObject[] m_P_Star                           = new GameObject[3];
		tk2dSprite[] m_P_Star_Img                       = new tk2dSprite[3];
		GameObject[] m_P_TB                             = new GameObject[4];
		tk2dSprite[] m_P_TB_Img                         = new tk2dSprite[4];
		tk2dTextMesh[] m_P_TB_Label                     = new tk2dTextMesh[4];
		GameObject[] m_P_ItemChk                        = new GameObject[4];
		GameObject[] m_P_ItemBuyBtn                     = new GameObject[4];
		GameObject[] m_P_ItemCancelBtn                  = new GameObject[4];
		tk2dTextMesh[] m_P_ItemLabel                    = new tk2dTextMesh[4];
		GameObject[] m_P_ItemImg                        = new GameObject[4];
		/// <summary>
		/// Two-element array, so only indices 0 and 1 are valid.
		/// </summary>
		GameObject[] m_goEvtNorBack                     = new GameObject[2];
		tk2dSprite m_pTargetStar                        = null;
		tk2dTextMesh m_tmCancel3                        = null;
		tk2dTextMesh m_tmCancel4                        = null;

		GameObject[] m_goXmsItmMark                     = new GameObject[4];
		#endregion
		/// <summary>
		/// Four costs, one per item slot of the 4-element item arrays above; all start at 0.
		/// </summary>
		int[] m_Item_Cost                               = new int[4];

		GameObject m_goXmsBack                          = null;

		/// <summary>
		/// Starts at 0.0.
		/// </summary>
		float m_fDisRate                                = 0.0f;

		#region Op_ Success Popup
		tk2dTextMesh m_SC_LevelLabel                    = null;
		tk2dTextMesh m_SC_ScoreLabel                    = null;

		tk2dTextMesh m_SC_Reward_Label                  = null;
		GameObject m_go_Reward_Coin                     = null;
		tk2dSprite m_SC_Reward_Coin_Img                 = null;
		GameObject m_go_Reward_Item                     = null;
		tk2dSprite m_SC_Reward_Item_Img                 = null;

		GameObject[] m_SC_Star                          = new GameObject[3];
		tk2dSprite[] m_SC_Star_Img                      = new tk2dSprite[3];
		GameObject m_goSC_Check                         = null;
		tk2dUIItem m_SC_Check                           = null;
		GameObject m_SC_goCheck                         = null;
		#endregion
		#region Op_ Share score_pass_friend popup
		GameObject m_SP_myParent                        = null;
		GameObject m_SP_friParent                       = null;

		GameObject m_goMyImg                            = null;
		GameObject m_goFriImg                           = null;
		tk2dTextMesh     m_SP_Title                     = null;
		tk2dTextMesh     m_SP_Des                       = null;
		tk2dTextMesh     m_SP_my_Name                   = null;
		tk2dTextMesh     m_SP_fri_Name                  = null;

		tk2dTextMesh m_SP_my_rank                       = null;
		tk2dTextMesh m_SP_fri_rank                      = null;

		/// <summary>
		/// Both positions start at Vector3.zero.
		/// </summary>
		Vector3 m_MyPos                                 = new Vector3();
		Vector3 m_FriPos                                = new Vector3();
		#endregion
		#region Op_ Stagefill
		private tk2dTextMesh             m_SF_Level_Label             = null;

		private GameObject[]             m_SF_Object                  = new GameObject[4];
		private tk2dSprite[]             m_SF_Tar_Img                 = new tk2dSprite[4];
		private tk2dSprite[]             m_SF_Tar_Chk                 = new tk2dSprite[4];
		private tk2dTextMesh[]           m_SF_Tar_Cnt                 = new tk2dTextMesh[4];
		#endregion

		/// <summary>
		/// Three slots, indices 0 to 2.
		/// </summary>
		GameObject[] m_goDummy                          = new GameObject[3];

		#region Op_ shop_coin
		bool m_bisCoinShop                              = false;
		tk2dUIItem m_Lobby_Coin                         = null;

		tk2dSprite m_BJ_Item_Img                        = null;
		tk2dTextMesh m_BJ_Item_Name                     = null;

		tk2dUIItem m_Lobby_Jewel                        = null;
		tk2dUIItem m_Lobby_Buy_Heart                    = null;
		#endregion
		#region Op_ shop_item
		GameObject m_goCheck                            = null;

		tk2dUIItem m_Item_Close                         = null;
		tk2dUIItem m_Item_Share                         = null;
		tk2dUIItem m_Item_Check                         = null;
		GameObject m_goSU_Check                         = null;
		tk2dTextMesh m_SU_ButtonText                    = null;
		#endregion

		#region Op_ shop_key
		GameObject m_KB_AskFriend                       = null;
		GameObject m_KB_BuyKey                          = null;
		GameObject m_KB_Open                            = null;
		tk2dUIItem m_KB_ITEM_BuyKey                     = null;
		tk2dUIItem m_KB_Open_Level                      = null;
		tk2dTextMesh m_KB_KeyTime                       = null;

		/// <summary>
		/// Created empty at declaration, so it is non-null before any popup setup.
		/// </summary>
		List<GameObject> m_KeyFriend                    = new List<GameObject>();

		tk2dTextMesh m_buy_Btn_Price                    = null;

		public bool m_bKeyUpdate                        = false;
		float m_fKeyTime                                = 0.0f;

		/// <summary>
		/// Time-related integers all start at 0.
		/// </summary>
		int m_iKey_time                                 = 0;
		int m_iKey_hour                                 = 0;
		int m_iKey_min                                  = 0;
		int m_iKey_sec                                  = 0;

		/// <summary>
		/// A parameterless DateTime is DateTime.MinValue and a parameterless TimeSpan is zero.
		/// Until they are assigned, any difference taken from these fields is measured from that
		/// minimum date.
		/// </summary>
		DateTime m_Date1                                = new DateTime();
		DateTime m_Date2                                = new DateTime();

		TimeSpan m_TSpan                                = new TimeSpan();

		int m_iSecond                                   = 0;

		string m_sDate                                  = string.Empty;

		int KeyCount                                    = 0;
		int Buy_Key_Price                               = 0;
		int m_iTBoxStage                                = 0;

		GameObject m_goKeyTimeObj                       = null;
		#endregion

		#region US_Static
		GameObject m_US_TouchToOpen                     = null;
		GameObject m_US_Des_Text                        = null;
		#endregion

		#region HowToPlay
		tk2dUIItem m_HTP_Close                          = null;
		tk2dUIItem m_HTP_L_Arrow                        = null;
		tk2dUIItem m_HTP_R_Arrow                        = null;

		/// <summary>
		/// Three navigation sprites and three page objects, so m_iPage, starting at 0, can index
		/// both in step within 0 to 2.
		/// </summary>
		tk2dSprite[] m_Navi                             = new tk2dSprite [3];
		GameObject[] m_goPage                           = new GameObject[3];

		int m_iPage                                     = 0;
		#endregion

		#region Quit_Level
		tk2dUIItem m_Quit_Close                         = null;
		tk2dUIItem m_Quit_EndGame                       = null;
		tk2dUIItem m_Quit_Cancel                        = null;
		#endregion

		#region Exit_game
		tk2dUIItem m_Exit_Close                         = null;
		tk2dUIItem m_Exit_Cancel                        = null;
		tk2dUIItem m_Exit_Game                          = null;
		#endregion

		#region XMAS_event
		tk2dUIItem m_XMAS_Close                         = null;
		tk2dUIItem m_XMAS_OK                            = null;
		#endregion

		#region NewYear_Event
		tk2dUIItem m_NY_OK                              = null;
		tk2dUIItem m_NY_Close                           = null;
		tk2dUIItem m_NY_Gift							= null;

		GameObject m_NY_Effect                          = null;
		Animator m_NY_Ani                               = null;
		GameObject m_NYgo_OK                            = null;
		GameObject m_NYgo_Gift                          = null;
		GameObject m_NY_ItemBox 						= null;
		#endregion

		#region Version Check
		tk2dUIItem m_VC_Btn_Store                       = null;
		tk2dUIItem m_VC_Btn_OK                          = null;
		tk2dTextMesh m_VC_Version_Text_1;
		tk2dTextMesh m_VC_Version_Text_2;

		#endregion

		#region DailyRoulette
		//Button
		tk2dUIItem m_DailyRoulette_Btn                  = null;
		tk2dUIItem m_DR_Btn_Close                       = null;
		tk2dUIItem m_DR_Btn_Spin                        = null;
		private BoxCollider m_DR_Btn_BC                 = null;

		//ViewObj
		GameObject m_GO_DR_Roullette                    = null;
		GameObject m_GO_DR_CashReward                   = null;
		GameObject m_GO_DR_FreeReward                   = null;
		GameObject m_GO_DR_Getitem                      = null;
		tk2dTextMesh m_TM_DR_ItemCount                  = null;

		//IconRoullet
		GameObject[] m_go_DR_FreeReward                 = null;
		GameObject[] m_go_DR_CashReward                 = null;
		GameObject m_go_DR_FreeSpin                     = null;
		GameObject m_go_DR_Jewel                        = null;

		public int          m_iItemType                 = 0;
		public int          m_iItemIdx                  = 0;
		public int			m_iItemCount                = 0;
		public int	        m_iViewItemCount            = 0;

		/// <summary>
		/// Public and null until assigned.
		/// </summary>
		public  XML_DailyReward[]	xmlData             = null;

		SmoothMoves.BoneAnimation m_DR_Effect_Point     = null;

		bool m_bDailyRoulette                           = false;
		#endregion

		GameObject m_goTemp                             = null;
		float m_fDBTime                                 = 0.0f;

		/// <summary>
		/// Public reward index starting at -1, below the first valid zero-based index.
		/// </summary>
		public int m_iReward_index                      = -1;
		List<GameObject> m_lLifeBtn                     = new List<GameObject>();
		
		/// <summary>
		/// Runs the one-time setup in a fixed order. The registry and the active list must exist
		/// before CreatePopup adds to PopupList. A second call builds a new empty registry, then
		/// adds all entries again.
		/// </summary>
		public void FirstInit()
		{
				// Starts the tween engine with all three boolean options on, before any popup
				// tween could be created.
				HOTween.Init( true, true, true );
		
				// Replaces any previous registry and active list with new empty ones, so
				// references held from before this call no longer reflect the manager's state.
				PopupList = new Dictionary<string, GameObject>();
				m_ActivePopup = new List<string>();
		
				// Offsets along a single axis each: 1200 vertical and 800 horizontal. They are set
				// here, not at declaration, so they stay zero until this method runs.
				m_vStartPosUp = new Vector3( 0, 1200, 0 );
				m_vStartPosDown = new Vector3( 0, -1200, 0 );
				m_vStartPosLeft = new Vector3( -800, 0, 0 );
				m_vStartPosRight = new Vector3( 800, 0, 0 );
		
				// Runs before CreatePopup, while PopupList is still empty.
				Popup_Buy_Life_init();
		
				// Registration and hiding happen last, after the registry, list and offsets above
				// are ready.
				CreatePopup();
		}
		
		/// <summary>
		/// 팝업생성
		/// </summary>
		public void CreatePopup()
		{
				// GameObject.Find only returns active objects. Each named popup must be active in
				// the scene when this runs, or a null is stored under its name. Dictionary.Add
				// throws ArgumentException on a repeated key, so calling CreatePopup twice on the
				// same registry fails at this first Add.
				m_goPopTemp = GameObject.Find( "Popup_AskHeartFriend" );
				PopupList.Add( "Popup_AskHeartFriend", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_AskKeyFriend" );
				PopupList.Add( "Popup_AskKeyFriend", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_commingsoon" );
				PopupList.Add( "Popup_commingsoon", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_connectionlost" );
				PopupList.Add( "Popup_connectionlost", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_Dragon_Info" );
				PopupList.Add( "Popup_Dragon_Info", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_Dragon_Lvup" );
				PopupList.Add( "Popup_Dragon_Lvup", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_Game_Failed" );
				PopupList.Add( "Popup_Game_Failed", m_goPopTemp );
		
		
				m_goPopTemp = GameObject.Find( "Popup_Game_Start" );
				PopupList.Add( "Popup_Game_Start", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_Game_Success" );
				PopupList.Add( "Popup_Game_Success", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_helpreceived" );
				PopupList.Add( "Popup_helpreceived", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_ingame_Item" );
				PopupList.Add( "Popup_ingame_Item", m_goPopTemp );
				
				m_goPopTemp = GameObject.Find( "Popup_Invite" );
				PopupList.Add( "Popup_Invite", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_itemunlocked" );
				PopupList.Add( "Popup_itemunlocked", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_messagecenter" );
				PopupList.Add( "Popup_messagecenter", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_NewDragon" );
				PopupList.Add( "Popup_NewDragon", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_nomorejewel" );
				PopupList.Add( "Popup_nomorejewel", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_nomorelife" );
				PopupList.Add( "Popup_nomorelife", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_OpenStage" );
				PopupList.Add( "Popup_OpenStage", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_Play" );
				PopupList.Add( "Popup_Play", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_SComplete" );
				PopupList.Add( "Popup_SComplete", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_scorepassed" );
				PopupList.Add( "Popup_scorepassed", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_SFailed" );
				PopupList.Add( "Popup_SFailed", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_shop_coin" );
				PopupList.Add( "Popup_shop_coin", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_shop_jewel" );
				PopupList.Add( "Popup_shop_jewel", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_shop_life" );
				PopupList.Add( "Popup_shop_life", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_stagecompleted" );
				PopupList.Add( "Popup_stagecompleted", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_stageunlock" );
				PopupList.Add( "Popup_stageunlock", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_unlocknextstage" );
				PopupList.Add( "Popup_unlocknextstage", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_UPassFriend" );
				PopupList.Add( "Popup_UPassFriend", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_HowToPlay" );
				PopupList.Add( "Popup_HowToPlay", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_Quit_Level" );
				PopupList.Add( "Popup_Quit_Level", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_Exit_Game" );
				PopupList.Add( "Popup_Exit_Game", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_NetworkLost" );
				PopupList.Add( "Popup_NetworkLost", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_XMAS_Event" );
				PopupList.Add( "Popup_XMAS_Event", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_newYear_event" );
				PopupList.Add( "Popup_newYear_event", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_Version_Check" );
				PopupList.Add( "Popup_Version_Check", m_goPopTemp );
		
				m_goPopTemp = GameObject.Find( "Popup_DailyRoulette" );
				PopupList.Add( "Popup_DailyRoulette", m_goPopTemp );
		
				// Copies the registry values into a new list before SetPopupObj runs. Entries
				// added to PopupList after this point are not in the copy, so the loop below does
				// not hide them.
				List<GameObject> goTempList = new List<GameObject>( PopupList.Values );
		
				// Runs while every registered popup is still active, before the loop below hides
				// them.
				SetPopupObj();
		
				// Hides each popup found above, so all of them start hidden. SetActive is called
				// on each stored value, so a popup that Find did not locate stops the loop at that
				// entry.
				for ( int i = 0; i < goTempList.Count; ++i )
				{
						goTempList[i].SetActive( false );
				}
        }
}
