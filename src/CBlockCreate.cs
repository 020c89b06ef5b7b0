/*
 * Builds and refills an 8x8 puzzle board from per-stage string data. Stage strings from
 * GameDataManager.PTR hold "x_y_code" entries separated by '/', and these are parsed into block,
 * frame and cover grids once CreateMapMemory has allocated every cell. CreateStage_EmptyBlock then
 * draws codes for cells still coded "-1" until the match check accepts them.
 * Set_Random_Create_Block picks codes by weight from CREATEMAPDATA, and Create_BlockData reuses it
 * to refill empty runs per column, first spending the pending "1401"/"1601" counts held in
 * BlockManager.PTR. SetObsActive ORs flags into BlockManager.PTR.e_Check from the board, frames,
 * weight table keys and the clicked level.
 */
using UnityEngine;
using System.Collections.Generic;

public class CBlockCreate
{
	/// <summary>
	/// Scene object named "BlockMask", looked up on the first SetBlockMask call and reused on later
	/// calls.
	/// </summary>
	private GameObject m_goMask;

	/// <summary>
	/// Positions (x, y) of entries that went through the last branch of CreateStage_MapBlock,
	/// meaning codes that are neither wrap codes nor codes containing "700"; it is cleared at the
	/// start of each call.
	/// </summary>
	public List<Vector2> m_FBP = new List<Vector2>();

    public CBlockCreate()
	{

	}

	~CBlockCreate()	{}

    public void Init()
    {

    }

    /// <summary>
    /// Must run before any CreateStage_ method, since those call SetBlockData on existing cells.
    /// Each array must be at least 8x8, and every cell gets a new object that replaces whatever was
    /// there.
    /// </summary>
    public void CreateMapMemory(NormalBlock[,] map, BlockFrame[,] frame, BlockFrame[,] cover)
    {
        for (int i = 0; i < 8; ++i)
        {
            for (int j = 0; j < 8; ++j)
            {
                map[i, j] = new NormalBlock();
                frame[i, j] = new BlockFrame();
                cover[i, j] = new BlockFrame();
            }
        }
    }

    /// <summary>
    /// Example: "5_4_0130/6_6_0130" puts code "0130" at (5,4) and at (6,6). The code checks run in
    /// order: a code containing "030" or "070" goes on the cell's wrap block, one containing "700"
    /// fills the 2x2 square from (x,y) to (x+1,y+1), and any other code replaces the cell's own
    /// block data.
    /// </summary>
    public void CreateStage_MapBlock(NormalBlock[,] map, int level)
    {
        m_FBP.Clear();
        int posX, posY;

        string str = GameDataManager.PTR.GetGameInsertBlock(level);

        string[] BlockArray = str.Split('/'); //5_4_0130/6_6_0130
        foreach (string BlockStr in BlockArray)
        {
            // Skips the empty pieces that Split yields for a leading, trailing or doubled '/'.
            if (BlockStr == string.Empty)
                continue;

            string[] Block = BlockStr.Split('_');//[5] [4] [0130]

            // Convert.ToInt32 throws on a non-numeric part, and an entry with fewer than three
            // parts makes the Block indexing throw, so every entry needs the x_y_code form.
            posX = System.Convert.ToInt32(Block[0]);
            posY = System.Convert.ToInt32(Block[1]);

            // Uses Contains, not Equals, and is tested first, so a code holding both "070" and
            // "700" goes to the wrap block.
            if (Block[2].Contains("030") || Block[2].Contains("070"))
            {
                map[posX, posY].m_WrapBlock.SetBlockData(GameDataManager.PTR.GetBlockData(Block[2]));
            }
            else if (Block[2].Contains("700"))
            {
                map[posX, posY].SetBlockData(GameDataManager.PTR.GetBlockData(Block[2]));
                map[posX+1, posY].SetBlockData(GameDataManager.PTR.GetBlockData(Block[2]));
                map[posX, posY+1].SetBlockData(GameDataManager.PTR.GetBlockData(Block[2]));
                map[posX+1, posY+1].SetBlockData(GameDataManager.PTR.GetBlockData(Block[2]));
            }
            else
            {
                // Each "1401" raises both the total and the current count by one, so the two stay
                // equal after loading; Create_BlockData only spawns "1401" while they differ.
                if (Block[2].Equals("1401"))
                {
                    BlockManager.PTR.m_iIPC++;
                    BlockManager.PTR.m_iCurrIPC++;
                }

                // "1601" is counted the same way, but only on levels above 400; on lower levels it
                // is placed without being counted.
                if (level > 400)
                {
                    if (Block[2].Equals("1601"))
                    {
                        BlockManager.PTR.m_iBC++;
                        BlockManager.PTR.m_iCurrBC++;
                    }
                }

                m_FBP.Add(new Vector2(posX, posY));

                map[posX, posY].SetBlockData(GameDataManager.PTR.GetBlockData(Block[2]));
            }
        }

    }

