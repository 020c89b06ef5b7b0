/*
 * Applies the scoring rules of an 8x8 block board after a match. It spreads extra points from
 * combo lines and cleared cells onto nearby blocks, plays combo effects one queued combo at a
 * time, and turns cleared cells into goal counts, dragon gauges and player score. Block state
 * lives in the NormalBlock and BlockFrame grids passed in, indexed [x,y] with 0..7 on each axis.
 * The lists of cleared cells come from BlockManager.PTR.m_BlockCheck, and goal, clear-ID, effect
 * and score data come from the GameDataManager, EffectManager and PlayerManager singletons. Combos
 * are walked through m_iDelBidx: CreateComboEffect and CreateSubEffect show the combo at that
 * index, and CheckAllEffectCount applies its points and advances the index once all effects have
 * ended.
 */
using UnityEngine;
using System.Collections.Generic;

public class CBlockCombo
{
	/// <summary>
	/// Scratch reference that the label methods reuse for the "Point" text mesh of the block being
	/// updated.
	/// </summary>
	private tk2dTextMesh m_TextMesh;
	/// <summary>
	/// Scratch copy of a goal entry. Each goal update reads GOALBLOCK[j] into it, changes the
	/// count, and stores it back at the same index.
	/// </summary>
	private GoalBlock m_ClearData;
	public List<Vector2> DelStandPos;
	/// <summary>
	/// Holds the cells that already got their neighbour point during one SetDelBlockAroundPoint
	/// call. It is emptied at the end of that call, so the next combo starts fresh.
	/// </summary>
	private List<Vector2> AroundPoint;
	/// <summary>
	/// Index of the combo in m_LDelBlock that is currently being shown and applied. Only
	/// CheckAllEffectCount advances it, and this class never sets it back to 0.
	/// </summary>
	public int m_iDelBidx;
	/// <summary>
	/// Two-state flag for ShowComboText. 0 means the combo text has not been spawned in this cycle;
	/// 1 means it has, and the method is waiting for the effects to finish.
	/// </summary>
	private int m_iCTStatus=0;


	public CBlockCombo ()
	{
	}
	
	~CBlockCombo()
	{
	}
	
	/// <summary>
	/// Creates the two lists. SetDelBlockAroundPoint, and CheckAllEffectCount through it,
	/// dereference AroundPoint, so Init has to run before them.
	/// </summary>
	public void Init()
	{
		DelStandPos=new List<Vector2>();
		AroundPoint=new List<Vector2>();//임시 변수. 주변에 추가 된 것. 중복은 하지 않는다.
	}

