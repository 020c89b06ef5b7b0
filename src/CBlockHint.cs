/*
 * Finds a move the player could make on the 8x8 block grid and plays hint animations on the cells
 * involved. HintUpdate drives it from the frame loop: about every 1.2 seconds it runs SetHintLogic
 * if no hint cells are held, then picks one candidate in SetHintBlock and animates its cells in
 * SetHintAnimation. SetHintLogic tries every adjacent swap in place on the map, and while the pair
 * is swapped it runs the cross, line, plain and silver/gold checkers on both cells. Each checker
 * measures runs with ChkHintPos or ChkSGHintPos and appends a CHintPos to m_HintPos. The checkers
 * share Pos1, Pos2, StandPos and the four run counts as fields, so they only make sense between a
 * swap and its swap back.
 */
using System.Collections.Generic;

using UnityEngine;

public class CBlockHint
{
	/// <summary>
	/// Seconds gathered from Time.deltaTime since the last hint tick; HintUpdate acts once this
	/// passes 1.2 and then sets it back to zero.
	/// </summary>
	public float m_fHintTime; 
	/// <summary>
	/// Every candidate found by SetHintLogic; each entry's Pos list starts with the cell that has
	/// to move, followed by the cells it would line up with. Entries are only added here and
	/// removed by ResetHint, so one swap can leave several overlapping entries from different
	/// checkers.
	/// </summary>
	public List<CHintPos> m_HintPos = new List<CHintPos>();
	/// <summary>
	/// Cells of the chosen candidate as (i, j) pairs, x being the first map index, which
	/// SetHintAnimation casts back to grid indexes.
	/// </summary>
	public List<Vector2>  m_vHintPos = new List<Vector2>();
	
	/// <summary>
	/// The two cells of the swap SetHintLogic is testing; the checkers use them to turn the cell
	/// where a run forms into its partner cell.
	/// </summary>
	private Vector2 Pos1;
	private Vector2 Pos2;
	/// <summary>
	/// Run lengths from the last ChkHintPos or ChkSGHintPos calls, not counting the start cell;
	/// each checker overwrites all four before reading them.
	/// </summary>
	private int m_iUp;
	private int m_iDown;
	private int m_iLeft;
	private int m_iRight;
	/// <summary>
	/// Index into m_HintPos of the candidate shown; -1 means none picked yet, and once set it is
	/// kept until ResetHint, so later ticks show the same candidate.
	/// </summary>
	private int Rand = -1;
	/// <summary>
	/// Scratch cell for the checkers; (-1,-1) marks that no shape was found.
	/// </summary>
	private Vector2 StandPos = new Vector2(-1,-1);
	
	private static Dictionary<string, int> ga;

	public CBlockHint()
	{
		
	}

	/// <summary>
	/// Drops all candidates and chosen cells, restarts the timer and forgets the chosen index, so
	/// the next tick past 1.2 seconds searches the board again.
	/// </summary>
	public void ResetHint()
	{
		m_HintPos.Clear();
		m_vHintPos.Clear();
		m_fHintTime = 0;
		Rand = -1;
	}
	
	/// <summary>
	/// Meant to be called once per frame. The search only runs while no hint cells are held, so
	/// after a successful pass the same cells are animated again on each tick until ResetHint
	/// clears them.
	/// </summary>
	public void HintUpdate(NormalBlock[,] map, BlockFrame[,] cover)
	{
		// Time.deltaTime is the frame length in seconds, so the tick comes about every 1.2 seconds
		// of game time at any frame rate.
		m_fHintTime += Time.deltaTime;
		if(m_fHintTime > 1.2f)
		{
			if(m_vHintPos.Count <= 0)
				SetHintLogic(map, cover);
			// These two run on every tick, even when the search was skipped, which keeps the hint
			// replaying.
			SetHintBlock();
			SetHintAnimation(map);
			m_fHintTime = 0;
		}
	}

	/// <summary>
	/// Copies the Pos list of the candidate at Rand into m_vHintPos; with no candidates m_vHintPos
	/// is left untouched and nothing is animated.
	/// </summary>
	private void SetHintBlock()
	{
		if(m_HintPos.Count >0)
		{
			if(Rand == -1)
				Rand = UnityEngine.Random.Range(0,m_HintPos.Count-1);
			
			for(int i=0; i < m_HintPos[Rand].Pos.Count; ++i )
			{
				m_vHintPos.Add(m_HintPos[Rand].Pos[i]);
			}
		}
	}
	