    /// <summary>
    /// Uses the same format as blocks, and only codes "0002" and "0003" are applied. An empty
    /// string splits into one empty entry, which the loop skips.
    /// </summary>
    public void CreateStage_FrameBlock(BlockFrame[,] Frame, int level)
    {
        int posX, posY;

        string str = GameDataManager.PTR.GetGameInsertFrame(level);
        string[] FrameArray = str.Split('/'); //5_4_0130/6_6_0130
        foreach (string FrameStr in FrameArray)
        {
            if (FrameStr == string.Empty)
                continue;

            string[] Frames = FrameStr.Split('_');//[5] [4] [0130]

            posX = System.Convert.ToInt32(Frames[0]);
            posY = System.Convert.ToInt32(Frames[1]);

            if (Frames[2].Equals("0002") || Frames[2].Equals("0003"))
            {
                // The frame data is cast to CBlock before it is stored.
                Frame[posX, posY].SetBlockData((CBlock)GameDataManager.PTR.GetFrameData(Frames[2]));
            }
        }
    }

    /// <summary>
    /// Only code "0004" is applied to the cover grid, and a stage with no cover string returns at
    /// once.
    /// </summary>
    public void CreateStage_CoverBlock(BlockFrame[,] Cover, int level)
    {
        int posX, posY;

        string str = GameDataManager.PTR.GetGameInsertCover(level);

        if (str.Equals(string.Empty))
            return;

        string[] FrameArray = str.Split('/'); //5_4_0130/6_6_0130
        foreach (string FrameStr in FrameArray)
        {
            if (FrameStr == string.Empty)
                continue;

            string[] Frames = FrameStr.Split('_');//[5] [4] [0130]

            posX = System.Convert.ToInt32(Frames[0]);
            posY = System.Convert.ToInt32(Frames[1]);

            if (Frames[2].Equals("0004"))
            {
                Cover[posX, posY].SetBlockData((CBlock)GameDataManager.PTR.GetFrameData(Frames[2]));
            }
        }
    }

