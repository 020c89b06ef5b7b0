/*
 * Finds match-three groups on a fixed 8×8 board of NormalBlock cells with BlockFrame covers, turns
 * them into DelBlock deletion records, and reshuffles the board when no swap can make a match.
 * ChkBlockDir is the single counting step: every shape test asks it for the run of matching
 * neighbours in four directions and keeps the results in the shared m_iUp, m_iDown, m_iLeft and
 * m_iRight fields. Special shapes are found first (crosses, then lines of four or more) and
 * gathered in m_LDelBlock; plain runs of three then go into m_lNorDelBlock. ChkMap marks cells
 * already claimed so later passes skip them, which is why that order matters. Results build up
 * across calls until ClearCheckBlockData runs, and Init must run before anything else because
 * every list and ChkMap start out null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CBlockCheck
{
	/// <summary>
	/// Holds deep copies of the movable blocks while Shuffle hands them out again; it is emptied
	/// before Shuffle ends.
	/// </summary>
	private List<NormalBlock> ShuffleList;
	/// <summary>
	/// Indexed [x,y] like the board. A 1 means the cell already belongs to a recorded deletion
	/// group, so ChkStandPosLine and CreateMoveNormalDelBlock will not use it as a starting cell.
	/// </summary>
	private int[,] ChkMap;
	
	/// <summary>
	/// Scratch record filled by the CreateDeleteBlockData methods; it is set back to null once
	/// added to m_LDelBlock.
	/// </summary>
	private DelBlock m_DelBlock;
	/// <summary>
	/// Candidate centre cells found by the ChkStandPos methods; each CreateDeleteBlockData pass
	/// uses them up and clears the list.
	/// </summary>
	public List<Vector2> m_LStandPos;
	/// <summary>
	/// Groups of special shapes (crosses, lines of four or more), each carrying its combo type.
	/// </summary>
	public List<DelBlock> m_LDelBlock;

	private DelBlock m_DelNorBlock;
	/// <summary>
	/// Plain three-in-a-row groups from CreateMoveNormalDelBlock; during SetShuffleLogic it also
	/// collects hint candidates.
	/// </summary>
	public List<DelBlock> m_lNorDelBlock;
	
	/// <summary>
	/// Union of all cells in both group lists, without duplicates, built by SetAllDelBlockData.
	/// </summary>
	public List<Vector2> m_lAllDelBlock;
	public List<Vector2> m_lStepDelBlock;
	/// <summary>
	/// Cells from m_lAllDelBlock whose wrap block code is not "-1".
	/// </summary>
	public List<Vector2> m_lWrapDelBlock;

	/// <summary>
	/// Matching-neighbour counts from the latest four ChkBlockDir calls; every check overwrites
	/// them, so read them only right after the method that set them.
	/// </summary>
	private int m_iUp;
	private int m_iDown;
	private int m_iLeft;
	private int m_iRight;

	/// <summary>
	/// Tells SetPollutionBlock whether its one-time conversion has already run for the current
	/// wait.
	/// </summary>
	private bool m_bfirst = false;
	
	public bool m_bShuffleStart;
	public bool m_bShuffleEnd;
	public bool m_bShuffleMove;

	~CBlockCheck()
	{
	}

	public void Init()
	{
		// Must be called before any other member; calling it again drops all collected data.
		ShuffleList = new List<NormalBlock>();
		ChkMap = new int[8,8];
		InitChkMap();
		m_LStandPos = new List<Vector2>();
		m_LDelBlock = new List<DelBlock>();
		m_lNorDelBlock = new List<DelBlock>();
		m_lAllDelBlock = new List<Vector2>();
		m_lStepDelBlock = new List<Vector2>();
		m_lWrapDelBlock = new List<Vector2>();
	}

	public void	InitChkMap()
	{
		for (int i = 0 ; i < 8 ; i++){
			for (int j = 0 ; j < 8 ; j++){
				ChkMap[i,j] = 0;
			}
		}
	}

	#region 유저 블럭 체크
	// 유저 블럭 체크
	public bool CheckUserMoveBlock(NormalBlock[,] map, BlockFrame[,] cover)
	{
		// The two cells the user just swapped, read from the combo manager.
		Vector2 Pos01 = BlockManager.PTR.m_BlockCombo.DelStandPos[0];
		Vector2 Pos02 = BlockManager.PTR.m_BlockCombo.DelStandPos[1];
		
		// Special shapes are checked for both cells before plain runs, because they set ChkMap for
		// their cells and CreateMoveNormalDelBlock will not start a new plain group on a cell
		// already claimed by a shape.
		ChkecUserInputBlock(map, cover, Pos01);
		ChkecUserInputBlock(map, cover, Pos02);

		CreateMoveNormalDelBlock(map, cover, Pos01, false);
		CreateMoveNormalDelBlock(map, cover, Pos02, false);
		
		// Each group found counts as one combo step, so ComboCount grows by the size of both
		// lists; these also still hold anything from earlier calls that was not cleared.
		if (m_LDelBlock.Count > 0 || m_lNorDelBlock.Count > 0){
			BlockManager.PTR.ComboCount += m_LDelBlock.Count;
			BlockManager.PTR.ComboCount += m_lNorDelBlock.Count;
			return true;
		}
		else
			return false;
	}
	
	//유저가 입력으로 이동시킨 두 블럭 체크
	public void ChkecUserInputBlock(NormalBlock[,] map, BlockFrame[,] cover, Vector2 Pos)
	{
		// Each ChkStandPos call only records candidates, and the CreateDeleteBlockData call after
		// it turns them into groups and empties m_LStandPos, so each pair must keep this order.
		// The cross pass runs first so its ChkMap marks stop the line check from picking the same
		// cell.
		ChkStandPosCross(map, cover, Pos);
		CreateDeleteBlockDataCross(map, cover);

		ChkStandPosLine(map, cover, Pos);
		CreateDeleteBlockDataLine(map, cover);
	}
	// 위치 기준 블럭 체크(1:상, 2:하, 3:좌, 4:우 방향 체크)
	private int ChkBlockDir(NormalBlock[,] map, BlockFrame[,] cover, Vector2 Pos, int dir)
	{
		// Returns how many cells next to Pos in direction dir (1 = y-1, 2 = y+1, 3 = x-1, 4 = x+1)
		// match it. The scan stops at the board edge 0..7, at a cell whose code holds none of the
		// four listed substrings, at a covered cell, or at a non-match. count starts at 1 as the
		// offset of the first neighbour, so the result is count - 1.
		int count = 1;
		int x, y;
		x = (int)Pos.x;
		y = (int)Pos.y;
		
		// A fixed block or a covered origin never starts a run, so every direction yields 0 for
		// it.
		if (map[x,y].fix_enable != "0" || !cover[x,y].code.Equals("-1"))
			return 0;
		
		switch (dir)
		{
		case 1:
			while(true){
				if(y - count >= 0){
					if ((map[x, y-count].code.Contains("010")
			  		|| map[x, y-count].code.Contains("110") 
			  		|| map[x, y-count].code.Contains("080")
			  		|| map[x, y-count].code.Contains("150")) && 
			  		cover[x, y-count].code.Equals("-1")){
						// Codes match when they are equal or when characters 1 to 3 agree. So
						// "0101" and "1101", the pair SetPollutionBlock swaps between, count as
						// the same block here.
						if (map[x, y-count].code == map[x, y].code)
							count++;
						else if (map[x, y-count].code[1] == map[x, y].code[1] &&
								 map[x, y-count].code[2] == map[x, y].code[2] &&
							     map[x, y-count].code[3] == map[x, y].code[3])
							count++;
						else
							break;
					}else
						break;
				}else 
					break;
			}
			break;
		// Same scan as case 1, going the other way; the bound is 7 because the board is 8 cells
		// high.
		case 2:
			while(true){
				if(y + count <= 7){
					if ((map[x, y+count].code.Contains("010")
			  		|| map[x, y+count].code.Contains("110") 
			  		|| map[x, y+count].code.Contains("080")
			  		|| map[x, y+count].code.Contains("150")) && 
			  		cover[x, y+count].code.Equals("-1")){
						if (map[x, y+count].code == map[x, y].code)
							count++;
						else if (map[x, y+count].code[1] == map[x, y].code[1] &&
								 map[x, y+count].code[2] == map[x, y].code[2] &&
							     map[x, y+count].code[3] == map[x, y].code[3])
							count++;
						else
							break;
					}else
						break;
				}else 
					break;
			}
			break;
		// Same scan along x towards 0.
		case 3:
			while(true){
				if(x - count >= 0){
					if ((map[x-count, y].code.Contains("010")
			  		|| map[x-count, y].code.Contains("110") 
			  		|| map[x-count, y].code.Contains("080")
			  		|| map[x-count, y].code.Contains("150")) && 
			  		cover[x-count, y].code.Equals("-1")){
						if (map[x-count, y].code == map[x, y].code)
							count++;
						else if (map[x-count, y].code[1] == map[x, y].code[1] &&
								 map[x-count, y].code[2] == map[x, y].code[2] &&
							     map[x-count, y].code[3] == map[x, y].code[3])
							count++;
						else
							break;
					}else
						break;
				}else 
					break;
			}
			break;
		// Same scan along x towards 7.
		case 4:
			while(true){
				if(x + count <= 7){
					if ((map[x+count, y].code.Contains("010")
			  		|| map[x+count, y].code.Contains("110") 
			  		|| map[x+count, y].code.Contains("080")
			  		|| map[x+count, y].code.Contains("150")) && 
			  		cover[x+count, y].code.Equals("-1")){
						if (map[x+count, y].code == map[x, y].code)
							count++;
						else if (map[x+count, y].code[1] == map[x, y].code[1] &&
								 map[x+count, y].code[2] == map[x, y].code[2] &&
							     map[x+count, y].code[3] == map[x, y].code[3])
							count++;
						else
							break;
					}else
						break;
				}else 
					break;
			}
			break;
		}
		
		// Example: origin at y=3, matching cells at y=2 and y=1, and a different one at y=0 end
		// with count 3, so direction 1 returns 2.
		return (count - 1);
	}
	
	//블럭 체크 (십자형)
	private void ChkStandPosCross(NormalBlock[,] map, BlockFrame[,] cover, Vector2 Pos)
	{
		int x = (int)Pos.x;
		int y = (int)Pos.y;
		
		// These four results are shared fields, so CreateDeleteBlockDataCross has to recompute
		// them later.
		m_iUp = ChkBlockDir(map, cover, Pos, 1);
		m_iDown = ChkBlockDir(map, cover, Pos, 2);
		m_iLeft = ChkBlockDir(map, cover, Pos, 3);
		m_iRight = ChkBlockDir(map, cover, Pos, 4);
		
		// Both branches add Pos, and both need at least two matching neighbours vertically and two
		// horizontally. That is an L, T or plus shape whose arms each span three cells counting
		// Pos.
		if ((m_iUp + m_iDown > 1 && m_iLeft + m_iRight > 3)
			|| (m_iUp + m_iDown > 3 && m_iLeft + m_iRight > 1)){
			if(!m_LStandPos.Contains(Pos))
				m_LStandPos.Add(Pos);
		}else if (m_iLeft + m_iRight > 1 && m_iUp + m_iDown > 1)
		{
			if(!m_LStandPos.Contains(Pos))
				m_LStandPos.Add(Pos);
		}
	}
	//블럭 체크 (일자형)
	private void ChkStandPosLine(NormalBlock[,] map, BlockFrame[,] cover, Vector2 Pos)
	{
		int x = (int)Pos.x;
		int y = (int)Pos.y;
		
		// A cell already claimed by a group, for example by the cross pass, is not checked again.
		if (ChkMap[x,y] == 1)
			return;
		
		m_iUp = ChkBlockDir(map, cover, Pos, 1);
		m_iDown = ChkBlockDir(map, cover, Pos, 2);
		m_iLeft = ChkBlockDir(map, cover, Pos, 3);
		m_iRight = ChkBlockDir(map, cover, Pos, 4);
		
		//세로로 6개 이상 이어진 경우
		if (m_iUp + m_iDown > 5 && m_iLeft + m_iRight == 0){
			int check_down;
			int check_up;
			check_down = y + m_iDown;
			check_up = y - m_iUp;
			// The candidate is the run's middle cell, not Pos. Example: a run from y=0 to y=7
			// gives span 7, which is odd, so y = 0 + 3 + 1 = 4; a run from y=0 to y=6 gives span
			// 6, so y = 3. The centre is added only if ChkMap has not claimed it.
			if ((check_down - check_up) % 2 == 1)
			{
				y = check_up + (check_down - check_up) / 2 + 1;
				if (!m_LStandPos.Contains(new Vector2(x,y)) && ChkMap[x,y] == 0)
					m_LStandPos.Add(new Vector2(x,y));
			}else {
				y = check_up + (check_down - check_up) / 2;
				if (!m_LStandPos.Contains(new Vector2(x,y)) && ChkMap[x,y] == 0)
					m_LStandPos.Add(new Vector2(x,y));
			}
		}
		//가로로 6개 이상 이어진 경우
		else if (m_iUp + m_iDown == 0 && m_iLeft + m_iRight > 5){
			int check_right;
			int check_left;
			// Same midpoint rule along x for a row of seven or more.
			check_right = x + m_iRight;
			check_left = x - m_iLeft;
			if ((check_right - check_left) % 2 == 1)
			{
				x = check_left + (check_right - check_left) / 2 + 1;
				if (!m_LStandPos.Contains(new Vector2(x,y)) && ChkMap[x,y] == 0)
					m_LStandPos.Add(new Vector2(x,y));
			}else {
				x = check_left + (check_right - check_left) / 2;
				if (!m_LStandPos.Contains(new Vector2(x,y)) && ChkMap[x,y] == 0)
					m_LStandPos.Add(new Vector2(x,y));
			}
		}
		else if (m_iUp == 2 && m_iDown == 2 || m_iLeft == 2 && m_iRight == 2){
			if(!m_LStandPos.Contains(Pos) && ChkMap[x,y] == 0)
				m_LStandPos.Add(Pos);
		}	
		// Runs of four: Pos qualifies as the second cell from the left (one left, two right) or
		// from the top. In combo mode the third cell is accepted too, unless the cell before it is
		// already a candidate, so a single run of four yields only one centre.
		if(BlockManager.PTR.m_bisCombo){
			if ((m_iRight == 2 && m_iLeft == 1) || (m_iUp == 1 && m_iDown == 2) || (m_iRight == 1 && m_iLeft == 2 && !m_LStandPos.Contains(new Vector2(x-1,y))) || (m_iUp == 2 && m_iDown == 1 && !m_LStandPos.Contains(new Vector2(x,y-1))))
			{
				if(!m_LStandPos.Contains(Pos) && ChkMap[x,y] == 0)
					m_LStandPos.Add(Pos);
			}
		}else{
			if ((m_iRight == 2 && m_iLeft == 1) || (m_iUp == 1 && m_iDown == 2))
			{
				if(!m_LStandPos.Contains(Pos) && ChkMap[x,y] == 0)
					m_LStandPos.Add(Pos);
			}
		}
	}
	
	private void	CreateDeleteBlockDataCross(NormalBlock[,] map, BlockFrame[,] cover)
	{
		int x,y;
		for (int i = 0 ; i < m_LStandPos.Count ; i++){
			// Each candidate gets its own new DelBlock, so the Contains checks below only guard
			// against overlaps within this group.
			m_DelBlock = new DelBlock();
			x = (int)m_LStandPos[i].x;
			y = (int)m_LStandPos[i].y;
			
			// Runs are recomputed because the shared counters hold whatever the last ChkStandPos
			// call left in them.
			m_iUp = ChkBlockDir(map, cover, m_LStandPos[i], 1);
			m_iDown = ChkBlockDir(map, cover, m_LStandPos[i], 2);
			m_iLeft = ChkBlockDir(map, cover, m_LStandPos[i], 3);
			m_iRight = ChkBlockDir(map, cover, m_LStandPos[i], 4);
			
			m_DelBlock.m_vStandPos = m_LStandPos[i];
			
			// 포지션
			if (!m_DelBlock.DelList.Contains(new Vector2(x,y))){
				m_DelBlock.DelList.Add(new Vector2(x,y));
				// m_bDelete flags the block for removal, and ChkMap claims the cell so the line
				// and plain passes skip it.
				map[x,y].m_bDelete = true;
				ChkMap[x,y] = 1;
				
				// Silver and gold are decided by the centre cell alone.
				if (map[x,y].code.Contains("080"))
					m_DelBlock.m_bSilver = true;
				if (map[x,y].code.Contains("150"))
					m_DelBlock.m_bGold = true;
			}
			// 상하좌우 블럭 데이타 저장
			for (int j = 1 ; j <= m_iUp ; j++){
				if (!m_DelBlock.DelList.Contains(new Vector2(x, y - j))){
					m_DelBlock.DelList.Add(new Vector2(x, y - j));
					map[x, y - j].m_bDelete = true;
					ChkMap[x, y - j] = 1;
				}
			}
			for (int j = 1 ; j <= m_iDown ; j++){
				if (!m_DelBlock.DelList.Contains(new Vector2(x, y + j))){
					m_DelBlock.DelList.Add(new Vector2(x, y + j));
					map[x, y + j].m_bDelete = true;
					ChkMap[x, y + j] = 1;
				}
			}
			for (int j = 1 ; j <= m_iLeft ; j++){
				if (!m_DelBlock.DelList.Contains(new Vector2(x - j, y))){
					m_DelBlock.DelList.Add(new Vector2(x - j, y));
					map[x - j, y].m_bDelete = true;
					ChkMap[x - j,y] = 1;
				}
			}
			for (int j = 1 ; j <= m_iRight ; j++){
				if (!m_DelBlock.DelList.Contains(new Vector2(x + j, y))){
					m_DelBlock.DelList.Add(new Vector2(x + j, y));
					map[x + j, y].m_bDelete = true;
					ChkMap[x + j, y] = 1;
				}
			}
			
			// Same shape test as ChkStandPosCross. P3X5 applies when one axis has at least four
			// neighbours (five cells) and the other at least two; otherwise the shape is P3X3.
			if ((m_iUp + m_iDown > 1 && m_iLeft + m_iRight > 3)
				|| (m_iUp + m_iDown > 3 && m_iLeft + m_iRight > 1))
				m_DelBlock.m_ComboType = ComboType.P3X5;
			else if (m_iLeft + m_iRight > 1 && m_iUp + m_iDown > 1)
				m_DelBlock.m_ComboType = ComboType.P3X3;
			
			m_LDelBlock.Add(m_DelBlock);
			m_DelBlock = null;
		}
		// Candidates are used up here, so the next ChkStandPos call starts from an empty list.
		m_LStandPos.Clear();
	}
	
	private void	CreateDeleteBlockDataLine(NormalBlock[,] map, BlockFrame[,] cover)
	{
		int x,y;
		for (int i = 0 ; i < m_LStandPos.Count ; i++){
			x = (int)m_LStandPos[i].x;
			y = (int)m_LStandPos[i].y;
			m_DelBlock = new DelBlock();
			
			// Recomputed for the same reason as in the cross pass.
			m_iUp = ChkBlockDir(map, cover, m_LStandPos[i], 1);
			m_iDown = ChkBlockDir(map, cover, m_LStandPos[i], 2);
			m_iLeft = ChkBlockDir(map, cover, m_LStandPos[i], 3);
			m_iRight = ChkBlockDir(map, cover, m_LStandPos[i], 4);
			
			m_DelBlock.m_vStandPos = m_LStandPos[i];
			
			if (!m_DelBlock.DelList.Contains(new Vector2(x,y))){
				m_DelBlock.DelList.Add(new Vector2(x,y));
				map[x,y].m_bDelete = true;
				ChkMap[x,y] = 1;
				
				if (map[x,y].code.Contains("080"))
					m_DelBlock.m_bSilver = true;
				if (map[x,y].code.Contains("150"))
					m_DelBlock.m_bGold = true;
			}
			// Only one axis is collected: vertical when it has at least three neighbours (a run of
			// four), otherwise horizontal. A centre that has neither collects only itself.
			if ((m_iUp + m_iDown) > 2){
				for (int j = 1 ; j <= m_iUp ; j++){
					if (!m_DelBlock.DelList.Contains(new Vector2(x, y - j))){
						m_DelBlock.DelList.Add(new Vector2(x, y - j));
						map[x, y - j].m_bDelete = true;
						ChkMap[x, y - j] = 1;
					}
				}
				for (int k = 1 ; k <= m_iDown ; k++){
					if (!m_DelBlock.DelList.Contains(new Vector2(x, y + k))){
						m_DelBlock.DelList.Add(new Vector2(x, y + k));
						map[x, y + k].m_bDelete = true;
						ChkMap[x, y + k] = 1;
					}
				}	
			}else if ((m_iLeft + m_iRight) > 2){
				for (int j = 1 ; j <= m_iLeft ; j++){
					if (!m_DelBlock.DelList.Contains(new Vector2(x - j, y))){
						m_DelBlock.DelList.Add(new Vector2(x - j, y));
						map[x - j, y].m_bDelete = true;
						ChkMap[x - j,y] = 1;
					}
				}
				for (int k = 1 ; k <= m_iRight ; k++){
					if (!m_DelBlock.DelList.Contains(new Vector2(x + k, y))){
						m_DelBlock.DelList.Add(new Vector2(x + k, y));
						map[x + k, y].m_bDelete = true;
						ChkMap[x + k, y] = 1;
					}
				}
			}			
			
			// The tests run in this order. A run of five with fewer than two crossing neighbours
			// becomes P1X5 or P5X1, and the four-run types follow from which side holds two
			// neighbours. Example: left 1, right 2 gives P4X1_1.
			if (m_iUp >= 2 && m_iDown >= 2 && m_iLeft + m_iRight < 2)
				m_DelBlock.m_ComboType = ComboType.P1X5;
			else if (m_iLeft >= 2 && m_iRight >= 2 && m_iUp + m_iDown < 2)
				m_DelBlock.m_ComboType = ComboType.P5X1;
			else if (m_iRight == 2 && m_iLeft == 1)
				m_DelBlock.m_ComboType = ComboType.P4X1_1;
			else if (m_iRight == 1 && m_iLeft == 2)
				m_DelBlock.m_ComboType = ComboType.P4X1_2;
			else if (m_iUp == 1 && m_iDown == 2)
				m_DelBlock.m_ComboType = ComboType.P1X4_1;
			else if (m_iUp == 2 && m_iDown == 1)
				m_DelBlock.m_ComboType = ComboType.P1X4_2;

			m_LDelBlock.Add(m_DelBlock);
			m_DelBlock = null;
		}
		m_LStandPos.Clear();
	}

	public void	CreateMoveNormalDelBlock(NormalBlock[,] map, BlockFrame[,] cover, Vector2 Pos, bool m_bisHint)
	{
		int x = (int)Pos.x;
		int y = (int)Pos.y;
		
		// Claimed cells are not used as a start, but their claimed neighbours can still be added
		// to a new group from another start.
		if (ChkMap[x,y] == 0){
			m_iUp = ChkBlockDir(map, cover, new Vector2(x,y), 1);
			m_iDown = ChkBlockDir(map, cover, new Vector2(x,y), 2);
			m_iLeft = ChkBlockDir(map, cover, new Vector2(x,y), 3);
			m_iRight = ChkBlockDir(map, cover, new Vector2(x,y), 4);
			
			// A vertical run of three or more is taken first; the row is tried only when the
			// column fails.
			if (m_iUp + m_iDown > 1) {
				m_DelNorBlock = new DelBlock();
				m_DelNorBlock.m_vStandPos = new Vector2(x,y);
				
				// Silver and gold come from the start cell alone.
				if (map[x,y].code.Contains("080"))
					m_DelNorBlock.m_bSilver = true;
				if (map[x,y].code.Contains("150"))
					m_DelNorBlock.m_bGold = true;
				
				// The loops start at 0 so Pos itself is added; the Contains check keeps the second
				// loop from adding it twice.
				for (int j = 0 ; j <= m_iUp ; j++){
					if (!m_DelNorBlock.DelList.Contains(new Vector2(x, y - j))){
						m_DelNorBlock.DelList.Add(new Vector2(x, y - j));
						// In hint mode the cells are flagged as hints instead of for deletion, but
						// they are still claimed in ChkMap and recorded in m_lNorDelBlock.
						if (!m_bisHint)
							map[x, y - j].m_bDelete = true;
						else
							map[x, y - j].m_bHint = true;
						ChkMap[x, y - j] = 1;
					}
				}
				for (int j = 0 ; j <= m_iDown ; j++){
					if (!m_DelNorBlock.DelList.Contains(new Vector2(x, y + j))){
						m_DelNorBlock.DelList.Add(new Vector2(x, y + j));
						if (!m_bisHint)
							map[x, y + j].m_bDelete = true;
						else
							map[x, y + j].m_bHint = true;
						ChkMap[x, y + j] = 1;
					}
				}
				
				m_lNorDelBlock.Add(m_DelNorBlock);
				m_DelNorBlock = null;
			}
			else if (m_iLeft + m_iRight > 1) {
				m_DelNorBlock = new DelBlock();
				m_DelNorBlock.m_vStandPos = new Vector2(x,y);
				
				if (map[x,y].code.Contains("080"))
					m_DelNorBlock.m_bSilver = true;
				if (map[x,y].code.Contains("150"))
					m_DelNorBlock.m_bGold = true;
				
				for (int j = 0 ; j <= m_iLeft ; j++){
					if (!m_DelNorBlock.DelList.Contains(new Vector2(x - j, y))){
						m_DelNorBlock.DelList.Add(new Vector2(x - j, y));
						if (!m_bisHint)
							map[x - j, y].m_bDelete = true;
						else
							map[x - j, y].m_bHint = true;
						ChkMap[x - j, y] = 1;
					}
				}
				for (int j = 0 ; j <= m_iRight ; j++){
					if (!m_DelNorBlock.DelList.Contains(new Vector2(x + j, y))){
						m_DelNorBlock.DelList.Add(new Vector2(x + j, y));
						if (!m_bisHint)
							map[x + j, y].m_bDelete = true;
						else
							map[x + j, y].m_bHint = true;
						ChkMap[x + j, y] = 1;
					}
				}
				
				m_lNorDelBlock.Add(m_DelNorBlock);
				m_DelNorBlock = null;
			}
		}
	}

	public bool Check3MatchNormalBlock(NormalBlock[,] map, BlockFrame[,] cover, Vector2 Pos)
	{
		int x = (int)Pos.x;
		int y = (int)Pos.y;
		
		// Returns true when Pos has fewer than two matching neighbours on each axis, meaning it is
		// in no run of three, and false otherwise. Example: one match above and one below sum to
		// 2, so the result is false.
		m_iUp = ChkBlockDir(map, cover, new Vector2(x,y), 1);
		m_iDown = ChkBlockDir(map, cover, new Vector2(x,y), 2);
		m_iLeft = ChkBlockDir(map, cover, new Vector2(x,y), 3);
		m_iRight = ChkBlockDir(map, cover, new Vector2(x,y), 4);
		
		if (m_iUp + m_iDown > 1 || m_iLeft + m_iRight > 1)
			return false;
		else
			return true;
	}
	
	public void CheckAutoInputBlock(NormalBlock[,] map)
	{
	}
	
	public bool SetPollutionBlock(NormalBlock[,] map)
	{
		// 오염 블럭 셋팅
		if (!m_bfirst){
		int x, y;
		
		// A group counts as polluted when any of its cells has a code containing "110"; the inner
		// break stops at the first such cell.
		for (int i = 0 ; i < m_LDelBlock.Count ; i++){
			for (int j = 0 ; j < m_LDelBlock[i].DelList.Count ; j++){
				x = (int)m_LDelBlock[i].DelList[j].x;
				y = (int)m_LDelBlock[i].DelList[j].y;
				if (map[x,y].code.Contains("110")){
					m_LDelBlock[i].m_bPollution = true;
					break;
				}
			}
		}
		for (int i = 0 ; i < m_LDelBlock.Count ; i++){
			if (m_LDelBlock[i].m_bPollution){
				for (int j = 0 ; j < m_LDelBlock[i].DelList.Count ; j++){
					x = (int)m_LDelBlock[i].DelList[j].x;
					y = (int)m_LDelBlock[i].DelList[j].y;
					// Cells already containing "110" are left alone. Every other cell in a
					// polluted group loses its points and its "Point" label and plays the mud
					// sound and effect. Codes "0101" to "0106" are also rebuilt from the matching
					// "11"-prefixed block data with an animation, while other codes keep their
					// block.
					if (map[x,y].code.Contains("110")){
					}else{
						map[x,y].m_iPoint = 0;
						map[x,y].m_goPrefab.transform.FindChild("Point").GetComponent<tk2dTextMesh>().text = string.Empty;
						
						SoundManager.PTR.PlayOnceSound("mud");
						
						EffectManager.PTR.CreateEffectSA("ob_mud", map[x, y].m_vBlockPos, Vector3.zero, "ob_mud01");
						switch (map[x,y].code)
						{
						case "0101":
							map[x,y].ResetBlock();
							map[x,y].SetBlock(GameDataManager.PTR.GetBlockData("1101"));
							map[x,y].PlayAnimation(AniType.SP_ANI, "red_adjend_hint_pollution");
							break;
						case "0102":
							map[x,y].ResetBlock();
							map[x,y].SetBlock(GameDataManager.PTR.GetBlockData("1102"));
							map[x,y].PlayAnimation(AniType.SP_ANI, "blue_adjend_hint_pollution");
							break;
						case "0103":
							map[x,y].ResetBlock();
							map[x,y].SetBlock(GameDataManager.PTR.GetBlockData("1103"));
							map[x,y].PlayAnimation(AniType.SP_ANI, "lemon_adjend_hint_pollution");
							break;
						case "0104":
							map[x,y].ResetBlock();
							map[x,y].SetBlock(GameDataManager.PTR.GetBlockData("1104"));
							map[x,y].PlayAnimation(AniType.SP_ANI, "paprika_adjend_hint_pollution");
							break;
						case "0105":
							map[x,y].ResetBlock();
							map[x,y].SetBlock(GameDataManager.PTR.GetBlockData("1105"));
							map[x,y].PlayAnimation(AniType.SP_ANI, "eggplant_adjend_hint_pollution");
							break;
						case "0106":
							map[x,y].ResetBlock();
							map[x,y].SetBlock(GameDataManager.PTR.GetBlockData("1106"));
							map[x,y].PlayAnimation(AniType.SP_ANI, "carrot_adjend_hint_pollution");
							break;
						}
					}
				}
			}
		}
		// The same two passes, applied to the plain groups.
		for (int i = 0 ; i < m_lNorDelBlock.Count ; i++){
			for (int j = 0 ; j < m_lNorDelBlock[i].DelList.Count ; j++){
				x = (int)m_lNorDelBlock[i].DelList[j].x;
				y = (int)m_lNorDelBlock[i].DelList[j].y;
				if (map[x,y].code.Contains("110")){
					m_lNorDelBlock[i].m_bPollution = true;
					break;
				}
			}
		}
		for (int i = 0 ; i < m_lNorDelBlock.Count ; i++){
			if (m_lNorDelBlock[i].m_bPollution){
				for (int j = 0 ; j < m_lNorDelBlock[i].DelList.Count ; j++){
					x = (int)m_lNorDelBlock[i].DelList[j].x;
					y = (int)m_lNorDelBlock[i].DelList[j].y;
					if (map[x,y].code.Contains("110")){
					}else{
						map[x,y].m_iPoint = 0;
						map[x,y].m_goPrefab.transform.FindChild("Point").GetComponent<tk2dTextMesh>().text = string.Empty;
						
						SoundManager.PTR.PlayOnceSound("mud");
						
						EffectManager.PTR.CreateEffectSA("ob_mud", map[x, y].m_vBlockPos, Vector3.zero, "ob_mud01");
						switch (map[x,y].code)
						{
						case "0101":
							map[x,y].ResetBlock();
							map[x,y].SetBlock(GameDataManager.PTR.GetBlockData("1101"));
							map[x,y].PlayAnimation(AniType.SP_ANI, "red_adjend_hint_pollution");
							break;
						case "0102":
							map[x,y].ResetBlock();
							map[x,y].SetBlock(GameDataManager.PTR.GetBlockData("1102"));
							map[x,y].PlayAnimation(AniType.SP_ANI, "blue_adjend_hint_pollution");
							break;
						case "0103":
							map[x,y].ResetBlock();
							map[x,y].SetBlock(GameDataManager.PTR.GetBlockData("1103"));
							map[x,y].PlayAnimation(AniType.SP_ANI, "lemon_adjend_hint_pollution");
							break;
						case "0104":
							map[x,y].ResetBlock();
							map[x,y].SetBlock(GameDataManager.PTR.GetBlockData("1104"));
							map[x,y].PlayAnimation(AniType.SP_ANI, "paprika_adjend_hint_pollution");
							break;
						case "0105":
							map[x,y].ResetBlock();
							map[x,y].SetBlock(GameDataManager.PTR.GetBlockData("1105"));
							map[x,y].PlayAnimation(AniType.SP_ANI, "eggplant_adjend_hint_pollution");
							break;
						case "0106":
							map[x,y].ResetBlock();
							map[x,y].SetBlock(GameDataManager.PTR.GetBlockData("1106"));
							map[x,y].PlayAnimation(AniType.SP_ANI, "carrot_adjend_hint_pollution");
							break;
						}
					}
				}
			}
		}
		m_bfirst = true;
		}
		
		// Returns false while any sprite animation effect is still playing. Once none remain,
		// m_bfirst is reset so the next wait converts again, and true is returned.
		if (EffectManager.PTR.SpriteAniEffCount() > 0)
			return false;
		else
			m_bfirst = false;

		return true;
	}
		
	public void	SetAllDelBlockData(NormalBlock[,] map)
	{
		int x,y;
		
		// Merges every cell of both group lists into m_lAllDelBlock, skipping cells already there,
		// so a cell shared by two groups appears once. The list is only cleared by
		// ClearCheckBlockData, so cells from earlier calls remain.
		for (int i = 0 ; i < m_LDelBlock.Count ; i++){
			for (int j = 0 ; j < m_LDelBlock[i].DelList.Count ; j++){
				if (!m_lAllDelBlock.Contains(m_LDelBlock[i].DelList[j]))
					m_lAllDelBlock.Add(m_LDelBlock[i].DelList[j]);
			}
		}
		for (int i = 0 ; i < m_lNorDelBlock.Count ; i++){
			for (int j = 0 ; j < m_lNorDelBlock[i].DelList.Count ; j++){
				if (!m_lAllDelBlock.Contains(m_lNorDelBlock[i].DelList[j]))
					m_lAllDelBlock.Add(m_lNorDelBlock[i].DelList[j]);
			}
		}
		
		// Cells whose wrap block code is not "-1" are also recorded, without duplicates, in
		// m_lWrapDelBlock.
		for (int i = 0 ; i < m_lAllDelBlock.Count ; i++){
			x = (int)m_lAllDelBlock[i].x;
			y = (int)m_lAllDelBlock[i].y;
			if (map[x,y].m_WrapBlock.code != "-1" && !m_lWrapDelBlock.Contains(new Vector2(x,y)))
					m_lWrapDelBlock.Add(new Vector2(x,y));
		}
	}
	
	public void RemoveSilverGoldDelData()
	{
		int x,y;
		// Takes every cell of a silver or gold group back out of m_lAllDelBlock, so call it after
		// SetAllDelBlockData. A cell shared with another group is removed as well, since the list
		// holds each position only once and RemoveAt drops that single copy.
		for (int i = 0 ; i < m_LDelBlock.Count ; i++){
			if (m_LDelBlock[i].m_bSilver || m_LDelBlock[i].m_bGold){
				for (int j = 0 ; j < m_LDelBlock[i].DelList.Count ; j++){
					x = (int)m_LDelBlock[i].DelList[j].x;
					y = (int)m_LDelBlock[i].DelList[j].y;
					for (int k = 0 ; k < m_lAllDelBlock.Count ; k++){
						if ((new Vector2(x,y)).Equals(m_lAllDelBlock[k])){
							m_lAllDelBlock.RemoveAt(k);
							break;
						}
					}
				}
			}
		}
		for (int i = 0 ; i < m_lNorDelBlock.Count ; i++){
			if (m_lNorDelBlock[i].m_bSilver || m_lNorDelBlock[i].m_bGold){
				for (int j = 0 ; j < m_lNorDelBlock[i].DelList.Count ; j++){
					x = (int)m_lNorDelBlock[i].DelList[j].x;
					y = (int)m_lNorDelBlock[i].DelList[j].y;
					for (int k = 0 ; k < m_lAllDelBlock.Count ; k++){
						if ((new Vector2(x,y)).Equals(m_lAllDelBlock[k])){
							m_lAllDelBlock.RemoveAt(k);
							break;
						}
					}
				}
			}
		}
	}
	
	public void ClearCheckBlockData()
	{
		// Resets the per-check state for the next round: ChkMap, the combo manager's m_iDelBidx,
		// every list except ShuffleList, and the four counters. Block m_bDelete flags are left
		// alone; ResetDeleteFlag clears those.
		for (int i = 0 ; i < 8 ; i++){
			for (int j = 0 ; j < 8 ; j++){
				ChkMap[i,j] = 0;
			}
		}
		BlockManager.PTR.m_BlockCombo.m_iDelBidx = 0;
		m_LStandPos.Clear();
		m_LDelBlock.Clear();
		m_lNorDelBlock.Clear();
		m_lWrapDelBlock.Clear();
		m_lStepDelBlock.Clear();
		m_lAllDelBlock.Clear();
		m_iUp = 0;
		m_iDown = 0;
		m_iLeft = 0;
		m_iRight = 0;
	}
	
	#endregion
	#region 섞기 체크
	
	public bool CheckMoveBlock(NormalBlock[,] map, BlockFrame[,] cover)
	{
		// Whole-board version of the user check. ChkMap is cleared, then every cell is tried as a
		// cross centre, then as a line centre, then as a plain start. Each candidate pass is
		// turned into groups before the next scan, so earlier claims are honoured.
		InitChkMap();
				
		for (int i = 0 ; i < 8 ; i++){
			for (int j = 0 ; j < 8 ; j++){
				ChkStandPosCross(map, cover, new Vector2(i,j));
			}
		}
		CreateDeleteBlockDataCross(map, cover);
		
		for (int i = 0 ; i < 8 ; i++){
			for (int j = 0 ; j < 8 ; j++){
				ChkStandPosLine(map, cover, new Vector2(i,j));
			}
		}
		CreateDeleteBlockDataLine(map, cover);
		
		for (int i = 0 ; i < 8 ; i++){
			for (int j = 0 ; j < 8 ; j++){
				CreateMoveNormalDelBlock(map, cover, new Vector2(i,j), false);
			}
		}
		
		// As in CheckUserMoveBlock, each group found adds one to ComboCount.
		if (m_LDelBlock.Count > 0 || m_lNorDelBlock.Count > 0){
			BlockManager.PTR.ComboCount += m_LDelBlock.Count;
			BlockManager.PTR.ComboCount += m_lNorDelBlock.Count;
			return true;
		}
		else
			return false;
	}
	
	public bool	SetShuffleLogic(NormalBlock[,] map, BlockFrame[,] cover)
	{		
		NormalBlock m_tempData;

		// 블럭 체크
		for (int i = 0 ; i < 7 ; i++){
			for (int j = 0 ; j < 8 ; j++){
				if (map[i,j].fix_enable == "1" || map[i,j].m_WrapBlock.fix_enable == "1")
					continue;
				else if (map[i+1,j].fix_enable == "1" || map[i+1,j].m_WrapBlock.fix_enable == "1")
					continue;
				else if (map[i,j].code == "-1" || map[i+1,j].code == "-1")
					continue;
				else if (!cover[i,j].code.Equals("-1") || !cover[i+1,j].code.Equals("-1"))
					continue;
				else{
				// 데이타 스왑
				m_tempData = new NormalBlock();
				// The swap goes through a fresh temporary block because DeepCopy writes into its
				// argument; the same three copies in reverse restore the pair after the check.
				map[i,j].DeepCopy(m_tempData);
				map[i+1,j].DeepCopy(map[i,j]);
				m_tempData.DeepCopy(map[i+1,j]);
				
				// 콤비네이션 체크	
				CreateMoveNormalDelBlock(map, cover, new Vector2(i, j), true);
				CreateMoveNormalDelBlock(map, cover, new Vector2(i+1, j), true);
					
				m_tempData = new NormalBlock();
				map[i+1,j].DeepCopy(m_tempData);
				map[i,j].DeepCopy(map[i+1,j]);
				m_tempData.DeepCopy(map[i,j]);
				}
			}
		}
		
		for (int i = 0 ; i < 8 ; i++){
			// j stops at 6 so the vertical pair stays on the board.
			for (int j = 0 ; j < 7 ; j++){
				if (map[i,j].fix_enable == "1" || map[i,j].m_WrapBlock.fix_enable == "1")
					continue;
				else if (map[i,j+1].fix_enable == "1" || map[i,j+1].m_WrapBlock.fix_enable == "1")
					continue;
				else if (map[i,j].code == "-1" || map[i,j+1].code == "-1")
					continue;
				else if (!cover[i,j].code.Equals("-1") || !cover[i,j+1].code.Equals("-1"))
					continue;
				else{
				// 데이타 스왑
				m_tempData = new NormalBlock();
				map[i,j].DeepCopy(m_tempData);
				map[i,j+1].DeepCopy(map[i,j]);
				m_tempData.DeepCopy(map[i,j+1]);
				
				// 콤비네이션 체크	
				CreateMoveNormalDelBlock(map, cover, new Vector2(i, j), true);
				CreateMoveNormalDelBlock(map, cover, new Vector2(i,j+1), true);
					
				m_tempData = new NormalBlock();
				map[i,j+1].DeepCopy(m_tempData);
				map[i,j].DeepCopy(map[i,j+1]);	
				m_tempData.DeepCopy(map[i,j]);
				}
			}
		}
		// On success the hint records and ChkMap claims are discarded, so the caller sees no plain
		// groups; on failure nothing was recorded.
		if (m_lNorDelBlock.Count > 0){
			InitChkMap();
			m_lNorDelBlock.Clear();
			return true;
		}
		return false;
	}
	
	public IEnumerator Shuffle(NormalBlock[,] map, BlockFrame[,] cover)
	{
		bool m_bisLoop = true;
		bool m_bisEff = false;
		float m_fTime = 0.0f;
		List<Vector2> m_vEPos = new List<Vector2>();
		int Rnd = 0;
		// Retries until the board has no ready-made run of three but at least one swap that makes
		// one. All retries happen inside a single frame, before the first yield.
		while (true){
			for (int i = 0 ; i < 8 ; i++){
				for (int j = 0 ; j < 8 ; j++){
					// Fixed, wrap-fixed, empty or covered cells stay where they are and are listed
					// in m_vEPos. Every other block is copied into ShuffleList and its cell is
					// reset.
					if (map[i,j].fix_enable == "1" || map[i,j].m_WrapBlock.fix_enable == "1" || map[i,j].code == "-1" || !cover[i, j].code.Equals("-1")){
						if (!m_vEPos.Contains(new Vector2(i,j)))
							m_vEPos.Add(new Vector2(i,j));
					}else if (map[i,j].code != "-1"){
						NormalBlock m_Temp = new NormalBlock();
						map[i,j].DeepCopy(m_Temp);
						ShuffleList.Add(m_Temp);
						map[i,j].ResetAllData();
					}
				}
			}
			for (int i = 0 ; i < 8 ; i++){
				for (int j = 0 ; j < 8 ; j++){
					if (m_vEPos.Contains(new Vector2(i, j)))
						continue;
					
					if (ShuffleList.Count <= 0)
						continue;
					
					// Only cells whose code reads "-1" at this point are filled, each with a
					// random remaining copy. Random.Range with integers excludes the upper bound,
					// so Rnd is always a valid index. Prefab names are set to the new coordinates,
					// for example "2_5" and "2_5_OBS".
					if (map[i,j].code == "-1"){
						Rnd = Random.Range(0, ShuffleList.Count);
						ShuffleList[Rnd].DeepCopy(map[i,j]);
						if (map[i,j].code != "-1")
							map[i,j].m_goPrefab.transform.name = i + "_" + j;
						if (map[i,j].m_WrapBlock.code != "-1")
							map[i,j].m_WrapBlock.SetPrefabName(i + "_" + j + "_OBS");
						ShuffleList.RemoveAt(Rnd);
					}
				}
			}
			// Plain matches are tested with real deletion flags. A shuffle that already contains a
			// run is rejected: its groups and ChkMap claims are cleared and the loop shuffles
			// again.
			for (int i = 0 ; i < 8 ; i++){
				for (int j = 0 ; j < 8 ; j++){
					CreateMoveNormalDelBlock(map, cover, new Vector2(i, j), false);
				}
			}
			
			if (m_lNorDelBlock.Count <= 0){
				// When no run is ready-made, the board is kept only if SetShuffleLogic finds a
				// possible move.
				if (SetShuffleLogic(map, cover)){
					m_lNorDelBlock.Clear();
					ShuffleList.Clear();
					m_vEPos.Clear();
					break;
				}
			}else{
				m_lNorDelBlock.Clear();
				m_vEPos.Clear();
				InitChkMap();
			}
		}
		// The first effect plays at once. After more than 0.4 s of summed frame time the second
		// effect plays once, and the wait ends after 1.0 s.
		SoundManager.PTR.PlayOnceSound("shuffle");
		EffectManager.PTR.CreateEffect("EFF_Shuffle", new Vector3(0,0,-60), Vector3.zero, "e_ingame_nomore");
		yield return null;
		while (m_bisLoop){
			m_fTime += Time.deltaTime;
			if (m_fTime > 0.4f && !m_bisEff){
				EffectManager.PTR.CreateEffect("EFF_Shuffle", new Vector3(0,0,-50), Vector3.zero, "e_ingame_suffle");
				m_bisEff = true;
			}
			if (m_fTime > 1.0f)
				m_bisLoop = false;
			yield return null;
		}
		for (int i = 0 ; i < 8 ; i++){
			for (int j = 0 ; j < 8 ; j++){
				if (map[i,j].fix_enable == "1" || map[i,j].m_WrapBlock.fix_enable == "1" || map[i,j].code == "-1")
					continue;
				
				map[i,j].ClearMovePos();
				// Each movable block is sent to its grid spot, 76 units per cell with y going
				// down; cell (2,3) targets BLOCK_BPOS + (152, -228, -10). The delete flag left by
				// the match test is cleared as well.
				map[i,j].SetAddMovePos(Const.BLOCK_BPOS + new Vector3(i * 76, j * -76, -10));
				map[i,j].m_bDelete = false;
			}
		}
		// m_bShuffleEnd turns true once every block has its new target, and ClearCheckBlockData
		// then drops the match data used while testing.
		m_bShuffleEnd = true;
		ClearCheckBlockData();
		m_vEPos.Clear();
		ShuffleList.Clear();
	}
	#endregion
	
	public void ResetDeleteFlag(NormalBlock[,] map)
	{
		// Clears m_bDelete on all 64 cells, including fixed and empty ones.
		for (int i = 0 ; i < 8 ; i++){
			for (int j = 0 ; j < 8 ; j++){
				map[i,j].m_bDelete = false;
			}
		}
	}
}
