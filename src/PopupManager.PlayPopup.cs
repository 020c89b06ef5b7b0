/*
 * Runs the popups around starting a stage: out of gems, out of lives, stage unlock, and the
 * pre-play item picks. Most handlers play a click sound, hide or show a popup by name, and often
 * add a follow-up popup name to Rev_Popup_List instead of showing it here. Nearly every action
 * branches on NetworkManager.m_bisLogin: when logged in, balances go through GameDataManager or
 * NetworkManager; otherwise they are read and written on LocalDataManager.PTR.Data. Stage items 1
 * to 3 are charged as soon as they are switched on and refunded when switched off or when play is
 * abandoned. Item 4 is charged at full cost and has no refund path here.
 */
using UnityEngine;

public partial class PopupManager : MonoBehaviour
{
	public void Hide_NetworkLost()
	{
		// Slides the network-lost popup out to the right, the same side every other hide in this
		// file uses except the play popup.
		Hide_Popup("Popup_NetworkLost", Popup_SP.RIGHT);	
	}
	
	public void Show_NoMore_Jewel()
	{
		SoundManager.PTR.PlayOnceSound("click");
		Show_Popup("Popup_nomorejewel", Popup_SP.LEFT, false);
	}
	/// <summary>
	/// Each handler is removed before it is added, so calling this more than once still leaves one
	/// subscription per button. Without the removal, each call would add another handler and one
	/// click would run it several times.
	/// </summary>
	public void Set_NoMore_Jewel_Btn()
	{
		SoundManager.PTR.PlayOnceSound("click");
		
		m_go_NMJ_Shop.OnClick -= Goto_Jewel_Shop;
		m_go_NMJ_Close.OnClick -= Hide_NoMore_Jewel;
		
		m_go_NMJ_Shop.OnClick += Goto_Jewel_Shop;
		m_go_NMJ_Close.OnClick += Hide_NoMore_Jewel;
	}
	
	public void Hide_NoMore_Jewel()
	{
		SoundManager.PTR.PlayOnceSound("click");
		Hide_Popup("Popup_nomorejewel", Popup_SP.RIGHT);
	}
	public void Goto_Jewel_Shop()
	{
		SoundManager.PTR.PlayOnceSound("click");
		Hide_Popup("Popup_nomorejewel", Popup_SP.RIGHT);
		// The jewel shop is only added by name to Rev_Popup_List after this popup closes; it is
		// not shown from here.
		Rev_Popup_List.Add("Popup_shop_jewel");
	}
	
	public void ShowNoMoreLife()
	{
		SoundManager.PTR.PlayOnceSound("click");
		Show_Popup("Popup_nomorelife", Popup_SP.LEFT, false);
		// Runs after Show_Popup so the button wiring and layout below apply to the popup that is
		// now open.
		SetNoMoreLifeData();
	}
	
	public void Hide_NoMoreLife()
	{
		SoundManager.PTR.PlayOnceSound("click");
		Hide_Popup("Popup_nomorelife", Popup_SP.RIGHT);

	}