    /// <summary>
    /// Adds combo bonus points along the column and row through the combo's stand cell (iX,iY).
    /// Each pass of i checks the column cell (iX,i) and the row cell (i,iY). The column gets points
    /// for P4X1_* and P5X1, the row gets points for P1X4_* and P1X5, and P3X3 and P3X5 touch both.
    /// </summary>
    public void ComboBlockAddPoint(NormalBlock[,] map, BlockFrame[,] cover, DelBlock delblock)
    {
		int iX = (int)delblock.m_vStandPos.x;
		int iY = (int)delblock.m_vStandPos.y;

		for(int i=0;i<8;i++)
		{
			// A normal block qualifies only when its code is a clear ID containing "010", it is
			// not already marked deleted, its frame code is not "0004", and its wrap block code is
			// not "0701".
			if(GameDataManager.PTR.CLEARID.Contains(map[iX,i].code)==true && map[iX,i].m_bDelete==false && map[iX, i].code.Contains("010") == true &&
				cover[iX, i].code.Equals("0004") == false && map[iX, i].m_WrapBlock.code.Equals("0701") == false)
			{
				switch(delblock.m_ComboType)
				{
                    case ComboType.P4X1_1:
                        map[iX, i].AddPoint(1);
                        break;
                    case ComboType.P4X1_2:
                        map[iX, i].AddPoint(1);
                        break;
				case ComboType.P5X1:
					map[iX,i].AddPoint(5);
					break;
				// For P3X5 the column bonus depends on delblock.y: 5 gives 3 points, 3 gives 5
				// points, and any other value gives nothing. The row case below uses delblock.x
				// the same way.
				case ComboType.P3X5:
					if(delblock.y==5)
						map[iX,i].AddPoint(3);
					else if(delblock.y==3)
						map[iX,i].AddPoint(5);
					break;
				// With P3X3 the stand cell lies in both the row and the column. If it qualifies,
				// it gets 3 from each check, 6 in all.
				case ComboType.P3X3:
					map[iX,i].AddPoint(3);
					break;
				}
			}
			
			if(GameDataManager.PTR.CLEARID.Contains(map[i,iY].code)==true && map[i,iY].m_bDelete==false && map[i, iY].code.Contains("010") == true &&
				cover[i, iY].code.Equals("0004") == false && map[i, iY].m_WrapBlock.code.Equals("0701") == false)
			{
				switch(delblock.m_ComboType)
				{
                    case ComboType.P1X4_1:
                        map[i, iY].AddPoint(1);
                        break;
                    case ComboType.P1X4_2:
                        map[i, iY].AddPoint(1);
                        break;
				case ComboType.P1X5:
					map[i,iY].AddPoint(5);
					break;
				case ComboType.P3X5:
					if(delblock.x==5)
						map[i,iY].AddPoint(3);
					else if(delblock.x==3)
						map[i,iY].AddPoint(5);
					break;
				case ComboType.P3X3:
					map[i,iY].AddPoint(3);
					break;
				}
			}
			
			// An obstacle gets one point more than a normal block does for the same combo: 6
			// instead of 5, 4 instead of 3, 2 instead of 1. It skips the deleted and wrap checks,
			// and P3X5 gives it 4 whatever delblock.x and delblock.y are.
			if (GameDataManager.PTR.CLEARID.Contains(map[iX, i].code) == true && map[iX,i].code.Contains("600") && cover[iX, i].code.Equals("0004") == false)//장애물 블럭은 한단계 기본 삭감.
			{
				switch(delblock.m_ComboType)
				{
				case ComboType.P5X1:
                        map[iX, i].AddPoint(6);
					break;
				case ComboType.P3X5:
                    case ComboType.P3X3:
                        map[iX, i].AddPoint(4);
					break;
                    case ComboType.P4X1_1:
                    case ComboType.P4X1_2:
                        map[iX, i].AddPoint(2);
                        break;
				}
			}
			
			// Same obstacle rule for the row. For example, a P1X5 combo standing in row 2 adds 6
			// to every uncovered clear-ID obstacle among (0,2)..(7,2).
			if (GameDataManager.PTR.CLEARID.Contains(map[i, iY].code) == true && map[i,iY].code.Contains("600") && cover[i, iY].code.Equals("0004") == false)
			{
				switch(delblock.m_ComboType)
				{
				case ComboType.P1X5:
                        map[i, iY].AddPoint(6);
					break;
				case ComboType.P3X5:
                    case ComboType.P3X3:
                        map[i, iY].AddPoint(4);
					break;
                    case ComboType.P1X4_1:
                    case ComboType.P1X4_2:
                        map[i, iY].AddPoint(2);
                        break;
				}
			}
		}
	}

	/// <summary>
	/// For every cell of every group in m_lNorDelBlock, adds 1 to each qualifying orthogonal
	/// neighbour. There is no duplicate check and no cover check, so a neighbour touching two
	/// cleared cells gets 2.
	/// </summary>
	public void NormalBlockAddPoint(NormalBlock[,] map)//콤보 블럭의 주변 블럭
	{
		if(BlockManager.PTR.m_BlockCheck.m_lNorDelBlock.Count<=0)
			return;
		int iX, iY;
		for(int i=0;i<BlockManager.PTR.m_BlockCheck.m_lNorDelBlock.Count;i++)
		{
			for(int j=0;j<BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[i].DelList.Count;j++)
			{
				iX=(int)BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[i].DelList[j].x;
				iY=(int)BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[i].DelList[j].y;
				
				// The iX<7, iX>0, iY<7 and iY>0 tests keep each neighbour inside the 8x8 grid. For
				// example, a cell at (7,0) only has (6,0) and (7,1) checked.
				if(iX<7 && map[iX+1,iY].m_bDelete==false && map[iX+1,iY].code.Contains("010")==true && GameDataManager.PTR.CLEARID.Contains(map[iX+1,iY].code)==true && map[iX+1,iY].m_WrapBlock.code!="0701")
				{
					map[iX+1,iY].AddPoint(1);
				}
				if(iX>0 && map[iX-1,iY].m_bDelete==false && map[iX-1,iY].code.Contains("010")==true && GameDataManager.PTR.CLEARID.Contains(map[iX-1,iY].code)==true && map[iX-1,iY].m_WrapBlock.code!="0701")
				{
					map[iX-1,iY].AddPoint(1);
				}
				if(iY<7 && map[iX,iY+1].m_bDelete==false && map[iX,iY+1].code.Contains("010")==true && GameDataManager.PTR.CLEARID.Contains(map[iX,iY+1].code)==true && map[iX,iY+1].m_WrapBlock.code!="0701")
				{
					map[iX,iY+1].AddPoint(1);
				}
				if(iY>0 && map[iX,iY-1].m_bDelete==false && map[iX,iY-1].code.Contains("010")==true && GameDataManager.PTR.CLEARID.Contains(map[iX,iY-1].code)==true && map[iX,iY-1].m_WrapBlock.code!="0701")
				{
					map[iX,iY-1].AddPoint(1);
				}
				// obstacle	
				if(iX<7 && map[iX+1,iY].code.Contains("600") == true)
				{
					map[iX+1,iY].AddPoint(1);
				}
				if(iX>0 && map[iX-1,iY].code.Contains("600") == true)
				{
					map[iX-1,iY].AddPoint(1);
				}
				if(iY<7 && map[iX,iY+1].code.Contains("600") == true)
				{
					map[iX,iY+1].AddPoint(1);
				}
				if(iY>0 && map[iX,iY-1].code.Contains("600") == true)
				{
					map[iX,iY-1].AddPoint(1);
				}
			}
		}
	}

