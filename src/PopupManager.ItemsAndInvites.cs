/*
 * Runs a set of popups for the game: the stage-clear result with timed fireworks, buying an
 * in-game item, a paged list of friends to invite, the item-unlocked notice with an optional
 * Facebook feed post, and the message center. Purchases go to the server through NetworkManager
 * when logged in, or change LocalDataManager credit and item counts when not. If the player lacks
 * credit, the jewel shop name is queued in Rev_Popup_List and the item popup is hidden. The invite
 * rows and NetworkManager.m_NotGameFriendList are rebuilt together, so Invite_Friend_Button sends
 * the UIDs of the rows shown so far. SetInviteFriendData must build the first page before
 * CheckFriendList_Last adds more.
 */
using UnityEngine;
using System.Collections;
using System;
using Facebook;
using System.Collections.Generic; //need to import this for popdictionary

public partial class PopupManager : MonoBehaviour
{
	//Stage Success popup

	public IEnumerator Success_StagePopupData()
	{
		// Stays true until 1.2 seconds have built up in m_fTime.
		bool m_bisLoop = true;

		float m_fTime = 0.0f;

		// Each firework branch runs only when this counter holds the previous step's value, so the
		// three fireworks spawn once each, in order 0, 1, 2, even though a 0.1 s window can cover
		// several frames.
		int m_iFireWorkOrder = 0;

		// "0,0" groups thousands and pads to at least two digits, so a score of 5 shows "05" and
		// 12345 shows "12,345".
		m_GS_Succ_Label.text = string.Format("{0:0,0}",PlayerManager.PTR.m_iPlayerScore);
		
		m_sStarType = GameDataManager.PTR.GetGameStarType(PlayerManager.PTR.m_iClickLevel);

		// All three stars get the stage colour and are hidden first. The switch below then turns
		// on only as many as m_iStarPoint asks for. A star type not listed leaves the sprite
		// unchanged.
		for(int i = 0; i < 3; i ++)
		{
			switch(m_sStarType)
			{				
			case "0101" :
				GS_Succ_Star_Spr[i].SetSprite("star_red");
				break;
			case "0102" :
				GS_Succ_Star_Spr[i].SetSprite("star_blue");
				break;
			case "0103" :
				GS_Succ_Star_Spr[i].SetSprite("star_yellow");
				break;
			case "0104" :
				GS_Succ_Star_Spr[i].SetSprite("star_green");
				break;
			case "0105" :
				GS_Succ_Star_Spr[i].SetSprite("star_purple");
				break;
			case "0106" :
				GS_Succ_Star_Spr[i].SetSprite("star_orange");
				break;
			}			
			GS_Succ_Star[i].SetActive(false);
		}

		// A star point of 0 or above 3 leaves every star hidden.
		switch(PlayerManager.PTR.m_iStarPoint)
		{
		case 1 :
			GS_Succ_Star[0].SetActive(true);
			break;
		case 2 :
			GS_Succ_Star[0].SetActive(true);
			GS_Succ_Star[1].SetActive(true);
			break;
		case 3 :
			GS_Succ_Star[0].SetActive(true);
			GS_Succ_Star[1].SetActive(true);
			GS_Succ_Star[2].SetActive(true);
			break;
		}		

		yield return null;

		while(m_bisLoop)
		{
			m_fTime += Time.deltaTime;
			
			// The sound call is outside the order check, so it runs on each frame whose elapsed
			// time falls inside this window.
			if(0.3f < m_fTime && m_fTime < 0.4f)
			{
				SoundManager.PTR.PlayOnceSound("finale");
				if(0 == m_iFireWorkOrder)
				{
					EffectManager.PTR.CreateEffect3("Eff_FireWork",new Vector3(0f,120f,-10),Vector3.zero,"e_firework_01");
					m_iFireWorkOrder = 1;
				}
			}
			else if(0.6f < m_fTime && m_fTime < 0.7f)
			{
				if(1 == m_iFireWorkOrder)
				{		
					EffectManager.PTR.CreateEffect3("Eff_FireWork",new Vector3(-250f,40f,-10),Vector3.zero,"e_firework_02");
					m_iFireWorkOrder = 2;
				}
			}
			else if(0.9f < m_fTime && m_fTime < 1.0f)
			{
				if(2 == m_iFireWorkOrder)
				{
					EffectManager.PTR.CreateEffect3("Eff_FireWork",new Vector3(250f,40f,-10),Vector3.zero,"e_firework_03");
					m_iFireWorkOrder = 3;
				}
			}			
			
			// The loop ends on the first frame past 1.2 s, after the last firework window has
			// closed.
			if(m_fTime > 1.2f)
			{
				m_bisLoop = false;
			}	
			
			yield return null;			
		}
		// Set only after the firework sequence finishes, not when the popup first fills.
		BlockManager.PTR.m_iSuccessStage = 1;
	}


