/*
 * Fills the level-failed goal panel and runs the coin, jewel and life shop popups of PopupManager.
 * Each coin and life purchase first checks the login flag. Logged-in players are checked against
 * the credit GameDataManager holds, and the purchase is sent to NetworkManager. Other players are
 * checked against LocalDataManager, and their balances change on the spot. When credit is short,
 * the shop is hidden and "Popup_shop_jewel" is added to Rev_Popup_List; closing the jewel shop
 * then uses the m_bis flags to add back the popup that led there.
 */
using System;
using UnityEngine;

public partial class PopupManager : MonoBehaviour
{
	/// <summary>
	/// Shows the goals from GameDataManager.PTR.GOALBLOCK in the four slots of the failed panel.
	/// Each shown slot gets a progress label, a check or cross sprite, and an icon picked by
	/// BlockID; slots past the goal count are hidden. The m_SF_ arrays need at least four entries,
	/// because indices 0 to 3 are always touched.
	/// </summary>
	public void Failed_SetData()
	{
		int goalCount = 0;
		Vector3 startPos = Vector3.zero;
		float spacing = 100f;
		goalCount = GameDataManager.PTR.GOALBLOCK.Count;
		// startPos centres the row: with spacing 100, the first x is -(goalCount-1)*50. For 3
		// goals the slots land at x = -100, 0 and 100. A count of 0, or above 4, keeps startPos at
		// zero. Above 4, only the first four goals appear, at x = 0, 100, 200 and 300, since the
		// loop stops at index 3.
		if (goalCount == 1)
		{
			startPos = new Vector3(0f, 0f, 0f);
		}
		else if (goalCount == 2)
		{
			startPos = new Vector3(-50f, 0f, 0f);
		}
		else if (goalCount == 3)
		{
			startPos = new Vector3(-100f, 0f, 0f);
		}
		else if (goalCount == 4)
		{
			startPos = new Vector3(-150f, 0f, 0f);
		}
		// The level label is set whatever the goal count, even when every slot ends up hidden.
		this.m_SF_Level_Label.text = "Level " + PlayerManager.PTR.m_iClickLevel;
		for (int i = 0; i < 4; i++)
		{
			if (goalCount > i)
			{
				this.m_SF_Object[i].SetActive(true);
				this.m_SF_Object[i].transform.localPosition = startPos + new Vector3(spacing * i, 0f, 0f);
				// IDs containing "700", such as "7001" and "7002" in the switch below, are shown
				// as a single done or not-done item. The label reads "1/1" once m_iCurrCnt reaches
				// m_iGoalCnt and "0/1" otherwise, instead of the raw counts.
				if (GameDataManager.PTR.GOALBLOCK[i].BlockID.Contains("700"))
				{
					if (GameDataManager.PTR.GOALBLOCK[i].m_iCurrCnt >= GameDataManager.PTR.GOALBLOCK[i].m_iGoalCnt)
					{
						this.m_SF_Tar_Cnt[i].text = "1/1";
					}
					else
					{
						this.m_SF_Tar_Cnt[i].text = "0/1";
					}
				}
				else
				{
					// Other goals show raw counts: 3 of 10 gives "3/10", and a current count above
					// the goal is printed as it is.
					this.m_SF_Tar_Cnt[i].text = GameDataManager.PTR.GOALBLOCK[i].m_iCurrCnt.ToString() + "/" + GameDataManager.PTR.GOALBLOCK[i].m_iGoalCnt.ToString();
				}
				// Applies the same reached-or-exceeded test to every goal: a met count shows the
				// check sprite, anything less shows the cross.
				if (GameDataManager.PTR.GOALBLOCK[i].m_iCurrCnt >= GameDataManager.PTR.GOALBLOCK[i].m_iGoalCnt)
				{
					this.m_SF_Tar_Chk[i].SetSprite("icon_check");
				}
				else
				{
					this.m_SF_Tar_Chk[i].SetSprite("icon_x");
				}
				// Each case loads a sprite collection from Resources and then picks a sprite by
				// name. Collection is set before SetSprite, so the name is looked up in the newly
				// loaded collection. A BlockID that matches no case leaves the image from an
				// earlier call.
				switch (GameDataManager.PTR.GOALBLOCK[i].BlockID)
				{
				case "0101":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("ingame_block_1");
					break;
				case "0102":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("ingame_block_2");
					break;
				case "0103":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("ingame_block_3");
					break;
				case "0104":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("ingame_block_4");
					break;
				case "0105":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("ingame_block_5");
					break;
				case "0106":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("ingame_block_6");
					break;
				case "0301":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("obstacle_flower");
            		break;
				case "0501":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("ingame_block_rock");
                    break;
				case "0701":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("ingame_block_net");
                    break;
				case "0803":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("Silver_03");
					break;
				case "6001":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("jam_001");
					break;
				case "6002":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("jam_002");
					break;
				case "6003":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("jam_003");
					break;
				case "7001":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("ob_pig_red");
					break;
				case "7002":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("ob_pig_blue");
					break;
				case "1504":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("ob_gold_04");
					break;
				case "1601":
					this.m_SF_Tar_Img[i].Collection = (Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData);
                    this.m_SF_Tar_Img[i].SetSprite("bomb_normal");
					break;
				}
			}
			else
			{
				// Unused slots are only deactivated, not cleared, so their old text and sprites
				// stay until the slot is shown again.
				this.m_SF_Object[i].SetActive(false);
			}
		}
	}