	/// <summary>
	/// Adds the 1-point neighbour bonus around the cells of one combo's DelList. Normal neighbours
	/// are recorded in AroundPoint, so each gets at most 1 point per call even when it touches
	/// several cleared cells, and cells with a "0004" frame are skipped. Obstacles are not
	/// recorded, so an obstacle beside three cleared cells gets 3.
	/// </summary>
	public void SetDelBlockAroundPoint(NormalBlock[,] map, BlockFrame[,] cover, DelBlock delBlock)
	{
		// The early return tests the whole m_LDelBlock list, not delBlock itself. An empty DelList
		// simply runs no loop.
		if(BlockManager.PTR.m_BlockCheck.m_LDelBlock.Count<=0)
			return;
		int iX, iY;
		
		for(int j=0;j<delBlock.DelList.Count;j++)
		{
			iX=(int)delBlock.DelList[j].x;
			iY=(int)delBlock.DelList[j].y;
			
			// The cell is recorded in AroundPoint before it gets its point, so later cells of the
			// same DelList skip it.
			if(iX<7 && map[iX+1,iY].m_bDelete==false && GameDataManager.PTR.CLEARID.Contains(map[iX+1,iY].code)==true 
				&& AroundPoint.Contains(new Vector2(iX+1,iY))==false && map[iX+1,iY].code.Contains("010")==true && map[iX+1,iY].m_WrapBlock.code!="0701" 
				&& cover[iX+1, iY].code.Equals("0004") == false)
			{
				AroundPoint.Add(new Vector2(iX+1,iY));
				map[iX+1,iY].AddPoint(1);
			}
			if(iX>0 && map[iX-1,iY].m_bDelete==false && GameDataManager.PTR.CLEARID.Contains(map[iX-1,iY].code)==true 
				&& AroundPoint.Contains(new Vector2(iX-1,iY))==false && map[iX-1,iY].code.Contains("010")==true && map[iX-1,iY].m_WrapBlock.code!="0701" 
				&& cover[iX-1, iY].code.Equals("0004") == false)
			{
				AroundPoint.Add(new Vector2(iX-1,iY));
				map[iX-1,iY].AddPoint(1);
			}
			if(iY<7 && map[iX,iY+1].m_bDelete==false && GameDataManager.PTR.CLEARID.Contains(map[iX,iY+1].code)==true 
				&& AroundPoint.Contains(new Vector2(iX,iY+1))==false && map[iX,iY+1].code.Contains("010")==true && map[iX,iY+1].m_WrapBlock.code!="0701" 
				&& cover[iX, iY+1].code.Equals("0004") == false)
			{
				AroundPoint.Add(new Vector2(iX,iY+1));
				map[iX,iY+1].AddPoint(1);
			}
			if(iY>0 && map[iX,iY-1].m_bDelete==false && GameDataManager.PTR.CLEARID.Contains(map[iX,iY-1].code)==true 
				&& AroundPoint.Contains(new Vector2(iX,iY-1))==false && map[iX,iY-1].code.Contains("010")==true && map[iX,iY-1].m_WrapBlock.code!="0701" 
				&& cover[iX, iY-1].code.Equals("0004") == false)
			{
				AroundPoint.Add(new Vector2(iX,iY-1));
				map[iX,iY-1].AddPoint(1);
			}
			
			if(iX<7 && map[iX+1,iY].code.Contains("600") && cover[iX+1, iY].code.Equals("0004") == false)
			{
				map[iX+1,iY].AddPoint(1);
			}
			if(iX>0 && map[iX-1,iY].code.Contains("600") && cover[iX-1, iY].code.Equals("0004") == false)
			{
				map[iX-1,iY].AddPoint(1);
			}
			if(iY<7 && map[iX,iY+1].code.Contains("600") && cover[iX, iY+1].code.Equals("0004") == false)
			{
				map[iX,iY+1].AddPoint(1);
			}
			if(iY>0 && map[iX,iY-1].code.Contains("600") && cover[iX, iY-1].code.Equals("0004") == false)
			{
				map[iX,iY-1].AddPoint(1);
			}
		}
		AroundPoint.Clear();//주변 중복 추가 방지용 임시 변수 초기화.
	}
	