	//HelpRequest
	
	public void ShowHelpReceivePopup()
	{
		// The popup is shown before its data is filled.
		Show_Popup("Popup_helpreceived",Popup_SP.LEFT,false);		
		SetHelpReceivePopupData ();
	}
	
	void SetHelpReceivePopupData()
	{

	}

	public void HideHelpReceivePopup()
	{
		Hide_Popup("Popup_helpreceived",Popup_SP.RIGHT);
	}
	
	//InGameItem

	public void HideBuyItemPopup()
	{
		SoundManager.PTR.PlayOnceSound("click");

		// -1 means no earlier item id was saved, so the current id is kept. Otherwise the saved id
		// is restored when the popup closes.
		if(m_iPrevItemID != -1)
		{
			m_iInGameItemId = m_iPrevItemID;
		}

		Hide_Popup("Popup_ingame_Item",Popup_SP.RIGHT);
	}

	public void Buy_Jewel_Btn()
	{
		SoundManager.PTR.PlayOnceSound("click");		
		
		// Same steps as the not-enough-credit branches of Buy_Item_Btn: mark that the shop came
		// from the in-game item popup, queue the jewel shop, then hide this popup.
		m_bisInGameItem = true;

		//Push another popup
		Rev_Popup_List.Add ("Popup_shop_jewel");

		Hide_Popup("Popup_ingame_Item",Popup_SP.RIGHT);	
	}