	/// <summary>
	/// Plays the hint clip matching each chosen cell's code: 01xx codes and their 11xx counterparts
	/// use the adjacent hint clips on the passed map, while 08xx and 15xx codes play silver or gold
	/// clips. Codes not listed play nothing.
	/// </summary>
	private void SetHintAnimation(NormalBlock[,] map)
	{
		int a;
		int b;
		for(int i = 0; i < m_vHintPos.Count; ++i )
		{
			a = (int)m_vHintPos[i].x;
			b = (int)m_vHintPos[i].y;
			// The code is read from the map at call time, not search time, so the clip follows
			// whatever block sits in the cell now.
			switch(map[a,b].code)
			{
				case "0101":
					//힌트애니메이션 시작
					map[a,b].PlayAnimation(AniType.SP_ANI, "red_adjend_hint");
					break;
				case "0102":
					map[a,b].PlayAnimation(AniType.SP_ANI, "blue_adjend_hint");
					break;
				case "0103":
					map[a,b].PlayAnimation(AniType.SP_ANI, "lemon_adjend_hint" );		
					break;
				case "0104":
					map[a,b].PlayAnimation(AniType.SP_ANI, "paprika_adjend_hint");						
					break;
				case "0105":
					map[a,b].PlayAnimation(AniType.SP_ANI, "eggplant_adjend_hint");						
					break;
				case "0106":
					map[a,b].PlayAnimation(AniType.SP_ANI, "carrot_adjend_hint");						
					break;					
				case "1101":
					map[a,b].PlayAnimation(AniType.SP_ANI, "red_adjend_hint_pollution");						
					break;
				case "1102":
					map[a,b].PlayAnimation(AniType.SP_ANI, "blue_adjend_hint_pollution");						
					break;
				case "1103":
					map[a,b].PlayAnimation(AniType.SP_ANI, "lemon_adjend_hint_pollution");						
					break;
				case "1104":
					map[a,b].PlayAnimation(AniType.SP_ANI, "paprika_adjend_hint_pollution");						
					break;
				case "1105":
					map[a,b].PlayAnimation(AniType.SP_ANI, "eggplant_adjend_hint_pollution");						
					break;
				case "1106":
					map[a,b].PlayAnimation(AniType.SP_ANI, "carrot_adjend_hint_pollution");						
					break;		
				// Silver and gold cells are animated through BlockManager.PTR.Map_Data at the same
				// indexes rather than through the map argument.
				case "0801":
					BlockManager.PTR.Map_Data[a,b].PlayAnimation(AniType.SP_ANI, "hint_silver01");
					break;
				case "0802":
					BlockManager.PTR.Map_Data[a,b].PlayAnimation(AniType.SP_ANI, "hint_silver02");
					break;													
				case "1501":
					BlockManager.PTR.Map_Data[a,b].PlayAnimation(AniType.SP_ANI, "hint_gold01");
					break;	
				case "1502":
					BlockManager.PTR.Map_Data[a,b].PlayAnimation(AniType.SP_ANI, "hint_gold02");
					break;													
				case "1503":
					BlockManager.PTR.Map_Data[a,b].PlayAnimation(AniType.SP_ANI, "hint_gold03");
					break;																								
			}
		}
	}