	/// <summary>
	/// Calls ResetPoint on every cell except three kinds: cleared cells in m_lAllDelBlock, cells
	/// coded "-1", and obstacles. Cleared cells and obstacles therefore keep the points they
	/// gathered, which AddClearCnt, AddComboClearCnt and SetPlayerScore read.
	/// </summary>
	public void ResetBlockPoint(NormalBlock[,] map)
	{
		for(int y=0;y<8;y++)//Y
		{
			for(int x=0;x<8;x++)//X
			{
				// This List.Contains scans all cleared cells again for each of the 64 board cells.
				if(BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Contains(new Vector2(x,y))==true)
					continue;
				if(map[x,y].code=="-1" || map[x,y].code.Contains("600")==true)
					continue;
				map[x,y].ResetPoint();
			}
		}
	}
	
	/// <summary>
	/// For each cleared cell, adds its m_iPoint both to BlockManager.PTR.ComboPoint and to the
	/// m_iCurrCnt of every goal whose BlockID equals the cell's code. For example, a cleared goal
	/// block holding 4 points raises that goal by 4 and ComboPoint by 4. Then each cleared wrap in
	/// m_lWrapDelBlock adds exactly 1 to the goal matching the wrap block's code.
	/// </summary>
	public void AddClearCnt(NormalBlock[,] map)//꼬인 블럭의 표적 블럭 처리.
	{
		int iX, iY;
		for(int i=0;i<BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Count;i++)
		{
			iX = (int)BlockManager.PTR.m_BlockCheck.m_lAllDelBlock[i].x;
			iY = (int)BlockManager.PTR.m_BlockCheck.m_lAllDelBlock[i].y;
			BlockManager.PTR.ComboPoint+=map[iX,iY].m_iPoint;
			// If several goal entries share one BlockID, every one of them is increased.
			for(int j=0;j<GameDataManager.PTR.GOALBLOCK.Count;j++)
			{
				if(GameDataManager.PTR.GOALBLOCK[j].BlockID==map[iX,iY].code)
				{
					m_ClearData=GameDataManager.PTR.GOALBLOCK[j];
					m_ClearData.m_iCurrCnt+=map[iX,iY].m_iPoint;
					GameDataManager.PTR.GOALBLOCK[j]=m_ClearData;
				}
			}
		}
		for(int i=0;i<BlockManager.PTR.m_BlockCheck.m_lWrapDelBlock.Count;i++)
		{
			iX = (int)BlockManager.PTR.m_BlockCheck.m_lWrapDelBlock[i].x;
			iY = (int)BlockManager.PTR.m_BlockCheck.m_lWrapDelBlock[i].y;
			for(int j=0;j<GameDataManager.PTR.GOALBLOCK.Count;j++)
			{
				if(GameDataManager.PTR.GOALBLOCK[j].BlockID==map[iX,iY].m_WrapBlock.code)
				{
					m_ClearData=GameDataManager.PTR.GOALBLOCK[j];
					m_ClearData.m_iCurrCnt+=1;
					GameDataManager.PTR.GOALBLOCK[j]=m_ClearData;
				}
			}
		}
	}
	
	/// <summary>
	/// Sets, rather than adds, the goal count of each obstacle code to the cell's m_iPoint minus 1.
	/// For example, an obstacle with 5 points gives a count of 4. Cells are scanned row by row, so
	/// when two obstacles share a code, the one scanned last decides the count.
	/// </summary>
	public void AddComboClearCnt(NormalBlock[,] map)//장애물들을 목표 블럭에 더해줌.
	{
		for(int y=0;y<8;y++)//Y
		{
			for(int x=0;x<8;x++)//X
			{
				if(map[x,y].code.Contains("600"))
				{
					for(int j=0;j<GameDataManager.PTR.GOALBLOCK.Count;j++)
					{
						if(GameDataManager.PTR.GOALBLOCK[j].BlockID==map[x,y].code)
						{
							m_ClearData=GameDataManager.PTR.GOALBLOCK[j];
							m_ClearData.m_iCurrCnt = map[x,y].m_iPoint-1;
							GameDataManager.PTR.GOALBLOCK[j]=m_ClearData;
						}
					}
				}
			}
		}
	}
	
	public void ClearGoalBlock()
	{
		// Every entry is written back to GOALBLOCK after its count is zeroed.
		for(int i=0;i<GameDataManager.PTR.GOALBLOCK.Count;i++)//Stage fail, Cnt Reset
		{
			m_ClearData=GameDataManager.PTR.GOALBLOCK[i];
			m_ClearData.m_iCurrCnt=0;
			GameDataManager.PTR.GOALBLOCK[i]=m_ClearData;
		}
	}
	/// <summary>
	/// Sets every goal's current count to its goal count, so each goal reads as met.
	/// </summary>
	public void MaxGoalBlock()
	{
		for(int i=0;i<GameDataManager.PTR.GOALBLOCK.Count;i++)
		{
			m_ClearData=GameDataManager.PTR.GOALBLOCK[i];
			m_ClearData.m_iCurrCnt=m_ClearData.m_iGoalCnt;
			GameDataManager.PTR.GOALBLOCK[i]=m_ClearData;
		}
	}
	