	public void Buy_Item_Btn()
	{
		int iPlayerCredit = 0;

		int iItemPrice = 0;

		int iItemBundle = 0;


		SoundManager.PTR.PlayOnceSound("click");

		// When logged in, the server balance and price are compared and the purchase itself goes
		// through NetworkManager. The local branch below deducts credit and adds items itself.
		if(true == NetworkManager.m_bisLogin)
		{

			iPlayerCredit = GameDataManager.PTR.GetPlayerCredit();

			iItemPrice = GameDataManager.PTR.GetItemCreditPrice(m_iInGameItemId);
			// Equal credit is enough. For example, credit 10 and price 10 buys the item.
			if(iPlayerCredit >= iItemPrice)
			{
					// Analytics are logged only for "ios" and "android". Any other device string
					// sends no event.
					if(Main.PTR.m_sDevice == "ios")
					{
						Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Item").SetEventAction("IOS_Item_" + m_iInGameItemId).SetEventLabel("IOS_Item_" + m_iInGameItemId).SetEventValue(1));
					}
					else if(Main.PTR.m_sDevice == "android")
					{
						Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Item").SetEventAction("AND_Item_" + m_iInGameItemId).SetEventLabel("AND_Item_" + m_iInGameItemId).SetEventValue(1));
					}
					
				NetworkManager.PTR.BuyInGameItem(m_iInGameItemId);
			}
			else
			{
				//do not have enough balance
				m_bisInGameItem = true;

				//Push another popup
				Rev_Popup_List.Add ("Popup_shop_jewel");		

				Hide_Popup("Popup_ingame_Item",Popup_SP.RIGHT);	
			}
		}
		else
		{
			//Not loggedin

			//Coin check
			iPlayerCredit = LocalDataManager.PTR.Data.GetCredit();

			// Offline, item 6 is priced and bundled as item 11. The count is still stored under id
			// 6 further down. SetInGameItemData uses the same mapping for the name and price
			// shown.
			if(m_iInGameItemId == 6)
			{
				//take renewable item count
				iItemBundle = GameDataManager.PTR.GetItemBundleSize(11);
				//take renewable item price
				iItemPrice = GameDataManager.PTR.GetItemCreditPrice(11);
			}
			else
			{
				iItemBundle = GameDataManager.PTR.GetItemBundleSize(m_iInGameItemId);
				iItemPrice = GameDataManager.PTR.GetItemCreditPrice(m_iInGameItemId);
			}
			if(iPlayerCredit >= iItemPrice)
			{
			// The price is passed as a negative amount.
			LocalDataManager.PTR.Data.SetCreditValue(-iItemPrice);		
			
			LocalDataManager.PTR.Data.SetitemCntValue(m_iInGameItemId, iItemBundle);
			
			// The item UI is refreshed before the popup closes, so the new count is visible right
			// away.
			UIManager.PTR.Set_InGame_ItemUI();
			UIManager.PTR.ResetItemData();
			Hide_Popup("Popup_ingame_Item",Popup_SP.RIGHT);	

					if(Main.PTR.m_sDevice == "ios")
					{
						Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Item").SetEventAction("IOS_Item_" + m_iInGameItemId).SetEventLabel("IOS_Item_" + m_iInGameItemId).SetEventValue(1));
					}
					else if(Main.PTR.m_sDevice == "android")
					{
						Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Item").SetEventAction("AND_Item_" + m_iInGameItemId).SetEventLabel("AND_Item_" + m_iInGameItemId).SetEventValue(1));
					}
					
			}
			else
			{
				//do not have enough balance
				m_bisInGameItem = true;
				
				//Push another popup
				Rev_Popup_List.Add ("Popup_shop_jewel");		
				
				Hide_Popup("Popup_ingame_Item",Popup_SP.RIGHT);	
			}
		}

	}
		
	
	/// <summary>
	/// Fills the buy-item popup for m_iInGameItemId. Ids 6 and 11 share one image and text. Any
	/// other unlisted id leaves the sprite as it was and the description empty.
	/// </summary>
	public void SetInGameItemData() //setting ingameinfo
	{
		string m_sItemDes = string.Empty;
		
		switch(m_iInGameItemId)
		{
		case 0:			
			m_BI_Sprite.SetSprite("bg_item_01");
			m_sItemDes = "Adds additional \n 3 points to \n a selected fruit.";
			break;
		case 1:
			m_BI_Sprite.SetSprite("bg_item_02");
			m_sItemDes = "Removes blocks \n and flowers.";
			break;
		case 2:			
			m_BI_Sprite.SetSprite("bg_item_03");
			m_sItemDes = "Collects all the blocks \n in a row.";
			break;
		case 3:
			m_BI_Sprite.SetSprite("bg_item_04");
			m_sItemDes = "adds 1 additional\n points to all\n required fruits.";
			break;
		case 4:
			m_BI_Sprite.SetSprite("bg_item_05");
			m_sItemDes = "collects all of \nthe selected block of \nthe same color.";
			break;
		case 5:
			m_BI_Sprite.SetSprite("bg_item_06");
			m_sItemDes = "cleans all \nthe dirty blocks.";
			break;
		case 6: case 11:
			m_BI_Sprite.SetSprite("bg_item_07");
			m_sItemDes = "changes all\n bars into coins.";
			break;
		default:
			break;
		}
		
		m_BI_ItemDes.text = m_sItemDes;

		// Logged in, the name and price use the id as is. Offline, id 6 is shown as item 11,
		// matching the price Buy_Item_Btn charges.
		if(true == NetworkManager.m_bisLogin)
		{
			m_BI_ItemName.text = GameDataManager.PTR.GetItemName(m_iInGameItemId);

			// "#,0" groups thousands but shows at least one digit: 0 shows "0" and 1234 shows
			// "1,234".
			m_BI_JewelCnt.text = string.Format("{0:#,0}",GameDataManager.PTR.GetPlayerCredit()); //number format	

			m_BI_Item_Price.text = GameDataManager.PTR.GetItemCreditPrice(m_iInGameItemId).ToString();
		}
		else
		{
			if(m_iInGameItemId == 6)
			{
				m_BI_ItemName.text = GameDataManager.PTR.GetItemName(11);
				
				m_BI_Item_Price.text = GameDataManager.PTR.GetItemCreditPrice(11).ToString();
			}
			else
			{
				m_BI_ItemName.text = GameDataManager.PTR.GetItemName(m_iInGameItemId);
				
				m_BI_Item_Price.text = GameDataManager.PTR.GetItemCreditPrice(m_iInGameItemId).ToString();
			}
			m_BI_JewelCnt.text = string.Format("{0:#,0}",LocalDataManager.PTR.Data.GetCredit()); //number format
		}

		// Input is switched on only after every label has been written.
		InputManager.PTR.SetInputEnable(true);
	}
	
