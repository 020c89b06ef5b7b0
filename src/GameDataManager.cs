/*
 * Keeps the game's whole data set (player, stages, items, messages, treasure boxes, options, block
 * table, dragons and friends) in one object deserialized from XML, and serves it through a
 * singleton component that callers reach via PTR. Data enters through LoginLoadGameData, which
 * takes an XML string, or NoLoginLoadGameData, which uses a bundled resource plus the local save;
 * either one replaces the whole object. Nearly every other method is a getter or setter over that
 * object: numeric string fields are read with Convert.ToInt32 and numbers are written back as
 * strings. FirstInit must run before the stage helpers, which rebuild the goal list, the
 * pre-placed block table, a spare count and a dirt flag by splitting strings on '/' and '_'. Index
 * rules differ from method to method, since some take zero-based rows and some subtract 1 from a
 * one-based level, and friend pictures are downloaded by coroutines that paint them onto spawned
 * quads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using System;


/// <summary>
/// Derives from MonoBehaviour so it can sit on a scene object and run the picture-download
/// coroutines; apart from the stage helpers' lists and flags, its state lives in PD.
/// </summary>
public class GameDataManager : MonoBehaviour 
{
	#region 싱글톤 처리
	/// <summary>
	/// Cached instance, filled on the first read of PTR and reused afterwards.
	/// </summary>
	private static 	GameDataManager			m_Inst				= null;
	/// <summary>
	/// Looks for an existing component in the scene on first use and, if there is none, creates a
	/// GameObject named GameDataManager carrying a new one. GetCurrLevel and GetCurrStage go
	/// through PTR, so they read the singleton's data even when called on another instance.
	/// </summary>
	public static 	GameDataManager 		PTR
	{	
		get
		{								
			// The comparison uses Unity's overloaded equality, which treats a destroyed component
			// as null, so once the cached instance is destroyed the scene is searched again.
			if( null == m_Inst )
				m_Inst			= (GameDataManager)FindObjectOfType(typeof(GameDataManager));
						
			if( null == m_Inst ) 
			{
				GameObject 			NewObj	= new GameObject("GameDataManager");
									m_Inst	= NewObj.AddComponent< GameDataManager >();
			}

			return m_Inst;						
		}
	}
	#endregion 싱글톤 처리
	
	/// <summary>
	/// Root of all loaded data. It starts as an empty PIGDRAGON, so getters see its default fields
	/// until a load method replaces it as a whole.
	/// </summary>
	private 			PIGDRAGON					PD = new PIGDRAGON();	
	//게임클리어조건Block
	private List <GoalBlock>						m_GoalBlockData;
	//목표를 맞추었는가 체크ID
	private List <string>							m_GoalID;
	//게임클리어조건
	private GoalBlock 								m_goalBlock;
	//Dirt 등장 플래그
	private bool 									m_bisDirtFrame;
	/// <summary>
	/// Scratch total that GOALSCORE rebuilds from zero on every read; nothing else keeps it
	/// current.
	/// </summary>
	private int 									m_iGoalScore = 0;
	private string 									m_sGetStageStar = null;
	//게임 시작 전 만들어질 블락 데이터
	private Dictionary <string, int>				m_CreateBlockData;

    /// <summary>
    /// Set by SetStageCreateBlockData from the entry whose code is 0301; that entry goes here
    /// instead of into m_CreateBlockData. Reset to 0 at the start of each call.
    /// </summary>
    public int m_iFChance = 0;
	//친구 이미지 불러올 때 사용할것
	private Material 								Mat;
	private Texture2D 								Tex;	
    #region Property
    /// <summary>
    /// Returns the stored list itself rather than a copy, so callers see and share the goals that
    /// GetGameClearData builds.
    /// </summary>
    public List<GoalBlock> GOALBLOCK
    {
        get { return m_GoalBlockData; }
    }
    /// <summary>
    /// Goal block ids collected by GetGameClearData. Each id appears once, and the list is emptied
    /// only by GetGameClearData_Delete.
    /// </summary>
    public List<string> CLEARID
    {
        get { return m_GoalID; }
    }
    /// <summary>
    /// Code-to-count table built by SetStageCreateBlockData; this is the live dictionary, not a
    /// snapshot.
    /// </summary>
    public Dictionary<string,int> CREATEMAPDATA
    {
        get { return m_CreateBlockData; }
    }

    /// <summary>
    /// Scores each goal unit at 1000. For example, goals 0101_20 and 0102_15 give (20 + 15) × 1000
    /// = 35000. m_GoalBlockData must exist, which means FirstInit has already run.
    /// </summary>
    public int GOALSCORE
    {
        get
        {
            m_iGoalScore = 0;

            for (int n = 0; n < m_GoalBlockData.Count; n++)
            {
                m_iGoalScore += m_GoalBlockData[n].m_iGoalCnt * 1000;
            }
            return m_iGoalScore;
        }
    }
    /// <summary>
    /// Raised by SetStageDirtFrame and lowered only by ResetStageDirtFrame.
    /// </summary>
    public bool ISDIRT
    {
        get
        {
            return m_bisDirtFrame;
        }
    }
    #endregion

    /// <summary>
    /// Creates the three stage containers. Every stage helper that clears or fills them needs this
    /// to have run first, or it hits a null reference. Calling it again replaces the containers,
    /// and callers holding the old ones through GOALBLOCK, CLEARID or CREATEMAPDATA keep the stale
    /// objects.
    /// </summary>
    public void FirstInit()
    {
        m_GoalBlockData		= new List<GoalBlock>();
		m_GoalID			= new List<string>();
		m_CreateBlockData	= new Dictionary<string,int>(); 
    }

    
    /// <summary>
    /// Replaces PD entirely with the parsed server XML, so any local edits made through the setters
    /// are discarded. Text that does not match the PIGDRAGON layout makes XmlSerializer throw
    /// InvalidOperationException.
    /// </summary>
    public void LoginLoadGameData(string Data)
    {       
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(PIGDRAGON));        
        StringReader Sr = new StringReader(Data);
        XmlTextReader Xr = new XmlTextReader(Sr);        
        // With no resolver, the reader does not fetch external resources such as DTDs that the
        // text refers to.
        Xr.XmlResolver = null;
        PD = (PIGDRAGON)xmlSerializer.Deserialize(Xr);        
    }
    //로그인을 못할경우
    public void NoLoginLoadGameData()
    {
        // Offline path. It loads the existing local save, or writes a fresh one when none exists,
        // so LocalDataManager.PTR.Data holds a level before the scene choice below.
        if (FileIO.IsLocalFileExist("LocalData.dat"))
        {
            LocalDataManager.PTR.LoadLocalData();
        }
        else
        {
            LocalDataManager.PTR.SaveLocalData();
        }
                
        // The offline data set comes from the TextAsset named GameData in Resources.
        // Resources.Load returns null when no such asset exists, and reading bytes from null then
        // throws.
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(PIGDRAGON));
        TextAsset MemoryText = Resources.Load("GameData") as TextAsset;
        MemoryStream Ms = new MemoryStream(MemoryText.bytes);
        PD = (PIGDRAGON)xmlSerializer.Deserialize(Ms);

        // The scene is chosen from the local save's level, not from PD.game_level. Level 1 marks
        // the intro as shown and opens the intro scene; any other level opens the lobby.
        if (1 == LocalDataManager.PTR.Data.GetLevel())
        {
             LocalDataManager.PTR.Data.SetIntro();
             Main.PTR.ChangeGameStatus(IntroScene.OBJ);
        }
        else
        {
            Main.PTR.ChangeGameStatus(LobbyScene.OBJ);               
        }
    }

	#region Block 관련 IID 체크.
	/// <summary>
	/// Builds a NormalBlock from the block-table row that GetBlockBIDByCode picks for the code; for
	/// example, "0102" reads row 3. Table columns are converted to int and back to text, and fields
	/// that are not in the table start at "0". An unknown code maps to -1, which is not a valid
	/// row.
	/// </summary>
	public CBlock GetBlockData(string code)
  	{
		CBlock newBlock	= new NormalBlock();

		// bid comes from the row's own bid column, which need not equal the row position used to
		// find it.
		newBlock.bid			= GetBlockBID(GetBlockBIDByCode(code)).ToString();
		newBlock.code			= code;
		newBlock.name			= GetBlockName(GetBlockBIDByCode(code));
		newBlock.goal_enable		= GetBlockGoalEnable(GetBlockBIDByCode(code)).ToString();
		newBlock.spill_enable		= GetBlockSpillEnable(GetBlockBIDByCode(code)).ToString();
		newBlock.random_enable		= GetBlockRandomEnable(GetBlockBIDByCode(code)).ToString();
		newBlock.fix_enable		= GetBlockFixEnable(GetBlockBIDByCode(code)).ToString();
		newBlock.obstacle		= GetBlockObstacle(GetBlockBIDByCode(code)).ToString();
		// These per-instance fields are not in the block table, so every new block starts them at
		// "0".
		newBlock.delete_way		= "0";
		newBlock.phase			= "0";
		newBlock.phase_code		= "0";
		newBlock.reiteration		= "0";
		newBlock.create_enable		= GetBlockCreateEnable(GetBlockBIDByCode(code)).ToString();
		newBlock.set_enable		= GetBlockSetEnable(GetBlockBIDByCode(code)).ToString();
		newBlock.is_blockFrame		="0";			
		newBlock.iid_1			= GetBlockIID_1(GetBlockBIDByCode(code)).ToString();
		newBlock.iid_2			= GetBlockIID_2(GetBlockBIDByCode(code)).ToString();
		newBlock.iid_3			= GetBlockIID_3(GetBlockBIDByCode(code)).ToString();
		newBlock.iid_4			= GetBlockIID_4(GetBlockBIDByCode(code)).ToString();
		newBlock.iid_5			= GetBlockIID_5(GetBlockBIDByCode(code)).ToString();
		newBlock.iid_6			= GetBlockIID_6(GetBlockBIDByCode(code)).ToString();
		newBlock.iid_12			= GetBlockIID_12(GetBlockBIDByCode(code)).ToString();
		newBlock.is_surround		="0";
		newBlock.shuffle_enable		= GetBlockShuffleEnable(GetBlockBIDByCode(code)).ToString();
		newBlock.dp_idx			="0";

		return newBlock;
	}
	/// <summary>
	/// Fills a BlockFrame with the same row lookup and the same field values as GetBlockData; only
	/// the object type differs, so a change to one usually belongs in the other.
	/// </summary>
	public BlockFrame GetFrameData(string code)
	{
		BlockFrame newFrame = new BlockFrame();
		
		newFrame.bid			= GetBlockBID(GetBlockBIDByCode(code)).ToString();
		newFrame.code			= code;
		newFrame.name			= GetBlockName(GetBlockBIDByCode(code));
		newFrame.goal_enable		= GetBlockGoalEnable(GetBlockBIDByCode(code)).ToString();
		newFrame.spill_enable		= GetBlockSpillEnable(GetBlockBIDByCode(code)).ToString();
		newFrame.random_enable		= GetBlockRandomEnable(GetBlockBIDByCode(code)).ToString();
		newFrame.fix_enable		= GetBlockFixEnable(GetBlockBIDByCode(code)).ToString();
		newFrame.obstacle		= GetBlockObstacle(GetBlockBIDByCode(code)).ToString();
		newFrame.delete_way		="0";
		newFrame.phase			="0";
		newFrame.phase_code		="0";
		newFrame.reiteration		="0";
		newFrame.create_enable		= GetBlockCreateEnable(GetBlockBIDByCode(code)).ToString();
		newFrame.set_enable		= GetBlockSetEnable(GetBlockBIDByCode(code)).ToString();
		newFrame.is_blockFrame		="0";			
		newFrame.iid_1			= GetBlockIID_1(GetBlockBIDByCode(code)).ToString();
		newFrame.iid_2			= GetBlockIID_2(GetBlockBIDByCode(code)).ToString();
		newFrame.iid_3			= GetBlockIID_3(GetBlockBIDByCode(code)).ToString();
		newFrame.iid_4			= GetBlockIID_4(GetBlockBIDByCode(code)).ToString();
		newFrame.iid_5			= GetBlockIID_5(GetBlockBIDByCode(code)).ToString();
		newFrame.iid_6			= GetBlockIID_6(GetBlockBIDByCode(code)).ToString();
		newFrame.iid_12			= GetBlockIID_12(GetBlockBIDByCode(code)).ToString();
		newFrame.is_surround		="0";		
		newFrame.shuffle_enable		= GetBlockShuffleEnable(GetBlockBIDByCode(code)).ToString();
		newFrame.dp_idx			="0";

		return newFrame;
	}
	#endregion

    // 게임 플레이시 초기에 깔릴 블락 데이터((ex 0101_117))
    #region Stage 관련
    public void SetStageCreateBlockData(int level)
    {
        // Both outputs are cleared first so nothing from a previous stage carries over.
        m_iFChance = 0;
		m_CreateBlockData.Clear();		

		// level is one-based, and GetGameCreateBlock indexes rows directly, hence the -1. For
		// example, "0101_117/0301_2/" splits into "0101_117", "0301_2" and a trailing empty entry,
		// which gives {0101: 117}, m_iFChance = 2, and a skipped empty entry.
		string[] Temp = GetGameCreateBlock(level - 1).Split('/');

		string[] Temp1;		
				
		foreach (string i in Temp)
		{
			if (i == string.Empty)
				continue;

			// Each non-empty entry needs a '_' followed by an integer. A missing count throws
			// IndexOutOfRangeException, and non-numeric text throws FormatException.
			Temp1 = i.Split('_');

            if (Temp1[0].Equals("0301"))
            {
                m_iFChance = System.Convert.ToInt32(Temp1[1]);
            }
            else
            {
                // Dictionary.Add throws ArgumentException if the same code appears twice in one
                // stage string.
                m_CreateBlockData.Add(Temp1[0], System.Convert.ToInt32(Temp1[1]));
            }
		}				
	}

	//무브의 카운트가 고정이면 MapDataManager에 있는No. 에서 이걸 돌게 만들었음
	//무브의 카운트에 수식이 있으면 여기에서 돌리고 적용할 것.
	//index 는 Stage Index 값(Stage.xml 에 있는 값)을 받아옴
	public void SetMapMoveCnt(int level)
	{
		int iCnt = 0;
		// level is one-based; GetGameMoveCount subtracts 1 itself.
		iCnt = GetGameMoveCount(level);
        // While the first stage item is active the player gets two extra moves; for example, 25
        // moves in the table become 27.
        if (PlayerManager.PTR.m_bStageItem_1)
        {
            PlayerManager.PTR.m_iMoveCnt = iCnt + 2;
        }
        else
        {
            PlayerManager.PTR.m_iMoveCnt = iCnt;
        }
        
	}

	public void ResetStageMapData()
	{
		// Clears only the block table; m_iFChance keeps its value until the next
		// SetStageCreateBlockData call.
		m_CreateBlockData.Clear ();
	}
    #endregion

    #region 친구 이미지 처리
    /// <summary>
    /// Returns the quad at once and paints it later, when the download finishes. Until then it
    /// shows the prefab's own material. The prefab must exist at Prefab/QuadMesh/QuadMesh.
    /// </summary>
    public GameObject CreateFriendImg(string path, GameObject parent, Vector3 Pos, Vector3 size)
    {

        string Temppath = string.Empty;
        GameObject image = Resources.Load("Prefab/QuadMesh/QuadMesh") as GameObject;

        GameObject imgQuad = Instantiate(image,
                                                    Vector3.zero,
                                                    Quaternion.identity) as GameObject;
        imgQuad.name = "Key_Friend";
        // The object is parented before scale and position are set, so both values are taken
        // relative to the parent.
        imgQuad.transform.parent = parent.transform;
        imgQuad.transform.localScale = size;
        imgQuad.transform.localPosition = Pos;

        // URLs stored in the XML keep the escaped "&amp;". Unescaping it restores the real query
        // string.
        Temppath = path.Replace("&amp;", "&");
        // The coroutine runs on this manager, not on the quad. Disabling or destroying the manager
        // stops pending downloads, while destroying the quad is caught inside GetImage.
        StartCoroutine(GetImage(Temppath, imgQuad));

        return imgQuad;
    }



    public void CreateFriendImg2(string path, GameObject GO)
    {
        // Same download as CreateFriendImg, but painted onto a caller-supplied object, which needs
        // a MeshRenderer.
        string Temppath = path.Replace("&amp;", "&");
        StartCoroutine(GetImage(Temppath, GO));
    }

    /// <summary>
    /// Waits for the request, stops if the target has been destroyed or the path is empty, paints
    /// the fallback material on a download error, and otherwise builds a fresh material around the
    /// downloaded texture.
    /// </summary>
    IEnumerator GetImage(string Path, GameObject GO)
    {
        WWW www = new WWW(Path);
        // Yielding a WWW suspends the coroutine until the request completes, whether it succeeds
        // or fails.
        yield return www;

        // The target may have been destroyed during the wait; Unity's null check catches this, and
        // the coroutine ends without painting.
        if (null == GO)
            yield break;


        // An empty path is detected only after the request has run, and nothing is painted in that
        // case.
        if (Path.Equals(string.Empty))
        {
            yield break;
        }

        // On failure the shared fallback asset is assigned through sharedMaterial, so no
        // per-object material is created.
        if (!string.IsNullOrEmpty(www.error))
        {
            Mat = Resources.Load("Image/BG_Lobby/NoFriend") as Material;
            GO.GetComponent<MeshRenderer>().sharedMaterial = Mat;
        }
        else
        {
            //Image를 생성할때 크기는 이미지 파일의 크기와 같은 크기로 Texture2D 객체를 생성한다. 
            //만일 이미지 파일과 같은 크기를 지정하지 않을경우 원본 이미지가 잘려서 출력된다. 
            Tex = new Texture2D(50, 50, TextureFormat.RGBA32, false);

            //RGBA32포맷으로 만든 Texture2D 객체에 LoadImage()를 이용하여 PNG파일을 읽어들인다. 
            //이 때 PNG 파일이 내부적으로 Alpha Channel을 가지고 있었으면 결과로 출력되는 
            //Texture2D 객체에는 Alpha값이 Set된 상태가 된다. 

            Tex = www.texture;
            
            // The texture is encoded to PNG and loaded back from those bytes. LoadImage returns
            // false when the bytes cannot be decoded, and then the object keeps its current look.
            byte[] EncodingData = Tex.EncodeToPNG();
            if (Tex.LoadImage(EncodingData))
            {
                // Each successful download creates its own material and assigns it through
                // material, giving that renderer a private instance. The Mat and Tex fields are
                // shared by all coroutines and hold only the latest picture.
                Mat = new Material(Shader.Find("tk2d/BlendVertexColor"));
                Mat.name = "Sprite";
                Mat.mainTexture = Tex;
                GO.GetComponent<MeshRenderer>().material = Mat;
            }
        }
    }
    #endregion


    #region FirstConnect

    #region 파워소스기 관련
    #region _ 플레이어
    public string GetPlayerMID()
    {
        return PD.mid;
    }

    public string GetPlayerUID()
    {
        return PD.uid;
    }

    //리얼 레벨을 같이 쓰는 곳 -_-;;...
    //.....-_-ㅋ 뭐라는건지 구분하자, 게임레벨이랑 리얼 레벨을
    public int GetPlayerGameLevel()
    {
        // Caps the level for display and stage maths: anything above 655 reads as 656, so 700
        // gives 656. GetCurrLevel lowers 656 to 655, and GetCurrStage maps it to 47.
        int Level = System.Convert.ToInt32(PD.game_level);

        if (Level > 655)
            Level = 656;

        return Level;
    }

    /// <summary>
    /// Uncapped value of the same field, for callers that need the stored level.
    /// </summary>
    public int GetPlayerRealGameLevel()
    {
        int Level = System.Convert.ToInt32(PD.game_level);
        return Level;
    }

    /// <summary>
    /// As with the other numeric getters, a null field reads as 0 through Convert.ToInt32, and
    /// non-numeric text throws FormatException.
    /// </summary>
    public int GetPlayerStarPoint()
    {
        return System.Convert.ToInt32(PD.star_point);
    }
    /// <summary>
    /// The numbered getters read the star fields by suffix (_1 reads 0101 and so on up to _6 and
    /// 0106); GetPlayerStarTypeCnt maps them to star types in a different order.
    /// </summary>
    public int GetPlayerStarPoint_1()
    {
        return System.Convert.ToInt32(PD.star_point_0101);
    }

    public int GetPlayerStarPoint_2()
    {
        return System.Convert.ToInt32(PD.star_point_0102);
    }

    public int GetPlayerStarPoint_3()
    {
        return System.Convert.ToInt32(PD.star_point_0103);
    }

    public int GetPlayerStarPoint_4()
    {
        return System.Convert.ToInt32(PD.star_point_0104);
    }

    public int GetPlayerStarPoint_5()
    {
        return System.Convert.ToInt32(PD.star_point_0105);
    }

    public int GetPlayerStarPoint_6()
    {
        return System.Convert.ToInt32(PD.star_point_0106);
    }

    public int GetPlayerCoin()
    {
        return System.Convert.ToInt32(PD.coin);
    }

    public int GetPlayerCredit()
    {
        return System.Convert.ToInt32(PD.credit);
    }

    public int GetPlayerLife()
    {
        return System.Convert.ToInt32(PD.life);
    }

    public int GetPlayerMaxLife()
    {
        return System.Convert.ToInt32(PD.max_life);
    }

    public string GetPlayerFName()
    {
        return PD.fb_fname;

    }

    public string GetPlayerName()
    {
        return PD.fb_name;
    }

    public string GetPlayerImgSrc()
    {
        return PD.fb_imgsrc;
    }

    public int GetPlayerLevelZone()
    {
        return System.Convert.ToInt32(PD.level_zone);
    }

    public int GetPlayerXMasEventValue()
    {
        // A positive value is the time left in the event; SetPlayerXMasEventValue writes "0"
        // locally.
        return System.Convert.ToInt32(PD.xmas_event_left_time);
    }

    public void SetPlayerXMasEventValue()
    {
        PD.xmas_event_left_time = "0";
    }

    public int GetPlayerNewYearEventValue()
    {
        // The null test is needed because Convert.ToInt32 would turn null into 0; here -1 marks a
        // missing field and 0 means a stored zero.
        if (PD.new_year_event_left_time != null)
        {
            return System.Convert.ToInt32(PD.new_year_event_left_time);
        }
        else
            return -1;
    }

    public void SetPlayerNewYearEventValue()
    {
        PD.new_year_event_left_time = "0";
    }

    //일일 보너스 수령 했는지, dailyspin 0==  가능, 1== 받았어용
    public string GetPlayerDailySpin()
    {
        return PD.dailyspin;
    }

    public void ChangePlayerDailySpin()
    {
        // Writes only the in-memory copy; whatever stored the server's value is not touched here.
        PD.dailyspin = "0";
    }

    public int GetPlayerDailySpin_int()
    {
        return System.Convert.ToInt32(PD.dailyspin);
    }

    public int GetPlayerDailySpinLeftTime()
    {
        // Remaining time for the daily spin as stored, converted like the other numeric fields.
        return System.Convert.ToInt32(PD.dailyspin_leftTime);
    }

    public void SetPlayerDailyBounsData(XML_DailyReward[] Data)
    {
        // Only the reward array is swapped, so m_DailyBonusInfo must already exist.
        PD.m_DailyBonusInfo.m_DailyReward = null;
        PD.m_DailyBonusInfo.m_DailyReward = Data;
    }

    /// <summary>
    /// Maps STAR_TYPE to the star fields: NORMAL reads _1, ICE _2, FIRE _3, SKY _6, NATURE _4 and
    /// GOLD _5. Any other value falls back to _1.
    /// </summary>
    public int GetPlayerStarTypeCnt(int startype)
    {
        int result = 0;
        switch (startype)
        {
            case (int)STAR_TYPE.NORMAL:
                {
                    result = GetPlayerStarPoint_1();
                }
                break;
            case (int)STAR_TYPE.ICE:
                {
                    result = GetPlayerStarPoint_2();
                }
                break;
            case (int)STAR_TYPE.FIRE:
                {
                    result = GetPlayerStarPoint_3();
                }
                break;
            case (int)STAR_TYPE.SKY:
                {
                    result = GetPlayerStarPoint_6();
                }
                break;
            case (int)STAR_TYPE.NATURE:
                {
                    result = GetPlayerStarPoint_4();
                }
                break;
            case (int)STAR_TYPE.GOLD:
                {
                    result = GetPlayerStarPoint_5();
                }
                break;
            default:
                {
                    result = GetPlayerStarPoint_1();
                }
                break;
        }

        return result;
    }

    /// <summary>
    /// Code form of the same mapping. "0101" to "0103" read their own fields, but "0104" reads the
    /// 0106 field, "0105" the 0104 field and "0106" the 0105 field. Unknown codes fall back to
    /// 0101.
    /// </summary>
    public int GetPlayerStarTypeCnt(string code)
    {
        int result = 0;
        switch (code)
        {
            case "0101":
                {
                    result = GetPlayerStarPoint_1();                    
                }
                break;
            case "0102":
                {
                    result = GetPlayerStarPoint_2();
                }
                break;
            case "0103":
                {
                    result = GetPlayerStarPoint_3();
                }
                break;
            case "0104":
                {
                    result = GetPlayerStarPoint_6();
                }
                break;
            case "0105":
                {
                    result = GetPlayerStarPoint_4();
                }
                break;
            case "0106":
                {
                    result = GetPlayerStarPoint_5();
                }
                break;
            default:
                {
                    result = GetPlayerStarPoint_1();
                }
                break;
        }

        return result;
    }
    #endregion _플레이어

    #region _ Game
    /// <summary>
    /// Turns the capped game level into the level to report, stepping back by one when the level
    /// opens a new block and that block's treasure box is not open. Up to 101, blocks are ten
    /// levels long. Past 101 they are fifteen levels long and are numbered from box 10 upward.
    /// </summary>
    public int GetCurrLevel()
    {
        int value = 0;
        int Level = 0;
        int UpdateValue = 0;
        int _CurrLevel = PTR.GetPlayerGameLevel();      //클라이언트 측에서 가지고 있는 현재 레벨

        #region 업데이트 값 체크
        // Level 1 returns at once, so no box check is made for it.
        if (_CurrLevel == 1)
        {
            return 1;
        } 
        
        // Only 656 can reach this step, because GetPlayerGameLevel caps there, and it becomes 655.
        if (_CurrLevel > 655) //클라이언트에서 가지고 있는 레벨이 서버 체크 레벨보다 클 경우 업데이트 값 조정
        {
            _CurrLevel = 655; 
        } 
        
        if (_CurrLevel <= 101) //보물 상자의 키 값 필요 계산
        {
            // Integer division gives the block; the box that guards a level ending in 1 is that
            // block minus one.
            Level = _CurrLevel / 10;

            if (_CurrLevel % 10 == 1)
            {                
                // For example, 21 gives Level 2 and checks box 1: an open box returns 21, a closed
                // one 20. A level such as 57 returns unchanged.
                if (PTR.GetTBoxKeyOpened(Level - 1)) // 20/10 = 2 상자는 1, 41/10 = 4 상자는 3, 61/10 = 6 상자는 5, 81/10 = 8 상자는 7, 101/10 = 10 상자는 9
                {
                    UpdateValue = _CurrLevel;
                }
                else // 21 경우 1단계가 아직 미오픈 상태
                {
                    UpdateValue = _CurrLevel - 1;
                }
            }
            else
            {
                UpdateValue = _CurrLevel;
            }
        }
        else
        {
            #region 101스테이지 이후 추가된 스테이지 작업 부터 암호화 기준을 하나 낮추고... //100씩 더해주려고
            // Levels past 101 are measured from 100, so 131 becomes 31 here and 100 is added back
            // at the end.
            _CurrLevel = _CurrLevel - 100;

            // For example, 31 / 15 + 10 = 12, so level 131 checks box 11.
            Level = _CurrLevel / 15 + 10; // 16/15 = 1, 31/15 = 2, 46/15 = 3 ...

            if(Level == 10)
                Level = 11;
            #endregion
                            

            // For example, level 131: box 11 open returns 131, closed returns 130. Level 116
            // leaves 16, which is 1 modulo 15, and checks box 10.
            if (_CurrLevel % 15 == 1) // 1,31,46
            {
                if (PTR.GetTBoxKeyOpened(Level-1)) // 16/15 = 1+10 = 11상자는 0, 31/15 = 2+10 = 12상자는 2, 46/15 = 3+10 = 13상자는 3
                {
                    UpdateValue = _CurrLevel + 100;
                }
                else // 16, 31 : 31 의 경우 13상자 미오픈 31-15 값으로
                {
                    UpdateValue = _CurrLevel + 99;  
                }
            }
            else // 업데이트 갱신 값으로
            {
                UpdateValue = _CurrLevel + 100;
            }
        }
        #endregion

        value = UpdateValue;
        return value;
    }

    /// <summary>
    /// Turns the capped game level into a stage number using the same blocks as GetCurrLevel: one
    /// stage per ten levels up to 101 and one per fifteen after that. The first level of a block
    /// counts toward the next stage only when the previous box is open.
    /// </summary>
    public int GetCurrStage()
    {
        int value = 0;
        int Level = 0;
        int Level2 = 0;

        int UpdateValue = 0;

        int _CurrLevel = PTR.GetPlayerGameLevel();

        if(_CurrLevel == 1){
            return 1;
        }
        else if (_CurrLevel <= 655)
        {
            if (_CurrLevel <= 101)
            {
                // For example, 20 gives stage 2, 25 gives 3, and 21 gives 3 when box 1 is open and
                // 2 when it is closed.
                Level2 = _CurrLevel % 10;
                if (Level2 == 1)
                {
                    Level = _CurrLevel / 10;

                    if (PTR.GetTBoxKeyOpened(Level - 1))
                        UpdateValue = Level + 1;
                    else
                        UpdateValue = Level;
                }
                else if (Level2 == 0)
                {
                    UpdateValue = _CurrLevel / 10;
                }
                else if (Level2 != 0 && Level2 != 1)
                {
                    UpdateValue = _CurrLevel / 10 + 1;
                }
            }
            else
            {
                // Levels past 101 are counted from 100; for example, 115 becomes 15, which is 0
                // modulo 15 and gives 15 / 15 + 10 = 11.
                _CurrLevel = _CurrLevel - 100;

                if (_CurrLevel == 1)
                {
                    return 11;
                }


                Level2 = _CurrLevel % 15;
                if (Level2 == 1)
                {
                    // For example, 116 becomes 16 and gives Level 11, so box 10 open returns 12
                    // and closed returns 11. A level like 120 gives 20 / 15 + 11 = 12.
                    Level = _CurrLevel / 15 + 10;

                    if (PTR.GetTBoxKeyOpened(Level - 1))
                        UpdateValue = Level + 1;
                    else
                        UpdateValue = Level;
                }
                else if (Level2 == 0)
                {
                    UpdateValue = _CurrLevel / 15 + 10;
                }
                else if (Level2 != 0 && Level2 != 1)
                {
                    UpdateValue = _CurrLevel / 15 + 11;
                }
            }
        }
        else
        {
            // Only 656 reaches this branch, because of the cap in GetPlayerGameLevel.
            UpdateValue = 47;
        }

        value = UpdateValue;
        return value;
    }

    /// <summary>
    /// Adds to the current coins despite its name, just as SetPlayerCoinAdd does. For example, 120
    /// stored plus 30 stores "150".
    /// </summary>
    public void SetPlayerCoin(int Coin) //Stage 내에서 코인 습득시 추가
    {
        int tempcoin = GetPlayerCoin() + Coin;
        PD.coin = tempcoin.ToString();
    }

    /// <summary>
    /// Overwrites the coin text exactly as given, without any numeric check.
    /// </summary>
    public void SetPlayerStaticCoin(string coin) //서버로부터 코인값 갱신
    {
        PD.coin = coin;
    }

    public void SetPlayerStaticCoin(int Coin) //서버로부터 코인값 갱신
    {
        PD.coin = Coin.ToString();
    }

    public void SetPlayerMaxLife(string life)
    {         
        PD.max_life = life;    
    }

    /// <summary>
    /// The raw text is stored; capping happens only when GetPlayerGameLevel reads it.
    /// </summary>
    public void SetPlayerLevel(string level)
    {
        PD.game_level = level;    
    }
    
    public void SetPlayerCredit(string credit) //서버로부터 보석갱신
    {
        PD.credit = credit;    
    }

    public void SetPlayerCredit(int credit) //서버로부터 보석갱신
    {
        string str = credit.ToString();
        PD.credit = str;
    }
    public void SetPlayerStaticLife(string life)
    {
        PD.life = life;
    }
    public void SetPlayerStaticLife(int life)
    {
        string str = life.ToString();
        PD.life = str;
    }

    //DetailBox에서 큐비네가 라이프를 제공함 라이프+1
    public void SetPlayerLifeAdd(int count)    
    {
        // A negative count subtracts. The result is not limited to zero or to max_life.
        int Life = System.Convert.ToInt32(PD.life);
        Life += count;

        PD.life = Life.ToString();
    }


    public void SetPlayerCoinAdd(int count)    
    {
        // Same add-and-store pattern as SetPlayerCoin.
        int Coin = System.Convert.ToInt32(PD.coin);
        Coin += count;

        PD.coin = Coin.ToString();
    }

    public void SetPlayerJewelAdd(int count)    
    {
        // Gems are kept in the credit field, the same one GetPlayerCredit and SetPlayerCredit use.
        int Jewel = System.Convert.ToInt32(PD.credit);
        Jewel += count;

        PD.credit = Jewel.ToString();
    }


    


    /// <summary>
    /// Stores each value as given. The parameters follow the field suffixes, not the type order of
    /// GetPlayerStarTypeCnt.
    /// </summary>
    public void SetPlayerStarPoint(string sp, string sp_0101, string sp_0102, string sp_0103, string sp_0104, string sp_0105, string sp_0106)
    {
        PD.star_point       = sp;

        PD.star_point_0101  = sp_0101;
        PD.star_point_0102  = sp_0102;
        PD.star_point_0103  = sp_0103;
        PD.star_point_0104  = sp_0104;
        PD.star_point_0105  = sp_0105;
        PD.star_point_0106  = sp_0106; 
    }

    #endregion _game

    #endregion 파워소스기 관련

    #region _ Daily Bonus
    // Roulette reward: kind and resource as Parse_Daily_Roulette_Event numbers them, local item slot
    public enum m_iItemRewardType { NONE, PAYMENT, ITEM }
    /// <summary>
    /// Enum values follow declaration order from 0, so LIFE is 1, GEM 2 and COIN 3. Reordering the
    /// members changes the numbers they stand for.
    /// </summary>
    public enum m_iPaymentResourceType { NONE, LIFE, GEM, COIN }
    /// <summary>
    /// BIG_DROP is 0, ANCIENT_SPOON 1 and USED_STRAW 2, in declaration order.
    /// </summary>
    public enum m_iShopIndex { BIG_DROP, ANCIENT_SPOON, USED_STRAW }
    /// <summary>
    /// Returns -1 when the bonus block is missing or its reward array is empty. Otherwise index
    /// must be below the array length, because only emptiness is checked.
    /// </summary>
    public int GetDailyBounsID(int index)
    {
        if (PD.m_DailyBonusInfo != null)
        {
            if (PD.m_DailyBonusInfo.m_DailyReward.Length > 0)
            {
                return System.Convert.ToInt32(PD.m_DailyBonusInfo.m_DailyReward[index].rid);
            }
            else
                return -1;
        }
        return -1;
    }

    public string GetDailyBounsType(int index)
    {
        // Text version of the same guard; the empty string stands for no data.
        if (PD.m_DailyBonusInfo != null)
        {
            if (PD.m_DailyBonusInfo.m_DailyReward.Length > 0)
            {
                return PD.m_DailyBonusInfo.m_DailyReward[index].r_type;
            }
            else
                return string.Empty;
        }
        return string.Empty;
    }

    public int GetDailyBounsIndex(int index)
    {
        if (PD.m_DailyBonusInfo != null)
        {
            if (PD.m_DailyBonusInfo.m_DailyReward.Length > 0)
            {
                return System.Convert.ToInt32(PD.m_DailyBonusInfo.m_DailyReward[index].r_index);
            }
            else
                return -1;
        }
        return -1;

    }

    public int GetDailyBounsAmount(int index)
    {
        if (PD.m_DailyBonusInfo != null)
        {
            if (PD.m_DailyBonusInfo.m_DailyReward.Length > 0)
            {
                return System.Convert.ToInt32(PD.m_DailyBonusInfo.m_DailyReward[index].r_amount);
            }
            else
                return -1;
        }
        return -1;

    }
    #endregion _Daily Bonus

    #region _ Game
    /// <summary>
    /// GetGameGID, GetGameLevel, GetGameGoalBlock, GetGameCreateBlock, GetGameUsePig and the reward
    /// getters take a zero-based row. The insert-block, insert-frame, insert-cover, star-type and
    /// move-count getters subtract 1, so they take a one-based level.
    /// </summary>
    public int GetGameGID(int index)
    {
        return System.Convert.ToInt32(PD.m_GameInfo.m_game[index].gid);
    }

    public int GetGameLevel(int index)
    {
        return System.Convert.ToInt32(PD.m_GameInfo.m_game[index].game_level);
    }

    public string GetGameInsertBlock(int index)
    {
        // One-based: level 1 reads row 0.
        return PD.m_GameInfo.m_game[index - 1].map_insert_block;
    }

    public string GetGameInsertFrame(int index)
    {
        return PD.m_GameInfo.m_game[index - 1].map_insert_block_frame;
    }

    public string GetGameInsertCover(int index)
    {
        return PD.m_GameInfo.m_game[index - 1].map_insert_block_cover;
    }

    public string GetGameGoalBlock(int index)
    {
        return PD.m_GameInfo.m_game[index].goal_block;
    }

    public string GetGameCreateBlock(int index)
    {
        return PD.m_GameInfo.m_game[index].create_block;
    }

    //pig 사용 여부 
    //판별은 맵 팩토리에서...
    public bool GetGameUsePig(int index)
    {
        // Only the exact text "1" counts as true.
        if (PD.m_GameInfo.m_game[index].is_pig_use.Equals("1"))
            return true;
        return false;
    }



    public string GetGameStarType(int index)
    {
        return PD.m_GameInfo.m_game[index - 1].star_type;
    }

    public int GetGameMoveCount(int index)
    {
        // One-based like the insert getters; SetMapMoveCnt relies on this.
        return System.Convert.ToInt32(PD.m_GameInfo.m_game[index - 1].move_count);
    }

    public int GetGameRewardType(int index)
    {
        return System.Convert.ToInt32(PD.m_GameInfo.m_game[index].reward_type);
    }

    public int GetGameRewardID(int index)
    {
        return System.Convert.ToInt32(PD.m_GameInfo.m_game[index].reward_id);
    }
    
    public int GetGameRewardValue(int index)
    {
        return System.Convert.ToInt32(PD.m_GameInfo.m_game[index].reward_value);
    }

    #region Game Clear 관련
    //클리어 조건에 대한 SttageIndex (게임레벨) 넘겨주면됨
    public void GetGameClearData(int index)
    {
        // Clears the goal list but not m_GoalID, so ids from earlier stages stay until
        // GetGameClearData_Delete runs.
        m_GoalBlockData.Clear();

        string[] Temp;
        string[] Temp2;

        // index is one-based. For example, "0101_20/0103_5" yields two goals, with targets 20 and
        // 5 and current counts 0, and adds 0101 and 0103 to m_GoalID.
        string temp = GetGameGoalBlock(index - 1);


        Temp = temp.Split('/');

        GoalBlock newGoal;

        foreach (string i in Temp)
        {
            newGoal = new GoalBlock();

            if (i == string.Empty)
                continue;

            Temp2 = i.Split('_');

            newGoal.BlockID = Temp2[0];
            // The Contains check keeps ids unique, but a repeated id still adds a second goal
            // entry to m_GoalBlockData.
            if (!m_GoalID.Contains(Temp2[0]))
            {
                m_GoalID.Add(Temp2[0]);
            }

            newGoal.m_iGoalCnt = System.Convert.ToInt32(Temp2[1]);
            newGoal.m_iCurrCnt = 0;

            m_GoalBlockData.Add(newGoal);
        }
    }


    public void GetGameClearData_Delete()
    {
        m_GoalBlockData.Clear();
        // Clears both goal structures; this is the only place that empties m_GoalID.
        m_GoalID.Clear();
    }
    #endregion Game Clear 관련
        
	public void SetStageDirtFrame(int index)
	{
		string[] Temp;
		string[] Temp2;

		// index is one-based, because both insert getters subtract 1.
		string temp		= GetGameInsertBlock(index);
		string temp2	= GetGameInsertFrame(index);
		
		Temp			= temp.Split('/');

		#region 블락이 0402 이냐
		for(int i = 0; i < Temp.Length; i++)
		{
			if(Temp[i].Equals(string.Empty))
				continue;
			
			// Entries need at least three '_' parts; the third part is the block code that is
			// compared.
			Temp2		= Temp[i].Split('_');
			
			// For example, an entry such as "a_b_0402" raises the flag, and the loop stops at the
			// first match.
			if(Temp2[2].Equals("0402"))
			{
				// The flag is only ever set to true here, so ResetStageDirtFrame must run before a
				// new stage is checked.
				m_bisDirtFrame = true;
				break;
			}
		}
		#endregion 블락이

		#region 깔리는 건 0002 이냐
		// An empty frame string skips this scan.
		if(temp2 != string.Empty)
		{
			Temp			= temp2.Split('/');
			
			for(int i = 0; i < Temp.Length; i++)
			{
				if(Temp[i].Equals(string.Empty))
					continue;
				
				Temp2		= Temp[i].Split('_');
				
				// Frame entries raise the flag for either 0002 or 0402.
				if(Temp2[2].Equals("0002") || Temp2[2].Equals("0402"))
				{
					m_bisDirtFrame = true;
					break;
				}
			}
		}
		#endregion 깔리는 거

	}

	public void ResetStageDirtFrame()
	{
		m_bisDirtFrame = false;
	}

	#region Game Rank 관련
    //------------------------------------------ 랭킹 데이터
    public string GetGameRankUID(int GameIndex, int Rankindex)
    {
        // GameIndex is zero-based in these four getters. The result is empty or -1 when the game
        // has no ranking or Rankindex is past its end; negative positions are not guarded.
        if (PD.m_GameInfo.m_game[GameIndex].m_Rankinfo != null)
        {
            if (PD.m_GameInfo.m_game[GameIndex].m_Rankinfo.m_Rank.Length > Rankindex)
            {
                return PD.m_GameInfo.m_game[GameIndex].m_Rankinfo.m_Rank[Rankindex].uid;
            }
            else
                return string.Empty;
        }
        return string.Empty;


    }

    public int GetGameRankBestScore(int GameIndex, int Rankindex)
    {
        if (PD.m_GameInfo.m_game[GameIndex].m_Rankinfo != null)
        {
            if (PD.m_GameInfo.m_game[GameIndex].m_Rankinfo.m_Rank.Length > Rankindex)
            {
                return System.Convert.ToInt32(PD.m_GameInfo.m_game[GameIndex].m_Rankinfo.m_Rank[Rankindex].best_score);
            }
            else
                return -1;
        }
        return -1;


    }

    public int GetGameRankStarPointGain(int GameIndex, int Rankindex)
    {
        if (PD.m_GameInfo.m_game[GameIndex].m_Rankinfo != null)
        {
            if (PD.m_GameInfo.m_game[GameIndex].m_Rankinfo.m_Rank.Length > Rankindex)
            {
                return System.Convert.ToInt32(PD.m_GameInfo.m_game[GameIndex].m_Rankinfo.m_Rank[Rankindex].star_point);
            }
            else
                return -1;
        }
        return -1;


    }

    public int GetGameRank(int GameIndex, int Rankindex)
    {
        if (PD.m_GameInfo.m_game[GameIndex].m_Rankinfo != null)
        {
            if (PD.m_GameInfo.m_game[GameIndex].m_Rankinfo.m_Rank.Length > Rankindex)
            {
                return System.Convert.ToInt32(PD.m_GameInfo.m_game[GameIndex].m_Rankinfo.m_Rank[Rankindex].rank);
            }
            else
                return -1;
        }
        return -1;


    }

    public void SetGameRankData(int GameIndex, XML_CRank[] Data)
    {
        // With an existing ranking, the caller's array is stored by reference.
        if (PD.m_GameInfo.m_game[GameIndex].m_Rankinfo != null)
        {
            PD.m_GameInfo.m_game[GameIndex].m_Rankinfo.m_Rank = Data;
        }
        else
        {
            // With no ranking yet, a new holder is made and the entries are copied into a fresh
            // array of the same length.
            XML_Rank TempInfo = new XML_Rank();
            TempInfo.m_Rank = new XML_CRank[Data.Length];

            for (int i = 0; i < Data.Length; i++)
            {
                TempInfo.m_Rank[i] = Data[i];
            }

            PD.m_GameInfo.m_game[GameIndex].m_Rankinfo = TempInfo;
        }
    }
    #endregion Game Rank 관련

	#region Game 명예의 전당 플레이어 정보 처리 - 친구이름, 사진 URL 추가
	//명예의 전당에 접속하면 가장 먼저 위에 있는 행위를 함

	//현재 맵에 랭킹 데이터가 있을 때 내 친구의 순위를 따로 뽑거나 그런 행위에 관련된 함수들
	//아마 명예의 전당 리스트 나오는 곳에 쓰일 듯.

	//명예의 전당에 들어온 Index 를 사용함
	////플레이어의 보유여부 확인
	public int GetGameRankLength(int GameIndex)
	{
		// 0 means no ranking block exists for this game.
		if (PD.m_GameInfo.m_game[GameIndex].m_Rankinfo != null)
		{
			return PD.m_GameInfo.m_game[GameIndex].m_Rankinfo.m_Rank.Length;
		}
		else
			return 0;
	}

	//GameIndex는 1부터 시작
	//플레이어 랭킹 정보 가져오기
	public int GetGameRankPlayer(int GameIndex)
	{
		// The player's own uid is searched for in the ranking. The result is 1 when the game has
		// no ranking and -1 when the ranking exists but does not list the player.
		string PlayerStr = GetPlayerUID();
		int iTemp = -1;

		//랭킹정보가 있으면 해당 간깍의 uid를 뽑아와서 현재 지닌 uid와 비교를 해보고 그게 맞다면 그 위치에 있는 rank 를 뽑아옴
		//만약 랭킹정보가 없다면 1을 리턴
		if (PD.m_GameInfo.m_game[GameIndex-1].m_Rankinfo != null)
		{
			for (int i = 0; i < PD.m_GameInfo.m_game[GameIndex-1].m_Rankinfo.m_Rank.Length; i++)
			{
				if (PD.m_GameInfo.m_game[GameIndex-1].m_Rankinfo.m_Rank[i].uid.Equals(PlayerStr))
				{
					iTemp = System.Convert.ToInt32(PD.m_GameInfo.m_game[GameIndex-1].m_Rankinfo.m_Rank[i].rank);
					break;
				}
			}
		}
		else
		{
			iTemp = 1;
		}

		return iTemp;
	}

	//GameIndex는 1부터 시작
	//플레이어 랭킹  높은 스코어 가져오기
	public int GetGameRankPlayerBestScore(int GameIndex)
	{
		// The result is 0 both when there is no ranking and when the player is absent.
		string PlayerStr = GetPlayerUID();
		int iTemp = 0;
		
		if (PD.m_GameInfo.m_game[GameIndex-1].m_Rankinfo != null)
		{
			for (int i = 0; i < PD.m_GameInfo.m_game[GameIndex-1].m_Rankinfo.m_Rank.Length; i++)
			{
				if (PD.m_GameInfo.m_game[GameIndex-1].m_Rankinfo.m_Rank[i].uid.Equals(PlayerStr))
				{
					iTemp = System.Convert.ToInt32(PD.m_GameInfo.m_game[GameIndex-1].m_Rankinfo.m_Rank[i].best_score);
					break;
				}
			}
		}
		else
		{
			iTemp = 0;
		}
		
		return iTemp;
	}
	//GameIndex는 1부터 시작
	//플레이어 랭킹  높이 스타를 모은 갯수 가져오기
	public int GetGameRankPlayerStarPoint(int GameIndex)
	{
		// The star-point lookup follows the same rules and returns 0 in both missing cases.
		string PlayerStr = GetPlayerUID();
		int iTemp = 0;
		
		if (PD.m_GameInfo.m_game[GameIndex-1].m_Rankinfo != null)
		{
			for (int i = 0; i < PD.m_GameInfo.m_game[GameIndex-1].m_Rankinfo.m_Rank.Length; i++)
			{
				if (PD.m_GameInfo.m_game[GameIndex-1].m_Rankinfo.m_Rank[i].uid.Equals(PlayerStr))
				{
					iTemp = System.Convert.ToInt32(PD.m_GameInfo.m_game[GameIndex-1].m_Rankinfo.m_Rank[i].star_point);
					break;
				}
			}
		}
		else
		{
			iTemp = 0;
		}
		
		return iTemp;
	}

	//클리어 했을 시 베스트 스코어를 가지고 나의 랭킹을 계산을 함.
	//기록 갱신할 때 쓰임
	public int GetGameRankPlayerRankByScore(int GameIndex, int Score)
	{
		// Treats array order as rank order. For example, with best scores 9000, 7000 and 5000, a
		// score of 8000 gives rank 2, 7000 gives rank 3, and 100 gives rank 4.
		int Rank = 0;
		int iBestScore = 0;
		
		//랭킹 정보가 있으면 해당 간깍의 score와 인자 Score를 비교를 해보고 위치에 있는 rank 를 뽑아옴
		//만약 랭킹정보가 없다면 1을 리턴 
		if (PD.m_GameInfo.m_game[GameIndex].m_Rankinfo != null)
		{
			// Starts at one past the last entry, which is the result when no listed score is
			// beaten.
			Rank = PD.m_GameInfo.m_game[GameIndex].m_Rankinfo.m_Rank.Length + 1;
			for (int i = 0; i < PD.m_GameInfo.m_game[GameIndex].m_Rankinfo.m_Rank.Length; i++)
			{
				iBestScore = System.Convert.ToInt32(PD.m_GameInfo.m_game[GameIndex].m_Rankinfo.m_Rank[i].best_score);
				// The comparison is strict, so a tie ranks below the existing entry.
				if (Score > iBestScore)
				{
					Rank = i + 1;
					break;
				}
			}
		}
		else
		{
			Rank = 1;
		}
		
		return Rank;
	}

	//uid를 가지고 있음, 게임 인덱스도 가지고 있으니까 랭킹에 들어 있는 친구 uid찾기
	//명예의 전당 랭킹 관련 함수
	public string GetGameRankFriendUID(int gameindex, int rank)
	{
		//agmeindex-1은 명예의 전당에 접속하면서 설정해 준 m_GameInfo.m_GameRankIndex에서 가져온 값임. rank는 명예의 전당 List에 있는 친구의 순위 index를 뜻함.
		string Friend_UID = string.Empty;

		// Both gameindex and rank are one-based here. A rank past the end throws, because only the
		// ranking's presence is checked.
		if (PD.m_GameInfo.m_game[gameindex-1].m_Rankinfo != null)
		{
			Friend_UID = PD.m_GameInfo.m_game[gameindex-1].m_Rankinfo.m_Rank[rank-1].uid;
		}
		return Friend_UID;
	}

	//uid를 가지고 있음, 게임 인덱스도 가지고 있으니까 랭킹에 들어 있는 친구 uid찾기
	//명예의 전당 랭킹 관련 함수
	public string GetGameRankFriendName(int gameindex, int rank)
	{
		//agmeindex-1은 명예의 전당에 접속하면서 설정해 준 m_GameInfo.m_GameRankIndex에서 가져온 값임. rank는 명예의 전당 List에 있는 친구의 순위 index를 뜻함.
		string Friend_UID = string.Empty;
		string Friend_NAME = string.Empty;

		if (PD.m_GameInfo.m_game[gameindex-1].m_Rankinfo != null)
		{
			Friend_UID	= PD.m_GameInfo.m_game[gameindex-1].m_Rankinfo.m_Rank[rank-1].uid;
			// The name comes from the friend list, so a uid that is not a friend, such as the
			// player's own, gives an empty string.
			Friend_NAME = GetFriendNameByUID(Friend_UID);
		}
		return Friend_NAME;
	}
	//명예의 전당 리스트 출력하기 위한 함수
	public string GetGameRankFriendFName(int gameindex, int rank)
	{
		//agmeindex-1은 명예의 전당에 접속하면서 설정해 준 m_GameInfo.m_GameRankIndex에서 가져온 값임. rank는 명예의 전당 List에 있는 친구의 순위 index를 뜻함.
		string Friend_UID = string.Empty;
		string Friend_NAME = string.Empty;
		
		if (PD.m_GameInfo.m_game[gameindex-1].m_Rankinfo != null)
		{
			Friend_UID	= PD.m_GameInfo.m_game[gameindex-1].m_Rankinfo.m_Rank[rank-1].uid;
			Friend_NAME = GetFriendFNameByUID(Friend_UID);
		}
		return Friend_NAME;
	}
	//명예의 전당 리스트 출력하기 위한 함수
	public string GetGameRankFriendImgSrc(int gameindex, int rank)
	{
		string Friend_UID = string.Empty;
		string Friend_imgsrc = string.Empty;

		if (PD.m_GameInfo.m_game[gameindex - 1].m_Rankinfo != null)
		{
			Friend_UID = PD.m_GameInfo.m_game[gameindex - 1].m_Rankinfo.m_Rank[rank - 1].uid;
			// The picture comes from the friend list in the same way and is empty for non-friends.
			Friend_imgsrc = GetFriendImgSrcByUID(Friend_UID);
		}
		return Friend_imgsrc;
	}
	//명예의 전당 리스트 출력하기 위한 함수
	public int GetGameRankFriendStarPoint(int gameindex, int rank)
	{
		int Friend_StarPoint = 0;
		if (PD.m_GameInfo.m_game[gameindex - 1].m_Rankinfo != null)
		{
			// Here rank is used as a zero-based position, while the uid, name and picture lookups
			// above subtract 1.
			Friend_StarPoint = System.Convert.ToInt32(PD.m_GameInfo.m_game[gameindex - 1].m_Rankinfo.m_Rank[rank].star_point);
		}

		return Friend_StarPoint;
	}
	//명예의 전당 리스트 출력하기 위한 함수
	public int GetGameRankFriendBestScore(int gameindex, int rank)
	{
		int Friend_BestScore = 0;
		if (PD.m_GameInfo.m_game[gameindex - 1].m_Rankinfo != null)
		{
			// rank is zero-based here as well.
			Friend_BestScore = System.Convert.ToInt32(PD.m_GameInfo.m_game[gameindex - 1].m_Rankinfo.m_Rank[rank].best_score);
		}
		return Friend_BestScore;
	}
	#endregion
    #endregion _Game

    #region _ Item
    public int GetItemIID(int index)
    {        
        // The item getters take a zero-based row with no bounds check.
        return System.Convert.ToInt32(PD.m_ItemInfo.m_Item[index].iid);
    }

    public int GetItemitid(int index)
    {
        return System.Convert.ToInt32(PD.m_ItemInfo.m_Item[index].itid);
    }

    public int GetItemUnLockLevel(int index)
    {
        return System.Convert.ToInt32(PD.m_ItemInfo.m_Item[index].unlock_level);
    }

    public string GetItemName(int index)
    {
        return PD.m_ItemInfo.m_Item[index].item_name;
    }

    public string GetItemDes(int index)
    {
        return PD.m_ItemInfo.m_Item[index].description;
    }

    public int GetItemCoinPrice(int index)
    {
        return System.Convert.ToInt32(PD.m_ItemInfo.m_Item[index].price_coin);
    }

    public int GetItemCreditPrice(int index)
    {
        return System.Convert.ToInt32(PD.m_ItemInfo.m_Item[index].price_credit);
    }

    public int GetItemPriceType(int index)
    {
        return System.Convert.ToInt32(PD.m_ItemInfo.m_Item[index].price_type);
    }

    public int GetItemBundleSize(int index)
    {
        return System.Convert.ToInt32(PD.m_ItemInfo.m_Item[index].bundle_size);
    }

    public string GetItemIconSrc(int index)
    {
        return PD.m_ItemInfo.m_Item[index].share_icon;
    }

    public int GetItemSale(int index)
    {
        return System.Convert.ToInt32(PD.m_ItemInfo.m_Item[index].onsale);
    }

    public int GetItemRefillDuration(int index)
    {
        return System.Convert.ToInt32(PD.m_ItemInfo.m_Item[index].refill_duration);
    }

    public int GetItemLeftTime(int index)
    {
        return System.Convert.ToInt32(PD.m_ItemInfo.m_Item[index].left_time);
    }

    //아이템 저장 횟수.
    public int GetItemLeftCount(int index)
    {
        return System.Convert.ToInt32(PD.m_ItemInfo.m_Item[index].left_count);
    }

    public int GetItemFreeLeftTime(int index)
    {
        return System.Convert.ToInt32(PD.m_ItemInfo.m_Item[index].free_item_left_time);
    }

    public int GetItemLength()
    {
        return PD.m_ItemInfo.m_Item.Length;
    }

    //아이템에대한 남은 count값
    public void SetitemLeftCount(int index, int count)
    {
        // An index at or past the end is silently ignored, and the value is replaced, not added.
        if (PD.m_ItemInfo.m_Item.Length > index)
        {
            PD.m_ItemInfo.m_Item[index].left_count = count.ToString();
        }
    }

    public void SetItemLeftCountValue(int index, int count)
    {
        if (PD.m_ItemInfo.m_Item.Length > index)
        {
            // Adds a signed delta to the stored count; for example, 3 stored plus -1 stores "2".
            int Left_count = System.Convert.ToInt32(PD.m_ItemInfo.m_Item[index].left_count);
            Left_count += count;
            PD.m_ItemInfo.m_Item[index].left_count = Left_count.ToString();
        }
    }
    #endregion _Item

    #region _ LifeItem
    public int GetLifeItemLID(int index)
    {
        // The life-item getters also take a zero-based row with no bounds check.
        return System.Convert.ToInt32(PD.m_LifeItemInfo.m_LifeItem[index].Iid);
    }

    public string GetLifeItemName(int index)
    {
        return PD.m_LifeItemInfo.m_LifeItem[index].name;
    }

    public int GetLifeItemPrice(int index)
    {
        return System.Convert.ToInt32(PD.m_LifeItemInfo.m_LifeItem[index].price);
    }

    public int GetLifeItemParamCount(int index)
    {
        return System.Convert.ToInt32(PD.m_LifeItemInfo.m_LifeItem[index].param_count);
    }

    public int GetLifeItemLeftTime(int index)
    {
        return System.Convert.ToInt32(PD.m_LifeItemInfo.m_LifeItem[index].left_time);
    }

    public int GetLifeItemLeftCount(int index)
    {
        return System.Convert.ToInt32(PD.m_LifeItemInfo.m_LifeItem[index].left_count);
    }

    public void SetLifeItemLeftTime(int index, string time)
    {
        // The time text is stored as given; an index past the end is ignored.
        if (PD.m_LifeItemInfo.m_LifeItem.Length > index)
        {
            PD.m_LifeItemInfo.m_LifeItem[index].left_time = time;
        }
    }
    #endregion _LifeItem

    #region _ Message
    /// <summary>
    /// Returns a picture path, an empty string meaning nothing to show, or "-1" meaning no sender
    /// for that key slot. The opened check reads box Stage, while the requirement and sender
    /// lookups read row Stage - 1.
    /// </summary>
    public string Get_KeyImagePath(int Stage, int cnt)
    {
        //20.2.3 비로그인 상태에서 보물상자 이미지가 뺑뺑이 돌아요.
        if (!NetworkManager.m_bisLogin)
            return string.Empty;

        string Key_Uerpath = string.Empty;

        //이미 키를 열었으면
        if (GetTBoxKeyOpened(Stage))
        {
            //개방조건을 0 으로 준다
            if (GetTBoxKeyRequire(Stage - 1) == 0)
            {
                // A box that needs no keys shows no sender pictures.
                Key_Uerpath = string.Empty;
            }
            else //키가 1개이상이다.
            {
                // Only slots 0 to 2 have picture fields; any other cnt leaves the result empty.
                switch (cnt)
                {
                    case 0:
                        Key_Uerpath = GetTBoxSendImgSrc(Stage - 1, 0);
                        break;
                    case 1:
                        Key_Uerpath = GetTBoxSendImgSrc(Stage - 1, 1);
                        break;
                    case 2:
                        Key_Uerpath = GetTBoxSendImgSrc(Stage - 1, 2);
                        break;
                    default:
                        break;
                }
            }
        }
        else
        {
            //20.2.3 가격이 0원인 상태에서 100원을 보여줌.
            //개방조건을 0 으로 준다
            if (GetTBoxKeyRequire(Stage - 1) == 0)
            {
                Key_Uerpath = string.Empty;
            }
            else if (GetKeySenderCount(Stage - 1) == 0)      //키 .sendr 데이터 검색
            {
                // The box has no sender list at all.
                Key_Uerpath = "-1";      //정보가 없을 때 코인소모량만큼 되는 것으로...
            }
            //보내준 키가 있으면 이미지 리턴
            else if (GetKeySenderCount(Stage - 1) <= cnt)
            {
                // cnt is past the last sender, for example cnt 2 with two senders.
                Key_Uerpath = "-1";      //정보가 없을 때 코인소모량만큼 되는 것으로...
            }
            //20.2.3 키를 지운것에 대한 처리
            else if (GetKeySenderImgSrc(Stage - 1, cnt).Equals("-1"))
            {
                // A stored picture of "-1" marks a removed key and is shown as nothing.
                Key_Uerpath = string.Empty;
            }
            else //데이터 존재할때
            {
                Key_Uerpath = GetKeySenderImgSrc(Stage - 1, cnt);
            }
        }



        return Key_Uerpath;
    }
    //------------------------------------------ 메세지
    public int GetMessageAllMsgCount()
    {
        // Adds the four message categories; each count is 0 when its array has been cleared to
        // null.
        int req_count = GetMessageReqMsgCount();
        int res_count = GetMessageResMsgCount();
        int nor_count = GetMessageNorMsgCount();
        int key_count = GetMessageKeyMsgCount();

        return req_count + res_count + nor_count + key_count;
    }

    public string GetMessageReqType(int index)
    {
        // The per-index message getters check only Length, so they need a non-null array; after an
        // AllDelete call, check the count before reading.
        if (PD.m_MessageInfo.m_MSG_REQ.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_REQ.m_Msg[index].type;
        }

        else
            return string.Empty;
    }

    public string GetMessageReqSendUID(int index)
    {
        if (PD.m_MessageInfo.m_MSG_REQ.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_REQ.m_Msg[index].senduid;
        }

        else
            return string.Empty;
    }

    public string GetMessageReqRecvUID(int index)
    {
        if (PD.m_MessageInfo.m_MSG_REQ.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_REQ.m_Msg[index].recvuid;
        }

        else
            return string.Empty;
    }

    public string GetMessageReqName(int index)
    {
        if (PD.m_MessageInfo.m_MSG_REQ.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_REQ.m_Msg[index].fb_name;
        }

        else
            return string.Empty;
    }

    public string GetMessageReqFName(int index)
    {
        if (PD.m_MessageInfo.m_MSG_REQ.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_REQ.m_Msg[index].fb_fname;
        }
        else
            return string.Empty;
    }

    public string GetMessageReqImgSrc(int index)
    {
        if (PD.m_MessageInfo.m_MSG_REQ.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_REQ.m_Msg[index].fb_imgsrc;
        }

        else
            return string.Empty;
    }

    //메세지 개수에 따라 리스트 수정......
    public int GetMessageReqMsgCount()
    {        
        // A cleared or missing array counts as 0 messages.
        if (PD.m_MessageInfo.m_MSG_REQ.m_Msg == null)
            return 0;
        return PD.m_MessageInfo.m_MSG_REQ.m_Msg.Length;
    }

    //2.3 전부 db 삭제..
    public void GetMessageReqAllDelete()
    {

        // Clears the category by setting the array to null rather than to an empty array.
        PD.m_MessageInfo.m_MSG_REQ.m_Msg = null;
    }

    //uid를 가지고 그 친구의 img를 가져온다...
    public string GetMessageReqImgSrctoUID(string UID)
    {
        string strUID = string.Empty;
        string strimgsrc = string.Empty;

        // Linear search on sender uid; the first match wins, and the result is empty when no
        // request matches.
        for (int i = 0; i < PD.m_MessageInfo.m_MSG_REQ.m_Msg.Length; i++)
        {
            strUID = GetMessageReqSendUID(i);
            if (UID.Equals(strUID))
            {
                strimgsrc = GetMessageReqImgSrc(i);
                break;
            }
        }

        return strimgsrc;
    }

    public string GetMessageResType(int index)
    {
        if (PD.m_MessageInfo.m_MSG_RES.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_RES.m_Msg[index].type;
        }

        else
            return string.Empty;
    }

    public string GetMessageResSendUID(int index)
    {
        if (PD.m_MessageInfo.m_MSG_RES.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_RES.m_Msg[index].senduid;
        }

        else
            return string.Empty;
    }

    public string GetMessageResRecvUID(int index)
    {
        if (PD.m_MessageInfo.m_MSG_RES.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_RES.m_Msg[index].recvuid;
        }
        else
            return string.Empty;
    }

    public string GetMessageResName(int index)
    {
        if (PD.m_MessageInfo.m_MSG_RES.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_RES.m_Msg[index].fb_name;
        }

        else
            return string.Empty;
    }

    public string GetMessageResFName(int index)
    {
        if (PD.m_MessageInfo.m_MSG_RES.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_RES.m_Msg[index].fb_fname;
        }

        else
            return string.Empty;
    }

    public string GetMessageResImgSrc(int index)
    {
        if (PD.m_MessageInfo.m_MSG_RES.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_RES.m_Msg[index].fb_imgsrc;
        }

        else
            return string.Empty;
    }

    public int GetMessageResMsgCount()
    {
        if (PD.m_MessageInfo.m_MSG_RES.m_Msg == null)
            return 0;
        return PD.m_MessageInfo.m_MSG_RES.m_Msg.Length;
    }

    //2.3 전부 db 삭제..
    public void GetMessageResAllDelete()
    {

        PD.m_MessageInfo.m_MSG_RES.m_Msg = null;
    }

    public string GetMessageNorType(int index)
    {
        if (PD.m_MessageInfo.m_MSG_NOR.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_NOR.m_Msg[index].type;
        }

        else
            return string.Empty;
    }

    public string GetMessageNorSendUID(int index)
    {
        if (PD.m_MessageInfo.m_MSG_NOR.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_NOR.m_Msg[index].senduid;
        }

        else
            return string.Empty;
    }

    public string GetMessageNorRecvUID(int index)
    {
        if (PD.m_MessageInfo.m_MSG_NOR.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_NOR.m_Msg[index].recvuid;
        }

        else
            return string.Empty;
    }

    public string GetMessageNorName(int index)
    {
        if (PD.m_MessageInfo.m_MSG_NOR.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_NOR.m_Msg[index].fb_name;
        }

        else
            return string.Empty;
    }

    public string GetMessageNorFName(int index)
    {
        if (PD.m_MessageInfo.m_MSG_NOR.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_NOR.m_Msg[index].fb_fname;
        }
        else
            return string.Empty;
    }

    public string GetMessageNorImgSrc(int index)
    {
        // This getter also accepts a missing NOR category.
        if (PD.m_MessageInfo.m_MSG_NOR != null)
        {
            if (PD.m_MessageInfo.m_MSG_NOR.m_Msg.Length > index)
            {
                return PD.m_MessageInfo.m_MSG_NOR.m_Msg[index].fb_imgsrc;
            }

            else
                return string.Empty;
        }

        return string.Empty;
    }

    public int GetMessageNorMsgCount()
    {
        if (PD.m_MessageInfo.m_MSG_NOR.m_Msg == null)
            return 0;
        return PD.m_MessageInfo.m_MSG_NOR.m_Msg.Length;
    }

    //2.3 전부 db 삭제..
    public void GetMessageNorMsgAllDel()
    {
        PD.m_MessageInfo.m_MSG_NOR.m_Msg = null;
    }

    public int GetMessageKeyHID(int index)
    {
        //20.2.3 키 api에는 아이디값이 없다
        return -1;
    }

    public string GetMessageKeySendUID(int index)
    {
        if (PD.m_MessageInfo.m_MSG_KEY.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_KEY.m_Msg[index].senduid;
        }

        else
            return string.Empty;
    }

    public string GetMessageKeyRecvUID(int index)
    {
        if (PD.m_MessageInfo.m_MSG_KEY.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_KEY.m_Msg[index].recvuid;
        }

        else
            return string.Empty;
    }
    // 2.3 20.2.3 키 api 에 twentynine 값에 안붙여서 옴. 키가 오면 무조건 해당 
    public string GetMessageKeyTargetBox(int index)
    {
        if (PD.m_MessageInfo.m_MSG_KEY.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_KEY.m_Msg[index].target_box;
        }

        else
            return string.Empty;
    }

    public string GetMessageKeyType(int index)
    {
        if (PD.m_MessageInfo.m_MSG_KEY.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_KEY.m_Msg[index].type;
        }

        else
            return string.Empty;
    }


    public string GetMessageKeyFName(int index)
    {
        if (PD.m_MessageInfo.m_MSG_KEY.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_KEY.m_Msg[index].fb_fname;
        }
        else
            return string.Empty;
    }

    public string GetMessageKeyImgSrc(int index)
    {
        if (PD.m_MessageInfo.m_MSG_KEY.m_Msg.Length > index)
        {
            return PD.m_MessageInfo.m_MSG_KEY.m_Msg[index].fb_imgsrc;
        }

        else
            return string.Empty;
    }

    public int GetMessageKeyMsgCount()
    {
        if (PD.m_MessageInfo.m_MSG_KEY.m_Msg == null)
            return 0;
        return PD.m_MessageInfo.m_MSG_KEY.m_Msg.Length;
    }

    //2.3 전부 db 삭제..
    public void GetMessageKeymsgAllDel()
    {
        PD.m_MessageInfo.m_MSG_KEY.m_Msg = null;
    }
    #endregion _Message

    #region _ TBox
    public int GetTBoxTID(int index)
    {
        // The treasure-box getters take a zero-based row with no bounds check.
        return System.Convert.ToInt32(PD.m_TBoxInfo.m_TBox[index].tid);
    }

    public int GetTBoxLevelRequire(int index)
    {
        return System.Convert.ToInt32(PD.m_TBoxInfo.m_TBox[index].level_requirement);
    }

    public int GetTBoxKeyRequire(int index)
    {
        return System.Convert.ToInt32(PD.m_TBoxInfo.m_TBox[index].key_requirement);
    }

    public int GetTBoxKeyPrice(int index)
    {
        return System.Convert.ToInt32(PD.m_TBoxInfo.m_TBox[index].key_price);
    }

    public int GetTBoxLevelZone(int index)
    {
        return System.Convert.ToInt32(PD.m_TBoxInfo.m_TBox[index].level_zone);
    }

    public int GetTBoxKeyWaitTime(int index)
    {
        return System.Convert.ToInt32(PD.m_TBoxInfo.m_TBox[index].key_waiting_time);
    }
    
    public bool GetTBoxKeyOpened(int index)
    {
        //오류가 발생하여 체크 0301을 받아와서 보물 상자가 7개라... -_-hohoho
        if (PD.m_TBoxInfo.m_TBox.Length <= index)
            return false;

        // Only the exact text "true" counts as opened.
        if (PD.m_TBoxInfo.m_TBox[index].opened.Equals("true"))
            return true;
        return false;
       
    }

    public int GetTBoxFreeKeyWaitingTime(int index)
    {
        return System.Convert.ToInt32(PD.m_TBoxInfo.m_TBox[index].free_key_waiting_time);
    }

    public string GetTBoxSendUID(int Stage, int index)
    {
        // "-3" is returned both for a box past the end and for a slot other than 0 to 2.
        if (PD.m_TBoxInfo.m_TBox.Length <= Stage)
            return "-3";
        
        string str = "-3";

        switch (index)
        {
            case 0:
                {
                    str = PD.m_TBoxInfo.m_TBox[Stage].senduid_1;
                }
                break;
            case 1:
                {
                    str = PD.m_TBoxInfo.m_TBox[Stage].senduid_2;
                }
                break;
            case 2:
                {
                    str = PD.m_TBoxInfo.m_TBox[Stage].senduid_3;
                }
                break;
        }
        
        return str;
    }

    public string GetTBoxSendImgSrc(int index, int ID)
    {      
        //오류가 발생하여 체크 0301을 받아와서 보물 상자가 7개라...
        if (PD.m_TBoxInfo.m_TBox.Length <= index)
            return "-3";

        string str = "-3";

        switch (ID)
        {
            case 0:
                {
                    str = PD.m_TBoxInfo.m_TBox[index].senduid_1_fb_imgsrc;
                }
                break;
            case 1:
                {
                    str = PD.m_TBoxInfo.m_TBox[index].senduid_2_fb_imgsrc;
                }
                break;
            case 2:
                {
                    str = PD.m_TBoxInfo.m_TBox[index].senduid_3_fb_imgsrc;
                }
                break;
        }

        return str;
    }

    //KeySender
    public bool GetKeySenderInfo(int index)
    {
        // True when the box carries a sender list.
        if (PD.m_TBoxInfo.m_TBox[index].m_KeySenderInfo == null)
        {
            return false;
        }

        return true;
    }

    //보내준 사람이 몇명인지
    public int GetKeySenderCount(int index)
    {
        if (PD.m_TBoxInfo.m_TBox[index].m_KeySenderInfo != null)
        {            
            // Number of senders, or 0 when the box has no sender list.
            return PD.m_TBoxInfo.m_TBox[index].m_KeySenderInfo.m_KeySender.Length;
        }
        return 0;
    }

    //보내준사람 UID 가져오기
    public string GetKeySenderUID(int stage, int index)
    {
        string uid = string.Empty;

        if (PD.m_TBoxInfo.m_TBox[stage].m_KeySenderInfo != null)
        {
            // index is not checked against the sender count.
            uid = PD.m_TBoxInfo.m_TBox[stage].m_KeySenderInfo.m_KeySender[index].uid;
        }
        else
            uid = string.Empty;

        return uid;
    }

    //보내준사람 사진주소 가져오기
    public string GetKeySenderImgSrc(int stage, int index)
    {
        string ImgSrc = string.Empty;

        if (PD.m_TBoxInfo.m_TBox[stage].m_KeySenderInfo != null)
        {
            ImgSrc = PD.m_TBoxInfo.m_TBox[stage].m_KeySenderInfo.m_KeySender[index].fb_imgsrc;
        }
        else
            ImgSrc = string.Empty;

        return ImgSrc;
    }
    
    #region Set 메쏘드
    public void SetTBoxData(int index, XML_CTBOX Data)
    {
        // Replaces the whole box record, including its sender list.
        PD.m_TBoxInfo.m_TBox[index] = Data;
    }

    //위에 SetTBoxData 스테이지 당 존재하는 키의 정보라서 패킷 받으면서 함께 지움
    public void SetKeySenderData(int index, XML_KEYSENDER Data)
    {
        // Replaces only the sender list of the box.
        PD.m_TBoxInfo.m_TBox[index].m_KeySenderInfo = Data;
    }

    public void SetFreeKeyTime(int index, string Time)
    {
        PD.m_TBoxInfo.m_TBox[index].free_key_waiting_time = Time;
    }
    #endregion
    #endregion _ TBox

    #region _ Invite
    public string GetInviteUID(int index)
    {
        // Returns an empty string when there is no invite list or the index is past its end.
        if (PD.m_InviteInfo.m_Invite != null)
        {
            if (PD.m_InviteInfo.m_Invite.Length > index)
            {
                return PD.m_InviteInfo.m_Invite[index].uid;
            }
            else
                return string.Empty;
        }
        else
            return string.Empty;
    }

    public string GetInviteName(int index)
    {
        if (PD.m_InviteInfo.m_Invite != null)
        {
            if (PD.m_InviteInfo.m_Invite.Length > index)
            {
                return PD.m_InviteInfo.m_Invite[index].first_name;
            }
            else
                return string.Empty;
        }
        else
            return string.Empty;
    }

    public string GetInvitePic(int index)
    {
        if (PD.m_InviteInfo.m_Invite != null)
        {
            if (PD.m_InviteInfo.m_Invite.Length > index)
            {
                return PD.m_InviteInfo.m_Invite[index].picture;
            }
            else
                return string.Empty;
        }
        else
            return string.Empty;
    }

    public List<string> GetInviteFriendName()
    {
        // Returns null both for a missing list and for an empty one.
        List<string> SendList = new List<string>();
        
        if (PD.m_InviteInfo.m_Invite != null)
        {
            if (PD.m_InviteInfo.m_Invite.Length > 0)
            {
                for (int i = 0; i < PD.m_InviteInfo.m_Invite.Length; i++)
                {
                    SendList.Add(PD.m_InviteInfo.m_Invite[i].first_name);

                }
            }
            else
                return null;
        }
        else
            return null;

        return SendList;

    }

    public List<string> GetInviteFriendUID()
    {
        // Returns null only for a missing list; an empty list gives an empty result, unlike
        // GetInviteFriendName.
        List<string> SendList = new List<string>();
          
        if (PD.m_InviteInfo.m_Invite != null)
        {
            for (int i = 0; i < PD.m_InviteInfo.m_Invite.Length; i++)
            {
                SendList.Add(PD.m_InviteInfo.m_Invite[i].uid);
            }
        }
        else
            return null;

        return SendList;
    }
    public List<string> GetInViteFirendPic()
    {
        // Follows the same rule as GetInviteFriendUID.
        List<string> SendList = new List<string>();

        if (PD.m_InviteInfo.m_Invite != null)
        {
            for (int i = 0; i < PD.m_InviteInfo.m_Invite.Length; i++)
            {
                SendList.Add(PD.m_InviteInfo.m_Invite[i].picture);
            }
        }
        else
            return null;

        return SendList;
    }

    public int GetInviteFriendCount()
    {
        if (PD.m_InviteInfo.m_Invite != null)
        {
            return PD.m_InviteInfo.m_Invite.Length;
        }
        else
            return 0;
    }

    #endregion _ Invite

    #region _ Option
    #region OPTION
    public int GetOptionOID(int index)
    {
        // The option getters take a zero-based row in server order.
        return System.Convert.ToInt32(PD.m_OptionInfo.m_Option[index].oid);
    }

    /// <summary>
    /// as3 다라 GetOption_id이름을 바꿔줌. k나 K는 서버의 DB 테이블 명과 동일해야함
    /// </summary>

    //20.2.3 키타임
    public string GetOption_name(int index)
    {
        return PD.m_OptionInfo.m_Option[index].option_id;
    }

    public string GetOptionValue(int index)
    {
        return PD.m_OptionInfo.m_Option[index].option_value;

    }

    public int GetOptionUsage(int index)
    {
        return System.Convert.ToInt32( PD.m_OptionInfo.m_Option[index].usage);

    }
    //요거시 같이 뼈빠지게 욕먹던놈
    public int GetOptionMaxLevel()
    {
        int MaxLevel = 0;
        // Linear search for MAX_LEVEL_MOBILE; the first match wins and the result is 0 when it is
        // absent.
        for (int i = 0; i < PD.m_OptionInfo.m_Option.Length; i++)
        {
            if (PD.m_OptionInfo.m_Option[i].option_id.Equals("MAX_LEVEL_MOBILE"))
            {
                MaxLevel = System.Convert.ToInt32(PD.m_OptionInfo.m_Option[i].option_value);
                break;
            }            
        }

        return MaxLevel;
    }

    //개발자가 버전을 올려주는 경우에만 변경되는 값................
    //구 버전 업데이트, 퍼블로벤더에 가서 직접 업데이트 해야함.
    //실수! 안드로이드 로컬데이터는 이 값 체크를 안하나 봄!! 기존 로컬데이터가 있는 상태에서 나중에 키값 보내면 
    //로컬데이터를 체크 안하고 로딩을 안시켜서 일로인해 왜 안되는지 몰라서 하루종일 삽질!! -_-
    public string GetGameVersion()
    {
        string Version = "0";
        // The version is "0" when no MOBILE_VERSION row exists.
        for (int i = 0; i < PD.m_OptionInfo.m_Option.Length; i++)
        {
            //20.2.3 버전관리 테이블명 변경
            if (PD.m_OptionInfo.m_Option[i].option_id.Equals("MOBILE_VERSION"))
            {
                Version = PD.m_OptionInfo.m_Option[i].option_value;
                break;
            }
        }

        return Version;

    }

    public int GetOptionCoinRefreshTime()
    {
        //GetOptionValue 의 12 12번째의 oid가 10806 'KEY_WAITING_TIME' 이것임
        int ReTime = System.Convert.ToInt32(GetOptionValue(12));
        return ReTime;
    }
    #endregion OPTION

    #region BLOCK

    public int GetBlockBID(int index)
    {
        // The block getters take the row position that GetBlockBIDByCode returns.
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].bid);
    }

    public string GetBlockCode(int index)
    {
        return PD.m_BlockInfo.m_block[index].code;
    }

    public string GetBlockName(int index)
    {
        return PD.m_BlockInfo.m_block[index].name;
    }

    public int GetBlockGoalEnable(int index)
    {
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].goal_enable);
    }

    public int GetBlockSpillEnable(int index)
    {
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].spill_enable);
    }

    public int GetBlockRandomEnable(int index)
    {
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].random_enable);
    }

    public int GetBlockFixEnable(int index)
    {
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].fix_enable);
    }

    public int GetBlockObstacle(int index)
    {
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].obstacle);
    }

    public int GetBlockCreateEnable(int index)
    {
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].create_enable);
    }

    public int GetBlockSetEnable(int index)
    {
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].set_enable);
    }

    public int GetBlockIID_1(int index)
    {
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].iid_1);
    }

    public int GetBlockIID_2(int index)
    {
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].iid_2);
    }

    public int GetBlockIID_3(int index)
    {
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].iid_3);
    }

    public int GetBlockIID_4(int index)
    {
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].iid_4);
    }

    public int GetBlockIID_5(int index)
    {
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].iid_5);
    }

    public int GetBlockIID_6(int index)
    {
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].iid_6);
    }

    public int GetBlockIID_12(int index)
    {
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].iid_12);
    }

    public int GetBlockShuffleEnable(int index)
    {
        return System.Convert.ToInt32(PD.m_BlockInfo.m_block[index].shuffle_enable);
    }

    //블록 code값으로 bid찾기.
    public int GetBlockBIDByCode(string code)
    {
        // Maps each known code to a fixed row position, 0 to 41, in the block table's order; for
        // example, "0301" gives 9 and "0402" gives 39. A new code needs a row at the matching
        // position.
        int value = 0;

        switch (code)
        {
            case "0000":
                {
                    value = 0;

                } break;
            case "0001":
                {
                    value = 1;

                } break;
            case "0101":
                {
                    value = 2;

                } break;
            case "0102":
                {
                    value = 3;

                } break;
            case "0103":
                {
                    value = 4;

                } break;
            case "0104":
                {
                    value = 5;

                } break;
            case "0105":
                {
                    value = 6;

                } break;
            case "0106":
                {
                    value = 7;

                } break;
            case "0201":
                {
                    value = 8;

                } break;
            case "0301":
                {
                    value = 9;

                } break;
            case "0401":
                {
                    value = 10;

                } break;
            case "0501":
                {
                    value = 11;

                } break;
            case "0601":
                {
                    value = 12;

                } break;
            case "0701":
                {
                    value = 13;

                } break;
            case "1101":
                {
                    value = 14;

                } break;
            case "1102":
                {
                    value = 15;

                } break;
            case "1103":
                {
                    value = 16;

                } break;
            case "1104":
                {
                    value = 17;

                } break;
            case "1105":
                {
                    value = 18;

                } break;
            case "1106":
                {
                    value = 19;

                } break;
            case "0901":
                {
                    value = 20;

                } break;
            case "0002":
                {
                    value = 21;

                } break;
            case "0003":
                {
                    value = 22;

                } break;
            case "0801":
                {
                    value = 23;

                } break;
            case "0802":
                {
                    value = 24;

                } break;
            case "0803":
                {
                    value = 25;

                } break;
            case "1201":
                {
                    value = 26;

                } break;
            case "1301":
                {
                    value = 27;

                } break;
            case "1401":
                {
                    value = 28;

                } break;
            case "1501":
                {
                    value = 29;

                } break;
            case "1502":
                {
                    value = 30;

                } break;
            case "1503":
                {
                    value = 31;

                } break;
            case "1504":
                {
                    value = 32;

                } break;
            case "7001":
                {
                    value = 33;

                } break;
            case "7002":
                {
                    value = 34;

                } break;
            case "6001":
                {
                    value = 35;

                } break;
            case "6002":
                {
                    value = 36;

                } break;
            case "6003":
                {
                    value = 37;

                } break;
            case "1601":
                {
                    value = 38;

                } break;
            case "0402":
                {
                    value = 39;

                } break;
            case "0602":
                {
                    value = 40;

                } break;
            case "0004":
                {
                    value = 41;

                } break;
            default:
                {
                    // Unknown codes give -1, which is not a valid row for the getters.
                    value = -1;
                } break;
        }
        
        return value;
    }

    #endregion BLOCK
    #endregion _ Option

    #region _ Stage
    
    public string GetStageName(int index)
    {        
        // The stage getters take a zero-based row.
        return PD.m_StageInfo.m_Stage[index].name;
    }

    public string GetStageShareImgSrc(int index)
    {
        return PD.m_StageInfo.m_Stage[index].share_img_src;
    }

    public string GetStageShareStageOpen(int index)
    {
        return PD.m_StageInfo.m_Stage[index].share_stage_open;
    }

    public string GetStageShareStageComplete(int index)
    {
        return PD.m_StageInfo.m_Stage[index].share_stage_complete;
    }

    #endregion _Stage

    #region _ CoinPrice
    public int GetCoinPriceIID(int index)
    {
        // The coin-price getters take a zero-based row.
        return System.Convert.ToInt32(PD.m_CoinPriceInfo.m_CoinPrice[index].Iid);
    }

    public int GetCoinPriceCoin(int index)
    {
        return System.Convert.ToInt32(PD.m_CoinPriceInfo.m_CoinPrice[index].coin);
    }

    public int GetCoinPricePrice(int index)
    {
        return System.Convert.ToInt32(PD.m_CoinPriceInfo.m_CoinPrice[index].price);
    }
    #endregion _CoinPrice

    #region _ LifePrice
    public int GetLifePriceIID(int index)
    {
        // The life-price getters take a zero-based row.
        return System.Convert.ToInt32(PD.m_LifePriceInfo.m_LifePrice[index].Iid);
    }

    public string GetLifePriceName(int index)
    {
        return PD.m_LifePriceInfo.m_LifePrice[index].name;
    }

    public int GetLifePricePrice(int index)
    {
        return System.Convert.ToInt32(PD.m_LifePriceInfo.m_LifePrice[index].price);
    }

    public int GetLifePriceParamCount(int index)
    {
        return System.Convert.ToInt32(PD.m_LifePriceInfo.m_LifePrice[index].param_count);
    }

    public string GetLifePriceIcon_ID(int index)
    {
        return PD.m_LifePriceInfo.m_LifePrice[index].icon_id;
    }
    #endregion _LifePrice

    #region _ CreditPrice
    public int GetCreditPriceCID(int index)
    {
        // The gem-price getters take a zero-based row.
        return System.Convert.ToInt32(PD.m_CreditPriceInfo.m_CreditPrice[index].cid);
    }

    public int GetCreditPriceCredit(int index)
    {
        return System.Convert.ToInt32(PD.m_CreditPriceInfo.m_CreditPrice[index].credit);
    }

    public int GetCreditPricePrice(int index)
    {
        return System.Convert.ToInt32(PD.m_CreditPriceInfo.m_CreditPrice[index].price);
    }

    public string GetCreditPriceIconID(int index)
    {
        return PD.m_CreditPriceInfo.m_CreditPrice[index].icon_id;
    }

    public string GetCreditPriceMobileID(int index)
    {
        return PD.m_CreditPriceInfo.m_CreditPrice[index].mobile_id;
    }
    #endregion _CreditPrice

    #region _ Dragon
    public int GetDragonDID(int index)
    {
        // The dragon getters take a zero-based row.
        return System.Convert.ToInt32(PD.m_DragonInfo.m_Dragon[index].did);
    }

    public string GetDragonDragonName(int index)
    {
        return PD.m_DragonInfo.m_Dragon[index].dragon_name;
    }

    public string GetDragonStarType(int index)
    {
        return PD.m_DragonInfo.m_Dragon[index].star_type;
    }

    public int GetDragonReqLevel1(int index)
    {
        return System.Convert.ToInt32(PD.m_DragonInfo.m_Dragon[index].star_req_level_1);
    }

    public int GetDragonReqLevel2(int index)
    {
        return System.Convert.ToInt32(PD.m_DragonInfo.m_Dragon[index].star_req_level_2);
    }

    public int GetDragonReqLevel3(int index)
    {
        return System.Convert.ToInt32(PD.m_DragonInfo.m_Dragon[index].star_req_level_3);
    }

    public int GetDragonReqLevel4(int index)
    {
        return System.Convert.ToInt32(PD.m_DragonInfo.m_Dragon[index].star_req_level_4);
    }

    public int GetDragonReqLevel5(int index)
    {
        return System.Convert.ToInt32(PD.m_DragonInfo.m_Dragon[index].star_req_level_5);
    }

    public int GetDragonIntro(int index)
    {
        return System.Convert.ToInt32(PD.m_DragonInfo.m_Dragon[index].intro);
    }

    public int GetDragonActiveUserLevel(int index)
    {
        return System.Convert.ToInt32(PD.m_DragonInfo.m_Dragon[index].activation_user_level);
    }

    public string GetDragonColor(int index)
    {
        return PD.m_DragonInfo.m_Dragon[index].color;
    }

    public string GetDragonShareUnlockIcon(int index)
    {
        return PD.m_DragonInfo.m_Dragon[index].share_unlock_icon;
    }

    public string GetDragonShareLevelupIcon(int index)
    {
        return PD.m_DragonInfo.m_Dragon[index].share_levelup_icon;
    }

    public int GetDragonLevelReqStarCnt(int index, int DragonLevel)
    {
        int value = 0;
        // Returns the requirement for the next level. For example, DragonLevel 3 returns level 4's
        // count.
        switch (DragonLevel + 1)
        {
            case 2:
                {
                   value = GetDragonReqLevel2(index);
                }
                break;
            case 3:
                {
                    value = GetDragonReqLevel3(index);
                }
                break;
            case 4:
                {
                    value = GetDragonReqLevel4(index);
                }
                break;
            case 5:
                {
                    value = GetDragonReqLevel5(index);
                }
                break;
            default:
                {
                    // DragonLevel 0 or below, and 5 or above, also return level 5's count.
                    value = GetDragonReqLevel5(index);
                }
                break;
            
        }

        return value;
    }


    public int GetDragonCurrLevel(int index)
    {
        int iResult = 0;
        int StarCnt = 0;
        // Dragons 0 to 5 read star fields in the same order as the types: 3 reads _6, 4 reads _4
        // and 5 reads _5.
        switch (index)
        {
            case 0:
                {
                    StarCnt = GetPlayerStarPoint_1();
                } break;
            case 1:
                {
                    StarCnt = GetPlayerStarPoint_2();
                }
                break;
            case 2:
                {
                    StarCnt = GetPlayerStarPoint_3();
                }
                break;
            case 3:
                {
                    StarCnt = GetPlayerStarPoint_6();
                }
                break;
            case 4:
                {
                    StarCnt = GetPlayerStarPoint_4();
                }
                break;
            case 5:
                {
                    StarCnt = GetPlayerStarPoint_5();
                }
                break;
        }

        // Places the star count in a band. For example, with requirements 10, 30, 60 and 100, a
        // count of 45 gives level 3 and a count of 100 gives level 5.
        if (StarCnt < GetDragonReqLevel2(index))
        {
            iResult = 1;
        }
        else if (GetDragonReqLevel2(index) <= StarCnt && StarCnt < GetDragonReqLevel3(index))
        {
            iResult = 2;
        }
        else if (GetDragonReqLevel3(index) <= StarCnt && StarCnt < GetDragonReqLevel4(index))
        {
            iResult = 3;
        }
        else if (GetDragonReqLevel4(index) <= StarCnt && StarCnt < GetDragonReqLevel5(index))
        {
            iResult = 4;
        }
        else if (GetDragonReqLevel5(index) <= StarCnt)
        {
            iResult = 5;
        }
        return iResult;
    }   
    #endregion _ Dragon

    #region _ Friend
    public int GetFriendMID(int index)
    {
        // The friend getters guard only a missing list; the index itself is not checked.
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return System.Convert.ToInt32(PD.m_FriendInfo.m_Friend[index].mid);
        }
        else
            return 0;
    }

    public string GetFriendUID(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return PD.m_FriendInfo.m_Friend[index].uid;
        }
        else
            return string.Empty;
    }

    public int GetFriendGameLevel(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return System.Convert.ToInt32(PD.m_FriendInfo.m_Friend[index].game_level);
        }
        else
            return 0;
    }

    public int GetFriendStarPoint(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return System.Convert.ToInt32(PD.m_FriendInfo.m_Friend[index].star_point);
        }
        else
            return 0;
    }

    public int GetFriendStarPoint0101(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return System.Convert.ToInt32(PD.m_FriendInfo.m_Friend[index].star_point_0101);
        }
        else
            return 0;
    }

    public int GetFriendStarPoint0102(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return System.Convert.ToInt32(PD.m_FriendInfo.m_Friend[index].star_point_0102);
        }
        else
            return 0;
    }

    public int GetFriendStarPoint0103(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return System.Convert.ToInt32(PD.m_FriendInfo.m_Friend[index].star_point_0103);
        }
        else
            return 0;
    }

    public int GetFriendStarPoint0104(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return System.Convert.ToInt32(PD.m_FriendInfo.m_Friend[index].star_point_0104);
        }
        else
            return 0;
    }

    public int GetFriendStarPoint0105(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return System.Convert.ToInt32(PD.m_FriendInfo.m_Friend[index].star_point_0105);
        }
        else
            return 0;
    }

    public int GetFriendStarPoint0106(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return System.Convert.ToInt32(PD.m_FriendInfo.m_Friend[index].star_point_0106);
        }
        else
            return 0;
    }

    public string GetFriendFName(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return PD.m_FriendInfo.m_Friend[index].fb_fname;
        }
        else
            return string.Empty;
    }

    public string GetFriendName(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return PD.m_FriendInfo.m_Friend[index].fb_name;
        }
        else
            return string.Empty;
    }

    public string GetFriendImgSrc(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return PD.m_FriendInfo.m_Friend[index].fb_imgsrc;
        }
        else
            return string.Empty;
    }

    public int GetFriendLevelZone(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return System.Convert.ToInt32(PD.m_FriendInfo.m_Friend[index].level_zone);
        }
        else
            return 0;
    }

    public bool GetFriendSendable(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            // Only the exact text "1" counts as sendable.
            if (PD.m_FriendInfo.m_Friend[index].sendable.Equals("1"))
                return true;
            else
                return false;
        }
        else
            return false;
    }

    public int GetFriendWaiting(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return System.Convert.ToInt32(PD.m_FriendInfo.m_Friend[index].waiting);
        }
        else
            return 0;
    }
    //-------------------------------------------------
    public string GetFriendNameByUID(string uid)
    {
        string Value = string.Empty;

        // Linear search on uid; the first match wins, and the result is empty when there is no
        // match.
        if (PD.m_FriendInfo.m_Friend != null)
        {
            for (int i = 0; i < PD.m_FriendInfo.m_Friend.Length; i++)
            {
                if (PD.m_FriendInfo.m_Friend[i].uid.Equals(uid))
                {
                    Value = PD.m_FriendInfo.m_Friend[i].fb_name;
                    break;
                }
            }
        }
        else
            return string.Empty;

        return Value;
    }

    public string GetFriendFNameByUID(string uid)
    {
        string Value = string.Empty;

        if (PD.m_FriendInfo.m_Friend != null)
        {
            for (int i = 0; i < PD.m_FriendInfo.m_Friend.Length; i++)
            {
                if (PD.m_FriendInfo.m_Friend[i].uid.Equals(uid))
                {
                    Value = PD.m_FriendInfo.m_Friend[i].fb_fname;
                    break;
                }
            }
        }
        else
            return string.Empty;

        return Value;
    }

    public string GetFriendImgSrcByUID(string uid)
    {
        string Value = string.Empty;

        if (PD.m_FriendInfo.m_Friend != null)
        {
            for (int i = 0; i < PD.m_FriendInfo.m_Friend.Length; i++)
            {
                if (PD.m_FriendInfo.m_Friend[i].uid.Equals(uid))
                {
                    Value = PD.m_FriendInfo.m_Friend[i].fb_imgsrc;
                    break;
                }
            }
        }
        else
            return string.Empty;

        return Value;
    }

    public int GetFriendMaxLevel(string uid)
    {
        int Value = 0;

        if (PD.m_FriendInfo.m_Friend != null)
        {
            for (int i = 0; i < PD.m_FriendInfo.m_Friend.Length; i++)
            {
                if (PD.m_FriendInfo.m_Friend[i].uid.Equals(uid))
                {
                    // The friend's stored game level; 0 when the friend is not found.
                    Value = System.Convert.ToInt32(PD.m_FriendInfo.m_Friend[i].game_level);
                    break;
                }
            }
        }
        else
            return Value;

        return Value;
    }
    public string GetFriendImgSrc(string uid)
    {
        string Value = string.Empty;

        if (PD.m_FriendInfo.m_Friend != null)
        {
            for (int i = 0; i < PD.m_FriendInfo.m_Friend.Length; i++)
            {
                if (PD.m_FriendInfo.m_Friend[i].uid.Equals(uid))
                {
                    Value = PD.m_FriendInfo.m_Friend[i].fb_imgsrc;
                    break;
                }
            }
        }
        else
            return string.Empty;

        return Value;
    }

    public int GetFriendCount()
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            return PD.m_FriendInfo.m_Friend.Length;
        }
        return 0;
    }
    public List<string> GetFriendFriendName()
    {
        // Returns null when the friend list is missing; an empty list gives an empty result.
        List<string> Sendlist = new List<string>();

        if (PD.m_FriendInfo.m_Friend != null)
        {
            for (int i = 0; i < PD.m_FriendInfo.m_Friend.Length; i++)
            {   
                Sendlist.Add(PD.m_FriendInfo.m_Friend[i].fb_name);
            }
        }
        else
            return null;

        return Sendlist;
    }

    public List<string> GetFriendFriendUID()
    {
        List<string> Sendlist = new List<string>();

        if (PD.m_FriendInfo.m_Friend != null)
        {
            for (int i = 0; i < PD.m_FriendInfo.m_Friend.Length; i++)
            {
                Sendlist.Add(PD.m_FriendInfo.m_Friend[i].uid);
            }
        }
        else
            return null;

        return Sendlist;
    }
    //순위 찾기-_-??
    public int GetFriendMyRank(string uid)
    {
        // Returns the zero-based position in the friend list. The value 0 stands both for the
        // first friend and for no match.
        int Value = 0;
        if (PD.m_FriendInfo.m_Friend != null)
        {
            for (int i = 0; i < PD.m_FriendInfo.m_Friend.Length; i++)
            {
                if (PD.m_FriendInfo.m_Friend[i].uid.Equals(uid))
                {
                    Value = i; 
                    break;
                }
            }
        }
        else
            return 0;

        return Value;
    }

    public void SetFriendWaitingTime(int index, int count)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            // The count is stored as text.
            PD.m_FriendInfo.m_Friend[index].waiting = count.ToString();
        }
    }
    public void SetFriendSendable(int index)
    {
        if (PD.m_FriendInfo.m_Friend != null)
        {
            // Sets the friend's sendable field to "0", so GetFriendSendable reads false.
            PD.m_FriendInfo.m_Friend[index].sendable = "0";
        }
    }
    #endregion _ Friend
    #endregion _FirstConnect
}