	/// <summary>
	/// Writes each block's bonus on its "Point" text mesh as "+" followed by m_iPoint minus 1, so 4
	/// points shows "+3". Normal blocks are those with a prefab and with fix_enable and obstacle
	/// both "0"; their label is cleared when they have 1 point or less. The third branch is reached
	/// only when the normal-block test fails: it labels "600" obstacles with more than 1 point and
	/// expects them to have a prefab. An obstacle at 1 point or less keeps its old text.
	/// </summary>
	public void SetBlockLabel(NormalBlock[,] map)
	{
		for(int y=0;y<8;y++)//Y
		{
			for(int x=0;x<8;x++)//X
			{
                if (map[x, y].m_iPoint > 1 && map[x, y].m_goPrefab != null && map[x, y].fix_enable == "0" && map[x, y].obstacle == "0")
                {
					m_TextMesh = map[x,y].m_goPrefab.transform.FindChild("Point").GetComponent<tk2dTextMesh>();
					m_TextMesh.text = "+" + (map[x, y].m_iPoint-1).ToString();
                }

                else if (map[x, y].m_iPoint <= 1 && map[x, y].m_goPrefab != null && map[x, y].fix_enable == "0" && map[x, y].obstacle == "0")
                {
					m_TextMesh = map[x,y].m_goPrefab.transform.FindChild("Point").GetComponent<tk2dTextMesh>();
					m_TextMesh.text = string.Empty;
                }
				
				else if(map[x,y].m_iPoint > 1 && map[x, y].code.Contains("600") == true)
				{
					m_TextMesh = map[x,y].m_goPrefab.transform.FindChild("Point").GetComponent<tk2dTextMesh>();
					m_TextMesh.text = "+" + (map[x, y].m_iPoint-1).ToString();
				}
			}
		}
	}

	/// <summary>
	/// Clears the label only on normal blocks. Obstacle labels stay as SetBlockLabel last set them.
	/// </summary>
	public void ResetBlockLabel(NormalBlock[,] map)
	{
		for(int y=0;y<8;y++)//Y
		{
			for(int x=0;x<8;x++)//X
			{
				if (map[x, y].m_goPrefab != null && map[x, y].fix_enable == "0" && map[x, y].obstacle == "0")
				{
					m_TextMesh = map[x,y].m_goPrefab.transform.FindChild("Point").GetComponent<tk2dTextMesh>();
					m_TextMesh.text = string.Empty;
				}
			}
		}
	}

