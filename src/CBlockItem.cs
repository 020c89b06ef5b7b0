/*
 * Runs the in-game items that act on an 8x8 board of NormalBlock cells and their BlockFrame
 * covers: the 24k item, spoon, straw, rain cloud, pocket, clean and wand. Each item method is a
 * small state machine kept in its own field, and it is meant to be called again every frame until
 * it returns true; false means it is still working. The first step checks the target or scans the
 * board, then charges the item once. Charging goes through NetworkManager when logged in, or
 * lowers the local item count otherwise, and the shared BlockManager.PTR.m_bItemNetwork flag
 * guards it. Results go back by flagging blocks for deletion, filling BlockManager obstacle lists
 * or setting m_bItemEnd, and ResetItemFlag rewinds the states.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class CBlockItem
{	
	public bool m_bItemUse;				// item use check
	/// <summary>
	/// Set to false whenever an item refuses its target or finds nothing, and to true when Rain,
	/// Pocket or Clean finish; the plain-block branch of Trickle's points step also requires it to
	/// be true.
	/// </summary>
	public bool m_bItemEnd;				// item function end check
	// Menu Item //
	public int	m_iTrickState;			// 24k item
	public int  m_iSpoonState;			// spoon item
	public int	m_iStrawState;			// straw item
	/// <summary>
	/// Rain itself steps through m_iRainStatus; only ResetItemFlag touches this field.
	/// </summary>
	public int	m_iRainState;			// rain item
	public int	m_iPocketState;			// pocket item
	public int	m_iCleanState;			// clean item
	public int	m_iWandState;			// wand item
	private GoalBlock m_GoalData;
	private tk2dTextMesh Label;
	/// <summary>
	/// Rain steps: 0 scan, 1 nothing found, 2 charge, 3 offline effect, 4 wait for animations, 5
	/// online wait.
	/// </summary>
	public int	m_iRainStatus;			// rain function

	/// <summary>
	/// Counts pocket blocks that have reached the pouch; Pocket moves on once it reaches
	/// PocketBlock.Count and sets it back to 0 at the end.
	/// </summary>
	private int Cnt;					// pocket item
	public bool	m_bPocketUse;

	// clean effect
	private bool	m_bSecEff;
	/// <summary>
	/// Set once the mud-clean effect starts; while true, m_fTime2 grows until 0.35 s pass and the
	/// blocks are swapped.
	/// </summary>
	private bool	m_bBlockChg;
	private float	m_fTime;
	private float	m_fTime2;
	// wand effect
	private bool	m_bChgEff;
	/// <summary>
	/// Grows only while m_bChgEff is true; Wand finishes once it passes 0.5 s.
	/// </summary>
	private float	m_fwTime;

	// Item 24k
	private List<Vector2>	T_Block = new List<Vector2>();
	// Item Pocket
	private List<Vector2>	PocketBlock = new List<Vector2>();
	// Item Clean
	private List<Vector2>	CleanBlock = new List<Vector2>();
	// Item Wand
	private List<Vector2>	WandBlock = new List<Vector2>();

	public CBlockItem()
	{

	}

	~CBlockItem()
	{
		
	}

	public void Init()
	{

	}
	
	// Item List
	// 0 : 포탈(24k), 1 : 숟가락, 2 : 빨대, 3 : 구름 , 4 호주머니, 5 : 변신, 6 : 요술봉
	// Function : Item 24k
	public bool Trickle(NormalBlock[,] map, BlockFrame[,] cover, Vector2 fir)
	{
		// fir holds whole-number grid coordinates and is cast straight to indices, so it must lie
		// within map and cover.
		int x, y;
		bool _return = false;
		x = (int)fir.x;
		y = (int)fir.y;

		// A target qualifies if its code contains "010", its point is below 10, it has no cover
		// ("-1"), it is in CLEARID and it has no "0701" wrap; codes containing "600" only need no
		// cover. Anything else is refused.
		if(m_iTrickState == 0)
		{

			if(map[x, y].code.Contains("010") == true && map[x, y].m_iPoint < 10 && cover[x, y].code.Equals("-1"))
			{
				if(GameDataManager.PTR.CLEARID.Contains(map[x, y].code) == true && map[x, y].m_WrapBlock.code.Equals("0701") == false)
				{
					// The shared flag makes sure the item is charged once; if it is already set,
					// the state stays 0 and the call returns false.
					if(BlockManager.PTR.m_bItemNetwork == false)
					{
						if(NetworkManager.m_bisLogin == true)
						{
							// Logged in, the item is spent on the server and the state jumps to 4,
							// which skips the local effect in step 2; offline, the local count of
							// item slot 0 drops by one.
							NetworkManager.PTR.UseInGameItem(1);
							m_iTrickState = 4;
						}
						else
						{
							LocalDataManager.PTR.Data.SetitemCntValue(0, -1);
							m_iTrickState = 2;
						}
						BlockManager.PTR.m_bItemNetwork = true;
					}
				}
				else
					m_iTrickState = 1;
			}
			else if(map[x, y].code.Contains("600") == true && cover[x, y].code.Equals("-1"))
			{
				if(BlockManager.PTR.m_bItemNetwork == false)
				{
					if(NetworkManager.m_bisLogin == true)
					{
						NetworkManager.PTR.UseInGameItem(1);
						m_iTrickState = 4;
					}
					else
					{
						LocalDataManager.PTR.Data.SetitemCntValue(0, -1);
						m_iTrickState = 2;
					}
					BlockManager.PTR.m_bItemNetwork = true;
				}
			}
			else
				m_iTrickState = 1;
		}	
		
		// Refused: the cursor is cleared and true lets the caller end the item, while m_bItemEnd
		// false marks that nothing happened.
		if(m_iTrickState == 1)
		{
			UIManager.PTR.ResetBlockCursor();
			_return = true;
			m_bItemEnd = false;
		}
		
		if(m_iTrickState == 2)
		{
			m_iTrickState = 4;
			SoundManager.PTR.PlayOnceSound("watering");
			UIManager.PTR.ResetBlockCursor();
			// Blocks sit 76 units apart with y going down: cell (2, 3) gets BLOCK_BPOS + (152,
			// -228, -10).
			EffectManager.PTR.CreateEffect("Eff_Item" ,Const.BLOCK_BPOS + new Vector3(x * 76.0f, y * -76.0f, -10.0f), Vector3.zero, "effect_item_01");
		}
		
		// Nothing in this class assigns 3, so this step runs only once the public state is set to
		// 3 from outside. It adds 3 points and shows the new point less one as "+n".
		if(m_iTrickState == 3)
		{
			// If neither branch matches, the call returns false.
			if(map[x, y].obstacle.Equals("0") && map[x, y].fix_enable.Equals("0") && map[x, y].m_iPoint < 10 && m_bItemEnd == true)
			{
				map[x, y].AddPoint(3);
				Label = map[x, y].m_goPrefab.transform.FindChild("Point").GetComponent<tk2dTextMesh>();
				Label.text = "+" + (map[x, y].m_iPoint - 1).ToString();
				_return = true;
			}
			else if(map[x, y].code.Contains("600") == true)
			{
				map[x, y].AddPoint(3);
				Label = map[x, y].m_goPrefab.transform.FindChild("Point").GetComponent<tk2dTextMesh>();
				Label.text = "+" + (map[x, y].m_iPoint - 1).ToString();
				_return = true;
			}
		}
		
		if(_return == true)
			return true;
		else 
			return false;
	}

	// Function : Item Spoon
	public bool Spoon(NormalBlock[,] map, BlockFrame[,] cover, Vector2 fir)
	{
		int x, y;
		bool _return = false;

		x = (int)fir.x;
		y = (int)fir.y;

		// The listed codes are refused, as is "0201" while the pig is stunned, unless the cover is
		// fog "0004". Any fog-covered cell is accepted so that step 3 can clear the fog.
		if(m_iSpoonState == 0)
		{
			if ((map[x, y].code.Equals("0801") ||
			    map[x, y].code.Equals("0802") ||
			    map[x, y].code.Equals("1501") ||
			    map[x, y].code.Equals("1502") ||
			    map[x, y].code.Equals("1503") ||
			    map[x, y].code.Equals("1201") || 
			    map[x, y].code.Equals("1301") ||
			    map[x, y].code.Equals("1401") ||
			    map[x, y].code.Contains("600") ||
			    (map[x, y].code.Equals("0201") && BlockManager.PTR.m_BlockObs.m_bisPigStun)) &&
			    cover[x, y].code.Equals("0004") != true)
			{
				m_iSpoonState = 1;
			}
			else if(BlockManager.PTR.m_bItemNetwork == false)
			{
				if(NetworkManager.m_bisLogin == true)
				{
					NetworkManager.PTR.UseInGameItem(2);
					m_iSpoonState = 4;
				}
				else
				{
					LocalDataManager.PTR.Data.SetitemCntValue(1, -1);
					m_iSpoonState = 2;
				}
				BlockManager.PTR.m_bItemNetwork = true;
			}
		}

		if(m_iSpoonState == 1)
		{
			m_bItemEnd = false;
			_return = true;
		}
		
		if(m_iSpoonState == 2)
		{
			SoundManager.PTR.PlayOnceSound("spoon");
			EffectManager.PTR.CreateEffect("Eff_Item" ,Const.BLOCK_BPOS + new Vector3(x * 76.0f, y * -76.0f, -10.0f), Vector3.zero, "effect_item_02");
			m_iSpoonState = 4;
		}
		
		// Applies one hit by filing the cell into the matching obstacle list. The first matching
		// branch wins, so fog is handled before anything under it, and a wrapped block loses its
		// wrap before the block itself is deleted.
		if(m_iSpoonState == 3)
		{
			// Reset before routing; only the big-pig branch sets it, to 2.
			BlockManager.PTR.m_BlockObs.m_iAtkMet = 0;

			if(cover[x, y].code.Equals("0004") == true)		// 안개
			{
				BlockManager.PTR.m_BlockObs.m_lFogPos.Add(new Vector2(x, y));
				_return = true;
			}
			else if(map[x, y].code.Equals("0201") == true)
			{
				BlockManager.PTR.m_BlockObs.m_bisPigSpoonAtk = true;
				_return = true;
			}
			else if(map[x, y].code.Equals("0401") == true)
			{
				BlockManager.PTR.m_BlockObs.m_lBarrel.Add(new Vector2(x, y));
				_return = true;
			}
			else if(map[x, y].code.Equals("0501") == true)
			{
				BlockManager.PTR.m_BlockObs.m_lRockPos.Add(new Vector2(x, y));
				_return = true;
			}
			else if(map[x, y].code.Equals("0601") == true ||
			        map[x, y].code.Equals("0602") == true)
			{
				BlockManager.PTR.m_BlockObs.m_lNauPos.Add(new Vector2(x, y));
				_return = true;
			}
			else if(map[x, y].m_WrapBlock.code.Equals("0701") == true)
			{
				BlockManager.PTR.m_BlockCheck.m_lWrapDelBlock.Add(new Vector2(x, y));
				BlockManager.PTR.m_BlockObs.m_lNetPos.Add(new Vector2(x, y));
				_return = true;
			}
			else if(map[x, y].obstacle.Equals("0") && map[x, y].fix_enable.Equals("0"))
			{
				map[x, y].m_bDelete = true;
				map[x, y].m_bItem = true;
				// The guard keeps a cell from being queued twice in m_lAllDelBlock.
				if(!BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Contains(new Vector2(x, y)))
					BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Add(new Vector2(x, y));
				_return = true;
			}
			else if(map[x, y].code.Contains("700") == true)
			{
				BlockManager.PTR.m_BlockObs.HitBigPig(1);
				BlockManager.PTR.m_BlockObs.m_iAtkMet = 2;
				_return = true;
			}
			else if(map[x, y].code.Equals("1601") == true)
			{
				BlockManager.PTR.m_BlockObs.m_lRBomb.Add(new Vector2(x, y));
				_return = true;
			}
			else if(map[x, y].code.Equals("0402") == true)
			{
				BlockManager.PTR.m_BlockObs.m_lBarrel_Poll.Add(new Vector2(x, y));
				_return = true;
			}
		}

		if(_return == true)
			return true;
		else 
			return false;
	}

	// Function : Item Straw
	public bool Straw(NormalBlock[,] map, BlockFrame[,] cover, Vector2 fir)
	{
		int x, y;
		bool _return = false;
		x = (int)fir.x;
		y = (int)fir.y;
		
		if(m_iStrawState == 0)
		{
			// Refuses the listed special blocks and any covered cell (cover not "-1"); any other
			// target charges slot 2 locally or id 3 online.
			if (map[x, y].code.Equals("0201") ||
			    map[x, y].code.Equals("0501") ||
			    map[x, y].m_WrapBlock.code.Equals("0701") ||
			    map[x, y].code.Equals("0401") ||
			    map[x, y].code.Equals("0402") ||
			    map[x, y].code.Equals("0801") ||
			    map[x, y].code.Equals("0802") ||
			    map[x, y].code.Equals("1501") ||
			    map[x, y].code.Equals("1502") ||
			    map[x, y].code.Equals("1503") ||
			    map[x, y].code.Equals("1201") || 
			    map[x, y].code.Equals("1301") ||
			    map[x, y].code.Equals("1401") ||
			    map[x, y].code.Contains("600") ||
			    map[x, y].code.Contains("700") ||
			    map[x, y].code.Equals("1601") ||
			    cover[x, y].code.Equals("-1") != true)
				m_iStrawState = 1;
			else 
			{
				if(BlockManager.PTR.m_bItemNetwork == false)
				{
					if(NetworkManager.m_bisLogin == true)
					{
						NetworkManager.PTR.UseInGameItem(3);
						m_iStrawState = 4;
					}
					else
					{
						LocalDataManager.PTR.Data.SetitemCntValue(2, -1);
						m_iStrawState = 2;
					}
					BlockManager.PTR.m_bItemNetwork = true;
				}
			}
		}
		
		if(m_iStrawState == 1)
		{
			_return = true;
			m_bItemEnd = false;
		}
		
		if(m_iStrawState == 2)
		{
			SoundManager.PTR.PlayOnceSound("straw");
			// The effect sits at a fixed x of -320 at the target row's height, not at the picked
			// cell.
			EffectManager.PTR.CreateEffect("Eff_Item" ,new Vector3(-320.0f, y * -76.0f + Const.BLOCK_BPOS.y, -10.0f), Vector3.zero, "effect_item_03");
			m_iStrawState = 4;
		}

		if(m_iStrawState == 3)
		{
			// Sweeps all 8 columns of row y. Empty ("-1"), fixed, wrapped, covered and listed
			// special cells are skipped; "0601"/"0602" go to m_lNauPos and the rest are flagged
			// for deletion.
			for(int a = 0 ; a < 8 ; a++)
			{
				if(map[a, y].code == "-1" || 
				   map[a, y].fix_enable == "1" ||
				   map[a, y].m_WrapBlock.code.Equals("0701") ||
				   map[a, y].code.Contains("080") ||
				   map[a, y].code.Contains("150") ||
				   map[a, y].code.Equals("1301") || 
				   map[a, y].code.Equals("1401") ||
				   map[a, y].code.Equals("1601") ||
				   cover[a, y].code.Equals("-1") != true)
					continue;
				
				if(map[a, y].code.Equals("0601") == true ||
				        map[a, y].code.Equals("0602") == true)
				{
					BlockManager.PTR.m_BlockObs.m_lNauPos.Add(new Vector2(a, y));
				}
				else
				{
					map[a, y].m_bDelete = true;
					map[a, y].m_bItem = true;
					if(!BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Contains(new Vector2(a, y)))
						BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Add(new Vector2(a, y));
				}
			}
			// Returns true after the sweep even if every cell was skipped.
			_return = true;
		}
		
		if(_return == true)
			return true;
		else 
			return false;		
	}
	
	// Function : Item Rain
	// Useage - Block can be cleared function
	public bool Rain(NormalBlock[,] map, BlockFrame[,] cover)
	{
		int x, y ;
		bool _return = false;
		if(m_iRainStatus == 0)
		{
			// Scans every cell for clearable, unwrapped, non-obstacle, unfixed and uncovered
			// blocks; T_Block keeps them for the later steps.
			for(x = 0 ; x < 8 ; x++)
			{
				for(y = 0 ; y < 8 ; y++)
				{
					if(GameDataManager.PTR.CLEARID.Contains(map[x, y].code) &&
					   map[x, y].m_WrapBlock.code.Equals("0701") == false &&
					   map[x, y].obstacle == "0" && 
					   map[x, y].fix_enable == "0" &&
					   cover[x, y].code.Equals("-1"))
					{
						T_Block.Add(new Vector2(x, y));
					}
				}
			}
			
			if(T_Block.Count <= 0)
				m_iRainStatus = 1;
			else
				m_iRainStatus = 2;
		}
		
		// Nothing to rain on: the status rewinds to 0 and true ends the item uncharged, with
		// m_bItemEnd false.
		if(m_iRainStatus == 1)
		{
			m_iRainStatus = 0;
			m_bItemEnd = false;
			return true;
		}
		
		// If the shared flag is already set, the status stays 2 and the call returns false each
		// frame.
		if(m_iRainStatus == 2 && BlockManager.PTR.m_bItemNetwork == false)
		{
			if(NetworkManager.m_bisLogin == true)
			{
				NetworkManager.PTR.UseInGameItem(4);
				// Online use goes to 5, which no branch here handles.
				m_iRainStatus = 5;
			}
			else
			{
				LocalDataManager.PTR.Data.SetitemCntValue(3, -1);
				m_iRainStatus = 3;
			}
			BlockManager.PTR.m_bItemNetwork = true;
		}
		
		if(m_iRainStatus == 3)
		{
			for(int i = 0 ; i < T_Block.Count ; i++)
			{
				x = (int)T_Block[i].x;
				y = (int)T_Block[i].y;
				EffectManager.PTR.CreateEffectSA("e_sprite_item", map[x,y].m_vBlockPos, Vector3.zero, "e_sprite_item04");
			}
			SoundManager.PTR.PlayOnceSound("cloud");
			m_iRainStatus = 4;
		}
		
		// Waits until no sprite animation effects are left, including those started in step 3,
		// before adding 1 point to each block.
		if(EffectManager.PTR.SpriteAniEffCount() <= 0 && m_iRainStatus == 4)
		{
			for(int i = 0 ; i < T_Block.Count ; i++)
			{
				x = (int)T_Block[i].x;
				y = (int)T_Block[i].y;
				map[x, y].AddPoint(1);
				// Refreshes the labels of the whole map once for each block in the list.
				BlockManager.PTR.m_BlockCombo.SetBlockLabel(map);
			}
			T_Block.Clear();
			m_iRainStatus = 0;
			m_bItemEnd = true;
			_return = true;
		}
		else
			_return = false;
		
		if(_return == true)
			return true;
		else 
			return false;
	}
	
	// Function : Item Pocket
	public bool Pocket(NormalBlock[,] map, BlockFrame[,] cover, Vector2 fir)
	{
		// (-1, -1) means the item was not used: state 1 and true are returned at once, and
		// m_bItemEnd is left as it is.
		if(fir.Equals(new Vector2(-1, -1)))		// no use item
		{
			m_iPocketState = 1;
			return true;
		}
		
		int x, y;
		string	_code;
		float	dist;
		bool	_return = false;
		
		// Pouch corner the blocks fly to; z -80 keeps them in front of the board.
		Vector3	tempPos = new Vector3(-390, -390, -80);
		
		x = (int)fir.x;
		y = (int)fir.y;
		// Only step 2 uses this: every uncovered, unwrapped cell with the same code, the target
		// included, is pocketed.
		_code = map[x, y].code;
		if(m_iPocketState == 0)
		{
			// Special blocks, obstacles, fixed cells and covered cells are refused; other targets
			// charge slot 4 locally or id 5 online.
			if (map[x, y].code.Contains("080") ||
				    map[x, y].code.Contains("150") ||
				    map[x, y].code.Contains("110") ||
					  map[x, y].m_WrapBlock.code.Equals("0701") ||
				    map[x, y].m_WrapBlock.code.Equals("1301") ||
				    map[x, y].code.Equals("1401") ||
				    map[x, y].code.Contains("700") ||
				    map[x, y].code.Equals("1601") ||
				    map[x, y].obstacle != "0" ||
				    map[x, y].fix_enable != "0" ||							
					cover[x, y].code.Equals("-1") != true)
				m_iPocketState = 1;
			else
			{
				if(BlockManager.PTR.m_bItemNetwork == false)
				{
					if(NetworkManager.m_bisLogin == true)
					{
						NetworkManager.PTR.UseInGameItem(5);
						m_iPocketState = 5;
					}
					else
					{
						LocalDataManager.PTR.Data.SetitemCntValue(4, -1);
						m_iPocketState = 2;
					}
					BlockManager.PTR.m_bItemNetwork = true;
				}
			}
		}
		
		if(m_iPocketState == 1)
		{
			_return = true;
			m_bItemEnd = false;
		}		
		
		if(m_iPocketState == 2)
		{
			for(x = 0 ; x < 8 ; x++)
			{
				for(y = 0 ; y < 8 ; y++)
				{	
					if (_code == map[x, y].code &&
						map[x, y].m_WrapBlock.code.Equals("0701") == false &&
						cover[x, y].code.Equals("-1"))
					{
						PocketBlock.Add(new Vector2(x, y));
					}
				}			
			}
			
			for(int i = 0 ; i < PocketBlock.Count ; i++)
			{			
				x = (int)PocketBlock[i].x;
				y = (int)PocketBlock[i].y;
				// Keeps the current x and y but moves z to -80, so the flying block draws above
				// the others.
				map[x, y].m_vBlockPos = new Vector3(map[x, y].m_goPrefab.transform.localPosition.x, map[x, y].m_goPrefab.transform.localPosition.y, -80.0f);
				map[x, y].SetAddMovePos(tempPos);
				// The wrap instance is removed before the flight.
				if(map[x, y].m_WrapBlock.m_goPrefab != null)
					BlockManager.PTR.m_BlockInst.DeleteWrapInst(map[x, y]);
			}
			SoundManager.PTR.PlayOnceSound("pouch");
			EffectManager.PTR.CreateEffect("Item_Pocket", new Vector3(-390, -390, -50), Vector3.zero, string.Empty);
			m_iPocketState = 3;
		}
		
		if(m_iPocketState == 3)
		{
			for(int i = 0 ; i < PocketBlock.Count ; i++)
			{	
				x = (int)PocketBlock[i].x;
				y = (int)PocketBlock[i].y;	
				if(map[x, y].m_vMovePos.Count > 0 && map[x, y].m_goPrefab != null)
				{
					// Moves at 1200 units per second, so a block 600 units away takes about half a
					// second.
					map[x, y].m_vBlockPos = Vector3.MoveTowards(map[x, y].m_vBlockPos, map[x, y].m_vMovePos[0], Time.deltaTime * 1200.0f);
					map[x, y].m_goPrefab.transform.localPosition = map[x, y].m_vBlockPos;
					
					dist = Vector3.Distance(map[x, y].m_vBlockPos, map[x, y].m_vMovePos[0]);
					// Within 15 units the block counts as arrived. Its instance is deleted and its
					// move queue cleared, so the check above skips it on later frames and Cnt
					// rises once per block.
					if(15.0f > dist)
					{
						BlockManager.PTR.m_BlockInst.DeleteBlockInst(map[x, y]);							
						map[x, y].m_vMovePos.Clear();										
						Cnt++;
					}
					map[x, y].m_goPrefab.transform.localPosition = map[x, y].m_vBlockPos;
				}
			}
			
			// Example: three pocketed blocks finish once Cnt reaches 3, and step 4 then runs in
			// the same call.
			if(PocketBlock.Count <= Cnt)	m_iPocketState = 4;
		}
		
		if(m_iPocketState == 4)
		{
			for(int i = 0 ; i < PocketBlock.Count ; i++)
			{	
				x = (int)PocketBlock[i].x;
				y = (int)PocketBlock[i].y;				
				map[x, y].m_bDelete = true;
				map[x, y].m_bItem = true;
				BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Add(new Vector2(x, y));
			}
			// Reset so the next use counts from 0; the state stays 4 until ResetItemFlag.
			Cnt = 0;
			m_bItemEnd = true;
			PocketBlock.Clear();			
			_return = true;
		}
		
		if(_return == true)
			return true;
		else 
			return false;
		
	}
	
	// Function : Item Clean
	public bool Clean(NormalBlock[,] map, BlockFrame[,] frame, BlockFrame[,] cover)
	{
		int x, y;
		bool _return = false;

		if(m_iCleanState == 0)
		{
			// Collects blocks whose code contains "110", that are not on frame "0002" and that
			// have no cover.
			for(x = 0 ; x < 8 ; x++)
			{
				for(y = 0 ; y < 8 ; y++)
				{
					if(map[x, y].code.Contains("110") && !frame[x, y].code.Equals("0002") && cover[x, y].code.Equals("-1"))
					{
						CleanBlock.Add(new Vector2(x, y));
					}
				}
			}
			m_iCleanState = 1;
		}

		if(m_iCleanState == 1)
		{
			// Nothing to clean: flags and timers are cleared and true ends the item uncharged. The
			// state stays 1, so later calls take this branch again.
			if(CleanBlock.Count <= 0)
			{
				// reset value
				m_bItemEnd = false;
				m_bSecEff = false;
				m_fTime = 0.0f;
				m_bBlockChg = false;
				m_fTime2 = 0.0f;
				CleanBlock.Clear();
				return true;
			}
			else if(CleanBlock.Count > 0 && BlockManager.PTR.m_bItemNetwork == false)
			{
				// Logged in, the state stays 1, and with the shared flag now true, later calls
				// here neither charge again nor advance.
				if(NetworkManager.m_bisLogin == true)
				{
					NetworkManager.PTR.UseInGameItem(6);
				}
				else
				{
					LocalDataManager.PTR.Data.SetitemCntValue(5, -1);
					m_iCleanState = 2;
				}
				BlockManager.PTR.m_bItemNetwork = true;
			}
		}

		if(m_iCleanState == 2)
		{
			for(int i = 0 ; i < CleanBlock.Count ; i++)
			{
				x = (int)CleanBlock[i].x;
				y = (int)CleanBlock[i].y;
				EffectManager.PTR.CreateEffectSA("e_sprite_item", map[x,y].m_vBlockPos, Vector3.zero, "e_sprite_item06");
			}
			SoundManager.PTR.PlayOnceSound("bubble");
			// Starts the first 0.35 s timer; the mud-clean effect follows it, and the block swap
			// comes 0.35 s after that, about 0.7 s in all.
			m_bSecEff = true;
			m_iCleanState = 3;
		}

		if(m_bSecEff == true)
		{
			m_fTime += Time.deltaTime;
		}

		if(m_bSecEff == true && m_fTime > 0.35f)
		{
			for(int i = 0 ; i < CleanBlock.Count ; i++)
			{
				x = (int)CleanBlock[i].x;
				y = (int)CleanBlock[i].y;
				EffectManager.PTR.CreateEffectSA("ob_mud", map[x, y].m_vBlockPos, Vector3.zero, "ob_mud_clean");
			}
			m_bSecEff = false;
			m_bBlockChg = true;
		}

		if(m_bBlockChg == true)
		{
			m_fTime2 += Time.deltaTime;
		}

		if(m_bBlockChg == true && m_fTime2 > 0.35f)
		{
			for(int i = 0 ; i < CleanBlock.Count ; i++)
			{
				x = (int)CleanBlock[i].x;
				y = (int)CleanBlock[i].y;

				// Turns each "110x" block into its "010x" form, e.g. "1103" becomes "0103" with
				// the lemon animation; other codes in the list are left unchanged.
				switch(map[x, y].code)
				{
				case "1101":
					map[x, y].ResetBlock();
					map[x, y].SetBlock(GameDataManager.PTR.GetBlockData("0101"));
					map[x, y].PlayAnimation(AniType.SP_ANI, "red_normal");
					break;
				case "1102":
					map[x, y].ResetBlock();
					map[x, y].SetBlock(GameDataManager.PTR.GetBlockData("0102"));	
					map[x, y].PlayAnimation(AniType.SP_ANI, "blue_normal");
					break;
				case "1103":
					map[x, y].ResetBlock();
					map[x, y].SetBlock(GameDataManager.PTR.GetBlockData("0103"));
					map[x, y].PlayAnimation(AniType.SP_ANI, "lemon_normal");
					break;
				case "1104":
					map[x, y].ResetBlock();
					map[x, y].SetBlock(GameDataManager.PTR.GetBlockData("0104"));
					map[x, y].PlayAnimation(AniType.SP_ANI, "paprika_normal");
					break;
				case "1105":		
					map[x, y].ResetBlock();
					map[x, y].SetBlock(GameDataManager.PTR.GetBlockData("0105"));
					map[x, y].PlayAnimation(AniType.SP_ANI, "eggplant_normal");
					break;
				case "1106":
					map[x, y].ResetBlock();
					map[x, y].SetBlock(GameDataManager.PTR.GetBlockData("0106"));
					map[x, y].PlayAnimation(AniType.SP_ANI, "carrot_normal");
					break;
				}
			}
			m_bItemEnd = true;

			// reset value
			m_bSecEff = false;
			m_fTime = 0.0f;
			m_bBlockChg = false;
			m_fTime2 = 0.0f;
			CleanBlock.Clear();
			_return = true;
		}
		else
			_return = false;

		if(_return == true)
		{
			return true;
		}
		else 
			return false;
	}

	// Function : Item Wand
	public bool Wand(NormalBlock[,]map, BlockFrame[,] cover)
	{
		int x, y;
		bool _return = false;
		
		if(m_iWandState == 0)
		{
			// Collects uncovered "0801", "1501" and "1502" blocks.
			for(x = 0 ; x < 8 ; x++)
			{
				for(y = 0 ; y < 8 ; y++)
				{
					if(map[x, y].code.Equals("0801") ||
					   map[x, y].code.Equals("1501") ||
					   map[x, y].code.Equals("1502"))
					{
						if(cover[x, y].code.Equals("-1"))
						{
							WandBlock.Add(new Vector2(x, y));
						}
					}
				}
			}
			
			m_iWandState = 1;
		}
		
		if(m_iWandState == 1)
		{		

			// Nothing to change: state 3 and true end the item uncharged, and m_bItemEnd is not
			// touched.
			if(WandBlock.Count <= 0)
			{
				WandBlock.Clear();
				m_iWandState = 3;
				_return = true;
			}
			else if(WandBlock.Count > 0 && BlockManager.PTR.m_bItemNetwork == false)
			{

				if (NetworkManager.m_bisLogin == true)
				{
					// Logged in, the state goes to 10 without starting the change timer, so this
					// call path does not reach the finish below.
					m_iWandState = 10;
					NetworkManager.PTR.UseInGameItem(12);
				}
				else
				{
					LocalDataManager.PTR.Data.SetitemCntValue(6, -1);				
					m_iWandState = 2;
				}
				BlockManager.PTR.m_bItemNetwork = true;
			}
		}

		if(m_iWandState == 2)
		{
			for(int i = 0 ; i < WandBlock.Count ; i++)
			{
				x = (int)WandBlock[i].x;
				y = (int)WandBlock[i].y;

				EffectManager.PTR.CreateEffectSA("e_sprite_item", map[x,y].m_vBlockPos, Vector3.zero, "e_sprite_item07");

				// The code is read once per block, so each block goes up one step: "0801" to
				// "0802", "1501" to "1502", "1502" to "1503". A "1501" does not reach "1503" in
				// one use.
				switch(map[x, y].code)
				{
				case "0801":		// silver
					map[x, y].PlayAnimation(AniType.SP_ANI, "change_silver01");
					map[x, y].SetBlockData(GameDataManager.PTR.GetBlockData("0802"));
					break;
				case "1501":		// gold 01
					map[x, y].PlayAnimation(AniType.SP_ANI, "change_gold01");
					map[x, y].SetBlockData(GameDataManager.PTR.GetBlockData("1502"));
					break;
				case "1502":		// gold 02
					map[x, y].PlayAnimation(AniType.SP_ANI, "change_gold02");
					map[x, y].SetBlockData(GameDataManager.PTR.GetBlockData("1503"));
					break;
				}
			}

			SoundManager.PTR.PlayOnceSound("wand");
			m_iWandState = 10;
			m_bChgEff = true;
		}
		
		if(m_bChgEff == true)
			m_fwTime += Time.deltaTime;
		
		// m_fwTime only grows while m_bChgEff is set, so this fires 0.5 s after the change.
		if(m_fwTime > 0.5f)
		{
			
			m_fwTime = 0.0f;
			m_bChgEff = false;
			_return = true;
			WandBlock.Clear();
			m_iWandState = 3;
		}
		
		if(_return == true)
			return true;
		else 
			return false;
	}

	// Reset Flag Func //
	public void ResetItemFlag()
	{
		// Rewinds the seven item states only; m_iRainStatus, m_bItemEnd, the block lists, the
		// timers and BlockManager.PTR.m_bItemNetwork keep their values.
		m_iTrickState = 0;
		m_iSpoonState = 0;
		m_iStrawState = 0;
		m_iRainState = 0;
		m_iPocketState = 0;
		m_iCleanState = 0;
		m_iWandState = 0;
	}
}