	/// <summary>
	/// Tries each of the 56 horizontal and 56 vertical neighbour swaps on the 8x8 grid and records
	/// every hint the checkers find. m_HintPos is not cleared here, so a second call without
	/// ResetHint appends a fresh set after the old one.
	/// </summary>
	public void SetHintLogic(NormalBlock[,] map, BlockFrame[,] cover)
	{
		NormalBlock temp;
		
		// 가로체크		
		for(int i = 0; i < 7; ++i )
		for(int j = 0; j < 8; ++j )
		{
			// A pair is skipped when either block or its wrap block is fixed, either cell is empty
			// (-1) or either cell has a cover frame, so only freely swappable pairs are tried.
			if(map[i,j].fix_enable == "1" || map[i,j].m_WrapBlock.fix_enable == "1") continue;
			if(map[i+1, j].fix_enable == "1" || map[i+1, j].m_WrapBlock.fix_enable == "1") continue;
			if(map[i,j].code == "-1" || map[i+1,j].code == "-1") continue;      
			if(cover[i,j].code.Equals("-1") == false || cover[i+1,j].code.Equals("-1") == false) continue;
			
			
			//교체
			temp = new NormalBlock();
			// Swaps the two blocks in place through a temporary copy so the checkers see the board
			// as it would be after the move; the matching swap back must run before the next pair,
			// or the map stays altered.
			map[i,j].DeepCopy(temp);
			map[i+1,j].DeepCopy(map[i,j]);
			temp.DeepCopy(map[i+1,j]);
			
			// Pos1 and Pos2 must be set before the checkers run, because each one maps the cell it
			// scans to the other cell of this pair.
			Pos1 = new Vector2(i  ,j);			
			Pos2 = new Vector2(i+1,j);
			
			// Every checker runs on both cells, since either moved block can complete a run; a
			// cross at one cell can thus add cross, line and plain entries for the same move.
			CheckCrossHint(map, cover, new Vector2(i,j));
			CheckCrossHint(map, cover, new Vector2(i+1,j));
			
			CheckSGCrossHint(map, cover, new Vector2(i,j));
			CheckSGCrossHint(map, cover, new Vector2(i+1,j));
			
			CheckLineHint(map, cover, new Vector2(i,j));
			CheckLineHint(map, cover, new Vector2(i+1,j));
			
			CheckSGLineHint(map, cover, new Vector2(i,j));
			CheckSGLineHint(map, cover, new Vector2(i+1,j));
			
			CheckNormalHint(map, cover, new Vector2(i,j));
			CheckNormalHint(map, cover, new Vector2(i+1,j));
			
			CheckSilverHint(map, cover, new Vector2(i,j));
			CheckSilverHint(map, cover, new Vector2(i+1,j));					
			
			//재교체
			temp = new NormalBlock();
			// Restores the pair: map[i+1,j] now holds the block that started at i, so copying it
			// out first and writing back in reverse order undoes the swap.
			map[i+1,j].DeepCopy(temp);
			map[i,j].DeepCopy(map[i+1,j]);
			temp.DeepCopy(map[i,j]);
		}

		// 세로체크		
		for(int i = 0; i < 8; ++i )
		for(int j = 0; j < 7; ++j )
		{	
			if(map[i,j].fix_enable == "1" || map[i,j].m_WrapBlock.fix_enable == "1") continue;
			if(map[i,j+1].fix_enable == "1" || map[i,j+1].m_WrapBlock.fix_enable == "1") continue;
			if(map[i,j].code == "-1" || map[i,j+1].code == "-1") continue;      
			if(cover[i,j].code.Equals("-1") == false || cover[i,j+1].code.Equals("-1") == false) continue;

	
			// Same swap, checks and swap back as above, along the second index.
			temp = new NormalBlock();
			map[i,j].DeepCopy(temp);
			map[i,j+1].DeepCopy(map[i,j]);
			temp.DeepCopy(map[i,j+1]);
			
	
			Pos1 = new Vector2(i,j  );
			Pos2 = new Vector2(i,j+1);
			
			CheckCrossHint(map, cover, new Vector2(i,j));
			CheckCrossHint(map, cover, new Vector2(i,j+1));
			
			CheckSGCrossHint(map, cover, new Vector2(i,j));
			CheckSGCrossHint(map, cover, new Vector2(i,j+1));			
			
			CheckLineHint(map, cover, new Vector2(i,j));
			CheckLineHint(map, cover, new Vector2(i,j+1));	

			CheckSGLineHint(map, cover, new Vector2(i,j));
			CheckSGLineHint(map, cover, new Vector2(i,j+1));			
			
			CheckNormalHint(map, cover, new Vector2(i,j));
			CheckNormalHint(map, cover, new Vector2(i,j+1));	

			CheckSilverHint(map, cover, new Vector2(i,j));
			CheckSilverHint(map, cover, new Vector2(i,j+1));								
			
			//재교체
			temp = new NormalBlock();
			map[i,j+1].DeepCopy(temp);
			map[i,j].DeepCopy(map[i,j+1]);
			temp.DeepCopy(map[i,j]);
		}
	}
	
