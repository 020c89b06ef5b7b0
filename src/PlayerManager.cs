/*
 * Keeps the player's session state on one shared Unity component, along with the saved flags
 * behind it. Saved values go through AESPlayerPrefs when logged in and through LocalDataManager
 * otherwise, and nearly every method branches on NetworkManager.m_bisLogin. NotNetworkSetfirstData
 * and SetPlayerTutorial_Data create missing keys. SetPlayerLifeUpdateType picks the refill mode
 * that SetCurrPlayerLifeTime uses to add lives for time spent away, and UpdatePlayerLife then
 * ticks the same counters about once a second while running. The Check methods compare levels,
 * ranks and saved popup flags after play, set public flags and indices for other code to read, and
 * mark each popup as seen so it fires only once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class PlayerManager : MonoBehaviour {

	/// <summary>
	/// Cached instance returned by PTR; it stays null until PTR is first read.
	/// </summary>
	static PlayerManager m_Inst = null;    

	static Dictionary<string, int> km = null;


	/// <summary>
	/// Player level; SetPlayerStageLevel fills it from the server or the local data, depending on
	/// login.
	/// </summary>
	public int m_iLevel = 1;

	public int m_iCurrLevel = 1;

	public int m_iCurrStage = 1;
	
	public string m_sSessionKey;

	public string m_sResult;

	public string m_sPrevDataString = string.Empty;

	public int m_iRefillTime;
	
	public int m_i1DayLeft;

	public int m_iUnlimitLeft;

	public string Reward_type;

	public string Reward_id;

	public string Reward_value;


	
	//아이템 모드
	public bool m_bStageItem_1;

	public bool m_bStageItem_2;

	public bool m_bStageItem_3;

	public bool m_bStageItem_4;

	public int m_iMoveCnt;

	/// <summary>
	/// Created with six slots by FirstInit, so it is null until FirstInit runs.
	/// </summary>
	public int[] m_DragonGauge;			//10/15 추가 Gauge체크 <-- 추후에 몇개의 드래곤이 생길지 모르기 때문에 배열로
	

	public int m_iPlayerScore;

	public int m_iStarPoint;

	public int m_iClickLevel;

	/// <summary>
	/// Seconds accumulated by UpdatePlayerLife since its last tick; reset to 0 on each tick.
	/// </summary>
	private float m_fLifeTime = 0f;


	/// <summary>
	/// Life refill mode set by SetPlayerLifeUpdateType: 0 means no refill or countdown at all, 1
	/// means item timer 1 counts down, and 2 means normal one-life-per-period refill.
	/// </summary>
	public int m_iPLUType;

	public int m_iDataIdx;

	public bool m_bisDragonLvUp;

	/// <summary>
	/// -1 means no level-up; otherwise CheckDragonLevelUp stores the dragon slot chosen from
	/// m_sStarType.
	/// </summary>
	public int m_iDragonLvUpIndex = -1;

	public string m_sStarType = string.Empty;

	public int m_iCurrStarCnt;

	public int m_iPrevDraLv;

	public int m_iCurrDraLv;

	/// <summary>
	/// -1 means none; CheckNewDragon stores the index of the last dragon that matched.
	/// </summary>
	public int m_iNewDragonIndex = -1;

	public bool m_bisNewDragon;

	public bool m_bisScorePass;

	public bool m_bisNewItem;

	public int m_iNewItemIndex = -1;


	/// <summary>
	/// Rank from before the stage, compared by CheckScorePass against m_iCurrRank; nothing in this
	/// class assigns it.
	/// </summary>
	public int m_iPrevRank;

	public int m_iCurrRank;


	public System.DateTime m_Prev_Time;

	public System.DateTime m_Curr_Time;

	public System.TimeSpan m_Pass_Time;

	/// <summary>
	/// Elapsed seconds since the stored reference time, capped at int.MaxValue by
	/// SetCurrPlayerLifeTime.
	/// </summary>
	private int m_iPass_Sec;
	
	/// <summary>
	/// Shared scratch value: in mode 1 it holds the seconds left on item timer 1, and in the
	/// logged-in mode 2 catch-up it holds the updated RemainTime.
	/// </summary>
	public int m_iRemain_Time;

	/// <summary>
	/// Lazy singleton: returns the cached instance, else any PlayerManager already in the scene,
	/// else a new GameObject carrying a fresh component. The result is cached, so only the first
	/// read searches or creates.
	/// </summary>
	public static PlayerManager PTR
	{
		get 
		{
			if(null == m_Inst) 
			{
				m_Inst = Object.FindObjectOfType(typeof(PlayerManager)) as PlayerManager;
			}
			
			if(null == m_Inst) 
			{
				GameObject go = new GameObject("PlayerManager");
				m_Inst = go.AddComponent<PlayerManager>();
			}

			return m_Inst;
		}
	}//EndProp


	/// <summary>
	/// Allocates the six-slot gauge array and clears the four stage-start item flags; m_DragonGauge
	/// must not be read before this runs.
	/// </summary>
	public void FirstInit()
	{
		m_DragonGauge = new int[6];

		m_bStageItem_1 = false;

		m_bStageItem_2 = false;

		m_bStageItem_3 = false;

		m_bStageItem_4 = false;
	}

	/// <summary>
	/// Writes a default for each key only when it is absent, so calling this again on every launch
	/// keeps any values already saved. Lives start at 5 and RemainTime at 0. The four timestamp
	/// keys start at the current time, stored as DateTime.ToString text that SetCurrPlayerLifeTime
	/// later reads back with DateTime.TryParse.
	/// </summary>
	public void NotNetworkSetfirstData()
	{


		if(!AESPlayerPrefs.HasKey("Player_First_Start"))
		{
			AESPlayerPrefs.SetInt("Player_First_Start", 1);
		}


		//네트워크상에 처음 셋팅
		if(!AESPlayerPrefs.HasKey("Player_First_Network"))
		{
			AESPlayerPrefs.SetInt("Player_First_Network", 1);
		}

		if(!AESPlayerPrefs.HasKey("Player_Auto_Login"))
		{
			AESPlayerPrefs.SetInt("Player_Auto_Login", 0);
		}
		
		if(!AESPlayerPrefs.HasKey("Player_Intro"))
		{
			AESPlayerPrefs.SetInt("Player_Intro", 0);
		}
		
		if(!AESPlayerPrefs.HasKey("Player_Life"))
		{
			AESPlayerPrefs.SetInt("Player_Life", 5);
		}
		
		if(!AESPlayerPrefs.HasKey("RemainTime"))
		{
			AESPlayerPrefs.SetInt("RemainTime", 0);
		}



		//우편함 관련. 네트워크 접속시 로긴시간, 아닐시 무한 대기마지막 시간
		if(!AESPlayerPrefs.HasKey("Player_Key_Login_Time"))
		{
			AESPlayerPrefs.SetString("Player_Key_Login_Time", System.DateTime.Now.ToString());
		}
		
		if(!AESPlayerPrefs.HasKey("Player_Key_NoLogin_Time"))
		{
			AESPlayerPrefs.SetString("Player_Key_NoLogin_Time", System.DateTime.Now.ToString());
		}


		//하트 관련. 네트워크 접속시 로긴시간, 아닐시 무한 대기마지막 시간

		if(!AESPlayerPrefs.HasKey("Player_Life_Login_Time"))
		{
			AESPlayerPrefs.SetString("Player_Life_Login_Time", System.DateTime.Now.ToString());
		}

		if(!AESPlayerPrefs.HasKey("Player_Life_NoLogin_Time"))
		{
			AESPlayerPrefs.SetString("Player_Life_NoLogin_Time", System.DateTime.Now.ToString());
		}

		if(!AESPlayerPrefs.HasKey("Player_KeyRemain_Time"))
		{
			AESPlayerPrefs.SetInt("Player_KeyRemain_Time", 0);
		}

		if(!AESPlayerPrefs.HasKey("Player_NL_KeyRemain_Time"))
		{
			AESPlayerPrefs.SetInt("Player_NL_KeyRemain_Time", 0);
		}

		//친구 한번에 하나씩 쏴주기
		if(!AESPlayerPrefs.HasKey("Player_Friend_Time"))
		{
			// MinValue makes the first time comparison against this key treat any current time as
			// long past.
			AESPlayerPrefs.SetString("Player_Friend_Time", System.DateTime.MinValue.ToString());
		}

		//네트워크 접속시 자동으로 '새 드래곤' 팝업이 나오지만 로컬 접속시 한번만 나오도록 추가
		if(!AESPlayerPrefs.HasKey("Dragon_New_POP_1"))
		{
			// The first dragon's popup flag starts at 1, so CheckNewDragon has no case for index 0
			// and never announces it; slots 2 to 6 start at 0.
			AESPlayerPrefs.SetInt("Dragon_New_POP_1", 1);
		}
		
		if(!AESPlayerPrefs.HasKey("Dragon_New_POP_2"))
		{
			AESPlayerPrefs.SetInt("Dragon_New_POP_2", 0);
		}

		if(!AESPlayerPrefs.HasKey("Dragon_New_POP_3"))
		{
			AESPlayerPrefs.SetInt("Dragon_New_POP_3", 0);
		}

		if(!AESPlayerPrefs.HasKey("Dragon_New_POP_4"))
		{
			AESPlayerPrefs.SetInt("Dragon_New_POP_4", 0);
		}

		if(!AESPlayerPrefs.HasKey("Dragon_New_POP_5"))
		{
			AESPlayerPrefs.SetInt("Dragon_New_POP_5", 0);
		}

		if(!AESPlayerPrefs.HasKey("Dragon_New_POP_6"))
		{
			AESPlayerPrefs.SetInt("Dragon_New_POP_6", 0);
		}

		//아이템 팝업용 추가 
		if(!AESPlayerPrefs.HasKey("New_Item_Pop_1"))
		{
			AESPlayerPrefs.SetInt("New_Item_Pop_1", 0);
		}
		
		if(!AESPlayerPrefs.HasKey("New_Item_Pop_2"))
		{
			AESPlayerPrefs.SetInt("New_Item_Pop_2", 0);
		}
		
		if(!AESPlayerPrefs.HasKey("New_Item_Pop_3"))
		{
			AESPlayerPrefs.SetInt("New_Item_Pop_3", 0);
		}
		
		if(!AESPlayerPrefs.HasKey("New_Item_Pop_4"))
		{
			AESPlayerPrefs.SetInt("New_Item_Pop_4", 0);
		}
		
		if(!AESPlayerPrefs.HasKey("New_Item_Pop_5"))
		{
			AESPlayerPrefs.SetInt("New_Item_Pop_5", 0);
		}
		
		if(!AESPlayerPrefs.HasKey("New_Item_Pop_6"))
		{
			AESPlayerPrefs.SetInt("New_Item_Pop_6", 0);
		}
		
		if(!AESPlayerPrefs.HasKey("New_Item_Pop_7"))
		{
			AESPlayerPrefs.SetInt("New_Item_Pop_7", 0);
		}

		if(!AESPlayerPrefs.HasKey("Play_Item_Pop_1"))
		{
			AESPlayerPrefs.SetInt("Play_Item_Pop_1", 0);
		}

		//튜토리얼 관련 추가

		if(!AESPlayerPrefs.HasKey("Player_Action_Link"))
		{
			AESPlayerPrefs.SetInt("Player_Action_Link", 0);
		}

		if(!AESPlayerPrefs.HasKey("Player_Tuto_Combo"))
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Combo", 0);
		}
		
		if(!AESPlayerPrefs.HasKey("Player_Tuto_Blue"))
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Blue", 0);
		}
		
		if(!AESPlayerPrefs.HasKey("Player_Tuto_Red"))
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Red", 0);
		}

	}



	/// <summary>
	/// Copies level, current level and current stage from the server data when logged in, otherwise
	/// from the local save.
	/// </summary>
	public void SetPlayerStageLevel()
	{
		if(NetworkManager.m_bisLogin)
		{
			m_iLevel = GameDataManager.PTR.GetPlayerGameLevel();

			m_iCurrLevel = GameDataManager.PTR.GetCurrLevel();

			m_iCurrStage = GameDataManager.PTR.GetCurrStage();
		}
		else
		{
			m_iLevel = LocalDataManager.PTR.Data.GetLevel();

			m_iCurrLevel = LocalDataManager.PTR.Data.GetCurrLevel();

			m_iCurrStage = LocalDataManager.PTR.Data.GetCurrStage();
		}
	}


	public void ResetStartItem()
	{
		m_bStageItem_1 = false;

		m_bStageItem_2 = false;

		m_bStageItem_3 = false;

		m_bStageItem_4 = false;
	}

	/// <summary>
	/// Each of these four setters stamps the current time under one key. The two life keys are the
	/// reference points SetCurrPlayerLifeTime subtracts from, so they must be written when a
	/// session ends for the catch-up to measure the gap.
	/// </summary>
	public void SetPlayerKeyBoxTime()
	{
		string sTime = string.Empty;

		sTime = System.DateTime.Now.ToString();

		AESPlayerPrefs.SetString("Player_Key_Login_Time", sTime);
	}

	public void SetPlayerKeyBoxTime_NonLogin()
	{
		string sTime = string.Empty;
		
		sTime = System.DateTime.Now.ToString();
		
		AESPlayerPrefs.SetString("Player_Key_NoLogin_Time", sTime);
	}

	public void SetPlayerLifeTime()
	{
		string sTime = string.Empty;

		sTime = System.DateTime.Now.ToString();
		
		AESPlayerPrefs.SetString("Player_Life_Login_Time", sTime);
	}
	
	public void SetPlayerLifeTime_NonLogin()
	{
		string sTime = string.Empty;
		
		sTime = System.DateTime.Now.ToString();
		
		AESPlayerPrefs.SetString("Player_Life_NoLogin_Time", sTime);
	}


	/// <summary>
	/// Priority order: any time left on life item 2 gives mode 0, else any time on item 1 gives
	/// mode 1, else mode 2. For example, if both timers are nonzero, mode 0 wins.
	/// SetCurrPlayerLifeTime and UpdatePlayerLife both read the result, so this should run before
	/// them.
	/// </summary>
	public void SetPlayerLifeUpdateType()
	{
		if(NetworkManager.m_bisLogin)
		{	
			if(GameDataManager.PTR.GetLifeItemLeftTime(2) != 0)
			{
				m_iPLUType = 0;
			}
			else if(GameDataManager.PTR.GetLifeItemLeftTime(1) != 0)
			{
				m_iPLUType = 1;
			}
			else 
			{
				m_iPLUType = 2;
			}
		}
		else 
		{
			if(LocalDataManager.PTR.Data.GetLifeItemLeftTime(2) != 0)
			{
				m_iPLUType = 0;
			}
			else if(LocalDataManager.PTR.Data.GetLifeItemLeftTime(1) != 0)
			{
				m_iPLUType = 1;
			}
			else 
			{
				m_iPLUType = 2;
			}
		}
	}



	/// <summary>
	/// Brings lives up to date for the time since the stored reference timestamp. The logged-in
	/// branch keeps the count and timer in AESPlayerPrefs, and the local branch keeps them in
	/// LocalDataManager. Mode 0 changes nothing.
	/// </summary>
	public void SetCurrPlayerLifeTime()
	{
		int iPrevLife = 0;

		int iLifeMax = 0;
		
		int iLifeQuantity = 0;

		int iLifeRemain = 0;
		
		string sPrevTime = string.Empty;

		if(NetworkManager.m_bisLogin)
		{


			//무한 스페셜이 시간동안 회복하지 않음
			if(m_iPLUType == 0)
			{
				return;
			}
			//시간제 스페셜이 시간동안 회복하지 않음
			if(m_iPLUType == 1)
			{
				// Mode 1 logged in only reads the item's remaining seconds; no time is subtracted
				// here.
				m_iRemain_Time = GameDataManager.PTR.GetLifeItemLeftTime(1);
			}
			else
			{
				iPrevLife = AESPlayerPrefs.GetInt("Player_Life");
				
				iLifeMax = GameDataManager.PTR.GetPlayerMaxLife();
				
				if(iPrevLife < iLifeMax)
				{
					// A zero timer while below max means no refill is counting yet, so a full
					// period is started first; the threshold below relies on RemainTime being at
					// least one period in that case.
					if(AESPlayerPrefs.GetInt("RemainTime") == 0)
					{
						AESPlayerPrefs.SetInt("RemainTime", Const.PLAYER_LIFE_REFILL);
					}
					
					sPrevTime = AESPlayerPrefs.GetString("Player_Life_Login_Time");
					
					// If parsing fails, TryParse leaves MinValue, so the elapsed time becomes
					// huge, the cap gives int.MaxValue, and the check below fills lives to max.
					System.DateTime.TryParse(sPrevTime, out m_Prev_Time);
					
					m_Curr_Time = System.DateTime.Now;
					
					m_Pass_Time = m_Curr_Time - m_Prev_Time;
					
					// TotalSeconds is a double; capping it at int.MaxValue keeps Convert.ToInt32
					// from overflowing after a very long absence.
					m_iPass_Sec = System.Convert.ToInt32(System.Math.Min(m_Pass_Time.TotalSeconds, int.MaxValue));
					
					//하트 풀채울 때까지 걸리는 시간보다 오래 종료되어 있었다면 하트를 최대로 셋팅
					if(m_iPass_Sec > AESPlayerPrefs.GetInt("RemainTime") + (iLifeMax - iPrevLife - 1) * Const.PLAYER_LIFE_REFILL)
					{
						AESPlayerPrefs.SetInt("Player_Life", iLifeMax);
					}
					else
					{
						// With the same numbers and elapsed 950: 950/900 adds 1 life (to 4),
						// 950%900 = 50, and RemainTime becomes 100-50 = 50.
						iLifeQuantity = m_iPass_Sec / Const.PLAYER_LIFE_REFILL;
						
						iLifeRemain = m_iPass_Sec % Const.PLAYER_LIFE_REFILL;
						
						AESPlayerPrefs.SetInt("Player_Life", iPrevLife + iLifeQuantity);
						
						m_iRemain_Time = AESPlayerPrefs.GetInt("RemainTime");
						
						m_iRemain_Time = m_iRemain_Time - iLifeRemain;
						
						AESPlayerPrefs.SetInt("RemainTime", m_iRemain_Time);
					}
				}
				else
				{
					// Already at or above max, so the refill timer is cleared.
					AESPlayerPrefs.SetInt("RemainTime", 0);
				}
			}
		}
		else
		{
			//무한 스페셜이 시간동안 회복하지 않음
			if(m_iPLUType == 0)
			{
				return;
			}
			//시간제 스페셜이 시간동안 회복하지 않음
			if(m_iPLUType == 1)
			{
				// Local mode 1 measures elapsed seconds since the non-login timestamp and hands
				// them to the local data for item timer 1.
				sPrevTime = AESPlayerPrefs.GetString("Player_Life_NoLogin_Time");
				
				System.DateTime.TryParse(sPrevTime, out m_Prev_Time);
				
				m_Curr_Time = System.DateTime.Now;
				
				m_Pass_Time = m_Curr_Time - m_Prev_Time;
				
				m_iPass_Sec = System.Convert.ToInt32(System.Math.Min(m_Pass_Time.TotalSeconds, int.MaxValue));
				
				LocalDataManager.PTR.Data.SetLifeItemLeftTimeValue(1, m_iPass_Sec);
			}
			else
			{
				// Same threshold test as the logged-in branch, using the local count and max. In
				// the catch-up case it passes the whole-period count and leftover seconds to the
				// local data setters rather than writing totals.
				iPrevLife = LocalDataManager.PTR.Data.GetLifeCount();
				
				iLifeMax = LocalDataManager.PTR.Data.GetMaxLife();
				
				if(iPrevLife < iLifeMax)
				{
					if(LocalDataManager.PTR.Data.GetRemainTime() == 0)
					{
						LocalDataManager.PTR.Data.SetRemainTime(Const.PLAYER_LIFE_REFILL);
					}
					
					sPrevTime = AESPlayerPrefs.GetString("Player_Life_NoLogin_Time");
					
					System.DateTime.TryParse(sPrevTime, out m_Prev_Time);
					
					m_Curr_Time = System.DateTime.Now;
					
					m_Pass_Time = m_Curr_Time - m_Prev_Time;
					
					m_iPass_Sec = System.Convert.ToInt32(System.Math.Min(m_Pass_Time.TotalSeconds, int.MaxValue));
					
					//하트 풀채울 때까지 걸리는 시간보다 오래 종료되어 있었다면 remain을 0으로 셋팅
					if(m_iPass_Sec > LocalDataManager.PTR.Data.GetRemainTime() + (iLifeMax - iPrevLife - 1) * Const.PLAYER_LIFE_REFILL)
					{
						LocalDataManager.PTR.Data.SetLifeCount(iLifeMax);
						
						LocalDataManager.PTR.Data.SetRemainTime(0);
					}
					else
					{
						iLifeQuantity = m_iPass_Sec / Const.PLAYER_LIFE_REFILL;
						
						iLifeRemain = m_iPass_Sec % Const.PLAYER_LIFE_REFILL;
						
						LocalDataManager.PTR.Data.SetLifeValue(iLifeQuantity);
						
						LocalDataManager.PTR.Data.SetRemainTimeValue(iLifeRemain);
					}
				}
				else
				{
					LocalDataManager.PTR.Data.SetRemainTime(0);
				}
			}
		}
	}



	/// <summary>
	/// Meant to be called every frame: it adds Time.deltaTime until more than one second has built
	/// up, then resets to 0 and runs one tick. The frame that ticks adds no time and any excess
	/// over one second is dropped, so ticks come slightly more than a second apart. Mode 0 skips
	/// ticking.
	/// </summary>
	public void UpdatePlayerLife()
	{
		if(m_fLifeTime > 1.0f)
		{
			m_fLifeTime = 0f;

			if(NetworkManager.m_bisLogin)
			{
				if(m_iPLUType != 0)
				{
					UpdatePlayerLifeTime();
				}
			}
			else
			{
				if(m_iPLUType != 0)
				{
					UpdatePlayerLifeTime_NonLogin();
				}
			}
		}
		else
		{
			m_fLifeTime += Time.deltaTime;
		}
	}
	
	//네트워크 게임 상태에서 처리한다.
	void UpdatePlayerLifeTime()
	{
		if(m_iPLUType ==  0)
		{
			return;
		}
		
		if(m_iPLUType == 1)
		{
			// Mode 1 counts the item timer down by one second and writes it back as a string. When
			// it reaches exactly 0, the mode switches to 2 and lives are set to the max with no
			// refill pending.
			m_iRemain_Time = GameDataManager.PTR.GetLifeItemLeftTime(1);
			
			m_iRemain_Time--;
			
			GameDataManager.PTR.SetLifeItemLeftTime(1, m_iRemain_Time.ToString());
			
			if(m_iRemain_Time == 0)
			{
				m_iPLUType = 2;

				AESPlayerPrefs.SetInt("Player_Life", GameDataManager.PTR.GetPlayerMaxLife());
				
				AESPlayerPrefs.SetInt("RemainTime", 0);
			}

			UIManager.PTR.ShowPlayerHeartUI();
		}
		else
		{
			//max 보다 작을 경우
			if(AESPlayerPrefs.GetInt("Player_Life") < GameDataManager.PTR.GetPlayerMaxLife())
			{
				//0이 아닐경우
				if(AESPlayerPrefs.GetInt("RemainTime") > 0)
				{
					AESPlayerPrefs.SetInt("RemainTime",AESPlayerPrefs.GetInt("RemainTime")-1);

					UIManager.PTR.ShowPlayerHeartUI();
				}
				else
				{
					AESPlayerPrefs.SetInt("Player_Life",AESPlayerPrefs.GetInt("Player_Life")+1);
					
					if(AESPlayerPrefs.GetInt("Player_Life") < GameDataManager.PTR.GetPlayerMaxLife())
					{
						AESPlayerPrefs.SetInt("RemainTime", Const.PLAYER_LIFE_REFILL);	//15*60 (15분)
					}
					else
					{
						AESPlayerPrefs.SetInt("RemainTime", 0);
					}
					
					UIManager.PTR.ShowPlayerHeartUI();
				}
			}
			else
			{
				// At max, the timer is held at 0, so a later drop below max starts a fresh period
				// through the branch above.
				AESPlayerPrefs.SetInt("RemainTime", 0);
			}
		}
	}
	
	//로컬 게임 상태에서 처리한다.
	void UpdatePlayerLifeTime_NonLogin()
	{
		if(m_iPLUType ==  0)
		{
			return;
		}
		
		if(m_iPLUType == 1)
		{
			LocalDataManager.PTR.Data.DecLifeItemLeftTime(1);
			
			if(LocalDataManager.PTR.Data.GetLifeItemLeftTime(1) == 0)
			{
				m_iPLUType = 2;

				LocalDataManager.PTR.Data.SetLifeCount(LocalDataManager.PTR.Data.GetMaxLife());
				
				LocalDataManager.PTR.Data.SetRemainTime(0);
			}

			UIManager.PTR.ShowPlayerHeartUI();
		}
		else
		{
			//max 보다 작을 경우
			if(LocalDataManager.PTR.Data.GetLifeCount() < LocalDataManager.PTR.Data.GetMaxLife())
			{
				//0이 아닐경우
				if(LocalDataManager.PTR.Data.GetRemainTime() > 0)
				{
					LocalDataManager.PTR.Data.DecRemainTime();
					
					UIManager.PTR.ShowPlayerHeartUI();
				}
				else
				{
					// Unlike the logged-in tick, this life-gain step does not call
					// ShowPlayerHeartUI.
					LocalDataManager.PTR.Data.SetLifeInc(1);
					
					if(LocalDataManager.PTR.Data.GetLifeCount() < LocalDataManager.PTR.Data.GetMaxLife())
					{
						LocalDataManager.PTR.Data.SetRemainTime(Const.PLAYER_LIFE_REFILL);	//15*60 (15분)
					}
					else
					{
						LocalDataManager.PTR.Data.SetRemainTime(0);
					}
				}
			}
			else
			{
				LocalDataManager.PTR.Data.SetRemainTime(0);
			}
		}
	}


	//드래곤 레벨업 관련 추가
	public void CheckDragonLevelUp()
	{
		switch(PTR.m_sStarType)
		{
			
		case "0101":	//파란별 별별
			if(m_iPrevDraLv < m_iCurrDraLv && m_iCurrDraLv != 1)
			{
				PTR.m_iDragonLvUpIndex = 0;
				
				m_bisDragonLvUp = true;
			}
			else
			{
				PTR.m_iDragonLvUpIndex = -1;
				
				m_bisDragonLvUp = false;
			}
			
			break;
			
		case "0102":	//빨간불
			if(m_iPrevDraLv < m_iCurrDraLv)
			{
				PTR.m_iDragonLvUpIndex = 1;
				
				m_bisDragonLvUp = true;
			}
			else
			{
				PTR.m_iDragonLvUpIndex = -1;
				
				m_bisDragonLvUp = false;
			}
			
			break;
			
		case "0103":	//초록풀
			if(m_iPrevDraLv < m_iCurrDraLv)
			{
				PTR.m_iDragonLvUpIndex = 2;
				
				m_bisDragonLvUp = true;
			}
			else
			{
				PTR.m_iDragonLvUpIndex = -1;
				
				m_bisDragonLvUp = false;
			}
			
			break;
			
		case "0104":	//주황번개
			if(m_iPrevDraLv < m_iCurrDraLv)
			{
				PTR.m_iDragonLvUpIndex = 5;
				
				m_bisDragonLvUp = true;
			}
			else
			{
				PTR.m_iDragonLvUpIndex = -1;
				
				m_bisDragonLvUp = false;
			}
			
			break;
			
		case "0105":	//보라고양이
			if(m_iPrevDraLv < m_iCurrDraLv)
			{
				PTR.m_iDragonLvUpIndex = 3;
				
				m_bisDragonLvUp = true;
			}
			else
			{
				PTR.m_iDragonLvUpIndex = -1;
				
				m_bisDragonLvUp = false;
			}
			
			break;
			
		case "0106":	//검정물
			if(m_iPrevDraLv < m_iCurrDraLv)
			{
				PTR.m_iDragonLvUpIndex = 4;
				
				m_bisDragonLvUp = true;
			}
			else
			{
				PTR.m_iDragonLvUpIndex = -1;
				
				m_bisDragonLvUp = false;
			}
			
			break;
		}
	}
	
	//코드화 시킴
	public void CheckNewDragon()
	{
		int iUnlockLevel = 0;
		
		//네트워크로 로긴시
		if(NetworkManager.m_bisLogin)
		{
			for(int i=0;i<6;++i)
			{
				iUnlockLevel = GameDataManager.PTR.GetDragonActiveUserLevel(i);
				
				if(iUnlockLevel == GameDataManager.PTR.GetPlayerGameLevel())
				{
					
					switch(i)
					{
						
					case 1:
						
						// Dragon i uses the key Dragon_New_POP_(i+1), matching the defaults seeded
						// in NotNetworkSetfirstData.
						if(AESPlayerPrefs.GetInt("Dragon_New_POP_2")==0)
						{
							m_iNewDragonIndex = i;
							
							m_bisNewDragon = true;
							
							AESPlayerPrefs.SetInt("Dragon_New_POP_2", 1);
						}
						
						break;
						
					case 2:
						
						if(AESPlayerPrefs.GetInt("Dragon_New_POP_3")==0)
						{
							m_iNewDragonIndex = i;
							
							m_bisNewDragon = true;
							
							AESPlayerPrefs.SetInt("Dragon_New_POP_3", 1);
						}
						
						break;
						
					case 3:
						
						if(AESPlayerPrefs.GetInt("Dragon_New_POP_4")==0)
						{
							m_iNewDragonIndex = i;
							
							m_bisNewDragon = true;
							
							AESPlayerPrefs.SetInt("Dragon_New_POP_4", 1);
						}
						
						break;
						
					case 4:
						
						if(AESPlayerPrefs.GetInt("Dragon_New_POP_5")==0)
						{
							m_iNewDragonIndex = i;
							
							m_bisNewDragon = true;
							
							AESPlayerPrefs.SetInt("Dragon_New_POP_5", 1);
						}
						
						break;
						
					case 5:
						
						if(AESPlayerPrefs.GetInt("Dragon_New_POP_6")==0)
						{
							m_iNewDragonIndex = i;
							
							m_bisNewDragon = true;
							
							AESPlayerPrefs.SetInt("Dragon_New_POP_6", 1);
						}
						
						break;
					}
				}
			}
		}
		else
		{
			for(int i=0;i<6;++i)
			{
				iUnlockLevel = GameDataManager.PTR.GetDragonActiveUserLevel(i);
				
				if(iUnlockLevel == LocalDataManager.PTR.Data.GetLevel())
				{
					
					switch(i)
					{
						
					case 1:
						
						// Locally the flag is indexed by i directly through GetNewDragon and
						// SetNewDragon.
						if(LocalDataManager.PTR.Data.GetNewDragon(1)==0)
						{
							m_iNewDragonIndex = i;
							
							m_bisNewDragon = true;
							
							LocalDataManager.PTR.Data.SetNewDragon(1);
						}
						
						break;
						
					case 2:
						
						if(LocalDataManager.PTR.Data.GetNewDragon(2)==0)
						{
							m_iNewDragonIndex = i;
							
							m_bisNewDragon = true;
							
							LocalDataManager.PTR.Data.SetNewDragon(2);
						}
						
						break;
						
					case 3:
						
						if(LocalDataManager.PTR.Data.GetNewDragon(3)==0)
						{
							m_iNewDragonIndex = i;
							
							m_bisNewDragon = true;
							
							LocalDataManager.PTR.Data.SetNewDragon(3);
						}
						
						break;
						
					case 4:
						
						if(LocalDataManager.PTR.Data.GetNewDragon(4)==0)
						{
							m_iNewDragonIndex = i;
							
							m_bisNewDragon = true;
							
							LocalDataManager.PTR.Data.SetNewDragon(4);
						}
						
						break;
						
					case 5:
						
						if(LocalDataManager.PTR.Data.GetNewDragon(5)==0)
						{
							m_iNewDragonIndex = i;
							
							m_bisNewDragon = true;
							
							LocalDataManager.PTR.Data.SetNewDragon(5);
						}
						
						break;
					}
				}
			}
		}
	}


	//코드화 시킴	//평소에 보관함 new이미지 뜨던 시점에서 바꾸는 것으로 변경
	public void CheckNewItem()
	{
		int iUnlockLevel = 0;
		
		int iLevel = 0;
		
		if(NetworkManager.m_bisLogin)
		{
			iLevel = GameDataManager.PTR.GetPlayerGameLevel()-1;
		}
		else
		{
			iLevel = LocalDataManager.PTR.Data.GetCurrLevel()-1;
		}
		
		for(int i=0;i<GameDataManager.PTR.GetItemLength();++i)
		{
			iUnlockLevel = GameDataManager.PTR.GetItemUnLockLevel(i);
			
			//조건이 0 이면 신규가 아니다.
			if(iUnlockLevel == 0)
			{
				continue;
			}
			
			//처리
			if(iUnlockLevel > 0 && iUnlockLevel == iLevel)
			{
				if(NetworkManager.m_bisLogin)	//네트워크 접속시
				{
					switch(i)
					{
						
					// Items 0-5 use New_Item_Pop_1 to 6, item 10 uses Play_Item_Pop_1 and item 11
					// uses New_Item_Pop_7, which lines up with SetView_NewItem_Data's key order.
					case 0:	//금별
						
						if(AESPlayerPrefs.GetInt("New_Item_Pop_1")==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							AESPlayerPrefs.SetInt("New_Item_Pop_1", 1);
						}
						
						break;
						
					case 1:	//보석별
						
						if(AESPlayerPrefs.GetInt("New_Item_Pop_2")==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							AESPlayerPrefs.SetInt("New_Item_Pop_2", 1);
						}
						
						break;
						
					case 2:	//얼음별
						
						if(AESPlayerPrefs.GetInt("New_Item_Pop_3")==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							AESPlayerPrefs.SetInt("New_Item_Pop_3", 1);
						}
						
						break;
						
					case 3:	//불꽃별
						
						if(AESPlayerPrefs.GetInt("New_Item_Pop_4")==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							AESPlayerPrefs.SetInt("New_Item_Pop_4", 1);
						}
						
						break;
						
					case 4:	//물방울 별
						
						if(AESPlayerPrefs.GetInt("New_Item_Pop_5")==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							AESPlayerPrefs.SetInt("New_Item_Pop_5", 1);
						}
						
						break;
						
					case 5:	//뇌운별
						
						if(AESPlayerPrefs.GetInt("New_Item_Pop_6")==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							AESPlayerPrefs.SetInt("New_Item_Pop_6", 1);
						}
						
						break;
						
					case 10:	//시간정지
						
						if(AESPlayerPrefs.GetInt("Play_Item_Pop_1")==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							AESPlayerPrefs.SetInt("Play_Item_Pop_1", 1);
						}
						
						break;
						
					case 11:	//십자탄
						
						if(AESPlayerPrefs.GetInt("New_Item_Pop_7")==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							AESPlayerPrefs.SetInt("New_Item_Pop_7", 1);
						}
						
						break;
					}
				}
				else	//네트워크 접속아닐시
				{
					// Local popup slots run 0-5 for items 0-5, then 6 for item 10 and 7 for item
					// 11.
					switch(i)
					{
						
					case 0:	//금별
						
						if(LocalDataManager.PTR.Data.GetItemPopupData(0)==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							LocalDataManager.PTR.Data.SetItemPopupData(0);
						}
						
						break;
						
					case 1:	//보석별
						
						if(LocalDataManager.PTR.Data.GetItemPopupData(1)==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							LocalDataManager.PTR.Data.SetItemPopupData(1);
						}
						
						break;
						
					case 2:	//얼음별
						
						if(LocalDataManager.PTR.Data.GetItemPopupData(2)==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							LocalDataManager.PTR.Data.SetItemPopupData(2);
						}
						
						break;
						
					case 3:	//불꽃별
						
						if(LocalDataManager.PTR.Data.GetItemPopupData(3)==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							LocalDataManager.PTR.Data.SetItemPopupData(3);
						}
						
						break;
						
					case 4:	//물방울 별
						
						if(LocalDataManager.PTR.Data.GetItemPopupData(4)==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							LocalDataManager.PTR.Data.SetItemPopupData(4);
						}
						
						break;
						
					case 5:	//뇌운별
						
						if(LocalDataManager.PTR.Data.GetItemPopupData(5)==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							LocalDataManager.PTR.Data.SetItemPopupData(5);
						}
						
						break;
						
					case 10:	//시간정지
						
						if(LocalDataManager.PTR.Data.GetItemPopupData(6)==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							LocalDataManager.PTR.Data.SetItemPopupData(6);
						}
						
						break;
						
					case 11:	//십자탄
						
						if(LocalDataManager.PTR.Data.GetItemPopupData(7)==0)
						{
							m_bisNewItem = true;
							
							m_iNewItemIndex = i;
							
							LocalDataManager.PTR.Data.SetItemPopupData(7);
						}
						
						break;
					}
				}
			}
		}
	}


	//점수 랭킹 추이 그에 맞는 팝업처리 추가 시작
	public void CheckScorePass()
	{
		int iLevel = 0;
		
		int iRanking = 0;
		
		
		iLevel = PTR.m_iClickLevel;
		
		if(iLevel == 0)
		{
			return;
		}
		
		iRanking = GameDataManager.PTR.GetGameRankPlayer(iLevel);
		
		if(iRanking > 0)
		{
			//스테이지 성공
			if(BlockManager.PTR.m_iSuccessStage == 1)
			{
				m_iCurrRank = GameDataManager.PTR.GetGameRankPlayer(iLevel);
				
				//순위 감소
				if(m_iPrevRank-m_iCurrRank>0)
				{
					m_bisScorePass = true;
				}
			}
			else
			{
				return;
			}
			
		}
		else
		{
			return;
		}
	}



	/// <summary>
	/// Creates any missing tutorial keys as 0: Ingame_0 to 58, Lobby_0, Popup_0 to 3, and the three
	/// special keys. The HasKey checks keep existing progress, so overlapping with
	/// NotNetworkSetfirstData's special keys changes nothing.
	/// </summary>
	public void SetPlayerTutorial_Data()
	{
		//ingame
		for(int i=0;i<59;i++)
		{
			if(!AESPlayerPrefs.HasKey("Player_Tuto_Ingame_"+i))
			{
				AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+i, 0);
			}
		}

		//lobby
		for(int i=0;i<1;i++)
		{
			if(!AESPlayerPrefs.HasKey("Player_Tuto_Lobby_"+i))
			{
				AESPlayerPrefs.SetInt("Player_Tuto_Lobby_"+i, 0);
			}
		}

		//popup
		for(int i=0;i<4;i++)
		{
			if(!AESPlayerPrefs.HasKey("Player_Tuto_Popup_"+i))
			{
				AESPlayerPrefs.SetInt("Player_Tuto_Popup_"+i, 0);
			}
		}

		//특수
		if(!AESPlayerPrefs.HasKey("Player_Tuto_Combo"))
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Combo", 0);
		}
		
		if(!AESPlayerPrefs.HasKey("Player_Tuto_Blue"))
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Blue", 0);
		}
		
		if(!AESPlayerPrefs.HasKey("Player_Tuto_Red"))
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Red", 0);
		}
	}


	//인트로 보고 스킵시 튜토리얼 영영보이지 않기
	public void SetView_IntroTutorial_Data()
	{
		int iLevel = GameDataManager.PTR.GetPlayerRealGameLevel();

		if(iLevel>=2)
		{
			AESPlayerPrefs.SetInt("Player_Intro", 1);

			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+0, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+1, 1);
		}

		if(iLevel>=3)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+2, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+3, 1);

			AESPlayerPrefs.SetInt("Player_Tuto_Lobby_"+0, 1);
		}

		if(iLevel>=4)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+4, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+5, 1);
		}

		if(iLevel>=5)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+6, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+7, 1);
		}

		if(iLevel>=6)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+8, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+9, 1);
		}

		if(iLevel>=7)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+10, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+11, 1);
		}

		if(iLevel>=8) //스페셜
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+12, 1);
		}

		if(iLevel>=9)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Popup_"+1, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Popup_"+2, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Popup_"+3, 1);
		}

		if(iLevel>=11)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+13, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+14, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+15, 1);
		}

		if(iLevel>=12)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+16, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+17, 1);
		}

		if(iLevel>=15)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+18, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+19, 1);
		}

		if(iLevel>=22)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+20, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+21, 1);
		}

		if(iLevel>=24)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+22, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+23, 1);
		}

		if(iLevel>=34) //스페셜
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+24, 1);
		}

		if(iLevel>=42)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+25, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+26, 1);
		}

		if(iLevel>=52) //스페셜
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+27, 1);
		}

		if(iLevel>=63)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+28, 1);
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+29, 1);
		}

		if(iLevel>=72) //스페셜
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+30, 1);
		}

		if(iLevel>=82) //스페셜
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+31, 1);
		}

		if(iLevel>=83)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+32, 1);
		}

		if(iLevel>=102) //스페셜
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+33, 1);
		}

		if(iLevel>=116)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+34, 1);
		}

		if(iLevel>=147) //스페셜
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+35, 1);
		}

		if(iLevel>=297)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+50, 1);
			
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+51, 1);
			
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+52, 1);
		}

		if(iLevel>=357)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+53, 1);
			
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+54, 1);
		}

		if(iLevel>=417)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+55, 1);
			
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+56, 1);
		}

		if(iLevel>=477)
		{
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+57, 1);
			
			AESPlayerPrefs.SetInt("Player_Tuto_Ingame_"+58, 1);
		}
	}


	/// <summary>
	/// Pre-marks dragon popups 2 to 6 as seen once the real level reaches 31, 61, 101, 176 and 341
	/// respectively, so CheckNewDragon stays quiet for dragons a returning player has already
	/// passed.
	/// </summary>
	public void SetView_NewDragon_Data()
	{
        int iLevel = GameDataManager.PTR.GetPlayerRealGameLevel();

        if(iLevel >= 31)
		{
			AESPlayerPrefs.SetInt("Dragon_New_POP_2", 1);
		}

		if(iLevel >= 61)
		{
			AESPlayerPrefs.SetInt("Dragon_New_POP_3", 1);
		}

		if(iLevel >= 101)
		{
			AESPlayerPrefs.SetInt("Dragon_New_POP_4", 1);
		}

		if(iLevel >= 176)
		{
			AESPlayerPrefs.SetInt("Dragon_New_POP_5", 1);
		}
		
		if(iLevel >= 341)
		{
			AESPlayerPrefs.SetInt("Dragon_New_POP_6", 1);
		}
	}

	/// <summary>
	/// Same idea for New_Item_Pop_1 to 7 at levels 5, 13, 22, 32, 61, 81 and 146. Play_Item_Pop_1
	/// is not pre-marked here, so CheckNewItem can still announce item 10 once.
	/// </summary>
	public void SetView_NewItem_Data()
	{
		int iLevel = GameDataManager.PTR.GetPlayerRealGameLevel();
		
		if(iLevel >= 5)
		{
			AESPlayerPrefs.SetInt("New_Item_Pop_1", 1);
		}

		if(iLevel >= 13)
		{
			AESPlayerPrefs.SetInt("New_Item_Pop_2", 1);
		}

		if(iLevel >= 22)
		{
			AESPlayerPrefs.SetInt("New_Item_Pop_3", 1);
		}
		
		if(iLevel >= 32)
		{
			AESPlayerPrefs.SetInt("New_Item_Pop_4", 1);
		}
		
		if(iLevel >= 61)
		{
			AESPlayerPrefs.SetInt("New_Item_Pop_5", 1);
		}
		
		if(iLevel >= 81)
		{
			AESPlayerPrefs.SetInt("New_Item_Pop_6", 1);
		}

		if(iLevel >= 146)
		{
			AESPlayerPrefs.SetInt("New_Item_Pop_7", 1);
		}
	}

}