    /// <summary>
    /// Plays the sound and effect of combo m_iDelBidx and returns true, or returns false once the
    /// index has passed the end of m_LDelBlock. It does not advance the index, so calling it again
    /// before CheckAllEffectCount succeeds replays the same combo.
    /// </summary>
    public bool CreateComboEffect()
    {
        if (m_iDelBidx < BlockManager.PTR.m_BlockCheck.m_LDelBlock.Count)
        {
            switch (BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_ComboType)
            {
                case ComboType.P5X1:
                case ComboType.P1X5:
                    SoundManager.PTR.PlayOnceSound("combo51");
                    // The effect sits at Const.BLOCK_BPOS plus 76 units per cell, with y growing
                    // downward. For example, stand cell (2,3) gives an offset of (152, -228, 0).
                    EffectManager.PTR.CreateEffect("e_combo_5x1", Const.BLOCK_BPOS + new Vector3(BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_vStandPos.x * 76f, BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_vStandPos.y * -76f, 0f), Vector3.zero, string.Empty);
                    break;
                case ComboType.P4X1_1:
                    // The four P4X1/P1X4 types share one effect and differ only in rotation: 180
                    // about y for P4X1_1, none for P4X1_2, and +90 and -90 about z for P1X4_1 and
                    // P1X4_2.
                    EffectManager.PTR.CreateEffect("e_combo_4x1", Const.BLOCK_BPOS + new Vector3(BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_vStandPos.x * 76f, BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_vStandPos.y * -76f, 0f), new Vector3(0f, 180f, 0f), string.Empty);
                    SoundManager.PTR.PlayOnceSound("combo41");
                    break;
                case ComboType.P4X1_2:
                    EffectManager.PTR.CreateEffect("e_combo_4x1", Const.BLOCK_BPOS + new Vector3(BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_vStandPos.x * 76f, BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_vStandPos.y * -76f, 0f), Vector3.zero, string.Empty);
                    SoundManager.PTR.PlayOnceSound("combo41");
                    break;
                case ComboType.P1X4_1:
                    EffectManager.PTR.CreateEffect("e_combo_4x1", Const.BLOCK_BPOS + new Vector3(BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_vStandPos.x * 76f, BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_vStandPos.y * -76f, 0f), new Vector3(0f, 0f, 90f), string.Empty);
                    SoundManager.PTR.PlayOnceSound("combo41");
                    break;
                case ComboType.P1X4_2:
                    EffectManager.PTR.CreateEffect("e_combo_4x1", Const.BLOCK_BPOS + new Vector3(BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_vStandPos.x * 76f, BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_vStandPos.y * -76f, 0f), new Vector3(0f, 0f, -90f), string.Empty);
                    SoundManager.PTR.PlayOnceSound("combo41");
                    break;
                case ComboType.P3X3:
                case ComboType.P3X5:
                    EffectManager.PTR.CreateEffect("e_combo_3x3", Const.BLOCK_BPOS + new Vector3(BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_vStandPos.x * 76f, BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_vStandPos.y * -76f, 0f), Vector3.zero, string.Empty);
                    SoundManager.PTR.PlayOnceSound("combo33");
                    break;
            }
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Spawns a sprite effect on each cell the current combo hits: the stand column for P5X1, the
    /// stand row for P1X5, and both for P3X3 and P3X5. The P4X1 and P1X4 types get none. The guard
    /// only rejects an empty list, so m_iDelBidx must already be a valid index, as it is after
    /// CreateComboEffect returned true.
    /// </summary>
    public void CreateSubEffect(NormalBlock[,] map, BlockFrame[,] cover)
    {
        if (BlockManager.PTR.m_BlockCheck.m_LDelBlock.Count <= 0)
            return;
        int iX = (int)BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_vStandPos.x;
        int iY = (int)BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_vStandPos.y;

        for (int i = 0; i < 8; i++)
        {
            switch (BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx].m_ComboType)
            {
                case ComboType.P5X1:
                    if (GameDataManager.PTR.CLEARID.Contains(map[iX, i].code) == true)
                    {
                        // A cell counts when its code is a clear ID containing "010" or "600", its
                        // frame code is not "0004", and it is not marked deleted.
                        if (map[iX, i].code.Contains("010") || map[iX, i].code.Contains("600"))
                        {
                            if (cover[iX, i].code.Equals("0004") == false && map[iX, i].m_bDelete == false)
                            {
                                EffectManager.PTR.CreateEffectSA("e_sprite_combo", Const.BLOCK_BPOS + new Vector3(iX * 76f, i * -76f, 0f), Vector3.zero, "e_combo_4x1");
                            }
                        }
                    }
                    break;

                case ComboType.P1X5:
                    if (GameDataManager.PTR.CLEARID.Contains(map[i, iY].code) == true)
                    {
                        if (map[i, iY].code.Contains("010") || map[i, iY].code.Contains("600"))
                        {
                            if (cover[i, iY].code.Equals("0004") == false && map[i, iY].m_bDelete == false)
                            {
                                EffectManager.PTR.CreateEffectSA("e_sprite_combo", Const.BLOCK_BPOS + new Vector3(i * 76f, iY * -76f, 0f), Vector3.zero, "e_combo_4x1");
                            }
                        }
                    }
                    break;

                case ComboType.P3X3:
                case ComboType.P3X5:
                    if (GameDataManager.PTR.CLEARID.Contains(map[iX, i].code) == true)
                    {
                        if (map[iX, i].code.Contains("010") || map[iX, i].code.Contains("600"))
                        {
                            if (cover[iX, i].code.Equals("0004") == false && map[iX, i].m_bDelete == false)
                            {
                                EffectManager.PTR.CreateEffectSA("e_sprite_combo", Const.BLOCK_BPOS + new Vector3(iX * 76f, i * -76f, 0f), Vector3.zero, "e_combo_3x3");
                            }
                        }
                    }
                    if (GameDataManager.PTR.CLEARID.Contains(map[i, iY].code) == true)
                    {
                        if (map[i, iY].code.Contains("010") || map[i, iY].code.Contains("600"))
                        {
                            if (cover[i, iY].code.Equals("0004") == false && map[i, iY].m_bDelete == false)
                            {
                                EffectManager.PTR.CreateEffectSA("e_sprite_combo", Const.BLOCK_BPOS + new Vector3(i * 76f, iY * -76f, 0f), Vector3.zero, "e_combo_3x3");
                            }
                        }
                    }
                    break;
            }
        }
    }

    //이펙트 카운터가 0일 때 수행
    public bool CheckAllEffectCount(NormalBlock[,] map, BlockFrame[,] cover)
    {
        // Returns false while any sprite or smooth animation effect is alive, so it can be polled
        // until they end. Once none remain, it adds the current combo's line points and neighbour
        // points, refreshes the labels, advances m_iDelBidx and returns true.
        if (EffectManager.PTR.SpriteAniEffCount() + EffectManager.PTR.SmoothAniEffCount() > 0)
            return false;

        ComboBlockAddPoint(map, cover, BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx]);
        SetDelBlockAroundPoint(map, cover, BlockManager.PTR.m_BlockCheck.m_LDelBlock[m_iDelBidx]);
        SetBlockLabel(map);
        // Advancing last means the next CreateComboEffect call moves on to the following combo, or
        // returns false after the final one.
        m_iDelBidx++;
        return true;
    }

