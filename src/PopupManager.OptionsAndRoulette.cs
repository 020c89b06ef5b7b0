/*
 * Runs several popups of the PopupManager partial class: a key-box countdown that ticks once per
 * second, a three-page how-to-play pager, the quit and exit popups, two seasonal event popups, a
 * version check, and the daily roulette. Most branches split on NetworkManager.m_bisLogin. When
 * logged in they use GameDataManager and server calls; otherwise they use LocalDataManager and
 * AESPlayerPrefs. The roulette runs in this order: Set_DailyRoullette prepares the wheel,
 * Spin_DailyRoullette pays and picks or requests a reward, the SpinUpdate coroutine animates and
 * grants it, and EndRoulette shows it. The reward fields m_iReward_index, m_iItemType, m_iItemIdx,
 * m_iItemCount and m_iViewItemCount are shared by these steps and reset to -1 or 0 when a spin
 * ends or aborts.
 */
using UnityEngine;
using System.Collections;

public partial class PopupManager : MonoBehaviour
{
	/// <summary>
	/// Meant to be called every frame while m_bKeyUpdate is set. It gathers frame time and does one
	/// countdown tick per second of accumulated time. When the countdown reaches zero it either
	/// gets a new key (from the server when logged in, locally otherwise) or, once the box holds 3
	/// keys, hides the timer and stops ticking.
	/// </summary>
	public void KeyBoxTimeUpdate () {
		if(m_bKeyUpdate) {
			if(m_fKeyTime > 1.0f) {
				m_fKeyTime = 0.0f;
				// Recomputed on every tick from the current stage, so the value zeroed at the end
				// of the full-box branch only lasts until the next tick.
				m_iTBoxStage = PlayerManager.PTR.m_iCurrStage - 1;
				if(NetworkManager.m_bisLogin) {
					// The remaining seconds live in AESPlayerPrefs under separate keys for
					// logged-in and offline play. Each tick reads, decrements and writes them
					// back, so the countdown survives a restart.
					m_iKey_time = AESPlayerPrefs.GetInt("Player_KeyRemain_Time");
					if(m_iKey_time > 0) {
						m_iKey_time = m_iKey_time - 1;
						AESPlayerPrefs.SetInt("Player_KeyRemain_Time", m_iKey_time);
						// Splits seconds into hours, minutes and seconds, each padded to two
						// digits; for example, 3725 gives 1, 2 and 5 and displays "01:02:05".
						m_iKey_hour = (int)(m_iKey_time / 3600);
						m_iKey_min = (int)((m_iKey_time % 3600) / 60);
						m_iKey_sec = (int)((m_iKey_time % 3600) % 60);
						m_KB_KeyTime.text = m_iKey_hour.ToString("00")+":"+m_iKey_min.ToString("00")+":"+m_iKey_sec.ToString("00");
					}
					else {
						// Below 3 keys the server is asked for a free key and ticking stops. On
						// stage 47 no request is made and the flag stays set, so this check
						// repeats every second.
						if(GameDataManager.PTR.GetKeySenderCount(m_iTBoxStage) != 3) {
							if(PlayerManager.PTR.m_iCurrStage != 47) {
								NetworkManager.PTR.GetFreeKey();
								m_bKeyUpdate = false;
							}
						}
						else {
							// Box already full: clear the time fields, swap the timer for the
							// touch-to-open prompt, refresh the stage key-box UI and the unlock
							// popup if it is showing, then stop ticking.
							m_iKey_time = 0;
							m_iKey_hour = 0;
							m_iKey_min = 0;
							m_iKey_sec = 0;
							m_goKeyTimeObj.SetActive(false);
							m_US_TouchToOpen.SetActive(true);
							UIManager.PTR.SetStageKeyBoxData();
							if(m_ActivePopup.Contains("Popup_unlocknextstage")) {
								SetKeyBoxPopupData();
							}
							m_iTBoxStage = 0;
							m_bKeyUpdate = false;
						}
					}
				}
				else {
					m_iKey_time = AESPlayerPrefs.GetInt("Player_NL_KeyRemain_Time");
					if(m_iKey_time > 0) {
						m_iKey_time = m_iKey_time - 1;
						AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", m_iKey_time);
						m_iKey_hour = (int)(m_iKey_time / 3600);
						m_iKey_min = (int)((m_iKey_time % 3600) / 60);
						m_iKey_sec = (int)((m_iKey_time % 3600) % 60);
						m_KB_KeyTime.text = m_iKey_hour.ToString("00")+":"+m_iKey_min.ToString("00")+":"+m_iKey_sec.ToString("00");
					}
					else {
						// Offline, a key is granted locally when the timer runs out, and the timer
						// restarts with this stage's wait time.
						if(LocalDataManager.PTR.Data.GetKeyCount(m_iTBoxStage) != 3) {
							m_iKey_time = GameDataManager.PTR.GetTBoxKeyWaitTime(m_iTBoxStage);
							AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", m_iKey_time);
							LocalDataManager.PTR.Data.KeyBoxKeyUp(m_iTBoxStage);
							UIManager.PTR.SetStageKeyBoxData();
							// If that key filled the box, the timer is cleared. m_bKeyUpdate stays
							// true, so the next tick reads zero and takes the full-box branch
							// below, which hides the timer and stops.
							if(LocalDataManager.PTR.Data.GetKeyCount(m_iTBoxStage) == 3) {
								m_iKey_time = 0;
								AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", 0);
							}
							if(m_ActivePopup.Contains("Popup_unlocknextstage")) {
								SetKeyBoxPopupData();
							}
						}
						else {
							m_iKey_time = 0;
							m_iKey_hour = 0;
							m_iKey_min = 0;
							m_iKey_sec = 0;
							m_goKeyTimeObj.SetActive(false);
							m_US_TouchToOpen.SetActive(true);
							UIManager.PTR.SetStageKeyBoxData();
							if(m_ActivePopup.Contains("Popup_unlocknextstage")) {
								SetKeyBoxPopupData();
							}
							m_iTBoxStage = 0;
							m_bKeyUpdate = false;
						}
					}
				}
			}
			else {
				// Resetting to zero rather than subtracting one second throws away the excess, so
				// each tick lasts at least one full second.
				m_fKeyTime += Time.deltaTime;
			}
		}
	}