    /// <summary>
    /// Scans i, then j, from 0 to 7, so earlier cells are already set when later ones are drawn.
    /// </summary>
    public void CreateStage_EmptyBlock(NormalBlock[,] map, BlockFrame[,] cover)
    {
        string code = string.Empty;

        for (int i = 0; i < 8; ++i)
        {
            for (int j = 0; j < 8; ++j)
            {
                if (map[i, j].code == "-1")
                {
                    if (map[i, j].code.Contains("700"))
                    {

                    }
                    else
                    {
                        // Exits only through the break below: a draw rejected by the wrap check,
                        // or one failing the match check, draws again.
                        while (true)
                        {
                            code = Set_Random_Create_Block();

                            // A cell wrapped with "0301" accepts only codes containing "010",
                            // "0701" also accepts codes containing "110", and any other wrap
                            // accepts any code.
                            if (map[i, j].m_WrapBlock.code == "0301")
                            {
                                if (code.Contains("010"))
                                {
                                    map[i, j].SetBlockData(GameDataManager.PTR.GetBlockData(code));
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else if (map[i, j].m_WrapBlock.code == "0701")
                            {
                                if (code.Contains("010") || code.Contains("110"))
                                {
                                    map[i, j].SetBlockData(GameDataManager.PTR.GetBlockData(code));
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                map[i, j].SetBlockData(GameDataManager.PTR.GetBlockData(code));
                            }
                           

                            // A true result from Check3MatchNormalBlock for this cell, given map
                            // and cover, keeps the current code and ends the loop.
                            if (BlockManager.PTR.m_BlockCheck.Check3MatchNormalBlock(map, cover, new Vector2(i, j)) == true)
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// For each column (first index), y runs from 7 down to 0 collecting consecutive "-1" cells. A
    /// "0000" cell commits the run to createPos, any other code discards it, and a run still open
    /// past y=0 is committed. Example: y=7 "-1", y=6 "0501", y=5 "-1", y=4 "0000" discards (col,7)
    /// and commits (col,5).
    /// </summary>
    public void Create_BlockData(NormalBlock[,] map)
    {
        // Declared outside the loop and reset to 7 after each column, because the inner for has no
        // initializer.
        int y = 7;
        string Code = string.Empty;
        int chance = 0;

        List<Vector2> voidPos = new List<Vector2>();
        List<Vector2> createPos = new List<Vector2>();

        for (int col = 0; col < 8; ++col )
        {
            for (; y >= 0; --y )
            {
                if (map[col, y].code == "-1")
                {
                    voidPos.Add(new Vector2(col, y));
                }
                else if (map[col, y].code == "0000")
                {
                    for (int i = 0; i < voidPos.Count; i++)
                    {
                        createPos.Add(voidPos[i]);
                    }

                    voidPos.Clear();
                }
                else
                {
                    voidPos.Clear();
                }
            }//for (; y >= 0; --y )

            if (voidPos.Count > 0)
            {
                for (int i = 0; i < voidPos.Count; i++)
                {
                    createPos.Add(voidPos[i]);
                }

                voidPos.Clear();
            }

            y = 7;
        }

        for (int i = 0; i < createPos.Count; ++i)
        {
            // While m_iIPC differs from m_iCurrIPC, each created cell gets "1401" and the current
            // count rises by one. Then "1601" is placed the same way for the m_iBC pair. Only
            // after both pairs match are codes drawn at random.
            if (BlockManager.PTR.m_iIPC != BlockManager.PTR.m_iCurrIPC)    { Code = "1401"; BlockManager.PTR.m_iCurrIPC++; }
            else if (BlockManager.PTR.m_iBC != BlockManager.PTR.m_iCurrBC) { Code = "1601"; BlockManager.PTR.m_iCurrBC++; }
            else                                                           Code = Set_Random_Create_Block();

            map[(int)createPos[i].x, (int)createPos[i].y].SetBlockData(GameDataManager.PTR.GetBlockData(Code));

            //PremiumChance
            if (GameDataManager.PTR.m_iFChance != 0)
            {
                if (map[(int)createPos[i].x, (int)createPos[i].y].code.Contains("010"))
                {
                    chance = Random.Range(0, 1000);

                    if (chance < GameDataManager.PTR.m_iFChance * 10)
                    {
                        map[(int)createPos[i].x, (int)createPos[i].y].m_WrapBlock.SetBlockData(GameDataManager.PTR.GetBlockData("0301"));
                    }
                }
            }
        }

        createPos.Clear();
    }

    /// <summary>
    /// Keys and Values of the same dictionary enumerate in matching order, so index i pairs a code
    /// with its weight. The ranges are [0,v0], then [v0,v0+v1], and so on, with earlier matches
    /// winning; weights 50, 30, 20 therefore map 1–50, 51–80 and 81–100 to the three codes.
    /// </summary>
    public string Set_Random_Create_Block()
    {
        //Random Block Table
        List<string> keyList = new List<string>(GameDataManager.PTR.CREATEMAPDATA.Keys);
        List<int> valueList = new List<int>(GameDataManager.PTR.CREATEMAPDATA.Values);

        int randomNum = 0;
        string code = string.Empty;
        int listIndex = 0;
        int L = 0;
        int R = 0;

        // The integer Random.Range excludes its maximum, so randomNum runs from 1 to 100.
        randomNum = Random.Range(1, 101);

        R = valueList[listIndex];

        while (listIndex <= keyList.Count - 1)
        {
            if (L <= randomNum && randomNum <= R)
            {
                code = keyList[listIndex];
                break;
            }

            L += valueList[listIndex];
            listIndex++;
            R += valueList[listIndex];
        }

        return code;
    }

    /// <summary>
    /// The loop indexes map[row, col] with col as the outer loop, so imY is the smallest second
    /// index holding any cell whose code is not "0000" or "0001". The mask's y becomes 330 - 75*imY
    /// (imY 2 gives 180), x becomes 0 and z is kept. If no such cell exists, the mask does not
    /// move.
    /// </summary>
    public void SetBlockMask(NormalBlock[,] map)
    {
        bool isFirst = false;
        int imY = 0;

        if (null == m_goMask)
        {
            m_goMask = GameObject.Find("BlockMask");
        }

        for (int col = 0; col < 8; ++col)
        {
            for (int row = 0; row < 8; ++row)
            {
                if (map[row, col].code == "0000" || map[row, col].code == "0001")
                    continue;

                imY = col;
                isFirst = true;

                if (isFirst)
                {
                    break;
                }
            }

            if (isFirst)
            {
                break;
            }
        }

        if (isFirst)
        {
            m_goMask.transform.localPosition = new Vector3(0.0f, 330 - (75 * imY), m_goMask.transform.localPosition.z);
        }

    }

    /// <summary>
    /// Only ORs bits into e_Check and never clears them, so flags from earlier calls remain set.
    /// </summary>
    public void SetObsActive(NormalBlock[,] map, BlockFrame[,] frame)
    {
        int level = 0;

        List<string> keyList = new List<string>(GameDataManager.PTR.CREATEMAPDATA.Keys);

        //블럭 스킬 활성화
        for (int col = 0; col < 8; ++col)
        {
            for (int row = 0; row < 8; ++row)
            {
                // The "0301" wrap is tested first, so a wrapped cell contributes FLOWER and not
                // the flag for its own code.
                if (map[col, row].m_WrapBlock.code.Equals("0301"))     BlockManager.PTR.e_Check |= eObsActive.FLOWER;
                else if (map[col, row].code.Equals("0401"))            BlockManager.PTR.e_Check |= eObsActive.BARREL;
                else if (map[col, row].code.Equals("0501"))            BlockManager.PTR.e_Check |= eObsActive.ROCK;
                else if (map[col, row].code.Equals("0601"))            BlockManager.PTR.e_Check |= eObsActive.NAUTIL;
                else if (map[col, row].code.Equals("0701"))            BlockManager.PTR.e_Check |= eObsActive.NET;
                else if (map[col, row].code.Equals("0801") || map[col, row].code.Equals("0802") || map[col, row].code.Equals("1501") || map[col, row].code.Equals("1502") || map[col, row].code.Equals("1503"))
                                                                       BlockManager.PTR.e_Check |= eObsActive.SILVER;
                else if (map[col, row].code.Equals("1201"))            BlockManager.PTR.e_Check |= eObsActive.IVY;
                else if (map[col, row].code.Equals("1301"))            BlockManager.PTR.e_Check |= eObsActive.CANNON;
                else if (map[col, row].code.Equals("1401"))            BlockManager.PTR.e_Check |= eObsActive.ICEPERL;
                else if (map[col, row].code.Equals("1601"))            BlockManager.PTR.e_Check |= eObsActive.BOMB;
                else if (map[col, row].code.Equals("7001") || map[col, row].code.Equals("7002"))
                                                                       BlockManager.PTR.e_Check |= eObsActive.BIGPIG;
                else if (map[col, row].code.Equals("6001") || map[col, row].code.Equals("6002") || map[col, row].code.Equals("6003"))
                                                                       BlockManager.PTR.e_Check |= eObsActive.COMBO;
                else if (map[col, row].code.Equals("0402"))            BlockManager.PTR.e_Check |= eObsActive.BARREL2;
                else if (map[col, row].code.Equals("0602"))            BlockManager.PTR.e_Check |= eObsActive.NAUTIL2;
            }
        }

        //프레임 또는 커버에 따른 스킬 활성화
        for (int col = 0; col < 8; ++col)
        {
            for (int row = 0; row < 8; ++row)
            {
                // Both frame codes are tested independently, not through else-if.
                if (frame[col, row].code.Equals("0003"))     BlockManager.PTR.e_Check |= eObsActive.LIGHT;
                if (frame[col, row].code.Equals("0002"))     BlockManager.PTR.e_Check |= eObsActive.DIRTY;
            }
        }

        //생성해야할 블록에 따른 스킬 활성화
        for (int i = 0; i < keyList.Count; ++i)
        {
            //프리미엄블럭 확률이 있는경우 스킬 bool을 true로
            if (GameDataManager.PTR.m_iFChance != 0)
            {
                // Sits inside the key loop, so it runs only when the weight table has at least one
                // key.
                BlockManager.PTR.e_Check |= eObsActive.FLOWER;
            }

            {
                // Sets flags for codes the refill can spawn later, even when the board holds none
                // of them now.
                if (keyList[i].Equals("0601"))                                              BlockManager.PTR.e_Check |= eObsActive.NAUTIL;
                else if (keyList[i].Equals("0801") || keyList[i].Equals("0802") || keyList[i].Equals("1501") || keyList[i].Equals("1502") || keyList[i].Equals("1503"))
                                                                                            BlockManager.PTR.e_Check |= eObsActive.SILVER;
                else if (keyList[i].Equals("1401"))                                         BlockManager.PTR.e_Check |= eObsActive.ICEPERL;
                else if (keyList[i].Equals("1601"))                                         BlockManager.PTR.e_Check |= eObsActive.BOMB;
                else if (keyList[i].Equals("0602"))                                         BlockManager.PTR.e_Check |= eObsActive.NAUTIL2;
            }
        }

        //작은돼지 카운트에 따른 스킬 활성화
        level = PlayerManager.PTR.m_iClickLevel;
                
        // Above level 100, SMALLPIG is set every 15 levels: 115 gives 15, and 15 % 15 == 0 sets
        // it; 116 gives 16 and does not; 200 gives 100 and does not.
        if (level > 100)
        {
            level -= 100;
            if (level % 15 == 0)
            {
                BlockManager.PTR.e_Check |= eObsActive.SMALLPIG;
            }
        }
    }
}