    //사라진 블럭으로 드래곤 게이지 세팅.
    public void SetDragonGauge(NormalBlock[,] map)
    {
        // For each cleared cell whose code is in CLEARID, raises the matching dragon's gauge by 1,
        // up to 8, if the player's level reaches that dragon's activation level. The level comes
        // from GameDataManager when logged in and from local data otherwise.
        int iX, iY;
        int iLevel=0;
        for (int i = 0; i < BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Count; i++)
        {
            iX = (int)BlockManager.PTR.m_BlockCheck.m_lAllDelBlock[i].x;
            iY = (int)BlockManager.PTR.m_BlockCheck.m_lAllDelBlock[i].y;

            // The gauge step runs once for each CLEARID entry equal to the cell's code.
            for (int j = 0; j < GameDataManager.PTR.CLEARID.Count; j++)
            {
                if(map[iX,iY].code==GameDataManager.PTR.CLEARID[j])
                {
                    if (NetworkManager.m_bisLogin == true)
                        iLevel = GameDataManager.PTR.GetPlayerGameLevel();
                    else
                        iLevel = LocalDataManager.PTR.Data.GetLevel();
                    // Codes map to gauge slots out of order: 0101, 0102 and 0103 go to slots 0, 1
                    // and 2, 0104 to 4, 0105 to 5 and 0106 to 3. Other codes change nothing.
                    switch (map[iX, iY].code)
                    {
                        case "0101":
                            // The < 8 test lets a gauge at 7 reach 8 and stop there.
                            if (iLevel >= GameDataManager.PTR.GetDragonActiveUserLevel(0) && PlayerManager.PTR.m_DragonGauge[0] < 8)
                                PlayerManager.PTR.m_DragonGauge[0]++;
                            break;
                        case "0102":
                            if (iLevel >= GameDataManager.PTR.GetDragonActiveUserLevel(1) && PlayerManager.PTR.m_DragonGauge[1] < 8)
                                PlayerManager.PTR.m_DragonGauge[1]++;
                            break;
                        case "0103":
                            if (iLevel >= GameDataManager.PTR.GetDragonActiveUserLevel(2) && PlayerManager.PTR.m_DragonGauge[2] < 8)
                                PlayerManager.PTR.m_DragonGauge[2]++;
                            break;
                        case "0104":
                            if (iLevel >= GameDataManager.PTR.GetDragonActiveUserLevel(4) && PlayerManager.PTR.m_DragonGauge[4] < 8)
                                PlayerManager.PTR.m_DragonGauge[4]++;
                            break;
                        case "0105":
                            if (iLevel >= GameDataManager.PTR.GetDragonActiveUserLevel(5) && PlayerManager.PTR.m_DragonGauge[5] < 8)
                                PlayerManager.PTR.m_DragonGauge[5]++;
                            break;
                        case "0106":
                            if (iLevel >= GameDataManager.PTR.GetDragonActiveUserLevel(3) && PlayerManager.PTR.m_DragonGauge[3] < 8)
                                PlayerManager.PTR.m_DragonGauge[3]++;
                            break;
                    }
                }
            }
        }
    }

    public void SetPlayerScore(NormalBlock[,] map)
	{
        int iX, iY;
        // The score multiplier is 1, or 2 while m_bStageItem_2 is set.
        int iMul = 1;

        if (PlayerManager.PTR.m_bStageItem_2)
            iMul = 2;

        // A code can pass more than one of the Contains tests below, and then it scores for each
        // of them.
        for (int i = 0; i < BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Count; i++)
        {
            iX = (int)BlockManager.PTR.m_BlockCheck.m_lAllDelBlock[i].x;
            iY = (int)BlockManager.PTR.m_BlockCheck.m_lAllDelBlock[i].y;

            // A "010" block scores 1000 per point when its code is a clear ID and 250 per point
            // otherwise. For example, a clear-ID block with 3 points and the doubling item gives
            // 1000*3*2 = 6000.
            if (map[iX, iY].code.Contains("010"))
            {
                if (GameDataManager.PTR.CLEARID.Contains(map[iX, iY].code))
                    PlayerManager.PTR.m_iPlayerScore += (1000 * map[iX, iY].m_iPoint) * iMul;
                else
                    PlayerManager.PTR.m_iPlayerScore += (250 * map[iX, iY].m_iPoint) * iMul;
            }

            if (map[iX, iY].code.Contains("050"))
                PlayerManager.PTR.m_iPlayerScore += 500 * iMul;

            if (map[iX, iY].code.Contains("060"))
                PlayerManager.PTR.m_iPlayerScore += 500 * iMul;

            if (map[iX, iY].code.Contains("0801") || map[iX, iY].code.Contains("0802"))
                PlayerManager.PTR.m_iPlayerScore += 250 * iMul;
        }

        // Cells in m_lStepDelBlock score only when their code contains "050", 100 each.
        for (int i = 0; i < BlockManager.PTR.m_BlockCheck.m_lStepDelBlock.Count; i++)
        {
            iX = (int)BlockManager.PTR.m_BlockCheck.m_lStepDelBlock[i].x;
            iY = (int)BlockManager.PTR.m_BlockCheck.m_lStepDelBlock[i].y;

            if (map[iX, iY].code.Contains("050"))
                PlayerManager.PTR.m_iPlayerScore += 100 * iMul;
        }

        // Each cleared wrap scores 500, plus 1000 more when the wrap block's code is a clear ID,
        // for up to 1500 (3000 when doubled).
        for (int i = 0; i < BlockManager.PTR.m_BlockCheck.m_lWrapDelBlock.Count; i++)
        {
            iX = (int)BlockManager.PTR.m_BlockCheck.m_lWrapDelBlock[i].x;
            iY = (int)BlockManager.PTR.m_BlockCheck.m_lWrapDelBlock[i].y;

            if (GameDataManager.PTR.CLEARID.Contains(map[iX, iY].m_WrapBlock.code))
                PlayerManager.PTR.m_iPlayerScore += 1000 * iMul;

            PlayerManager.PTR.m_iPlayerScore += 500 * iMul;
        }
    }

