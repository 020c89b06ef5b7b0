/*
 * Runs the life-shop purchase, the stage-unlock share popup and the key box popup that gates each
 * new stage, as button handlers and setup methods on PopupManager. Nearly every method branches on
 * NetworkManager.m_bisLogin: the logged-in path reads GameDataManager and hands the action to
 * NetworkManager, while the offline path edits LocalDataManager data and AESPlayerPrefs directly.
 * Key box state is shared through the fields m_iTBoxStage, m_iKey_time, m_bKeyUpdate and
 * m_KeyFriend, and through the prefs "Player_KeyRemain_Time", "Player_NL_KeyRemain_Time" and
 * "Player_Key_NoLogin_Time". ShowKeyBoxPopup decides whether the popup appears, SetKeyBoxPopupData
 * fills it, GetKeyBoxTime and SetFirstKeyBoxTime start or catch up the offline key timer, and
 * ClearKeyBoxPopup or Open_Key_Box_Btn close the box and advance the stage. When credit is short,
 * the purchase handlers hide their popup and queue "Popup_shop_jewel" in Rev_Popup_List.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Ionic.Zlib;

using Facebook;
public partial class PopupManager : MonoBehaviour {

	/// <summary>
	/// Buys unlimited life for 499 credits. The logged-in path only checks credit and calls
	/// Call_BuyLife, with no local deduction, while the offline path deducts and applies the item
	/// locally.
	/// </summary>
	public void Buy_Life_Unlimit()
	{
		SoundManager.PTR.PlayOnceSound("click");		
		if(NetworkManager.m_bisLogin)
		{
			// The 499 threshold matches the amount deducted on the offline path below, so both
			// paths need the same balance.
			if(GameDataManager.PTR.GetPlayerCredit() >= 499)
			{
				if(Main.PTR.m_sDevice == "ios")
				    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Life").SetEventAction("IOS_Life_UnLim").SetEventLabel("IOS_Life_UnLim").SetEventValue(1));
				else if(Main.PTR.m_sDevice == "android")
				    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Buy_Life").SetEventAction("AND_Life_UnLim").SetEventLabel("AND_Life_UnLim").SetEventValue(1));
					
				NetworkManager.PTR.Call_BuyLife("6");
			}
			else
			{
				// Not enough credit: the life shop closes and the jewel shop is queued so the
				// player can top up.
				Hide_Popup("Popup_shop_life", Popup_SP.RIGHT);
				Rev_Popup_List.Add("Popup_shop_jewel");
			}
		}
		else
		{
			if(LocalDataManager.PTR.Data.GetCredit() >= 499)
			{
				if(Main.PTR.m_sDevice == "ios")
				    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Life").SetEventAction("IOS_Life_UnLim").SetEventLabel("IOS_Life_UnLim").SetEventValue(1));
				else if(Main.PTR.m_sDevice == "android")
				    Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Buy_Life").SetEventAction("AND_Life_UnLim").SetEventLabel("AND_Life_UnLim").SetEventValue(1));
								
				// Credit is changed before the life item is applied, and the player's life state
				// is then recomputed so the heart UI reflects the new item.
				LocalDataManager.PTR.Data.SetCreditValue(-499);
				LocalDataManager.PTR.Data.SetLifeItemLeftTime(2,1);
				
				PlayerManager.PTR.SetPlayerLifeUpdateType();
				PlayerManager.PTR.SetCurrPlayerLifeTime();
				
				// Both the heart and jewel counters are refreshed, because this purchase changed
				// life and credit together.
				UIManager.PTR.ShowPlayerHeartUI();
				UIManager.PTR.ShowPlayerJewelUI();
				
				// Refills the open life shop so it shows the post-purchase state.
				SetLifeShopPopupData();		
			}
			else
			{
				// The offline path closes the shop through Hide_Life_Popup rather than Hide_Popup
				// as the logged-in path does, then queues the jewel shop.
				Hide_Life_Popup();
				Rev_Popup_List.Add("Popup_shop_jewel");
			}
		}
	}

	/// <summary>
	/// Prepares the stage-unlock popup. Logged-in players see a checkbox mirroring the
	/// "Player_Action_Link" pref and a Share button; offline players get no checkbox and an OK
	/// button.
	/// </summary>
	public void Set_Stage_Unlock_Data()
	{
		if (NetworkManager.m_bisLogin)
		{
			m_goSU_Check.SetActive(true);
			// Only the value 1 counts as checked; any other stored value shows the box unchecked.
			if( AESPlayerPrefs.GetInt("Player_Action_Link") ==	1)												
			{
				m_goCheck.SetActive(true);
			}
			else
			{
				m_goCheck.SetActive(false);
			}
			
			m_SU_ButtonText.text = "Share";
		}
		else
		{
			m_goSU_Check.SetActive(false);
			m_SU_ButtonText.text = "OK";
		}
	}
	
	/// <summary>
	/// Posts a stage-unlocked story to the Facebook feed when the share pref is 1 and the player is
	/// logged in; otherwise it only closes the popup.
	/// </summary>
	public void Unlock_Stage_Share_Btn()
	{
		SoundManager.PTR.PlayOnceSound("click");		
		
		int iCreateStage = 0;
		
		string sName = string.Empty;
        string sCaption = string.Empty;
        string sLink = string.Empty;
        string sPicture = string.Empty;
		
		// GetCurrStage is one-based here, so the name and picture lookups below use
		// iCreateStage-1; stage 5 reads entry 4.
		iCreateStage = GameDataManager.PTR.GetCurrStage();
					
		if( AESPlayerPrefs.GetInt("Player_Action_Link") ==	1 && NetworkManager.m_bisLogin )
			{
				// The loading overlay shown here is hidden again in Stage_Unlock_CallBack.
				UIManager.PTR.ShowLoading(true);

				// The timestamp must be refreshed before the link is built, because the link
				// embeds m_iNetTimeStamp.
				NetworkManager.PTR.SetTimeStamp();

				sName = "Stage Unlocked!";
				sLink = "https://apps.facebook.com/your-app-namespace/index.php?pbtype=sharewin&targetuid=" + NetworkManager.PTR.m_sUID + "&timestamp=" + NetworkManager.PTR.m_iNetTimeStamp;
				sCaption = "Let's start your journey in " + GameDataManager.PTR.GetStageName(iCreateStage-1);
				sPicture = GameDataManager.PTR.GetStageShareStageOpen(iCreateStage-1);
				
				var fbParams = new Dictionary<string, string>();
				fbParams.Add("link", sLink);
				fbParams.Add("name", sName);				
				fbParams.Add("description", sCaption);				
				fbParams.Add("caption", "Pig&Dragon");
				fbParams.Add("picture", sPicture);
				// The actions value is a JSON object assembled by string concatenation, with the
				// same link as the post.
				fbParams.Add("actions", "{\"name\":\"Get Free Coin\" , \"link\":\"" + sLink + "\"}");
				// The popup stays open until the callback runs; the callback is what closes it.
				FB.API("/me/feed", Facebook.HttpMethod.POST, Stage_Unlock_CallBack, fbParams);
			}
			else
			{
				Hide_Popup("Popup_stageunlock", Popup_SP.RIGHT);
			}
	}
	
	/// <summary>
	/// Does not inspect result, so the overlay is removed and the popup closed whether the post
	/// succeeded or not.
	/// </summary>
	private void Stage_Unlock_CallBack(FBResult result)
	{
		UIManager.PTR.ShowLoading(false);
		NetworkManager.PTR.All_Action_Link();
		
		Hide_Popup("Popup_stageunlock", Popup_SP.RIGHT);
	}
	
	/// <summary>
	/// Flips the share pref: 1 becomes 0, and any other value, including an unset one, becomes 1;
	/// the checkmark follows.
	/// </summary>
	public void Unlock_Stage_Check_Toggle()
	{
		SoundManager.PTR.PlayOnceSound("click");	
		
		if( AESPlayerPrefs.GetInt("Player_Action_Link") ==	1)
		{
			AESPlayerPrefs.SetInt("Player_Action_Link", 0);
			m_goCheck.SetActive(false);
		}
		else
		{
			AESPlayerPrefs.SetInt("Player_Action_Link", 1);
			m_goCheck.SetActive(true);
		}
		
	}
	
	public void Unlock_Stage_Hide_Popup()
	{
		SoundManager.PTR.PlayOnceSound("click");		
		Hide_Popup("Popup_stageunlock", Popup_SP.RIGHT);
	}
	
	/// <summary>
	/// Decides on reaching a stage boundary whether to show the key box, the level-open popup or
	/// the coming-soon popup. stage is one-based, and the check uses the player's current level and
	/// total level.
	/// </summary>
	public void ShowKeyBoxPopup(int stage)
	{ 
		int iStageLevel = 0;
		int isumGameLevel = 0;
			
		iStageLevel = PlayerManager.PTR.m_iCurrLevel;
		isumGameLevel = PlayerManager.PTR.m_iLevel;

		
		// The screen name sent to analytics differs by login state and carries the stage number.
		if(NetworkManager.m_bisLogin)		
		    Main.PTR.GA3.LogScreen(new AppViewHitBuilder().SetScreenName("Login_KeyBox_Stage_"+stage.ToString()));	
		else
		    Main.PTR.GA3.LogScreen(new AppViewHitBuilder().SetScreenName("Non_Login_KeyBox_Stage_"+stage.ToString()));	
			
		
		// Logged in but without a network connection, only the connection-lost popup is shown.
		if(NetworkManager.m_bisLogin)
		{
			// 네트웍이 있을 때 로직,,!!
			if(NetworkManager.m_bisNetwork)
			{
				int iTboxCount = 0;
				
				// Key requirement is looked up by the zero-based stage index.
				iTboxCount = GameDataManager.PTR.GetTBoxKeyRequire(stage-1);
				
				
				// Total levels below 655 use the regular stage layout; at 655 and above only stage
				// 47 reacts.
				if(isumGameLevel < 655) {	
					//일반스테이지
					if(iStageLevel < 101)
					{
						// Stages of 10 levels apply while the current level is below 101. The
						// popup appears only when the current level ends a stage and the total
						// level is one past it, e.g. current 30, total 31 and stage 3 passes,
						// while current 29 returns.
						if (!(iStageLevel%10 == 0) || !(isumGameLevel%10 == 1) ) return;
						if(stage != iStageLevel/10)	return;
						if(iStageLevel/10 == 47) 
						{	// 현재스테이지 마지막
			            	ShowCommingSoonPopup();	
							AESPlayerPrefs.SetInt("Player_KeyRemain_Time",0);
						}
						else 
						{	
							// A stage needing no keys goes straight to the level-open popup;
							// otherwise the key box is shown and filled.
							if(iTboxCount == 0)
								Show_LevelOpen_Popup();
							else
							{
								Show_Popup("Popup_unlocknextstage", Popup_SP.LEFT, false);					
							    SetKeyBoxPopupData();									
							}
							
						}
					}
					else
					{
						// From level 101 on, stages have 15 levels counted after the first 100.
						// Current 130 becomes 30, 30 % 15 == 0, and 30/15 + 10 = 12 is the stage
						// number compared with 47.
						iStageLevel = iStageLevel - 100;
						isumGameLevel = isumGameLevel - 100;
						if (!(iStageLevel%15 == 0) || !(isumGameLevel%15 == 1) ) return;
						if(iStageLevel/15 + 10 == 47)
						{ // 현재스테이지 마지막
				            ShowCommingSoonPopup();	
							AESPlayerPrefs.SetInt("Player_KeyRemain_Time",0);
						}
						else
						{	
					        if(iTboxCount == 0)
								Show_LevelOpen_Popup();
							else
							{
								Show_Popup("Popup_unlocknextstage", Popup_SP.LEFT, false);					
							    SetKeyBoxPopupData();									
							}
						}				
					}		
				}
				else
				{
					//스페셜스테이지
					if(stage == 47) ShowCommingSoonPopup();	
				}
			}
			else
			{
				// Popup shown for the logged-in, no-network case.
				Show_Popup("Popup_connectionlost", Popup_SP.LEFT, false);
			}
		}
		else
		{
			// The offline branch repeats the gating above without a network check, and resets the
			// non-login timer pref "Player_NL_KeyRemain_Time" instead.
			int iTboxCount = 0;
				
			iTboxCount = GameDataManager.PTR.GetTBoxKeyRequire(stage-1);
			
			
			// Same 655 total-level split as the logged-in branch.
			if(isumGameLevel < 655) {	
				//일반스테이지
				if(iStageLevel < 101)
				{
					if (!(iStageLevel%10 == 0) || !(isumGameLevel%10 == 1) ) return;
					if(stage != iStageLevel/10)	return;
					if(iStageLevel/10 == 47) 
					{	// 현재스테이지 마지막
		            	ShowCommingSoonPopup();	
						AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time",0);
					}
					else 
					{	
						if(iTboxCount == 0)
							Show_LevelOpen_Popup();
						else
						{
							Show_Popup("Popup_unlocknextstage", Popup_SP.LEFT, false);					
						    SetKeyBoxPopupData();									
						}
						
					}
				}
				else
				{
					iStageLevel = iStageLevel - 100;
					isumGameLevel = isumGameLevel - 100;
					if (!(iStageLevel%15 == 0) || !(isumGameLevel%15 == 1) ) return;
					if(iStageLevel/15 + 10 == 47)
					{ // 현재스테이지 마지막
			            ShowCommingSoonPopup();	
						AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time",0);
					}
					else
					{	
				        if(iTboxCount == 0)
							Show_LevelOpen_Popup();
						else
						{
							Show_Popup("Popup_unlocknextstage", Popup_SP.LEFT, false);					
						    SetKeyBoxPopupData();									
						}
					}				
				}		
			}
			else
			{
				//스페셜스테이지
				if(stage == 47) 
				{
					ShowCommingSoonPopup();	
					AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time",0);
				}
			}
		
		}
		
		
	} 
	
	/// <summary>
	/// Fills the key box popup: friend or dummy slots, the price of the missing keys, and either
	/// the open button or the remaining wait time. m_iTBoxStage is set here to the zero-based
	/// current stage.
	/// </summary>
	public void SetKeyBoxPopupData()
	{		
				
		int iKeyCount = 0;		
		string sImgSrc = string.Empty;
		
		if(NetworkManager.m_bisLogin)
		{						
			// Logged in, the box stage comes from the server-side game data.
			m_iTBoxStage = GameDataManager.PTR.GetCurrStage() - 1;
			
			if(GameDataManager.PTR.GetKeySenderInfo(m_iTBoxStage)) 
			{			
				// Three key slots. A slot is filled when its index is below the sender count, e.g.
				// 2 senders fill slots 0 and 1, and slot 2 just hides its dummy.
				for(int i = 0; i < 3; i++)
				{
				    if (GameDataManager.PTR.GetKeySenderCount(m_iTBoxStage) - 1 >= i)
				    { 
						// A sender UID of "-1" is shown as a dummy slot instead of a friend
						// picture.
						if(GameDataManager.PTR.GetKeySenderUID(m_iTBoxStage, i).Equals("-1"))	// 더미
						{
	                        m_goDummy[i].SetActive(true);
	                    } 
	                    else 
	                    {	
							m_goDummy[i].SetActive(false);
							
							sImgSrc = GameDataManager.PTR.GetKeySenderImgSrc(m_iTBoxStage, i);	
								
			                // The parent object is found by name, "KB_Unlock_Box1" to
			                // "KB_Unlock_Box3", so the scene must contain those names.
			                m_goParent = GameObject.Find("KB_Unlock_Box" + (i + 1));
			                switch (i)
			                {
			                    // Each created picture is kept in m_KeyFriend so ClearKeyBoxPopup
			                    // can destroy it later.
			                    case 0: m_KeyFriend.Add(GameDataManager.PTR.CreateFriendImg(sImgSrc, m_goParent, new Vector3(0, -5, -4), new Vector3(115, 115, 1))); break;
			                    case 1: m_KeyFriend.Add(GameDataManager.PTR.CreateFriendImg(sImgSrc, m_goParent, new Vector3(0, -5, -4), new Vector3(115, 115, 1))); break;
			                    case 2: m_KeyFriend.Add(GameDataManager.PTR.CreateFriendImg(sImgSrc, m_goParent, new Vector3(0, -5, -4), new Vector3(115, 115, 1))); break;
			                }
			            }
					}
					else
					{
						m_goDummy[i].SetActive(false);
					}
			    }	
				
				// Price covers only the missing keys: with 1 sender and a per-key price of 10,
				// KeyCount is 2 and the button shows 20.
				KeyCount =  3 - GameDataManager.PTR.GetKeySenderCount(m_iTBoxStage);
				Buy_Key_Price = KeyCount * GameDataManager.PTR.GetTBoxKeyPrice(m_iTBoxStage);
		        m_buy_Btn_Price.text = Buy_Key_Price.ToString();
			}
			else
			{
			    // No sender info means no keys yet, so all three keys are priced.
			    for(int i = 0; i < 3; i++)
				    m_goDummy[i].SetActive(false);	
					
				Buy_Key_Price = 3 * GameDataManager.PTR.GetTBoxKeyPrice(m_iTBoxStage);			
		        m_buy_Btn_Price.text = Buy_Key_Price.ToString();
			}											
			
			if(GameDataManager.PTR.GetKeySenderInfo(m_iTBoxStage))			
			{
				// All three keys received: ask and buy are hidden, the open button is shown and
				// the countdown is zeroed and hidden.
				if(GameDataManager.PTR.GetKeySenderCount(m_iTBoxStage) == 3)
				{
					m_KB_AskFriend.SetActive(false);
					m_KB_BuyKey.SetActive(false); 			
					m_KB_Open.SetActive(true); 	
									
							
					m_iKey_time = 0;
					
					m_iKey_hour = 0;
					m_iKey_min = 0;
					m_iKey_sec = 0;
					
					m_goKeyTimeObj.SetActive(false);
					m_US_TouchToOpen.SetActive(true);
					m_US_Des_Text.SetActive(false);
				}
				else		
				{
					m_KB_AskFriend.SetActive(true);
					m_KB_BuyKey.SetActive(true); 			
					m_KB_Open.SetActive(false); 
									
					// The remaining wait in seconds comes from the logged-in pref
					// "Player_KeyRemain_Time".
					m_iKey_time = AESPlayerPrefs.GetInt("Player_KeyRemain_Time");
					
					m_goKeyTimeObj.SetActive(true);
					m_US_TouchToOpen.SetActive(false);
					m_US_Des_Text.SetActive(true);
					
							
					// Splits seconds into h:m:s, e.g. 3725 gives 1, 2 and 5, shown as "01:02:05";
					// hours are not capped, so 100 hours shows as "100".
					m_iKey_hour = m_iKey_time / 3600;						
					m_iKey_min = (m_iKey_time % 3600) / 60;
					m_iKey_sec = (m_iKey_time % 3600) % 60;
					
					m_KB_KeyTime.text = m_iKey_hour.ToString("00") + ":" + m_iKey_min.ToString("00") + ":" + m_iKey_sec.ToString("00");
				}
			}
			else		
			{
				m_KB_AskFriend.SetActive(true);
				m_KB_BuyKey.SetActive(true); 			
				m_KB_Open.SetActive(false);
								
				m_iKey_time = AESPlayerPrefs.GetInt("Player_KeyRemain_Time");
				
				m_goKeyTimeObj.SetActive(true);
				m_US_TouchToOpen.SetActive(false);
				m_US_Des_Text.SetActive(true);
				
						
				m_iKey_hour = m_iKey_time / 3600;						
				m_iKey_min = (m_iKey_time % 3600) / 60;
				m_iKey_sec = (m_iKey_time % 3600) % 60;
				
				m_KB_KeyTime.text = m_iKey_hour.ToString("00") + ":" + m_iKey_min.ToString("00") + ":" + m_iKey_sec.ToString("00");				
			}
	
		}
		else
		{
			// Offline, the stage and key count come from local data; the first iKeyCount slots
			// show a dummy key.
			m_iTBoxStage = LocalDataManager.PTR.Data.GetCurrStage() - 1;
			
			iKeyCount = LocalDataManager.PTR.Data.GetKeyCount(m_iTBoxStage);
			
				for(int i = 0; i < 3; i++)
				{
				    if (i <= iKeyCount - 1)
				    { 
						m_goDummy[i].SetActive(true);
			        } 
					else
					{
						m_goDummy[i].SetActive(false);
					}
				}
			// With three keys the box can be opened: timing fields are reset, the stored key wait
			// is zeroed and local data is saved right away.
			if(iKeyCount == 3)
			{
				m_KB_AskFriend.SetActive(false);
				m_KB_BuyKey.SetActive(false); 			
				m_KB_Open.SetActive(true); 	
								
						
				m_Date1 = DateTime.Now;
			    m_Date2 = DateTime.Now;
			
			    m_iSecond = 0;
				
				m_goKeyTimeObj.SetActive(false);
				m_US_TouchToOpen.SetActive(true);
				m_US_Des_Text.SetActive(false);
				
				// m_iTBoxStage is reset to 0 only on this offline full-key path.
				m_iTBoxStage = 0;
				LocalDataManager.PTR.Data.SetKeyLeftTime(0);	
			    LocalDataManager.PTR.SaveLocalData();												//저장
			}
			else		
			{
				// Offline there is no ask-friend option, so the buy button alone is shown and
				// moved to a fixed position.
				m_KB_AskFriend.SetActive(false);
				m_KB_Open.SetActive(false); 			
				m_KB_BuyKey.SetActive(true); 				
				m_KB_BuyKey.transform.localPosition = new Vector3(0, -310f, -10f);
				
				// Offline price is (3 - keys held) times the per-key price, e.g. 1 key at 10 each
				// costs 20.
				KeyCount = 3 - LocalDataManager.PTR.Data.GetKeyCount(m_iTBoxStage);
				Buy_Key_Price = KeyCount * GameDataManager.PTR.GetTBoxKeyPrice(m_iTBoxStage);
		        m_buy_Btn_Price.text = Buy_Key_Price.ToString();
				
				
				// The offline countdown reads "Player_NL_KeyRemain_Time", which GetKeyBoxTime and
				// SetFirstKeyBoxTime maintain.
				m_iKey_time = AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time");
				
				m_goKeyTimeObj.SetActive(true);
				m_US_TouchToOpen.SetActive(false);
				m_US_Des_Text.SetActive(true);
				
						
				m_iKey_hour = m_iKey_time / 3600;						
				m_iKey_min = (m_iKey_time % 3600) / 60;
				m_iKey_sec = (m_iKey_time % 3600) % 60;
				
				m_KB_KeyTime.text = m_iKey_hour.ToString("00") + ":" + m_iKey_min.ToString("00") + ":" + m_iKey_sec.ToString("00");				
			}			
		}
		
	}
					
	/// <summary>
	/// Starts the key timer when the player has just entered a new stage. Logged in, this asks the
	/// server via GetFreeKey; offline, it stamps the start time and loads the full wait.
	/// </summary>
	public void GetKeyBoxTime()
	{
		int iStageLevel = 0;
		int isumGameLevel = 0;
		
		if(NetworkManager.m_bisLogin)
		{
			iStageLevel = GameDataManager.PTR.GetPlayerGameLevel();
			isumGameLevel = GameDataManager.PTR.GetCurrLevel();					
			
			m_iTBoxStage = GameDataManager.PTR.GetCurrStage() - 1;
				
			// A total level of 655 and a level below 24 never start a timer.
			if(isumGameLevel == 655) return;
		 	if(iStageLevel < 24) return;	
			// Here the boundary is level % 10 == 1 with the other level % 10 == 0, e.g. 31 and 30;
			// level 101 still falls in this 10-level branch because of <=.
			if(iStageLevel <= 101)
			{
				if(iStageLevel % 10 == 1 && isumGameLevel % 10 == 0)
				{
					NetworkManager.PTR.GetFreeKey();                                                    
				}
			}
			else
			{
				// Past 101, levels are rebased by 100 and stages have 15 levels, e.g. 116 and 115
				// become 16 and 15 and pass.
				iStageLevel = iStageLevel - 100;
				isumGameLevel = isumGameLevel - 100;
				if(iStageLevel % 15 == 1 && isumGameLevel % 15 == 0)
				{
					NetworkManager.PTR.GetFreeKey();                                                    
				}
			}
		}
		else
		{
			iStageLevel = LocalDataManager.PTR.Data.GetLevel();
			isumGameLevel = LocalDataManager.PTR.Data.GetCurrLevel();
			m_iTBoxStage = LocalDataManager.PTR.Data.GetCurrStage() - 1;
				
			if(isumGameLevel == 655) return;
		 	if(iStageLevel < 24) return;	
			if(iStageLevel <= 101)
			{
				if(iStageLevel % 10 == 1 && isumGameLevel % 10 == 0)  
				{
					// The start time is stored as a DateTime string; SetFirstKeyBoxTime parses it
					// back to measure elapsed time.
					AESPlayerPrefs.SetString("Player_Key_NoLogin_Time", System.DateTime.Now.ToString());		
						
					AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", GameDataManager.PTR.GetTBoxKeyWaitTime(m_iTBoxStage));
						
					m_iKey_time = AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time");
						
					// Set only once the offline timer has been armed with a fresh wait time.
					m_bKeyUpdate = true;
				}
			}
			else
			{
				iStageLevel = iStageLevel - 100;
				isumGameLevel = isumGameLevel - 100;
				
				if(iStageLevel % 15 == 1 && isumGameLevel % 15 == 0) 
				{
					AESPlayerPrefs.SetString("Player_Key_NoLogin_Time", System.DateTime.Now.ToString());		
												
					AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", GameDataManager.PTR.GetTBoxKeyWaitTime(m_iTBoxStage));
						
					m_iKey_time = AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time");
						
					m_bKeyUpdate = true;
				}
			}
		}
	}
	
	/// <summary>
	/// On startup, catches the key timer up with the time that has passed. Logged in, it asks the
	/// server for the free key if the box is not yet opened; offline, it grants keys for each full
	/// wait that has elapsed.
	/// </summary>
	public void SetFirstKeyBoxTime()
	{
		string sTime = string.Empty;
		int temp = 0;
		int localSetTime = 0;
		int iStageLevel = 0;
		int isumGameLevel = 0;
		int curStage = 0;
		
		if(NetworkManager.m_bisLogin)
		{
			iStageLevel = GameDataManager.PTR.GetPlayerGameLevel();
			isumGameLevel = GameDataManager.PTR.GetCurrLevel();		
			curStage = GameDataManager.PTR.GetCurrStage() - 1;
				
			// Unlike GetKeyBoxTime, there is no 655 total-level early return here.
			if(iStageLevel < 24) return;	
			if(iStageLevel <= 101)
			{
				// The extra opened check keeps a stage whose box is already open from requesting
				// another key.
				if(iStageLevel % 10 == 1 && isumGameLevel % 10 == 0 && !GameDataManager.PTR.GetTBoxKeyOpened(curStage))
				{										
					NetworkManager.PTR.GetFreeKey();                                                    
				}
			}
			else
			{
				iStageLevel = iStageLevel - 100;
				isumGameLevel = isumGameLevel - 100;
				if(iStageLevel % 15 == 1 && isumGameLevel % 15 == 0 && !GameDataManager.PTR.GetTBoxKeyOpened(curStage))
				{	
					NetworkManager.PTR.GetFreeKey();                                                    
				}
			}
		}
		else
		{
			iStageLevel = LocalDataManager.PTR.Data.GetLevel();
			isumGameLevel = LocalDataManager.PTR.Data.GetCurrLevel();		
			m_iTBoxStage = LocalDataManager.PTR.Data.GetCurrStage() - 1;
				
			// The offline branch uses the same level gate, plus the local opened flag.
			if(iStageLevel < 24) return;	
			if(iStageLevel <= 101)
			{
				if(iStageLevel % 10 == 1 && isumGameLevel % 10 == 0 && !LocalDataManager.PTR.Data.isKeyBoxOpen(m_iTBoxStage))
				{										
					// With three keys already held nothing is changed, not even the timer reset in
					// the else below, since that else belongs to the level gate.
					if(LocalDataManager.PTR.Data.GetKeyCount(m_iTBoxStage) < 3)
					{		
						// temp is the total seconds until all keys arrive: the current remainder
						// plus one full wait per further key. With 1 key, 100 s left and a 600 s
						// wait, localSetTime is 1 and temp is 700.
						localSetTime = 3 - (LocalDataManager.PTR.Data.GetKeyCount(m_iTBoxStage)) - 1;
						temp = AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time") + GameDataManager.PTR.GetTBoxKeyWaitTime(m_iTBoxStage) * localSetTime;
					
						sTime = AESPlayerPrefs.GetString("Player_Key_NoLogin_Time");
			
						// If parsing fails, m_Date1 is set to now, so no time counts as passed.
						if(!DateTime.TryParse(sTime, out m_Date1)) m_Date1 = DateTime.Now;
						// Elapsed time is measured from the last stored start or close time to
						// now.
						m_Date2 = DateTime.Now;
			
						m_TSpan = m_Date2 - m_Date1;
						// TotalSeconds is rounded to an int; a clock set backwards gives a
						// negative value, which lands in the else branch and adds to the
						// remainder.
						m_iSecond = Convert.ToInt32(m_TSpan.TotalSeconds);
						
						// Enough time for every key: the box is filled to its maximum and the
						// countdown cleared.
						if(m_iSecond > temp)
						{   													
							LocalDataManager.PTR.Data.SetKeyBoxMax(m_iTBoxStage);
							AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", 0);
						}
						else	
						{
							// Each pass spends one remaining wait, grants a key and restarts a
							// full wait. With 250 s elapsed, 100 s left and a 600 s wait, one key
							// is granted and 150 s carry over, leaving 450 s.
							if(m_iSecond - AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time") > 0)
							{
								while((m_iSecond - AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time")) > 0)
								{
									m_iSecond = m_iSecond - AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time");
									
									LocalDataManager.PTR.Data.KeyBoxKeyUp(m_iTBoxStage);
									
									AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", GameDataManager.PTR.GetTBoxKeyWaitTime(m_iTBoxStage));
								}
								
								// Subtracts the leftover seconds from the current wait; when
								// elapsed equals the remainder exactly, the loop does not run and
								// this leaves 0 with no key granted.
								AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", (AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time") - m_iSecond) );
								m_iKey_time = AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time");
							}
							else
							{
								// Less than the remainder has passed, e.g. 50 of 100 s, so 50 s
								// are left.
								AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", (AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time") - m_iSecond) );
								m_iKey_time = AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time");
							}
								
							// The timer is marked active whenever the countdown was recomputed
							// here.
							m_bKeyUpdate = true;
						}
					}
				}
				else
				{
					// Off a stage boundary or with the box already open, the offline countdown is
					// cleared and marked inactive.
					AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", 0);
					m_bKeyUpdate = false;
				}
			}
			else
			{
				// Same catch-up for the 15-level stages past level 101, after rebasing by 100.
				iStageLevel = iStageLevel - 100;
				isumGameLevel = isumGameLevel - 100;
				if(iStageLevel % 15 == 1 && isumGameLevel % 15 == 0 && !LocalDataManager.PTR.Data.isKeyBoxOpen(m_iTBoxStage))
				{											
					if(LocalDataManager.PTR.Data.GetKeyCount(m_iTBoxStage) < 3)
					{				
						localSetTime = 3 - (LocalDataManager.PTR.Data.GetKeyCount(m_iTBoxStage)) - 1;
						temp = AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time") + GameDataManager.PTR.GetTBoxKeyWaitTime(m_iTBoxStage) * (localSetTime);
										
						sTime = AESPlayerPrefs.GetString("Player_Key_NoLogin_Time");
			
						if(!DateTime.TryParse(sTime, out m_Date1)) m_Date1 = DateTime.Now;
						m_Date2 = DateTime.Now;
			
						m_TSpan = m_Date2 - m_Date1;
						m_iSecond = Convert.ToInt32(m_TSpan.TotalSeconds);
						
						if(m_iSecond > temp)
						{   						
							LocalDataManager.PTR.Data.SetKeyBoxMax(m_iTBoxStage);
							AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", 0);
						}
						else
						{
							if(m_iSecond - AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time") > 0)
							{
								while((m_iSecond - AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time")) > 0)
								{
									m_iSecond = m_iSecond - AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time");
									
									LocalDataManager.PTR.Data.KeyBoxKeyUp(m_iTBoxStage);
									
									AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", GameDataManager.PTR.GetTBoxKeyWaitTime(m_iTBoxStage));
								}
								
								AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", (AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time") - m_iSecond) );
								m_iKey_time = AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time");
							}
							else
							{
								AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", (AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time") - m_iSecond) );
								m_iKey_time = AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time");
							}
								
							m_bKeyUpdate = true;
						}
					}
				}
				else
				{
					// Same reset as the 10-level branch when the gate fails.
					AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", 0);
					m_bKeyUpdate = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Closes the key box and records the close time, which SetFirstKeyBoxTime later uses as the
	/// start for elapsed time.
	/// </summary>
	public void HideKeyBoxPopup()
	{
		SoundManager.PTR.PlayOnceSound("click");		
		if(NetworkManager.m_bisLogin)
			AESPlayerPrefs.SetString("Player_Key_Login_Time", System.DateTime.Now.ToString());		
		else
		{
		    // Offline, local data is saved together with the time stamp so the key count and the
		    // time base are persisted at the same moment.
		    AESPlayerPrefs.SetString("Player_Key_NoLogin_Time", System.DateTime.Now.ToString());	
			LocalDataManager.PTR.SaveLocalData();
		}
		Hide_Popup("Popup_unlocknextstage", Popup_SP.NONE);

	}
	
	/// <summary>
	/// Closes the key box after it has been opened and moves the player on to the next stage.
	/// </summary>
	public void ClearKeyBoxPopup()
	{
		SoundManager.PTR.PlayOnceSound("click");		
		Hide_Popup("Popup_unlocknextstage", Popup_SP.RIGHT);		

		if(NetworkManager.m_bisLogin)
		{			
			UIManager.PTR.ShowLoading(false);
			// Destroys the friend pictures created by SetKeyBoxPopupData; clearing the list keeps
			// the next fill from counting stale objects.
			if(m_KeyFriend.Count > 0)
			{
				for(int i = 0; i < m_KeyFriend.Count; i++)
				{
					Destroy(m_KeyFriend[i]);
				}
				
				m_KeyFriend.Clear();
			}
		}			
		else
		{
			// Offline, the timer is cleared and the box for the zero-based current stage is marked
			// opened.
			AESPlayerPrefs.SetString("Player_Key_NoLogin_Time", System.DateTime.Now.ToString());		
						
			AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", 0);
				
			// PlayerManager's stage is synced from local data first, because KeyBoxOpen is given
			// its value minus one.
			PlayerManager.PTR.m_iCurrStage = LocalDataManager.PTR.Data.GetCurrStage();
			LocalDataManager.PTR.Data.KeyBoxOpen(PlayerManager.PTR.m_iCurrStage-1);
		}
		
		// Refreshes the stage level, the key box markers and the lobby, then starts the scroll
		// coroutine on this MonoBehaviour.
		PlayerManager.PTR.SetPlayerStageLevel();
		UIManager.PTR.SetStageKeyBoxData();					
		UIManager.PTR.LobbyDataUpdate();	
		
		StartCoroutine(UIManager.PTR.StageScrollMove());		
	}	
	
		
	// key box buy key button
	public void KeyBox_BuyKey_Btn () 
	{
		int iTBoxStage = 0;
		int iCurKeyCount = 0;
		int iTboxPrice = 0;
		int iBuyKeyCount = 0;
		
		SoundManager.PTR.PlayOnceSound("click");		
		
		if(NetworkManager.m_bisLogin)
		{
			// The stage number here is one-based; lookups use iTBoxStage-1, but BuyKeyServer
			// receives the one-based value.
			iTBoxStage = GameDataManager.PTR.GetCurrStage();
			
			Main.PTR.GA3.LogScreen(new AppViewHitBuilder().SetScreenName("Login_Buy_Key_Stage_"+iTBoxStage.ToString()));	
			if(GameDataManager.PTR.GetKeySenderInfo(iTBoxStage-1)) 	
			   KeyCount =  3 - GameDataManager.PTR.GetKeySenderCount(iTBoxStage-1);										
			else 
			   KeyCount = 3;	
			
			iTboxPrice = GameDataManager.PTR.GetTBoxKeyPrice(iTBoxStage-1);
			    
			// The check covers every missing key, e.g. 2 keys at 10 each need at least 20 credits.
			if(GameDataManager.PTR.GetPlayerCredit() >= KeyCount * iTboxPrice)
			{				
				NetworkManager.PTR.BuyKeyServer(iTBoxStage, KeyCount);
			}
			else
			{
				Hide_Popup("Popup_unlocknextstage", Popup_SP.NONE);
				
				// m_Date1 is set to now before leaving for the jewel shop.
				m_Date1 = System.DateTime.Now;
				
				Rev_Popup_List.Add("Popup_shop_jewel");
			}
			
		}
		else
		{
			iTBoxStage = LocalDataManager.PTR.Data.GetCurrStage();
			
			Main.PTR.GA3.LogScreen(new AppViewHitBuilder().SetScreenName("Non_Login_Buy_Key_Stage_"+iTBoxStage.ToString()));  
			
			iTboxPrice = GameDataManager.PTR.GetTBoxKeyPrice(iTBoxStage-1);
			    
			// Keys to buy are 3 minus the keys held for the zero-based stage.
			iBuyKeyCount = 3 - LocalDataManager.PTR.Data.GetKeyCount(iTBoxStage-1);
			
			// iCurKeyCount holds the player's credit, which is compared with the total key price.
			iCurKeyCount = LocalDataManager.PTR.Data.GetCredit();
			
			if(iTboxPrice * iBuyKeyCount <= iCurKeyCount)
			{
				// The timer is reset before the box is maxed, so no wait remains for this stage.
				AESPlayerPrefs.SetString("Player_Key_NoLogin_Time", System.DateTime.Now.ToString());				
								
				AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", 0);				
				
				LocalDataManager.PTR.Data.SetCreditValue(-(iTboxPrice*iBuyKeyCount));
				LocalDataManager.PTR.Data.SetKeyBoxMax(iTBoxStage-1);
				UIManager.PTR.ShowPlayerJewelUI();
				// Refilling the popup after SetKeyBoxMax makes it show the open state.
				SetKeyBoxPopupData();
				UIManager.PTR.SetStageKeyBoxData();
				
				// Cleared because no keys remain to wait for.
				m_bKeyUpdate = false;
			}
			else
			{
				Hide_Popup("Popup_unlocknextstage", Popup_SP.NONE);
				Rev_Popup_List.Add("Popup_shop_jewel");
			}				
		}		
	}

	// key box open button
	public void Open_Key_Box_Btn() 
	{
		// Opens a full key box. The stage used for analytics comes from GameDataManager even on
		// the offline path.
		SoundManager.PTR.PlayOnceSound("click");		
		int iStage = GameDataManager.PTR.GetCurrStage();
		
		if(NetworkManager.m_bisLogin)
		    Main.PTR.GA3.LogScreen(new AppViewHitBuilder().SetScreenName("Login_Open_KeyBox_Stage_"+iStage.ToString()));	
		else
		    Main.PTR.GA3.LogScreen(new AppViewHitBuilder().SetScreenName("Non_Login_Open_KeyBox_Stage_"+iStage.ToString()));	
		
		// Logged in, opening is left to the server; offline, ClearKeyBoxPopup opens the box and
		// advances locally, and the result is then saved.
		if(NetworkManager.m_bisLogin)
		    NetworkManager.PTR.Level_Open_Server();
		else
		{
			ClearKeyBoxPopup();
			LocalDataManager.PTR.SaveLocalData();
		}
	}
}