	//Friend Invite

	public void ShowInvitePopup()
	{
		// With no friends to invite, the click does nothing, not even the click sound.
		if(GameDataManager.PTR.GetInviteFriendCount () > 0)
		{
			SoundManager.PTR.PlayOnceSound("click");
			
			Show_Popup("Popup_Invite",Popup_SP.LEFT,false);

			SetInviteFriendData();
		}
	}

	public void Hide_Invite_Popup()
	{
		SoundManager.PTR.PlayOnceSound("click");

		// Destroying the rows and clearing the list stops rows from stacking up when the popup is
		// opened again.
		if(m_goInviteInst.Count > 0) //delete already inst item
		{
			for(int i = 0; i < m_goInviteInst.Count; i ++)
			{
				GameObject.Destroy(m_goInviteInst[i]);
			}
			m_goInviteInst.Clear();
		}

		Hide_Popup("Popup_Invite",Popup_SP.RIGHT);
	}

	public void Invite_Friend_Button()
	{
		m_bisStopMiddle = true;

		SoundManager.PTR.PlayOnceSound("click");

		List<string> ForInvTmp = new List<string>();
		
		// At most 50 UIDs go into one invite call. For example, if 120 rows have been loaded, only
		// the first 50 are sent.
		if(NetworkManager.PTR.m_NotGameFriendList.Count > 50)
		{
			for(int i = 0; i < 50; i ++)
			{
				ForInvTmp.Add(NetworkManager.PTR.m_NotGameFriendList[i]);
			}
		}
		else
		{
			for(int i = 0; i < NetworkManager.PTR.m_NotGameFriendList.Count; i ++)
			{
				ForInvTmp.Add(NetworkManager.PTR.m_NotGameFriendList[i]);
			}
		}
		
		string[] m_sTo = ForInvTmp.ToArray();
		
		NetworkManager.PTR.Invite_Friends(m_sTo);
	}