	public void Show_HTP_Popup () {
		SoundManager.PTR.PlayOnceSound("click");
		Show_Popup("Popup_HowToPlay", Popup_SP.LEFT, false);
		Set_HTP_Popup_Data();
	}

	/// <summary>
	/// Keeps exactly one of the three pages and its navigation dot active. m_iPage must be 0 to 2,
	/// because it indexes both arrays.
	/// </summary>
	private void Set_HTP_Popup_Data () {
		for(int i = 0; i < 3; ++i) {
			if(i == m_iPage) {
				m_Navi[i].SetSprite("img_navi_on");
				m_goPage[i].SetActive(true);
			}
			else {
				m_Navi[i].SetSprite("img_navi_off");
				m_goPage[i].SetActive(false);
			}
		}
	}

	public void Hide_HTP_Popup () {
		SoundManager.PTR.PlayOnceSound("click");
		Hide_Popup("Popup_HowToPlay", Popup_SP.RIGHT);
	}

	/// <summary>
	/// Wraps around: at page 0 the left arrow goes to page 2, and Right_Arrow at page 2 goes back
	/// to 0.
	/// </summary>
	private void Left_Arrow () {
		if(m_iPage != 0) m_iPage--;
		else m_iPage = 2;
		Set_HTP_Popup_Data();
	}

	private void Right_Arrow () {
		if(m_iPage != 2) m_iPage++;
		else m_iPage = 0;
		Set_HTP_Popup_Data();
	}

	public void Show_Quit_Popup () {
		SoundManager.PTR.PlayOnceSound("click");
		Show_Popup("Popup_Quit_Level", Popup_SP.LEFT, false);
	}

	public void Hide_Quit_Popup () {
		SoundManager.PTR.PlayOnceSound("click");
		Hide_Popup("Popup_Quit_Level", Popup_SP.NONE);
	}

	/// <summary>
	/// Local data is saved only when not logged in.
	/// </summary>
	private void Popup_Quit_EndGame () {
		SoundManager.PTR.PlayOnceSound("click");
		Hide_Popup("Popup_Quit_Level", Popup_SP.RIGHT);
		if (!NetworkManager.m_bisLogin){
			LocalDataManager.PTR.SaveLocalData();
		}
	}

	public void ShowExitPopup () {
		SoundManager.PTR.PlayOnceSound("click");
		Show_Popup("Popup_Exit_Game", Popup_SP.LEFT, false);
	}
	
	public void CloseExitPopup () {
		SoundManager.PTR.PlayOnceSound("click");
		Hide_Popup("Popup_Exit_Game", Popup_SP.RIGHT);
	}
	
	/// <summary>
	/// Offline data is saved before Application.Quit, which does nothing when running inside the
	/// Unity editor.
	/// </summary>
	public void ExitGame () {
		SoundManager.PTR.PlayOnceSound("click");
		if (!NetworkManager.m_bisLogin){
			LocalDataManager.PTR.SaveLocalData();
		}
		Application.Quit();
	}

	// 크리스마스 이벤트
	public void ShowXMasEventPopup () {
		Show_Popup("Popup_XMAS_Event", Popup_SP.LEFT, false);
	}

	public void CloseXMasEventPopup () {
		Hide_Popup("Popup_XMAS_Event", Popup_SP.RIGHT);
	}

	//새해 이벤트
	public void ShowNewYearEventPopup () {
		Show_Popup("Popup_newYear_event", Popup_SP.LEFT, false);
	}

	public void HideNewYearEventPopup () {
		Hide_Popup("Popup_newYear_event", Popup_SP.RIGHT);
	}

	public void GetGiftButton () {
		StartCoroutine(GetGiftEffect());
	}

	/// <summary>
	/// Starts the gift animation, then counts frame time until just over 1.22 seconds before
	/// calling NewYearEvent once and ending the loop.
	/// </summary>
	IEnumerator GetGiftEffect () {
		bool m_bisLoop = true;
		float m_fTime = 0.0f;

		m_NY_Ani.SetBool("Start", true);

		yield return null;

		while(m_bisLoop) {
			if(m_fTime > 1.22f) {
				NetworkManager.PTR.NewYearEvent();
				m_bisLoop = false;
				m_fTime = 0.0f;
			}
			else {
				m_fTime += Time.deltaTime;
			}

			yield return null;
		}
	}

