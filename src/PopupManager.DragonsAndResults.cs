/*
 * Drives several popups from the shared PopupManager: coming soon, the paged invite-friend list,
 * connection lost with retry, dragon info, dragon level-up with optional Facebook feed sharing,
 * and the game failed and success result screens. Most methods read player data from
 * GameDataManager when NetworkManager.m_bisLogin is set and from LocalDataManager otherwise, then
 * fill tk2d text meshes and sprites next to Show_Popup or Hide_Popup calls. A popup that should
 * follow a hide is queued by name in Rev_Popup_List. Retry on the connection-lost popup resends
 * the request NetworkManager kept in its m_DC fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class PopupManager : MonoBehaviour 
{
	private void ShowCommingSoonPopup()
	{
		Show_Popup("Popup_commingsoon", Popup_SP.LEFT, false);
	}
	
	private void HideCommingSoonPopup()
	{
		SoundManager.PTR.PlayOnceSound ("click");
		Hide_Popup("Popup_commingsoon", Popup_SP.RIGHT);
	}
	
	/// <summary>
	/// Closes the coming-soon popup and queues the dragon info popup by name in Rev_Popup_List
	/// instead of opening it here, so it follows the hide.
	/// </summary>
	private void CS_DragonBtn()
	{
		SoundManager.PTR.PlayOnceSound ("click");
		Hide_Popup("Popup_commingsoon", Popup_SP.RIGHT);
		Rev_Popup_List.Add("Popup_Dragon_Info");
	}

	#region [CheckAskKey_Last : 친구 초대 체크]
	/// <summary>
	/// Appends the next batch of invite buttons, at most 50 per call, to the friend board. Name and
	/// UID lists are fetched once and kept, and Max_AskKey_Cnt records how many buttons exist so
	/// far.
	/// </summary>
	public void CheckAskKey_Last()
	{			
		// Does nothing unless the scroll area's Value is exactly 1.
		if(m_KA_SA.Value == 1f)
		{
			// Lazy loads the invite names and UIDs on the first call. Later calls reuse the same
			// lists, so indexes into both stay aligned.
			if(AskKey_Name == null)
			AskKey_Name = GameDataManager.PTR.GetInviteFriendName();

			if(AskKey_UID == null)
			AskKey_UID = GameDataManager.PTR.GetInviteFriendUID();
		
			// Stops when every fetched name already has a button. An empty list therefore adds
			// nothing.
			if(AskKey_Name.Count <= Max_AskKey_Cnt)		//셀수있는 친구 이전 까지만 해준다.
				return;

			AskKey_Cnt += 50;

			// Grows the upper bound by 50 or by whatever is left, whichever is smaller. Example:
			// 120 names and a bound of 100 leaves 20, so the bound becomes 120.
			if(AskKey_Name.Count - Max_AskKey_Cnt < 50)
			{
				Max_AskKey_Cnt += AskKey_Name.Count - Max_AskKey_Cnt;
			}
			else
			{
				Max_AskKey_Cnt += 50;
			}

			for(int i=AskKey_Cnt; i<Max_AskKey_Cnt; i++)
			{
				// Each button is parented to the board and named "Inv_" plus its index. It shows
				// the friend's name and carries the UID on its UI_Invite_Event.
				m_Inst_Ask_Btn = Instantiate(m_Res_Invite_Btn,Vector3.zero, Quaternion.identity) as GameObject;
				m_Inst_Ask_Btn.transform.parent = m_go_KAFriendBoard.transform;
				m_Inst_Ask_Btn.transform.name = "Inv_"+i;

				m_IFName = m_Inst_Ask_Btn.transform.FindChild("I_FName").GetComponent<tk2dTextMesh>();
				m_IFName.text = AskKey_Name[i];

				m_UIIE = m_Inst_Ask_Btn.GetComponent<UI_Invite_Event>();
				m_UIIE.UID = AskKey_UID[i];

				// Every UID that gets a button is also recorded in NetworkManager's
				// m_NotGameFriendList.
				NetworkManager.PTR.m_NotGameFriendList.Add(AskKey_UID[i]);

				// Lays buttons out in two columns. Even indexes sit at x 0 and odd ones at x 230,
				// and each row of two drops 70 units. Example: index 5 is row 2, so its offset is
				// (230, -140).
				if(i%2 == 0)
				{
					m_Inst_Ask_Btn.transform.localPosition = AskKeyPos + new Vector3(0, -(i/2)*70, 0);
				}
				else
				{
					m_Inst_Ask_Btn.transform.localPosition = AskKeyPos + new Vector3(230, -(i/2)*70, 0);
				} 

				m_goAskInst.Add(m_Inst_Ask_Btn);
			}

			// Sizes the scroll content to the row count plus one, at 72 units per row. Example: a
			// bound of 120 gives (60 + 1) * 72 = 4392.
			m_KA_SA.ContentLength = (Max_AskKey_Cnt/2+1)*72;
		}
	}
	#endregion

	#region [ShowConnectLostPopup : 연결 끊김 팝업 Show]
	/// <summary>
	/// Closes every open popup, adjusts state for the request that failed, then shows the
	/// connection-lost popup and hides the loading indicator.
	/// </summary>
	public void ShowConnectLostPopup()
	{
		string[] oPopup = null;

		// Hides from a copied array instead of walking m_ActivePopup itself, so the loop does not
		// depend on what Hide_Popup does to that collection.
		if(m_ActivePopup.Count > 0)
		{
			oPopup = new string[m_ActivePopup.Count];
			m_ActivePopup.CopyTo(oPopup);

			for(int i=0; i<oPopup.Length; i++)
			{
				Hide_Popup (oPopup [i], Popup_SP.NONE);
			}

			oPopup = null;
		}

		// The close button is shown by default. Only the GAME_END and BUY_ONETIME_ITEM cases below
		// hide it, which leaves retry as the only way out.
		m_goCL_Close.SetActive (true);
		
		switch (NetworkManager.PTR.m_DCServerLogic) 
		{
		// Only when logged in: for each stage item flagged on PlayerManager, passes its cost times
		// m_fDisRate to SetPlayerCoin. The int cast truncates, so a cost of 1000 at 0.85 gives
		// 850. The coin UI is then refreshed.
		case ServerLogic.GAME_START:
			
			if(PlayerManager.PTR.m_bStageItem_1 && NetworkManager.m_bisLogin)
			{
				GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[0] * m_fDisRate));
			}

			if(PlayerManager.PTR.m_bStageItem_2 && NetworkManager.m_bisLogin)
			{
				GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[1] * m_fDisRate));
			}

			if(PlayerManager.PTR.m_bStageItem_3 && NetworkManager.m_bisLogin)
			{
				GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[2] * m_fDisRate));
			}

			UIManager.PTR.ShowPlayerCoinUI();

			break;

		case ServerLogic.GAME_END:
		case ServerLogic.BUY_ONETIME_ITEM:
			m_goCL_Close.SetActive (false);
			break;
		}

		Show_Popup ("Popup_connectionlost", Popup_SP.LEFT, false);

		UIManager.PTR.ShowLoading (false);
	}
	#endregion
	
	#region [HideConnectLostPopup : 연결 끊김 팝업 Hide]
	/// <summary>
	/// Outside the in-game scene this only hides the popup. In the game scene it also puts the
	/// board back to waiting for input.
	/// </summary>
	public void HideConnectLostPopup()
	{
		Hide_Popup ("Popup_connectionlost", Popup_SP.RIGHT);

		if (Main.PTR.GS == InGameScene.OBJ) 
		{
			UIManager.PTR.Set_InGame_ItemUI ();

			UIManager.PTR.m_bisItemClick = false;
			// Clears leftover item state: the item-end flag, the logic and item orders, and the
			// item flags. Input is then cleared and re-enabled, so the player can move again after
			// the interrupted request.
			BlockManager.PTR.m_BlockItem.m_bItemEnd = false; 			//아이템 잔여물 제거.
			
			BlockManager.PTR.m_Status = LogicStatus.INPUT;
			BlockManager.PTR.m_LogicSta = Logicorder.NONE;
			BlockManager.PTR.m_ItemLogic = Itemorder.NONE;
			
			BlockManager.PTR.m_BlockItem.ResetItemFlag();
			
			InputManager.PTR.ClearInput ();
			InputManager.PTR.SetInputEnable (true);

			BlockManager.PTR.m_bItemNetwork = false;
		}

	}
	#endregion

	#region [Retry_Button : 재시도 버튼 : 연결 끊김 팝업에서의 재시도 버튼 연동.]
	/// <summary>
	/// Starts SendClientData again with the server logic, URL, send data and form that
	/// NetworkManager kept from the failed request, then hides the popup without a slide direction.
	/// </summary>
	public void Retry_Button()
	{
		StartCoroutine (NetworkManager.PTR.SendClientData (NetworkManager.PTR.m_DCServerLogic, 
		                                                   NetworkManager.PTR.m_DCServerURL, 
		                                                   NetworkManager.PTR.m_DCSendData, 
		                                                   NetworkManager.PTR.m_DCForm));

		Hide_Popup ("Popup_connectionlost", Popup_SP.NONE);
	}
	#endregion

	#region [Show_Dragon_Info : 드래곤 정보 창 Show]
	/// <summary>
	/// Opens the dragon info popup and then fills it. The data is rebuilt from current values on
	/// every open.
	/// </summary>
	public void Show_Dragon_Info()
	{
		SoundManager.PTR.PlayOnceSound ("click");

		Show_Popup ("Popup_Dragon_Info", Popup_SP.UP, false);

		SetDragonInfoData ();
	}

	#endregion

	#region [Hide_Dragon_Info : 드래곤 정보 창 Hide]
	public void Hide_Dragon_Info()
	{
		SoundManager.PTR.PlayOnceSound ("click");

		Hide_Popup ("Popup_Dragon_Info", Popup_SP.UP);
	}

	#endregion

	#region [SetDragonInfoData : 드래곤 정보 창 데이터 셋팅]
	/// <summary>
	/// Fills the six dragon slots in order. Each slot gets its level, a star count shown as
	/// current/required, a progress bar, and either the dragon sprite or a locked egg that shows
	/// its unlock level.
	/// </summary>
	void SetDragonInfoData()
	{
		int PlayerGameLevel = 0;

		// Only the source of the player level depends on login. Even offline, the required star
		// count still comes from GameDataManager.
		if(NetworkManager.m_bisLogin)
		{
			PlayerGameLevel = GameDataManager.PTR.GetPlayerGameLevel ();			//플레이어 게임 레벨.
		}
		else
		{
			PlayerGameLevel = LocalDataManager.PTR.Data.GetLevel ();
		}

		int iReqStarCnt = 0;		//각 드래곤 필요 스타 개수.
		
		int iCurrStarCnt = 0; 	//각 드래곤 현재 스타 개수.

		float fDisRate = 0f;

		int iCurrLevel = 0;

		for(int i=0; i<6; i++)
		{
			if(NetworkManager.m_bisLogin)
			{
				iCurrLevel = GameDataManager.PTR.GetDragonCurrLevel (i);			//각 드래곤 현재 레벨.
				iReqStarCnt = GameDataManager.PTR.GetDragonLevelReqStarCnt (i, iCurrLevel);
				iCurrStarCnt = GameDataManager.PTR.GetPlayerStarTypeCnt (i);
			}
			else
			{
				iCurrLevel = LocalDataManager.PTR.Data.GetDragonLevel(i);
				
				iReqStarCnt = GameDataManager.PTR.GetDragonLevelReqStarCnt (i, iCurrLevel);
				iCurrStarCnt = LocalDataManager.PTR.Data.GetStarTypePoint(i);
			}

			// Every index from 0 to 5 caps the displayed level at 5. That also caps the number
			// appended to the sprite name below, so the highest clip is levelup5.
			switch(i)
			{
			case 0:
				if(iCurrLevel > 5)
				{
					iCurrLevel = 5;
				}
				break;
			case 1:
				if(iCurrLevel > 5)
				{
					iCurrLevel = 5;
				}
				break;
			case 2:
				if(iCurrLevel > 5)
				{
					iCurrLevel = 5;
				}
				break;
			case 3:
				if(iCurrLevel > 5)
				{
					iCurrLevel = 5;
				}
				break;
			case 4:
				if(iCurrLevel > 5)
				{
					iCurrLevel = 5;
				}
				break;
			case 5:
				if(iCurrLevel > 5)
				{
					iCurrLevel = 5;
				}
				break;
			}

			m_Dragon_Level[i].text = iCurrLevel.ToString();
			m_Dragon_Star_Cnt[i].text = iCurrStarCnt + "/" + iReqStarCnt;

			// Float division gives the fill ratio for the progress bar. Example: 12 of 20 stars is
			// 0.6, and more stars than required gives a value above 1.
			fDisRate = (float)iCurrStarCnt / (float)iReqStarCnt;		//디스플레이 비율.

			m_Dragon_Progress[i].Value = fDisRate;

			// Caps the player level at 655 before the unlock comparison.
			if(PlayerGameLevel > 655)
			{
				PlayerGameLevel = 655;
			}

			// A dragon shows as unlocked when its activation level is at most the player level
			// plus one. Example: with activation level 30, a player at level 29 already sees it.
			if(GameDataManager.PTR.GetDragonActiveUserLevel (i) <= PlayerGameLevel + 1)
			{
				m_goDragon[i].SetActive (true);

				// The egg arrays have one entry fewer than the dragon arrays, because index 0 has
				// no egg. Dragon i therefore uses egg i-1.
				if(i != 0)
				{
					m_goEgg[i-1].SetActive (false);
				}

				// Index order maps to color: 0 red, 1 blue, 2 yellow, 3 orange, 4 green, 5 purple.
				// The sprite name is the color clip plus the capped level.
				switch(i)			//드래곤 속성
				{
				case 0:
					m_Dragon_Img[i].SetSprite ("clip_red_dragon_levelup" + iCurrLevel);
					break;
				case 1:
					m_Dragon_Img[i].SetSprite ("clip_blue_dragon_levelup" + iCurrLevel);
					break;
				case 2:
					m_Dragon_Img[i].SetSprite ("clip_yellow_dragon_levelup" + iCurrLevel);
					break;
				case 3:
					m_Dragon_Img[i].SetSprite ("clip_orange_dragon_levelup" + iCurrLevel);
					break;

				case 4:
					m_Dragon_Img[i].SetSprite ("clip_green_dragon_levelup" + iCurrLevel);
					break;
				case 5:
					m_Dragon_Img[i].SetSprite ("clip_purple_dragon_levelup" + iCurrLevel);
					break;
				}
			}
			else
			{
				m_goDragon[i].SetActive (false);

				if(i != 0)
				{
					m_goEgg[i-1].SetActive (true);								//빨간 드래곤은 처음에 고정되어진 알이 없으므로 체크할떄 -1.
					m_EggLevel[i-1].text = "Level " + GameDataManager.PTR.GetDragonActiveUserLevel (i);
				}
			}
		}
	}
	#endregion

	#region [Hide_DragonLevelUp : 드래곤 레벨 업 창]
	public void Hide_DragonLevelUp()
	{
		SoundManager.PTR.PlayOnceSound ("click");

		Hide_Popup ("Popup_Dragon_Lvup", Popup_SP.RIGHT);
	}
	#endregion

	#region [SetDragonLevelUpData]
	/// <summary>
	/// Sets up the level-up popup for the dragon that matches PlayerManager.m_sStarType. Logged-in
	/// players also get a share checkbox and a "Continue" button. Offline players get no checkbox
	/// and an "OK" button.
	/// </summary>
	void SetDragonLevelUpData()
	{
		int PlayerLoginLevel = 0;

		if(NetworkManager.m_bisLogin)
		{
			m_goDL_Check.SetActive(true);

			// The checkbox mirrors the stored "Player_Action_Link" value: 1 means checked, any
			// other value means unchecked.
			if(AESPlayerPrefs.GetInt("Player_Action_Link") == 1)
			{
				m_DL_Check.SetActive(true);
			}
			else
			{
				m_DL_Check.SetActive(false);
			}

			// Star type codes do not map to dragon indexes in order: 0104 maps to 4, 0105 to 5 and
			// 0106 to 3. This matches the color order used in SetDragonInfoData. An unknown code
			// leaves the level at 0.
			switch(PlayerManager.PTR.m_sStarType)
			{
			case "0101":
				PlayerLoginLevel = GameDataManager.PTR.GetDragonCurrLevel (0);
				break;
			case "0102":
				PlayerLoginLevel = GameDataManager.PTR.GetDragonCurrLevel (1);
				break;
			case "0103":
				PlayerLoginLevel = GameDataManager.PTR.GetDragonCurrLevel (2);
				break;
			case "0104":
				PlayerLoginLevel = GameDataManager.PTR.GetDragonCurrLevel (4);
				break;
			case "0105":
				PlayerLoginLevel = GameDataManager.PTR.GetDragonCurrLevel (5);
				break;
			case "0106":
				PlayerLoginLevel = GameDataManager.PTR.GetDragonCurrLevel (3);
				break;
			}

			m_DL_ButtonText.text = "Continue";
		}
		else
		{
			m_goDL_Check.SetActive(false);

			switch(PlayerManager.PTR.m_sStarType)
			{
			case "0101":
				PlayerLoginLevel = LocalDataManager.PTR.Data.GetDragonLevel(0);
				break;
			case "0102":
				PlayerLoginLevel = LocalDataManager.PTR.Data.GetDragonLevel(1);
				break;
			case "0103":
				PlayerLoginLevel = LocalDataManager.PTR.Data.GetDragonLevel(2);
				break;
			case "0104":
				PlayerLoginLevel = LocalDataManager.PTR.Data.GetDragonLevel(4);
				break;
			case "0105":
				PlayerLoginLevel = LocalDataManager.PTR.Data.GetDragonLevel(5);
				break;
			case "0106":
				PlayerLoginLevel = LocalDataManager.PTR.Data.GetDragonLevel(3);
				break;
			}

			m_DL_ButtonText.text = "OK";
		}
		
		m_DL_DESText.text = "Your dragon has evolved!";

		// The colors follow the same mapping, so 0104 is green and 0106 is orange, as at dragon
		// indexes 4 and 3.
		switch(PlayerManager.PTR.m_sStarType)			//드래곤 속성
		{
		case "0101":
			m_DL_DragonImg.SetSprite ("clip_red_dragon_levelup" + PlayerLoginLevel);
			break;
		case "0102":
			m_DL_DragonImg.SetSprite ("clip_blue_dragon_levelup" + PlayerLoginLevel);
			break;
		case "0103":
			m_DL_DragonImg.SetSprite ("clip_yellow_dragon_levelup" + PlayerLoginLevel);
			break;
		case "0104":
			m_DL_DragonImg.SetSprite ("clip_green_dragon_levelup" + PlayerLoginLevel);
			break;
		case "0105":
			m_DL_DragonImg.SetSprite ("clip_purple_dragon_levelup" + PlayerLoginLevel);
			break;
		case "0106":
			m_DL_DragonImg.SetSprite ("clip_orange_dragon_levelup" + PlayerLoginLevel);
			break;
		}

		// Enlarges the sprite to 2.5 times in x and y and keeps z at 1.
		m_DL_DragonImg.scale = new Vector3(2.5f, 2.5f, 1f);
	}
	#endregion

	#region [DragonLevelUpChecker]
	/// <summary>
	/// Toggles the stored share preference between 1 and 0 and keeps the check mark in step.
	/// Dragon_LevelUp_Shart_Btn reads the same value later.
	/// </summary>
	public void DragonLevelUpChecker()
	{
		SoundManager.PTR.PlayOnceSound ("click");

		if(AESPlayerPrefs.GetInt("Player_Action_Link") == 1)
		{
			AESPlayerPrefs.SetInt("Player_Action_Link", 0);
			m_DL_Check.SetActive(false);
		}
		else
		{
			AESPlayerPrefs.SetInt("Player_Action_Link", 1);
			m_DL_Check.SetActive(true);
		}
	}
	#endregion

	#region [Dragon_LevelUp_Shart_Btn : 드래곤 레벨업 공유 버튼]
	/// <summary>
	/// Builds a feed post about the current dragon's level and posts it only when sharing is
	/// checked and the player is logged in. Otherwise it just closes the popup.
	/// </summary>
	public void Dragon_LevelUp_Shart_Btn()
	{
		SoundManager.PTR.PlayOnceSound ("click");
		
		string sDragonLevel = string.Empty;

		string sShareURL = string.Empty;

		int iPlayerStarType = 0;

		int iSDLevel = 0;

		// Uses the same star type to index mapping as the level-up popup. An unknown code gets the
		// label "Error", index 0 and level 0.
		switch(PlayerManager.PTR.m_sStarType)
		{
		case "0101":
			sDragonLevel = "Peppy";
			iPlayerStarType = 0;
			iSDLevel = GameDataManager.PTR.GetDragonCurrLevel (0);
			break;
		case "0102":
			sDragonLevel = "Berry";
			iPlayerStarType = 1;
			iSDLevel = GameDataManager.PTR.GetDragonCurrLevel (1);
			break;
		case "0103":
			sDragonLevel = "Lemy";
			iPlayerStarType = 2;
			iSDLevel = GameDataManager.PTR.GetDragonCurrLevel (2);
			break;
		case "0104":
			sDragonLevel = "Philip";
			iPlayerStarType = 4;
			iSDLevel = GameDataManager.PTR.GetDragonCurrLevel (4);
			break;
		case "0105":
			sDragonLevel = "Eggle";
			iPlayerStarType = 5;
			iSDLevel = GameDataManager.PTR.GetDragonCurrLevel (5);
			break;
		case "0106":
			sDragonLevel = "Carey";
			iPlayerStarType = 3;
			iSDLevel = GameDataManager.PTR.GetDragonCurrLevel (3);
			break;
		default:
			sDragonLevel = "Error";
			break;
		}

		if(AESPlayerPrefs.GetInt("Player_Action_Link") == 1 && NetworkManager.m_bisLogin)
		{
			UIManager.PTR.ShowLoading(true);
			
			// The timestamp is refreshed first, so the link built next carries the current value
			// of m_iNetTimeStamp along with the player's UID.
			NetworkManager.PTR.SetTimeStamp();		
			
			sShareURL = "https://apps.facebook.com/playpigdragon/index.php?pbtype=sharewin&targetuid=" + NetworkManager.PTR.m_sUID + "&timestamp=" + NetworkManager.PTR.m_iNetTimeStamp;

	        Dictionary<string, string> FeedParams = new Dictionary<string, string>();
	        FeedParams.Add("link", sShareURL);
	        FeedParams.Add("name", "Dragon levelup!");
			FeedParams.Add("description", "WoW! Your Dragon " + sDragonLevel + " is now LV." + iSDLevel);
	        FeedParams.Add("caption", "Pig&Dragon");
	        FeedParams.Add("picture", GameDataManager.PTR.GetDragonShareLevelupIcon (iPlayerStarType));
			// The actions value is a hand-built JSON object, and it reuses the same share link.
			FeedParams.Add("actions", "{\"name\":\"Get Free Coin\" , \"link\":\"" + sShareURL + "\"}");
	        // Posts to the player's own feed. The loading indicator stays visible until the
	        // callback below runs.
	        FB.API("/me/feed", Facebook.HttpMethod.POST, Dragon_Lvup_Action_Link, FeedParams);
		}
		else
		{
			Hide_Popup("Popup_Dragon_Lvup", Popup_SP.RIGHT);
		}
	}

	/// <summary>
	/// Runs when the Facebook call returns and does not inspect the result. It always hides
	/// loading, calls All_Action_Link and closes the popup.
	/// </summary>
	void Dragon_Lvup_Action_Link(FBResult result)
	{
		UIManager.PTR.ShowLoading(false);
		NetworkManager.PTR.All_Action_Link();
		Hide_Popup("Popup_Dragon_Lvup", Popup_SP.RIGHT);
	}
	#endregion

	#region [Failed_GiveUp_Btn : 게임 실패 : 포기 버튼]
	/// <summary>
	/// Marks the failure as final by setting m_bisFailed and setting the block manager's
	/// m_iSuccessStage to 2, then slides the failed popup up and out.
	/// </summary>
	public void Failed_GiveUp_Btn()
	{
		SoundManager.PTR.PlayOnceSound ("click");

		m_bisFailed = true;					//포기 버튼..

		BlockManager.PTR.m_iSuccessStage = 2;		//포기 버튼.
	
		PopupManager.PTR.Hide_Popup ("Popup_Game_Failed", Popup_SP.UP);
	}
	#endregion

	#region [Failed_MoveBuy_Btn : 12 Jewel Buy 버튼]
	/// <summary>
	/// Spends 8 credits for extra moves. m_bisFailed is cleared so the game returns to the stage
	/// instead of ending.
	/// </summary>
	public void Failed_MoveBuy_Btn()
	{
		SoundManager.PTR.PlayOnceSound ("click");

		m_bisFailed = false;	//무브 구매는 Stage로 되돌려준다.

		if(NetworkManager.m_bisLogin)
		{
			// Logged in: with fewer than 8 credits the failed popup closes and the jewel shop is
			// queued. With 8 or more the server is asked to buy one-time item "7".
			if(GameDataManager.PTR.GetPlayerCredit() < 8)
			{
				m_bisGameFailed = true;

				PopupManager.PTR.Hide_Popup ("Popup_Game_Failed", Popup_SP.UP);
				Rev_Popup_List.Add ("Popup_shop_jewel");
			}
			else
			{
				NetworkManager.PTR.Buy_OneTime_Item ("7");
			}
		}
		else
		{
			// Offline: the 8 credits are deducted locally and the move count is set to 5, not
			// increased by 5. Without enough credits the shop opens only if the network is
			// reachable; otherwise the network-lost popup is shown.
			if(LocalDataManager.PTR.Data.GetCredit () >= 8)
			{
				LocalDataManager.PTR.Data.SetCreditValue (-8);

				PlayerManager.PTR.m_iMoveCnt = 5;

				UIManager.PTR.SetMoveCount ();

				PopupManager.PTR.Hide_Popup ("Popup_Game_Failed", Popup_SP.NONE);
			}
			else
			{
				if(NetworkManager.m_bisNetwork)
				{
					m_bisGameFailed = true;

					PopupManager.PTR.Hide_Popup ("Popup_Game_Failed", Popup_SP.UP);
					Rev_Popup_List.Add ("Popup_shop_jewel");
				}
				else
				{
					Show_NetworkLost();
				}
			}
		}
	}
	#endregion
	
	#region [Failed_SetPopupData : 게임 실패 셋팅]
	/// <summary>
	/// Fills the failed popup. It shows the jewel balance and up to four goal icons, each with
	/// progress text, a check or X mark, and a sprite picked by block ID.
	/// </summary>
	public void Failed_SetPopupData()
	{
		int GoalCnt = 0;

		float siblingAmount = 100;

		Vector3 tb_TargetPos = Vector3.zero;		//Popup_Game_Failed 팝업 목표 블럭 시작 포지션.

		GoalCnt = GameDataManager.PTR.GOALBLOCK.Count;		//목표 블럭 갯수.

		// The start x depends on the goal count, and icons are spaced 100 apart. Example: 3 goals
		// give x = -85, 15, 115. Any other count keeps the start at the origin.
		if(GoalCnt == 1)
		{
			tb_TargetPos = new Vector3(10, -60, 0);
		}
		else if(GoalCnt == 2)
		{
			tb_TargetPos = new Vector3(-40, -60, 0);
		}
		else if(GoalCnt == 3)
		{
			tb_TargetPos = new Vector3(-85, -60, 0);
		}
		else if(GoalCnt == 4)
		{
			tb_TargetPos = new Vector3(-150, -60, 0);
		}

		if(NetworkManager.m_bisLogin)
		{
			// "#,0" groups thousands and still prints a single 0 for an empty balance.
			m_GF_Jewel_Cnt.text = string.Format("{0:#,0}", GameDataManager.PTR.GetPlayerCredit());
		}
		else
		{
			m_GF_Jewel_Cnt.text = string.Format("{0:#,0}", LocalDataManager.PTR.Data.GetCredit());
		}

		// Only four slots exist. Goals past the fourth are not shown, and with zero goals every
		// slot is hidden.
		for(int i=0; i<4; i++)
		{
			if(GoalCnt > i)
			{		
				m_goTarget[i].SetActive(true);
				m_goTarget[i].transform.localPosition = tb_TargetPos + new Vector3(siblingAmount*i, 0, 0);

				// IDs containing "700", such as 7001 and 7002, count as one goal each. They show
				// 1/1 once current reaches the goal and 0/1 before that.
				if(GameDataManager.PTR.GOALBLOCK[i].BlockID.Contains ("700"))	//PigSurprise
				{
					if(GameDataManager.PTR.GOALBLOCK[i].m_iCurrCnt >= GameDataManager.PTR.GOALBLOCK[i].m_iGoalCnt)
					{
						m_tmTarget[i].text = "1/1";
					}
					else
					{
						m_tmTarget[i].text = "0/1";
					}
				}
				else
				{
					m_tmTarget[i].text = GameDataManager.PTR.GOALBLOCK[i].m_iCurrCnt + "/" + GameDataManager.PTR.GOALBLOCK[i].m_iGoalCnt;	//목표 블럭						
				}

				if(GameDataManager.PTR.GOALBLOCK[i].m_iCurrCnt >= GameDataManager.PTR.GOALBLOCK[i].m_iGoalCnt)
				{
					m_goFCheck[i].SetSprite ("icon_check");												//목표 블럭 체크 및 실패 X.
				}					
				else
				{
					m_goFCheck[i].SetSprite ("icon_x");
				} 

				// Each known ID loads one of two sprite collections through Resources.Load before
				// picking the sprite. An ID not listed keeps whatever collection and sprite the
				// slot already had.
				switch(GameDataManager.PTR.GOALBLOCK[i].BlockID)		//각 포인트 스테이지에 해당하는 블럭 이미지.
				{
				case "0101":
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("ingame_block_1");
					break;

				case "0102":
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("ingame_block_2");
					break;

				case "0103":
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("ingame_block_3");
					break;

				case "0104":
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("ingame_block_4");
					break;

				case "0105":
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("ingame_block_5");
					break;

				case "0106":
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("ingame_block_6");
					break;

				case "0301":
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("obstacle_flower");
					break;

				case "0501":
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("ingame_block_rock");
					break;

				case "0701":
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("ingame_block_net");
					break;

				case "6001":
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("jam_001");
					break;

				case "6002":
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("jam_002");
					break;

				case "6003":
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("jam_003");
					break;

				case "7001":
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("ob_pig_red");
					break;

				case "7002":
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("ob_pig_blue");
					break;
				case "1504":		//golden key..
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("ob_gold_04");
					break;
				case "1601":
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("bomb_normal");
					break;

				case "0803":		//Silver
					m_spTargetImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_spTargetImg[i].SetSprite ("Silver_03");
					break;
				}

			}
			else
			{
				m_goTarget[i].SetActive(false);
			}
		}
	}
	#endregion

	#region [GS_SetPopupData : 게임 성공 셋팅]
	/// <summary>
	/// Fills the success popup with the goal score, the star color of the clicked level and up to
	/// four goal icons. It does not open the popup; Show_GameSuccess_Popup does that.
	/// </summary>
	public void GS_SetPopupData()
	{
		//Gmae_Success Popup.
		Main.PTR.m_bEscape = false;

		int GoalCnt = 0;
		
		GoalCnt = GameDataManager.PTR.GOALBLOCK.Count;		//목표 블럭 갯수.

		Vector3 tb_TargetPos = Vector3.zero;		//Popup_Game_Success 팝업 목표 블럭 시작 포지션.
		
		float siblingAmount = 100;

		// Same centering scheme as the failed popup, but with its own offsets: 3 goals give x =
		// -100, 0, 100 at y -25.
		if(GoalCnt == 1)
		{
			tb_TargetPos = new Vector3(0, -25, 0);
		}
		else if(GoalCnt == 2)
		{
			tb_TargetPos = new Vector3(-50, -25, 0);
		}
		else if(GoalCnt == 3)
		{
			tb_TargetPos = new Vector3(-100, -25, 0);
		}
		else if(GoalCnt == 4)
		{
			tb_TargetPos = new Vector3(-150, -25, 0);
		}

		// "0,0" groups thousands, so 12345 shows as 12,345.
		m_sScore = string.Format("{0:0,0}", GameDataManager.PTR.GOALSCORE);

		m_GS_GoalText.text = "Get " + m_sScore + " Score!";

		string EggleStarType = GameDataManager.PTR.GetGameStarType (PlayerManager.PTR.m_iClickLevel);

		// An unknown star type leaves the target star sprite unchanged.
		switch(EggleStarType)
		{
		case "0101":
			m_GS_Target_Star.SetSprite ("star_red");
			break;
		case "0102":
			m_GS_Target_Star.SetSprite ("star_blue");
			break;
		case "0103":
			m_GS_Target_Star.SetSprite ("star_yellow");
			break;
		case "0104":
			m_GS_Target_Star.SetSprite ("star_green");
			break;
		case "0105":
			m_GS_Target_Star.SetSprite ("star_purple");
			break;
		case "0106":
			m_GS_Target_Star.SetSprite ("star_orange");
			break;
		}

		for(int i=0; i<4; i++)
		{
			if(GoalCnt > i)
			{
				m_GS_Obj[i].SetActive(true);
				m_GS_Obj[i].transform.localPosition = tb_TargetPos + new Vector3(siblingAmount*i, 0, 0);
				
				// IDs containing "700" always show x1, whatever their goal count. Other blocks
				// show x plus their goal count.
				if(GameDataManager.PTR.GOALBLOCK[i].BlockID.Contains ("700"))		//PigSurprise.
				{
					m_GS_SGLabel[i].text = "x1";
				}
				else
				{
					m_GS_SGLabel[i].text = "x" + GameDataManager.PTR.GOALBLOCK[i].m_iGoalCnt;
				}
				
				// Uses the same ID to sprite table as the failed popup, listed in a different
				// order. An unlisted ID again keeps the slot's previous sprite.
				switch(GameDataManager.PTR.GOALBLOCK[i].BlockID)		//각 포인트 스테이지에 해당하는 블럭 이미지.
				{
				case "0101":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("ingame_block_1");
					break;
					
				case "0102":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("ingame_block_2");
					break;
					
				case "0103":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("ingame_block_3");
					break;
					
				case "0104":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("ingame_block_4");
					break;
					
				case "0105":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("ingame_block_5");
					break;
					
				case "0106":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("ingame_block_6");
					break;
					
				case "0301":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("obstacle_flower");
					break;
					
				case "0501":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("ingame_block_rock");
					break;
					
				case "0701":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("ingame_block_net");
					break;

				case "0803":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("Silver_03");
					break;
					
				case "6001":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("jam_001");
					break;
					
				case "6002":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("jam_002");
					break;
					
				case "6003":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("jam_003");
					break;
					
				case "7001":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("ob_pig_red");
					break;
					
				case "7002":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("ob_pig_blue");
					break;

				case "1504":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("ob_gold_04");
					break;
				case  "1601":
					m_GS_GBImg[i].Collection = Resources.Load ("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
					m_GS_GBImg[i].SetSprite ("bomb_normal");
					break;

				}

			}
			else
			{
				m_GS_Obj[i].SetActive(false);
			}
		}
	}

	public void Show_GameSuccess_Popup()
	{
		Show_Popup ("Popup_Game_Success", Popup_SP.UP, true);
	}
	
	#endregion


}