	public void SetInviteFriendData()
	{
		if(m_goInviteInst.Count > 0) //delete already inst item
		{
			for(int i = 0; i < m_goInviteInst.Count; i ++)
			{
				GameObject.Destroy(m_goInviteInst[i]);
			}
			m_goInviteInst.Clear();
		}

		// Cleared so that it holds exactly the UIDs of the rows built below and in
		// CheckFriendList_Last.
		NetworkManager.PTR.m_NotGameFriendList.Clear ();
		
		//reset scroller index
		Invite_Index = 0;
		
		Max_Invite_index = 0;
		
		// The name and UID lists are fetched only while null, so later calls reuse the lists
		// already held.
		if(Invite_Name == null)
		{
			Invite_Name = GameDataManager.PTR.GetInviteFriendName();
		}
		
		if(Invite_UID == null)
		{
			Invite_UID = GameDataManager.PTR.GetInviteFriendUID();
		}
		
		// The first page has at most 50 rows. Later pages are added by CheckFriendList_Last.
		if(Invite_Name.Count > 50)
		{
			Max_Invite_index = 50;
		}
		else
		{
			Max_Invite_index = Invite_Name.Count;
		}
		
		for(int i = Invite_Index; i < Max_Invite_index; i ++)
		{
			m_Inst_Invite_Btn = Instantiate(m_Res_Invite_Btn , Vector3.zero,  Quaternion.identity) as GameObject;
			
			m_Inst_Invite_Btn.transform.parent = m_go_FriendBoard.transform;
			
			m_Inst_Invite_Btn.transform.name = "Inv_" + i;
			
			m_IFName = m_Inst_Invite_Btn.transform.FindChild("I_FName").GetComponent<tk2dTextMesh>();
			
			m_IFName.text = Invite_Name[i];
			
			m_UIIE = m_Inst_Invite_Btn.GetComponent<UI_Invite_Event>();
			
			m_UIIE.UID = Invite_UID[i];

			NetworkManager.PTR.m_NotGameFriendList.Add (Invite_UID[i]);

			// Two columns: even indices sit at the left, odd ones 230 units to the right. Each
			// pair drops 70 units. For example, i = 5 gives row 2, so it sits at x +230, y -140.
			if(i % 2 == 0)
			{
				m_Inst_Invite_Btn.transform.localPosition = m_vInvitePos + new Vector3(0f , -(i/2) * 70.0f , 0f);
			}
			else
			{
				m_Inst_Invite_Btn.transform.localPosition = m_vInvitePos + new Vector3(230f , -(i/2) * 70.0f , 0f);
			}

			m_goInviteInst.Add(m_Inst_Invite_Btn);
		}
		
		// One 72-unit row per pair, plus one extra. For 50 rows: (25 + 1) × 72 = 1872.
		m_ISA.ContentLength = ((Max_Invite_index/2) + 1) * 72.0f;
	}

	public void CheckFriendList_Last()
	{
		// Loads more rows only when the scroll value is exactly 1.0, meaning the end of the list.
		if(m_ISA.Value == 1.0f)
		{
			if(Invite_Name == null)
			{
				Invite_Name = GameDataManager.PTR.GetInviteFriendName();
			}
			
			if(Invite_UID == null)
			{
				Invite_UID = GameDataManager.PTR.GetInviteFriendUID();
			}

			// Every name already has a row, so nothing is added.
			if(Invite_Name.Count <= Max_Invite_index)
			{
				return;
			}

			// Pages advance by 50. For 120 names, the first page builds 0–49. The first call here
			// builds 50–99. The next finds 20 left and builds 100–119, which puts Max_Invite_index
			// at the name count.
			Invite_Index += 50;

			if(Invite_Name.Count - Max_Invite_index < 50)
			{
				Max_Invite_index = Max_Invite_index + (Invite_Name.Count - Max_Invite_index);
			}
			else
			{
				Max_Invite_index = Max_Invite_index + 50;
			}

			for(int i = Invite_Index; i < Max_Invite_index; i ++)
			{
				m_Inst_Invite_Btn = Instantiate(m_Res_Invite_Btn , Vector3.zero,  Quaternion.identity) as GameObject;
				
				m_Inst_Invite_Btn.transform.parent = m_go_FriendBoard.transform;
				
				m_Inst_Invite_Btn.transform.name = "Inv_" + i;
				
				m_IFName = m_Inst_Invite_Btn.transform.FindChild("I_FName").GetComponent<tk2dTextMesh>();
				
				m_IFName.text = Invite_Name[i];
				
				m_UIIE = m_Inst_Invite_Btn.GetComponent<UI_Invite_Event>();
				
				m_UIIE.UID = Invite_UID[i];
				
				NetworkManager.PTR.m_NotGameFriendList.Add (Invite_UID[i]);
				
				if(i % 2 == 0)
				{
					m_Inst_Invite_Btn.transform.localPosition = m_vInvitePos + new Vector3(0f , -(i/2) * 70.0f , 0f);
				}
				else
				{
					m_Inst_Invite_Btn.transform.localPosition = m_vInvitePos + new Vector3(230.0f , -(i/2) * 70.0f , 0f);
				}

				m_goInviteInst.Add(m_Inst_Invite_Btn);
			}
			
			// Recomputed with the same formula as the first page, so the scroll area grows with
			// each added page.
			m_ISA.ContentLength = ((Max_Invite_index/2) + 1) * 72.0f;
		}
	}