	/// <summary>
	/// Replaces the gift button with the item box and OK button, then updates the player's event
	/// value.
	/// </summary>
	public void ChangeEventData () {
		m_NY_ItemBox.SetActive(true);
		m_NYgo_OK.SetActive(true);
		m_NYgo_Gift.SetActive(false);
		GameDataManager.PTR.SetPlayerNewYearEventValue();
	}

	public void Show_Version_Check_Popup () {
		Show_Popup("Popup_Version_Check", Popup_SP.NONE, false);
		Set_Version_Check_Popup();
	}

	/// <summary>
	/// Hiding also writes a fixed value into Main's login status, so both the OK button and any
	/// direct call to hide share that effect.
	/// </summary>
	public void Hide_Version_Check_Popup () {
		Hide_Popup("Popup_Version_Check", Popup_SP.NONE);
		Main.PTR.m_iLoginStatus = 10;
	}

	/// <summary>
	/// Inserts a dot after the first and second characters of each string, so "210" would become
	/// "2.1.0". m_sVersion needs at least two characters, or the second Insert throws.
	/// </summary>
	public void Set_Version_Check_Popup () {
		string a = "148";
		string b = Main.PTR.m_sVersion;
		a = a.Insert(1, ".");
		a = a.Insert(3, ".");
		b = b.Insert(1, ".");
		b = b.Insert(3, ".");
		m_VC_Version_Text_1.text = a;
		m_VC_Version_Text_2.text = b;
	}

	public void Click_Store_Button () {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.dorteria.piganddragonm");
	}

	public void Click_VC_OKBtn () {
		Hide_Version_Check_Popup();
	}

	/// <summary>
	/// Without a network connection the network-lost popup is shown instead of the roulette.
	/// </summary>
	public void Show_DailyRoullette () {
		if (!NetworkManager.m_bisNetwork)
		{
			SoundManager.PTR.PlayOnceSound("click");
			Show_Popup("Popup_NetworkLost", Popup_SP.LEFT, false);
			return;
		}
		else 
		{
			SoundManager.PTR.PlayOnceSound("click");
			Show_Popup("Popup_DailyRoulette", Popup_SP.LEFT, true);
		}
	}

	/// <summary>
	/// While a spin is running, m_bisStopMiddle is set and closing is ignored, so the popup cannot
	/// be dismissed mid-spin.
	/// </summary>
	public void Hide_DailyRoullette () {
		if(!m_bisStopMiddle) {
			SoundManager.PTR.PlayOnceSound("click");
			Hide_Popup("Popup_DailyRoulette", Popup_SP.RIGHT);
		}
	}

