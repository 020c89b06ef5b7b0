/*
 * Moves blocks on an 8 by 8 grid of NormalBlock cells and animates those moves with HOTween
 * tweens. BlockMove animates the swap of the two cells listed in DelStandPos. BlockMove_Drop and
 * BlockMove_Diagonal only rewrite the grid and queue target positions in each block's m_vMovePos.
 * BlockMove_View then tweens each block with a queued target one step at a time, and its
 * BlockMoveView callback commits each step and frees the cell for the next one. BlockMove and
 * BlockMove_View are polled: state in m_bBlockMove, m_iMoveFlag and m_lMoveView carries across
 * calls, and BlockMove returns false when done while BlockMove_View returns true when done.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;

public class CBlockMove
{
	//블럭 다리 변수
	public float m_fMoveSpd = 532.0f;
	public float m_fDigMoveSpd = 749.0f;

	/// <summary>
	/// Set once the swap tweens are started so later polls of BlockMove do not start them again;
	/// cleared when both tweens have finished.
	/// </summary>
	public bool m_bBlockMove = false;       //블럭교체여부
	/// <summary>
	/// Counts finished main-block swap tweens through BlockMoveFlag; wrap-block tweens do not
	/// count, so a value of 2 means both swapped blocks have arrived.
	/// </summary>
	public int m_iMoveFlag = 0;             //블럭 교체 플래그
	
	//위치
	private Vector2 m_vPos;		//현재 위치

	//계산 변수
	private float m_fDist = 7.0f;

	//뷰
	public List<Vector2> m_lMoveView = new	List<Vector2>();
	/// <summary>
	/// Tween duration in seconds for each step; BlockMove_View raises it to 0.16 while a shuffle is
	/// moving and restores 0.08 once the board has settled.
	/// </summary>
	private float m_fMoveTime = 0.08f;
	
	//뎁스
	float m_fBDepth = -20.0f;
	/// <summary>
	/// m_fBDepth is the z given to queued block positions in drops; m_fODepth is the z kept for
	/// wrap blocks so they stay at a separate depth from the block they sit on.
	/// </summary>
	float m_fODepth = -30.0f;

	//*****************************************
	public CBlockMove()
	{
		//최초 생성시 초기화
		
	}
	~CBlockMove()
	{
	}
	
	public void Init()
	{
		
	}

	// 블럭교체 시작
	public bool BlockMove(NormalBlock[,] map)
	{
		float time=0.0f;
		// Fewer than two stored positions means there is no pair to swap, so it reports false as
		// if finished.
		if(BlockManager.PTR.m_BlockCombo.DelStandPos.Count<2)
		{
			return false;
		}
		int posx1 = (int)BlockManager.PTR.m_BlockCombo.DelStandPos[0].x;
		int posy1 = (int)BlockManager.PTR.m_BlockCombo.DelStandPos[0].y;
		int posx2 = (int)BlockManager.PTR.m_BlockCombo.DelStandPos[1].x;
		int posy2 = (int)BlockManager.PTR.m_BlockCombo.DelStandPos[1].y;
		// The ICEPERL flag is set only when the pair holds codes 0101 and 1401 in either order,
		// and cleared for any other pair so a previous swap does not leave it on.
		if((map[posx1,posy1].code.Equals("0101")&&map[posx2,posy2].code.Equals("1401"))||map[posx1,posy1].code.Equals("1401")&&map[posx2,posy2].code.Equals("0101") )
		{
			BlockManager.PTR.e_Active |= eObsActive.ICEPERL;
		}
		else
		{
			//아이스펄이랑 같이 움직여졌을경우를 해제.
			BlockManager.PTR.e_Active &= ~eObsActive.ICEPERL;
		}


        // The tweens start only on the first poll; later polls just check m_iMoveFlag.
        if (!m_bBlockMove)
        {
            // Each block tweens to its own m_vMovePos[0], so the caller must have queued the
            // swapped positions before the first call.
            HOTween.To(map[posx1, posy1].m_goPrefab.transform, m_fMoveTime,
				new TweenParms().Prop("localPosition", map[posx1, posy1].m_vMovePos[0]).Ease(EaseType.Linear)
            .OnComplete(BlockMoveFlag));

            // A wrap block follows its block to the same x and y but at m_fODepth, and its tween
            // has no completion callback.
            if (!map[posx1, posy1].m_WrapBlock.code.Equals("-1") &&
                map[posx1, posy1].m_WrapBlock.m_goPrefab != null)
            {
                HOTween.To(map[posx1, posy1].m_WrapBlock.m_goPrefab.transform, m_fMoveTime,
                    new TweenParms().Prop("localPosition",
                        new Vector3(map[posx1, posy1].m_vMovePos[0].x, map[posx1, posy1].m_vMovePos[0].y, m_fODepth)));
            }

            HOTween.To(map[posx2, posy2].m_goPrefab.transform, m_fMoveTime,
				new TweenParms().Prop("localPosition", map[posx2, posy2].m_vMovePos[0]).Ease(EaseType.Linear)
            .OnComplete(BlockMoveFlag));

            if (!map[posx2, posy2].m_WrapBlock.code.Equals("-1") &&
                map[posx2, posy2].m_WrapBlock.m_goPrefab != null)
            {
                HOTween.To(map[posx2, posy2].m_WrapBlock.m_goPrefab.transform, m_fMoveTime,
                    new TweenParms().Prop("localPosition", 
                        new Vector3(map[posx2, posy2].m_vMovePos[0].x, map[posx2, posy2].m_vMovePos[0].y, m_fODepth)));
            }

            // 사운드 처리
            SoundManager.PTR.PlayOnceSound("move");

            m_bBlockMove = true;
        }

        // 모두 이동이 완료됨
        if (m_iMoveFlag > 1)
        {
            // Runs once both main tweens have completed: each block's stored m_vBlockPos and
            // prefab are set to the target, then the queued targets are cleared.
            map[posx1, posy1].m_vBlockPos = map[posx1, posy1].m_vMovePos[0];
            map[posx1, posy1].SetPrefabPos(map[posx1, posy1].m_vBlockPos);

            if (!map[posx1, posy1].m_WrapBlock.code.Equals("-1") &&
                map[posx1, posy1].m_WrapBlock.m_goPrefab != null)
            {
                map[posx1, posy1].m_WrapBlock.SetPrefabPos(
					new Vector3(map[posx1, posy1].m_vBlockPos.x, map[posx1, posy1].m_vBlockPos.y, m_fODepth));
            }

            map[posx1, posy1].ClearMovePos();

            map[posx2, posy2].m_vBlockPos = map[posx2, posy2].m_vMovePos[0];
            map[posx2, posy2].SetPrefabPos(map[posx2, posy2].m_vBlockPos);

            if (!map[posx2, posy2].m_WrapBlock.code.Equals("-1") &&
                map[posx2, posy2].m_WrapBlock.m_goPrefab != null)
            {
                map[posx2, posy2].m_WrapBlock.SetPrefabPos(
					new Vector3(map[posx2, posy2].m_vBlockPos.x, map[posx2, posy2].m_vBlockPos.y, m_fODepth));
            }

            map[posx2, posy2].ClearMovePos();

            // Resetting both fields lets the next swap start its tweens again.
            m_bBlockMove = false;
            m_iMoveFlag = 0;

            // False signals that the swap is complete.
            return false;
        }

		// True means the blocks are still moving; the first call always lands here because
		// m_iMoveFlag is still 0 when checked, and the caller keeps calling until false.
		return true;
	}

	//이동 플러그
	private void BlockMoveFlag()
	{
		// Called by HOTween when a main swap tween finishes.
		m_iMoveFlag += 1;
	}

	//블럭 드랍
	public void BlockMove_Drop(NormalBlock[,] map,BlockFrame[,] cover)
	{
		// locationofmove is how many rows above the empty cell the search has reached, undetected
		// marks that a movable block was found, and emptyFlag that the current cell is empty and
		// still to be filled; all three are reset after each row.
		int locationofmove=1;
		bool undetected=false;
		bool emptyFlag=false;
		// x 한줄만 이동 
		for(int x=0;x<8;x++)
		{
			// Rows run bottom to top, since a higher y is placed lower on screen (y * -76 below);
			// row 0 is never filled because nothing lies above it.
			for(int y=7;y>0;y--)
			{
				if(map[x,y].code.Equals("-1"))
				{
					emptyFlag=true;
					// Walks upward past empty cells until it reaches a blocker, a movable block or
					// the top of the column.
					while(y - locationofmove >= 0)
					{
						if(map[x, y - locationofmove].code.Equals("-1"))
						{
							locationofmove++;
						}
						else
						{
							// A fixed block, a fixed wrap block, code 0000 or 0001, or any cover
							// stops the search: nothing above it falls through.
							if(map[x, y - locationofmove].fix_enable.Equals("1") || map[x, y - locationofmove].m_WrapBlock.fix_enable.Equals("1") ||
							   map[x, y - locationofmove].code.Equals("0000") || map[x, y - locationofmove].code.Equals("0001") ||
							   !cover[x, y - locationofmove].code.Equals("-1"))
							{
								// Jumping y to the blocker's row makes the loop's next step resume
								// just above it. For example, with an empty cell at row 6 and a
								// blocker at row 4, y becomes 4 and the next row checked is 3.
								y = y - locationofmove;
								emptyFlag=false;
								break;

							}
							else 
							{
								// Only a block with fix_enable 0 and a wrap that is not fixed
								// counts as movable.
								if(map[x, y - locationofmove].fix_enable.Equals("0") && !map[x, y - locationofmove].m_WrapBlock.fix_enable.Equals("1") )
								{
									undetected=true;
									break;
								}	
							}
						}
					}

				}
				// 드랍블럭존재 
				if(undetected&&emptyFlag)
				{
					// Data is copied between the found cell and the empty cell and the found cell
					// is then reset, so the grid changes at once while the prefab only moves later
					// in BlockMove_View.
					map[x,y - locationofmove].DeepCopy(map[x,y]);
					map[x,y - locationofmove].ResetAllData();

					//하나아래를 비운다.
					if(!map[x,y].code.Equals("-1"))
					{
						// Queues one target per row crossed so the block falls cell by cell. For
						// example, with y = 5 and locationofmove = 3, i runs 2, 1, 0 and queues
						// rows 3, 4 and 5.
						for(int i = locationofmove - 1; i >= 0; i--)
						{
							map[x, y].SetAddMovePos(Const.BLOCK_BPOS + new Vector3(x * 76.0f, (y - i) * -76.0f, m_fBDepth));
						}
						// Prefab names follow the grid cell, as x_y for the block and x_y_OBS for
						// its wrap block.
						map[x, y].m_goPrefab.name = x + "_" + y;
					}

					if(!map[x,y].m_WrapBlock.code.Equals("-1"))
					{
						map[x, y].m_WrapBlock.SetPrefabName(x + "_" + y + "_OBS");
					}
				}

				locationofmove = 1;
				undetected=false;
				emptyFlag=false;
			}
		}
	}
	

	//블럭 사선으로 떨어짐 다리부족하다시피함.
	public bool BlockMove_Diagonal(NormalBlock[,] map,BlockFrame[,] cover)
	{
		// Scans the top row first, left to right, and moves at most one block per call, so the
		// caller repeats until it returns false.
		for(int y=0;y<8;y++)
		{
			for(int x=0;x<8;x++)
			{
				if(map[x,y].code.Equals("-1"))
				{
					// Edge columns only look at the one diagonal neighbour that exists: up-right
					// at x 0, up-left at x 7.
					if(x==0)
					{
						// The neighbour must be filled and unfixed, its wrap fix_enable must be 0
						// or the default -1, and it must have no cover.
						if(!map[x+1,y-1].code.Equals("-1") && map[x+1,y - 1].fix_enable.Equals("0"))
						{
							if(map[x+1,y-1].m_WrapBlock.fix_enable.Equals("0") || map[x + 1, y - 1].m_WrapBlock.fix_enable.Equals("-1"))
							{
								//fix_enable은 디폴트값 wrap은 디폴트 -1 
								if(cover[x+1,y-1].code.Equals("-1"))
								{
									map[x + 1, y - 1].DeepCopy(map[x, y]);
									map[x + 1, y - 1].ResetAllData();
									// Only one target is queued because a diagonal slide crosses a
									// single cell.
									map[x, y].SetAddMovePos(Const.BLOCK_BPOS + new Vector3(x * 76.0f, y * -76.0f, m_fBDepth));
									map[x, y].m_goPrefab.name = x + "_" + y;
									return true;
								}	
							}
						}
					}
					else if(x==7)
					{
						if(!map[x-1,y-1].code.Equals("-1") && map[x - 1, y - 1].fix_enable.Equals("0"))
						{
							if(map[x-1,y-1].m_WrapBlock.fix_enable.Equals("0") || map[x - 1, y - 1].m_WrapBlock.fix_enable.Equals("-1"))
							{
								//fix_enable은 디폴트값 wrap은 디폴트 -1 
								if(cover[x-1,y-1].code.Equals("-1"))
								{
									map[x - 1, y - 1].DeepCopy(map[x, y]);
									map[x - 1, y - 1].ResetAllData();
									map[x, y].SetAddMovePos(Const.BLOCK_BPOS + new Vector3(x * 76.0f, y * -76.0f, m_fBDepth));
									map[x, y].m_goPrefab.name = x + "_" + y;
									return true;
								}	
							}
						}
					}
					else
					{
						// In middle columns the up-left neighbour is tried before the up-right
						// one.
						if(!map[x-1,y-1].code.Equals("-1") && map[x - 1, y - 1].fix_enable.Equals("0"))
						{
							if(map[x-1,y-1].m_WrapBlock.fix_enable.Equals("0") || map[x - 1, y - 1].m_WrapBlock.fix_enable.Equals("-1"))
							{
								//fix_enable은 디폴트값 wrap은 디폴트 -1 
								if(cover[x-1,y-1].code.Equals("-1"))
								{
									map[x - 1, y - 1].DeepCopy(map[x, y]);
									map[x - 1, y - 1].ResetAllData();
									map[x, y].SetAddMovePos(Const.BLOCK_BPOS + new Vector3(x * 76.0f, y * -76.0f, m_fBDepth));
									map[x, y].m_goPrefab.name = x + "_" + y;
									return true;
								}	
							}
						}
						if(!map[x+1,y-1].code.Equals("-1") && map[x + 1, y - 1].fix_enable.Equals("0"))
						{
							if(map[x+1,y-1].m_WrapBlock.fix_enable.Equals("0") || map[x + 1, y - 1].m_WrapBlock.fix_enable.Equals("-1"))
							{
								//fix_enable은 디폴트값 wrap은 디폴트 -1 
								if(cover[x+1,y-1].code.Equals("-1"))
								{
									map[x + 1, y - 1].DeepCopy(map[x, y]);
									map[x + 1, y - 1].ResetAllData();
									map[x, y].SetAddMovePos(Const.BLOCK_BPOS + new Vector3(x * 76.0f, y * -76.0f, m_fBDepth));
									map[x, y].m_goPrefab.name = x + "_" + y;
									return true;
								}	
							}
						}
					}
				}
			}
		}
		return false;
	}
	
	//블럭 이동 연출
	public bool BlockMove_View(NormalBlock[,] map)
	{
		float time=0.0f;
		// Shuffle moves use the slower 0.16 second step.
		if(BlockManager.PTR.m_BlockCheck.m_bShuffleMove)
		{
			m_fMoveTime = 0.16f;
		}
		bool flag=false;
		for(int i=0;i<8;i++)
		{
			for(int j=0;j<8;j++)
			{
				// A cell is tweened only when it has a queued target and no tween in flight;
				// m_bMoveChk stays true until BlockMoveView finishes the step.
				if(!map[i,j].m_bMoveChk && map[i,j].m_vMovePos.Count>0)
				{
					m_lMoveView.Add(new Vector2(i,j));
					// Only the first queued target is tweened; the callback removes it, and a
					// later poll tweens the next one.
					HOTween.To(map[i,j].m_goPrefab.transform, m_fMoveTime,
							new TweenParms().
							Prop("localPosition", map[i,j].m_vMovePos[0]).
							Ease(EaseType.Linear).
							OnComplete(BlockMoveView,new object[]{i,j}));
					if(!map[i,j].m_WrapBlock.code.Equals("-1") && map[i,j].m_WrapBlock.m_goPrefab!=null)
					{
						HOTween.To(map[i,j].m_WrapBlock.m_goPrefab.transform, m_fMoveTime,
							new TweenParms().
							Prop("localPosition", new Vector3(map[i,j].m_vMovePos[0].x,map[i,j].m_vMovePos[0].y,m_fODepth)));
					}

					// Codes 0101 to 0106 and 1101 to 1106 switch to their normal animation while
					// moving; other codes keep their current one.
					switch(map[i,j].code)
					{
					case "0101":
						map[i,j].PlayAnimation(AniType.SP_ANI,"red_normal");
						break;
					case "0102":
						map[i,j].PlayAnimation(AniType.SP_ANI,"blue_normal");
						break;
					case "0103":
						map[i,j].PlayAnimation(AniType.SP_ANI,"lemon_normal");
						break;
					case "0104":
						map[i,j].PlayAnimation(AniType.SP_ANI,"paprika_normal");
						break;
					case "0105":
						map[i,j].PlayAnimation(AniType.SP_ANI,"eggplant_normal");
						break;
					case "0106":
						map[i,j].PlayAnimation(AniType.SP_ANI,"carrot_normal");
						break;
					case "1101":
						map[i,j].PlayAnimation(AniType.SP_ANI,"red_normal_pollution");
						break;
					case "1102":
						map[i,j].PlayAnimation(AniType.SP_ANI,"blue_normal_pollution");
						break;
					case "1103":
						map[i,j].PlayAnimation(AniType.SP_ANI,"lemon_normal_pollution");
						break;
					case "1104":
						map[i,j].PlayAnimation(AniType.SP_ANI,"paprika_normal_pollution");
						break;
					case "1105":
						map[i,j].PlayAnimation(AniType.SP_ANI,"eggplant_normal_pollution");
						break;
					case "1106":
						map[i,j].PlayAnimation(AniType.SP_ANI,"carrot_normal_pollution");
						break;
						
					}
					flag=true;
					map[i,j].m_bMoveChk = true;
				}
			}
		}

		// True only when no tween was started in this call and every started tween has finished,
		// meaning the board has settled.
		if(flag == false && m_lMoveView.Count <= 0)
		{
			if( BlockManager.PTR.m_BlockCheck.m_bShuffleMove )
			{
				BlockManager.PTR.m_BlockCheck.m_bShuffleMove = false;
				m_fMoveTime = 0.08f;
			}
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// HOTween completion callback for BlockMove_View; te.parms carries the cell indices. It reads
	/// BlockManager.PTR.Map_Data, so it finds the tweened block only if BlockMove_View was given
	/// that same grid.
	/// </summary>
	private void BlockMoveView(TweenEvent te)
	{
		int x=(int)((object[])te.parms)[0];
		int y=(int)((object[])te.parms)[1];
		// Cells not listed in m_lMoveView are ignored.
		if(m_lMoveView.Contains(new Vector2(x,y)))
		{
			// Plays the landing animation for known codes; other codes keep their animation.
			switch(BlockManager.PTR.Map_Data[x,y].code)
			{
			case "0101":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"red_adjend_hint");
				break;
			case "0102":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"blue_adjend_hint");
				break;
			case "0103":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"lemon_adjend_hint");
				break;
			case "0104":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"paprika_adjend_hint");
				break;
			case "0105":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"eggplant_adjend_hint");
				break;
			case "0106":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"carrot_adjend_hint");
				break;
			case "1101":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"red_adjend_hint_pollution");
				break;
			case "1102":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"blue_adjend_hint_pollution");
				break;
			case "1103":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"lemon_adjend_hint_pollution");
				break;
			case "1104":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"paprika_adjend_hint_pollution");
				break;
			case "1105":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"eggplant_adjend_hint_pollution");
				break;
			case "1106":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"carrot_adjend_hint_pollution");
				break;
			case "0801":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"drop_silver01");
				break;
			case "0802":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"drop_silver02");
				break;
			case "1501":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"drop_gold01");
				break;
			case "1502":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"drop_gold02");
				break;
			case "1503":
				BlockManager.PTR.Map_Data[x,y].PlayAnimation(AniType.SP_ANI,"drop_gold03");
				break;
			}
			// Commits the step: the block takes the target as its position, the target is dropped
			// from the queue, and clearing m_bMoveChk lets the next poll tween the next target.
			BlockManager.PTR.Map_Data[x, y].m_vBlockPos = BlockManager.PTR.Map_Data[x, y].m_vMovePos[0];
			BlockManager.PTR.Map_Data[x, y].SetPrefabPos(BlockManager.PTR.Map_Data[x,y].m_vBlockPos);
			BlockManager.PTR.Map_Data[x, y].m_vMovePos.RemoveAt(0);
			BlockManager.PTR.Map_Data[x, y].m_bMoveChk = false;

			if( !BlockManager.PTR.Map_Data[x, y].m_WrapBlock.code.Equals("-1") &&
				BlockManager.PTR.Map_Data[x, y].m_WrapBlock.m_goPrefab != null )
			{
				BlockManager.PTR.Map_Data[x, y].m_WrapBlock.SetPrefabPos(
					new Vector3(BlockManager.PTR.Map_Data[x,y].m_vBlockPos.x, BlockManager.PTR.Map_Data[x,y].m_vBlockPos.y, m_fODepth));
			}
			// Removing the cell lets BlockMove_View report completion once the list is empty.
			m_lMoveView.Remove(new Vector2(x,y));
		}
	}

	//블럭 다리 체크 초기화
	public void ResetBlockCheck(NormalBlock[,] map)
	{
		// Marking every cell as moving stops BlockMove_View from starting tweens on any cell until
		// m_bMoveChk is cleared again.
		for(int i=0;i<8;i++)
		{
			for(int j=0;j<8;j++)
			{
				map[i, j].m_bMoveChk = true;
			}
		}
	}
}
