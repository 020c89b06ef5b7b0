/*
 * Holds a player's saved progress and resources, each kept as a string encrypted through
 * AESPlayerPrefs and turned back into a number or flag on every read. SetDataInit fills the fields
 * with starting values for a new profile, and Compatibility pads an m_Newitem array of seven
 * entries, the size SetDataInit creates, to eight. Most accessors decrypt one field, change it and
 * re-encrypt it, and the additive Value setters floor the result at zero. Per-level scores, star
 * points, key boxes and tutorial flags live in lists that grow as entries are first set, and
 * GetCurrLevel and GetCurrStage combine the stored level with key-box state to work out where the
 * player is.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class LocalData
{
	#region Local Data

	/// <summary>
	/// Every assignment in this class stores output of AESPlayerPrefs.EncryptString, so each field
	/// must go through DecryptString before Convert.ToInt32; Convert throws a FormatException on
	/// text that is not a number.
	/// </summary>
	private string m_iLevel;
	private string m_iLife;
	private string m_iMaxLife;
	private string m_iCoin;
	private string m_iCredit;
	
	private string m_Intro;
	
	/// <summary>
	/// Three remaining-time counters; writing slot 0 through SetLifeItemLeftTime also changes
	/// m_iMaxLife.
	/// </summary>
	private string[] m_LifeItem;
	private string m_Remain_Time;
	private string m_Heart_Last_Time ;
	private string m_Remain_Key_Time;
	private string m_Key_Last_Time ;
	private string[] m_ItemCnt;
	
	/// <summary>
	/// Tutorial flags: an entry of "1" means seen, while "0" or no entry at all makes the getter
	/// return true.
	/// </summary>
	private List<string> Lobby_Tutorial = new List<string>();
	
	private List<string> Popup_Tutorial = new List<string>();
	
	private List<string> InGame_Tutorial = new List<string>();
	
	/// <summary>
	/// One entry per stage: a key count from 1 to 3, or 4 once the box is opened.
	/// </summary>
	private List<string> m_KeyBox = new List<string>();
	
	/// <summary>
	/// Per-level best scores, level 1 at position 0; entries are appended as levels are first
	/// scored.
	/// </summary>
	private List<string> m_Score = new List<string>();
	
	/// <summary>
	/// Per-level stars, zero-based, separate from the six-entry m_StarPoint array.
	/// </summary>
	private List<string> m_Star_Point = new List<string>();
	
	/// <summary>
	/// Six running star totals, one per dragon index, that SetDragonLevelUp compares with the
	/// GameDataManager thresholds.
	/// </summary>
	private string[] m_StarPoint;
	private string[] m_Dragon;
	private string[] m_NewDragon; 
	private string[] m_Newitem ;
	
	/// <summary>
	/// "1" means the daily bonus is free; any other value reads as false.
	/// </summary>
	private string m_bDailyBouns;
	private string m_iDailyTime;
	
	#endregion
	
	
	public LocalData()
	{
		
	}
	
	public void Compatibility()
	{
		// Only a seven-entry array is grown; the first seven values are copied and the eighth is
		// set to "0". Any other length is left alone, and a null array throws here.
		if(m_Newitem.Length == 7 )
		{
			List<string> data = new List<string>(m_Newitem);
			m_Newitem = new string[8];
			for(int i= 0 ; i < m_Newitem.Length; ++i)
			{
				if(i <= data.Count-1)
				{
					m_Newitem[i] = data[i];
				}else
				{
					m_Newitem[i] = AESPlayerPrefs.EncryptString("0"); 		
				}
			}
		}
		
	}
	
	/// <summary>
	/// The tutorial lists are appended to, not cleared, so this expects a fresh instance; calling
	/// it twice leaves 118 in-game entries.
	/// </summary>
	public void SetDataInit()
	{
		/* Set Init*/
		m_iLevel =AESPlayerPrefs.EncryptString("1"); 
		m_iLife = AESPlayerPrefs.EncryptString("5"); 
		m_iMaxLife = AESPlayerPrefs.EncryptString("5"); 
		m_iCoin =AESPlayerPrefs.EncryptString("5000"); 
		m_iCredit = AESPlayerPrefs.EncryptString("10"); 
		
		m_Intro =AESPlayerPrefs.EncryptString("0");
		
		m_LifeItem = new string[3];
		m_Remain_Time = AESPlayerPrefs.EncryptString("0"); 
		m_Heart_Last_Time =AESPlayerPrefs.EncryptString("0");
		m_Remain_Key_Time = AESPlayerPrefs.EncryptString("0"); 
		m_Key_Last_Time = AESPlayerPrefs.EncryptString("0");
		m_ItemCnt = new string[7];
		
		m_StarPoint = new string[6];
		m_Dragon = new string[6];
		m_NewDragon = new string[6];
		m_Newitem = new string[7];
		
		
		for(int i=0; i< 3; ++i)
		{
			m_LifeItem[i] =AESPlayerPrefs.EncryptString("0"); 
		}
		
		for(int i= 0; i< 7 ; ++i)
		{
			m_ItemCnt[i] = AESPlayerPrefs.EncryptString("0");
			m_Newitem[i] = AESPlayerPrefs.EncryptString("0"); 
		}
		
		for(int i= 0 ; i < 6; ++i)
		{
			m_StarPoint[i] = AESPlayerPrefs.EncryptString("0");
			m_NewDragon[i] = AESPlayerPrefs.EncryptString("0"); 
			// Every dragon starts at level 1 with no new flag, then only dragon 0 is marked new.
			m_Dragon[i] = AESPlayerPrefs.EncryptString("1"); 
		}
		m_NewDragon[0] = AESPlayerPrefs.EncryptString("1"); 
		
		// Pre-creates 59 in-game, 1 lobby and 4 popup tutorial entries, all "0", so the setters
		// for these indices overwrite rather than append.
		for(int i =0 ; i < 59 ; ++i)
		{
			InGame_Tutorial.Add(AESPlayerPrefs.EncryptString("0")); 	
		}
		
		for(int i =0; i <1; ++i)
		{
			Lobby_Tutorial.Add(AESPlayerPrefs.EncryptString("0")); 	
		}
		
		for(int i =0; i<4;++i)
		{
			Popup_Tutorial.Add(AESPlayerPrefs.EncryptString("0")); 	
		}
		
		m_bDailyBouns = AESPlayerPrefs.EncryptString("1"); 
		m_iDailyTime = AESPlayerPrefs.EncryptString("0");
	}
	
	
	
	public int GetLevel()
	{
		
		string iLevel = AESPlayerPrefs.DecryptString(m_iLevel);
		
		// Null or empty decrypted text falls back to level 1; the other getters have no such
		// fallback.
		if(string.IsNullOrEmpty(iLevel))
		{
			iLevel = "1";	
		}
		
		int level =Convert.ToInt32(iLevel);
		
		return level;
	}
	
	public void SetLevel_Up()
	{
		string iLevel = AESPlayerPrefs.DecryptString(m_iLevel);
		// Unlike GetLevel, there is no fallback here, so an empty value makes Convert throw.
		iLevel = (Convert.ToInt32(iLevel) + 1 ).ToString();
		m_iLevel = AESPlayerPrefs.EncryptString(iLevel);
	}
	
	public void SetLevelClear(int level)
	{
		// Stores the level after the cleared one: clearing level 7 sets 8.
		string iLevel = (level+1).ToString();
		m_iLevel = AESPlayerPrefs.EncryptString(iLevel);
	}

	public int GetLifeCount()
	{
		string lifecnt = m_iLife;
		
		int liflCount = Convert.ToInt32(AESPlayerPrefs.DecryptString(lifecnt));
		 
		return liflCount;
	}

	public void SetLifeCount(int count)
	{
		m_iLife = AESPlayerPrefs.EncryptString (count.ToString ()); 
	}

	public void SetLifeValue( int count)
	{
		string liflCount = string.Empty;
		int  nlifeCnt = 0;
		nlifeCnt = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_iLife));
		
		// A total of zero or less floors at zero: 2 lives plus -5 gives 0, while 2 plus 3 gives 5.
		// No upper cap against m_iMaxLife is applied.
		if( nlifeCnt + count >0)
			nlifeCnt +=count;
		else nlifeCnt =0;
		
		liflCount = AESPlayerPrefs.EncryptString(nlifeCnt.ToString());
		m_iLife = liflCount;
	}
	
	
	public int GetMaxLife()
	{
		return Convert.ToInt32(AESPlayerPrefs.DecryptString(m_iMaxLife));
	}

	public void SetMaxLifeCount(int count)
	{
		string strCnt=count.ToString();
		
		string newValue = AESPlayerPrefs.EncryptString(strCnt); 
		m_iMaxLife = newValue;	
	}

	public int GetCoin()
	{
		return Convert.ToInt32(AESPlayerPrefs.DecryptString(m_iCoin));
	}

	public void SetCoin(int count)
	{
		m_iCoin = AESPlayerPrefs.EncryptString (count.ToString ());	
	}
	
	
	public void SetCoinValue( int count)
	{
		int iCoin = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_iCoin));
		
		// Same floor as lives: 100 coins plus -250 gives 0.
		if( iCoin + count > 0)
			iCoin += count;
		else iCoin = 0;
		
		m_iCoin = AESPlayerPrefs.EncryptString(iCoin.ToString() );
	}
	

	public int GetCredit()
	{
		return Convert.ToInt32(AESPlayerPrefs.DecryptString(m_iCredit));
	}

	public void SetCredit(int count)
	{
		string strCnt=count.ToString();
		
		string newValue = AESPlayerPrefs.EncryptString(strCnt); 
		m_iCredit = newValue;	
	}
	
	
	public void SetCreditValue( int count)
	{
		string creditCount= string.Empty;
		
		int nCreditCount =0;
		nCreditCount = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_iCredit));
		if( nCreditCount + count > 0)
			nCreditCount += count;
		else nCreditCount = 0;
		
		creditCount=AESPlayerPrefs.EncryptString(nCreditCount.ToString());
		m_iCredit = creditCount;
	}
	
	
	public int GetItemCnt(int index)
	{
		
		string itemCnt = m_ItemCnt[index];
		
		int nitemCnt = Convert.ToInt32(AESPlayerPrefs.DecryptString(itemCnt));
		
		return nitemCnt;
	}

	public void SetItemCnt(int index, int cnt)
	{
		string itemCnt=cnt.ToString();
		string newCnt = AESPlayerPrefs.EncryptString(itemCnt); 
		m_ItemCnt[index] = newCnt;
	}
	
	public void SetitemCntValue( int index ,int cnt)
	{

		int icnt = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_ItemCnt[index]));
		// Floors at zero, so a count never goes negative through this call.
		if( icnt + cnt > 0)
			icnt += cnt;
		else icnt = 0;
		
		m_ItemCnt[index] = AESPlayerPrefs.EncryptString(icnt.ToString()); 
	}
	
	public void SetItemPopupData(int index)
	{
		m_Newitem[index] = AESPlayerPrefs.EncryptString("1"); 
	}
	public int GetItemPopupData(int index)
	{
		int returnItem = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_Newitem[index]));	
		return returnItem;
	}
	
	/*	1. Level Score */
	
	public int GetScore(int index)
	{
		// The index here is one-based: with three scores, GetScore(3) reads m_Score[2], while
		// GetScore(4) or GetScore(0) returns 0.
		int iScore = 0;
		if(index > 0 && m_Score.Count >= index)
		{
			string score = m_Score[index - 1];
			iScore = Convert.ToInt32(AESPlayerPrefs.DecryptString(score));
		}
		
		return iScore;
	}
	
	public void SetScore(int index, int Score )
	{
		string strScore = string.Empty;
		string encryptScore = string.Empty;
		
		// This index is zero-based, so GetScore(index + 1) reads m_Score[index]. When that gives 0
		// the score is appended rather than written at index; otherwise only a higher score
		// replaces the stored one.
		int prevScore =GetScore(index + 1);
		if( prevScore == 0 )
		{
			
			m_Score.Add(AESPlayerPrefs.EncryptString(Score.ToString()));
		}
		else if( prevScore < Score)
		{
			strScore = Score.ToString();
			encryptScore = AESPlayerPrefs.EncryptString(strScore);
			m_Score[index] = encryptScore;
		}
	}

	/*
	2. Star score. ( 3, 2, 1, 0 ) 	
	*/
	
	public int GetStarPoint(int index)
	{
		int iScore = 0;
		
	
		// A missing entry reads as 0 stars.
		if(m_Star_Point.Count > index)
		{
			string strScore = m_Star_Point[index];
			iScore = Convert.ToInt32(AESPlayerPrefs.DecryptString(strScore));
		}
		
		return iScore;
	}
	
	public void SetStarPoint(int index, int m_starPoint )
	{
		string strstarScore= string.Empty;
		string encryptScore = string.Empty;
		
		// A 0 fills the existing entry, or appends when there is none, so index should equal the
		// count then. A higher value replaces the stored one.
		int prevScore =GetStarPoint(index);
		if( prevScore == 0 )
		{
			if(m_Star_Point.Count > index)
				m_Star_Point[index] = AESPlayerPrefs.EncryptString(m_starPoint.ToString());
			else
				m_Star_Point.Add(AESPlayerPrefs.EncryptString(m_starPoint.ToString()));
		}
		else if( prevScore < m_starPoint)
		{
			strstarScore = m_starPoint.ToString();
			encryptScore = AESPlayerPrefs.EncryptString(strstarScore);
			m_Star_Point[index] = encryptScore;
		}
	}
	
	
	
	public int GetStarTypePoint(int index)
	{
		int nStar = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_StarPoint[index]));
		return nStar;
	}
	
	public void SetStarTypeInc( int index, int Count)
	{
		// Counts above 3 are ignored; anything else is added with no upper cap, so a total of 5
		// plus 3 becomes 8.
		if(Count > 3 )
			return;
		int nStar = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_StarPoint[index]));
		nStar += Count;
		
		m_StarPoint[index] = AESPlayerPrefs.EncryptString(nStar.ToString());
	}
	
	public int GetDragonLevel( int index)
	{
		return Convert.ToInt32(AESPlayerPrefs.DecryptString(m_Dragon[index]));	
	}
	
	public void SetDragonLevelUp(int index)
	{
		int iScore = 0;
		// The level comes from m_StarPoint, not from the per-level m_Star_Point list. Example:
		// with thresholds 10, 20, 30 and 40 for levels 2 to 5, a total of 25 sets level 3.
		iScore = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_StarPoint[index]));	
		
		// Read Table Star // 
		// if second... read level
		// if third ...
		if( iScore >= GameDataManager.PTR.GetDragonReqLevel2(index) && iScore < GameDataManager.PTR.GetDragonReqLevel3(index) )
		{
			m_Dragon[index] = AESPlayerPrefs.EncryptString("2"); 
		}
		else if(iScore >= GameDataManager.PTR.GetDragonReqLevel3(index) && iScore < GameDataManager.PTR.GetDragonReqLevel4(index) )
		{
			m_Dragon[index] = AESPlayerPrefs.EncryptString("3"); 
		}
		else if( iScore >= GameDataManager.PTR.GetDragonReqLevel4(index) && iScore < GameDataManager.PTR.GetDragonReqLevel5(index))
		{
			m_Dragon[index] = AESPlayerPrefs.EncryptString("4"); 	
		}
		else if( iScore >= GameDataManager.PTR.GetDragonReqLevel5(index))
		{
			m_Dragon[index] = AESPlayerPrefs.EncryptString("5"); 		
		}
	}
	
	public int GetNewDragon(int index)
	{
		return Convert.ToInt32(AESPlayerPrefs.DecryptString(m_NewDragon[index]));		
	}
	
	public void SetNewDragon( int index)
	{
		m_NewDragon[index] = AESPlayerPrefs.EncryptString("1"); 
	}
	
	public bool GetLobbyTutorial( int index)
	{
		// Returns true, meaning still to show, unless the entry exists and decrypts to 1.
		bool bTutorial = true;
		
		if(Lobby_Tutorial.Count > index)
		{
			string strTutorial = Lobby_Tutorial[index];
			int iTutorial =Convert.ToInt32(AESPlayerPrefs.DecryptString(strTutorial));
			
			if(iTutorial == 1)
			{
				bTutorial = false;
			}
		}
		return bTutorial;	
	}
	
	public void SetLobbyTutorial(int index)
	{
		string encryptTutorial = string.Empty;
		
		// index must equal the count to append; a larger index is ignored, so flags are set in
		// order.
		if(Lobby_Tutorial.Count == index)
		{
			encryptTutorial = AESPlayerPrefs.EncryptString("1");
			Lobby_Tutorial.Add(encryptTutorial);
		}
		else if (Lobby_Tutorial.Count> index)
		{
			Lobby_Tutorial[index] = AESPlayerPrefs.EncryptString("1");
		}
		
	}
	
	public bool GetPopupTutorial( int index)
	{
		
		bool bTutorial = true;
		if( Popup_Tutorial.Count > index)
		{
			string strTutorial = Popup_Tutorial[index];
			int iTutorial = Convert.ToInt32(AESPlayerPrefs.DecryptString(strTutorial));
			
			if(iTutorial == 1)
			{
				bTutorial = false;
			}
		}
		
		return  bTutorial;	
	}
	
	public void SetPopupTutorial(int index)
	{
		string encryptTutorial = string.Empty;
		
		// Same rules as SetLobbyTutorial: append at the count, overwrite below it, ignore above
		// it.
		if(Popup_Tutorial.Count == index)
		{
			encryptTutorial = AESPlayerPrefs.EncryptString("1");
			Popup_Tutorial.Add(encryptTutorial);
		}
		else if ( Popup_Tutorial.Count > index)
		{
			Popup_Tutorial[index] = AESPlayerPrefs.EncryptString("1");
		}
	}
	
	
	public bool GetInGameTutorial( int index)
	{
		bool bTutorial = true;
		
		if( InGame_Tutorial.Count > index)
		{
			string strTutorial = InGame_Tutorial[index];
			int iTutorial = Convert.ToInt32(AESPlayerPrefs.DecryptString(strTutorial));
	
			if(iTutorial == 1)
			{
				bTutorial = false;
			}
			
		}
		
		return bTutorial;	
		
	}

	public void SetInGameTutorial(int index)
	{
		string encryptTutorial = string.Empty;
		
		// Same rules as the other tutorial setters.
		if(  InGame_Tutorial.Count == index)
		{
			encryptTutorial = AESPlayerPrefs.EncryptString(	"1");
			InGame_Tutorial.Add(encryptTutorial);
		}
		else if( InGame_Tutorial.Count > index)
		{
			InGame_Tutorial[index] = AESPlayerPrefs.EncryptString("1");
		}
	}
	
	public bool GetIntro()
	{
		
		string bIntro =AESPlayerPrefs.DecryptString(m_Intro) ;
		
		// True only while the intro has not been marked with SetIntro.
		if(bIntro.Equals("0") )
		{
			return true;	
		}
		
		return false;
	}
	
	public void SetIntro()
	{
		m_Intro =AESPlayerPrefs.EncryptString("1");
	}
	
	
	public bool isKeyBoxOpen( int index)
	{
		bool bOpen =false;
		
		string strCount = string.Empty;
		
		// Only the value 4, written by KeyBoxOpen or SetLevelScoreCheat, counts as open.
		if( m_KeyBox.Count > index)
		{
			strCount =AESPlayerPrefs.DecryptString(m_KeyBox[index]) ;
			if(strCount.Equals("4"))
			{
				bOpen = true;
			}
		}
		return  bOpen;
	}
	
	public int GetKeyCount( int index)
	{
		int iCount = 0;
		
		if( m_KeyBox.Count > index)
		{
			iCount = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_KeyBox[index]));
			
		}
		
		return iCount;
	}
	
	public void KeyBoxKeyUp(int index)
	{
		string encryptCount = string.Empty;
		
		// The first key appends "1" when index equals the count; later keys raise the count to at
		// most 3, and an index beyond the count is ignored.
		if(m_KeyBox.Count == index)
		{
			encryptCount = AESPlayerPrefs.EncryptString("1");
			m_KeyBox.Add(encryptCount);
		}
		else  if(m_KeyBox.Count > index)
		{
			encryptCount = AESPlayerPrefs.DecryptString(m_KeyBox[index]);
			
			int iCount =Convert.ToInt32(encryptCount);
			if(iCount < 3)
			{
				iCount++;	
				encryptCount = iCount.ToString();
				m_KeyBox[index] =  AESPlayerPrefs.EncryptString(encryptCount);
			}
		}
	}
	
	
	public void SetKeyBoxMax(int index)
	{
		// When index is at or past the count the "3" is appended, so it lands at position Count
		// rather than at index.
		if( m_KeyBox.Count <= index)
		{
			m_KeyBox.Add(AESPlayerPrefs.EncryptString("3"));	
		}
		else
		{
			m_KeyBox[index] = AESPlayerPrefs.EncryptString("3");
		}
	}
	
	public void KeyBoxOpen(int index)
	{
		string encryptCount = string.Empty;
		// Only a box holding exactly 3 keys becomes 4; any other value is written back unchanged.
		// The index must already exist or the list access throws.
		encryptCount = AESPlayerPrefs.DecryptString(m_KeyBox[index]);
		if(encryptCount.Equals("3"))
		{
			encryptCount = "4";
		}
		
		m_KeyBox[index] = AESPlayerPrefs.EncryptString(encryptCount);	
	}
	
	public int GetKeyLeftTime()
	{
		int left = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_Remain_Key_Time)) ;
		return left;
	}
	
	public void DecKeyLeftTime()
	{
		int left = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_Remain_Key_Time)) ;
		// Unlike SetRemainTimeValue, this has no floor and can go below zero.
		left--;
		m_Remain_Key_Time = AESPlayerPrefs.EncryptString(left.ToString());
	}
	
	public void SetKeyLeftTime(int lefttime)
	{
		string time = AESPlayerPrefs.EncryptString(lefttime.ToString());
		m_Remain_Key_Time = time;
	}
	
	public string GetKeyTImeData()
	{
		return AESPlayerPrefs.DecryptString(m_Key_Last_Time);
	}
	
	public void SetKeyTimeData(string Data)
	{
		m_Key_Last_Time = AESPlayerPrefs.EncryptString(Data);
	}
	
	
	
	public int GetLifeItemLeftTime(int index)
	{
		int time = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_LifeItem[index]));
		return time;
	}
	
	public void SetLifeItemLeftTime(int index, int lefttime)
	{
		string time = AESPlayerPrefs.EncryptString(lefttime.ToString());
		m_LifeItem[index] = time;
		// Setting slot 0, with any time, also sets max life to 8.
		if(index == 0)
		{
			m_iMaxLife=AESPlayerPrefs.EncryptString("8");
		}
		
	}
	
	public void SetLifeItemLeftTimeValue(int index, int lefttime)
	{
		int time = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_LifeItem[index]));
		
		// Subtracts and floors at zero: 10 minus 15 gives 0.
		if(  time - lefttime > 0)
		{
			time -= lefttime;	
		}
		else
		{
			time = 0;
		}
		
		m_LifeItem[index] = AESPlayerPrefs.EncryptString(time.ToString()); 
		
	}
	
	public void DecLifeItemLeftTime(int index)
	{
		int time = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_LifeItem[index]));
		// No floor, so repeated calls can make the time negative.
		time--;
		m_LifeItem[index] = AESPlayerPrefs.EncryptString(time.ToString()); 
	}

	
	public int GetRemainTime()
	{
		int time = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_Remain_Time)) ;
		return time;
	}
	
	public void SetRemainTime(int time)
	{
		string Rtime = AESPlayerPrefs.EncryptString(time.ToString());
		m_Remain_Time = Rtime;
	}
	
	public void DecRemainTime()
	{
		int time = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_Remain_Time)) ;
		time--;
		m_Remain_Time = AESPlayerPrefs.EncryptString(time.ToString());
	}
	
	
	public void SetRemainTimeValue(int time)
	{
		int Rtime = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_Remain_Time));
		
		// Floors at zero: 30 minus 45 gives 0.
		if( Rtime - time > 0)
		{
			Rtime -= time;	
		}
		else
		{
			Rtime = 0;
		}
		
		m_Remain_Time = AESPlayerPrefs.EncryptString(Rtime.ToString());
	}
	
	public void SetDailyBounsFree( bool isfree)
	{
		if(isfree)
		{
			m_bDailyBouns = AESPlayerPrefs.EncryptString("1");		
		}else
		{
			m_bDailyBouns = AESPlayerPrefs.EncryptString("0");	
		}
	}
	
	public bool GetDailyBounsFree()
	{
		string bFre = AESPlayerPrefs.DecryptString(m_bDailyBouns);
		if(bFre.Equals("1"))
		{
			return true;	
		}
		
		return false;
	}
	
	public void SetDailyBoundTime( int time)
	{
		m_iDailyTime = AESPlayerPrefs.EncryptString(time.ToString());
	}
	
	public int GetDailyBounsTime()
	{
		int time = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_iDailyTime));
		return time;
		}
	
	/// <summary>
	/// Levels 1 to 101 fall in stages of 10 and later levels in stages of 15 after 100. The first
	/// level of a stage counts as reached only once the previous stage's key box is open; until
	/// then the level before it is returned.
	/// </summary>
	public int GetCurrLevel()
	{
		int iLevel = 0;
		int iStageNo = 0;
		
		int iCurrLevel= GetLevel();
		
		if(iCurrLevel == 1)
		{
			return 1;
		}
		else if(iCurrLevel <= 101)
		{
			iStageNo = iCurrLevel/10; // 22/10 ==2; //17/10 ==1;
			
			// Example: level 21 is the first of stage 3, so it checks box 1 and returns 21 if
			// open, else 20; level 22 returns 22.
			if(iCurrLevel%10 ==1)
			{
				if(isKeyBoxOpen(iStageNo-1))
				{
					iLevel = iCurrLevel;	
				}
				else
				{
					iLevel = iCurrLevel-1;
				}
				
			}
			else
			{
				iLevel = iCurrLevel;
			}
		}
		else 
		{
			iCurrLevel -= 100;
			iStageNo = (iCurrLevel/15)+10;// (50/15) +10 = 13; // (61/15) + 10 =14
			
			// Levels 102 to 114 give 10 here, which is moved to 11 so the check uses box 10.
			if( iStageNo == 10) iStageNo = 11;
			
			// Example: level 116 becomes 16, stage 11, and 16 % 15 is 1, so box 10 decides between
			// 116 and 115; level 130 returns 130.
			if(iCurrLevel%15 ==1)
			{
				if(isKeyBoxOpen(iStageNo-1))
				{
					iLevel = iCurrLevel+100;
				}
				else
				{
					iLevel = iCurrLevel+99;
				}
				
			}
			else
			{
				iLevel = iCurrLevel+100;
			}
		}
		
		return iLevel;
	}
	
	/// <summary>
	/// Maps the stored level to a stage number with the same grouping as GetCurrLevel: stages 1 to
	/// 10 of 10 levels, then 15 levels each, and 47 from level 655 on.
	/// </summary>
	public int GetCurrStage()
	{
		int iLevel = 0;
		int iStageNo = 0;
		
		int iCurrLevel= GetLevel();
		int div =0;
		
		if(iCurrLevel == 1)
		{
			return 1;
		}
		else if(iCurrLevel < 655)
		{
			if(iCurrLevel <= 101)
			{
				div = iCurrLevel % 10;
				// Example: level 21 gives 3 if box 1 is open, else 2; level 20 gives 2; level 25
				// gives 3.
				if(div == 1)
				{
					iLevel = iCurrLevel/10;
					
					if(isKeyBoxOpen(iLevel-1) )
					{
						iStageNo = iLevel+1;		
					}
					else
					{
						iStageNo = iLevel;	
					}
					
				}
				else if(div == 0)
				{
					iStageNo = iCurrLevel/10;
				}
				else if(div != 1 && div != 0)
				{
					iStageNo = iCurrLevel/10 +1;
				}
			}
			else
			{
				iCurrLevel-=100;
				if(iCurrLevel == 1)
				return 11;
				// Example: level 116 becomes 16 with remainder 1, giving 12 if box 10 is open,
				// else 11; level 130 gives 12 and level 131 gives 13.
				div = iCurrLevel%15;
				
				if( div == 1 )
				{
					iLevel = (iCurrLevel/15 +10);
					
					if(isKeyBoxOpen(iLevel-1))
					{
						iStageNo = iLevel+1;	
					}
					else
					{
						iStageNo = iLevel;	
					}
				}
				else if( div == 0)
				{
					iStageNo = (iCurrLevel/15 +10);
				}else if(div != 1 && div !=0)
				{
					iStageNo = (iCurrLevel/15 +11);	
				}
			}
		}
		else
		{
			// Every level of 655 or above reports stage 47.
			iStageNo = 47;
		}
		
		return iStageNo;
	}
	
	/* Cheat define */
	
	public void SetLifeInc( int count)
	{
		// Adds with no floor or cap, so a negative count can leave lives below zero.
		int nlifeCnt = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_iLife));
		
		nlifeCnt += count;
		
		m_iLife= AESPlayerPrefs.EncryptString (nlifeCnt.ToString ());
	}
	
	public void SetLifeDec( int count)
	{
		int nlifeCnt = Convert.ToInt32(AESPlayerPrefs.DecryptString(m_iLife));
		
		// Floors at zero: 3 lives minus 5 gives 0.
		if(nlifeCnt- count >0)
		nlifeCnt -= count;
		else nlifeCnt = 0;
		
		m_iLife = AESPlayerPrefs.EncryptString (nlifeCnt.ToString ());
	}
	
	public void SetLevelScoreCheat( int level)
	{
		int iStage = 0;
		// Marks the profile with a separate Test_Cheat preference through AESPlayerPrefs.SetInt.
		AESPlayerPrefs.SetInt("Test_Cheat",1);
		m_iLevel = AESPlayerPrefs.EncryptString(level.ToString()); 
		// Every level before the target gets score 100000 and 3 stars, overwriting existing
		// entries and appending missing ones.
		for(int i =0; i < level-1; ++i)
		{
			if(m_Score.Count >= i+1)
			{
				m_Score[i] =AESPlayerPrefs.EncryptString("100000");
			}else
			{
				m_Score.Add(AESPlayerPrefs.EncryptString("100000"));
			}
			
			if(m_Star_Point.Count>= i+1)
			{
				m_Star_Point[i] = AESPlayerPrefs.EncryptString("3");
			}
			else
			{
				m_Star_Point.Add(AESPlayerPrefs.EncryptString("3"));
			}
		}
		
		// Counts the key boxes to open: level 130 gives 9 + 30/15 = 11 boxes, level 35 gives 35/10
		// - 1 = 2, and levels below 10 give zero or less, so none open.
		if( level > 100 )
		{
			iStage+=9;
			level-= 100;
			iStage+=(level/15);
		}
		else
		{
			iStage += (level/10 -1);
		}
		
		for(int i =0; i < iStage; ++i)
		{
			if(m_KeyBox.Count >= i+1)
			{
				m_KeyBox[i] = AESPlayerPrefs.EncryptString("4");	
			}
			else
			{
				m_KeyBox.Add(AESPlayerPrefs.EncryptString("4"));
			}
		}
		
		// Dragon levels come from m_StarPoint, which this method leaves unchanged.
		for(int i=0;i<6; ++i)
		{
			SetDragonLevelUp(i);
		}
		
		// Marks every existing in-game tutorial entry as seen.
		for(int i =0; i <InGame_Tutorial.Count;++i)
		{
			if(InGame_Tutorial.Count >= i+1)
			{
				InGame_Tutorial[i] = AESPlayerPrefs.EncryptString("1");	
			}
			else
			{
				InGame_Tutorial.Add(AESPlayerPrefs.EncryptString("1"));
			}
			}
	}
	
}