	/// <summary>
	/// Restarts the pointer effect, hides the won-item panel, and shows either the free or the paid
	/// wheel decoration. When logged in, a spin value other than 0 or 1 leaves the objects as they
	/// are.
	/// </summary>
	public void Set_DailyRoullette () {
		m_DR_Effect_Point.Play("effect_roulette_pointer");
		m_GO_DR_Getitem.SetActive(false);
		if(NetworkManager.m_bisLogin) {
			if(GameDataManager.PTR.GetPlayerDailySpin_int() == 1) {	//무료
				m_GO_DR_FreeReward.SetActive(true);		//무료 연출
				m_go_DR_FreeSpin.SetActive(true);		//무료
				m_GO_DR_CashReward.SetActive(false);		//유료 연출
				m_go_DR_Jewel.SetActive(false);
			}
			else if(GameDataManager.PTR.GetPlayerDailySpin_int() == 0) {	//유료
				m_GO_DR_FreeReward.SetActive(false);		//무료 연출
				m_go_DR_FreeSpin.SetActive(false);		//무료
				m_GO_DR_CashReward.SetActive(true);		//유료 연출
				m_go_DR_Jewel.SetActive(true);
			}
		}
		else {
			if(LocalDataManager.PTR.Data.GetDailyBounsFree()) {	//무료
				m_GO_DR_FreeReward.SetActive(true);		//무료 연출
				m_go_DR_FreeSpin.SetActive(true);		//무료
				m_GO_DR_CashReward.SetActive(false);		//유료 연출
				m_go_DR_Jewel.SetActive(false);
			}
			else {	//유료
				m_GO_DR_FreeReward.SetActive(false);		//무료 연출
				m_go_DR_FreeSpin.SetActive(false);		//무료
				m_GO_DR_CashReward.SetActive(true);		//유료 연출
				m_go_DR_Jewel.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Blocks closing, charges 2 credits for a paid spin, disables the spin button and starts
	/// SpinUpdate. If credits are too low it sends the player to the jewel shop instead.
	/// </summary>
	public void Spin_DailyRoullette () {
		m_bisStopMiddle = true;
		SoundManager.PTR.PlayOnceSound("click");
		if(NetworkManager.m_bisLogin) {
			if(GameDataManager.PTR.GetPlayerDailySpin_int() == 1) {	//무료
				StartCoroutine(SpinUpdate());
				m_DR_Btn_BC.enabled = false;
				// The coroutine starts before the request, so the wheel spins while waiting.
				// SpinUpdate holds in its stop phase until m_iReward_index is no longer -1.
				NetworkManager.PTR.DailyRoulette();
			}
			else {	//유료
				// Paid spins cost 2 credits, deducted here before the request is sent.
				if(GameDataManager.PTR.GetPlayerCredit() >= 2) {
					GameDataManager.PTR.SetPlayerCredit(GameDataManager.PTR.GetPlayerCredit() - 2);
					StartCoroutine(SpinUpdate());
					m_DR_Btn_BC.enabled = false;
					NetworkManager.PTR.DailyRoulette();
				}
				else {
					// Hide_Popup is called directly because m_bisStopMiddle is already true and
					// would block Hide_DailyRoullette. The jewel shop goes to the front of
					// Rev_Popup_List, and the flag is cleared afterwards.
					m_bDailyRoulette = true;
					Rev_Popup_List.Insert(0, "Popup_shop_jewel");
					Hide_Popup("Popup_DailyRoulette", Popup_SP.RIGHT);
					m_bisStopMiddle = false;
				}
			}
		}
		else {
			if(LocalDataManager.PTR.Data.GetDailyBounsFree()) {
				StartCoroutine(SpinUpdate());
				m_DR_Btn_BC.enabled = false;
				// Offline, the reward is picked at once, so the index is already set when
				// SpinUpdate reaches its stop phase.
				m_iReward_index = SetDailyBounsGift();
			}
			else {
				if(LocalDataManager.PTR.Data.GetCredit() >= 2) {
					LocalDataManager.PTR.Data.SetCredit(LocalDataManager.PTR.Data.GetCredit() - 2);
					UIManager.PTR.ShowPlayerJewelUI();
					StartCoroutine(SpinUpdate());
					m_DR_Btn_BC.enabled = false;
					m_iReward_index = SetDailyBounsGift();
				}
				else {
					m_bDailyRoulette = true;
					Rev_Popup_List.Insert(0, "Popup_shop_jewel");
					Hide_Popup("Popup_DailyRoulette", Popup_SP.RIGHT);
					m_bisStopMiddle = false;
				}
			}
		}
	}

	/// <summary>
	/// Maps m_iReward_index to the slot in the display arrays, using a separate table for each of
	/// the four wheel layouts (logged in or not, free or paid). It then shows that slot with its
	/// count. For example, a logged-in free reward index 1 shows free slot 4.
	/// </summary>
	void EndRoulette () {
		int index = 0;
		m_GO_DR_Getitem.SetActive(true);
		// The main effect is parented to the won-item panel at a local offset, so it follows that
		// panel.
		GameObject m_object = EffectManager.PTR.CreateEffect2("effect_roulette", Vector3.zero, Vector3.zero, "effect_roulette_main");
		m_object.transform.parent = m_GO_DR_Getitem.transform;
		m_object.transform.localPosition = new Vector3(0.0f, -40.0f, 0.0f);
		EffectManager.PTR.CreateEffect3("effect_roulette", new Vector3(0.0f, 100.0f, 0.0f), Vector3.zero, "effect_roulette_txt");
		if(NetworkManager.m_bisLogin) {
			if(GameDataManager.PTR.GetPlayerDailySpin_int() == 1) {		// 무료일 경우
				switch(m_iReward_index) {
				case 0: index = 0; break;
				case 1: index = 4; break;
				case 2: index = 5; break;
				case 3: index = 2; break;
				case 4: index = 3; break;
				case 5: index = 1; break;
				case 6: index = 7; break;
				case 7: index = 6; break;
				}
				// Each loop hides every entry of the other reward set and all but the chosen entry
				// of this set.
				for(int i = 0; i < 8;++i) {
					m_go_DR_CashReward[i].SetActive(false);
					if(index == i) {
						m_go_DR_FreeReward[i].SetActive(true);
						m_TM_DR_ItemCount.text = "x " + m_iViewItemCount;
					}
					else {
						m_go_DR_FreeReward[i].SetActive(false);
					}
				}
			}
			else {
				switch (m_iReward_index)
				{
				case 0: index = 5; break;
				case 1: index = 1; break;
				case 2: index = 0; break;
				case 3: index = 6; break;
				case 4: index = 3; break;
				case 5: index = 4; break;
				case 6: index = 2; break;
				case 7: index = 7; break;
				}
				for(int i = 0; i < 8;++i) {
					m_go_DR_FreeReward[i].SetActive(false);
					if(index == i) {
						m_go_DR_CashReward[i].SetActive(true);
						m_TM_DR_ItemCount.text = "x " + m_iViewItemCount;
					}
					else {
						m_go_DR_CashReward[i].SetActive(false);
					}
				}
			}
		}
		else {
			if(LocalDataManager.PTR.Data.GetDailyBounsFree()) {		// 무료일 경우
				switch(m_iReward_index) {
				case 0: index = 6; break;
				case 1: index = 7; break;
				case 2: index = 1; break;
				case 3: index = 3; break;
				case 4: index = 2; break;
				case 5: index = 5; break;
				case 6: index = 4; break;
				case 7: index = 0; break;
				}
				for(int i = 0; i < 8;++i) {
					m_go_DR_CashReward[i].SetActive(false);
					if(index == i) {
						m_go_DR_FreeReward[i].SetActive(true);
						m_TM_DR_ItemCount.text = "x " + m_iViewItemCount;
					}
					else {
						m_go_DR_FreeReward[i].SetActive(false);
					}
				}
			}
			else {	// 유료일 경우
				switch (m_iReward_index)
				{
				case 0: index = 7; break;
				case 1: index = 2; break;
				case 2: index = 4; break;
				case 3: index = 3; break;
				case 4: index = 6; break;
				case 5: index = 0; break;
				case 6: index = 1; break;
				case 7: index = 5; break;
				}
				for(int i = 0; i < 8;++i) {
					m_go_DR_FreeReward[i].SetActive(false);
					if(index == i) {
						m_go_DR_CashReward[i].SetActive(true);
						m_TM_DR_ItemCount.text = "x " + m_iViewItemCount;
					}
					else {
						m_go_DR_CashReward[i].SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Spin state machine, advanced once per frame. Phase 0 spins at 10 degrees per frame for 2
	/// seconds. Phase 1 slows down. Phase 2 waits for a reward and chooses a target angle. Phase 3
	/// turns until the target is reached. Phase 4 exits. After the loop it grants the reward, plays
	/// the effects and resets the shared state.
	/// </summary>
	IEnumerator SpinUpdate () {
		bool m_bisLoop = true;
		bool m_bisSetPosition = true;
		int m_iSpinStatus = 0;			//0:가속 1:감속 2:정지 3:마무리
		float m_fRemainAngle = 0.0f;
		float m_fDecAngle = 10.0f;
		float m_fAngle = 0.0f;
		float m_fTime = 0.0f;
		bool m_bpoint = false;

		SoundManager.PTR.PlayOnceSound("lobby_dailyspin_2-1_spinloop");
		yield return null;
		
		while(m_bisLoop) {
			// Aborts only when logged in and the network is lost. m_bisStopMiddle is cleared
			// before Hide_DailyRoullette so the hide is not blocked, queued popups are replaced by
			// the network-lost popup, and all one-shot sounds stop.
			if(!NetworkManager.m_bisNetwork && NetworkManager.m_bisLogin) {
				m_bisLoop = false;	// LOOP 종료
				m_iReward_index = -1;
				m_iItemType = 0;
				m_iItemIdx = 0;
				m_iItemCount = 0;
				m_iViewItemCount = 0;
				m_DR_Btn_BC.enabled = true;
				m_bisStopMiddle = false;
				Set_DailyRoullette();
				Hide_DailyRoullette();
				Rev_Popup_List.Clear();
				Rev_Popup_List.Add("Popup_NetworkLost");
				SoundManager.PTR.DeleteAllOnceSound();
				yield break;
			}
			// The angle only decreases, by the current step each frame.
			m_fRemainAngle -= m_fDecAngle;

			// C# % keeps the dividend's sign, so the remainder lies in (-45, 0]. Above -5 means
			// the wheel is within 5 degrees past a 45-degree slot boundary. m_bpoint lets the pin
			// sound play once per boundary and resets once the remainder passes -5.
			if(m_fRemainAngle % 45.0f > -5.0f && !m_bpoint) {
				m_bpoint = true;
				SoundManager.PTR.PlayOnceSound("lobby_dailyspin_pinsound");
				m_DR_Effect_Point.Play("effect_roulette_pointer");
			}
			else if(m_fRemainAngle % 45.0f < -5.0f && m_bpoint) {
				m_bpoint = false;
			}

			if(m_iSpinStatus == 0) {
				if(m_fTime < 2.0f) {
					m_fTime += Time.deltaTime;
				}
				else {
					m_fTime = 0.0f;
					m_iSpinStatus = 1;
				}
			}
			else if(m_iSpinStatus == 1) {
				// The step falls by 0.1 per frame from 10 to 1, which takes about 90 frames.
				if(m_fDecAngle > 1.0f) {
					m_fDecAngle -= 0.1f;
				}
				else {
					m_fDecAngle = 1.0f;
					m_iSpinStatus = 2;
				}
			}
			else if(m_iSpinStatus == 2) {
				// The target is chosen once. Each value is an odd multiple of -22.5, which is the
				// center of one of eight 45-degree slots, and each table matches its wheel layout.
				if(m_iReward_index != -1) {
					if(m_bisSetPosition) {
						m_bisSetPosition = false;
						if(NetworkManager.m_bisLogin) {
							if(GameDataManager.PTR.GetPlayerDailySpin_int() == 1) {	//무료
								switch (m_iReward_index)
								{
								case 0: m_fAngle = -337.5f; break;
								case 1: m_fAngle = -157.5f; break;
								case 2: m_fAngle = -112.5f; break;
								case 3: m_fAngle = -247.5f; break;
								case 4: m_fAngle = -202.5f; break;
								case 5: m_fAngle = -292.5f; break;
								case 6: m_fAngle = -22.5f; break;
								case 7: m_fAngle = -67.5f; break;
								}
							}
							else if(GameDataManager.PTR.GetPlayerDailySpin_int() == 0) {			//유료
								switch (m_iReward_index)
								{
								case 0: m_fAngle = -112.5f; break;
								case 1: m_fAngle = -292.5f; break;
								case 2: m_fAngle = -337.5f; break;
								case 3: m_fAngle = -67.5f; break;
								case 4: m_fAngle = -202.5f; break;
								case 5: m_fAngle = -157.5f; break;
								case 6: m_fAngle = -247.5f; break;
								case 7: m_fAngle = -22.5f; break;
								}
							}
						}
						else {
							if(LocalDataManager.PTR.Data.GetDailyBounsFree()) {		// 무료일 경우
								switch(m_iReward_index) {
								case 0: m_fAngle = -67.5f; break;
								case 1: m_fAngle = -22.5f; break;
								case 2: m_fAngle = -292.5f; break;
								case 3: m_fAngle = -202.5f; break;
								case 4: m_fAngle = -247.5f; break;
								case 5: m_fAngle = -112.5f; break;
								case 6: m_fAngle = -157.5f; break;
								case 7: m_fAngle = -337.5f; break;
								}
							}
							else {	// 유료일 경우
								switch (m_iReward_index)
								{
								case 0: m_fAngle = -22.5f; break;
								case 1: m_fAngle = -247.5f; break;
								case 2: m_fAngle = -157.5f; break;
								case 3: m_fAngle = -202.5f; break;
								case 4: m_fAngle = -67.5f; break;
								case 5: m_fAngle = -337.5f; break;
								case 6: m_fAngle = -292.5f; break;
								case 7: m_fAngle = -112.5f; break;
								}
							}
						}
						m_iSpinStatus = 3;
					}
				}
			}
			else if(m_iSpinStatus == 3) {
				// The remainder of % 360 lies in (-360, 0]. The wheel stops when it is within 5
				// degrees of the target. With a 1-degree step, the 10-degree window is always
				// entered; for a target of -112.5 it stops between -117.5 and -107.5.
				if(m_fRemainAngle % 360.0f <= m_fAngle + 5) {
					if(m_fRemainAngle % 360.0f >= m_fAngle - 5) {
						m_fDecAngle = 0.0f;
						m_iSpinStatus = 4;
					}
				}
			}
			else if(m_iSpinStatus == 4) {
				// Phase 4 leaves the loop one frame later, after the final rotation has been
				// applied.
				m_bisLoop = false;
			}
			m_GO_DR_Roullette.transform.localRotation = Quaternion.AngleAxis(m_fRemainAngle, new Vector3(0.0f, 0.0f, 1.0f));
			yield return null;
		}
		SoundManager.PTR.PlayOnceSound("lobby_dailyspin_1-2_end");
		// Grants the reward by type. Logged-in lives are added straight into AESPlayerPrefs, and
		// the other resources go through GameDataManager or LocalDataManager.
		if(m_iItemType == (int)GameDataManager.m_iItemRewardType.PAYMENT) {
			if(m_iItemIdx == (int)GameDataManager.m_iPaymentResourceType.LIFE) {
				if(NetworkManager.m_bisLogin) {
					AESPlayerPrefs.SetInt("Player_Life", AESPlayerPrefs.GetInt("Player_Life") + m_iItemCount);
				}
				else {
					LocalDataManager.PTR.Data.SetLifeValue(m_iItemCount);
				}
				UIManager.PTR.ShowPlayerHeartUI();
			}
			else if(m_iItemIdx == (int)GameDataManager.m_iPaymentResourceType.GEM) {
				if(NetworkManager.m_bisLogin) {
					GameDataManager.PTR.SetPlayerCredit(m_iItemCount);
				}
				else {
					LocalDataManager.PTR.Data.SetCreditValue(m_iItemCount);
				}
				UIManager.PTR.ShowPlayerJewelUI();
			}
			else if(m_iItemIdx == (int)GameDataManager.m_iPaymentResourceType.COIN) {
				if(NetworkManager.m_bisLogin) {
					GameDataManager.PTR.SetPlayerStaticCoin(m_iItemCount);
				}
				else {
					LocalDataManager.PTR.Data.SetCoinValue(m_iItemCount);
				}
				UIManager.PTR.ShowPlayerCoinUI();
			}
		}
		else if(m_iItemType == (int)GameDataManager.m_iItemRewardType.ITEM) {
			if(NetworkManager.m_bisLogin) {
				// The logged-in item store is indexed one lower than the offline one.
				GameDataManager.PTR.SetItemLeftCountValue((m_iItemIdx - 1), m_iItemCount);
			}
			else {
				LocalDataManager.PTR.Data.SetitemCntValue(m_iItemIdx, m_iItemCount);
			}
		}
		// EndRoulette runs before the free flag is changed below, so it reads the same free or
		// paid state that chose the target slot. Changing the flag first would pick the wrong
		// mapping table.
		EndRoulette();
		EffectManager.PTR.CreateEffect3("effect_roulette", new Vector3(0.0f, 150.0f, 0.0f), Vector3.zero, "effect_roulette_fire");
		// Five fire effects start 0.1 seconds apart at different positions, followed by a
		// 1.2-second pause before the reset.
		yield return new WaitForSeconds(0.1f);
		EffectManager.PTR.CreateEffect3("effect_roulette", new Vector3(-200.0f, 100.0f, 0.0f), Vector3.zero, "effect_roulette_fire");
		yield return new WaitForSeconds(0.1f);
		EffectManager.PTR.CreateEffect3("effect_roulette", new Vector3(200.0f, 100.0f, 0.0f), Vector3.zero, "effect_roulette_fire");
		yield return new WaitForSeconds(0.1f);
		EffectManager.PTR.CreateEffect3("effect_roulette", new Vector3(-150.0f, -200.0f, 0.0f), Vector3.zero, "effect_roulette_fire");
		yield return new WaitForSeconds(0.1f);
		EffectManager.PTR.CreateEffect3("effect_roulette", new Vector3(150.0f, -200.0f, 0.0f), Vector3.zero, "effect_roulette_fire");
		yield return new WaitForSeconds(1.2f);
		// A free spin is used up here. When logged in, the spin value is toggled and the bonus
		// data stored. Offline, the free flag is cleared and the cooldown starts at
		// Const.NL_DAILYTIME.
		if(NetworkManager.m_bisLogin) {
			if(GameDataManager.PTR.GetPlayerDailySpin_int() == 1) {
				GameDataManager.PTR.ChangePlayerDailySpin();
				GameDataManager.PTR.SetPlayerDailyBounsData(xmlData);
			}
		}
		else if(LocalDataManager.PTR.Data.GetDailyBounsFree()) {
			LocalDataManager.PTR.Data.SetDailyBounsFree(false);
			LocalDataManager.PTR.Data.SetDailyBoundTime(Const.NL_DAILYTIME);
		}
		// The refresh now shows the paid wheel. Reward fields are reset, the button is re-enabled
		// and closing is allowed again.
		Set_DailyRoullette();
		m_iReward_index = -1;
		m_iItemType = 0;
		m_iItemIdx = 0;
		m_iItemCount = 0;
		m_iViewItemCount = 0;
		m_DR_Btn_BC.enabled = true;
		m_bisStopMiddle = false;
	}

	/// <summary>
	/// Offline daily-bonus cooldown: each second of accumulated frame time removes one second from
	/// the stored time. Once the stored time is zero or less, the free spin is enabled and the time
	/// is clamped to 0.
	/// </summary>
	public void DailyBounsNLTimeUpdate () {
		int time = LocalDataManager.PTR.Data.GetDailyBounsTime();
		
		if(time > 0) {
			if(m_fDBTime > 1.0f) {
				m_fDBTime = 0.0f;
				if(time > 0) {
					time--;
				}
				else {
					time = 0;
					LocalDataManager.PTR.Data.SetDailyBounsFree(true);
				}
				LocalDataManager.PTR.Data.SetDailyBoundTime(time);
			}
			else {
				m_fDBTime += Time.deltaTime;
			}
		}
		else {
			LocalDataManager.PTR.Data.SetDailyBounsFree(true);
			LocalDataManager.PTR.Data.SetDailyBoundTime(0);
		}
	}

	/// <summary>
	/// Draws an integer from 1 to 10000 (Random.Range with int arguments excludes the maximum) and
	/// finds the index whose range contains it. It fills the shared reward fields for that index
	/// and returns the index, which SpinUpdate and EndRoulette later map to angles and slots.
	/// </summary>
	public int SetDailyBounsGift () {
		int index = 0;
		int random = 0;

		random = Random.Range(1, 10001);

		if(LocalDataManager.PTR.Data.GetDailyBounsFree()) {
			// Range widths out of 10000 for the free wheel: 1, 49, 1000, 1250, 1250, 2000, 2500
			// and 1949 for indexes 0 to 7.
			if (1 <= random && random < 2) {
				index = 0;
			}
			else if (2 <= random && random < 51) {
				index = 1;
			}
			else if (51 <= random && random < 1051) {
				index = 2;
			}
			else if (1051 <= random && random < 2301) {
				index = 3;
			}
			else if (2301 <= random && random < 3551) {
				index = 4;
			}
			else if (3551 <= random && random < 5551) {
				index = 5;
			}
			else if (5551 <= random && random < 8051) {
				index = 6;
			}
			else if (8051 <= random && random < 10000) {
				index = 7;
			}

			// The displayed count always equals the granted count in both tables.
			switch(index) {
			case 0:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.PAYMENT;
				m_iItemIdx = (int)GameDataManager.m_iPaymentResourceType.LIFE;
				m_iItemCount = 3;
				m_iViewItemCount = 3;
				Debug.Log("3 하트"); 
				break;
			case 1:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.PAYMENT;
				m_iItemIdx = (int)GameDataManager.m_iPaymentResourceType.GEM;
				m_iItemCount = 5;
				m_iViewItemCount = 5;
				Debug.Log("5 쥬얼"); 
				break;
			case 2:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.PAYMENT;
				m_iItemIdx = (int)GameDataManager.m_iPaymentResourceType.LIFE;
				m_iItemCount = 2;
				m_iViewItemCount = 2;
				Debug.Log("2 하트"); 
				break;
			case 3:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.ITEM;
				m_iItemIdx = (int)GameDataManager.m_iShopIndex.ANCIENT_SPOON;
				m_iItemCount = 1;
				m_iViewItemCount = 1;
				Debug.Log("1 스푼"); 
				break;
			case 4:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.PAYMENT;
				m_iItemIdx = (int)GameDataManager.m_iPaymentResourceType.COIN;
				m_iItemCount = 300;
				m_iViewItemCount = 300;
				Debug.Log("300 코인"); 
				break;
			case 5:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.PAYMENT;
				m_iItemIdx = (int)GameDataManager.m_iPaymentResourceType.COIN;
				m_iItemCount = 200;
				m_iViewItemCount = 200;
				Debug.Log("200 코인"); 
				break;
			case 6:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.PAYMENT;
				m_iItemIdx = (int)GameDataManager.m_iPaymentResourceType.LIFE;
				m_iItemCount = 1;
				m_iViewItemCount = 1;
				Debug.Log("1 하트"); 
				break;
			case 7:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.PAYMENT;
				m_iItemIdx = (int)GameDataManager.m_iPaymentResourceType.COIN;
				m_iItemCount = 100;
				m_iViewItemCount = 100;
				Debug.Log("100 코인"); 
				break;
			}
		}
		else {
			// Range widths for the paid wheel: 1, 49, 100, 500, 500, 1200, 3800 and 3849 for
			// indexes 0 to 7.
			if (1 <= random && random < 2) {
				index = 0;
			}
			else if (2 <= random && random < 51) {
				index = 1;
			}
			else if (51 <= random && random < 151) {
				index = 2;
			}
			else if (151 <= random && random < 651) {
				index = 3;
			}
			else if (651 <= random && random < 1151) {
				index = 4;
			}
			else if (1151 <= random && random < 2351) {
				index = 5;
			}
			else if (2351 <= random && random < 6151) {
				index = 6;
			}
			else if (6151 <= random && random < 10000) {
				index = 7;
			}
			switch(index) {
			case 0:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.PAYMENT;
				m_iItemIdx = (int)GameDataManager.m_iPaymentResourceType.GEM;
				m_iItemCount = 100;
				m_iViewItemCount = 100;
				Debug.Log("100쥬얼"); 
				break;
			case 1:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.ITEM;
				m_iItemIdx = (int)GameDataManager.m_iShopIndex.USED_STRAW;
				m_iItemCount = 3;
				m_iViewItemCount = 3;
				Debug.Log("3 빨대"); 
				break;
			case 2:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.PAYMENT;
				m_iItemIdx = (int)GameDataManager.m_iPaymentResourceType.COIN;
				m_iItemCount = 1000;
				m_iViewItemCount = 1000;
				Debug.Log("1000 코인"); 
				break;
			case 3:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.ITEM;
				m_iItemIdx = (int)GameDataManager.m_iShopIndex.ANCIENT_SPOON;
				m_iItemCount = 2;
				m_iViewItemCount = 2;
				Debug.Log("2 스푼"); 
				break;
			case 4:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.PAYMENT;
				m_iItemIdx = (int)GameDataManager.m_iPaymentResourceType.LIFE;
				m_iItemCount = 2;
				m_iViewItemCount = 2;
				Debug.Log("2 하트"); 
				break;
			case 5:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.PAYMENT;
				m_iItemIdx = (int)GameDataManager.m_iPaymentResourceType.COIN;
				m_iItemCount = 200;
				m_iViewItemCount = 200;
				Debug.Log("200 코인"); 
				break;
			case 6:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.PAYMENT;
				m_iItemIdx = (int)GameDataManager.m_iPaymentResourceType.LIFE;
				m_iItemCount = 1;
				m_iViewItemCount = 1;
				Debug.Log("1 라이프"); 
				break;
			case 7:
				m_iItemType = (int)GameDataManager.m_iItemRewardType.ITEM;
				m_iItemIdx = (int)GameDataManager.m_iShopIndex.BIG_DROP;
				m_iItemCount = 1;
				m_iViewItemCount = 1;
				Debug.Log("1 물방울"); 
				break;
			}
		}
		return index;
	}

	/// <summary>
	/// Catches up the offline cooldown after time away. For example, with 600 seconds stored and
	/// 900 elapsed, 600 - 900 = -300, which is ≤ 0, so the spin becomes free at time 0. With 100
	/// elapsed instead, 500 seconds remain and the spin stays paid.
	/// </summary>
	public void SetDailyBounsCalcTime () {		//무료면 다시 초기화 유료면 시간계산
		System.DateTime savedate;
		// The time since the offline life timestamp was saved is taken off the cooldown. If the
		// saved string does not parse, savedate stays at DateTime's minimum value, the elapsed
		// time is huge, and it is capped at int.MaxValue before conversion.
		System.DateTime.TryParse(AESPlayerPrefs.GetString("Player_Life_NoLogin_Time"), out savedate);
        System.DateTime loaddate = System.DateTime.Now;
        System.TimeSpan diff = loaddate - savedate;
        int elapsedSecond = System.Convert.ToInt32(System.Math.Min(diff.TotalSeconds, int.MaxValue));
		if(LocalDataManager.PTR.Data.GetDailyBounsTime() - elapsedSecond <= 0) {
			LocalDataManager.PTR.Data.SetDailyBounsFree(true);
			LocalDataManager.PTR.Data.SetDailyBoundTime(0);
		}
		else {
			LocalDataManager.PTR.Data.SetDailyBounsFree(false);
			LocalDataManager.PTR.Data.SetDailyBoundTime(LocalDataManager.PTR.Data.GetDailyBounsTime() - elapsedSecond);
		}
	}
}