	//Item Unlocked

	private void Set_Item_Unlock_Popup()
	{
		// Ids 0–5 show the item art at scale 3 with the back plate hidden. Ids 10 and 11 show
		// shared art at scale 2 on a visible back plate. Any other id keeps whatever sprites were
		// set before.
		int m_iNewItem = PlayerManager.PTR.m_iNewItemIndex;

		m_IU_ItemName.text = GameDataManager.PTR.GetItemName(m_iNewItem);

		switch(m_iNewItem)
		{
		case 0:
			m_IU_ItemDes.text = "Adds additional 3 points \n to a selected fruit";
			m_IU_ItemImg.SetSprite("bg_item_01");
			m_IU_ItemImg.scale = new Vector3(3.0f,3.0f,1.0f);
			m_go_ItemImg_Back.SetActive(false);
			break;
		case 1:
			m_IU_ItemDes.text = "Remove block and flowers";
			m_IU_ItemImg.SetSprite("bg_item_02");
			m_IU_ItemImg.scale = new Vector3(3.0f,3.0f,1.0f);
			m_go_ItemImg_Back.SetActive(false);
			break;
		case 2:
			m_IU_ItemDes.text = "Collects all the blocks \n in a row";
			m_IU_ItemImg.SetSprite("bg_item_03");
			m_IU_ItemImg.scale = new Vector3(3.0f,3.0f,1.0f);
			m_go_ItemImg_Back.SetActive(false);
			break;
		case 3:
			m_IU_ItemDes.text = "Adds 1 additional point to \n all required fruits";
			m_IU_ItemImg.SetSprite("bg_item_04");
			m_IU_ItemImg.scale = new Vector3(3.0f,3.0f,1.0f);
			m_go_ItemImg_Back.SetActive(false);
			break;
		case 4:
			m_IU_ItemDes.text = "Collects all of the selected \n block of the same color.";
			m_IU_ItemImg.SetSprite("bg_item_05");
			m_IU_ItemImg.scale = new Vector3(3.0f,3.0f,1.0f);
			m_go_ItemImg_Back.SetActive(false);
			break;
		case 5:
			m_IU_ItemDes.text = "Cleans all the dirty block.";
			m_IU_ItemImg.SetSprite("bg_item_06");
			m_IU_ItemImg.scale = new Vector3(3.0f,3.0f,1.0f);
			m_go_ItemImg_Back.SetActive(false);
			break;
		case 10:
			m_IU_ItemDes.text = "All of the Dragons \n favorite color block \n starts off with +1 point";
			m_go_ItemImg_Back.SetActive(true);
			m_IU_ItemImg.SetSprite("bg_magicshop_breath");
			m_IU_ItemImg.scale = new Vector3(2.0f,2.0f,1.0f);
			m_IU_Item_Back.SetSprite("bg_coinshopback");
			m_IU_Item_Back.scale = new Vector3(1.72f,1.62f,1.0f);
			break;		
		case 11:
			m_IU_ItemDes.text = "All of the Dragons \n favorite color block \n starts off with +1 point";
			m_go_ItemImg_Back.SetActive(true);
			m_IU_ItemImg.SetSprite("bg_magicshop_breath");
			m_IU_ItemImg.scale = new Vector3(2.0f,2.0f,1.0f);
			m_IU_Item_Back.SetSprite("bg_coinshopback");
			m_IU_Item_Back.scale = new Vector3(1.72f,1.62f,1.0f);
			break;		
		default:
			break;
		}
		// The share checkbox appears only when logged in. Its tick follows the stored
		// "Player_Action_Link" value, shown when it is 1.
		if(NetworkManager.m_bisLogin)
		{
			m_goIU_Check.SetActive(true);

			if(AESPlayerPrefs.GetInt("Player_Action_Link") == 1)
			{
				m_IU_go_Check.SetActive(true);
			}
			else
			{
				m_IU_go_Check.SetActive(false);
			}
		}
		else
		{
			m_goIU_Check.SetActive(false);
		}
	}