    /// <summary>
    /// Scores one cell at Pos with the same multiplier, but judges goals against GOALBLOCK instead
    /// of CLEARID and has no "010" test. Any cell earns at least 250 per point, so a non-goal cell
    /// with 2 points and no item adds 500.
    /// </summary>
    public void SetSinglePlayerScore(NormalBlock[,] map, Vector2 Pos)
    {
        int iX = (int)Pos.x;
        int iY = (int)Pos.y;
        int iMul = 1;

        if (PlayerManager.PTR.m_bStageItem_2)
            iMul = 2;

        // The GOALBLOCK entries are only searched here; the additions happen once below,
        // whatever the number of entries.
        bool bGoal = false;
        bool bWrapGoal = false;
        for (int i = 0; i < GameDataManager.PTR.GOALBLOCK.Count; i++)
        {
            if (GameDataManager.PTR.GOALBLOCK[i].BlockID == map[iX, iY].code)
                bGoal = true;

            if (GameDataManager.PTR.GOALBLOCK[i].BlockID == map[iX, iY].m_WrapBlock.code)
                bWrapGoal = true;
        }

        if (bGoal)
            PlayerManager.PTR.m_iPlayerScore += (1000 * map[iX, iY].m_iPoint) * iMul;
        else
            PlayerManager.PTR.m_iPlayerScore += (250 * map[iX, iY].m_iPoint) * iMul;

        if (bWrapGoal)
            PlayerManager.PTR.m_iPlayerScore += 1000 * iMul;

        if (map[iX, iY].code.Contains("050"))
            PlayerManager.PTR.m_iPlayerScore += 100 * iMul;

        // The extra 500 applies only when the wrap block code is "0301".
        if (map[iX, iY].m_WrapBlock.code == "0301")
            PlayerManager.PTR.m_iPlayerScore += 500 * iMul;
    }

    /// <summary>
    /// Meant to be called repeatedly. The first call of a cycle picks a combo text by ComboPoint:
    /// 50 and up fantastic, 30 to 49 great, 20 to 29 good, below 20 none. It then sets m_iCTStatus
    /// to 1 so later calls don't spawn the text again. For example, ComboPoint 35 shows the great
    /// text.
    /// </summary>
    public bool ShowComboText()
    {
        if (m_iCTStatus == 0)
        {
            if (BlockManager.PTR.ComboPoint >= 50)
                EffectManager.PTR.CreateEffect("Ingame_Combo_Text", new Vector3(0f, 0f, -50f), Vector3.zero, "e_ingame_fantastic");
            else if (BlockManager.PTR.ComboPoint >= 30)
                EffectManager.PTR.CreateEffect("Ingame_Combo_Text", new Vector3(0f, 0f, -50f), Vector3.zero, "e_ingame_great");
            else if (BlockManager.PTR.ComboPoint >= 20)
                EffectManager.PTR.CreateEffect("Ingame_Combo_Text", new Vector3(0f, 0f, -50f), Vector3.zero, "e_ingame_good");

            m_iCTStatus = 1;
        }

        // Once no smooth animation effect remains, the combo counters and state are reset and the
        // cycle ends. If no text was spawned and nothing else is running, this happens on the very
        // first call.
        if (EffectManager.PTR.SmoothAniEffCount() <= 0)
        {
            BlockManager.PTR.ComboCount = 0;
            BlockManager.PTR.ComboPoint = 0;
            m_iCTStatus = 0;
            return true;
        }

        return false;
    }
}
