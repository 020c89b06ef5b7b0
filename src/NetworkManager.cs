/*
 * Connects the game client to its HTTP game server and to the Facebook SDK, and runs the reply
 * handling for both. Each server request method builds a list of form keys plus a matching array
 * of values and starts the SendClientData coroutine. SendClientData posts the form, waits with a
 * timeout, decompresses the reply through the XML parser into Return_StringData, and passes it to
 * Set_Server_Logic. Set_Server_Logic picks a branch by the ServerLogic tag, parses the reply and
 * updates UI, popups or scene state. Facebook app-request dialogs sit in front of several calls:
 * their callbacks forward the dialog result text to the server, and some server replies open the
 * next dialog. FirstInit must run before any server reply arrives, because the parser it creates
 * is used for every reply.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using System.IO;
using Facebook;

public class NetworkManager : MonoBehaviour {
	private static NetworkManager m_inst = null;
	/// <summary>
	/// Lazy singleton access: an existing NetworkManager in the scene is reused, and only if none
	/// is found is a new GameObject created to hold one, so the first read can create an object.
	/// </summary>
	public static NetworkManager PTR{
		get
		{
			if(null == m_inst) {
				m_inst = FindObjectOfType(typeof(NetworkManager)) as NetworkManager;
			}
			if ( null == m_inst ) {
				GameObject obj = new GameObject("NetworkManager");
				m_inst = obj.AddComponent<NetworkManager>();
			}
			return m_inst;
		}
	}

	/// <summary>
	/// Created only by FirstInit; SendClientData and Set_Server_Logic dereference it for every
	/// successful reply, so FirstInit has to run before the first reply comes back.
	/// </summary>
	private XML_Parser m_Parser;

	#region Property

	/// <summary>
	/// Share link built by SetTimeStamp from the player's Facebook UID and the current timestamp.
	/// </summary>
	public string m_sNetworkActionLink = string.Empty;

	/// <summary>
	/// Static, so it is shared by every instance; set by a successful Facebook login and cleared by
	/// logout, and it decides whether GameStartSendMessage and Buy_Jewel talk to the server with an
	/// access token.
	/// </summary>
	public static bool m_bisLogin = false;
	/// <summary>
	/// Static gate read by Invite_Friends; when false the invite dialog is skipped entirely.
	/// </summary>
	public static bool m_bisNetwork = true;

	private bool m_bPrevNetwork = false;
	private bool m_bNetworkChange = false;
	private float m_pingLoopTime = 1f;
	private float m_PingTimeOut = 2f;
	private bool m_bisChkNet = true;
	
	// http transmit form data
	private WWWForm m_form;
	
	/// <summary>
	/// These four fields record the tag, URL, keys and values of the most recent SendClientData
	/// call; each new call overwrites them.
	/// </summary>
	public ServerLogic m_DCServerLogic;
	public string m_DCServerURL;
	public List<string> m_DCSendData;
	public string[] m_DCForm;

	private int m_iIndex = 0;

	// NetWork TimeStamp
	public int m_iNetTimeStamp;

	// NetWork Variables
	private float m_fPingTime = 0f;
	private float m_fPTime = 0f;
	private Ping ping;

	// Player Facebook Connect Status
	public bool m_bisFBConn;

	// Set Time From Server
	public DateTime m_DT_NetTime;

	// Game Server Connect status
	public bool m_bisServerConn;

	// Connect Check Time
	private float m_fConnTime;

	/// <summary>
	/// Index stored by GetFriendCoin; within this class it is only written.
	/// </summary>
	public ServerLogic m_serverLogic;

	public eNetStart m_eNetStart = eNetStart.NONE;

	#endregion
	#region Player Facebook Data

	// Player Data Idx
	public string m_sUID = string.Empty;
	public string Access_Token = string.Empty;

	// Friend Data
	public Dictionary<string ,string> m_All_Friend_UID_List = new Dictionary<string, string>();
	/// <summary>
	/// Friends not yet in the game; the invite, key-request and heart-request flows take batches of
	/// up to 50 from the front of this list and remove each batch once its dialog succeeds.
	/// </summary>
	public List<string> m_GameFriendList = new List<string>();
	public List<string> m_NotGameFriendList = new List<string>();
	public List<string> m_Invite_FriendList = new List<string>();
	public List<string> m_Heart_FriendList = new List<string>();

	/// <summary>
	/// Decompressed body of the latest server reply; Set_Server_Logic reads it right after
	/// SendClientData stores it, so a later reply replaces it.
	/// </summary>
	public string Return_StringData = string.Empty;
	/// <summary>
	/// The cid value passed to the latest Buy_Jewel call, stored even when no request is sent for
	/// an unknown device.
	/// </summary>
	public string m_sCID = string.Empty;

	#endregion

	// Internet Connect Check
	public void CheckNetStatus()
	{
		// Starts a polling loop that asks the plugin for network status at once and then every two
		// seconds.
		StartCoroutine(NetworkTest());
	}
	
	/// <summary>
	/// m_bisLoop is never cleared inside the loop, so polling continues until Unity stops this
	/// component's coroutines, for example when the object is disabled or destroyed.
	/// </summary>
	IEnumerator NetworkTest()
	{
		bool m_bisLoop = true;
		
		Plugin_Manager.PTR.CheckNetworkStatus();
		yield return null;
		
		while(m_bisLoop)
		{
			Plugin_Manager.PTR.CheckNetworkStatus();
			yield return new WaitForSeconds(2);
		}
	}
	
	/// <summary>
	/// Must run before any server reply is handled; see m_Parser.
	/// </summary>
	public void FirstInit()
	{
		m_Parser = new XML_Parser();
	}

	#region Facebook connect & login & player data receive

	// Init Facebook SDK
	public void FB_Init()
	{
		// The loading indicator stays up until the SDK calls FB_Init_CallBack.
		UIManager.PTR.ShowLoading(true);
		FB.Init(FB_Init_CallBack);
	}
	
	// Init Facebook callback function
	public void FB_Init_CallBack()
	{
		UIManager.PTR.ShowLoading(false);
		// Auto login happens only when the stored preference equals exactly 1; any other value
		// leaves the login button to the player.
		if (AESPlayerPrefs.GetInt("Player_Auto_Login") == 1) {
			Facebook_Login ();
		}
	}
	
	// Login facebook
	public void Facebook_Login()	
	{
		UIManager.PTR.ShowLoading(true);
		// Requests the email and publish_actions permissions; Login_Callback receives the outcome.
		FB.Login("email,publish_actions", Login_Callback);
	}
	
	// Login callback function
	void Login_Callback(FBResult result)
	{
		UIManager.PTR.ShowLoading(false);
		// A non-null Error only logs; the login state stays as it was.
		if(result.Error != null) {
			Debug.Log("페이스북 로그인 에러 : " + result.Error);
		} else {
			// A result text containing "cancelled", "error" or "false" anywhere is treated as a
			// failed login and changes nothing.
			if(result.Text.Contains("cancelled") || result.Text.Contains("error") || result.Text.Contains("false")) {

			} else {
				// Only here does the class learn the player's UID and access token, which almost
				// every later server request sends as access_token.
				m_bisLogin = true;
				m_sUID = FB.UserId;
				Access_Token = FB.AccessToken;
				UIManager.PTR.Hide_login_Btn();
			}
		}
	}
	
	// 페이스 북 로그아 웃
	public void Facebook_Logout()
	{
		// Clears the local flag, but Access_Token and m_sUID keep their old values.
		FB.Logout();
		m_bisLogin = false;
	}
	
	// 접속 후 최초 플레이어 정보 리시브
	public void GetPlayerData()
	{
		// Reply is routed to the FIRST_START branch, which loads game data and picks the first
		// scene.
		List<string> m_sendData = new List<string>();
		
		m_sendData.Add("access_token");
		m_sendData.Add("device");
		m_sendData.Add("version");
		
		StartCoroutine(SendClientData(ServerLogic.FIRST_START, 
		   "https://game-server.example/pigdragon/m_xml_gameinfo.php", 
		   m_sendData, 
		   new string[] { Access_Token , Main.PTR.m_sDevice, "148" }));
	}

	#endregion

	#region Connect Function

	/// <summary>
	/// Shared transport for every server call in this class. Form must hold at least SendData.Count
	/// values because they are paired by index (key i gets value i); extra values are ignored and
	/// too few throw IndexOutOfRangeException. The reply is handled only through Set_Server_Logic.
	/// </summary>
	public IEnumerator SendClientData(ServerLogic s_Logic,
	                                  string ServerURL,
	                                  List<string> SendData,
	                                  params string[] Form)
	{
		float m_fNetTime = 0;
		string Data = string.Empty;
		// The form is held in a shared field and rebuilt on each call.
		m_form = new WWWForm();
		
		WWW www = null;
		
		// Goes through PTR rather than this instance, so the record lands on the singleton.
		PTR.m_DCServerLogic = s_Logic;
		PTR.m_DCServerURL = ServerURL;
		PTR.m_DCSendData = SendData;
		PTR.m_DCForm = Form;
		
		// Hidden again in Set_Server_Logic on a successful reply; the timeout and error paths
		// below end the coroutine without reaching it.
		UIManager.PTR.ShowLoading(true);
		
		// Example: keys ["device","version"] with values ["ios","148"] add two fields, device=ios
		// and version=148.
		for (int i = 0; i < SendData.Count; i ++) {
			m_form.AddField(SendData[i], Form[i]);
		}

		www = new WWW(ServerURL, m_form);
		// Polled once per frame; m_fNetTime adds up frame times, so after more than 8 seconds of
		// waiting the request is disposed and the connection-lost popup is shown instead of any
		// reply handling.
		while (!www.isDone) {
			m_fNetTime += Time.deltaTime;
			if (m_fNetTime > 8) {
				www.Dispose();
				PopupManager.PTR.ShowConnectLostPopup();
				yield break;
			}
			yield return null;
		}
		
		// Any non-empty error string ends the request with the connection-lost popup; only
		// error-free replies are decompressed and dispatched.
		if(www.error != null && www.error.Length > 0) {
			Debug.Log ("네트워크 에러 : " + www.error);
			www.Dispose();
			PopupManager.PTR.ShowConnectLostPopup();
			yield break;
		} else {
			Data = m_Parser.DecompressData(www);
			Return_StringData = Data;
			Set_Server_Logic(s_Logic);
		}
	}

	#endregion

	/// <summary>
	/// Dispatches a finished reply by its request tag. Most branches hand Return_StringData to a
	/// matching parser method and then refresh UI or change scene; the INVITE, KEY_REQUEST and
	/// ASK_HEART branches instead open the next Facebook dialog for the following batch of up to 50
	/// non-game friends. Tags with no branch, such as COUPON, only get the loading indicator
	/// hidden.
	/// </summary>
	void Set_Server_Logic(ServerLogic m_logic)
	{
		int iindex = 0;
		
		UIManager.PTR.ShowLoading(false);
		
		switch (m_logic) {
			
		case ServerLogic.VERSION_CHECK:
			// Only parses; any follow-up happens inside the parser.
			m_Parser.Parse_Version_Check(Return_StringData);
			break;
		
		case ServerLogic.FIRST_START:
			GameDataManager.PTR.LoginLoadGameData(Return_StringData);

			// In the Windows editor, the raw first-start reply is also written to a fixed file on
			// drive D, replacing any earlier copy.
			if(Application.platform == RuntimePlatform.WindowsEditor) {
				System.IO.File.Delete("D:\\test.xml");
				System.IO.File.WriteAllText("D:\\test.xml", Return_StringData);
			}

			// These player-state setters run after LoginLoadGameData, so they read the data just
			// loaded from this reply.
			PlayerManager.PTR.SetPlayerTutorial_Data();
			PlayerManager.PTR.SetView_IntroTutorial_Data();
			PlayerManager.PTR.SetView_NewDragon_Data();
			PlayerManager.PTR.SetView_NewItem_Data();

			// A player at game level 1 is sent to the intro scene with Player_Intro set to 1; any
			// other level clears local data and goes to the lobby with Player_Intro set to 2.
			if (GameDataManager.PTR.GetPlayerGameLevel() == 1) {
				AESPlayerPrefs.SetInt("Player_Intro", 1);
				UIManager.PTR.SetLogin_Loading(false);
				Main.PTR.ChangeGameStatus(IntroScene.OBJ);
			} else {
				AESPlayerPrefs.SetInt("Player_Intro", 2);
				UIManager.PTR.SetLogin_Loading(false);
				LocalDataManager.PTR.ClearData();
				Main.PTR.ChangeGameStatus(LobbyScene.OBJ);
			}
			break;

		case ServerLogic.GAME_START:
			m_Parser.Parse_Game_Start(Return_StringData);
			Main.PTR.ChangeGameStatus(InGameScene.OBJ);
			break;

		case ServerLogic.GAME_END:
			m_Parser.Parse_Game_End(Return_StringData);
			// Flags the friend view for refresh before the lobby scene is entered.
			UIManager.PTR.m_bFriendUpdate = true;

			PopupManager.PTR.GetKeyBoxTime();
			PopupManager.PTR.m_bisPopMove = false;

			Main.PTR.ChangeGameStatus(LobbyScene.OBJ);
			break;

		case ServerLogic.BUY_COIN:
			m_Parser.Parse_Buy_Coin(Return_StringData);
			UIManager.PTR.ShowPlayerCoinUI();
			UIManager.PTR.ShowPlayerJewelUI();
			break;
			
		case ServerLogic.BUY_LIFE:
			m_Parser.Parse_Buy_Life(Return_StringData);
			// The heart and jewel counters are redrawn only while the lobby is the current game
			// state; elsewhere the parsed values wait for the next refresh.
			if(Main.PTR.GS == LobbyScene.OBJ) {
				UIManager.PTR.ShowPlayerHeartUI();
				UIManager.PTR.ShowPlayerJewelUI();
			}
			break;
			
		case ServerLogic.BUY_JEWEL:
			m_Parser.Parse_Buy_Jewel(Return_StringData);
			if(Main.PTR.GS == LobbyScene.OBJ) {
				UIManager.PTR.ShowPlayerJewelUI();
			}
			break;

		case ServerLogic.INVITE:
			// Sends at most the first 50 non-game friends. Example: 120 friends gives a batch of
			// 50; after a successful dialog InviteFriend_callback removes those 50 and posts to
			// the server, whose reply comes back here with 70 left, then 20, then an empty list
			// that closes the invite popup.
			List<string> m_invite = new List<string>();
			if(m_NotGameFriendList.Count > 0)
			{
				
				// Exactly 50 takes the else branch, which copies all 50 as well.
				if(m_NotGameFriendList.Count > 50){
					for(int i = 0 ; i < 50  ; i++) {
						m_invite.Add(m_NotGameFriendList[i]);
					}
				}
				else
				{
					for(int i = 0 ; i < m_NotGameFriendList.Count ; i++) {
						m_invite.Add(m_NotGameFriendList[i]);
					}
				}
				
				string[] m_FbInvite = m_invite.ToArray();
				Invite_Friends(m_FbInvite);
			} else {
				PopupManager.PTR.Hide_Invite_Popup();
			}
			// Reset on both paths, so it is cleared whether or not another dialog opens.
			PopupManager.PTR.m_bisStopMiddle = false;
			break;

		case ServerLogic.KEY_REQUEST:
			// Same batch-of-50 loop as INVITE, driven by Key_Request_Callback, which trims the
			// list and sends the reply that lands here.
			List<string> m_requset = new List<string>();
			if(m_NotGameFriendList.Count > 0)
			{
				
				if(m_NotGameFriendList.Count > 50){
					for(int i = 0 ; i < 50  ; i++) {
						m_requset.Add(m_NotGameFriendList[i]);
					}
				}
				else
				{
					for(int i = 0 ; i < m_NotGameFriendList.Count ; i++) {
						m_requset.Add(m_NotGameFriendList[i]);
					}
				}
				
				string[] m_Req = m_requset.ToArray();
				Key_Request_FB(m_Req);
			} else {
				// Unlike INVITE, the stop flag is reset only when no friends remain.
				PopupManager.PTR.m_bisStopMiddle = false;
				PopupManager.PTR.Hide_KeyAsk_Popup();
			}
			break;

		case ServerLogic.HEART_SEND:
			// No reply parsing; the message-center entry at the clicked index is resolved.
			PopupManager.PTR.MessageCallBack(PopupManager.PTR.m_iMC_click_Idx);
			break;

		case ServerLogic.HEART_ACCEPT:
			m_Parser.Parse_Heart_Accept(Return_StringData);
			PopupManager.PTR.MessageCallBack(PopupManager.PTR.m_iMC_click_Idx);
			UIManager.PTR.ShowPlayerHeartUI();
			break;

		case ServerLogic.COIN_ACCEPT:
			m_Parser.Parse_Coin_Accept(Return_StringData);
			PopupManager.PTR.MessageCallBack(PopupManager.PTR.m_iMC_click_Idx);
			UIManager.PTR.ShowPlayerCoinUI();
			break;

		case ServerLogic.REFRESH_MC:
			PopupManager.PTR.Show_Popup("Popup_messagecenter", Popup_SP.LEFT, false);
			break;

		case ServerLogic.RANK_FRI_COIN:
			m_Parser.Parse_Coll_Coin(Return_StringData);
			UIManager.PTR.ShowPlayerCoinUI();
			// Chains into the heart dialog for the same ranked friend right after the coin reward
			// is applied.
			UIManager.PTR.GetFriendHeart(UIManager.PTR.m_iRankIndex);
			break;

		case ServerLogic.RANK_FRI_HEART:
			// Uses the same m_iFHIndex that GetFriendHeart read when it opened the dialog, so that
			// index must not change while the request is pending.
			GameDataManager.PTR.SetFriendSendable(UIManager.PTR.m_iFHIndex);
			UIManager.PTR.SetFriendHeartButton();
			break;

		case ServerLogic.ASK_HEART:
			// Same batch-of-50 loop as INVITE, driven by Heart_Request_Callback.
			List<string> m_ask_heart = new List<string>();
			if(m_NotGameFriendList.Count > 0)
			{
				if(m_NotGameFriendList.Count > 50){
					for(int i = 0 ; i < 50  ; i++) {
						m_ask_heart.Add(m_NotGameFriendList[i]);
					}
				}
				else
				{
					for(int i = 0 ; i < m_NotGameFriendList.Count ; i++) {
						m_ask_heart.Add(m_NotGameFriendList[i]);
					}
				}
				
				string[] m_AskFriend = m_ask_heart.ToArray();
				Heart_Request_FB(m_AskFriend);
			} else {
				PopupManager.PTR.Hide_AskFriend_Btn();
			}
			break;

		case ServerLogic.BUY_ONETIME_ITEM:
			m_Parser.Parse_Ingame_Move(Return_StringData);
			PopupManager.PTR.Hide_Popup("Popup_Game_Failed", Popup_SP.NONE);
			break;

		case ServerLogic.BUY_ITEM:

			break;

		case ServerLogic.BUY_PLAY_SPOON:
			m_Parser.Parse_Buy_Coin_Item(Return_StringData);
			PopupManager.PTR.SetPlaySpoon();
			break;

		case ServerLogic.BUY_COIN_ITEM:

			break;

		case ServerLogic.LEVEL_OPEN:
			m_Parser.Parse_Level_Open(Return_StringData);
			// Example: current stage 4 is greater than 3, so the key-box popup is cleared; stages
			// 3 and below close the level-open popup instead.
			iindex = GameDataManager.PTR.GetCurrStage();
			if(iindex > 3) {
				PopupManager.PTR.ClearKeyBoxPopup();
			} else {
				PopupManager.PTR.Hide_LevelOpen_Popup();
			}
			break;

		case ServerLogic.BUY_KEY:
			m_Parser.Parse_Buy_Key(Return_StringData);
			PopupManager.PTR.SetKeyBoxPopupData();
			UIManager.PTR.ShowPlayerJewelUI();
			UIManager.PTR.SetStageKeyBoxData();
			break;

		case ServerLogic.KEY_SEND:
			PopupManager.PTR.MessageCallBack(PopupManager.PTR.m_iMC_click_Idx);
			break;

		case ServerLogic.FREEKEY:
			m_Parser.Parse_FreeKey(Return_StringData);
			UIManager.PTR.SetStageKeyBoxData();
			break;

		case ServerLogic.USE_INGAME_ITEM:
			m_Parser.Parse_Use_InGame_Item(Return_StringData);
			UIManager.PTR.Set_InGame_ItemUI();
			break;
		
		case ServerLogic.BUY_INGAME_ITEM:
			m_Parser.Parse_Buy_InGame_Item(Return_StringData);
			UIManager.PTR.Set_InGame_ItemUI();
			// Item UI is redrawn with the parsed data before the selection is reset and the item
			// popup closed.
			UIManager.PTR.ResetItemData();
			PopupManager.PTR.Hide_Popup("Popup_ingame_Item", Popup_SP.RIGHT);
			break;

		case ServerLogic.NEWYEAR_EVENT:
			m_Parser.Parse_NewYear_Event(Return_StringData);
			PopupManager.PTR.ChangeEventData();
			break;

		case ServerLogic.DAILY_ROULETTE:
			m_Parser.Parse_Daily_Roulette_Event(Return_StringData);
			break;
		}
	}
	
	#region Server Data Process

	// Check Version
	public void CheckGameVersion()
	{
		List<string> m_sendData = new List<string>();
		
		m_sendData.Add("device");
		m_sendData.Add("version");
		
		StartCoroutine(SendClientData(ServerLogic.VERSION_CHECK, 
		                              "https://game-server.example/pigdragon/m_xml_version.php", 
		                              m_sendData, 
		                              new string[] { Main.PTR.m_sDevice, "148" }));
	}
	
	// Game Start To Server
	public void GameStartSendMessage(int gid, int itemUse)
	{
		// Without a Facebook login the game starts locally and no server request is made.
		if (!m_bisLogin) {
			Main.PTR.ChangeGameStatus(InGameScene.OBJ);
			return;
		}

		string[] itemData = new string[4];

		// Each of the three start-item flags sends a fixed item value ("9", "10" or "11") when set
		// and "0" when not.
		if (PlayerManager.PTR.m_bStageItem_1) {
			itemData[0] = "9";
		} else {
			itemData[0] = "0";
		}

		if (PlayerManager.PTR.m_bStageItem_2) {
			itemData[1] = "10";
		} else {
			itemData[1] = "0";
		}

		if (PlayerManager.PTR.m_bStageItem_3) {
			itemData[2] = "11";
		} else {
			itemData[2] = "0";
		}

		List<string> m_sendData = new List<string>();
		
		m_sendData.Add("access_token");
		m_sendData.Add("device");
		m_sendData.Add("gid");
		m_sendData.Add("start_item_1");
		m_sendData.Add("start_item_2");
		m_sendData.Add("start_item_3");
		
		StartCoroutine(SendClientData(ServerLogic.GAME_START, 
		   "https://game-server.example/pigdragon/m_xml_game_start.php", 
		   m_sendData, 
		   new string[] { Access_Token, Main.PTR.m_sDevice, 
								  gid.ToString(), itemData[0],
								  itemData[1], itemData[2] }));
	}
	
	// Game End To Server
	public void GameEndSendServer(int gid, int score, string result, string SessionKey, int star_point)
	{
		// Friend UIDs are joined with commas and no trailing comma; for ["a","b","c"] Users
		// becomes "a,b,c", and an empty list sends an empty string.
		List<string> User = GameDataManager.PTR.GetFriendFriendUID();
		
		string Users = string.Empty;
		
		for(int i = 0 ; i < User.Count ; i++) {
			if(i < User.Count - 1) {
				Users += User[i] + ",";
			} else {
				Users += User[i];
			}
		}
		
		List<string> m_sendData = new List<string>();
		
		m_sendData.Add("access_token");
		m_sendData.Add("device");
		
		m_sendData.Add("gid");
		m_sendData.Add("result");
		m_sendData.Add("score");
		m_sendData.Add("session_key");
		m_sendData.Add("star_point_gain");
		m_sendData.Add("app_users");
		
		StartCoroutine(SendClientData(ServerLogic.GAME_END, 
		   "https://game-server.example/pigdragon/m_xml_game_end.php", 
		   m_sendData, 
		   new string[] { Access_Token, Main.PTR.m_sDevice, 	
								   gid.ToString(),
								   result,
								   score.ToString(),
								   SessionKey,
								   star_point.ToString(),
			               Users }));
	}
	
	#endregion
	
	#region Message Center

	public void Refresh_Message()
	{
		List<string> m_sendData = new List<string>();
		
		m_sendData.Add("access_token");
		m_sendData.Add("device");
		// The zip field is always sent as "0"; the reply only reopens the message-center popup.
		m_sendData.Add("zip");
		
		StartCoroutine(SendClientData(ServerLogic.REFRESH_MC, 
		   "https://game-server.example/pigdragon/m_xml_mc.php", 
		   m_sendData, 
		   new string[] { Access_Token, Main.PTR.m_sDevice, "0"}));
	}

	#endregion

	#region Buy Item
	
	/// <summary>
	/// Same exchange endpoint as lives, keys and items; the target_item value tells the server
	/// which one.
	/// </summary>
	public void Call_BuyCoin(string lid)
	{
		List<string> m_sendData = new List<string>();

		m_sendData.Add("access_token");
		m_sendData.Add("device");
		m_sendData.Add("target_item");
		m_sendData.Add("target_id");
				
		StartCoroutine(SendClientData(ServerLogic.BUY_COIN, 
		  "https://game-server.example/pigdragon/m_xml_exchange_credit.php", 
		  m_sendData, 
		  new string[] { Access_Token, Main.PTR.m_sDevice, "coin", lid }));
	}
	
	public void Call_BuyLife(string lid)
	{
		List<string> m_sendData = new List<string>();

		m_sendData.Add("access_token");
		m_sendData.Add("device");
		m_sendData.Add("target_item");
		m_sendData.Add("target_id");
				
		StartCoroutine(SendClientData(ServerLogic.BUY_LIFE, 
		  "https://game-server.example/pigdragon/m_xml_exchange_credit.php", 
		  m_sendData, 
		  new string[] { Access_Token, Main.PTR.m_sDevice, "life", lid }));
	}
	

	/// <summary>
	/// Posts a store purchase for verification. The form keys depend on the device string and login
	/// state: "android" adds signature and signed_data, "ios" adds iap_item and receipt, "aws" adds
	/// only receipt and does not send Data3. Any other device string sends nothing.
	/// </summary>
	public void Buy_Jewel(string Data1, string Data2, string Data3 = "")
	{
		m_sCID = Data1;
		List<string> m_sendData = new List<string>();
		
		// Without login the access_token key is left out, and each branch below also leaves
		// Access_Token out of the values so keys and values stay aligned by index.
		if(m_bisLogin) {
			m_sendData.Add("access_token");
		}
		m_sendData.Add("device");
		m_sendData.Add("cid");
		
		if (Main.PTR.m_sDevice.Equals("android"))
		{
			m_sendData.Add("signature");
			m_sendData.Add("signed_data");

			if(m_bisLogin) {
				StartCoroutine(SendClientData(ServerLogic.BUY_JEWEL, "https://game-server.example/pigdragon/m_xml_buy_jewel.php", m_sendData, new string[] { Access_Token, Main.PTR.m_sDevice, Data1, Data2, Data3 }));
			} else {
				// Only Android without login uses the separate _nf endpoint; iOS and aws post to
				// the same endpoint either way.
				StartCoroutine(SendClientData(ServerLogic.BUY_JEWEL, "https://game-server.example/pigdragon/m_xml_buy_jewel_nf.php", m_sendData, new string[] { Main.PTR.m_sDevice, Data1, Data2, Data3 }));
			}
		}
		else if (Main.PTR.m_sDevice.Equals("ios"))
		{
			m_sendData.Add("iap_item");
			m_sendData.Add("receipt");

			if(m_bisLogin) {
				StartCoroutine(SendClientData(ServerLogic.BUY_JEWEL, "https://game-server.example/pigdragon/m_xml_buy_jewel.php", m_sendData, new string[] { Access_Token, Main.PTR.m_sDevice, Data1, Data2, Data3 }));			
			} else {
				StartCoroutine(SendClientData(ServerLogic.BUY_JEWEL, "https://game-server.example/pigdragon/m_xml_buy_jewel.php", m_sendData, new string[] { Main.PTR.m_sDevice, Data1, Data2, Data3 }));			
			}

		} 
		else if (Main.PTR.m_sDevice.Equals("aws"))
		{
			m_sendData.Add("receipt");
			
			if(m_bisLogin) {
				StartCoroutine(SendClientData(ServerLogic.BUY_JEWEL, "https://game-server.example/pigdragon/m_xml_buy_jewel.php", m_sendData, new string[] { Access_Token, Main.PTR.m_sDevice, Data1, Data2 }));			
			} else {
				StartCoroutine(SendClientData(ServerLogic.BUY_JEWEL, "https://game-server.example/pigdragon/m_xml_buy_jewel.php", m_sendData, new string[] { Main.PTR.m_sDevice, Data1, Data2 }));			
			}
		} 
	}
	
	#endregion
	
	#region Friends

	/// <summary>
	/// Opens a Facebook app-request dialog for the given UIDs; the server is contacted only from
	/// InviteFriend_callback after a successful dialog.
	/// </summary>
	public void Invite_Friends(string[] Friend)
	{
		if (!m_bisNetwork) {
			return;
		}
		UIManager.PTR.ShowLoading(true);
		FacebookDelegate fd = InviteFriend_callback;
		FB.AppRequest("Pig&Dragon Invite Message", Friend, null, null, null, string.Empty, string.Empty, fd);
	}

	private void InviteFriend_callback(FBResult result)
	{
		UIManager.PTR.ShowLoading(false);
		if(result.Error != null) {
			// A dialog error discards the whole pending invite list, so the batch loop stops.
			m_NotGameFriendList.Clear();
		} else {
			// A cancelled dialog keeps the list unchanged, so the same batch is offered the next
			// time.
			if(result.Text.Contains("cancelled") || result.Text.Contains("error")) {
				// 페이스 북 창 닫기 버튼
			} else {
				// Removes the batch that was just sent: with more than 50 the first 50 are dropped
				// one by one from the front, otherwise the list was sent whole and is cleared.
				if(m_NotGameFriendList.Count > 50){
					for(int i = 0 ; i < 50 ; i ++){
						m_NotGameFriendList.RemoveAt(0);
					}
				}
				else
				{
					m_NotGameFriendList.Clear();
				}

				List<string> m_sendData = new List<string>();
				
				m_sendData.Add("access_token");
				m_sendData.Add("device");
				m_sendData.Add("ids");
				
				StartCoroutine(SendClientData(ServerLogic.INVITE, 
				  "https://game-server.example/pigdragon/m_invite.php", 
				  m_sendData, 
				  new string[] { Access_Token, Main.PTR.m_sDevice, JSON_Parser.JSON_INVITE_DATA(result.Text) }));
			}
		}
	}
	
	/// <summary>
	/// Recipients are the keys of the give-lives message dictionary, copied into an array in its
	/// enumeration order.
	/// </summary>
	public void GiveLives_FB()
	{
		UIManager.PTR.ShowLoading(true);
		
		string[] m_FriendList = new string[PopupManager.PTR.m_dGLMsg.Count];
		PopupManager.PTR.m_dGLMsg.Keys.CopyTo(m_FriendList, 0);
		
		FacebookDelegate fd = GiveLives_Callback;
		FB.AppRequest("Give Lives", m_FriendList, null, null, null, string.Empty, string.Empty, fd);
	}

	private void GiveLives_Callback(FBResult result)
	{
		if(result.Error != null) {
			UIManager.PTR.ShowLoading(false);
		} else {
			if(result.Text.Contains("cancelled") || result.Text.Contains("error")) {
				UIManager.PTR.ShowLoading(false);
			} else {
				UIManager.PTR.ShowLoading(false);
				// Success only resolves the clicked message-center entry; no server request
				// follows this dialog.
				PopupManager.PTR.MessageCallBack(PopupManager.PTR.m_iMC_click_Idx);
			}
		}
	}

	/// <summary>
	/// Recipients are the keys of the send-message dictionary; on success the callback forwards the
	/// dialog result to the server as a normal send.
	/// </summary>
	public void Heart_Help_FB()
	{
		UIManager.PTR.ShowLoading(true);
		
		string[] m_FriendList = new string[PopupManager.PTR.m_dSendMsg.Count];
		PopupManager.PTR.m_dSendMsg.Keys.CopyTo(m_FriendList, 0);
		
		FacebookDelegate fd = Heart_Help_callback;
		FB.AppRequest("Send Heart", m_FriendList, null, null, null, string.Empty, string.Empty, fd);
	}

	private void Heart_Help_callback(FBResult result)
	{
		UIManager.PTR.ShowLoading(false);
		if(result.Error != null) {
			UIManager.PTR.ShowLoading(false);
		} else {
			if(result.Text.Contains("cancelled") || result.Text.Contains("error")) {
				UIManager.PTR.ShowLoading(false);
			} else {
				List<string> m_sendData = new List<string>();
				
				m_sendData.Add("access_token");
				m_sendData.Add("device");
				m_sendData.Add("recvURL");
				m_sendData.Add("sendtype");

				StartCoroutine(SendClientData(ServerLogic.HEART_SEND, 
				  "https://game-server.example/pigdragon/m_item_send.php", 
				  m_sendData, 
				  new string[] { Access_Token, Main.PTR.m_sDevice, result.Text, "normal"}));
			}
		}
	}

	public void Heart_Accept_FB()
	{
		string sUids = string.Empty;
		// UIDs of pending heart gifts are joined with commas, e.g. keys "x","y" become "x,y"; with
		// no keys an empty uids value is sent.
		List<string> m_sendGetData = new List<string>(PopupManager.PTR.m_dHeartMsg.Keys);
		
		for(int i = 0 ; i < m_sendGetData.Count ; i ++) {
			if(i == m_sendGetData.Count - 1) {
				sUids += m_sendGetData[i];
			} else {
				sUids += (m_sendGetData[i] + ",");
			}
		}	
		
		List<string> m_sendData = new List<string>();
		
		m_sendData.Add("access_token");
		m_sendData.Add("device");
		m_sendData.Add("uids");
		m_sendData.Add("gift_type");

		StartCoroutine(SendClientData(ServerLogic.HEART_ACCEPT, 
		  "https://game-server.example/pigdragon/m_xml_accept_gift.php", 
		  m_sendData, 
		  new string[] { Access_Token, Main.PTR.m_sDevice, sUids, "life" }));
	}

	public void Coin_Accept_FB()
	{
		string sUids = string.Empty;
		// Same comma join as Heart_Accept_FB but over coin-gift keys, posted with gift_type
		// "coin".
		List<string> m_sendGetData = new List<string>(PopupManager.PTR.m_dCoinMsg.Keys);
		
		for(int i = 0 ; i < m_sendGetData.Count ; i ++) {
			if(i == m_sendGetData.Count - 1) {
				sUids += m_sendGetData[i];
			} else {
				sUids += (m_sendGetData[i] + ",");
			}
		}	

		List<string> m_sendData = new List<string>();
		
		m_sendData.Add("access_token");
		m_sendData.Add("device");
		m_sendData.Add("uids");
		m_sendData.Add("gift_type");

		StartCoroutine(SendClientData(ServerLogic.COIN_ACCEPT, 
		  "https://game-server.example/pigdragon/m_xml_accept_gift.php", 
		  m_sendData, 
		  new string[] { Access_Token, Main.PTR.m_sDevice, sUids, "coin" }));
	}

	public void Key_Request_FB(string[] friend)
	{
		UIManager.PTR.ShowLoading(true);
		
		FacebookDelegate fd = Key_Request_Callback;
		FB.AppRequest("Key Request", friend, null, null, null, string.Empty, string.Empty, fd);
	}

	private void Key_Request_Callback(FBResult result)
	{
		UIManager.PTR.ShowLoading(false);
		// Read before the result is checked, so the stage sent as tid is the current stage at
		// callback time.
		int stage = GameDataManager.PTR.GetCurrStage();
		if(result.Error != null) {
		} else {
			if(result.Text.Contains("cancelled") || result.Text.Contains("error")) {
			} else {
				// Drops the batch that was just requested, as in InviteFriend_callback; the server
				// reply then drives the next batch through KEY_REQUEST.
				if(m_NotGameFriendList.Count > 50) {
					for(int i = 0 ; i < 50 ; i ++) {
						m_NotGameFriendList.RemoveAt(0);
					}
				} else {
					m_NotGameFriendList.Clear();
				}

				List<string> m_sendData = new List<string>();
				
				m_sendData.Add("access_token");
				m_sendData.Add("device");
				m_sendData.Add("recvURL");
				m_sendData.Add("tid");

				StartCoroutine(SendClientData(ServerLogic.KEY_REQUEST, 
				  "https://game-server.example/pigdragon/m_key_request.php", 
				  m_sendData, 
				  new string[] { Access_Token, Main.PTR.m_sDevice, 
									   result.Text, stage.ToString()}));
			}
		}
	}	

	public void Level_Open_Server()
	{
		// The current stage is sent as tid, and the LEVEL_OPEN branch reads the current stage
		// again after parsing.
		int iindex = GameDataManager.PTR.GetCurrStage();

		List<string> m_sendData = new List<string>();
		
		m_sendData.Add("access_token");
		m_sendData.Add("device");
		m_sendData.Add("tid");

		StartCoroutine(SendClientData(ServerLogic.LEVEL_OPEN, 
		  "https://game-server.example/pigdragon/m_xml_open_tbox.php", 
		  m_sendData, 
		  new string[] { Access_Token, Main.PTR.m_sDevice, iindex.ToString() }));
	}
	
	/// <summary>
	/// The data argument is posted unchanged in the serialized field.
	/// </summary>
	public void KeySendToServerData(string data)
	{
		List<string> m_sendData = new List<string>();

		m_sendData.Add("access_token");
		m_sendData.Add("device");
		m_sendData.Add("serialized");
				
		StartCoroutine(SendClientData(ServerLogic.KEY_SEND, 
		 "https://game-server.example/pigdragon/m_key_send.php", 
		 m_sendData, 
		 new string[] { Access_Token, Main.PTR.m_sDevice, data }));
	}

	/// <summary>
	/// Posts to the shared exchange endpoint with target_item "boxkey", the stage as target_id and
	/// remain as target_count.
	/// </summary>
	public void BuyKeyServer(int stage, int remain)
	{
		List<string> m_sendData = new List<string>();
		
		m_sendData.Add("access_token");
		m_sendData.Add("device");
		m_sendData.Add("target_item");
		m_sendData.Add("target_id");
		m_sendData.Add("target_count");

		StartCoroutine(SendClientData(ServerLogic.BUY_KEY, 
		  "https://game-server.example/pigdragon/m_xml_exchange_credit.php", 
		  m_sendData, 
		  new string[] { Access_Token, Main.PTR.m_sDevice, "boxkey", stage.ToString(), remain.ToString()}));
	}

	public void GetFreeKey()
	{
		List<string> m_sendData = new List<string>();
		
		m_sendData.Add("access_token");
		m_sendData.Add("device");

		StartCoroutine(SendClientData(ServerLogic.FREEKEY, 
		  "https://game-server.example/pigdragon/m_xml_check_free_key.php", 
		  m_sendData, 
		  new string[] { Access_Token, Main.PTR.m_sDevice }));
	}

	public void Heart_Request_FB(string[] friend)
	{
		UIManager.PTR.ShowLoading(true);
		
		FacebookDelegate fd = Heart_Request_Callback;
		// On success the callback posts the dialog result with sendtype "request" and tag
		// ASK_HEART, whose branch opens the next batch.
		FB.AppRequest("Herat Request", friend, null, null, null, string.Empty, string.Empty, fd);
	}

	private void Heart_Request_Callback(FBResult result)
	{
		UIManager.PTR.ShowLoading(false);
		if(result.Error != null) {
		} else {
			if(result.Text.Contains("cancelled") || result.Text.Contains("error")) {
			} else {
				// Trims the batch just sent, as the other batch callbacks do.
				if(m_NotGameFriendList.Count > 50) {
					for(int i = 0 ; i < 50 ; i ++) {
						m_NotGameFriendList.RemoveAt(0);
					}
				} else {
					m_NotGameFriendList.Clear();
				}

				List<string> m_sendData = new List<string>();
				
				m_sendData.Add("access_token");
				m_sendData.Add("device");
				m_sendData.Add("recvURL");
				m_sendData.Add("sendtype");

				StartCoroutine(SendClientData(ServerLogic.ASK_HEART, 
				  "https://game-server.example/pigdragon/m_item_send.php", 
				  m_sendData, 
				  new string[] { Access_Token, Main.PTR.m_sDevice, 
									   result.Text, "request"}));
			}
		}
	}


	#endregion

	#region FriendRankCoin
	
	public void GetFriendCoin(int index)
	{
		// The friend is looked up by ranking index; the coin reply then opens the heart dialog for
		// UIManager's m_iRankIndex.
		string sUID = GameDataManager.PTR.GetFriendUID(index);
		m_iIndex = index;
		
		List<string> m_sendData = new List<string>();
		
		m_sendData.Add("access_token");
		m_sendData.Add("device");
		m_sendData.Add("target_uid");

		StartCoroutine(SendClientData(ServerLogic.RANK_FRI_COIN, 
		  "https://game-server.example/pigdragon/m_xml_collect_friend_bonus.php", 
		  m_sendData, 
		  new string[] { Access_Token, Main.PTR.m_sDevice, sUID }));
	}

	public void GetFriendHeart()
	{
		string[] target = new string[1];
		// A single recipient taken from UIManager's m_iFHIndex.
		target[0] = GameDataManager.PTR.GetFriendUID(UIManager.PTR.m_iFHIndex);
		
		UIManager.PTR.ShowLoading(true);
		
		FacebookDelegate fd = GetFriendHeart_Callback;
		FB.AppRequest("Pig&Dragon Response Message", target, null, null, null, string.Empty, string.Empty, fd);
	}

	private void GetFriendHeart_Callback(FBResult result)
	{
		UIManager.PTR.ShowLoading(false);
		if(result.Error != null) {
			// 오류
		} else {
			if(result.Text.Contains("cancelled") || result.Text.Contains("error")) {
				// 페이스 북 창 닫기 버튼
			} else {
				List<string> m_sendData = new List<string>();
				
				m_sendData.Add("access_token");
				m_sendData.Add("device");
				m_sendData.Add("recvURL");
				m_sendData.Add("sendtype");

				// The reply marks that same friend as sendable through the RANK_FRI_HEART branch.
				StartCoroutine(SendClientData(ServerLogic.RANK_FRI_HEART, 
				  "https://game-server.example/pigdragon/m_item_send.php", 
				  m_sendData, 
				  new string[] { Access_Token, Main.PTR.m_sDevice, 
									   result.Text, "normal"}));
			}
		}
	}
	
	#endregion

	// TimeStamp
	public void SetTimeStamp()
	{
		// Seconds since 1970-01-01 counted from DateTime.Now, which is local time, not UTC;
		// Convert.ToInt32 rounds TotalSeconds to the nearest integer and throws OverflowException
		// once the count passes Int32.MaxValue.
		DateTime centuryBegin = new DateTime(1970, 1, 1);  
		DateTime currentDate = DateTime.Now;   
		
		TimeSpan elapsedSpan = new TimeSpan(currentDate.Ticks - centuryBegin.Ticks);  
		m_iNetTimeStamp = Convert.ToInt32(elapsedSpan.TotalSeconds);
		// Uses m_sUID as it is at call time, so it is empty before a successful login.
		m_sNetworkActionLink = "https://apps.facebook.com/pigdragon_test/index.php?pbtype=sharewin&targetuid=" + m_sUID + "&timestamp=" + m_iNetTimeStamp;
	}

	/// <summary>
	/// Sends m_iNetTimeStamp as couponID, so SetTimeStamp must run first or 0 is sent; COUPON has
	/// no branch in Set_Server_Logic, so the reply is only stored in Return_StringData.
	/// </summary>
	public void All_Action_Link()
	{
		List<string> m_sendData = new List<string>();
		
		m_sendData.Add("access_token");
		m_sendData.Add("device");
		m_sendData.Add("couponID");
		
		StartCoroutine(SendClientData(ServerLogic.COUPON, 
		                              "https://game-server.example/pigdragon/m_xml_coupon.php", 
		                              m_sendData, 
		                              new string[] { Access_Token, Main.PTR.m_sDevice, 
														m_iNetTimeStamp.ToString() }));
	}

	// Use InGame Item
	public void UseInGameItem(int iid)
	{
		List<string> m_sendDaata = new List<string>();
		
		m_sendDaata.Add("access_token");
		m_sendDaata.Add("device");
		m_sendDaata.Add("target_id");

		StartCoroutine(SendClientData(ServerLogic.USE_INGAME_ITEM, 
		                              "https://game-server.example/pigdragon/m_xml_use_item.php", 
		                              m_sendDaata, 
		                              new string[] { Access_Token, Main.PTR.m_sDevice,
														iid.ToString()}));
	}

	// Buy InGame Item
	public void BuyInGameItem(int index)
	{
		// The popup's item id is offset by one before sending; e.g. m_iInGameItemId 0 is posted as
		// target_id "1".
		int itemid = PopupManager.PTR.m_iInGameItemId +1;
		int ilevel = PlayerManager.PTR.m_iClickLevel;
		
		UIManager.PTR.ShowLoading(true);
		
		List<string> m_sendData = new List<string>();
		
		m_sendData.Add("access_token");
		m_sendData.Add("device");
		m_sendData.Add("target_item");
		m_sendData.Add("target_id");

		StartCoroutine(SendClientData(ServerLogic.BUY_INGAME_ITEM, 
		                              "https://game-server.example/pigdragon/m_xml_exchange_credit.php", 
		                              m_sendData, 
		                              new string[] { Access_Token, Main.PTR.m_sDevice, 
														"item", itemid.ToString() }));
	}

	// Buy OneTime Item On Game Ending
	public void Buy_OneTime_Item(string iid)
	{
		List<string> m_sendData = new List<string>();
		
		m_sendData.Add("access_token");
		m_sendData.Add("device");
		m_sendData.Add("target_item");
		m_sendData.Add("target_id");
		
		// target_item "onetimeitem" with the given id; the reply closes the game-failed popup.
		StartCoroutine(SendClientData(ServerLogic.BUY_ONETIME_ITEM, 
		                              "https://game-server.example/pigdragon/m_xml_exchange_credit.php", 
		                              m_sendData, 
		                              new string[] { Access_Token, Main.PTR.m_sDevice, 
														"onetimeitem", iid }));
	}

	// Play Popup Spoon Buy
	public void PlayPopup_Spoon()
	{
		List<string> m_sendData = new List<string>();

		m_sendData.Add("access_token");
		m_sendData.Add("device");
		m_sendData.Add("target_id");

		StartCoroutine(SendClientData(ServerLogic.BUY_PLAY_SPOON, 
		                              "https://game-server.example/pigdragon/m_xml_buy_coin_item.php", 
		                              m_sendData, 
		                              new string[] { Access_Token, Main.PTR.m_sDevice, "2" }));
	}

	// NewYear Event
	public void NewYearEvent()
	{
		List<string> m_sendData = new List<string>();

		m_sendData.Add("access_token");
		
		StartCoroutine(SendClientData(ServerLogic.NEWYEAR_EVENT, 
		                              "https://game-server.example/pigdragon/m_xml_receipt_new_year_reward.php", 
		                              m_sendData, 
		                              new string[] { Access_Token }));
	}

	// Daily Roulette Event
	public void DailyRoulette()
	{
		List<string> m_sendData = new List<string>();
		
		m_sendData.Add("access_token");
		m_sendData.Add("device");
		m_sendData.Add("spin_type");

		StartCoroutine(SendClientData(ServerLogic.DAILY_ROULETTE, 
		                              "https://game-server.example/pigdragon/m_xml_daily_bonus.php", 
		                              m_sendData, 
		                              new string[] { Access_Token, Main.PTR.m_sDevice,
			GameDataManager.PTR.GetPlayerDailySpin() }));
		
		// StartCoroutine runs SendClientData up to its first yield right away, so its
		// ShowLoading(true) has already run; this call hides the indicator while the request is
		// still pending.
		UIManager.PTR.ShowLoading (false);
	}
}