	public void Hide_ItemUnlock_Popup()
	{
		SoundManager.PTR.PlayOnceSound("click");

		Hide_Popup("Popup_itemunlocked",Popup_SP.RIGHT);
	}


	public void Get_Item_Button()
	{
		SoundManager.PTR.PlayOnceSound("click");

		string irem_name = string.Empty;
		
		string link = string.Empty;

		irem_name = GameDataManager.PTR.GetItemName(PlayerManager.PTR.m_iNewItemIndex);


		// The post is made only when sharing is ticked and the player is logged in. Otherwise the
		// popup just closes. The loading overlay stays up until Get_Item_Callback runs.
		if(AESPlayerPrefs.GetInt("Player_Action_Link") == 1 && NetworkManager.m_bisLogin)
		{
            UIManager.PTR.ShowLoading(true);
			
			// The timestamp is refreshed before it is read into the link.
			NetworkManager.PTR.SetTimeStamp();		
			
			link = "https://apps.facebook.com/playpigdragon/index.php?pbtype=sharewin&targetuid=" + NetworkManager.PTR.m_sUID + "&timestamp=" + NetworkManager.PTR.m_iNetTimeStamp;
			
			Dictionary<string, string> m_PostData = new Dictionary<string, string>(); 
			
			m_PostData.Add("link", link);
			
			m_PostData.Add("name", GameDataManager.PTR.GetPlayerName() + "  unlocked new Item"); //starting title
			
			m_PostData.Add("description", "You can now use the item " + irem_name); //2nd title
			
			m_PostData.Add("caption", "Pig&Dragon"); //sub title
			
			m_PostData.Add("picture", GameDataManager.PTR.GetItemIconSrc(PlayerManager.PTR.m_iNewItemIndex)); //Icon
			
			// The action button is sent as a JSON string with a name and the same link.
			m_PostData.Add("actions", "{\"name\":\"Get Free Coin\" , \"link\":\"" + link + "\"}"); //button

			// Posts to the current user's feed through the Facebook SDK Graph API call, with
			// Get_Item_Callback as the completion handler.
			FB.API("/me/feed", Facebook.HttpMethod.POST, Get_Item_Callback, m_PostData);
		}
		else
		{
			Hide_Popup("Popup_itemunlocked",Popup_SP.RIGHT);
		}
	}

	/// <summary>
	/// The result is not read, so the same steps run whether the post succeeded or failed: hide the
	/// loading overlay, notify NetworkManager and close the popup.
	/// </summary>
	void Get_Item_Callback(FBResult result)
	{
		UIManager.PTR.ShowLoading(false);

		NetworkManager.PTR.All_Action_Link();

		Hide_Popup("Popup_itemunlocked",Popup_SP.RIGHT);
	}

	public void Set_Check_Button()
	{
		SoundManager.PTR.PlayOnceSound("click");
		
		// Flips the stored value: 1 becomes 0, and any other value, including an unset one,
		// becomes 1. The tick is updated to match.
		if(AESPlayerPrefs.GetInt("Player_Action_Link") == 1)
		{
			AESPlayerPrefs.SetInt("Player_Action_Link", 0);
			
			m_IU_go_Check.SetActive(false);
		}
		else
		{
			AESPlayerPrefs.SetInt("Player_Action_Link", 1);
			
			m_IU_go_Check.SetActive(true);
		}
	}

	//Message Center

	public void Show_Message_Popup()
	{
		SoundManager.PTR.PlayOnceSound("click");
		
		// As with the other popups, it is shown first and then filled.
		Show_Popup("Popup_messagecenter",Popup_SP.LEFT,false);

		SetMessageData();
	}

	public void Hide_Message_Popup()
	{
		SoundManager.PTR.PlayOnceSound("click");
		
		Hide_Popup("Popup_messagecenter",Popup_SP.RIGHT);
	}
}
