/*
 * Turns XML responses from the game server into updates of the game's shared managers. Each public
 * Parse_ method loads one response string into the class-wide XmlDocument and reads attributes
 * from fixed positions under the root element. It then writes the values into GameDataManager,
 * PlayerManager, AESPlayerPrefs, PopupManager, UIManager or BlockManager. DecompressData turns raw
 * download bytes into the kind of string these methods take, inflating gzip data or falling back
 * to the plain response text. Several methods also read state that must be set before the response
 * arrives, such as the current stage, the clicked level or the item id chosen in a popup, and most
 * do not check the response's shape, so a missing element or attribute ends in an exception.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using Ionic.Zlib;
using System.Text;
using System;

/// <summary>
/// Every parse method writes the two static fields below, so each call replaces the document and
/// node list of the previous one, and instances of this class hold no state of their own.
/// </summary>
public class XML_Parser{

	/// <summary>
	/// Static XmlDocument instance for the whole class.
	/// </summary>
	private static XmlDocument xmlDoc; 

	/// <summary>
	/// Instance of all Nodes in the XML.
	/// </summary>
	private static XmlNodeList NodeList;
	
	//딕셔너리 변수들.
	private static Dictionary<string,int> pl, pm, pn, po, pp;


	#region ## Other Functions ##
	#endregion ## Other Functions  ##
	
	#region ## Parsing Functions ##
	#region ## Common ##

	/// <summary>
	/// Returns the response body as text; the result is never null as long as WWW supplies bytes
	/// and text.
	/// </summary>
	public string DecompressData(WWW www){
		string result = string.Empty;
		try{
			// The bytes are read through a gzip stream whose decoding happens lazily inside
			// ReadToEnd, so data that is not gzip fails there and lands in the catch.
			using(Stream stream = new MemoryStream(www.bytes)){
				using(StreamReader sr = new StreamReader(new GZipStream(stream, CompressionMode.Decompress), Encoding.UTF8)){
					result = sr.ReadToEnd();
				}
			}

		}catch(Exception){
			// Any failure, whether the body is not gzip or is corrupt, falls back to the text as
			// decoded by WWW, so uncompressed replies pass through unchanged.
			result = www.text;
		}
		return result;
	}
	#endregion

	#region ## Session ##
	/// <summary>
	/// Parse_Version_Check the specified XMLData.
	/// </summary>
	/// <param name="XMLData">XML data.</param>
	public void Parse_Version_Check( string XMLData )
	{
		// Each parse starts from a fresh XmlDocument; with XmlResolver set to null, LoadXml does
		// not fetch external DTDs or entities referenced by the response.
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml( XMLData );
		// Index 1 of the document's children is taken as the root element, which holds when the
		// response begins with an XML declaration as child 0; every method below relies on this
		// layout.
		NodeList = xmlDoc.ChildNodes;

		// A version_check of "1" sets login status 10 and nothing else; any other value sets
		// status 1, stores the server's version string and opens the version popup.
		if (NodeList[1].Attributes["version_check"].Value.Equals ("1")) {
			Main.PTR.m_iLoginStatus = 10;
		} else {
			Main.PTR.m_iLoginStatus = 1;
			Main.PTR.m_sVersion = NodeList[1].Attributes["version"].Value;
			PopupManager.PTR.Show_Version_Check_Popup();
		}
		
	}//Parse_Version_Check
	
	#endregion

	#region ## Game 시작·끝 ##
	public void Parse_Game_Start( string XMLData )
	{
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml( XMLData );
		NodeList = xmlDoc.ChildNodes;


		// Only the session_key attribute of the root is used, and it is stored on PlayerManager.
		PlayerManager.PTR.m_sSessionKey = NodeList[1].Attributes["session_key"].Value;
		
	}//Parse_Game_Start
	public void Parse_Game_End( string XMLData )
	{
		// The counters start at 0, and iItemLeftCount keeps that 0 when reward_id falls outside 1
		// to 6.
		int iRewardType = 0; int iRewardId = 0; int iItemLeftCount = 0;
		int iPlayerNodeCount = 0;



		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml( XMLData );
		NodeList = xmlDoc.ChildNodes;
		// A result of "fail" touches only the life count; every other result is handled as a
		// cleared stage.
		if (NodeList [1].Attributes ["result"].Value.Equals ("fail")) {
			// A life is taken only while neither life item (ids 1 and 2) has time left, so an
			// active item keeps the life count unchanged.
			if (GameDataManager.PTR.GetLifeItemLeftTime (1) == 0 && GameDataManager.PTR.GetLifeItemLeftTime (2) == 0) {
				AESPlayerPrefs.SetInt ("Player_Life", AESPlayerPrefs.GetInt ("Player_Life") - 1);
				PlayerManager.PTR.SetPlayerLifeTime ();
			}
		} else {

			GameDataManager.PTR.SetPlayerLevel(NodeList[1].Attributes["game_level"].Value );
			PlayerManager.PTR.SetPlayerStageLevel();

			// reward_type 1 pays coins from the coin attribute, 2 grants an item chosen by
			// reward_id, and any other value grants nothing.
			iRewardType = Convert.ToInt32(NodeList[1].Attributes["reward_type"].Value);
			if(iRewardType == 1)
			{
				GameDataManager.PTR.SetPlayerStaticCoin(Convert.ToInt32(NodeList[1].Attributes["coin"].Value) );
			}else if(iRewardType == 2)
			{
				iRewardId = Convert.ToInt32(NodeList[1].Attributes["reward_id"].Value);

				// reward_id n reads the n-th element of the root's second child, so id 3 reads
				// ChildNodes[2]; that list must hold the items in id order.
				if(iRewardId == 1)
				{
					iItemLeftCount = Convert.ToInt32(NodeList[1].ChildNodes[1].ChildNodes[0].Attributes["left_count"].Value);
				}else if(iRewardId == 2)
				{
					iItemLeftCount = Convert.ToInt32(NodeList[1].ChildNodes[1].ChildNodes[1].Attributes["left_count"].Value);
				}else if(iRewardId == 3)
				{
					iItemLeftCount = Convert.ToInt32(NodeList[1].ChildNodes[1].ChildNodes[2].Attributes["left_count"].Value);
				}else if(iRewardId == 4)
				{
					iItemLeftCount = Convert.ToInt32(NodeList[1].ChildNodes[1].ChildNodes[3].Attributes["left_count"].Value);
				}else if(iRewardId == 5)
				{
					iItemLeftCount = Convert.ToInt32(NodeList[1].ChildNodes[1].ChildNodes[4].Attributes["left_count"].Value);
				}else if(iRewardId == 6)
				{
					iItemLeftCount = Convert.ToInt32(NodeList[1].ChildNodes[1].ChildNodes[5].Attributes["left_count"].Value);
				}
				
				// The item index is zero-based, so reward_id 4 stores its count at index 3; for a
				// reward_id outside 1 to 6 the count stays 0 and is still stored at index
				// reward_id - 1.
				GameDataManager.PTR.SetitemLeftCount( iRewardId-1, iItemLeftCount );
				
			}

			// The count covers every element below the rank list, not only its direct children, so
			// the loop assumes each rank entry has no child elements of its own.
			iPlayerNodeCount = NodeList[1].ChildNodes[0].SelectNodes("descendant::*").Count;
			
			XML_CRank[] rawRankData = new XML_CRank[iPlayerNodeCount];
			
			for(int i=0; i<iPlayerNodeCount; i++)
			{
				XML_CRank iTempData = new XML_CRank();
				
				// All eight attributes are copied as strings with no conversion; a missing one
				// throws before the entry is stored.
				iTempData.hid			= NodeList[1].ChildNodes[0].ChildNodes[i].Attributes["hid"].Value;
				iTempData.uid 	 		= NodeList[1].ChildNodes[0].ChildNodes[i].Attributes["uid"].Value;
				iTempData.gid 	= NodeList[1].ChildNodes[0].ChildNodes[i].Attributes["gid"].Value;
				iTempData.best_score		= NodeList[1].ChildNodes[0].ChildNodes[i].Attributes["best_score"].Value;
				iTempData.wdate 		= NodeList[1].ChildNodes[0].ChildNodes[i].Attributes["wdate"].Value;
				iTempData.star_point 	= NodeList[1].ChildNodes[0].ChildNodes[i].Attributes["star_point"].Value;
				iTempData.try_count 	= NodeList[1].ChildNodes[0].ChildNodes[i].Attributes["try_count"].Value;
				iTempData.rank 			= NodeList[1].ChildNodes[0].ChildNodes[i].Attributes["rank"].Value;
				
				rawRankData[i] = iTempData;
				
			}

			// An empty rank list leaves the stored ranking untouched; rankings are stored by the
			// zero-based clicked level, so level 5 goes to slot 4.
			if (iPlayerNodeCount > 0) {
				GameDataManager.PTR.SetGameRankData (PlayerManager.PTR.m_iClickLevel - 1, rawRankData);
			}

			// The overall star point and the six per-type values are passed as strings, in the
			// order of the type codes 0101 to 0106.
			GameDataManager.PTR.SetPlayerStarPoint(NodeList[1].Attributes["star_point"].Value,
			                                       NodeList[1].Attributes["star_point_0101"].Value,
			                                       NodeList[1].Attributes["star_point_0102"].Value,
			                                       NodeList[1].Attributes["star_point_0103"].Value,
			                                       NodeList[1].Attributes["star_point_0104"].Value,
			                                       NodeList[1].Attributes["star_point_0105"].Value,
			                                       NodeList[1].Attributes["star_point_0106"].Value);

			// The type code picks a slot for GetDragonCurrLevel, and the slots are not in code
			// order: 0101 to 0103 use 0 to 2, 0104 uses 4, 0105 uses 5 and 0106 uses 3. Any other
			// code leaves m_iCurrDraLv as it was.
			switch (PlayerManager.PTR.m_sStarType) {
			case "0101":
				PlayerManager.PTR.m_iCurrDraLv = GameDataManager.PTR.GetDragonCurrLevel(0);
				break;
			case "0102":
				PlayerManager.PTR.m_iCurrDraLv = GameDataManager.PTR.GetDragonCurrLevel(1);
				break;
			case "0103":
				PlayerManager.PTR.m_iCurrDraLv = GameDataManager.PTR.GetDragonCurrLevel(2);
				break;
			case "0104":
				PlayerManager.PTR.m_iCurrDraLv = GameDataManager.PTR.GetDragonCurrLevel(4);
				break;
			case "0105":
				PlayerManager.PTR.m_iCurrDraLv = GameDataManager.PTR.GetDragonCurrLevel(5);
				break;
			case "0106":
				PlayerManager.PTR.m_iCurrDraLv = GameDataManager.PTR.GetDragonCurrLevel(3);
				break;
			}
		}

	}//Parse_Game_End
	#endregion

	#region ## 구매하기 팝업 ##
	//코인 코드구매
	public void Parse_Buy_Coin(string XMLData)
	{
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml( XMLData );
		NodeList = xmlDoc.ChildNodes;
		
		// The coin total is converted to int and the credit is passed as a string, both taken
		// straight from the root's attributes, before the coin display is redrawn.
		GameDataManager.PTR.SetPlayerStaticCoin(Convert.ToInt32(NodeList[1].Attributes["coin"].Value));
		GameDataManager.PTR.SetPlayerCredit(NodeList[1].Attributes["credit"].Value);
		
		UIManager.PTR.ShowPlayerCoinUI();
	}//Parse_Buy_Coin
	
	//라이프 구매
	public void Parse_Buy_Life(string XMLData)
	{
		int iLifeItemId = -1;

		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml( XMLData );
		NodeList = xmlDoc.ChildNodes;
		
		// Success is read from the first child element, not the root. On any other result, credit
		// and lives stay as they were, but the life timers and the heart and jewel displays are
		// still refreshed below.
		if(NodeList[1].ChildNodes[0].Attributes["result"].Value.Equals("success"))
		{
			GameDataManager.PTR.SetPlayerCredit(NodeList[1].Attributes["credit"].Value );
			
			iLifeItemId = Convert.ToInt32( NodeList[1].ChildNodes[0].Attributes["iid"].Value );

			// Case 1 adds one life and case 2 adds three, each without a cap, and case 3 fills
			// lives up to GetPlayerMaxLife, so a maximum of 8 with 2 lives left gives 8. Other iid
			// values only refresh the shop popup data.
			switch(iLifeItemId)
			{
			case 1 : // Origin Ten Life
				AESPlayerPrefs.SetInt("Player_Life", AESPlayerPrefs.GetInt("Player_Life") + 1);
				break;
			case 2 : // Origin Three Life
				AESPlayerPrefs.SetInt("Player_Life", AESPlayerPrefs.GetInt("Player_Life") + 3);
			
				break;
			case 3 : // Origin Max Life
				AESPlayerPrefs.SetInt("Player_Life", GameDataManager.PTR.GetPlayerMaxLife());
			    break;
			case 4 : // Origin Add Life
				// The new maximum comes from the root's max_life; lives below 8 are raised to 8
				// and RemainTime is cleared, while 8 or more stay as they are.
				GameDataManager.PTR.SetPlayerMaxLife (NodeList [1].Attributes["max_life"].Value);
				if (AESPlayerPrefs.GetInt ("Player_Life") < 8) {
					AESPlayerPrefs.SetInt ("Player_Life", 8);
					AESPlayerPrefs.SetInt ("RemainTime", 0);
				}
				break;
			case 5 :	// Gold Heart Item
				// Item 1's left time is read from the second element of the root's second child,
				// and m_iRemain_Time is then taken from GetLifeItemLeftCount(1), converted to int.
				GameDataManager.PTR.SetLifeItemLeftTime(1, NodeList[1].ChildNodes[1].ChildNodes[1].Attributes["left_time"].Value);
				PlayerManager.PTR.m_iRemain_Time = Convert.ToInt32(GameDataManager.PTR.GetLifeItemLeftCount (1));
				break;
			case 6 :	// Diamond Heart Item
				// Item 2 reads the third element of the same list; unlike case 5 it does not set
				// m_iRemain_Time.
				GameDataManager.PTR.SetLifeItemLeftTime(2, NodeList[1].ChildNodes[1].ChildNodes[2].Attributes["left_time"].Value);
				break;
			default :
				break;
			}
			PopupManager.PTR.SetLifeShopPopupData();
		}
		// These refreshes run whatever the result was.
		PlayerManager.PTR.SetPlayerLifeUpdateType ();
		PlayerManager.PTR.SetCurrPlayerLifeTime (); 
		
		UIManager.PTR.ShowPlayerHeartUI();
		UIManager.PTR.ShowPlayerJewelUI();
	}//Parse_Buy_Life

	#endregion

	#region ## 게임 중 ##
	//게임 중에 무브, 샤플 차감
	public void Parse_Ingame_Move(string XMLData)
	{
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml( XMLData );
		
		NodeList = xmlDoc.ChildNodes;

		// Only the credit is read from the response; the move bonus below is a fixed five, added
		// before the counter is redrawn.
		GameDataManager.PTR.SetPlayerCredit(NodeList[1].Attributes["credit"].Value);
		//구매 팝업 관련 Data Setting
		PlayerManager.PTR.m_iMoveCnt += 5;
		UIManager.PTR.SetMoveCount();

		// These three assignments put the board back into waiting for player input with hints
		// enabled, so play resumes after the purchase.
		BlockManager.PTR.m_bHintLogic = true;
		BlockManager.PTR.m_Status = LogicStatus.INPUT;
		BlockManager.PTR.m_LogicSta = Logicorder.NONE;

	}//Parse_Ingame_Move
	
	//인게임 아이템 사용
	public void Parse_Use_InGame_Item(string XMLData)
	{
		int iInGameItemLeftCnt = 0;
		// The item id comes from PopupManager, so it must still hold the id of the requested item
		// when the response is parsed.
		int m_iInGameItemId = PopupManager.PTR.m_iInGameItemId;
		
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml( XMLData );
		NodeList = xmlDoc.ChildNodes;
		
		// The id is also the element index under the first child, so id 11 reads ChildNodes[11]
		// and that list must hold at least twelve entries. Each case stores the new count at the
		// same index and sets the item's state to 2, except id 3, whose state is set to 3; any
		// other id changes nothing.
		switch (m_iInGameItemId) {
		case 0: // 손
			iInGameItemLeftCnt = Convert.ToInt32 (NodeList [1].ChildNodes [0].ChildNodes [0].Attributes ["left_count"].Value);
			GameDataManager.PTR.SetitemLeftCount (0, iInGameItemLeftCnt);
			BlockManager.PTR.m_BlockItem.m_iTrickState = 2;
			break;
		case 1: // 스푼
			iInGameItemLeftCnt = Convert.ToInt32 (NodeList [1].ChildNodes [0].ChildNodes [1].Attributes ["left_count"].Value);
			GameDataManager.PTR.SetitemLeftCount (1, iInGameItemLeftCnt);
			BlockManager.PTR.m_BlockItem.m_iSpoonState = 2;
			break;
		case 2: // 빨대
			iInGameItemLeftCnt = Convert.ToInt32 (NodeList [1].ChildNodes [0].ChildNodes [2].Attributes ["left_count"].Value);
			GameDataManager.PTR.SetitemLeftCount (2, iInGameItemLeftCnt);
			BlockManager.PTR.m_BlockItem.m_iStrawState = 2;
			break;
		case 3: // 우산
			iInGameItemLeftCnt = Convert.ToInt32 (NodeList [1].ChildNodes [0].ChildNodes [3].Attributes ["left_count"].Value);
			GameDataManager.PTR.SetitemLeftCount (3, iInGameItemLeftCnt);
			BlockManager.PTR.m_BlockItem.m_iRainStatus = 3;
			break;
		case 4: // 주머니
			iInGameItemLeftCnt = Convert.ToInt32 (NodeList [1].ChildNodes [0].ChildNodes [4].Attributes ["left_count"].Value);
			GameDataManager.PTR.SetitemLeftCount (4, iInGameItemLeftCnt);
			BlockManager.PTR.m_BlockItem.m_iPocketState = 2;
			break;
		case 5: // 망치
			iInGameItemLeftCnt = Convert.ToInt32 (NodeList [1].ChildNodes [0].ChildNodes [5].Attributes ["left_count"].Value);
			GameDataManager.PTR.SetitemLeftCount (5, iInGameItemLeftCnt);
			BlockManager.PTR.m_BlockItem.m_iCleanState = 2;
			break;
			
		case 11: // 마법봉 
			iInGameItemLeftCnt = Convert.ToInt32 (NodeList [1].ChildNodes [0].ChildNodes [11].Attributes ["left_count"].Value);
			GameDataManager.PTR.SetitemLeftCount (11, iInGameItemLeftCnt);
			BlockManager.PTR.m_BlockItem.m_iWandState = 2;
			break;
			
			
		}

		
	}
	
	//인게임 아이템 구매 - 툴아이템 하나씩 추가는
	public void Parse_Buy_InGame_Item(string XMLData)
	{
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml( XMLData );
		NodeList = xmlDoc.ChildNodes;
		
		// Credit is stored before the id is looked at, so even an id outside the cases below
		// updates the credit.
		GameDataManager.PTR.SetPlayerCredit(NodeList[1].Attributes["credit"].Value);
		
		int m_iInGameItemId = PopupManager.PTR.m_iInGameItemId;
		
		// Each listed id gets a fixed count of 3 through SetItemLeftCountValue rather than a count
		// read from the response; other ids get nothing.
		switch (m_iInGameItemId) {
		case 0: // 손
			GameDataManager.PTR.SetItemLeftCountValue(0, 3);
			break;
		case 1: //스푼
			GameDataManager.PTR.SetItemLeftCountValue(1, 3);
			break;
		case 2: // 빨대
			GameDataManager.PTR.SetItemLeftCountValue(2, 3);
			break;
		case 3: // 우산 
			GameDataManager.PTR.SetItemLeftCountValue(3, 3);
			break;
		case 4: // 주머니 
			GameDataManager.PTR.SetItemLeftCountValue(4, 3);
			break;
		case 5: // 망치 
			GameDataManager.PTR.SetItemLeftCountValue(5, 3);
			break; 
		case 11: // 마법봉 
			GameDataManager.PTR.SetItemLeftCountValue(11, 3);
			break;
		}

	}
	#endregion

	#region ## Daily Key ##
	//레벨 오픈
	public void Parse_Level_Open(string XMLData)
	{
		// m_iCurrStage is one-based while the stage list is zero-based, so stage 3 reads and
		// stores at index 2.
		int iStage = PlayerManager.PTR.m_iCurrStage - 1;
		
		XML_CTBOX newXmlData = new XML_CTBOX();
		
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml( XMLData );
		NodeList = xmlDoc.ChildNodes;
		
		// All eighteen attributes must be present on that stage element, since .Value on a missing
		// attribute throws and nothing is stored.
		newXmlData.tid				 = NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["tid"].Value;
		newXmlData.level_requirement = NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["level_requirement"].Value;
		newXmlData.key_requirement   = NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["key_requirement"].Value;
		newXmlData.key_price   		= NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["key_price"].Value;
		newXmlData.level_zone   		= NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["level_zone"].Value;
		newXmlData.map_x   			 = NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["map_x"].Value;
		newXmlData.map_y   			 = NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["map_y"].Value;
		newXmlData.key_waiting_time   = NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["key_waiting_time"].Value;
		newXmlData.opened      		 = NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["opened"].Value;
		newXmlData.senduid_1   		= NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["senduid_1"].Value;
		newXmlData.senduid_1_fb_fname = NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["senduid_1_fb_fname"].Value;
		newXmlData.senduid_1_fb_imgsrc= NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["senduid_1_fb_imgsrc"].Value;
		newXmlData.senduid_2   		= NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["senduid_2"].Value;
		newXmlData.senduid_2_fb_fname = NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["senduid_2_fb_fname"].Value;
		newXmlData.senduid_2_fb_imgsrc= NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["senduid_2_fb_imgsrc"].Value;
		newXmlData.senduid_3   		= NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["senduid_3"].Value;
		newXmlData.senduid_3_fb_fname = NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["senduid_3_fb_fname"].Value;
		newXmlData.senduid_3_fb_imgsrc= NodeList[1].ChildNodes[0].ChildNodes[iStage].Attributes["senduid_3_fb_imgsrc"].Value;
		
		GameDataManager.PTR.SetTBoxData( iStage, newXmlData );
		
	}//Parse_Level_Open

	//요청한 레벨 key구매
	public void Parse_Buy_Key(string XMLData)
	{
		int iKeyCount = 0;
		int iCurrStage = 0;
		
		XML_KEYSENDER newKeySenderData = new XML_KEYSENDER();
		
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml( XMLData );
		NodeList = xmlDoc.ChildNodes;
		
		// GetCurrStage is one-based; both the stage element and the stored sender slot use
		// iCurrStage - 1.
		iCurrStage = GameDataManager.PTR.GetCurrStage();
		
		GameDataManager.PTR.SetPlayerCredit(NodeList[1].Attributes["credit"].Value);
		
		// The key timer restarts: the current local time is saved as text in the current culture's
		// format, and the remaining time is set to 0.
		AESPlayerPrefs.SetString("Player_Key_Login_Time", System.DateTime.Now.ToString());
		AESPlayerPrefs.SetInt ("Player_KeyRemain_Time", 0);
		
		// Senders sit under the first child of the stage element; as with the rank list, the count
		// takes every descendant element, so sender entries must have no children.
		iKeyCount = NodeList[1].ChildNodes[0].ChildNodes[iCurrStage-1].ChildNodes[0].SelectNodes("descendant::*").Count;
		
		XML_CKEYSENDER[] keySenderData = new XML_CKEYSENDER[iKeyCount];
		
		for(int i=0; i<iKeyCount; i++)
		{
			XML_CKEYSENDER iTempKeySenderData = new XML_CKEYSENDER();
			
			// uid is required, while fb_fname and fb_imgsrc are copied only when present and
			// otherwise left unset by this method.
			iTempKeySenderData.uid 	     = NodeList[1].ChildNodes[0].ChildNodes[iCurrStage-1].ChildNodes[0].ChildNodes[i].Attributes["uid"].Value;
			if(NodeList[1].ChildNodes[0].ChildNodes[iCurrStage-1].ChildNodes[0].ChildNodes[i].Attributes["fb_fname"] != null)
			{
				iTempKeySenderData.fb_fname   = NodeList[1].ChildNodes[0].ChildNodes[iCurrStage-1].ChildNodes[0].ChildNodes[i].Attributes["fb_fname"].Value;
			}
			
			if(NodeList[1].ChildNodes[0].ChildNodes[iCurrStage-1].ChildNodes[0].ChildNodes[i].Attributes["fb_imgsrc"] != null)
			{
				iTempKeySenderData.fb_imgsrc	 =  NodeList[1].ChildNodes[0].ChildNodes[iCurrStage-1].ChildNodes[0].ChildNodes[i].Attributes["fb_imgsrc"].Value;
			}
			
			keySenderData[i] = iTempKeySenderData;
			
		}//for
		
		// The array, which may be empty, is wrapped in a new XML_KEYSENDER and stored at the
		// zero-based stage index.
		newKeySenderData.m_KeySender = keySenderData;
		
		GameDataManager.PTR.SetKeySenderData(iCurrStage-1, newKeySenderData );
		
	}//Parse_Buy_Key
	
	public void Parse_FreeKey(string XMLData)
	{
		int iCnt = 0;
		int iCurrStage = 0;
		int iwaitingTime = 0;
		
		XML_KEYSENDER newKeySenderData = new XML_KEYSENDER();
		
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml( XMLData );
		NodeList = xmlDoc.ChildNodes;
		
		iCurrStage = GameDataManager.PTR.GetCurrStage();



		// For stage 47 nothing is parsed and m_bKeyUpdate is turned off; every other stage goes
		// through the full update below.
		if(iCurrStage != 47)
		{//존재하지 않는 레벨에서 가져옴
			
			AESPlayerPrefs.SetString("Player_Key_Login_Time", System.DateTime.Now.ToString());
			
			// The waiting time is read before the sender check, so it is available for the timer
			// even when the stage element has no senders.
			iwaitingTime = Convert.ToInt32( NodeList[1].ChildNodes[0].ChildNodes[iCurrStage-1].Attributes["free_key_waiting_time"].Value );
			
			// A stage element with no children leaves the stored senders as they were; otherwise
			// they are rebuilt the same way as in Parse_Buy_Key.
			if(NodeList[1].ChildNodes[0].ChildNodes[iCurrStage-1].HasChildNodes)
			{
				
				iCnt = NodeList[1].ChildNodes[0].ChildNodes[iCurrStage-1].ChildNodes[0].SelectNodes("descendant::*").Count;
				
				XML_CKEYSENDER[] keySenderData = new XML_CKEYSENDER[iCnt];
				
			
				for(int i=0; i<iCnt; i++)
				{
					
					XML_CKEYSENDER iTempKeySenderData = new XML_CKEYSENDER();
					
					iTempKeySenderData.uid 	     = NodeList[1].ChildNodes[0].ChildNodes[iCurrStage-1].ChildNodes[0].ChildNodes[i].Attributes["uid"].Value;
					if(NodeList[1].ChildNodes[0].ChildNodes[iCurrStage-1].ChildNodes[0].ChildNodes[i].Attributes["fb_fname"] != null)
					{
						iTempKeySenderData.fb_fname   = NodeList[1].ChildNodes[0].ChildNodes[iCurrStage-1].ChildNodes[0].ChildNodes[i].Attributes["fb_fname"].Value;
					}
					
					if(NodeList[1].ChildNodes[0].ChildNodes[iCurrStage-1].ChildNodes[0].ChildNodes[i].Attributes["fb_imgsrc"] != null)
					{
						iTempKeySenderData.fb_imgsrc	 =  NodeList[1].ChildNodes[0].ChildNodes[iCurrStage-1].ChildNodes[0].ChildNodes[i].Attributes["fb_imgsrc"].Value;
					}
					
					keySenderData[i] = iTempKeySenderData;
					
				}//for
				
				newKeySenderData.m_KeySender = keySenderData;
				
				GameDataManager.PTR.SetKeySenderData(iCurrStage-1, newKeySenderData );
				
			}//if
			
			// The key box popup is refreshed only while it is among the active popups, but the
			// stage key box display is refreshed in every case.
			if (PopupManager.PTR.m_ActivePopup.Contains ("Popup_unlocknextstage")) {
				
				PopupManager.PTR.SetKeyBoxPopupData ();
				
			}
			
			UIManager.PTR.SetStageKeyBoxData();
			
			// Three senders end the wait: the remaining time is cleared and key updates stop,
			// while fewer senders restart the wait from free_key_waiting_time. The count is looked
			// up by PlayerManager's m_iCurrStage, whereas the senders were stored by GetCurrStage,
			// so both must name the same stage.
			if(GameDataManager.PTR.GetKeySenderCount( PlayerManager.PTR.m_iCurrStage-1 ) == 3)
			{
				AESPlayerPrefs.SetInt("Player_KeyRemain_Time", 0);
				
				PopupManager.PTR.m_bKeyUpdate = false;
				
			}else{
				AESPlayerPrefs.SetInt("Player_KeyRemain_Time", iwaitingTime);
				
				PopupManager.PTR.m_bKeyUpdate = true;
				
			}
		}else{
			PopupManager.PTR.m_bKeyUpdate = false;
			
		}//else
	}//Parse_FreeKey
	#endregion

	#region ## 보상받기 팝업 ##
	//코인 받기
	public void Parse_Coin_Accept(string XMLData) 
	{
		
		// Unlike Parse_Buy_Coin, the coin attribute is passed on as a string, and no display is
		// redrawn.
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml( XMLData );
		NodeList = xmlDoc.ChildNodes;
		
		//구매 팝업 관련 Data Setting
		GameDataManager.PTR.SetPlayerStaticCoin(NodeList[1].Attributes["coin"].Value);
		
	}//Parse_Coin_Accept
	
	//라이프 받기
	public void Parse_Heart_Accept(string XMLData) 
	{
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml( XMLData );
		NodeList = xmlDoc.ChildNodes;
		
		// add_life is added to the stored lives with no cap at the maximum, so 5 added to 3 lives
		// gives 8.
		int iResult = Convert.ToInt32(NodeList[1].Attributes["add_life"].Value);
		
		AESPlayerPrefs.SetInt ("Player_Life", AESPlayerPrefs.GetInt ("Player_Life") + iResult );
		
	}//Parse_Heart_Accept
	
	//일일 누적 보상 받기
	public void Parse_Coll_Coin(string XMLData) 
	{
		// collect_reward is converted to int and passed to SetPlayerCoin, a different setter from
		// the SetPlayerStaticCoin used by the other coin responses.
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml( XMLData );
		NodeList = xmlDoc.ChildNodes;
		
		
		//구매 팝업 관련 Data Setting
		
		GameDataManager.PTR.SetPlayerCoin(Convert.ToInt32(NodeList[1].Attributes["collect_reward"].Value) );
		
	}//Parse_Coll_Coin
	#endregion
	#region ## Event Buy ##
	public void Parse_Buy_Jewel(string XMLData) 
	{
		
		xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml( XMLData );
		NodeList = xmlDoc.ChildNodes;
		// The raw response is written to the Unity log before it is used.
		UnityEngine.Debug.Log (XMLData);
		// A logged-in player's credit goes to GameDataManager as a string; otherwise it is
		// converted to int and kept in LocalDataManager's data.
		if (NetworkManager.m_bisLogin) {
			GameDataManager.PTR.SetPlayerCredit (NodeList [1].Attributes ["credit"].Value);
		} else {
			LocalDataManager.PTR.Data.SetCreditValue(Convert.ToInt32 (NodeList [1].Attributes ["credit"].Value));
		}

		#region ## GA Event ##

		// Each combination of device and login state logs one transaction and one analytics event
		// for CIDs "1" to "6"; any other device or CID logs nothing. The CID fixes the product and
		// price, the login state picks the event category, and the device sets the prefix of the
		// event action and label. For example, CID "3" on ios while logged in logs Jewel_235 at
		// 19.9 USD and an event in Login_Buy_Jewel with action and label IOS_235.
		if (Main.PTR.m_sDevice.Equals ("android")) {

			if (NetworkManager.m_bisLogin) {
				switch (NetworkManager.PTR.m_sCID) {
				case "1":
					Main.PTR.GA3.LogTransaction ("Jewel_52", "Jewel_Shop", 4.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("Login_Buy_Jewel").SetEventAction ("Android_52").SetEventLabel ("Android_52").SetEventValue (1));
					break;
				case "2":
					Main.PTR.GA3.LogTransaction ("Jewel_110", "Jewel_Shop", 9.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("Login_Buy_Jewel").SetEventAction ("Android_110").SetEventLabel ("Android_110").SetEventValue (1));
					break;
				case "3":
					Main.PTR.GA3.LogTransaction ("Jewel_235", "Jewel_Shop", 19.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("Login_Buy_Jewel").SetEventAction ("Android_235").SetEventLabel ("Android_235").SetEventValue (1));
					break;
				case "4":
					Main.PTR.GA3.LogTransaction ("Jewel_360", "Jewel_Shop", 29.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("Login_Buy_Jewel").SetEventAction ("Android_360").SetEventLabel ("Android_360").SetEventValue (1));
					break;
				case "5":
					Main.PTR.GA3.LogTransaction ("Jewel_625", "Jewel_Shop", 49.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("Login_Buy_Jewel").SetEventAction ("Android_625").SetEventLabel ("Android_625").SetEventValue (1));
					break;
				case "6":
					Main.PTR.GA3.LogTransaction ("Jewel_1450", "Jewel_Shop", 99.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("Login_Buy_Jewel").SetEventAction ("Android_1450").SetEventLabel ("Android_1450").SetEventValue (1));
					break;
				}
			} else {
				// Same product and price table as above, under the No_Login_Buy_Jewel category.
				switch (NetworkManager.PTR.m_sCID) {
				case "1":
					Main.PTR.GA3.LogTransaction ("Jewel_52", "Jewel_Shop", 4.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("No_Login_Buy_Jewel").SetEventAction ("Android_52").SetEventLabel ("Android_52").SetEventValue (1));
					break;
				case "2":
					Main.PTR.GA3.LogTransaction ("Jewel_110", "Jewel_Shop", 9.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("No_Login_Buy_Jewel").SetEventAction ("Android_110").SetEventLabel ("Android_110").SetEventValue (1));
					break;
				case "3":
					Main.PTR.GA3.LogTransaction ("Jewel_235", "Jewel_Shop", 19.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("No_Login_Buy_Jewel").SetEventAction ("Android_235").SetEventLabel ("Android_235").SetEventValue (1));
					break;
				case "4":
					Main.PTR.GA3.LogTransaction ("Jewel_360", "Jewel_Shop", 29.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("No_Login_Buy_Jewel").SetEventAction ("Android_360").SetEventLabel ("Android_360").SetEventValue (1));
					break;
				case "5":
					Main.PTR.GA3.LogTransaction ("Jewel_625", "Jewel_Shop", 49.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("No_Login_Buy_Jewel").SetEventAction ("Android_625").SetEventLabel ("Android_625").SetEventValue (1));
					break;
				case "6":
					Main.PTR.GA3.LogTransaction ("Jewel_1450", "Jewel_Shop", 99.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("No_Login_Buy_Jewel").SetEventAction ("Android_1450").SetEventLabel ("Android_1450").SetEventValue (1));
					break;
				}
			}
		}else if(Main.PTR.m_sDevice.Equals ("ios")){
			// The ios branch repeats the android table with IOS_ in place of Android_ in event
			// actions and labels.
			if (NetworkManager.m_bisLogin) {
				switch (NetworkManager.PTR.m_sCID) {
				case "1":
					Main.PTR.GA3.LogTransaction ("Jewel_52", "Jewel_Shop", 4.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("Login_Buy_Jewel").SetEventAction ("IOS_52").SetEventLabel ("IOS_52").SetEventValue (1));
					break;
				case "2":
					Main.PTR.GA3.LogTransaction ("Jewel_110", "Jewel_Shop", 9.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("Login_Buy_Jewel").SetEventAction ("IOS_110").SetEventLabel ("IOS_110").SetEventValue (1));
					break;
				case "3":
					Main.PTR.GA3.LogTransaction ("Jewel_235", "Jewel_Shop", 19.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("Login_Buy_Jewel").SetEventAction ("IOS_235").SetEventLabel ("IOS_235").SetEventValue (1));
					break;
				case "4":
					Main.PTR.GA3.LogTransaction ("Jewel_360", "Jewel_Shop", 29.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("Login_Buy_Jewel").SetEventAction ("IOS_360").SetEventLabel ("IOS_360").SetEventValue (1));
					break;
				case "5":
					Main.PTR.GA3.LogTransaction ("Jewel_625", "Jewel_Shop", 49.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("Login_Buy_Jewel").SetEventAction ("IOS_625").SetEventLabel ("IOS_625").SetEventValue (1));
					break;
				case "6":
					Main.PTR.GA3.LogTransaction ("Jewel_1450", "Jewel_Shop", 99.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("Login_Buy_Jewel").SetEventAction ("IOS_1450").SetEventLabel ("IOS_1450").SetEventValue (1));
					break;
				}
			} else {
				switch (NetworkManager.PTR.m_sCID) {
				case "1":
					Main.PTR.GA3.LogTransaction ("Jewel_52", "Jewel_Shop", 4.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("No_Login_Buy_Jewel").SetEventAction ("IOS_52").SetEventLabel ("IOS_52").SetEventValue (1));
					break;
				case "2":
					Main.PTR.GA3.LogTransaction ("Jewel_110", "Jewel_Shop", 9.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("No_Login_Buy_Jewel").SetEventAction ("IOS_110").SetEventLabel ("IOS_110").SetEventValue (1));
					break;
				case "3":
					Main.PTR.GA3.LogTransaction ("Jewel_235", "Jewel_Shop", 19.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("No_Login_Buy_Jewel").SetEventAction ("IOS_235").SetEventLabel ("IOS_235").SetEventValue (1));
					break;
				case "4":
					Main.PTR.GA3.LogTransaction ("Jewel_360", "Jewel_Shop", 29.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("No_Login_Buy_Jewel").SetEventAction ("IOS_360").SetEventLabel ("IOS_360").SetEventValue (1));
					break;
				case "5":
					Main.PTR.GA3.LogTransaction ("Jewel_625", "Jewel_Shop", 49.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("No_Login_Buy_Jewel").SetEventAction ("IOS_625").SetEventLabel ("IOS_625").SetEventValue (1));
					break;
				case "6":
					Main.PTR.GA3.LogTransaction ("Jewel_1450", "Jewel_Shop", 99.9, 0, 0, "USD");
					Main.PTR.GA3.LogEvent (new EventHitBuilder ().SetEventCategory ("No_Login_Buy_Jewel").SetEventAction ("IOS_1450").SetEventLabel ("IOS_1450").SetEventValue (1));
					break;
				}
			}
		}

		#endregion

	}

	/// <summary>
	/// 일회성 구매 아이템 깎기.
	/// </summary>
	/// <param name="XMLData">XML data.</param>
	public void Parse_Buy_Coin_Item(string XMLData){
		int   iItemLeftCount;

		xmlDoc = new XmlDocument ();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml (XMLData);
		NodeList = xmlDoc.ChildNodes;
		// Only the second entry of the first child's item list is read, and its count is stored at
		// item index 1 through SetItemLeftCountValue; other entries are ignored.
		iItemLeftCount = Convert.ToInt32 (NodeList [1].ChildNodes [0].ChildNodes [1].Attributes ["left_count"].Value);
		GameDataManager.PTR.SetItemLeftCountValue (1, iItemLeftCount);
	}
	#endregion
	/// <summary>
	/// 신년 이벤트.
	/// </summary>
	/// <param name="XMLData">XML data.</param>
	public void Parse_NewYear_Event(string XMLData){
		int   iItemLeftCount=0 , iType=0;
		string strItemId,strItemType;
		
		xmlDoc = new XmlDocument ();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml (XMLData);
		NodeList = xmlDoc.ChildNodes;
		// Scans the first child's entries in order and stops at the first whose itid and iid are
		// both "1"; if none matches, nothing is stored. Both attributes are read on every entry
		// passed, so each entry must carry them.
		for (int i = 0; i < NodeList [1].ChildNodes [0].ChildNodes.Count; i++) {
			strItemType = NodeList[1].ChildNodes[0].ChildNodes[i].Attributes["itid"].Value;
			strItemId = NodeList[1].ChildNodes[0].ChildNodes[i].Attributes["iid"].Value;
			if (strItemType.Equals ("1") && strItemId.Equals ("1")) {
				// iType is iid - 1, which is always 0 here because a match requires iid "1"; the
				// count comes from leftCount, spelled unlike the left_count read by the other
				// responses.
				iType = Convert.ToInt32 (NodeList [1].ChildNodes [0].ChildNodes [i].Attributes ["iid"].Value)-1;
				iItemLeftCount = Convert.ToInt32 (NodeList [1].ChildNodes [0].ChildNodes [i].Attributes ["leftCount"].Value);
				GameDataManager.PTR.SetitemLeftCount (iType, iItemLeftCount);
				break;
			}
		}
	}

	/// <summary>
	/// 일일 이벤트.
	/// </summary>
	/// <param name="XMLData">XML data.</param>
	public void Parse_Daily_Roulette_Event(string XMLData){
		xmlDoc = new XmlDocument ();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml (XMLData);
		NodeList = xmlDoc.ChildNodes;

		int iReward_Index = -1;
	
		// Credit is stored and the jewel display redrawn before the reward is worked out.
		GameDataManager.PTR.SetPlayerCredit(NodeList[1].Attributes["credit"].Value);

		UIManager.PTR.ShowPlayerJewelUI();
	
		// The reward index is the DAILYBONUSINFO child's reward_index minus one, so "4" gives 3.
		// If several such children exist the last one wins; if there are none, the index stays -1,
		// is not copied to the popup, and is still passed to the lookups below.
		for (int i = 0; i < NodeList [1].ChildNodes.Count; i++) {
			if(NodeList [1].ChildNodes[i].Name.Equals("DAILYBONUSINFO")){
				iReward_Index = Convert.ToInt32(NodeList [1].ChildNodes [i].Attributes ["reward_index"].Value)-1;
				PopupManager.PTR.m_iReward_index = iReward_Index;
			}
		}
		// The reward kind stored for that index decides what the popup shows: life, jewel and coin
		// use item type 1 with index 1, 2 and 3, and item uses type 2 with the reward's own index.
		// For jewel and coin the count is the new total from the response's credit or coin, while
		// the shown count is the bonus amount; life and item use the amount for both. Any other
		// kind leaves the popup fields as they were.
		if(GameDataManager.PTR.GetDailyBounsType(iReward_Index).Equals("life")){
			PopupManager.PTR.m_iItemType = 1;
			PopupManager.PTR.m_iItemIdx = 1;
			PopupManager.PTR.m_iItemCount = GameDataManager.PTR.GetDailyBounsAmount(iReward_Index);
			PopupManager.PTR.m_iViewItemCount = GameDataManager.PTR.GetDailyBounsAmount(iReward_Index);
		}else if(GameDataManager.PTR.GetDailyBounsType(iReward_Index).Equals("jewel")){
			PopupManager.PTR.m_iItemType = 1;
			PopupManager.PTR.m_iItemIdx = 2;
			PopupManager.PTR.m_iItemCount = Convert.ToInt32(NodeList[1].Attributes["credit"].Value);
			PopupManager.PTR.m_iViewItemCount = GameDataManager.PTR.GetDailyBounsAmount(iReward_Index);
		}else if(GameDataManager.PTR.GetDailyBounsType(iReward_Index).Equals("coin")){
			PopupManager.PTR.m_iItemType = 1;
			PopupManager.PTR.m_iItemIdx = 3;
			PopupManager.PTR.m_iItemCount = Convert.ToInt32(NodeList[1].Attributes["coin"].Value);
			PopupManager.PTR.m_iViewItemCount = GameDataManager.PTR.GetDailyBounsAmount(iReward_Index);
		}else if(GameDataManager.PTR.GetDailyBounsType(iReward_Index).Equals("item")){
			PopupManager.PTR.m_iItemType = 2;
			PopupManager.PTR.m_iItemIdx = GameDataManager.PTR.GetDailyBounsIndex(iReward_Index);
			PopupManager.PTR.m_iItemCount = GameDataManager.PTR.GetDailyBounsAmount(iReward_Index);
			PopupManager.PTR.m_iViewItemCount = GameDataManager.PTR.GetDailyBounsAmount(iReward_Index);
		}

		// Only when GetPlayerDailySpin_int returns 1 is the full reward table rebuilt:
		// PopupManager.xmlData is replaced by a new array with one entry per child of
		// DAILYBONUSINFO, each holding rid, r_type, r_index and r_amount as strings.
		if(GameDataManager.PTR.GetPlayerDailySpin_int() == 1){
			for (int i = 0; i < NodeList [1].ChildNodes.Count; i++) {
				if(NodeList [1].ChildNodes[i].Name.Equals("DAILYBONUSINFO")){
					PopupManager.PTR.xmlData = new XML_DailyReward[NodeList[1].ChildNodes[i].ChildNodes.Count];
					for (int k=0; k<NodeList[1].ChildNodes[i].ChildNodes.Count; k++) {
						XML_DailyReward iTempInfo = new XML_DailyReward();
				
						iTempInfo.rid 		= NodeList[1].ChildNodes[i].ChildNodes[k].Attributes["rid"].Value;
						iTempInfo.r_type 	= NodeList[1].ChildNodes[i].ChildNodes[k].Attributes["r_type"].Value;
						iTempInfo.r_index 	= NodeList[1].ChildNodes[i].ChildNodes[k].Attributes["r_index"].Value;
						iTempInfo.r_amount 	= NodeList[1].ChildNodes[i].ChildNodes[k].Attributes["r_amount"].Value;
					
						PopupManager.PTR.xmlData[k] = iTempInfo;
					}
				}
			}
		}
	}
	#endregion
}