	public void ShowCoinShopPopup()
	{
        // The screen view is logged before the network check, so it is recorded even when the shop
        // doesn't open.
        Main.PTR.GA3.LogScreen("Coin Shop");
        SoundManager.PTR.PlayOnceSound("click");
		// Opening needs a connection; without one, the network-lost popup appears and the coin
		// shop stays closed.
		if (NetworkManager.m_bisNetwork)
		{
			this.Show_Popup("Popup_shop_coin", Popup_SP.LEFT, false);
		}
		else
		{
			this.Show_NetworkLost();
		}
	}

	public void HideCoinShopPopup()
	{
        SoundManager.PTR.PlayOnceSound("click");
		// Closing has no network check and uses Popup_SP.RIGHT, where opening used Popup_SP.LEFT.
		this.Hide_Popup("Popup_shop_coin", Popup_SP.RIGHT);
	}

	/// <summary>
	/// Trades 9 credit for 1000 coins. Logged-in players are checked against GameDataManager credit
	/// and the trade goes to the server as package "1". Other players are checked against local
	/// credit and their balances change here. With less than 9 credit on either path, the coin shop
	/// is hidden and the jewel shop is queued.
	/// </summary>
	public void BuyCoin_1000()
	{
        SoundManager.PTR.PlayOnceSound("click");
		if (NetworkManager.m_bisLogin)
		{
			if (GameDataManager.PTR.GetPlayerCredit() >= 9)
			{
                // Analytics cover only the "ios" and "android" device strings; any other value
                // skips logging, but the purchase still goes ahead.
                if (Main.PTR.m_sDevice == "ios")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Coin").SetEventAction("IOS_Coin_1000").SetEventLabel("IOS_Coin_1000").SetEventValue(1));
                }
                else if (Main.PTR.m_sDevice == "android")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Coin").SetEventAction("AND_Coin_1000").SetEventLabel("AND_Coin_1000").SetEventValue(1));
                }
				// On this path the method only sends the request; it neither changes balances nor
				// refreshes the UI itself.
				NetworkManager.PTR.Call_BuyCoin("1");
			}
			else
			{
				// m_bisCoinShop makes Hide_Jewel_Popup add the coin shop back to Rev_Popup_List
				// when the jewel shop closes.
				this.m_bisCoinShop = true;
				this.Rev_Popup_List.Add("Popup_shop_jewel");
				this.Hide_Popup("Popup_shop_coin", Popup_SP.RIGHT);
			}
		}
		else if (LocalDataManager.PTR.Data.GetCredit() >= 9)
		{
            if (Main.PTR.m_sDevice == "ios")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Coin").SetEventAction("IOS_Coin_1000").SetEventLabel("IOS_Coin_1000").SetEventValue(1));
            }
            else if (Main.PTR.m_sDevice == "android")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Coin").SetEventAction("AND_Coin_1000").SetEventLabel("AND_Coin_1000").SetEventValue(1));
            }

            // The local path needs no server. The price is passed to SetCreditValue as a negative
            // number and 1000 to SetCoinValue, then both the coin and jewel displays are refreshed
            // to show the new balances.
            LocalDataManager.PTR.Data.SetCreditValue(-9);
			LocalDataManager.PTR.Data.SetCoinValue(1000);
			UIManager.PTR.ShowPlayerCoinUI();
			UIManager.PTR.ShowPlayerJewelUI();
		}
		else
		{
			// Unlike the logged-in branch, this one leaves m_bisCoinShop unset, so closing the
			// jewel shop won't queue the coin shop again.
			this.Hide_Popup("Popup_shop_coin", Popup_SP.RIGHT);
			this.Rev_Popup_List.Add("Popup_shop_jewel");
		}
	}

	/// <summary>
	/// Buys 8000 coins for 59 credit (server package "2"), with the same login split and the same
	/// threshold as BuyCoin_1000.
	/// </summary>
	public void BuyCoin_8000()
	{
        // Follows the BuyCoin_1000 flow, but needs 59 credit on both paths and sends server
        // package "2".
        SoundManager.PTR.PlayOnceSound("click");
		if (NetworkManager.m_bisLogin)
		{
			if (GameDataManager.PTR.GetPlayerCredit() >= 59)
			{
                if (Main.PTR.m_sDevice == "ios")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Coin").SetEventAction("IOS_Coin_8000").SetEventLabel("IOS_Coin_8000").SetEventValue(1));
                }
                else if (Main.PTR.m_sDevice == "android")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Coin").SetEventAction("AND_Coin_8000").SetEventLabel("AND_Coin_8000").SetEventValue(1));
                }
				NetworkManager.PTR.Call_BuyCoin("2");
			}
			else
			{
				this.m_bisCoinShop = true;
				this.Rev_Popup_List.Add("Popup_shop_jewel");
				this.Hide_Popup("Popup_shop_coin", Popup_SP.RIGHT);
			}
		}
		else if (LocalDataManager.PTR.Data.GetCredit() >= 59)
		{
            if (Main.PTR.m_sDevice == "ios")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Coin").SetEventAction("IOS_Coin_8000").SetEventLabel("IOS_Coin_8000").SetEventValue(1));
            }
            else if (Main.PTR.m_sDevice == "android")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Coin").SetEventAction("AND_Coin_8000").SetEventLabel("AND_Coin_8000").SetEventValue(1));
            }

            // Example: with 70 local credit, 59 is taken and 8000 is passed to SetCoinValue. With
            // 58 credit, the else branch below hides the coin shop instead.
            LocalDataManager.PTR.Data.SetCreditValue(-59);
			LocalDataManager.PTR.Data.SetCoinValue(8000);
			UIManager.PTR.ShowPlayerCoinUI();
			UIManager.PTR.ShowPlayerJewelUI();
		}
		else
		{
			this.Hide_Popup("Popup_shop_coin", Popup_SP.RIGHT);
			this.Rev_Popup_List.Add("Popup_shop_jewel");
		}
	}

	/// <summary>
	/// Buys 66500 coins for 399 credit (server package "3").
	/// </summary>
	public void BuyCoin_66500()
	{
        // Follows the same flow with a 399-credit threshold and server package "3"; 398 credit or
        // less sends the player toward the jewel shop.
        SoundManager.PTR.PlayOnceSound("click");
		if (NetworkManager.m_bisLogin)
		{
			if (GameDataManager.PTR.GetPlayerCredit() >= 399)
			{
                if (Main.PTR.m_sDevice == "ios")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Coin").SetEventAction("IOS_Coin_66500").SetEventLabel("IOS_Coin_66500").SetEventValue(1));
                }
                else if (Main.PTR.m_sDevice == "android")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Coin").SetEventAction("AND_Coin_66500").SetEventLabel("AND_Coin_66500").SetEventValue(1));
                }

				NetworkManager.PTR.Call_BuyCoin("3");
			}
			else
			{
				this.m_bisCoinShop = true;
				this.Rev_Popup_List.Add("Popup_shop_jewel");
				this.Hide_Popup("Popup_shop_coin", Popup_SP.RIGHT);
			}
		}
		else if (LocalDataManager.PTR.Data.GetCredit() >= 399)
		{
            if (Main.PTR.m_sDevice == "ios")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Coin").SetEventAction("IOS_Coin_66500").SetEventLabel("IOS_Coin_66500").SetEventValue(1));
            }
            else if (Main.PTR.m_sDevice == "android")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Coin").SetEventAction("AND_Coin_66500").SetEventLabel("AND_Coin_66500").SetEventValue(1));
            }

            LocalDataManager.PTR.Data.SetCreditValue(-399);
			LocalDataManager.PTR.Data.SetCoinValue(66500);
			UIManager.PTR.ShowPlayerCoinUI();
			UIManager.PTR.ShowPlayerJewelUI();
		}
		else
		{
			this.Hide_Popup("Popup_shop_coin", Popup_SP.RIGHT);
			this.Rev_Popup_List.Add("Popup_shop_jewel");
		}
	}

	public void Show_Jewel_Popup()
	{
        Main.PTR.GA3.LogScreen("Jewel Shop");
        SoundManager.PTR.PlayOnceSound("click");
		// Uses the same network gate as the coin shop; without a connection, the jewel shop
		// doesn't open.
		if (NetworkManager.m_bisNetwork)
		{
			this.Show_Popup("Popup_shop_jewel", Popup_SP.LEFT, false);
		}
		else
		{
			this.Show_NetworkLost();
		}
	}

	/// <summary>
	/// Closing the jewel shop adds back each popup whose flag is set and clears that flag, so each
	/// is queued once. The flags are tested in a fixed order, so when several are set their names
	/// are appended in that order.
	/// </summary>
	public void Hide_Jewel_Popup()
	{
        SoundManager.PTR.PlayOnceSound("click");
		this.Hide_Popup("Popup_shop_jewel", Popup_SP.RIGHT);
		if (this.m_bisGameFailed)
		{
			this.m_bisGameFailed = false;
			this.Rev_Popup_List.Add("Popup_Game_Failed");
		}
		if (this.m_bisInGameItem)
		{
			this.m_bisInGameItem = false;
			this.Rev_Popup_List.Add("Popup_ingame_Item");
		}
		if (this.m_bisCoinShop)
		{
			this.m_bisCoinShop = false;
			this.Rev_Popup_List.Add("Popup_shop_coin");
		}
		if (this.m_bDailyRoulette)
		{
			this.m_bDailyRoulette = false;
			// Insert at index 0 puts the roulette ahead of everything already in Rev_Popup_List,
			// including the names appended just above.
			this.Rev_Popup_List.Insert(0, "Popup_DailyRoulette");
		}
	}

	private void SetPlatformButton()
	{
	}

	public void Buy_Jewel_52()
	{
		// Each jewel pack shows the loading overlay and passes a product id to InAppManager. There
		// is no network or login check here, and this method changes no credit itself.
		SoundManager.PTR.PlayOnceSound("click");
        UIManager.PTR.ShowLoading(true);
		InAppManager.PTR.Purchase_Product("credit_52");
	}

	public void Buy_Jewel_110()
	{
        SoundManager.PTR.PlayOnceSound("click");
        UIManager.PTR.ShowLoading(true);
		InAppManager.PTR.Purchase_Product("credit_110");
	}

	public void Buy_Jewel_235()
	{
        SoundManager.PTR.PlayOnceSound("click");
        UIManager.PTR.ShowLoading(true);
		InAppManager.PTR.Purchase_Product("credit_235");
	}

	public void Buy_Jewel_360()
	{
        SoundManager.PTR.PlayOnceSound("click");
        UIManager.PTR.ShowLoading(true);
		InAppManager.PTR.Purchase_Product("credit_360");
	}

	public void Buy_Jewel_625()
	{
        SoundManager.PTR.PlayOnceSound("click");
        UIManager.PTR.ShowLoading(true);
		InAppManager.PTR.Purchase_Product("credit_625");
	}

	public void Buy_Jewel_1450()
	{
        SoundManager.PTR.PlayOnceSound("click");
        UIManager.PTR.ShowLoading(true);
		InAppManager.PTR.Purchase_Product("credit_1450");
    }

    /// <summary>
    /// Fills m_lLifeBtn with the objects named item_life_btn_1 to item_life_btn_6, in that order.
    /// Entries are appended and never cleared, so a second call leaves twelve entries while indices
    /// 0 to 5 still point at the first set. GameObject.Find returns only active objects, so
    /// inactive buttons would be stored as null.
    /// </summary>
    private void Popup_Buy_Life_init()
    {
        this.m_goTemp = null;
        for (int i = 0; i < 6; i++)
        {
            this.m_goTemp = GameObject.Find("item_life_btn_" + (i + 1));
            this.m_lLifeBtn.Add(this.m_goTemp);
        }
    }

    public void Show_Life_Popup()
    {
        SoundManager.PTR.PlayOnceSound("click");
        // Both login branches open the same popup and refresh its buttons; only the logged screen
        // name differs. SetLifeShopPopupData runs after Show_Popup and needs m_lLifeBtn already
        // filled by Popup_Buy_Life_init.
        if (NetworkManager.m_bisNetwork)
        {
            if (NetworkManager.m_bisLogin)
            {
                Main.PTR.GA3.LogScreen("Logind Heart Shop");
                this.Show_Popup("Popup_shop_life", Popup_SP.LEFT, false);
                SetLifeShopPopupData();
            }
            else
            {
                Main.PTR.GA3.LogScreen("Non Logind Heart Shop");
                this.Show_Popup("Popup_shop_life", Popup_SP.LEFT, false);
                SetLifeShopPopupData();
            } 
        }
        else
        {
            this.Show_NetworkLost();
        }
    }

    /// <summary>
    /// Starts with all six life offers visible, then hides offers based on life-item timers and
    /// life counts. Logged-in players are judged by GameDataManager and AESPlayerPrefs, others by
    /// LocalDataManager. Each local life purchase calls this again, so the offers match the new
    /// state.
    /// </summary>
    public void SetLifeShopPopupData() 
    {
        for (int i=0; i<6; i++)
        {
            this.m_lLifeBtn[i].SetActive(true);
        }

        if (NetworkManager.m_bisLogin)
        {
            // Here the timer checks are chained. A nonzero timer 2 hides all six buttons and skips
            // the timer-1 rule, so button 5 stays hidden; later checks can only hide more.
            if (GameDataManager.PTR.GetLifeItemLeftTime(2) != 0)
            {
                for (int i = 0; i < 6; i++)
                {
                    this.m_lLifeBtn[i].SetActive(false);
                }
            }
            else if (GameDataManager.PTR.GetLifeItemLeftTime(1) != 0)
            {
                for(int i=0; i<5; i++)
                {
                    this.m_lLifeBtn[i].SetActive(false);
                }
                this.m_lLifeBtn[5].SetActive(true);
            }

            if (GameDataManager.PTR.GetPlayerMaxLife() > 5)
            {
                this.m_lLifeBtn[3].SetActive(false);
            }

            // Button 2 is hidden once the stored life exceeds max minus one: a max of 5 gives 4,
            // so 5 lives hide it. The next check also hides it above 7 lives when max is over 5,
            // or above 4 otherwise; with a max of 8 and 8 lives, 8 > 7 hides it.
            int nMaxLife = GameDataManager.PTR.GetPlayerMaxLife() - 1;
            if (nMaxLife < AESPlayerPrefs.GetInt("Player_Life"))
            {
                this.m_lLifeBtn[2].SetActive(false);
            }

            if (GameDataManager.PTR.GetPlayerMaxLife() > 5)
            {
                if (7 < AESPlayerPrefs.GetInt("Player_Life"))
                {
                    this.m_lLifeBtn[2].SetActive(false);
                }
            }
            else
            {
                if (4 < AESPlayerPrefs.GetInt("Player_Life"))
                {
                    this.m_lLifeBtn[2].SetActive(false);
                }
            }
        }
        else
        {
            // Unlike the logged-in branch, these two timer checks are not chained. If timers 2 and
            // 1 are both nonzero, all six buttons are hidden and then button 5 is shown again.
            if (LocalDataManager.PTR.Data.GetLifeItemLeftTime(2) != 0)
            {
                for (int i = 0; i < 6; i++)
                {
                    this.m_lLifeBtn[i].SetActive(false);
                }
            }
            if (LocalDataManager.PTR.Data.GetLifeItemLeftTime(1) != 0)
            {
                for (int i = 0; i < 5; i++)
                {
                    this.m_lLifeBtn[i].SetActive(false);
                }
                this.m_lLifeBtn[5].SetActive(true);
            }

            // Locally, timer slot 0 plays the part that "max life above 5" plays when logged in.
            // Buy_Life_Max_3 sets that slot, so afterwards button 3 is hidden and button 2 uses
            // the higher threshold of 7.
            if (LocalDataManager.PTR.Data.GetLifeItemLeftTime(0) != 0)
            {
                this.m_lLifeBtn[3].SetActive(false);
            }

            if (LocalDataManager.PTR.Data.GetLifeItemLeftTime(0) != 0)
            {
                if (7 < LocalDataManager.PTR.Data.GetLifeCount())
                {
                    this.m_lLifeBtn[2].SetActive(false);
                }
            }
            else
            {
                if (4 < LocalDataManager.PTR.Data.GetLifeCount())
                {
                    this.m_lLifeBtn[2].SetActive(false);
                }
            }
	    }
    }
        
    public void Hide_Life_Popup()
    {
        SoundManager.PTR.PlayOnceSound("click");
        this.Hide_Popup("Popup_shop_life", Popup_SP.RIGHT);
    }

    /// <summary>
    /// Buys one life for 2 credit, sent as server package "1" when logged in. The local path passes
    /// 1 to SetLifeValue, then calls SetLifeShopPopupData so the visible offers reflect the new
    /// count; the logged-in path only sends the request.
    /// </summary>
    public void Buy_Life_1()
    {
        SoundManager.PTR.PlayOnceSound("click");
        if (NetworkManager.m_bisLogin)
		{
			if (GameDataManager.PTR.GetPlayerCredit() >= 2)
			{
                if (Main.PTR.m_sDevice == "ios")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Life").SetEventAction("IOS_Life_1").SetEventLabel("IOS_Life_1").SetEventValue(1));
                }
                else if (Main.PTR.m_sDevice == "android")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Life").SetEventAction("AND_Life_1").SetEventLabel("AND_Life_1").SetEventValue(1));
                }

				NetworkManager.PTR.Call_BuyLife("1");
			}
			else
			{
				// Life purchases set no return flag, so closing a jewel shop opened from here
				// doesn't bring the life shop back.
				this.Hide_Popup("Popup_shop_life", Popup_SP.RIGHT);
				this.Rev_Popup_List.Add("Popup_shop_jewel");
			}
		}
		else if (LocalDataManager.PTR.Data.GetCredit() >= 2)
		{
            if (Main.PTR.m_sDevice == "ios")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Life").SetEventAction("IOS_Life_1").SetEventLabel("IOS_Life_1").SetEventValue(1));
            }
            else if (Main.PTR.m_sDevice == "android")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Life").SetEventAction("AND_Life_1").SetEventLabel("AND_Life_1").SetEventValue(1));
            }
            LocalDataManager.PTR.Data.SetCreditValue(-2);
			LocalDataManager.PTR.Data.SetLifeValue(1);
			UIManager.PTR.ShowPlayerHeartUI();
			UIManager.PTR.ShowPlayerJewelUI();
            SetLifeShopPopupData();
		}
		else
		{
			this.Hide_Popup("Popup_shop_life", Popup_SP.RIGHT);
			this.Rev_Popup_List.Add("Popup_shop_jewel");
		}
    }

    /// <summary>
    /// Three lives for 5 credit, sent as server package "2"; the local path passes 3 to
    /// SetLifeValue.
    /// </summary>
    public void Buy_Life_3()
    {
        SoundManager.PTR.PlayOnceSound("click");
        if (NetworkManager.m_bisLogin)
        {
			if (GameDataManager.PTR.GetPlayerCredit() >= 5)
			{
                if (Main.PTR.m_sDevice == "ios")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Life").SetEventAction("IOS_Life_3").SetEventLabel("IOS_Life_3").SetEventValue(1));
                }
                else if (Main.PTR.m_sDevice == "android")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Life").SetEventAction("AND_Life_3").SetEventLabel("AND_Life_3").SetEventValue(1));
                }

                NetworkManager.PTR.Call_BuyLife("2");
			}
			else
			{
				this.Hide_Popup("Popup_shop_life", Popup_SP.RIGHT);
				this.Rev_Popup_List.Add("Popup_shop_jewel");
			}
		}
		else if (LocalDataManager.PTR.Data.GetCredit() >= 5)
        {
            if (Main.PTR.m_sDevice == "ios")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Life").SetEventAction("IOS_Life_3").SetEventLabel("IOS_Life_3").SetEventValue(1));
            }
            else if (Main.PTR.m_sDevice == "android")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Life").SetEventAction("AND_Life_3").SetEventLabel("AND_Life_3").SetEventValue(1));
            }
            LocalDataManager.PTR.Data.SetCreditValue(-5);
			LocalDataManager.PTR.Data.SetLifeValue(3);
			UIManager.PTR.ShowPlayerHeartUI();
			UIManager.PTR.ShowPlayerJewelUI();
            SetLifeShopPopupData();
		}
		else
		{
			this.Hide_Popup("Popup_shop_life", Popup_SP.RIGHT);
			this.Rev_Popup_List.Add("Popup_shop_jewel");
		}
    }

    /// <summary>
    /// The full refill sets the lives to GetMaxLife.
    /// </summary>
    public void Buy_Life_FullUp()
    {
        // Costs 8 credit and sends package "3" when logged in. The local path calls SetLifeCount
        // with GetMaxLife instead of SetLifeValue, so the count becomes the maximum rather than
        // growing by a fixed amount: with 2 of 5 lives, the count goes to 5.
        SoundManager.PTR.PlayOnceSound("click");
        if (NetworkManager.m_bisLogin)
		{
			if (GameDataManager.PTR.GetPlayerCredit() >= 8)
			{
                if (Main.PTR.m_sDevice == "ios")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Life").SetEventAction("IOS_Life_Full").SetEventLabel("IOS_Life_Full").SetEventValue(1));
                }
                else if (Main.PTR.m_sDevice == "android")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Life").SetEventAction("AND_Life_Full").SetEventLabel("AND_Life_Full").SetEventValue(1));
                }

				NetworkManager.PTR.Call_BuyLife("3");
			}
			else
			{
				this.Hide_Popup("Popup_shop_life", Popup_SP.RIGHT);
				this.Rev_Popup_List.Add("Popup_shop_jewel");
			}
		}
		else if (LocalDataManager.PTR.Data.GetCredit() >= 8)
		{
            if (Main.PTR.m_sDevice == "ios")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Life").SetEventAction("IOS_Life_Full").SetEventLabel("IOS_Life_Full").SetEventValue(1));
            }
            else if (Main.PTR.m_sDevice == "android")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Life").SetEventAction("AND_Life_Full").SetEventLabel("AND_Life_Full").SetEventValue(1));
            }
            LocalDataManager.PTR.Data.SetCreditValue(-8);
			LocalDataManager.PTR.Data.SetLifeCount(LocalDataManager.PTR.Data.GetMaxLife());
			UIManager.PTR.ShowPlayerHeartUI();
			UIManager.PTR.ShowPlayerJewelUI();
            SetLifeShopPopupData();
		}
		else
		{
			this.Hide_Popup("Popup_shop_life", Popup_SP.RIGHT);
			this.Rev_Popup_List.Add("Popup_shop_jewel");
		}
    }

    public void Buy_Life_Max_3()
    {
        // Costs 59 credit and sends server package "4" when logged in. The local path sets timer
        // slot 0 to 1 and tops lives up to GetMaxLife only when they are below it, so a count
        // already at or above the maximum is left alone.
        SoundManager.PTR.PlayOnceSound("click");
        if (NetworkManager.m_bisLogin)
		{
			if (GameDataManager.PTR.GetPlayerCredit() >= 59)
			{
                if (Main.PTR.m_sDevice == "ios")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Life").SetEventAction("IOS_Life_Max_3").SetEventLabel("IOS_Life_Max_3").SetEventValue(1));
                }
                else if (Main.PTR.m_sDevice == "android")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Life").SetEventAction("AND_Life_Max_3").SetEventLabel("AND_Life_Max_3").SetEventValue(1));
                }

				NetworkManager.PTR.Call_BuyLife("4");
			}
			else
			{
				this.Hide_Popup("Popup_shop_life", Popup_SP.RIGHT);
				this.Rev_Popup_List.Add("Popup_shop_jewel");
			}
		}
		else if (LocalDataManager.PTR.Data.GetCredit() >= 59)
        {
            if (Main.PTR.m_sDevice == "ios")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Life").SetEventAction("IOS_Life_Max_3").SetEventLabel("IOS_Life_Max_3").SetEventValue(1));
            }
            else if (Main.PTR.m_sDevice == "android")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Life").SetEventAction("AND_Life_Max_3").SetEventLabel("AND_Life_Max_3").SetEventValue(1));
            }
            LocalDataManager.PTR.Data.SetCreditValue(-59);
            LocalDataManager.PTR.Data.SetLifeItemLeftTime(0, 1);
            if(LocalDataManager.PTR.Data.GetLifeCount() < LocalDataManager.PTR.Data.GetMaxLife())
            {
                LocalDataManager.PTR.Data.SetLifeCount(LocalDataManager.PTR.Data.GetMaxLife());
            }
			UIManager.PTR.ShowPlayerHeartUI();
			UIManager.PTR.ShowPlayerJewelUI();
            SetLifeShopPopupData();
		}
		else
		{
			this.Hide_Popup("Popup_shop_life", Popup_SP.RIGHT);
			this.Rev_Popup_List.Add("Popup_shop_jewel");
		}

    }

    public void Buy_Life_1DayLimit()
    {
        // Costs 99 credit and sends server package "5" when logged in. The local path sets timer
        // slot 1 to 86400, stores the current time, and calls the two PlayerManager life methods
        // before refreshing the displays.
        SoundManager.PTR.PlayOnceSound("click");
        if (NetworkManager.m_bisLogin)
		{
			if (GameDataManager.PTR.GetPlayerCredit() >= 99)
			{
                if (Main.PTR.m_sDevice == "ios")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Life").SetEventAction("IOS_Life_1Day").SetEventLabel("IOS_Life_1Day").SetEventValue(1));
                }
                else if (Main.PTR.m_sDevice == "android")
                {
                    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Life").SetEventAction("AND_Life_1Day").SetEventLabel("AND_Life_1Day").SetEventValue(1));
                }

				NetworkManager.PTR.Call_BuyLife("5");
			}
			else
			{
				this.Hide_Popup("Popup_shop_life", Popup_SP.RIGHT);
				this.Rev_Popup_List.Add("Popup_shop_jewel");
			}
		}
		else if (LocalDataManager.PTR.Data.GetCredit() >= 99)
		{
            if (Main.PTR.m_sDevice == "ios")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Life").SetEventAction("IOS_Life_1Day").SetEventLabel("IOS_Life_1Day").SetEventValue(1));
            }
            else if (Main.PTR.m_sDevice == "android")
            {
                Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Life").SetEventAction("AND_Life_1Day").SetEventLabel("AND_Life_1Day").SetEventValue(1));
            }
            LocalDataManager.PTR.Data.SetCreditValue(-99);
            LocalDataManager.PTR.Data.SetLifeItemLeftTime(1, 86400);
            // DateTime.Now.ToString() writes the time in the current culture's format, so reading
            // it back depends on parsing with that same culture.
            AESPlayerPrefs.SetString("Player_Life_NoLogin_Time", System.DateTime.Now.ToString());
            PlayerManager.PTR.SetPlayerLifeUpdateType();
            PlayerManager.PTR.SetCurrPlayerLifeTime();
			UIManager.PTR.ShowPlayerHeartUI();
			UIManager.PTR.ShowPlayerJewelUI();
            // With slot 1 now nonzero, the local rules in SetLifeShopPopupData hide buttons 0 to 4
            // and leave button 5 visible, whether or not timer 2 is set.
            SetLifeShopPopupData();
		}
		else
		{
			this.Hide_Popup("Popup_shop_life", Popup_SP.RIGHT);
			this.Rev_Popup_List.Add("Popup_shop_jewel");
		}
    }
}
