/*
 * Builds and removes the game objects that show an 8 by 8 board: the main block of each cell, the
 * wrap layer drawn over it, the cell frames, the fog covers and a single boss object. Init must
 * run first, because it finds the four parent objects by name, fetches the three pools and
 * allocates the per-column counter that Create_BlockInst reads. Each create method converts a grid
 * index (i, j) to a local position of Const.BLOCK_BPOS plus (i * 76, j * -76), so columns run
 * right and rows run down, and then hands the object to the cell through SetPrefab. Each delete
 * method returns pooled objects to the pool they came from and destroys the ones that were
 * instantiated directly. Layers are kept apart on z: frames at -5, blocks at -20, wrap blocks at
 * -30 and covers at -60.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 테스트모드에서 사용할 블록과 벽등의 생성을 담당하는 클래스 입니다.
/// </summary>
public class CBlockInst
{
	/// <summary>
	/// Parent for main blocks, barrels and the boss; wrap blocks are also moved under it after they
	/// are spawned.
	/// </summary>
	GameObject m_goParent = null;
	
	/// <summary>
	/// Parent that wrap blocks are spawned under; they are moved to m_goParent right afterwards.
	/// </summary>
	GameObject m_goObsParent = null;
	
	/// <summary>
	/// Parent that frame objects are spawned under.
	/// </summary>
	GameObject m_goFrameParent = null;
	
	/// <summary>
	/// Parent that fog covers are spawned under.
	/// </summary>
	GameObject m_goCoverParent = null;
	
	/// <summary>
	/// Z depth for main blocks and the boss.
	/// </summary>
	float m_fBDepth = -20f;
	
	/// <summary>
	/// Z depth for frames, the largest of the four depths.
	/// </summary>
	float m_fFDepth = -5f;
	
	/// <summary>
	/// Z depth for wrap blocks, 10 units more negative than main blocks.
	/// </summary>
	float m_fODepth = -30f;
	
	/// <summary>
	/// Z depth for fog covers, the most negative of the four depths.
	/// </summary>
	float m_fCoverDepth = -60f;
	
	tk2dSprite m_2DSprite = null;
	
	Animation m_Ani = null;
	
	/// <summary>
	/// Pool shared by ordinary blocks and fog covers, so both kinds must be despawned back into it.
	/// </summary>
	Pool m_PBlock = null;
	
	/// <summary>
	/// Pool for the "0301" and "0701" wrap blocks.
	/// </summary>
	Pool m_PObsBlock = null;
	
	/// <summary>
	/// Pool for cell frames.
	/// </summary>
	Pool m_PFrame = null;
	
	GameObject m_goBlockRes = null;
	
	/// <summary>
	/// Scratch reference to the most recently spawned block or wrap object; it is overwritten for
	/// each cell and keeps its last value between calls.
	/// </summary>
	GameObject m_goBlock = null;
	
	GameObject m_goObsRes = null;
	
	GameObject m_goObsBlock = null;
	
	/// <summary>
	/// Scratch reference to the most recently spawned frame.
	/// </summary>
	GameObject m_goFrame = null;
	
	/// <summary>
	/// Scratch reference to the most recently spawned cover.
	/// </summary>
	GameObject m_goCover = null;
	
	/// <summary>
	/// One counter per column (8 entries) giving how many cells above the top row a new block in
	/// Create_BlockInst starts from; it is set by PrefabPosArraySet and raised by one for each
	/// block spawned in that column.
	/// </summary>
	int[] m_istack = null;

	static Dictionary<string, int> gb = null;
	
	static Dictionary<string, int> gc = null;
	
	static Dictionary<string, int> gd = null;
	
	static Dictionary<string, int> ge = null;
	
	static Dictionary<string, int> gf = null;
	
	static Dictionary<string, int> gg = null;
	
	static Dictionary<string, int> gh = null;
	
	static Dictionary<string, int> gi = null;
	
	static Dictionary<string, int> gj = null;
	
	static Dictionary<string, int> gk = null;
	
	static Dictionary<string, int> gl = null;
	
	static Dictionary<string, int> gm = null;
	
	static Dictionary<string, int> gn = null;
	
	static Dictionary<string, int> gp = null;
	
	static Dictionary<string, int> gq = null;
	
	static Dictionary<string, int> gr = null;
	
	static Dictionary<string, int> gs = null;
	
	static Dictionary<string, int> gt = null;
	
	static Dictionary<string, int> gu = null;
	
	static Dictionary<string, int> gv = null;

	/// <summary>
	/// Initializes a new instance of the <see cref="CBlockInst"/> class.
	/// </summary>
	public CBlockInst()
	{
	}

	/// <summary>
	/// Finalizes an instance of the <see cref="CBlockInst"/> class.
	/// </summary>
	~CBlockInst()
	{
	}

	/// <summary>
	/// 변수를 초기화 하는데 씁니다.
	/// </summary>
	public void Init()
	{
		// The counter array is allocated again on every call, so calling Init resets all eight
		// column counters to zero.
		m_istack = new int[8];
	
		// Each parent is looked up only while its field is still null, so a repeated Init keeps
		// the objects found earlier.
		if(null == m_goParent)
		{
			m_goParent = GameObject.Find("UseBlock");
		}
		
		if(null == m_goObsParent)
		{
			m_goObsParent = GameObject.Find("UseObsBlock");
		}
		
		if(null == m_goFrameParent)
		{
			m_goFrameParent = GameObject.Find("UseBlockFrame");
		}
		
		if(null == m_goCoverParent)
		{
			m_goCoverParent = GameObject.Find("UseBlockCover");
		}
		
        // The pools are read again on every call from the shared pool table, keyed by these three
        // names.
        m_PBlock = MainPool.Pools.ObjPool["Block_Eff"];
        m_PObsBlock = MainPool.Pools.ObjPool["Block_Obs"];
        m_PFrame = MainPool.Pools.ObjPool["Block_Frame"];
	}

	/// <summary>
	/// 처음 스테이지 당 블럭과 블럭의 프레임 을 만들어 주는 함수입니다.
	/// </summary>
	/// <param name="map">Map.</param>
	public void CreateStage_PrefabInst_First(NormalBlock[,] map)
	{
		// Places every block of a stage directly on its own cell, with no drop path. Columns run
		// outer from 0 to 7 and rows inner from 7 up to 0, so each column is filled from the
		// bottom row. Cells coded "0000" or "0001", and any code containing "700", are skipped
		// entirely, including their wrap layer.
		for (int i = 0; i < 8; i++) 
		{
			for (int j = 7; j >= 0 ; --j) 
			{
				// 부피가 없는 블럭들은 넘어간다.
				if(true == map[i, j].code.Equals("0000")
				  || true == map[i, j].code.Equals("0001")
				  || true == map[i, j].code.Contains("700")) continue; 
			
				// A main block is built only when the cell has no object yet and its code is not
				// "-1", so calling this again on a filled board rebuilds nothing.
				if(null == map[i, j].m_goPrefab
				   && false == map[i, j].code.Equals("-1"))
				{
					// 실제 위치보다 블럭이 날라가는 부분을 위해서 미리 위치를 정한다.
					switch(map[i, j].code)
					{
					// These 29 codes all use a pooled object from the block pool; any code not
					// listed in this switch falls to default and gets no main object.
					case "0101":
					case "0102":
					case "0103":
					case "0104":
					case "0105":
					case "0106":
					case "1101":
					case "1102":
					case "1103":
					case "1104":
					case "1105":
					case "1106":
					case "0501":
					case "0601":
					case "0602":
					case "0801":
					case "0802":
					case "0803":
					case "1201":
					case "1301":
					case "1401":
					case "6001":
					case "6002":
					case "6003":
					case "1501":
					case "1502":
					case "1503":
					case "1504":
					case "1601":
						m_goBlock = m_PBlock.Spawn(m_goParent.transform);
						// The pooled object keeps the text of its "Point" child from earlier use,
						// so it is blanked here (and again before despawn).
						m_goBlock.transform.FindChild("Point").GetComponent<tk2dTextMesh>().text = "";
						break;
					case "0401":
					case "0402":
						// Water tank codes use a separately instantiated prefab rather than the
						// pool, which is why the delete methods destroy them instead of despawning
						// them.
						m_goBlock = GameUtils.CreateInst("effect/Ani_Prefab/Obs_Barrel");
						m_goBlock.transform.parent = m_goParent.transform;					
						break;
					default:
						// An unknown code jumps past all placement and animation setup but still
						// goes through the wrap check below.
						goto WrapCheck;
					}
					// Pooled objects may come back with an old scale or rotation, so both are
					// reset before placement.
					m_goBlock.transform.localScale = Vector3.one;
					m_goBlock.transform.localRotation = Quaternion.identity;
					// Example: cell (2, 3) lands at BLOCK_BPOS + (152, -228, -20).
					m_goBlock.transform.localPosition = Const.BLOCK_BPOS + new Vector3(i * 76f, j * -76f, m_fBDepth);
					// The name "i_j" records the grid cell, for example "2_3".
					m_goBlock.name = i + "_" + j;
					
					// The cell stores the object together with its final position, since in this
					// method the block starts where it ends.
					map[i, j].SetPrefab(m_goBlock, m_goBlock.transform.localPosition);
					
					// Among the codes spawned above, only 0101 to 0106 contain "010" and only 1101
					// to 1106 contain "110"; for example "0103" matches "010" and "1105" matches
					// "110", while "0401" or "1501" match neither.
					if(true == map[i, j].code.Contains("010")
					  || true == map[i, j].code.Contains("110")) 
					{
						// All twelve fruit codes share one sprite library and scale and differ
						// only in the clip; the 11xx codes select the "_pollution" variant of the
						// same colour.
						map[i, j].SetAniComponent(AniType.SP_ANI);
						map[i, j].SetSpriteScale(new Vector3(1.2f, 1.2f, 1f));
						map[i, j].SetAniLib("spriteAni/Block_SA");
						switch(map[i, j].code)
						{
						case "0101": 
							map[i, j].SetSpriteAniClip("red_normal");
							break;
						case "0102": 
							map[i, j].SetSpriteAniClip("blue_normal");
							break;
						case "0103": 
							map[i, j].SetSpriteAniClip("lemon_normal");
							break;
						case "0104": 
							map[i, j].SetSpriteAniClip("paprika_normal");
							break;
						case "0105": 
							map[i, j].SetSpriteAniClip("eggplant_normal");
							break;
						case "0106": 
							map[i, j].SetSpriteAniClip("carrot_normal");
							break;
						case "1101": 
							map[i, j].SetSpriteAniClip("red_normal_pollution");
							break;
						case "1102": 
							map[i, j].SetSpriteAniClip("blue_normal_pollution");
							break;
						case "1103": 
							map[i, j].SetSpriteAniClip("lemon_normal_pollution");
							break;
						case "1104": 
							map[i, j].SetSpriteAniClip("paprika_normal_pollution");
							break;
						case "1105": 
							map[i, j].SetSpriteAniClip("eggplant_normal_pollution");
							break;
						case "1106": 
							map[i, j].SetSpriteAniClip("carrot_normal_pollution");
							break;
						}
					}
					else // 딱 부러지게 블럭 종류별로 처리하기 힘들다.
					{
						// Every other block type sets its own animation component, library, scale
						// and clip, so each code has its own case.
						switch(map[i, j].code)
						{
						case "0401":
							// The water tanks use the SM_ANI type and start their stopped
							// animation at once, unlike the sprite blocks that only pick a clip
							// here.
							map[i, j].SetAniComponent(AniType.SM_ANI);
							map[i, j].PlayAnimation(AniType.SM_ANI, "ob_watertank_stop");
							break;
						case "0402":
							map[i, j].SetAniComponent(AniType.SM_ANI);
							map[i, j].PlayAnimation(AniType.SM_ANI, "ob_watertank_yellow_stop");
							break;
						case "0501" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/b_0501");
							map[i, j].SetSpriteScale(new Vector3(1f, 1f, 1f));
							map[i, j].SetSpriteAniClip("b_0501_ston");
							break;
						case "0601":
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_shell");
							map[i, j].SetSpriteScale(new Vector3(1.2f, 1.2f, 1f));
							map[i, j].SetSpriteAniClip("ob_shell_red_normal");
							break;
						case "0602":
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_shell");
							map[i, j].SetSpriteScale(new Vector3(1.2f, 1.2f, 1f));
							map[i, j].SetSpriteAniClip("ob_shell_blue_normal");
							break;
						case "0801":
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_silver");
							map[i, j].SetSpriteScale(new Vector3(1.1f, 1.1f, 1f));
							map[i, j].SetSpriteAniClip("normal_silver01");
							break;
						case "0802":
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_silver");
							map[i, j].SetSpriteScale(new Vector3(1.1f, 1.1f, 1f));
							map[i, j].SetSpriteAniClip("normal_silver02");
							break;
						case "0803":
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_silver");
							map[i, j].SetSpriteScale(new Vector3(1.1f, 1.1f, 1f));
							map[i, j].SetSpriteAniClip("normal_silver03");
							break;
						case "1201" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_ivy");
							map[i, j].SetSpriteScale(new Vector3(1.2f, 1.2f, 1f));
							map[i, j].SetSpriteAniClip("effect_ivy_normal");
							break;
						case "1301" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_cannon");
							map[i, j].SetSpriteScale(new Vector3(1.15f, 1.15f, 1f));
							map[i, j].SetSpriteAniClip("ob_cannon_normal");
							break;
						case "1401" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_gem");
							map[i, j].SetSpriteScale(new Vector3(1.15f, 1.15f, 1f));
							map[i, j].SetSpriteAniClip("ob_gem_normal");
							break;
						case "6001" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_jam");
							map[i, j].SetSpriteScale(Vector3.one);
							map[i, j].SetSpriteAniClip("ob_jam_001");
							break;
						case "6002" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_jam");
							map[i, j].SetSpriteScale(Vector3.one);
							map[i, j].SetSpriteAniClip("ob_jam_002");
							break;
						case "6003" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_jam");
							map[i, j].SetSpriteScale(Vector3.one);
							map[i, j].SetSpriteAniClip("ob_jam_003");
							break;
						case "1501" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_gold");
							map[i, j].SetSpriteScale(new Vector3(1.15f, 1.15f, 1f));
							map[i, j].SetSpriteAniClip("normal_gold01");
							break;
						case "1502" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_gold");
							map[i, j].SetSpriteScale(new Vector3(1.15f, 1.15f, 1f));
							map[i, j].SetSpriteAniClip("normal_gold02");
							break;
						case "1503" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_gold");
							map[i, j].SetSpriteScale(new Vector3(1.15f, 1.15f, 1f));
							map[i, j].SetSpriteAniClip("normal_gold03");
							break;
						case "1504" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_gold");
							map[i, j].SetSpriteScale(new Vector3(1.15f, 1.15f, 1f));
							map[i, j].SetSpriteAniClip("normal_gold04");
							break;
						case "1601" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_bomb");
							map[i, j].SetSpriteScale(new Vector3(1.15f, 1.15f, 1f));
							map[i, j].SetSpriteAniClip("normal_bomb");
							break;
						}
					}
				}
				
				// The wrap layer is handled for every cell that was not skipped at the top of the
				// loop, whether or not a main block was built.
				WrapCheck:
				// 래핑 블록 처리가 필요하다.
				if(map[i, j].m_WrapBlock.code != "-1"
				   && null == map[i, j].m_WrapBlock.m_goPrefab)
				{
					// Only codes "0301" and "0701" spawn a new object; for any other wrap code the
					// lines below act on whatever m_goBlock already holds.
					switch(map[i, j].m_WrapBlock.code)
					{
					// Wrap blocks are spawned under the wrap parent and then reparented to the
					// block parent on the next line.
					case "0301":
					case "0701":
						m_goBlock = m_PObsBlock.Spawn(m_goObsParent.transform);
						break;
					}
					m_goBlock.transform.parent = m_goParent.transform;
					m_goBlock.transform.localScale = Vector3.one;
					m_goBlock.transform.localRotation = Quaternion.identity;
					// Wrap blocks sit on the same cell as the main block but at z -30 instead of
					// -20.
					m_goBlock.transform.localPosition = Const.BLOCK_BPOS + new Vector3(i * 76f, j * -76f, m_fODepth);
					m_goBlock.name = i + "_" + j;
					
					map[i, j].m_WrapBlock.SetPrefab(m_goBlock, m_goBlock.transform.localPosition);
					// The wrap object gets the name "i_j_OBS", for example "2_3_OBS"; the
					// game-mode builder does not set this name.
					map[i, j].m_WrapBlock.SetPrefabName(i + "_" + j + "_OBS");
					
					switch(map[i, j].m_WrapBlock.code)
					{
					case "0301" :
						map[i, j].m_WrapBlock.SetAniComponent(AniType.SP_ANI);
						map[i, j].m_WrapBlock.SetAniLib("spriteAni/ob_flower");
						map[i, j].m_WrapBlock.SetSpriteScale(new Vector3(1.1f, 1.1f, 1f));
						map[i, j].m_WrapBlock.SetSpriteAniClip("ob_flower_normal");
						// The "F_Mask" child of the pooled wrap object is switched off for both
						// wrap types.
						map[i, j].m_WrapBlock.m_goPrefab.transform.FindChild("F_Mask").gameObject.SetActive(false);
						break;
					case "0701" :
						map[i, j].m_WrapBlock.SetAniComponent(AniType.SP_ANI);
						map[i, j].m_WrapBlock.SetAniLib("spriteAni/b_0701");
						map[i, j].m_WrapBlock.SetSpriteScale(new Vector3(1.2f, 1.2f, 1f));
						map[i, j].m_WrapBlock.SetSpriteAniClip("b_0701");
						map[i, j].m_WrapBlock.m_goPrefab.transform.FindChild("F_Mask").gameObject.SetActive(false);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// 생성되었던 프리팹리스트의 위치를 다시 설정합니다.
	/// </summary>
	/// <param name="map">Map.</param>
	public void PrefabPosArraySet(CBlock[,] map)
	{	
		// Prepares the column counters for Create_BlockInst by looking only at the top row of each
		// column: a column whose top cell is not "0000" starts at 1, any other starts at 0. It
		// writes m_istack, so Init must have run before it.
		for (int i = 0; i < 8; i++) 
		{
			if(false == map[i, 0].code.Equals("0000"))
			{
				m_istack[i] = 1;
			}
			else
			{
				m_istack[i] = 0;
			}
		}
	}

	/// <summary>
	/// 게임 모드에서 블록을 만들어주는 함수입니다.
	/// </summary>
	/// <param name="map">Map.</param>
	public void Create_BlockInst(NormalBlock[,] map)
	{
		// Builds the blocks that are missing during play and gives each one a drop path from above
		// the board down to its cell. The loop order and skip rules match
		// CreateStage_PrefabInst_First, and the same code switches decide which object is created
		// and which animation it gets.
		for (int i = 0; i < 8; i++) 
		{
			// Rows are visited from 7 up to 0, so the lowest missing block in a column takes the
			// lowest start height and later ones stack above it.
			for (int j = 7; j >= 0 ; --j) 
			{
				// 부피가 없는 블럭들은 넘어간다.
				if(true == map[i, j].code.Equals("0000")
				  || true == map[i, j].code.Equals("0001")
				  || true == map[i, j].code.Contains("700")) continue; 
				
				// Only cells with no object and a code other than "-1" get a new block, which is
				// how this method fills just the cells emptied during play.
				if(false == map[i, j].code.Equals("-1")
				   && null == map[i, j].m_goPrefab)
				{
					// 실제 위치보다 블럭이 날라가는 부분을 위해서 미리 위치를 정한다.
					switch(map[i, j].code)
					{
					case "0101":
					case "0102":
					case "0103":
					case "0104":
					case "0105":
					case "0106":
					case "1101":
					case "1102":
					case "1103":
					case "1104":
					case "1105":
					case "1106":
					case "0501":
					case "0601":
					case "0602":
					case "0801":
					case "0802":
					case "0803":
					case "1201":
					case "1301":
					case "1401":
					case "6001":
					case "6002":
					case "6003":
					case "1501":
					case "1502":
					case "1503":
					case "1504":
					case "1601":
						m_goBlock = m_PBlock.Spawn(m_goParent.transform);
						m_goBlock.transform.FindChild("Point").GetComponent<tk2dTextMesh>().text = "";
						break;
					case "0401":
					case "0402":
						m_goBlock = GameUtils.CreateInst("effect/Ani_Prefab/Obs_Barrel");
						m_goBlock.transform.parent = m_goParent.transform;					
						break;
					default:
						goto WrapCheck;
					}
					// Objects taken from the block pool have their parent set on spawn as well,
					// and this line sets it again for both branches.
					m_goBlock.transform.parent = m_goParent.transform;
					m_goBlock.transform.localScale = Vector3.one;
					m_goBlock.transform.localRotation = Quaternion.identity;
					// The start height does not depend on the row: it is m_istack[i] cells above
					// row 0. Example: with m_istack[i] = 2 the block starts at y = 152.
					m_goBlock.transform.localPosition = Const.BLOCK_BPOS + new Vector3(i * 76f, m_istack[i] * 76f, m_fBDepth);
					m_goBlock.name = i + "_" + j;
				
					// The first part of the path steps down through the cells above the board,
					// from height m_istack[i] - 1 to 0. With m_istack[i] = 2 it adds y = 76 and
					// then y = 0.
					for(int k = m_istack[i] - 1; k >= 0; --k)
					{
						map[i, j].SetAddMovePos(Const.BLOCK_BPOS 
			                    + new Vector3(i * 76f, k * 76f, m_fBDepth));
					}
				
					// The second part continues down through rows 1 to j, ending on the target
					// row. With j = 3 it adds y = -76, -152 and -228, so the whole path for the
					// example is 76, 0, -76, -152, -228.
					for(int k = 1; k <= j; ++k)
					{
						map[i, j].SetAddMovePos(Const.BLOCK_BPOS 
			                    + new Vector3(i * 76f, k * -76f, m_fBDepth));
					}
				
					// The next block spawned in this column starts one cell higher, so falling
					// blocks do not overlap at the start.
					m_istack[i]++;
					
					// Here the stored position is the start point above the board, not the final
					// cell, because the block has not moved yet.
					map[i, j].SetPrefab(m_goBlock, m_goBlock.transform.localPosition);
					
					// The same "010" / "110" test as in the first-stage builder chooses the shared
					// fruit sprite setup.
					if(true == map[i, j].code.Contains("010")
					  || true == map[i, j].code.Contains("110")) 
					{
						map[i, j].SetAniComponent(AniType.SP_ANI);
						map[i, j].SetSpriteScale(new Vector3(1.2f, 1.2f, 1f));
						map[i, j].SetAniLib("spriteAni/Block_SA");
						switch(map[i, j].code)
						{
						case "0101": 
							map[i, j].SetSpriteAniClip("red_normal");
							break;
						case "0102": 
							map[i, j].SetSpriteAniClip("blue_normal");
							break;
						case "0103": 
							map[i, j].SetSpriteAniClip("lemon_normal");
							break;
						case "0104": 
							map[i, j].SetSpriteAniClip("paprika_normal");
							break;
						case "0105": 
							map[i, j].SetSpriteAniClip("eggplant_normal");
							break;
						case "0106": 
							map[i, j].SetSpriteAniClip("carrot_normal");
							break;
						case "1101": 
							map[i, j].SetSpriteAniClip("red_normal_pollution");
							break;
						case "1102": 
							map[i, j].SetSpriteAniClip("blue_normal_pollution");
							break;
						case "1103": 
							map[i, j].SetSpriteAniClip("lemon_normal_pollution");
							break;
						case "1104": 
							map[i, j].SetSpriteAniClip("paprika_normal_pollution");
							break;
						case "1105": 
							map[i, j].SetSpriteAniClip("eggplant_normal_pollution");
							break;
						case "1106": 
							map[i, j].SetSpriteAniClip("carrot_normal_pollution");
							break;
						}
					}
					else // 딱 부러지게 블럭 종류별로 처리하기 힘들다.
					{
						switch(map[i, j].code)
						{
						case "0401":
							map[i, j].SetAniComponent(AniType.SM_ANI);
							map[i, j].PlayAnimation(AniType.SM_ANI, "ob_watertank_stop");
							break;
						case "0402":
							map[i, j].SetAniComponent(AniType.SM_ANI);
							map[i, j].PlayAnimation(AniType.SM_ANI, "ob_watertank_yellow_stop");
							break;
						case "0501" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/b_0501");
							map[i, j].SetSpriteAniClip("b_0501_ston");
							break;
						case "0601":
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_shell");
							map[i, j].SetSpriteScale(new Vector3(1.2f, 1.2f, 1f));
							map[i, j].SetSpriteAniClip("ob_shell_red_normal");
							break;
						case "0602":
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_shell");
							map[i, j].SetSpriteScale(new Vector3(1.2f, 1.2f, 1f));
							map[i, j].SetSpriteAniClip("ob_shell_blue_normal");
							break;
						case "0801":
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_silver");
							map[i, j].SetSpriteScale(new Vector3(1.1f, 1.1f, 1f));
							map[i, j].SetSpriteAniClip("normal_silver01");
							break;
						case "0802":
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_silver");
							map[i, j].SetSpriteScale(new Vector3(1.1f, 1.1f, 1f));
							map[i, j].SetSpriteAniClip("normal_silver02");
							break;
						case "0803":
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_silver");
							map[i, j].SetSpriteScale(new Vector3(1.1f, 1.1f, 1f));
							map[i, j].SetSpriteAniClip("normal_silver03");
							break;
						case "1201" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_ivy");
							map[i, j].SetSpriteScale(new Vector3(1.2f, 1.2f, 1f));
							map[i, j].SetSpriteAniClip("effect_ivy_normal");
							break;
						case "1301" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_cannon");
							map[i, j].SetSpriteScale(new Vector3(1.15f, 1.15f, 1f));
							map[i, j].SetSpriteAniClip("ob_cannon_normal");
							break;
						case "1401" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_gem");
							map[i, j].SetSpriteScale(new Vector3(1.15f, 1.15f, 1f));
							map[i, j].SetSpriteAniClip("ob_gem_normal");
							break;
						case "6001" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_jam");
							map[i, j].SetSpriteScale(Vector3.one);
							map[i, j].SetSpriteAniClip("ob_jam_001");
							break;
						case "6002" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_jam");
							map[i, j].SetSpriteScale(Vector3.one);
							map[i, j].SetSpriteAniClip("ob_jam_002");
							break;
						case "6003" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_jam");
							map[i, j].SetSpriteScale(Vector3.one);
							map[i, j].SetSpriteAniClip("ob_jam_003");
							break;
						case "1501" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_gold");
							map[i, j].SetSpriteScale(new Vector3(1.15f, 1.15f, 1f));
							map[i, j].SetSpriteAniClip("normal_gold01");
							break;
						case "1502" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_gold");
							map[i, j].SetSpriteScale(new Vector3(1.15f, 1.15f, 1f));
							map[i, j].SetSpriteAniClip("normal_gold02");
							break;
						case "1503" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_gold");
							map[i, j].SetSpriteScale(new Vector3(1.15f, 1.15f, 1f));
							map[i, j].SetSpriteAniClip("normal_gold03");
							break;
						case "1504" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_gold");
							map[i, j].SetSpriteScale(new Vector3(1.15f, 1.15f, 1f));
							map[i, j].SetSpriteAniClip("normal_gold04");
							break;
						case "1601" :
							map[i, j].SetAniComponent(AniType.SP_ANI);
							map[i, j].SetAniLib("spriteAni/ob_bomb");
							map[i, j].SetSpriteScale(new Vector3(1.15f, 1.15f, 1f));
							map[i, j].SetSpriteAniClip("normal_bomb");
							break;
						}
					}
				}
				
				// Wrap blocks in game mode are placed straight on their cell, with no drop path
				// and no "_OBS" name.
				WrapCheck:
				if(null == map[i, j].m_WrapBlock.m_goPrefab 
				    && false == map[i, j].m_WrapBlock.code.Equals("-1"))
				{
					// As in the first-stage builder, only "0301" and "0701" spawn a wrap object.
					switch(map[i, j].m_WrapBlock.code)
					{
					case "0301":
					case "0701":
						m_goBlock = m_PObsBlock.Spawn(m_goObsParent.transform);
						break;
					}
					m_goBlock.transform.parent = m_goParent.transform;
					m_goBlock.transform.localScale = Vector3.one;
					m_goBlock.transform.localRotation = Quaternion.identity;
					// The wrap position uses j * -76, the final row, unlike the main block above.
					m_goBlock.transform.localPosition = Const.BLOCK_BPOS + new Vector3(i * 76f, j * -76f, m_fODepth);
					m_goBlock.name = i + "_" + j;
					
					// The wrap block stores its final position because it does not fall.
					map[i, j].m_WrapBlock.SetPrefab(m_goBlock, m_goBlock.transform.localPosition);
					switch(map[i, j].m_WrapBlock.code)
					{
					case "0301" :
						map[i, j].m_WrapBlock.SetAniComponent(AniType.SP_ANI);
						map[i, j].m_WrapBlock.SetAniLib("spriteAni/ob_flower");
						map[i, j].m_WrapBlock.SetSpriteScale(new Vector3(1.1f, 1.1f, 1f));
						map[i, j].m_WrapBlock.SetSpriteAniClip("ob_flower_normal");
						map[i, j].m_WrapBlock.m_goPrefab.transform.FindChild("F_Mask").gameObject.SetActive(false);
						break;
					case "0701" :
						map[i, j].m_WrapBlock.SetAniComponent(AniType.SP_ANI);
						map[i, j].m_WrapBlock.SetAniLib("spriteAni/b_0701");
						map[i, j].m_WrapBlock.SetSpriteScale(new Vector3(1.2f, 1.2f, 1f));
						map[i, j].m_WrapBlock.SetSpriteAniClip("b_0701");
						map[i, j].m_WrapBlock.m_goPrefab.transform.FindChild("F_Mask").gameObject.SetActive(false);
						break;
					}
				}
			}
		}
    }

	/// <summary>
	/// 스테이지의 블럭을 모두 비활성화 합니다.
	/// </summary>
	/// <param name="map">Map.</param>
	public void DeleteAllBlock(NormalBlock[,] map)
	{
		// Removes every block and wrap object on the board, row by row within each column. Pooled
		// blocks go back to the block pool and directly created ones are destroyed; main
		// m_goPrefab references are left set, while wrap references are cleared.
		for(int i = 0; i < 8; ++i)
		{
			for(int j = 0; j < 8; ++j)
			{
				// Only cells that hold an object and have a code other than "-1" are processed, so
				// empty or already cleared cells cost nothing.
				if(false == map[i, j].code.Equals("-1")
				   && null != map[i, j].m_goPrefab)
				{
					switch(map[i, j].code)
					{
						case "-1":
						
					case "0101":
					case "0102":
					case "0103":
					case "0104":
					case "0105":
					case "0106":
					case "1101":
					case "1102":
					case "1103":
					case "1104":
					case "1105":
					case "1106":
					case "0501":
					case "0601":
					case "0602":
					case "0801":
					case "0802":
					case "0803":
					case "1201":
					case "1301":
					case "1401":
					case "6001":
					case "6002":
					case "6003":
					case "1501":
					case "1502":
					case "1503":
					case "1504":
					case "1601":
						// The "Point" text is blanked before the object goes back to the pool,
						// matching the blank set on spawn.
						map[i, j].m_goPrefab.transform.FindChild("Point").GetComponent<tk2dTextMesh>().text = "";
						m_PBlock.DeSpawn(map[i, j].m_goPrefab);
						break;
					// Besides the two water tank codes, "0201" is also destroyed here; the
					// single-block delete methods do not list it.
					case "0201":
					case "0401":
					case "0402":
						// Destroy removes the object outright because it did not come from a pool.
						GameObject.Destroy(map[i, j].m_goPrefab);
						break;
					}
				}
			
				// The wrap layer is checked on its own, so a cell with no main object can still
				// lose its wrap block.
				if(false == map[i, j].m_WrapBlock.code.Equals("-1")
				   && null != map[i, j].m_WrapBlock.m_goPrefab)
				{
					switch(map[i, j].m_WrapBlock.code)
					{
					case "0301":
					case "0701":
						m_PObsBlock.DeSpawn(map[i, j].m_WrapBlock.m_goPrefab);
						// Clearing the reference lets the create methods build a new wrap object
						// for this cell later.
						map[i, j].m_WrapBlock.m_goPrefab = null;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// 스테이지의 한 블럭만 비활성화 시킵니다.
	/// </summary>
	/// <param name="map">Map.</param>
	/// <param name="m_vTarget">Target.</param>
	public void DeleteBlockInst(NormalBlock[,] map, Vector2 m_vTarget)
	{
		// Removes the main and wrap objects of one cell. The target is truncated to integers, so
		// (2.9, 1.2) selects cell (2, 1); values outside 0 to 7 fall outside the map array.
		int x = (int)m_vTarget.x;
		int y = (int)m_vTarget.y;
		
		// The same code switch as DeleteAllBlock decides between returning to the pool and
		// destroying.
		if(false == map[x, y].code.Equals("-1")
		   && null != map[x, y].m_goPrefab)
		{
			switch(map[x, y].code)
			{
				case "-1":
			
				case "0101":
				case "0102":
				case "0103":
				case "0104":
				case "0105":
				case "0106":
				case "1101":
				case "1102":
				case "1103":
				case "1104":
				case "1105":
				case "1106":
				case "0501":
				case "0601":
				case "0602":
				case "0801":
				case "0802":
				case "0803":
				case "1201":
				case "1301":
				case "1401":
				case "6001":
				case "6002":
				case "6003":
				case "1501":
				case "1502":
				case "1503":
				case "1504":
				case "1601":
					map[x, y].m_goPrefab.transform.FindChild("Point").GetComponent<tk2dTextMesh>().text = "";
					m_PBlock.DeSpawn(map[x, y].m_goPrefab);
					break;
				// Only the two water tank codes are destroyed here; any code in neither list keeps
				// its object.
				case "0401":
				case "0402":
					GameObject.Destroy(map[x, y].m_goPrefab);
					break;
			}
		}
	
		// The wrap object is despawned and its reference nulled, while the main m_goPrefab
		// reference is not reset.
		if(false == map[x, y].m_WrapBlock.code.Equals("-1")
		   && null != map[x, y].m_WrapBlock.m_goPrefab)
		{
			switch(map[x, y].m_WrapBlock.code)
			{
			case "0301":
			case "0701":
				m_PObsBlock.DeSpawn(map[x, y].m_WrapBlock.m_goPrefab);
				map[x, y].m_WrapBlock.m_goPrefab = null;
				break;
			}
		}
	}

	/// <summary>
	/// 스테이지의 한 블럭만 비활성화 시킵니다.
	/// </summary>
	/// <param name="block">Block.</param>
	public void DeleteBlockInst(NormalBlock block)
	{
		// Same removal as the grid-index overload, but applied to a block passed in directly, so
		// no index conversion is needed.
		if(false == block.code.Equals("-1")
		   && null != block.m_goPrefab)
		{
			switch(block.code)
			{
				case "-1":
			
				case "0101":
				case "0102":
				case "0103":
				case "0104":
				case "0105":
				case "0106":
				case "1101":
				case "1102":
				case "1103":
				case "1104":
				case "1105":
				case "1106":
				case "0501":
				case "0601":
				case "0602":
				case "0801":
				case "0802":
				case "0803":
				case "1201":
				case "1301":
				case "1401":
				case "6001":
				case "6002":
				case "6003":
				case "1501":
				case "1502":
				case "1503":
				case "1504":
				case "1601":
					block.m_goPrefab.transform.FindChild("Point").GetComponent<tk2dTextMesh>().text = "";
					m_PBlock.DeSpawn(block.m_goPrefab);
					break;
				case "0401":
				case "0402":
					GameObject.Destroy(block.m_goPrefab);
					break;
			}
		}
	
		// The wrap layer of the passed block is handled after its main object, in the same way.
		if(false == block.m_WrapBlock.code.Equals("-1")
		   && null != block.m_WrapBlock.m_goPrefab)
		{
			switch(block.m_WrapBlock.code)
			{
			case "0301":
			case "0701":
				m_PObsBlock.DeSpawn(block.m_WrapBlock.m_goPrefab);
				block.m_WrapBlock.m_goPrefab = null;
				break;
			}
		}
	}

	/// <summary>
	/// 스테이지의 한 블럭 중 벽 종류만 비활성화 시킵니다.
	/// </summary>
	/// <param name="map">Map.</param>
	/// <param name="m_vTarget">Target.</param>
	public void DeleteWrapBlockInst(NormalBlock[,] map, Vector2 m_vTarget)
	{
		// Removes only the wrap object of one cell; the target is truncated to integers and the
		// main block is left in place.
		int x = (int)m_vTarget.x;
		int y = (int)m_vTarget.y;
	
		if(false == map[x, y].m_WrapBlock.code.Equals("-1")
		   && null != map[x, y].m_WrapBlock.m_goPrefab)
		{
			switch(map[x, y].m_WrapBlock.code)
			{
			case "0301":
			case "0701":
				m_PObsBlock.DeSpawn(map[x, y].m_WrapBlock.m_goPrefab);
				map[x, y].m_WrapBlock.m_goPrefab = null;
				break;
			}
		}
	}

	/// <summary>
	/// 스테이지의 한 블럭 중 벽만 비활성화 시킵니다.
	/// </summary>
	/// <param name="block">Block.</param>
	public void DeleteWrapInst(NormalBlock block)
	{
		// Removes only the wrap object of the passed block, despawning it and clearing its
		// reference when its code is "0301" or "0701".
		if(false == block.m_WrapBlock.code.Equals("-1")
		   && null != block.m_WrapBlock.m_goPrefab)
		{
			switch(block.m_WrapBlock.code)
			{
			case "0301":
			case "0701":
				m_PObsBlock.DeSpawn(block.m_WrapBlock.m_goPrefab);
				block.m_WrapBlock.m_goPrefab = null;
				break;
			}
		}
	}

	/// <summary>
	/// 스테이지 당 블록의 프레임을 처음 한번만 만들어줍니다.
	/// </summary>
	/// <param name="frame">Frame.</param>
	public void CreateStage_FrameInst_First(BlockFrame[,] frame)
	{
		// Builds frame objects for the whole board. Only cells coded "0002" or "0003" get a frame;
		// every other code is left without one.
		tk2dSprite m_2dFrame = null;
		
		// Frames are visited top-down within each column, but order does not matter because no
		// state carries between cells except the scratch field.
		for (int i = 0; i < 8; i++) 
		{
			for (int j = 0; j < 8; ++j) 
			{
				if(true == frame[i, j].code.Equals("0002")
				  || true == frame[i, j].code.Equals("0003"))
				{
					// Frames come from the frame pool and are placed at z -5.
					m_goFrame = m_PFrame.Spawn(m_goFrameParent.transform);
					m_goFrame.transform.localScale = Vector3.one;
					m_goFrame.transform.localRotation = Quaternion.identity;
					// Example: frame cell (0, 7) goes to BLOCK_BPOS + (0, -532, -5).
					m_goFrame.transform.localPosition = Const.BLOCK_BPOS + new Vector3(i * 76f, j * -76f, m_fFDepth);
					m_goFrame.name = i + "_" + j + "_Frame";
				
					frame[i, j].SetPrefab(m_goFrame, m_goFrame.transform.localPosition);
				
					m_2dFrame = frame[i, j].m_goPrefab.GetComponent<tk2dSprite>();
				
					// The code picks the sprite: "0002" shows the mud board and "0003" the light
					// board.
					switch(frame[i, j].code)
					{
					case "0002" : m_2dFrame.SetSprite("bg_ingame_board_mud");
						break;
					case "0003" : m_2dFrame.SetSprite("bg_ingame_board_light");
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// 스테이지 당 블록의 프레임을 1개만 만들어준다. - 지속형 프로그램에서 쓴다.
	/// </summary>
	/// <param name="frame">Frame.</param>
	/// <param name="Pos">Position.</param>
	public void CreateStage_FrameInst_Once(BlockFrame[,] frame, Vector2 Pos)
	{
		// Builds the frame of a single cell, with the same rules as the full-board version; the
		// position is truncated to integers, so (4.6, 2.1) gives cell (4, 2).
		int i = 0, j = 0;
		tk2dSprite m_2dFrame = null;
		i = (int)Pos.x;
		j = (int)Pos.y;
		
		// No frame is built if the cell code is not "0002" or "0003", and the method does not
		// check whether the cell already has one.
		if(true == frame[i, j].code.Equals("0002")
		   || true == frame[i, j].code.Equals("0003"))
		{
			m_goFrame = m_PFrame.Spawn(m_goFrameParent.transform);
			m_goFrame.transform.localScale = Vector3.one;
			m_goFrame.transform.localRotation = Quaternion.identity;
			m_goFrame.transform.localPosition = Const.BLOCK_BPOS + new Vector3(i * 76f, j * -76f, m_fFDepth);
			m_goFrame.name = i + "_" + j + "_Frame";
		
			frame[i, j].SetPrefab(m_goFrame, m_goFrame.transform.localPosition);
		
			m_2dFrame = frame[i, j].m_goPrefab.GetComponent<tk2dSprite>();
		
			switch(frame[i, j].code)
			{
			case "0002" : m_2dFrame.SetSprite("bg_ingame_board_mud");
				break;
			case "0003" : m_2dFrame.SetSprite("bg_ingame_board_light");
				break;
			}
		}
	}

	/// <summary>
	/// 스테이지 당 블록의 프레임을 삭제시켜준다.
	/// </summary>
	/// <param name="frame">Frame.</param>
	public void DeleteStage_FrameInst(BlockFrame[,] frame)
	{
		// Returns every frame object on the board to the frame pool, whatever the cell code. The
		// frame references are not cleared, so a second call would despawn the same objects again.
		for(int i = 0; i < 8; ++i)
		{
			for(int j = 0; j < 8; ++j)
			{
				// Cells without a frame object are skipped.
				if(null != frame[i, j].m_goPrefab)
				{
					m_PFrame.DeSpawn(frame[i, j].m_goPrefab);
				}
			}
		}
	}

	/// <summary>
	/// 스테이지 당 블록의 프레임을 1개만 삭제시켜준다.. - 지속형 맵에서 쓴다.
	/// </summary>
	/// <param name="frame">Frame.</param>
	/// <param name="Pos">Position.</param>
	public void DeleteStage_FrameInst_Once(BlockFrame[,] frame, Vector2 Pos)
	{
		// Returns the frame of one cell to the frame pool; the position is truncated to integers
		// and the reference stays set.
		int i = 0, j = 0;
		
		i = (int)Pos.x;
		j = (int)Pos.y;
		
		if(null != frame[i, j].m_goPrefab)
		{
			m_PFrame.DeSpawn(frame[i, j].m_goPrefab);
		}
	}

	/// <summary>
	/// 스테이지 당 덮개를 처음 한번만 만들어줍니다. - 블록과 관계가 있어 블록 클래스에 넣어버린다.
	/// </summary>
	/// <param name="Cover">Cover.</param>
	public void CreateStage_CoverInst_First(BlockFrame[,] Cover)
	{
		// Builds fog covers for every cell coded "0004", placing them at the cell position at z
		// -60.
		for (int i = 0; i < 8; i++) 
		{
			for (int j = 0; j < 8; ++j) 
			{
				if(true == Cover[i, j].code.Equals("0004"))
				{
					// Covers are taken from the block pool, not the frame pool, so they must be
					// returned to the block pool.
					m_goCover = m_PBlock.Spawn(m_goCoverParent.transform);
					m_goCover.transform.localScale = Vector3.one;
					m_goCover.transform.localRotation = Quaternion.identity;
					m_goCover.transform.localPosition = Const.BLOCK_BPOS + new Vector3(i * 76f, j * -76f, m_fCoverDepth);
					// The name "i_j_Cover" records the cell, for example "3_5_Cover".
					m_goCover.name = i + "_" + j + "_Cover";
				
					Cover[i, j].SetPrefab(m_goCover, m_goCover.transform.localPosition);
					Cover[i, j].SetAniComponent(AniType.SP_ANI);
					Cover[i, j].SetAniLib("spriteAni/ob_fog");
					Cover[i, j].SetSpriteScale(new Vector3(1.1f, 1.1f, 1f));
					Cover[i, j].SetSpriteAniClip("ob_fog_idle");
					// Unlike the blocks, the cover both sets its clip and starts playing the idle
					// fog animation right away.
					Cover[i, j].PlayAnimation(AniType.SP_ANI, "ob_fog_idle");
				}
			}
		}
	}

	/// <summary>
	/// 스테이지 당 덮개의 프레임을 1개만 만들어준다. - 지속 형 맵에서 쓴다.
	/// </summary>
	/// <param name="Cover">Cover.</param>
	/// <param name="Pos">Position.</param>
	public void CreateStage_CoverInst_Once(BlockFrame[,] Cover, Vector2 Pos)
	{
		// Builds the fog cover of a single cell, with the same rules as the full-board version;
		// the position is truncated to integers.
		int i = 0, j = 0;

		i = (int)Pos.x;
		j = (int)Pos.y;
	
		if(true == Cover[i, j].code.Equals("0004"))
		{
			m_goCover = m_PBlock.Spawn(m_goCoverParent.transform);
			m_goCover.transform.localScale = Vector3.one;
			m_goCover.transform.localRotation = Quaternion.identity;
			m_goCover.transform.localPosition = Const.BLOCK_BPOS + new Vector3(i * 76f, j * -76f, m_fCoverDepth);
			m_goCover.name = i + "_" + j + "_Cover";
		
			Cover[i, j].SetPrefab(m_goCover, m_goCover.transform.localPosition);
			Cover[i, j].SetAniComponent(AniType.SP_ANI);
			Cover[i, j].SetAniLib("spriteAni/ob_fog");
			Cover[i, j].SetSpriteScale(new Vector3(1.1f, 1.1f, 1f));
			Cover[i, j].SetSpriteAniClip("ob_fog_idle");
			Cover[i, j].PlayAnimation(AniType.SP_ANI, "ob_fog_idle");
		}
	}

	/// <summary>
	/// 스테이지 당 덮개를 삭제시켜준다.
	/// </summary>
	/// <param name="Cover">Cover.</param>
	public void DeleteStage_CoverInst(BlockFrame[,] Cover)
	{
		// Returns every fog cover on the board to the block pool; cells that are null or have no
		// cover object are skipped.
		for(int i = 0; i < 8; ++i)
		{
			for(int j = 0; j < 8; ++j)
			{
				if(null != Cover[i, j])
				{
					// This uses Unity's object-to-bool conversion, which is false for a null
					// reference and for an object that has been destroyed.
					if(true == Cover[i, j].m_goPrefab)
					{
						// The cover reference is not cleared after it is despawned.
						m_PBlock.DeSpawn(Cover[i, j].m_goPrefab);
					}
				}
			}
		}
	}

	/// <summary>
	/// 스테이지 당 덮개를 1개만 삭제시켜준다.. - 지속형 맵에서 쓴다
	/// </summary>
	/// <param name="Cover">Cover.</param>
	/// <param name="Pos">Position.</param>
	public void DeleteStage_CoverInst_Once(BlockFrame[,] Cover, Vector2 Pos)
	{
		// Returns the cover of one cell to the block pool, after checking that the cell and its
		// object are both non-null.
		int i = 0, j = 0;
		
		i = (int)Pos.x;
		j = (int)Pos.y;

		if(null != Cover[i, j])
		{
			if(null != Cover[i, j].m_goPrefab)
			{
				m_PBlock.DeSpawn(Cover[i, j].m_goPrefab);
			}
		}
	}

	//-------------------------------------BossModeInst-------------------------------------//
	#region BossModeInst
	public void CreateStage_BossModeInst(NormalBlock[,] map)
	{
		// Builds the boss object once for the board. Cells are scanned column by column from the
		// top row down, and only the first cell whose code contains "700" gets the prefab; the
		// flag keeps any later "700" cells without one.
		bool isMakeBoss = false;
		for (int i = 0; i < 8; i++) 
		{
			for (int j = 0; j < 8; ++j) 
			{
				if(false == isMakeBoss && map[i, j].code.Contains("700"))
				{
					// The boss prefab is instantiated directly, not pooled, and is later removed
					// with Destroy.
					m_goBlock = GameUtils.CreateInst("effect/Ani_Prefab/Obs_Big_Pig");
					m_goBlock.transform.parent = m_goParent.transform;
					m_goBlock.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
					m_goBlock.transform.localRotation = Quaternion.identity;
					// The extra (+38, -38) is half a cell, so the object's centre sits on the
					// corner shared by cells (i, j), (i+1, j), (i, j+1) and (i+1, j+1). Example: a
					// first match at (2, 3) gives BLOCK_BPOS + (190, -266, -20).
					m_goBlock.transform.localPosition = Const.BLOCK_BPOS + new Vector3(i * 76f + 38f, j * -76f + -38f, m_fBDepth);
					m_goBlock.name = i + "_" + j + "_BOSS";
					
					map[i, j].SetPrefab(m_goBlock, m_goBlock.transform.localPosition);
					// Once this is set, the remaining cells are still looped over but none of them
					// can create a second boss.
					isMakeBoss = true;
				}
			}
		}
	}

	/// <summary>
	/// Destroys the object of every cell whose code contains "700", checking for a null cell and a
	/// null object first; the references themselves are not cleared.
	/// </summary>
	public void DeleteStage_BossModeInst(NormalBlock[,] map)
	{
		for(int i = 0; i < 8; ++i)
		{
			for(int j = 0; j < 8; ++j)
			{
				// The null checks run before the code test, so a missing cell never reaches the
				// Contains call.
				if(null != map[i, j] && null != map[i, j].m_goPrefab && map[i, j].code.Contains("700"))
				{
					GameObject.Destroy(map[i, j].m_goPrefab);
				}
			}
		}
	}
	#endregion
}