	/// <summary>
	/// Three outcomes. With no network, the network-lost popup is queued. When logged in, the
	/// server balance is checked. Otherwise the local balance is checked. In both balance checks,
	/// too few gems closes this popup and queues the jewel shop.
	/// </summary>
	public void Buy_NoMoreLife()
	{
		SoundManager.PTR.PlayOnceSound("click");
		
		if(NetworkManager.m_bisNetwork)
		{
			if(NetworkManager.m_bisLogin)
			{
				if(GameDataManager.PTR.GetPlayerCredit() >= 8)
				{
					// The purchase goes to the server. No gem or life value is changed locally on
					// this path.
					NetworkManager.PTR.Call_BuyLife("3");
					Hide_Popup("Popup_nomorelife", Popup_SP.RIGHT);
				}
				else
				{
					Hide_Popup("Popup_nomorelife", Popup_SP.RIGHT);
					Rev_Popup_List.Add("Popup_shop_jewel");
				}
			}
			else
			{
				// The threshold equals the deduction below: 8 gems passes and leaves 0, while 7
				// falls through to the shop.
				if(LocalDataManager.PTR.Data.GetCredit() >= 8)
				{
					// Offline, life refills to the maximum, 8 gems are deducted, and the gem
					// and life displays are refreshed to match.
					LocalDataManager.PTR.Data.SetLifeCount(LocalDataManager.PTR.Data.GetMaxLife());
					// SetCreditValue takes a signed change, so -8 deducts rather than setting the
					// balance to -8.
					LocalDataManager.PTR.Data.SetCreditValue(-8);
					UIManager.PTR.ShowPlayerJewelUI();
					UIManager.PTR.ShowPlayerHeartUI();
					Hide_Popup("Popup_nomorelife", Popup_SP.RIGHT);
				}
				else
				{
					Hide_Popup("Popup_nomorelife", Popup_SP.RIGHT);
					Rev_Popup_List.Add("Popup_shop_jewel");

				}
			}
		}
		else
		{
			Hide_Popup("Popup_nomorelife", Popup_SP.RIGHT);
			// The no-network check comes before the login check, so even a logged-in player gets
			// the network-lost popup when offline.
			Rev_Popup_List.Add("Popup_NetworkLost");
		}
	}
	
	public void Ask_Friends_Btn()
	{
		SoundManager.PTR.PlayOnceSound("click");
		Hide_Popup("Popup_nomorelife", Popup_SP.RIGHT);
		Rev_Popup_List.Add("Popup_AskHeartFriend");
	}
	
	public void SetNoMoreLifeData()
	{
		Vector3 vPos = Vector3.zero;
		
		// Same remove-then-add pattern as the jewel popup, so reopening this popup never stacks
		// click handlers.
		NML_Close.OnClick  -= Hide_NoMoreLife;
		NML_Ask_Btn.OnClick  -= Ask_Friends_Btn;
		NML_Buy_Heart.OnClick  -= Buy_NoMoreLife;
		
		NML_Close.OnClick  += Hide_NoMoreLife;
		NML_Ask_Btn.OnClick  += Ask_Friends_Btn;
		NML_Buy_Heart.OnClick  += Buy_NoMoreLife;
		
		// Logged in, the ask-friends button shows and the buy button moves to x = 130 beside it.
		// Otherwise the ask button hides and the buy button is centred at x = 0. Only x changes; y
		// and z are kept.
		if(NetworkManager.m_bisLogin)
		{
			m_goNML_Ask_Btn.SetActive(true);
			vPos = m_goNML_Buy_Heart.transform.localPosition;
			m_goNML_Buy_Heart.transform.localPosition = new Vector3(130f, vPos.y, vPos.z);
		}
		else
		{
			m_goNML_Ask_Btn.SetActive(false);
			vPos = m_goNML_Buy_Heart.transform.localPosition;
			m_goNML_Buy_Heart.transform.localPosition = new Vector3(0, vPos.y, vPos.z);
		}
		
	}
	
	public void Show_LevelOpen_Popup()
	{
		Show_Popup("Popup_OpenStage", Popup_SP.LEFT, false);
		
	}
	
	public void Level_Open_OnClick()
	{
		SoundManager.PTR.PlayOnceSound("click");
		// Logged in, unlocking is left to the server call. Offline, the key box is filled and
		// opened locally.
		if(NetworkManager.m_bisLogin)
		{
			NetworkManager.PTR.Level_Open_Server();
		}
		else
		{
			int iLevel = LocalDataManager.PTR.Data.GetCurrStage();
			// The box index is the current stage minus one. For example, stage 5 raises box 4's
			// key count three times and then opens box 4.
			for(int n = 0; n < 3; n++)
			{
				LocalDataManager.PTR.Data.KeyBoxKeyUp(iLevel-1);
			}
			LocalDataManager.PTR.Data.KeyBoxOpen(iLevel-1);
			
			// From stage 3 up, the key-box clear popup takes over. Below that, the unlock popup
			// closes and the lobby refresh below runs directly.
			if(iLevel >= 3)
			{
				PopupManager.PTR.ClearKeyBoxPopup();
			}
			else
				PopupManager.PTR.Hide_LevelOpen_Popup();
		}
	}
	