	//십자모양 체크
	private void CheckCrossHint(NormalBlock[,] map, BlockFrame[,] cover, Vector2 Pos)
	{		
		// Records a hint when the block at Pos, after the swap, has runs on both axes, as in a T,
		// L or plus shape. Each of the three branches needs both sums above 1, so that is the
		// whole condition; up 1, down 1, left 2, right 0 gives sums of 2 and 2 and is recorded.
		int i,j;
		CHintPos TempCHintPos = new CHintPos();
		
		i = (int)Pos.x;
		j = (int)Pos.y;
		
		m_iUp    = ChkHintPos(map,cover,Pos,1);  
		m_iDown  = ChkHintPos(map,cover,Pos,2);
		m_iLeft  = ChkHintPos(map,cover,Pos,3);
		m_iRight = ChkHintPos(map,cover,Pos,4);
		
		if((m_iUp+m_iDown) > 1 && (m_iLeft+m_iRight) > 3)
		{
			StandPos = Pos;
		}
		else if((m_iUp+m_iDown) > 3 && (m_iLeft+m_iRight) > 1)
		{
			StandPos = Pos;
		}
		else if((m_iLeft+m_iRight) > 1 && (m_iUp+m_iDown) > 1)
		{
			StandPos = Pos;
		}
		else
		{
			StandPos = new Vector2(-1,-1);
		}
		
		// The first entry is the partner cell, because the block now at Pos came from there and is
		// the one the player must move.
		if(!StandPos.Equals(new Vector2(-1,-1)))
		{
			// 스탠드포스가 Pos1과 같으면  비교대상을 Pos2로 하고,
			if(StandPos.Equals(Pos1))
			{
				StandPos = Pos2;
			}
			// Pos1이나 포지션값이 -1일경우는  비교대상을 Pos1으로 한다.
			else
			{
				StandPos = Pos1;
			}
			TempCHintPos.Pos.Add(StandPos);
			// The Contains checks stop a cell being listed twice; a run toward the partner can
			// reach the partner cell itself, which is already first in the list.
			for(int n = 1; n <= m_iUp; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i,j-n)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i,j-n));	
				}
			}
			
			for(int n = 1; n <= m_iDown; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i,j+n)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i,j+n));	
				}
			}
			
			for(int n = 1; n <= m_iLeft; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i-n,j)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i-n,j));	
				}
			}
			
			for(int n = 1; n <= m_iRight; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i+n,j)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i+n,j));	
				}
			}
			
			m_HintPos.Add(TempCHintPos);
			StandPos = new Vector2(-1,-1);
		}
	}
		
	//오염된 십자모양 체크
	private void CheckSGCrossHint(NormalBlock[,] map, BlockFrame[,] cover, Vector2 Pos)
	{		
		// Same cross rule as CheckCrossHint, but the runs come from ChkSGHintPos, so only blocks
		// with 080 or 150 codes count.
		int i,j;
		CHintPos TempCHintPos = new CHintPos();
		
		i = (int)Pos.x;
		j = (int)Pos.y;
		
		m_iUp    = ChkSGHintPos(map,cover,Pos,1);  
		m_iDown  = ChkSGHintPos(map,cover,Pos,2);
		m_iLeft  = ChkSGHintPos(map,cover,Pos,3);
		m_iRight = ChkSGHintPos(map,cover,Pos,4);
		
		if((m_iUp+m_iDown) > 1 && (m_iLeft+m_iRight) > 3)
		{
			StandPos = Pos;
		}
		else if((m_iUp+m_iDown) > 3 && (m_iLeft+m_iRight) > 1)
		{
			StandPos = Pos;
		}
		else if((m_iLeft+m_iRight) > 1 && (m_iUp+m_iDown) > 1)
		{
			StandPos = Pos;
		}
		else
		{
			StandPos = new Vector2(-1,-1);
		}
		
		if(!StandPos.Equals(new Vector2(-1,-1)))
		{
			// 스탠드포스가 Pos1과 같으면  비교대상을 Pos2로 하고,
			if(StandPos.Equals(Pos1))
			{
				StandPos = Pos2;
			}
			// Pos1이나 포지션값이 -1일경우는  비교대상을 Pos1으로 한다.
			else
			{
				StandPos = Pos1;
			}
			TempCHintPos.Pos.Add(StandPos);
			for(int n = 1; n <= m_iUp; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i,j-n)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i,j-n));	
				}
			}
			
			for(int n = 1; n <= m_iDown; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i,j+n)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i,j+n));	
				}
			}
			
			for(int n = 1; n <= m_iLeft; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i-n,j)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i-n,j));	
				}
			}
			
			for(int n = 1; n <= m_iRight; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i+n,j)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i+n,j));	
				}
			}
			
			m_HintPos.Add(TempCHintPos);
			StandPos = new Vector2(-1,-1);
		}
	}	
	
	
	// 라인모양체크
	private void CheckLineHint(NormalBlock[,] map, BlockFrame[,] cover, Vector2 Pos)
	{

		// Records straight runs of four or more cells counting Pos: an axis sum above 5 with
		// nothing across, or exactly 2+2, 2+1 or 1+2 split on one axis. A run lying wholly on one
		// side, such as up 3 and down 0, matches none of these, and a run of three is left to
		// CheckNormalHint.
		int i,j;
		CHintPos TempCHintPos = new CHintPos();
		
		i = (int)Pos.x;
		j = (int)Pos.y;
		
		m_iUp    = ChkHintPos(map,cover,Pos,1);  
		m_iDown  = ChkHintPos(map,cover,Pos,2);
		m_iLeft  = ChkHintPos(map,cover,Pos,3);
		m_iRight = ChkHintPos(map,cover,Pos,4);
		
		// 5이상이 모이고 4 좌 4우 세로로 2 2일 경우
		if((m_iUp+m_iDown) > 5 && (m_iLeft+m_iRight) == 0)
		{
			StandPos = Pos;
		}
		else if((m_iUp+m_iDown) == 0 && (m_iLeft+m_iRight) > 5)
		{
			StandPos = Pos;
		}
		// 좌우 상하의 개수 및 3개가 겹치는 경우
		else if(m_iUp == 2 && m_iDown == 2)
		{
			StandPos = Pos;
		}
		else if(m_iLeft == 2 && m_iRight == 2)
		{
			StandPos = Pos;
		}
		else if(m_iRight == 2 && m_iLeft == 1)
		{
			StandPos = Pos;
		}
		else if(m_iUp == 1 && m_iDown == 2)
		{
			StandPos = Pos;
		}
		else if(m_iRight == 1 && m_iLeft == 2)
		{
			StandPos = Pos;
		}
		else if(m_iUp == 2 && m_iDown == 1)
		{
			StandPos = Pos;
		}
		else
		{
			StandPos = new Vector2(-1,-1);
		}
		if(!StandPos.Equals(new Vector2(-1,-1)))
		{
			// 스탠드포스가 Pos1과 같으면  비교대상을 Pos2로 하고,
			if(StandPos.Equals(Pos1))
			{
				StandPos = Pos2;
			}
			// Pos1이나 포지션값이 -1일경우는  비교대상을 Pos1으로 한다.
			else
			{
				StandPos = Pos1;
			}
			// Only one axis is listed: vertical when its sum is above 2, otherwise horizontal when
			// that sum is above 2. For up 2, down 1 this adds (i,j-1), (i,j-2) and (i,j+1) after
			// the partner cell.
			TempCHintPos.Pos.Add(StandPos);
			// 상하의 갯수가 더 많다
			if((m_iUp + m_iDown) > 2)
			{
				for(int n = 1; n <= m_iUp; ++n)
				{
					if(TempCHintPos.Pos.Contains(new Vector2(i,j-n)) == false)
					{
						TempCHintPos.Pos.Add(new Vector2(i,j-n));	
					}
				}
				
				for(int n = 1; n <= m_iDown; ++n)
				{
					if(TempCHintPos.Pos.Contains(new Vector2(i,j+n)) == false)
					{
						TempCHintPos.Pos.Add(new Vector2(i,j+n));	
					}
				}
			}
			// 좌우의 갯수가 더 많다
			else if((m_iLeft + m_iRight) > 2)
			{
				for(int n = 1; n <= m_iLeft; ++n)
				{
					if(TempCHintPos.Pos.Contains(new Vector2(i-n,j)) == false)
					{
						TempCHintPos.Pos.Add(new Vector2(i-n,j));	
					}
				}
				
				for(int n = 1; n <= m_iRight; ++n)
				{
					if(TempCHintPos.Pos.Contains(new Vector2(i+n,j)) == false)
					{
						TempCHintPos.Pos.Add(new Vector2(i+n,j));	
					}
				}			
			}
			
			m_HintPos.Add(TempCHintPos);
			StandPos = new Vector2(-1,-1);
		}
	}
	
	// 오염된 라인모양체크
	private void CheckSGLineHint(NormalBlock[,] map, BlockFrame[,] cover, Vector2 Pos)
	{

		// Same line rule as CheckLineHint, applied to ChkSGHintPos runs.
		int i,j;
		CHintPos TempCHintPos = new CHintPos();
		
		i = (int)Pos.x;
		j = (int)Pos.y;
		
		m_iUp    = ChkSGHintPos(map,cover,Pos,1);  
		m_iDown  = ChkSGHintPos(map,cover,Pos,2);
		m_iLeft  = ChkSGHintPos(map,cover,Pos,3);
		m_iRight = ChkSGHintPos(map,cover,Pos,4);
		
		// 5이상이 모이고 4 좌 4우 세로로 2 2일 경우
		if((m_iUp+m_iDown) > 5 && (m_iLeft+m_iRight) == 0)
		{
			StandPos = Pos;
		}
		else if((m_iUp+m_iDown) == 0 && (m_iLeft+m_iRight) > 5)
		{
			StandPos = Pos;
		}
		// 좌우 상하의 개수 및 3개가 겹치는 경우
		else if(m_iUp == 2 && m_iDown == 2)
		{
			StandPos = Pos;
		}
		else if(m_iLeft == 2 && m_iRight == 2)
		{
			StandPos = Pos;
		}
		else if(m_iRight == 2 && m_iLeft == 1)
		{
			StandPos = Pos;
		}
		else if(m_iUp == 1 && m_iDown == 2)
		{
			StandPos = Pos;
		}
		else if(m_iRight == 1 && m_iLeft == 2)
		{
			StandPos = Pos;
		}
		else if(m_iUp == 2 && m_iDown == 1)
		{
			StandPos = Pos;
		}
		else
		{
			StandPos = new Vector2(-1,-1);
		}
		if(!StandPos.Equals(new Vector2(-1,-1)))
		{
			// 스탠드포스가 Pos1과 같으면  비교대상을 Pos2로 하고,
			if(StandPos.Equals(Pos1))
			{
				StandPos = Pos2;
			}
			// Pos1이나 포지션값이 -1일경우는  비교대상을 Pos1으로 한다.
			else
			{
				StandPos = Pos1;
			}
			TempCHintPos.Pos.Add(StandPos);
			// 상하의 갯수가 더 많다
			if((m_iUp + m_iDown) > 2)
			{
				for(int n = 1; n <= m_iUp; ++n)
				{
					if(TempCHintPos.Pos.Contains(new Vector2(i,j-n)) == false)
					{
						TempCHintPos.Pos.Add(new Vector2(i,j-n));	
					}
				}
				
				for(int n = 1; n <= m_iDown; ++n)
				{
					if(TempCHintPos.Pos.Contains(new Vector2(i,j+n)) == false)
					{
						TempCHintPos.Pos.Add(new Vector2(i,j+n));	
					}
				}
			}
			// 좌우의 갯수가 더 많다
			else if((m_iLeft + m_iRight) > 2)
			{
				for(int n = 1; n <= m_iLeft; ++n)
				{
					if(TempCHintPos.Pos.Contains(new Vector2(i-n,j)) == false)
					{
						TempCHintPos.Pos.Add(new Vector2(i-n,j));	
					}
				}
				
				for(int n = 1; n <= m_iRight; ++n)
				{
					if(TempCHintPos.Pos.Contains(new Vector2(i+n,j)) == false)
					{
						TempCHintPos.Pos.Add(new Vector2(i+n,j));	
					}
				}			
			}
			
			m_HintPos.Add(TempCHintPos);
			StandPos = new Vector2(-1,-1);
		}
	}		
	// 기본 매칭 체크... 3개 일렬로 있으면 변화
	private void CheckNormalHint(NormalBlock[,] map, BlockFrame[,] cover, Vector2 Pos)
	{
		// Records a hint whenever either axis has at least two matching cells beside Pos, a line
		// of three; the vertical axis is tried first, so when both qualify only the vertical run
		// is listed.
		int i,j;
		CHintPos TempCHintPos = new CHintPos();

		i = (int)Pos.x;
		j = (int)Pos.y;
		
		StandPos = Pos;
		
		m_iUp    = ChkHintPos(map,cover,Pos,1);  
		m_iDown  = ChkHintPos(map,cover,Pos,2);
		m_iLeft  = ChkHintPos(map,cover,Pos,3);
		m_iRight = ChkHintPos(map,cover,Pos,4);
		
		// 상하의 체크갯수가 더 많다
		if((m_iUp + m_iDown) > 1)
		{
			// 스탠드포스가 Pos1과 같으면  비교대상을 Pos2로 하고,
			if(Pos.Equals(Pos1))
			{
				 StandPos = Pos2;
			}
			// Pos1이나 포지션값이 -1일경우는  비교대상을 Pos1으로 한다.
			else
			{
				 StandPos = Pos1;
			}
			
			TempCHintPos.Pos.Add(StandPos);
			
			for(int n = 1; n <= m_iUp; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i,j-n)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i,j-n));	
				}
			}
			
			for(int n = 1; n <= m_iDown; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i,j+n)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i,j+n));	
				}
			}			
			m_HintPos.Add(TempCHintPos);
		}
		// 좌우의 체크갯수가 더 많다.
		else if((m_iLeft + m_iRight) > 1)
		{
			// 스탠드포스와  Pos가 같으면
			if(Pos.Equals(Pos1))
			{
				// 비교대상을 Pos2로 하고,
				Pos = Pos2;	
			}
			else
			{
				// 비교대상을 Pos1으로 한다.
				Pos = Pos1;	
			}
			
			// This branch reuses the Pos parameter for the partner cell; i and j were read from it
			// earlier, so the runs are still walked from the original cell.
			TempCHintPos.Pos.Add(Pos);			
			
			for(int n = 1; n <= m_iLeft; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i-n,j)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i-n,j));	
				}
			}
			
			for(int n = 1; n <= m_iRight; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i+n,j)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i+n,j));	
				}
			}	

			m_HintPos.Add(TempCHintPos);
		}
	}
	
	// 실버 매치 체크
	private void CheckSilverHint(NormalBlock[,] map, BlockFrame[,] cover, Vector2 Pos)
	{
		// Same as CheckNormalHint but over ChkSGHintPos runs, so silver and gold blocks form the
		// three-in-a-row hints.
		int i,j;
		CHintPos TempCHintPos = new CHintPos();

		i = (int)Pos.x;
		j = (int)Pos.y;
		
		StandPos = Pos;
		
		m_iUp    = ChkSGHintPos(map,cover,Pos,1);  
		m_iDown  = ChkSGHintPos(map,cover,Pos,2);
		m_iLeft  = ChkSGHintPos(map,cover,Pos,3);
		m_iRight = ChkSGHintPos(map,cover,Pos,4);
		
		// 상하의 체크갯수가 더 많다
		if((m_iUp + m_iDown) > 1)
		{
			// 스탠드포스가 Pos1과 같으면  비교대상을 Pos2로 하고,
			if(Pos.Equals(Pos1))
			{
				 StandPos = Pos2;
			}
			// Pos1이나 포지션값이 -1일경우는  비교대상을 Pos1으로 한다.
			else
			{
				 StandPos = Pos1;
			}
			
			TempCHintPos.Pos.Add(StandPos);
			
			for(int n = 1; n <= m_iUp; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i,j-n)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i,j-n));	
				}
			}
			
			for(int n = 1; n <= m_iDown; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i,j+n)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i,j+n));	
				}
			}			
			m_HintPos.Add(TempCHintPos);
		}
		// 좌우의 체크갯수가 더 많다.
		else if((m_iLeft + m_iRight) > 1)
		{
			// 스탠드포스와  Pos가 같으면
			if(Pos.Equals(Pos1))
			{
				// 비교대상을 Pos2로 하고,
				Pos = Pos2;	
			}
			else
			{
				// 비교대상을 Pos1으로 한다.
				Pos = Pos1;	
			}
			
			TempCHintPos.Pos.Add(Pos);			
			
			for(int n = 1; n <= m_iLeft; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i-n,j)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i-n,j));	
				}
			}
			
			for(int n = 1; n <= m_iRight; ++n)
			{
				if(TempCHintPos.Pos.Contains(new Vector2(i+n,j)) == false)
				{
					TempCHintPos.Pos.Add(new Vector2(i+n,j));	
				}
			}	

			m_HintPos.Add(TempCHintPos);
		}
	}
	
	// 일반 블록 힌트 체크
	private int ChkHintPos(NormalBlock[,] map, BlockFrame[,] cover, Vector2 Pos, int dir)
	{
		// Counts how many cells in a row from Pos in direction dir (1 up to smaller j, 2 down, 3
		// left to smaller i, 4 right) hold a block of the same kind as Pos, stopping at the grid
		// edge, a covered cell, a code without 010 or 110, or a different kind.
		int i, j;
		// count starts at 1 for Pos itself and the result subtracts it: with two matches above and
		// then a different block, count goes 1, 2, 3 and 2 is returned.
		int count = 1;
		string CheckCode = string.Empty;
		string Code = string.Empty;
		i = (int)Pos.x;
		j = (int)Pos.y;
		
		// A fixed block, an obstacle or a covered cell at Pos cannot start a run, so every
		// direction returns 0.
		if(map[i,j].fix_enable != "0" || map[i,j].obstacle != "0"
			 || cover[i,j].code.Equals("-1") == false)
		{
			return 0;
		}
		
		switch(dir)
		{
			case 1 : // 상
				while(j-count >= 0)
				{
					if(((map[i,j-count].code.Contains("010")) || 
							(map[i,j-count].code.Contains("110"))) 
						 && cover[i,j-count].code.Equals("-1") == true)				
					{
						// Kinds are compared by characters 1 to 3 of the code, so 0102 and 1102
						// both give 102 and count as one kind; a code shorter than four characters
						// makes Substring throw.
						CheckCode = map[i,j].code.Substring(1,3);
						Code =	map[i,j-count].code.Substring(1,3);						
						if(CheckCode == Code)
						{
							count++;
						}
						else
						{
							break;
						}				
					}
					else
					{
						break;
					}
				}
				break;
			case 2 : // 하
				// The upper bound 7 and the lower bound 0 tie the walk to the 8x8 grid.
				while(j+count <= 7)
				{
					if(((map[i,j+count].code.Contains("010")) || 
							(map[i,j+count].code.Contains("110"))) 
						 && cover[i,j+count].code.Equals("-1") == true)
					{
						CheckCode = map[i,j].code.Substring(1,3);
						Code =	map[i,j+count].code.Substring(1,3);
						if(CheckCode == Code)
						{
							count++;
						}
						else
						{
							break;
						}				
					}
					else
					{
						break;	
					}
				}
				break;
			case 3 : // 좌
				while(i-count >= 0)
				{
					if(((map[i-count,j].code.Contains("010")) || 
							(map[i-count,j].code.Contains("110"))) 
						 && cover[i-count,j].code.Equals("-1") == true)				
					{
						CheckCode = map[i,j].code.Substring(1,3);
						Code =	map[i-count,j].code.Substring(1,3);
						if(CheckCode == Code)
						{
							count++;
						}
						else
						{
							break;
						}				
					}
					else
					{
						break;
					}
				}
				break;
			case 4 : // 우
				while(i+count <= 7)
				{
					if(((map[i+count,j].code.Contains("010")) || 
							(map[i+count,j].code.Contains("110"))) 
						 && cover[i+count,j].code.Equals("-1") == true)
					{
						CheckCode = map[i,j].code.Substring(1,3);
						Code =	map[i+count,j].code.Substring(1,3);
						if(CheckCode == Code)
						{
							count++;
						}
						else
						{
							break;
						}				
					}
					else
					{
						break;	
					}
				}
				break;
		}
			
		return (count-1);
	}
	
	// 실버 블록 힌트 체크
	private int ChkSGHintPos(NormalBlock[,] map, BlockFrame[,] cover, Vector2 Pos, int dir)
	{
		// Same walk as ChkHintPos for blocks whose code contains 080 or 150; 0801 gives 801 and
		// 1501 gives 501, so silver and gold never join one run.
		int i, j;
		int count = 1;
		string CheckCode = string.Empty;
		string Code = string.Empty;
		i = (int)Pos.x;
		j = (int)Pos.y;
		
		// Pos is refused only when its fix_enable is not 0 and its obstacle is not 1 at once; a
		// free block or an obstacle 1 block may start a run, and the cover over Pos is not
		// checked.
		if(map[i,j].fix_enable != "0" && map[i,j].obstacle != "1")
		{
			return 0;
		}
		
		switch(dir)
		{
			case 1 : // 상
				while(j-count >= 0)
				{
					if(((map[i,j-count].code.Contains("080")) || 
							(map[i,j-count].code.Contains("150"))) 
						 && cover[i,j-count].code.Equals("-1") == true)				
					{
						CheckCode = map[i,j].code.Substring(1,3);
						Code =	map[i,j-count].code.Substring(1,3);						
						if(CheckCode == Code)
						{
							count++;
						}
						else
						{
							break;
						}				
					}
					else
					{
						break;
					}
				}
				break;
			case 2 : // 하
				while(j+count <= 7)
				{
					if(((map[i,j+count].code.Contains("080")) || 
							(map[i,j+count].code.Contains("150"))) 
						 && cover[i,j+count].code.Equals("-1") == true)
					{
						CheckCode = map[i,j].code.Substring(1,3);
						Code =	map[i,j+count].code.Substring(1,3);
						if(CheckCode == Code)
						{
							count++;
						}
						else
						{
							break;
						}				
					}
					else
					{
						break;	
					}
				}
				break;
			case 3 : // 좌
				while(i-count >= 0)
				{
					if(((map[i-count,j].code.Contains("080")) || 
							(map[i-count,j].code.Contains("150"))) 
						 && cover[i-count,j].code.Equals("-1") == true)				
					{
						CheckCode = map[i,j].code.Substring(1,3);
						Code =	map[i-count,j].code.Substring(1,3);
						if(CheckCode == Code)
						{
							count++;
						}
						else
						{
							break;
						}				
					}
					else
					{
						break;
					}
				}
				break;
			case 4 : // 우
				while(i+count <= 7)
				{
					if(((map[i+count,j].code.Contains("080")) || 
							(map[i+count,j].code.Contains("150"))) 
						 && cover[i+count,j].code.Equals("-1") == true)
					{
						CheckCode = map[i,j].code.Substring(1,3);
						Code =	map[i+count,j].code.Substring(1,3);
						if(CheckCode == Code)
						{
							count++;
						}
						else
						{
							break;
						}				
					}
					else
					{
						break;	
					}
				}
				break;
		}
			
		return (count-1);
	}
}