	public void Hide_LevelOpen_Popup()
	{
		int iLevel = 0;
		if(NetworkManager.m_bisLogin)
		{
			iLevel = GameDataManager.PTR.GetCurrStage();
		}
		else
		{
			iLevel = LocalDataManager.PTR.Data.GetCurrStage();
		}
		SoundManager.PTR.PlayOnceSound("click");
		// Order matters: the popup closes, then player stage level, key-box data and lobby data
		// are refreshed, so the scroll starts from updated data.
		Hide_Popup("Popup_OpenStage", Popup_SP.RIGHT);
		PlayerManager.PTR.SetPlayerStageLevel();
		UIManager.PTR.SetStageKeyBoxData();
		UIManager.PTR.LobbyDataUpdate();
		
		// The scroll coroutine runs on this PopupManager component, not on UIManager.
		StartCoroutine(UIManager.PTR.StageScrollMove());
	}

	/// <summary>
	/// Closing the play popup without starting refunds every selected item 1 to 3 at the same
	/// discounted price charged on selection. For example, cost 105 at rate 0.75 gives 78.75, cast
	/// to 78, so the refund matches the charge exactly.
	/// </summary>
	public void Play_HidePopup()
	{
		SoundManager.PTR.PlayOnceSound("click");
		if(PlayerManager.PTR.m_bStageItem_1)
		{
			if(NetworkManager.m_bisLogin)
			{
				// SetPlayerCoin and SetCoinValue take signed amounts: positive adds coins back,
				// and negative deducts.
				GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[0] * m_fDisRate));
			}
			else
			{
				LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[0] * m_fDisRate));
			}
		}
		if(PlayerManager.PTR.m_bStageItem_2)
		{
			if(NetworkManager.m_bisLogin)
			{
				GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[1] * m_fDisRate));
			}
			else
			{
				LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[1] * m_fDisRate));
			}
		}
		if(PlayerManager.PTR.m_bStageItem_3)
		{
			if(NetworkManager.m_bisLogin)
			{
				GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[2] * m_fDisRate));
			}
			else
			{
				LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[2] * m_fDisRate));
			}
		}
		
		UIManager.PTR.ShowPlayerCoinUI();
		// Popup_SP.NONE is used here and on other cancel paths, while a successful start hides
		// with RIGHT.
		Hide_Popup("Popup_Play", Popup_SP.NONE);
	}

	public void Play_StartLevel()
	{
		// Game-start state is set before the life check, so it is already changed even when the
		// start is refused for lack of lives.
		Main.PTR.m_bEscape = true;
		SoundManager.PTR.PlayOnceSound("click");
		PlayerManager.PTR.m_iCurrDraLv = 0;
		PlayerManager.PTR.m_sStarType = GameDataManager.PTR.GetGameStarType(PlayerManager.PTR.m_iClickLevel);
		
		if(NetworkManager.m_bisLogin)
		{
			
			// Maps the star-type code to a dragon index in a non-sequential order: 0104 maps to 4,
			// 0105 to 5 and 0106 to 3. Any other code leaves m_iPrevDraLv unchanged.
			switch(PlayerManager.PTR.m_sStarType)
			{
			case "0101":
				PlayerManager.PTR.m_iPrevDraLv = GameDataManager.PTR.GetDragonCurrLevel(0);
				break;
			case "0102":
				PlayerManager.PTR.m_iPrevDraLv = GameDataManager.PTR.GetDragonCurrLevel(1);
				break;
			case "0103":
				PlayerManager.PTR.m_iPrevDraLv = GameDataManager.PTR.GetDragonCurrLevel(2);
				break;
			case "0104":
				PlayerManager.PTR.m_iPrevDraLv = GameDataManager.PTR.GetDragonCurrLevel(4);
				break;
			case "0105":
				PlayerManager.PTR.m_iPrevDraLv = GameDataManager.PTR.GetDragonCurrLevel(5);
				break;
			case "0106":
				PlayerManager.PTR.m_iPrevDraLv = GameDataManager.PTR.GetDragonCurrLevel(3);
				break;
			}
			// The logged-in life count comes from the "Player_Life" key in AESPlayerPrefs, not
			// from GameDataManager. Play is refused only when lives are 0 or below and both life
			// items, 1 and 2, have no time left.
			if(AESPlayerPrefs.GetInt("Player_Life") <= 0 			
				&& GameDataManager.PTR.GetLifeItemLeftTime(1) == 0 && GameDataManager.PTR.GetLifeItemLeftTime(2) == 0)
			{
				// A refused start closes the play popup, queues the no-life popup and refunds the
				// selected items, as Play_HidePopup does.
				Hide_Popup("Popup_Play", Popup_SP.NONE);
				Rev_Popup_List.Add("Popup_nomorelife");
				if(PlayerManager.PTR.m_bStageItem_1)
				{
					GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[0] * m_fDisRate));
				}
				if(PlayerManager.PTR.m_bStageItem_2)
				{
					GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[1] * m_fDisRate));
				}
				if(PlayerManager.PTR.m_bStageItem_3)
				{
					GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[2] * m_fDisRate));
				}
				UIManager.PTR.ShowPlayerCoinUI();
			}
			else
			{			
				// The rank before this play is stored both on PlayerManager and in m_iRank.
				PlayerManager.PTR.m_iPrevRank = GameDataManager.PTR.GetGameRankPlayer(PlayerManager.PTR.m_iClickLevel);
				
				m_iRank = GameDataManager.PTR.GetGameRankPlayer(PlayerManager.PTR.m_iClickLevel);
 				
				// The tutorial callback runs before the play popup hides.
				TutorialManager.PTR.Tuto_Popup_Callback();
				Hide_Popup("Popup_Play", Popup_SP.RIGHT);	
			}
		}
		else
		{
			switch(PlayerManager.PTR.m_sStarType)
			{
			case "0101":
				PlayerManager.PTR.m_iPrevDraLv = LocalDataManager.PTR.Data.GetDragonLevel(0);
				break;
			case "0102":
				PlayerManager.PTR.m_iPrevDraLv = LocalDataManager.PTR.Data.GetDragonLevel(1);
				break;
			case "0103":
				PlayerManager.PTR.m_iPrevDraLv = LocalDataManager.PTR.Data.GetDragonLevel(2);
				break;
			case "0104":
				PlayerManager.PTR.m_iPrevDraLv = LocalDataManager.PTR.Data.GetDragonLevel(4);
				break;
			case "0105":
				PlayerManager.PTR.m_iPrevDraLv = LocalDataManager.PTR.Data.GetDragonLevel(5);
				break;
			case "0106":
				PlayerManager.PTR.m_iPrevDraLv = LocalDataManager.PTR.Data.GetDragonLevel(3);
				break;
			}
			// Offline, the same refusal rule applies, read from local data.
			if(LocalDataManager.PTR.Data.GetLifeCount() <= 0 
				&& LocalDataManager.PTR.Data.GetLifeItemLeftTime(1) == 0 && LocalDataManager.PTR.Data.GetLifeItemLeftTime(2) == 0)
			{
				Hide_Popup("Popup_Play", Popup_SP.NONE);
				Rev_Popup_List.Add("Popup_nomorelife");
				if(PlayerManager.PTR.m_bStageItem_1)
				{
					LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[0] * m_fDisRate));
				}
				if(PlayerManager.PTR.m_bStageItem_2)
				{
					LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[1] * m_fDisRate));
				}
				if(PlayerManager.PTR.m_bStageItem_3)
				{
					LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[2] * m_fDisRate));
				}
				UIManager.PTR.ShowPlayerCoinUI();
			}
			else
			{
				
				TutorialManager.PTR.Tuto_Popup_Callback();
				Hide_Popup("Popup_Play", Popup_SP.RIGHT);	
			}
		}
	}

	public void Play_StartItem1()
	{
		int iCoin = 0;
		
		SoundManager.PTR.PlayOnceSound("click");
		// The flag is flipped first, and everything below acts on the new state.
		if(!PlayerManager.PTR.m_bStageItem_1)
		{
			PlayerManager.PTR.m_bStageItem_1 = true;
		}
		else
		{
			PlayerManager.PTR.m_bStageItem_1 = false;
		}
		// Deselecting restores the buy button and refunds the discounted cost.
		if(!PlayerManager.PTR.m_bStageItem_1)
		{
			m_P_ItemChk[0].SetActive(false);
			m_P_ItemBuyBtn[0].SetActive(true);
			m_P_ItemCancelBtn[0].SetActive(false);
			if(NetworkManager.m_bisLogin)
			{
				GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[0] * m_fDisRate));
			}
			else
			{
				LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[0] * m_fDisRate));
			}
			UIManager.PTR.ShowPlayerCoinUI();
		}
		else
		{
			m_P_ItemChk[0].SetActive(true);
			
			if(NetworkManager.m_bisLogin)
			{
				iCoin = GameDataManager.PTR.GetPlayerCoin();
			}
			else
			{
				iCoin = LocalDataManager.PTR.Data.GetCoin();
			}
			
			// Selecting needs the full discounted cost. For example, 80 coins against a cost of 80
			// succeeds and leaves 0.
			if(iCoin >= (int)(m_Item_Cost[0] * m_fDisRate))
			{
				m_P_ItemBuyBtn[0].SetActive(false);
				m_P_ItemCancelBtn[0].SetActive(true);
				if(NetworkManager.m_bisLogin)
				{
					GameDataManager.PTR.SetPlayerCoin(-(int)(m_Item_Cost[0] * m_fDisRate));
				}
				else
				{
					LocalDataManager.PTR.Data.SetCoinValue(-(int)(m_Item_Cost[0] * m_fDisRate));
				}
				UIManager.PTR.ShowPlayerCoinUI();
			}
			else
			{
				// Too few coins abandons the play popup for the coin shop and refunds the other
				// selected items, 2 and 3. This item was never charged, so nothing is refunded for
				// it.
				Hide_Popup("Popup_Play", Popup_SP.NONE);
				Rev_Popup_List.Add("Popup_shop_coin");
				if(PlayerManager.PTR.m_bStageItem_2)
				{
					if(NetworkManager.m_bisLogin) GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[1] * m_fDisRate));
					else LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[1] * m_fDisRate));
				}
				if(PlayerManager.PTR.m_bStageItem_3)
				{
					if(NetworkManager.m_bisLogin) GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[2] * m_fDisRate));
					else LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[2] * m_fDisRate));
				}
				UIManager.PTR.ShowPlayerCoinUI();
			}
		}
	}
	
	/// <summary>
	/// Same toggle, charge and refund flow as item 1, using slot index 1. On a failed purchase,
	/// items 1 and 3 are refunded.
	/// </summary>
	public void Play_StartItem2()
	{
		int iCoin = 0;
		
		SoundManager.PTR.PlayOnceSound("click");
		if(!PlayerManager.PTR.m_bStageItem_2)
		{
			PlayerManager.PTR.m_bStageItem_2 = true;
		}
		else
		{
			PlayerManager.PTR.m_bStageItem_2 = false;
		}
		if(!PlayerManager.PTR.m_bStageItem_2)
		{
			m_P_ItemChk[1].SetActive(false);
			m_P_ItemBuyBtn[1].SetActive(true);
			m_P_ItemCancelBtn[1].SetActive(false);
			if(NetworkManager.m_bisLogin)
			{
				GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[1] * m_fDisRate));
			}
			else
			{
				LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[1] * m_fDisRate));
			}
			UIManager.PTR.ShowPlayerCoinUI();
		}
		else
		{
			m_P_ItemChk[1].SetActive(true);
			
			if(NetworkManager.m_bisLogin)
			{
				iCoin = GameDataManager.PTR.GetPlayerCoin();
			}
			else
			{
				iCoin = LocalDataManager.PTR.Data.GetCoin();
			}
			
			if(iCoin >= (int)(m_Item_Cost[1] * m_fDisRate))
			{
				m_P_ItemBuyBtn[1].SetActive(false);
				m_P_ItemCancelBtn[1].SetActive(true);
				if(NetworkManager.m_bisLogin)
				{
					GameDataManager.PTR.SetPlayerCoin(-(int)(m_Item_Cost[1] * m_fDisRate));
				}
				else
				{
					LocalDataManager.PTR.Data.SetCoinValue(-(int)(m_Item_Cost[1] * m_fDisRate));
				}
				UIManager.PTR.ShowPlayerCoinUI();
			}
			else
			{
				Hide_Popup("Popup_Play", Popup_SP.NONE);
				Rev_Popup_List.Add("Popup_shop_coin");
				if(PlayerManager.PTR.m_bStageItem_1)
				{
					if(NetworkManager.m_bisLogin) GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[0] * m_fDisRate));
					else LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[0] * m_fDisRate));
				}
				if(PlayerManager.PTR.m_bStageItem_3)
				{
					if(NetworkManager.m_bisLogin) GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[2] * m_fDisRate));
					else LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[2] * m_fDisRate));
				}
				UIManager.PTR.ShowPlayerCoinUI();
			}
		}
	}
	
	public void Play_StartItem3()
	{
		int iCoin = 0;
		int iLevel = 0;
		
		// Coins and level are read before the unlock check, from the server or local data
		// depending on login.
		if(NetworkManager.m_bisLogin)
		{
			iCoin = GameDataManager.PTR.GetPlayerCoin();
			iLevel = GameDataManager.PTR.GetPlayerGameLevel();
		}
		else
		{
			iCoin = LocalDataManager.PTR.Data.GetCoin();
			iLevel = LocalDataManager.PTR.Data.GetCurrLevel();
		}
		// Item 3 responds only above the level from GetItemUnLockLevel(10). At or below it, a
		// click does nothing, not even a sound.
		if(iLevel > GameDataManager.PTR.GetItemUnLockLevel(10))
		{
			TutorialManager.PTR.Tuto_Popup_Callback();
			
			SoundManager.PTR.PlayOnceSound("click");
			if(!PlayerManager.PTR.m_bStageItem_3)
			{
				PlayerManager.PTR.m_bStageItem_3 = true;
			}
			else
			{
				PlayerManager.PTR.m_bStageItem_3 = false;
			}
			if(!PlayerManager.PTR.m_bStageItem_3)
			{
				m_P_ItemChk[2].SetActive(false);
				m_P_ItemBuyBtn[2].SetActive(true);
				m_P_ItemCancelBtn[2].SetActive(false);
				if(NetworkManager.m_bisLogin)
				{
					GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[2] * m_fDisRate));
				}
				else
				{
					LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[2] * m_fDisRate));
				}
				UIManager.PTR.ShowPlayerCoinUI();
			}
			else
			{
				// Unlike items 1 and 2, the check mark turns on only when the purchase succeeds.
				if(iCoin >= (int)(m_Item_Cost[2] * m_fDisRate))
				{
					m_P_ItemChk[2].SetActive(true);
					m_P_ItemBuyBtn[2].SetActive(false);
					m_P_ItemCancelBtn[2].SetActive(true);
					m_tmCancel3.text = "Cancel";
					if(NetworkManager.m_bisLogin)
					{
						GameDataManager.PTR.SetPlayerCoin(-(int)(m_Item_Cost[2] * m_fDisRate));
					}
					else
					{
						LocalDataManager.PTR.Data.SetCoinValue(-(int)(m_Item_Cost[2] * m_fDisRate));
					}
					UIManager.PTR.ShowPlayerCoinUI();
				}
				else
				{
					// A failed purchase refunds the other selected items, 1 and 2.
					Hide_Popup("Popup_Play", Popup_SP.NONE);
					Rev_Popup_List.Add("Popup_shop_coin");
					if(PlayerManager.PTR.m_bStageItem_1)
					{
						if(NetworkManager.m_bisLogin) GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[0] * m_fDisRate));
						else LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[0] * m_fDisRate));
					}
					if(PlayerManager.PTR.m_bStageItem_2)
					{
						if(NetworkManager.m_bisLogin) GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[1] * m_fDisRate));
						else LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[1] * m_fDisRate));
					}
					UIManager.PTR.ShowPlayerCoinUI();
				}
			}
		}
	}
	
	public void Play_StartItem4()
	{
		int iCoin = 0;
		int iLevel = 0;
		
		if(NetworkManager.m_bisLogin)
		{
			iCoin = GameDataManager.PTR.GetPlayerCoin();
			iLevel = GameDataManager.PTR.GetPlayerGameLevel();
		}
		else
		{
			iCoin = LocalDataManager.PTR.Data.GetCoin();
			iLevel = LocalDataManager.PTR.Data.GetCurrLevel();
		}

		// Item 4 is gated on GetItemUnLockLevel(1). It only responds while unselected, so a second
		// click does nothing and there is no cancel path.
		if(iLevel > GameDataManager.PTR.GetItemUnLockLevel(1))
		{
			if(!PlayerManager.PTR.m_bStageItem_4)
			{
				SoundManager.PTR.PlayOnceSound("click");
				PlayerManager.PTR.m_bStageItem_4 = true;
				// Item 4 is charged at the full m_Item_Cost[3], with no discount rate applied.
				if(iCoin >= m_Item_Cost[3])
				{								
					if(NetworkManager.m_bisLogin)
					{
						// Logged in, a server call is made and coins are deducted locally too. The
						// check-mark state is not set on this path.
						NetworkManager.PTR.PlayPopup_Spoon();
						GameDataManager.PTR.SetPlayerCoin(-m_Item_Cost[3]);
						UIManager.PTR.ShowPlayerCoinUI();	
					}
					else
					{
						// Offline, the item count is stored locally and the selected UI state is
						// set at once.
						LocalDataManager.PTR.Data.SetitemCntValue(1, 3);
						LocalDataManager.PTR.Data.SetCoinValue(-m_Item_Cost[3]);
						m_P_ItemChk[3].SetActive(true);
						m_P_ItemBuyBtn[3].SetActive(false);
						m_P_ItemCancelBtn[3].SetActive(false);
						UIManager.PTR.ShowPlayerCoinUI();
					}
				}
				else
				{
					// The flag set just above is cleared again, then the play popup gives way to
					// the coin shop and items 1 to 3 are refunded.
					PlayerManager.PTR.m_bStageItem_4 = false;
					Hide_Popup("Popup_Play", Popup_SP.NONE);
					Rev_Popup_List.Add("Popup_shop_coin");
					if(PlayerManager.PTR.m_bStageItem_1)
					{
						if(NetworkManager.m_bisLogin) GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[0] * m_fDisRate));
						else LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[0] * m_fDisRate));
					}
					if(PlayerManager.PTR.m_bStageItem_2)
					{
						if(NetworkManager.m_bisLogin) GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[1] * m_fDisRate));
						else LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[1] * m_fDisRate));
					}
					if(PlayerManager.PTR.m_bStageItem_3)
					{
						if(NetworkManager.m_bisLogin) GameDataManager.PTR.SetPlayerCoin((int)(m_Item_Cost[2] * m_fDisRate));
						else LocalDataManager.PTR.Data.SetCoinValue((int)(m_Item_Cost[2] * m_fDisRate));
					}
					UIManager.PTR.ShowPlayerCoinUI();
				}
			}
		}
	}
	
	/// <summary>
	/// Puts item 4 in its selected state, check shown and both buttons hidden. This matches what
	/// the offline purchase branch sets directly, and nothing in this file calls it.
	/// </summary>
	public void SetPlaySpoon()
	{
		m_P_ItemChk[3].SetActive(true);
		m_P_ItemBuyBtn[3].SetActive(false);
		m_P_ItemCancelBtn[3].SetActive(false);
	}
}
