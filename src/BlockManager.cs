/*
 * Runs the board side of a match-three stage on three parallel 8x8 grids (blocks, frames, covers)
 * by handing work to the helper objects that FirstInit creates and initialises. Create_Level
 * builds and instantiates a stage, and Clear_Level tears it down; FirstInit has to run before
 * either. BlockLogic is a state machine over m_LogicSta that changes state at most once per call
 * and polls helpers that return true when their work is done, so it must be called repeatedly. A
 * turn runs from a swap or item through matching, obstacle behaviour, scoring, deletion, refill
 * and recheck to the clear check, which may lead to a shuffle or the end-of-stage bonus chain.
 */
using UnityEngine;
using System;

public class BlockManager : MonoBehaviour 
{
	/// <summary>
	/// Set to INPUT when a sequence ends and control goes back to the player, and to LOGIC when the
	/// Trickle item hands off to the clear check.
	/// </summary>
	public LogicStatus m_Status;
	/// <summary>
	/// Current step of BlockLogic. NONE has no case in the switch, so while it is NONE each call
	/// only resets the block cursor and waits for input code to set a new step.
	/// </summary>
	public Logicorder m_LogicSta;
	/// <summary>
	/// Step saved by PauseGameLogic while paused; reset to NONE on resume.
	/// </summary>
	public Logicorder m_PrevLogicSta;
	/// <summary>
	/// Chooses the item branch run by the ITEM step; it is reset to NONE when an item finishes so a
	/// later ITEM step cannot replay it.
	/// </summary>
	public Itemorder m_ItemLogic;

	/// <summary>
	/// Cached in FirstInit; it stays null until then, and Create_Level and BlockLogic dereference
	/// it.
	/// </summary>
	public UIManager UIMGR;

	/// <summary>
	/// Helper objects that own the stage work. FirstInit builds only those that are still null, so
	/// references assigned before it runs are kept.
	/// </summary>
	public CBackGround m_BlockBack;
	public CBlockCreate m_BlockCreate;
	public CBlockDelete m_BlockDelete;
	public CBlockCombo m_BlockCombo;
	public CBlockInst m_BlockInst;
	public CBlockMove m_BlockMove;
	public CBlockCheck m_BlockCheck;
	/// <summary>
	/// Its IEnumerator behaviours run as coroutines on this component through StartCoroutine,
	/// paired with m_bis*Start and m_bis*End flags that BlockLogic reads and resets.
	/// </summary>
	public CBlockObstacle m_BlockObs;
	public CBlockItem m_BlockItem;
	public CBlockEffect m_BlockEffect;
	public CBlockHint m_BlockHint;
	
	/// <summary>
	/// Block grid, with frame and cover grids of the same 8x8 size. All three are always passed
	/// together to the helpers, and CreateMapMemory fills them at the start of Create_Level.
	/// </summary>
	public NormalBlock[,] Map_Data = new NormalBlock[8,8];
	public BlockFrame[,] Map_Frame = new BlockFrame[8, 8];
	public BlockFrame[,] Map_Cover = new BlockFrame[8,8];

	/// <summary>
	/// Cached singleton behind PTR.
	/// </summary>
	private static BlockManager m_Inst = null;
	/// <summary>
	/// Lazy singleton: it first looks for any BlockManager in the scene and only creates a new
	/// GameObject with the component when none exists. Once the cached instance is destroyed,
	/// Unity's null comparison makes the lookup run again.
	/// </summary>
	public static BlockManager PTR
	{
		get
		{
			if (null == m_Inst)
			{
				m_Inst = FindObjectOfType(typeof(BlockManager)) as BlockManager;
			}
			if (null == m_Inst)
			{
				GameObject go = new GameObject("BlockManager");
				m_Inst = go.AddComponent<BlockManager>();
			}
			return m_Inst;
		}
	}

	private Vector2 m_vItem = new Vector2();
	/// <summary>
	/// Cells of the two swapped blocks that CHECK_USER swaps back when a move makes no match; set
	/// to (-1,-1) once the swap-back finishes.
	/// </summary>
	private Vector2 m_vRevFir = new Vector2();
	private Vector2 m_vRevSec = new Vector2();

	/// <summary>
	/// e_Check is the set of obstacle kinds for the stage, read as bit flags, and is cleared in
	/// Clear_Level. e_Active is copied from it at the start of a move, item or bonus round, and
	/// each bit is cleared as its obstacle step runs so that step fires once per copy.
	/// </summary>
	public eObsActive e_Check = eObsActive.NONE;
	public eObsActive e_Active = eObsActive.NONE;

	/// <summary>
	/// Set after each user move; PLAYER_COMBO_CHECK and SUB_PLAYER_COMBO_CHECK then reset block
	/// points and labels once and clear it.
	/// </summary>
	public bool m_bisCombo = false;
	/// <summary>
	/// Set when the stage ends in success, through LEVEL_CLEAR_CHECK, SUB_STAGE_END or the EndGame
	/// methods.
	/// </summary>
	public bool m_bisEndInGame = false;
	public int m_iSuccessStage = 0;
	/// <summary>
	/// Makes the swap-back in CHECK_USER run only once while the reverse move animates over several
	/// calls.
	/// </summary>
	bool m_bisNoMatch = false;
	
	/// <summary>
	/// Sub-step of the refill loop in BLOCK_MOVE and SUB_BLOCKMOVE: 0 drop, 1 create, 2 diagonal
	/// slide, 4 done. It is reset to 0 after the loop.
	/// </summary>
	int m_iLogicStatus = 0;
	/// <summary>
	/// Set when the player's swap made no match; on later calls it switches CHECK_USER into
	/// swap-back mode.
	/// </summary>
	bool m_bisInputCheck = false;
	
	/// <summary>
	/// Counts deletion rounds within a turn to choose the sound in DELETE_EFFECT and is reset in
	/// DRAGON_GAUGE_CHECK. For three cascades the first round is silent (0 to 1), the second plays
	/// block_1 and the third block_2; from 5 on, block_5 repeats without counting further.
	/// </summary>
	int m_iSound = 0;

	/// <summary>
	/// True while the board waits for the player, false while a move, item or stage end is being
	/// resolved.
	/// </summary>
	public bool m_bHintLogic = false;

	public int ComboCount = 0;
	public int ComboPoint = 0;

	// 아이템 네트워크 플레그 선언
	public bool m_bItemNetwork = false;
	// 인앱 구매 상품의 인덱스와 개수 기록용.
	public int m_iIPC = 0;		// 현재 선택하고 있는 인앱 구매 상품의 인덱스.
	public int m_iCurrIPC = 0;	// 현재 선택하고 있는 인앱 구매 상품의 실제 개수.
	public int m_iBC = 0;		// 현재 보유하고 있는 인앱 구매 상품의 인덱스.
	public int m_iCurrBC = 0;	// 현재 보유하고 있는 인앱 구매 상품의 실제 개수.

	/// <summary>
	/// Must run before Create_Level or BlockLogic, which dereference every helper and UIMGR without
	/// null checks. Calling it again keeps the existing helpers and only calls Init on them again.
	/// </summary>
	public void FirstInit()
	{
		UIMGR = UIManager.PTR;

		if (null == m_BlockBack)
		{
			m_BlockBack = new CBackGround();
		}
		if (null == m_BlockCreate)
		{
			m_BlockCreate = new CBlockCreate();
		}
		if (null == m_BlockDelete)
		{
			m_BlockDelete = new CBlockDelete();
		}
		if (null == m_BlockCombo)
		{
			m_BlockCombo = new CBlockCombo();
		}
		if (null == m_BlockInst)
		{
			m_BlockInst = new CBlockInst();
		}
		if (null == m_BlockMove)
		{
			m_BlockMove = new CBlockMove();
		}
		if (null == m_BlockCheck)
		{
			m_BlockCheck = new CBlockCheck();
		}
		if (null == m_BlockObs)
		{
			m_BlockObs = new CBlockObstacle();
		}
		if (null == m_BlockItem)
		{
			m_BlockItem = new CBlockItem();
		}
		if (null == m_BlockEffect)
		{
			m_BlockEffect = new CBlockEffect();
		}
		if (null == m_BlockHint)
		{
			m_BlockHint = new CBlockHint();
		}

		m_BlockBack.init();
		m_BlockCreate.Init();
		m_BlockDelete.Init();
		m_BlockCombo.Init();
		m_BlockInst.Init();
		m_BlockMove.Init();
		m_BlockCheck.Init();
		m_BlockItem.Init();
		m_BlockEffect.Init();
		m_BlockObs.Init();
	}

	/// <summary>
	/// Builds a stage in order: grid memory, background, block data, then scene objects and
	/// effects. Data has to be final before any instance is created, because the instantiate calls
	/// read the grids.
	/// </summary>
	public void Create_Level(int level)
	{
		m_BlockCreate.CreateMapMemory(Map_Data, Map_Frame, Map_Cover);
		
		// The flag makes the shared background get built once and not on every level.
		if (m_BlockBack.m_bisCreateBack == true)
		{
			m_BlockBack.m_bisCreateBack = false;
			m_BlockBack.Make_BackGround();
		}

		// Each pass clears the old block data and regenerates blocks, frames, covers and empty
		// cells for the level, repeating until SetShuffleLogic accepts the layout.
		do
		{
			m_BlockDelete.StageDataDelete(Map_Data);
			m_BlockCreate.CreateStage_MapBlock(Map_Data, level);
			m_BlockCreate.CreateStage_FrameBlock(Map_Frame, level);
			m_BlockCreate.CreateStage_CoverBlock(Map_Cover, level);
			m_BlockCreate.CreateStage_EmptyBlock(Map_Data, Map_Cover);
		}
		while (m_BlockCheck.SetShuffleLogic(Map_Data, Map_Cover) == false);
		
		// Obstacle activation and masks are applied only once, to the layout that was accepted.
		m_BlockCreate.SetObsActive(Map_Data, Map_Frame);
		m_BlockCreate.SetBlockMask(Map_Data);
		
		// 오브젝트 생성
		m_BlockInst.CreateStage_PrefabInst_First(Map_Data);
		m_BlockInst.CreateStage_BossModeInst(Map_Data);
		m_BlockInst.CreateStage_FrameInst_First(Map_Frame);
		m_BlockInst.CreateStage_CoverInst_First(Map_Cover);
		
		m_BlockBack.Make_Stage_BackGround(Map_Data);
		
		m_BlockEffect.InitCreate();
		
		UIMGR.Reset_InGameUI();
		
		// Called with true here, while every in-game call passes false.
		m_BlockEffect.PollFrameLogic(Map_Data, Map_Frame, Map_Cover, true);
		
		// e_Check is read only after all the creation calls above, so the boss setup sees the
		// flags for this stage.
		if ((e_Check & eObsActive.BIGPIG) != 0)
		{
			m_BlockObs.SetBossPigData(Map_Data);
		}
	}

	/// <summary>
	/// Tears the stage down. The boss instances are removed while e_Check still holds BIGPIG, which
	/// is reset further down, and each grid's instances are deleted before that grid's data is
	/// cleared, since the instance deletions take the grids as input.
	/// </summary>
	public void Clear_Level()
	{
		if ((e_Check & eObsActive.BIGPIG) != 0)
		{
			m_BlockInst.DeleteStage_BossModeInst(Map_Data);
		}

		m_BlockCombo.ResetBlockPoint(Map_Data);
		m_BlockCombo.ResetBlockLabel(Map_Data);
		m_BlockObs.InstPig();
		m_BlockInst.DeleteAllBlock(Map_Data);
		m_BlockDelete.ClearStage_MapData(Map_Data);
		m_BlockInst.DeleteStage_CoverInst(Map_Cover);
		m_BlockInst.DeleteStage_FrameInst(Map_Frame);
		m_BlockDelete.ClearStateFrameData(Map_Frame);
		m_BlockDelete.ClearStageCoverData(Map_Cover);
		e_Check = eObsActive.NONE;
		GameDataManager.PTR.GetGameClearData_Delete();
		GameDataManager.PTR.ResetStageDirtFrame();

		// 스테이지 종료시에 시작 아이템 개수 초기화 
		PlayerManager.PTR.ResetStartItem();
	}

	/// <summary>
	/// Returns 0 when all goals are met with moves left, 3 when they are met with no moves left, 2
	/// when some goal is unmet with moves left, and 1 when a goal is unmet with no moves left. For
	/// goals 5/5 and 3/4 with 2 moves, goalcheck is 1 and the result is 2. With no goals, goalcheck
	/// stays 0 and counts as met. A negative move count returns -1.
	/// </summary>
	public int CheckGameClear()
	{
		int goalcheck = 0;
		int returncheck = -1;

		for (int i = 0; i < GameDataManager.PTR.GOALBLOCK.Count; i++)
		{
			// A goal counts as met once the current count reaches its target; going over it is
			// also met.
			if (GameDataManager.PTR.GOALBLOCK[i].m_iCurrCnt >= GameDataManager.PTR.GOALBLOCK[i].m_iGoalCnt)
			{
				continue;
			}
			else
			{
				goalcheck = 1;
			}
		}

		if (goalcheck == 0)
		{
			if (PlayerManager.PTR.m_iMoveCnt > 0)
			{
				returncheck = 0;
			}
			else if (PlayerManager.PTR.m_iMoveCnt == 0)
			{
				returncheck = 3;
			}
		}
		else if (goalcheck == 1)
		{
			if (PlayerManager.PTR.m_iMoveCnt > 0)
			{
				returncheck = 2;
			}
			else if (PlayerManager.PTR.m_iMoveCnt == 0)
			{
				returncheck = 1;
			}
		}

		return returncheck;
	}

	/// <summary>
	/// Works as a toggle, with m_LogicSta == PAUSE meaning "paused". Pausing saves the
	/// current state; the next call restores it and clears the saved value.
	/// </summary>
	public void PauseGameLogic()
	{
		if (m_LogicSta != Logicorder.PAUSE)
		{
			m_PrevLogicSta = m_LogicSta;
			m_LogicSta = Logicorder.PAUSE;
		}
		else
		{
			// Resuming restores the saved step, so BlockLogic carries on in the middle of a
			// sequence.
			m_LogicSta = m_PrevLogicSta;
			m_PrevLogicSta = Logicorder.NONE;
		}
	}

	/// <summary>
	/// Advances the turn by running the case for m_LogicSta. Most cases poll a helper and move on
	/// only when it returns true, so a step can last many calls. The block cursor is reset on every
	/// call, including while paused or idle.
	/// </summary>
	public void BlockLogic()
	{
		UIManager.PTR.ResetBlockCursor();

		switch (m_LogicSta)
		{
		// Start-item dragon fire. With a boss it goes to the boss step; otherwise, once the effect
		// is done, labels are refreshed, the stage-item flag is cleared and input is handed back
		// without any match or clear check.
		case Logicorder.FIRST_FIRE:
			if ((e_Check & eObsActive.BIGPIG) != 0)
			{
				if (m_BlockEffect.StartItem_DragonFire_Boss(Map_Data) == true)
				{
					m_LogicSta = Logicorder.BIGPIG_BEHAVOIR;
				}
			}
			else
			{
				if (m_BlockEffect.StartItem_DragonFire(Map_Data, Map_Cover) == true)
				{
					m_BlockCombo.SetBlockLabel(Map_Data);

					m_Status = LogicStatus.INPUT;
					m_LogicSta = Logicorder.NONE;
					m_ItemLogic = Itemorder.NONE;
					PlayerManager.PTR.m_bStageItem_3 = false;
					InputManager.PTR.SetInputEnable(true);
				}
			}
			break;
		case Logicorder.PAUSE:
			break;
		// The player's swap is animated by polling BlockMove until it returns false. Only then is
		// a move spent (never below 0), a combo round started, and e_Active copied from e_Check
		// for this turn.
		case Logicorder.MOVE_DV:
			Main.PTR.m_bEscape = true;
			PTR.m_bHintLogic = false;
			e_Active = e_Check;

			//유저가 옮긴 블럭을 실행시키는 로직 순서.
			if (false == m_BlockMove.BlockMove(Map_Data))
			{
				if (PlayerManager.PTR.m_iMoveCnt > 0)
				{
					PlayerManager.PTR.m_iMoveCnt--;
				}

				m_bisCombo = true;

				// With the ice obstacle present, the swap goes to CHECK_ICE_PEPPER and skips the
				// CHECK_USER match check.
				if ((e_Active & eObsActive.ICEPERL) != 0)
				{
					m_LogicSta = Logicorder.CHECK_ICE_PEPPER;
				}
				else
				{
					m_LogicSta = Logicorder.CHECK_USER;
				}

				TutorialManager.PTR.Tuto_InGame_Callback();
			}
			break;
		// Item use. The flags and input lock are set again on each call while the item helper is
		// polled. A helper that returns true hands off by its state value: 3 (4 for Pocket) means
		// done, 1 means a rejected target, so an X mark is shown and input comes back, and any
		// other value leaves this step in place to run again next call.
		case Logicorder.ITEM:
			//아이템을 사용하는 로직 순서.
			m_BlockItem.m_bItemUse = true;
			PTR.m_bHintLogic = false;
			m_BlockHint.ResetHint();
			InputManager.PTR.SetInputEnable(false);
			e_Active = e_Check;
			TutorialManager.PTR.Tuto_InGame_Callback();
			UIManager.PTR.ResetBlockCursor();

			switch (m_ItemLogic)
			{
			case Itemorder.TRICKLE:
				// Trickle is applied at the first input cell, InputManager.PTR.Fir.
				if ( true == m_BlockItem.Trickle(Map_Data, Map_Cover, InputManager.PTR.Fir))
				{
					// When Trickle finishes, the clear counts are added and it goes straight to
					// LEVEL_CLEAR_CHECK, skipping the delete and refill steps.
					if (m_BlockItem.m_iTrickState == 3)
					{
						m_BlockCombo.AddComboClearCnt(Map_Data);

						UIMGR.SetGoalBlockLabel();
						UIMGR.Set_InGame_ItemUI();
						UIMGR.m_bisItemClick = false;

						m_BlockItem.m_bItemEnd = false;
						m_BlockItem.m_bItemUse = false;

						m_Status = LogicStatus.LOGIC;
						m_LogicSta = Logicorder.LEVEL_CLEAR_CHECK;
						m_ItemLogic = Itemorder.NONE;
						m_BlockItem.ResetItemFlag();
						InputManager.PTR.ClearInput();
						InputManager.PTR.SetInputEnable(false);
						m_bItemNetwork = false;
						UIManager.PTR.ResetSelectItem();

						//보유 아이템 사용 횟수 파악.
						if (NetworkManager.m_bisLogin == true)
						{
							if (Main.PTR.m_sDevice == "ios")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Use_Item")   // Category
									.SetEventAction("IOS_Trickle")  // Action
									.SetEventLabel("IOS_Trickle")   // Label
									.SetEventValue(1));                // Value
							}
							else if (Main.PTR.m_sDevice == "android")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Use_Item")   // Category
									.SetEventAction("AND_Trickle")  // Action
									.SetEventLabel("AND_Trickle")   // Label
									.SetEventValue(1));                // Value
							}
						}
						else
						{
							if (Main.PTR.m_sDevice == "ios")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Use_Item")   // Category
									.SetEventAction("IOS_Trickle")  // Action
									.SetEventLabel("IOS_Trickle")   // Label
									.SetEventValue(1));                // Value
							}
							else if (Main.PTR.m_sDevice == "android")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Use_Item")   // Category
									.SetEventAction("AND_Trickle")  // Action
									.SetEventLabel("AND_Trickle")   // Label
									.SetEventValue(1));                // Value
							}
						}
					}
					else if (m_BlockItem.m_iTrickState == 1)
					{

						m_BlockEffect.SetMark_XImage(InputManager.PTR.Fir);

						m_Status = LogicStatus.INPUT;
						m_LogicSta = Logicorder.NONE;
						m_BlockItem.m_bItemUse = false;
						PTR.m_bHintLogic = true;
						InputManager.PTR.ClearInput();
						InputManager.PTR.SetInputEnable(true);
						m_bItemNetwork = false;
						m_BlockItem.ResetItemFlag();
					}
					else
					{
						// null 상태는 아무것도 할수 없는 상태라 체크 안식힌다.
					}
				}
				break;
			case Itemorder.SPOON:
				if ( true == m_BlockItem.Spoon(Map_Data, Map_Cover, InputManager.PTR.Fir))
				{
					if (m_BlockItem.m_iSpoonState == 3)
					{
						UIManager.PTR.Set_InGame_ItemUI();
						UIMGR.m_bisItemClick = false;

						m_BlockItem.m_bItemEnd = false;
						// m_bItemUse is cleared only when the spoon hit the pig, so otherwise
						// COMBOCHECK later takes its item branch.
						if (m_BlockObs.m_bisPigSpoonAtk == true)
						{
							m_BlockItem.m_bItemUse = false;
						}

						// An m_iAtkMet of 2 sends the turn to the boss step; any other value goes
						// to normal deletion.
						if (m_BlockObs.m_iAtkMet == 2)
						{
							m_ItemLogic = Itemorder.NONE;
							m_LogicSta = Logicorder.BIGPIG_BEHAVOIR;
						}
						else
						{
							m_ItemLogic = Itemorder.NONE;
							m_LogicSta = Logicorder.CHECK_DEL_BLOCK;
						}

						InputManager.PTR.ClearInput();

						m_BlockItem.ResetItemFlag();

						m_bItemNetwork = false;
						UIManager.PTR.ResetSelectItem();

						//보유 아이템 사용 횟수 파악.
						if (NetworkManager.m_bisLogin == true)
						{
							if (Main.PTR.m_sDevice == "ios")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Use_Item")   // Category
									.SetEventAction("IOS_Spoon")  // Action
									.SetEventLabel("IOS_Spoon")   // Label
									.SetEventValue(1));                // Value
							}
							else if (Main.PTR.m_sDevice == "android")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Use_Item")   // Category
									.SetEventAction("AND_Spoon")  // Action
									.SetEventLabel("AND_Spoon")   // Label
									.SetEventValue(1));                // Value
							}
						}
						else
						{
							if (Main.PTR.m_sDevice == "ios")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Use_Item")   // Category
									.SetEventAction("IOS_Spoon")  // Action
									.SetEventLabel("IOS_Spoon")   // Label
									.SetEventValue(1));                // Value
							}
							else if (Main.PTR.m_sDevice == "android")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Use_Item")   // Category
									.SetEventAction("AND_Spoon")  // Action
									.SetEventLabel("AND_Spoon")   // Label
									.SetEventValue(1));                // Value
							}
						}
					}
					else if (m_BlockItem.m_iSpoonState == 1)
					{

						m_BlockEffect.SetMark_XImage(InputManager.PTR.Fir);

						m_Status = LogicStatus.INPUT;
						m_LogicSta = Logicorder.NONE;
						m_BlockItem.m_bItemUse = false;
						PTR.m_bHintLogic = true;
						InputManager.PTR.ClearInput();
						InputManager.PTR.SetInputEnable(true);
						m_bItemNetwork = false;
						m_BlockItem.ResetItemFlag();
					}
					else
					{
						// null 상태는 아무것도 할수 없는 상태라 체크 안식힌다.
					}
				}
				break;
			case Itemorder.STRAW:
				if ( true == m_BlockItem.Straw(Map_Data, Map_Cover, InputManager.PTR.Fir))
				{
					// Straw keeps m_bItemUse true into CHECK_DEL_BLOCK, so COMBOCHECK later runs
					// only the barrel, cannon and bomb phases.
					if (m_BlockItem.m_iStrawState == 3)
					{
						UIManager.PTR.Set_InGame_ItemUI();
						UIMGR.m_bisItemClick = false;

						m_BlockItem.m_bItemEnd = false;

						m_ItemLogic = Itemorder.NONE;
						m_LogicSta = Logicorder.CHECK_DEL_BLOCK;
						InputManager.PTR.ClearInput();

						m_BlockItem.ResetItemFlag();

						m_bItemNetwork = false;
						UIManager.PTR.ResetSelectItem();

						//보유 아이템 사용 횟수 파악.
						if (NetworkManager.m_bisLogin == true)
						{
							if (Main.PTR.m_sDevice == "ios")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Use_Item")   // Category
									.SetEventAction("IOS_Straw")  // Action
									.SetEventLabel("IOS_Straw")   // Label
									.SetEventValue(1));                // Value
							}
							else if (Main.PTR.m_sDevice == "android")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Use_Item")   // Category
									.SetEventAction("AND_Straw")  // Action
									.SetEventLabel("AND_Straw")   // Label
									.SetEventValue(1));                // Value
							}
						}
						else
						{
							if (Main.PTR.m_sDevice == "ios")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Use_Item")   // Category
									.SetEventAction("IOS_Straw")  // Action
									.SetEventLabel("IOS_Straw")   // Label
									.SetEventValue(1));                // Value
							}
							else if (Main.PTR.m_sDevice == "android")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Use_Item")   // Category
									.SetEventAction("AND_Straw")  // Action
									.SetEventLabel("AND_Straw")   // Label
									.SetEventValue(1));                // Value
							}
						}
					}
					else if (m_BlockItem.m_iStrawState == 1)
					{
						m_BlockEffect.SetMark_XImage(InputManager.PTR.Fir);

						m_Status = LogicStatus.INPUT;
						m_LogicSta = Logicorder.NONE;
						m_BlockItem.m_bItemUse = false;
						PTR.m_bHintLogic = true;
						InputManager.PTR.ClearInput();
						InputManager.PTR.SetInputEnable(true);
						m_BlockItem.ResetItemFlag();
						m_bItemNetwork = false;
					}
					else
					{
						// null 상태는 아무것도 할수 없는 상태라 체크 안식힌다.
					}
				}
				break;
			case Itemorder.RAIN:
				// Rain and Clean finish in one hand-off: once the helper returns true, input
				// returns straight away with no delete, refill or clear check.
				if ( true == m_BlockItem.Rain(Map_Data, Map_Cover))
				{
					UIManager.PTR.Set_InGame_ItemUI();
					UIMGR.m_bisItemClick = false;

					m_BlockItem.m_bItemEnd = false;
					m_BlockItem.m_bItemUse = false;
					m_Status = LogicStatus.INPUT;
					m_LogicSta = Logicorder.NONE;
					m_ItemLogic = Itemorder.NONE;
					PTR.m_bHintLogic = true;
					InputManager.PTR.ClearInput();
					InputManager.PTR.SetInputEnable(true);
					UIManager.PTR.ResetSelectItem();
					m_BlockItem.ResetItemFlag();
					m_bItemNetwork = false;

					//보유 아이템 사용 횟수 파악.
					if (NetworkManager.m_bisLogin == true)
					{
						if (Main.PTR.m_sDevice == "ios")
						{
							Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Use_Item")   // Category
								.SetEventAction("IOS_Rain")  // Action
								.SetEventLabel("IOS_Rain")   // Label
								.SetEventValue(1));                // Value
						}
						else if (Main.PTR.m_sDevice == "android")
						{
							Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Use_Item")   // Category
								.SetEventAction("AND_Rain")  // Action
								.SetEventLabel("AND_Rain")   // Label
								.SetEventValue(1));                // Value
						}
					}
					else
					{
						if (Main.PTR.m_sDevice == "ios")
						{
							Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Use_Item")   // Category
								.SetEventAction("IOS_Rain")  // Action
								.SetEventLabel("IOS_Rain")   // Label
								.SetEventValue(1));                // Value
						}
						else if (Main.PTR.m_sDevice == "android")
						{
							Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Use_Item")   // Category
								.SetEventAction("AND_Rain")  // Action
								.SetEventLabel("AND_Rain")   // Label
								.SetEventValue(1));                // Value
						}
					}
				}
				break;
			case Itemorder.POCKET:
				if ( true == m_BlockItem.Pocket(Map_Data, Map_Cover, InputManager.PTR.Fir))
				{
					if (m_BlockItem.m_iPocketState == 4)
					{
						InputManager.PTR.ClearInput();
						UIManager.PTR.Set_InGame_ItemUI();
						UIMGR.m_bisItemClick = false;

						m_BlockItem.m_bItemEnd = false;
						// m_bPocketUse is set before deletion begins; Pocket finishes at state 4,
						// not 3.
						m_BlockItem.m_bPocketUse = true;
						m_ItemLogic = Itemorder.NONE;
						m_LogicSta = Logicorder.CHECK_DEL_BLOCK;

						m_BlockItem.ResetItemFlag();

						m_bItemNetwork = false;
						UIManager.PTR.ResetSelectItem();

						//보유 아이템 사용 횟수 파악.
						if (NetworkManager.m_bisLogin == true)
						{
							if (Main.PTR.m_sDevice == "ios")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Use_Item")   // Category
									.SetEventAction("IOS_Pocket")  // Action
									.SetEventLabel("IOS_Pocket")   // Label
									.SetEventValue(1));                // Value
							}
							else if (Main.PTR.m_sDevice == "android")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Use_Item")   // Category
									.SetEventAction("AND_Pocket")  // Action
									.SetEventLabel("AND_Pocket")   // Label
									.SetEventValue(1));                // Value
							}
						}
						else
						{
							if (Main.PTR.m_sDevice == "ios")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Use_Item")   // Category
									.SetEventAction("IOS_Pocket")  // Action
									.SetEventLabel("IOS_Pocket")   // Label
									.SetEventValue(1));                // Value
							}
							else if (Main.PTR.m_sDevice == "android")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Use_Item")   // Category
									.SetEventAction("AND_Pocket")  // Action
									.SetEventLabel("AND_Pocket")   // Label
									.SetEventValue(1));                // Value
							}
						}
					}
					else if (m_BlockItem.m_iPocketState == 1)
					{
						m_BlockEffect.SetMark_XImage(InputManager.PTR.Fir);

						m_Status = LogicStatus.INPUT;
						m_LogicSta = Logicorder.NONE;
						PTR.m_bHintLogic = true;
						m_BlockItem.m_bItemUse = false;
						InputManager.PTR.ClearInput();
						InputManager.PTR.SetInputEnable(true);
						m_BlockItem.ResetItemFlag();
						m_bItemNetwork = false;
					}
					else
					{
						// null 상태는 아무것도 할수 없는 상태라 체크 안식힌다.
					}
				}
				break;
			case Itemorder.CLEAN:
				if ( true == m_BlockItem.Clean(Map_Data, Map_Frame, Map_Cover))
				{
					UIManager.PTR.Set_InGame_ItemUI();
					UIMGR.m_bisItemClick = false;

					m_BlockItem.m_bItemEnd = false;
					m_BlockItem.m_bItemUse = false;
					m_Status = LogicStatus.INPUT;
					m_LogicSta = Logicorder.NONE;
					m_ItemLogic = Itemorder.NONE;
					PTR.m_bHintLogic = true;
					InputManager.PTR.ClearInput();
					InputManager.PTR.SetInputEnable(true);
					UIManager.PTR.ResetSelectItem();
					m_BlockItem.ResetItemFlag();
					m_bItemNetwork = false;

					//보유 아이템 사용 횟수 파악.
					if (NetworkManager.m_bisLogin == true)
					{
						if (Main.PTR.m_sDevice == "ios")
						{
							Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Use_Item")   // Category
								.SetEventAction("IOS_Clean")  // Action
								.SetEventLabel("IOS_Clean")   // Label
								.SetEventValue(1));                // Value
						}
						else if (Main.PTR.m_sDevice == "android")
						{
							Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Use_Item")   // Category
								.SetEventAction("AND_Clean")  // Action
								.SetEventLabel("AND_Clean")   // Label
								.SetEventValue(1));                // Value
						}
					}
					else
					{
						if (Main.PTR.m_sDevice == "ios")
						{
							Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Use_Item")   // Category
								.SetEventAction("IOS_Clean")  // Action
								.SetEventLabel("IOS_Clean")   // Label
								.SetEventValue(1));                // Value
						}
						else if (Main.PTR.m_sDevice == "android")
						{
							Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Use_Item")   // Category
								.SetEventAction("AND_Clean")  // Action
								.SetEventLabel("AND_Clean")   // Label
								.SetEventValue(1));                // Value
						}
					}
				}
				break;
			case Itemorder.WAND:
				if ( true == m_BlockItem.Wand(Map_Data, Map_Cover))
				{
					// Wand state 3 goes on to deletion. State 2 ends the item and returns input
					// without deleting anything.
					if (m_BlockItem.m_iWandState == 3)
					{
						UIManager.PTR.Set_InGame_ItemUI();
						UIMGR.m_bisItemClick = false;

						m_BlockItem.m_bItemEnd = false;

						m_LogicSta = Logicorder.CHECK_DEL_BLOCK;
						m_ItemLogic = Itemorder.NONE;
						InputManager.PTR.ClearInput();
						m_BlockItem.ResetItemFlag();
						UIManager.PTR.ResetSelectItem();
						m_bItemNetwork = false;

						//보유 아이템 사용 횟수 파악.
						if (NetworkManager.m_bisLogin == true)
						{
							if (Main.PTR.m_sDevice == "ios")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Use_Item")   // Category
									.SetEventAction("IOS_Wand")  // Action
									.SetEventLabel("IOS_Wand")   // Label
									.SetEventValue(1));                // Value
							}
							else if (Main.PTR.m_sDevice == "android")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("Login_Use_Item")   // Category
									.SetEventAction("AND_Wand")  // Action
									.SetEventLabel("AND_Wand")   // Label
									.SetEventValue(1));                // Value
							}
						}
						else
						{
							if (Main.PTR.m_sDevice == "ios")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Use_Item")   // Category
									.SetEventAction("IOS_Wand")  // Action
									.SetEventLabel("IOS_Wand")   // Label
									.SetEventValue(1));                // Value
							}
							else if (Main.PTR.m_sDevice == "android")
							{
								Main.PTR.GA3.LogEvent(new EventHitBuilder().SetEventCategory("No_Login_Use_Item")   // Category
									.SetEventAction("AND_Wand")  // Action
									.SetEventLabel("AND_Wand")   // Label
									.SetEventValue(1));                // Value
							}
						}
					}
					else if (m_BlockItem.m_iWandState == 2)
					{
						UIManager.PTR.Set_InGame_ItemUI();
						UIMGR.m_bisItemClick = false;

						m_BlockItem.m_bItemEnd = false;
						m_BlockItem.m_bItemUse = false;
						m_Status = LogicStatus.INPUT;
						m_LogicSta = Logicorder.NONE;
						m_ItemLogic = Itemorder.NONE;
						PTR.m_bHintLogic = true;
						InputManager.PTR.ClearInput();
						InputManager.PTR.SetInputEnable(true);
						UIManager.PTR.ResetSelectItem();
						m_BlockItem.ResetItemFlag();
						m_bItemNetwork = false;
					}
					else
					{
						// null 상태는 아무것도 할수 없는 상태라 체크 안식힌다.
					}
				}
				break;
			}
			break;
		// On the first pass the player's swap is checked; a match starts deletion with the hint
		// turned off. With no match, m_bisInputCheck is set and the next call runs the swap-back
		// branch.
		case Logicorder.CHECK_USER:
			if (m_bisInputCheck == false)
			{
				if (m_BlockCheck.CheckUserMoveBlock(Map_Data, Map_Cover) == true)
				{
					UIMGR.SetMoveCount();
					
					m_BlockCombo.DelStandPos.Clear();
					PTR.m_bHintLogic = false;
					m_BlockHint.ResetHint();
					m_LogicSta = Logicorder.CHECK_DEL_BLOCK;
				}
				else
				{
					m_bisInputCheck = true;
				}
			}
			else
			{
				// Runs once per failed move: the move spent in MOVE_DV is given back, and the two
				// positions, read from DelStandPos[0] and [1], are swapped back by MoveBlock_Tap.
				if (m_bisNoMatch == false)
				{
					m_bisNoMatch = true;

					//무브카운트 +
					PlayerManager.PTR.m_iMoveCnt++;

					//StandPos에 있는 값 뺀다.
					m_vRevFir = m_BlockCombo.DelStandPos[0];
					m_vRevSec = m_BlockCombo.DelStandPos[1];

					m_BlockCombo.DelStandPos.Clear();

					//반전하는 로직 넣음.
					InputManager.PTR.MoveBlock_Tap(Map_Data, m_vRevFir, m_vRevSec);
				}

				//다시 유저가 옮긴 블럭을 실행시키는 로직 순서.
				if (false == m_BlockMove.BlockMove(Map_Data))
				{
					m_bisInputCheck = false;
					m_bisNoMatch = false;

					m_Status = LogicStatus.INPUT;
					m_LogicSta = Logicorder.NONE;
					PTR.m_bHintLogic = true;

					m_vRevFir = new Vector2(-1, -1);
					m_vRevSec = new Vector2(-1, -1);

					InputManager.PTR.SetInputEnable(true);
				}
			}
			break;
		// Once the ice behaviour is done, both swapped cells are queued for deletion directly and
		// the ICEPERL bit is cleared so this step does not fire again this turn.
		case Logicorder.CHECK_ICE_PEPPER:
			if (m_BlockObs.BehaviorIcePepper(Map_Data, Map_Frame) == true)
			{
				UIMGR.SetMoveCount();
				m_BlockCheck.m_lAllDelBlock.Add(m_BlockCombo.DelStandPos[0]);
				m_BlockCheck.m_lAllDelBlock.Add(m_BlockCombo.DelStandPos[1]);
				m_BlockCombo.DelStandPos.Clear();
				PTR.e_Active &= ~eObsActive.ICEPERL;
				m_LogicSta = Logicorder.CHECK_DEL_BLOCK;
			}
			break;
		// Frame effects refresh on every call while waiting for SetPollutionBlock; when it returns
		// true, the delete data is set and obstacles are readied.
		case Logicorder.CHECK_DEL_BLOCK:
			m_BlockEffect.PollFrameLogic(Map_Data, Map_Frame, Map_Cover, false);
			m_BlockEffect.LightFrameLogic(Map_Data, Map_Frame, Map_Cover, false);

			if (m_BlockCheck.SetPollutionBlock(Map_Data) == true)
			{
				m_BlockCheck.SetAllDelBlockData(Map_Data);
				m_BlockObs.ReadyToActiveObs(Map_Data, Map_Cover);
				m_LogicSta = Logicorder.CHECK_OBS_PREV;
			}
			break;
		// Starts the rock, nautilus, net and ivy coroutines once each, guarded by their Start
		// flags, and waits until all four End flags are true. Resetting all eight flags afterwards
		// lets the next turn start them again.
		case Logicorder.CHECK_OBS_PREV:
			if (m_BlockObs.m_bisRockStart == false)
			{
				StartCoroutine(m_BlockObs.BehaviorRock(Map_Data));
				m_BlockObs.m_bisRockStart = true;
			}
			if (m_BlockObs.m_bisNauStart == false)
			{
				StartCoroutine(m_BlockObs.BehaviorNautilus(Map_Data));
				m_BlockObs.m_bisNauStart = true;
			}
			if (m_BlockObs.m_bisNetStart == false)
			{
				StartCoroutine(m_BlockObs.BehaviorNet(Map_Data));
				m_BlockObs.m_bisNetStart = true;
			}
			if (m_BlockObs.m_bisIvyStart == false)
			{
				StartCoroutine(m_BlockObs.BehaviorIvy(Map_Data));
				m_BlockObs.m_bisIvyStart = true;
			}
			
			if (m_BlockObs.m_bisRockEnd == true && m_BlockObs.m_bisNauEnd == true && m_BlockObs.m_bisNetEnd == true && m_BlockObs.m_bisIvyEnd == true)
			{
				m_BlockObs.m_bisRockStart = false;
				m_BlockObs.m_bisRockEnd = false;
				m_BlockObs.m_bisNauStart = false;
				m_BlockObs.m_bisNauEnd = false;
				m_BlockObs.m_bisNetStart = false;
				m_BlockObs.m_bisNetEnd = false;
				m_BlockObs.m_bisIvyStart = false;
				m_BlockObs.m_bisIvyEnd = false;

				m_LogicSta = Logicorder.SET_PLAYER_SCORE;
			}
			break;
		case Logicorder.SET_PLAYER_SCORE:
			m_BlockCombo.AddClearCnt(Map_Data);
			m_BlockCombo.SetPlayerScore(Map_Data);

			UIMGR.SetPlayerScoreUI();

			m_LogicSta = Logicorder.PLAYER_COMBO_CHECK;

			break;
		// The combo points and labels are reset only on the first pass after a user move; cascades
		// leave them in place.
		case Logicorder.PLAYER_COMBO_CHECK:
			if (m_bisCombo == true)
			{
				m_BlockCombo.ResetBlockPoint(Map_Data);
				m_BlockCombo.ResetBlockLabel(Map_Data);

				m_bisCombo = false;
			}
			m_LogicSta = Logicorder.MATCH_EFFECT;

			break;
		// If an item click is pending, the flag is consumed and the step repeats next call.
		// Otherwise MATCH_EFFECT and MATCH_EFF_EXCUTE alternate until CreateComboEffect returns
		// false.
		case Logicorder.MATCH_EFFECT:
			if (UIMGR.m_bisItemClick == false)
			{
				if (m_BlockCombo.CreateComboEffect() == true)
				{
					m_LogicSta = Logicorder.MATCH_EFF_EXCUTE;
				}
				else
				{
					m_LogicSta = Logicorder.POINT;
				}
			}
			else
			{
				UIMGR.m_bisItemClick = false;
			}

			break;
		case Logicorder.MATCH_EFF_EXCUTE:
			if (m_BlockCombo.CheckAllEffectCount(Map_Data, Map_Cover) == true)
			{
				m_LogicSta = Logicorder.MATCH_EFFECT;
			}

			break;
		// Block points, labels, combo clear counts and goal labels are updated here, before any
		// blocks are deleted.
		case Logicorder.POINT:
			//collect Block Use Data
			m_BlockCombo.NormalBlockAddPoint(Map_Data);
			m_BlockCombo.SetBlockLabel(Map_Data);

			m_BlockCombo.AddComboClearCnt(Map_Data);

			UIMGR.SetGoalBlockLabel();

			m_LogicSta = Logicorder.DELETE_SG;

			break;
		// Waits for the silver and gold deletion; the positions it added are then removed from the
		// check data so the normal delete does not handle them again.
		case Logicorder.DELETE_SG:
			if (m_BlockDelete.DeleteSilverGold(Map_Data) == true)
			{
				StartCoroutine(m_BlockDelete.MoveSilverGoldDummyBlock(Map_Data));
				m_BlockCheck.RemoveSilverGoldDelData();

				UIMGR.SetPlayerScoreUI();

				m_LogicSta = Logicorder.DELETE;
			}

			break;
		// Deletes the matched block data, animates the removed objects through a coroutine, and
		// sets prefab positions from the updated grid before the effects run.
		case Logicorder.DELETE:
			//delete check logic 
			m_BlockObs.ClearObsCheckList();
			//delete data logic
			m_BlockDelete.DeleteBlock(Map_Data);

			StartCoroutine(m_BlockDelete.MoveDummyBlock());

			UIMGR.SetGoalBlockLabel();

			m_BlockInst.PrefabPosArraySet(Map_Data);

			m_LogicSta = Logicorder.DELETE_EFFECT;

			break;
		case Logicorder.DELETE_EFFECT:
			//delete effect play;
			switch (m_iSound)
			{
			case 0:
				m_iSound++;
				break;
			case 1:
				m_iSound++;
				SoundManager.PTR.PlayOnceSound("block_1");
				break;
			case 2:
				m_iSound++;
				SoundManager.PTR.PlayOnceSound("block_2");
				break;
			case 3:
				m_iSound++;
				SoundManager.PTR.PlayOnceSound("block_3");
				break;
			case 4:
				m_iSound++;
				SoundManager.PTR.PlayOnceSound("block_4");
				break;
			case 5:
				SoundManager.PTR.PlayOnceSound("block_5");
				break;
			}
			m_LogicSta = Logicorder.DRAGON_GAUGE;

			break;
		// Fills the dragon gauge from this round's deletions, then clears the delete list, check
		// data and delete flags so the refill and recheck start clean.
		case Logicorder.DRAGON_GAUGE:
			m_BlockCombo.SetDragonGauge(Map_Data);
			m_BlockEffect.SetDragonProgress();

			m_BlockDelete.DelListBlockDataDelete(Map_Data);
			m_BlockCheck.ClearCheckBlockData();
			m_BlockCheck.ResetDeleteFlag(Map_Data);

			m_LogicSta = Logicorder.OBS_FOG;

			break;
		case Logicorder.OBS_FOG:
			if (m_BlockObs.ObsFogBehavior(Map_Cover) == true)
			{
				m_LogicSta = Logicorder.BLOCK_MOVE;
			}

			break;
		// Refill, run inside a single call: drop, create new block data and instances, then a
		// diagonal slide, repeating while the slide moved something. With two diagonal passes the
		// sub-step runs 0,1,2,0,1,2 and then becomes 4.
		case Logicorder.BLOCK_MOVE:
			while (m_iLogicStatus != 4)
			{
				if (m_iLogicStatus == 0)
				{
					//블록 데이터를 비우는 로직
					m_BlockMove.BlockMove_Drop(Map_Data, Map_Cover);
					
					m_iLogicStatus = 1;
				}
				if (m_iLogicStatus == 1)
				{
					
					m_BlockCreate.Create_BlockData(Map_Data);
					
					m_BlockInst.Create_BlockInst(Map_Data);
					
					
					m_iLogicStatus = 2;
				}
				if (m_iLogicStatus == 2)
				{
					//데이터로서 블럭을 움직이는 로직.
					if (m_BlockMove.BlockMove_Diagonal(Map_Data, Map_Cover))
					{
						m_iLogicStatus = 0;
					}
					else
					{
						m_iLogicStatus = 4;
					}
				}
			}
			// Resetting to 0 makes the next refill start with a drop.
			m_iLogicStatus = 0;
			m_LogicSta = Logicorder.MOVE_V;
			
			break;
		// Animates the objects to their data positions, polling until BlockMove_View reports they
		// are in place.
		case Logicorder.MOVE_V:
			//가상으로 움직이는 블럭을 시야에서 보이도록 오브젝트를 움직임.
			m_BlockDelete.ResetNGOBlock();
			if (m_BlockMove.BlockMove_View(Map_Data))
			{
				m_LogicSta = Logicorder.FRAME_CHECK;
			}
			
			break;
		case Logicorder.FRAME_CHECK:
			m_BlockEffect.PollFrameLogic(Map_Data, Map_Frame, Map_Cover, false);
			m_BlockEffect.LightFrameLogic(Map_Data, Map_Frame, Map_Cover, false);

			m_LogicSta = Logicorder.COMBOCHECK;

			break;

		// New matches after a refill start another cascade through CHECK_DEL_BLOCK. With none, one
		// pending obstacle phase runs per pass in fixed order, with its bit cleared, and most
		// phases return here. When e_Active holds SMALLPIG and BOMB with no item in use, the pig
		// runs first, the bomb after the refill, and then DRAGON_GAUGE_CHECK.
		case Logicorder.COMBOCHECK:
			if (m_BlockCheck.CheckMoveBlock(Map_Data, Map_Cover))
			{
				UIMGR.SetMoveCount();
				m_LogicSta = Logicorder.CHECK_DEL_BLOCK;
			}
			else if (m_BlockItem.m_bItemUse == false)
			{
				if ((e_Active & eObsActive.SMALLPIG) != 0)
				{
					e_Active &= ~eObsActive.SMALLPIG;
					m_LogicSta = Logicorder.OBS_PIG;
				}
				else if ((e_Active & eObsActive.FLOWER) != 0)
				{
					e_Active &= ~eObsActive.FLOWER;
					m_LogicSta = Logicorder.OBS_FLOWER;
				}
				else if ((e_Active & eObsActive.BARREL) != 0)
				{
					e_Active &= ~eObsActive.BARREL;
					m_LogicSta = Logicorder.OBS_BARREL;
				}
				else if ((e_Active & eObsActive.BARREL2) != 0)
				{
					e_Active &= ~eObsActive.BARREL2;
					m_LogicSta = Logicorder.OBS_BARREL_POLL;
				}
				else if ((e_Active & eObsActive.IVY) != 0)
				{
					e_Active &= ~eObsActive.IVY;
					m_LogicSta = Logicorder.OBS_IVY;
				}
				else if ((e_Active & eObsActive.CANNON) != 0)
				{
					e_Active &= ~eObsActive.CANNON;
					m_LogicSta = Logicorder.OBS_CANNON;
				}
				else if ((e_Active & eObsActive.BOMB) != 0)
				{
					e_Active &= ~eObsActive.BOMB;
					m_LogicSta = Logicorder.OBS_BOMB;
				}
				else
				{
					m_BlockCheck.ClearCheckBlockData();
					m_LogicSta = Logicorder.DRAGON_GAUGE_CHECK;
				}
			}
			else
			{
				if ((e_Active & eObsActive.BARREL) != 0)
				{
					e_Active &= ~eObsActive.BARREL;
					m_LogicSta = Logicorder.OBS_BARREL;
				}
				else if ((e_Active & eObsActive.BARREL2) != 0)
				{
					e_Active &= ~eObsActive.BARREL2;
					m_LogicSta = Logicorder.OBS_BARREL_POLL;
				}
				else if ((e_Active & eObsActive.CANNON) != 0)
				{
					e_Active &= ~eObsActive.CANNON;
					m_LogicSta = Logicorder.OBS_CANNON;
				}
				else if ((e_Active & eObsActive.BOMB) != 0)
				{
					e_Active &= ~eObsActive.BOMB;
					m_LogicSta = Logicorder.OBS_BOMB;
				}
				else
				{
					m_LogicSta = Logicorder.DRAGON_GAUGE_CHECK;
				}
			}
			break;

		case Logicorder.OBS_CANNON:
			if (m_BlockObs.ObsCannonBehavior(Map_Data) == true)
			{
				m_BlockEffect.PollFrameLogic(Map_Data, Map_Frame, Map_Cover, false);
				m_BlockEffect.LightFrameLogic(Map_Data, Map_Frame, Map_Cover, false);

				m_LogicSta = Logicorder.COMBOCHECK;
			}
			break;

		// BehaviorPig is started once; after m_bisPigEnd the board is refilled through BLOCK_MOVE
		// and not sent straight back to COMBOCHECK.
		case Logicorder.OBS_PIG:
			if (m_BlockObs.m_bisPigStart == false)
			{
				m_BlockObs.BehaviorPig(Map_Data, Map_Cover);
				m_BlockObs.m_bisPigStart = true;
			}

			if (m_BlockObs.m_bisPigEnd == true)
			{
				m_BlockObs.m_bisPigEnd = false;
				m_BlockObs.m_bisPigStart = false;
				m_LogicSta = Logicorder.BLOCK_MOVE;
			}
			break;
		case Logicorder.OBS_FLOWER:
			if (m_BlockObs.BehaviorFlower(Map_Data, Map_Cover) == true)
			{
				m_BlockEffect.PollFrameLogic(Map_Data, Map_Frame, Map_Cover, false);

				m_LogicSta = Logicorder.COMBOCHECK;
			}
			break;
		case Logicorder.OBS_BARREL:
			if (m_BlockObs.BehaviorBarrel(Map_Data) == true)
			{
				m_LogicSta = Logicorder.COMBOCHECK;
			}
			break;

		case Logicorder.OBS_BARREL_POLL:
			if (m_BlockObs.BehaviorBarrel_Poll(Map_Data, Map_Cover) == true)
			{
				m_LogicSta = Logicorder.COMBOCHECK;
			}
			break;

		case Logicorder.OBS_IVY:
			//이벤트 체크 로직 순서
			if (m_BlockObs.IncIvyBlock(Map_Data, Map_Cover) == true)
			{
				m_LogicSta = Logicorder.COMBOCHECK;
			}
			break;
		// After the bomb, an m_iAttack of 0 or less sends the turn to deletion, and any higher
		// value to the boss step.
		case Logicorder.OBS_BOMB:
			if (true == m_BlockObs.ObsBombBehavior(Map_Data, Map_Cover))
			{
				if (m_BlockObs.m_iAttack <= 0)
				{
					m_LogicSta = Logicorder.CHECK_DEL_BLOCK;
				}
				else
				{
					m_LogicSta = Logicorder.BIGPIG_BEHAVOIR;
				}
			}

			break;

		// The sound counter is reset for the next turn. The dragon fire is polled until done;
		// without a boss, labels are refreshed before the end checks.
		case Logicorder.DRAGON_GAUGE_CHECK:
			m_BlockEffect.PollFrameLogic(Map_Data, Map_Frame, Map_Cover, false);

			m_iSound = 0;

			if ((e_Check & eObsActive.BIGPIG) != 0)
			{
				if (m_BlockEffect.DragonFireMove_Boss(Map_Data) == true)
				{
					m_BlockEffect.ResetDragonProgress();
					m_LogicSta = Logicorder.BIGPIG_BEHAVOIR;
				}
			}
			else
			{
				if (m_BlockEffect.DragonFireMove(Map_Data, Map_Cover) == true)
				{
					m_BlockEffect.ResetDragonProgress();
					m_BlockCombo.SetBlockLabel(Map_Data);
					m_LogicSta = Logicorder.FRAME_END_CHECK;
				}
			}

			break;
		// Without a boss flag the step passes straight on. Otherwise BigPigBehavior is polled and,
		// when done, m_iBPDir picks the next step: 1 branches on m_iAtkMet (1 or 2 return input
		// without a clear check, 3 deletes, others go on to end checks), and 2 refills. m_iBPDir
		// is reset to 0 after each completed behaviour.
		case Logicorder.BIGPIG_BEHAVOIR:
			if ((e_Check & eObsActive.BIGPIG) == 0)
			{
				m_LogicSta = Logicorder.FRAME_END_CHECK;
			}
			else
			{
				if (true == m_BlockObs.BigPigBehavior(Map_Data))
				{
					if (m_BlockObs.m_iBPDir == 1)
					{
						//빅 파워 돼지가 정령의 공격을 받으면
						if ((m_BlockObs.m_iAtkMet == 1) || (m_BlockObs.m_iAtkMet == 2))
						{
							m_Status = LogicStatus.INPUT;
							m_LogicSta = Logicorder.NONE;
							m_ItemLogic = Itemorder.NONE;
							InputManager.PTR.SetInputEnable(true);
							m_bHintLogic = true;
							m_BlockItem.m_bItemUse = false;
						}
						else if (m_BlockObs.m_iAtkMet == 3)
						{
							m_LogicSta = Logicorder.CHECK_DEL_BLOCK;
						}
						else
						{
							m_LogicSta = Logicorder.FRAME_END_CHECK;
						}
					}
					else if (m_BlockObs.m_iBPDir == 2)
					{
						m_LogicSta = Logicorder.BLOCK_MOVE;
					}
					m_BlockObs.m_iBPDir = 0;
				}
			}

			break;
		// The light frame logic runs with true only here, at the end of the turn.
		case Logicorder.FRAME_END_CHECK:
			m_BlockEffect.LightFrameLogic(Map_Data, Map_Frame, Map_Cover, true);

			m_LogicSta = Logicorder.BLOCK_COMBO_TEXT;

			break;
		case Logicorder.BLOCK_COMBO_TEXT:
			if (m_BlockCombo.ShowComboText() == true)
			{
				m_LogicSta = Logicorder.LEVEL_CLEAR_CHECK;
			}

			break;
		// Maps CheckGameClear: 0 starts the bonus chain, 1 shows the failure popup, 2 shuffles if
		// needed, and 3 shows success. A result of -1 matches no case, so the step stays and is
		// checked again next call.
		case Logicorder.LEVEL_CLEAR_CHECK:
			switch (CheckGameClear())
			{
			case 0:
				m_LogicSta = Logicorder.FEASTTIME_EFFECT;
				break;
			case 1:
				e_Active = eObsActive.NONE;
				m_BlockItem.m_bItemUse = false;
				m_bHintLogic = false;
				m_BlockHint.ResetHint();
				PlayerManager.PTR.m_sResult = "fail";
				m_Status = LogicStatus.INPUT;
				m_LogicSta = Logicorder.NONE;

				PopupManager.PTR.Show_Popup("Popup_Game_Failed", Popup_SP.UP, true);
				break;
			case 2:
				m_LogicSta = Logicorder.SHUFFLE;
				break;
			case 3:
				e_Active = eObsActive.NONE;
				m_BlockItem.m_bItemUse = false;
				PlayerManager.PTR.m_sResult = "success";
				PTR.m_bHintLogic = false;
				m_BlockHint.ResetHint();
				m_bisEndInGame = true;
				m_Status = LogicStatus.INPUT;
				m_LogicSta = Logicorder.NONE;
				InputManager.PTR.SetInputEnable(true);
				PopupManager.PTR.Show_GameSuccess_Popup();
				break;
			}
			break;
		case Logicorder.LEVEL_CLEAR_EFFECT:
			break;

		// When SetShuffleLogic accepts the board, input returns, with a notice when exactly 5
		// moves are left. Otherwise input is locked and the shuffle animation runs.
		case Logicorder.SHUFFLE:
			if (m_BlockCheck.SetShuffleLogic(Map_Data, Map_Cover) == true)
			{
				e_Active = eObsActive.NONE;
				m_BlockItem.m_bItemUse = false;
				m_Status = LogicStatus.INPUT;
				m_LogicSta = Logicorder.NONE;
				PTR.m_bHintLogic = true;
				Main.PTR.m_bEscape = false;
				PTR.m_BlockHint.ResetHint();
				InputManager.PTR.SetInputEnable(true);

				if (PlayerManager.PTR.m_iMoveCnt == 5)
				{
					UIManager.PTR.Show5MoveLeft();
				}
			}
			else
			{
				InputManager.PTR.SetInputEnable(false);
				m_LogicSta = Logicorder.SHUFFLE_EFFECT;
			}

			break;
		// The shuffle coroutine starts once. Afterwards m_bShuffleMove is set and the turn
		// re-enters MOVE_V, so a shuffled board goes through the combo check, the end checks and
		// this shuffle check again.
		case Logicorder.SHUFFLE_EFFECT:
			if (m_BlockCheck.m_bShuffleStart == false)
			{
				StartCoroutine(m_BlockCheck.Shuffle(Map_Data, Map_Cover));
				m_BlockCheck.m_bShuffleStart = true;
			}
			if (true == m_BlockCheck.m_bShuffleEnd)
			{
				m_BlockCheck.m_bShuffleStart = false;
				m_BlockCheck.m_bShuffleEnd = false;
				m_BlockCheck.m_bShuffleMove = true;
				m_LogicSta = Logicorder.MOVE_V;
			}
			break;
		// Goals were met with moves to spare. The pig obstacle is removed once, then the bonus
		// effect is polled.
		case Logicorder.FEASTTIME_EFFECT:
			if (m_BlockObs.m_bisPigAppear == true)
			{
				m_BlockObs.DeletePigObs(Map_Data);
				m_BlockObs.m_bisPigAppear = false;
			}
			if (m_BlockEffect.FeastTime_Effect() == true)
			{
				m_LogicSta = Logicorder.FEASTTIME;
			}
			break;
		case Logicorder.FEASTTIME:
			if (m_BlockEffect.FeastTime(Map_Data, Map_Cover) == true)
			{
				m_BlockCombo.SetBlockLabel(Map_Data);

				m_LogicSta = Logicorder.SUB_BLOCK_COLLECT;
			}
			break;

		// Start of the bonus round loop. e_Active is copied again from e_Check on each round so
		// the barrel, cannon and bomb phases can fire again.
		case Logicorder.SUB_BLOCK_COLLECT:
			m_BlockEffect.PollFrameLogic(Map_Data, Map_Frame, Map_Cover, false);
			m_BlockEffect.LightFrameLogic(Map_Data, Map_Frame, Map_Cover, false);

			e_Active = e_Check;

			if (m_BlockDelete.Feast_Del_Block(Map_Data) == true)
			{
				//처리시간이 너무 오래걸려서
				//SG에 대한 처리를 하지 않도록
				//SG가 있든 없든 무조건 Block들을 데이타상으로만 삭제한다.
				m_BlockInst.PrefabPosArraySet(Map_Data);

				// Moves to the sub check once Feast_Del_Block returns true, with prefab positions
				// set from the grid first.
				m_LogicSta = Logicorder.SUB_CHECK_DEL_BLOCK;
			}
			break;

		// The SUB_ steps repeat the main match chain without item handling, sounds or the dragon
		// gauge.
		case Logicorder.SUB_CHECK_DEL_BLOCK:
			if (m_BlockCheck.SetPollutionBlock(Map_Data) == true)
			{
				m_BlockCheck.SetAllDelBlockData(Map_Data);
				m_BlockObs.ReadyToActiveObs(Map_Data, Map_Cover);
				m_LogicSta = Logicorder.SUB_CHECK_OBS_PREV;
			}
			break;
		case Logicorder.SUB_CHECK_OBS_PREV:
			if (m_BlockObs.m_bisRockStart == false)
			{
				StartCoroutine(m_BlockObs.BehaviorRock(Map_Data));
				m_BlockObs.m_bisRockStart = true;
			}
			if (m_BlockObs.m_bisNauStart == false)
			{
				StartCoroutine(m_BlockObs.BehaviorNautilus(Map_Data));
				m_BlockObs.m_bisNauStart = true;
			}
			if (m_BlockObs.m_bisNetStart == false)
			{
				StartCoroutine(m_BlockObs.BehaviorNet(Map_Data));
				m_BlockObs.m_bisNetStart = true;
			}
			if (m_BlockObs.m_bisIvyStart == false)
			{
				StartCoroutine(m_BlockObs.BehaviorIvy(Map_Data));
				m_BlockObs.m_bisIvyStart = true;
			}

			if (m_BlockObs.m_bisRockEnd == true && m_BlockObs.m_bisNauEnd == true && m_BlockObs.m_bisNetEnd == true && m_BlockObs.m_bisIvyEnd == true)
			{
				m_BlockObs.m_bisRockStart = false;
				m_BlockObs.m_bisRockEnd = false;
				m_BlockObs.m_bisNauStart = false;
				m_BlockObs.m_bisNauEnd = false;
				m_BlockObs.m_bisNetStart = false;
				m_BlockObs.m_bisNetEnd = false;
				m_BlockObs.m_bisIvyStart = false;
				m_BlockObs.m_bisIvyEnd = false;

				m_LogicSta = Logicorder.SUB_SET_PLAYER_SCORE;
			}
			break;

		case Logicorder.SUB_SET_PLAYER_SCORE:
			m_BlockCombo.AddClearCnt(Map_Data);
			m_BlockCombo.SetPlayerScore(Map_Data);

			UIMGR.SetPlayerScoreUI();

			m_LogicSta = Logicorder.SUB_PLAYER_COMBO_CHECK;

			break;
		case Logicorder.SUB_PLAYER_COMBO_CHECK:
			if (m_bisCombo == true)
			{
				m_BlockCombo.ResetBlockPoint(Map_Data);
				m_BlockCombo.ResetBlockLabel(Map_Data);

				m_bisCombo = false;
			}
			m_LogicSta = Logicorder.SUB_MATCH_EFFECT;

			break;
		// Unlike MATCH_EFFECT, this step does not wait on a pending item click.
		case Logicorder.SUB_MATCH_EFFECT:
			if (m_BlockCombo.CreateComboEffect() == true)
			{
				m_LogicSta = Logicorder.SUB_MATCH_EFF_EXCUTE;
			}
			else
			{
				m_LogicSta = Logicorder.SUB_POINT;
			}

			break;
		case Logicorder.SUB_MATCH_EFF_EXCUTE:
			if (m_BlockCombo.CheckAllEffectCount(Map_Data, Map_Cover) == true)
			{
				m_LogicSta = Logicorder.SUB_MATCH_EFFECT;
			}
			break;

		// Only points and labels are updated here; combo clear counts and goal labels are not, as
		// they are in POINT.
		case Logicorder.SUB_POINT:
			m_BlockInst.PrefabPosArraySet(Map_Data);

			//collect Block Use Data
			m_BlockCombo.NormalBlockAddPoint(Map_Data);
			m_BlockCombo.SetBlockLabel(Map_Data);

			m_LogicSta = Logicorder.SUB_DELETE_SG;

			break;

		case Logicorder.SUB_DELETE_SG:
			if (m_BlockDelete.DeleteSilverGold(Map_Data) == true)
			{
				StartCoroutine(m_BlockDelete.MoveSilverGoldDummyBlock(Map_Data));
				m_BlockCheck.RemoveSilverGoldDelData();// 마지막에 삭제 처리후 Silver나 Gold가 있었다면 다시 체크 데이터가 충전된다. 삭제 요청때 check data에 add() 했기 때문에 지워줘야한다.

				UIMGR.SetPlayerScoreUI();

				m_LogicSta = Logicorder.SUB_DELETE;
			}
			break;

		// The delete list and check data are cleared here, since the bonus chain has no
		// DRAGON_GAUGE step to do it.
		case Logicorder.SUB_DELETE:
			//delete check logic 
			m_BlockObs.ClearObsCheckList();

			m_BlockInst.PrefabPosArraySet(Map_Data);

			//delete data logic
			m_BlockDelete.DeleteBlock(Map_Data);

			StartCoroutine(m_BlockDelete.MoveDummyBlock());

			UIMGR.SetGoalBlockLabel();

			m_BlockDelete.DelListBlockDataDelete(Map_Data);
			m_BlockCheck.ClearCheckBlockData();

			m_LogicSta = Logicorder.SUB_OBS_FOG;

			break;
		case Logicorder.SUB_OBS_FOG:
			if (m_BlockObs.ObsFogBehavior(Map_Cover) == true)
			{
				m_LogicSta = Logicorder.SUB_BLOCKMOVE;
			}
			break;
		case Logicorder.SUB_BLOCKMOVE:
			while (m_iLogicStatus != 4)
			{
				if (m_iLogicStatus == 0)
				{
					//블록 데이터를 비우는 로직
					m_BlockMove.BlockMove_Drop(Map_Data, Map_Cover);
					
					m_iLogicStatus = 1;
				}
				if (m_iLogicStatus == 1)
				{
					
					m_BlockCreate.Create_BlockData(Map_Data);
					
					m_BlockInst.Create_BlockInst(Map_Data);
					
					
					m_iLogicStatus = 2;
				}
				if (m_iLogicStatus == 2)
				{
					//데이터로서 블럭을 움직이는 로직.
					if (m_BlockMove.BlockMove_Diagonal(Map_Data, Map_Cover))
					{
						m_iLogicStatus = 0;
					}
					else
					{
						m_iLogicStatus = 4;
					}
				}
			}
			m_iLogicStatus = 0;
			m_LogicSta = Logicorder.SUB_MOVE_V;
			
			break;
		case Logicorder.SUB_MOVE_V:
			//가상으로 움직이는 블럭을 시야에서 보이도록 오브젝트를 움직임.
			m_BlockDelete.ResetNGOBlock();
			if (m_BlockMove.BlockMove_View(Map_Data))
			{
				m_LogicSta = Logicorder.SUB_FRAME_CHECK;
			}
			break;
		case Logicorder.SUB_FRAME_CHECK:
			m_BlockEffect.PollFrameLogic(Map_Data, Map_Frame, Map_Cover, false);
			m_BlockEffect.LightFrameLogic(Map_Data, Map_Frame, Map_Cover, false);

			m_LogicSta = Logicorder.SUB_CHECK;

			break;

		// New matches are scored at once and deleted through SUB_CHECK_DEL_BLOCK. With none, one
		// pending phase runs per pass, and once they are done the loop repeats while m_iMoveCnt is
		// above 0 and ends the stage when it is 0 or less.
		case Logicorder.SUB_CHECK:
			if (m_BlockCheck.CheckMoveBlock(Map_Data, Map_Cover))
			{
				m_BlockCheck.SetAllDelBlockData(Map_Data);

				m_BlockCombo.AddClearCnt(Map_Data);
				m_BlockCombo.SetPlayerScore(Map_Data);

				UIMGR.SetPlayerScoreUI();
				UIMGR.SetMoveCount();
				m_LogicSta = Logicorder.SUB_CHECK_DEL_BLOCK;
			}
			else
			{
				if ((e_Active & eObsActive.BARREL) != 0)
				{
					e_Active &= ~eObsActive.BARREL;
					m_LogicSta = Logicorder.SUB_OBS_BARREL;
				}
				else if ((e_Active & eObsActive.BARREL2) != 0)
				{
					e_Active &= ~eObsActive.BARREL2;
					m_LogicSta = Logicorder.SUB_OBS_BARREL_POLL;
				}
				else if ((e_Active & eObsActive.CANNON) != 0)
				{
					e_Active &= ~eObsActive.CANNON;
					m_LogicSta = Logicorder.SUB_OBS_CANNON;
				}
				else if ((e_Active & eObsActive.BOMB) != 0)
				{
					e_Active &= ~eObsActive.BOMB;
					m_LogicSta = Logicorder.SUB_OBS_BOMB;
				}
				else
				{
					m_BlockCheck.ClearCheckBlockData();

					if (PlayerManager.PTR.m_iMoveCnt > 0)
					{
						m_LogicSta = Logicorder.SUB_BLOCK_COLLECT;
					}
					else
					{
						m_LogicSta = Logicorder.SUB_STAGE_END;
					}
				}
			}
			break;
		case Logicorder.SUB_OBS_BARREL:
			if (m_BlockObs.BehaviorBarrel(Map_Data) == true)
			{
				m_LogicSta = Logicorder.SUB_CHECK;
			}
			break;
		case Logicorder.SUB_OBS_BARREL_POLL:
			if (m_BlockObs.BehaviorBarrel_Poll(Map_Data, Map_Cover) == true)
			{
				m_LogicSta = Logicorder.SUB_CHECK;
			}
			break;
		case Logicorder.SUB_OBS_CANNON:
			if (m_BlockObs.ObsCannonBehavior(Map_Data) == true)
			{
				m_BlockEffect.PollFrameLogic(Map_Data, Map_Frame, Map_Cover, false);
				m_BlockEffect.LightFrameLogic(Map_Data, Map_Frame, Map_Cover, false);

				m_LogicSta = Logicorder.SUB_CHECK;
			}

			break;
		// The bomb here always goes back to deletion, whatever m_iAttack holds.
		case Logicorder.SUB_OBS_BOMB:
			if (true == m_BlockObs.ObsBombBehavior(Map_Data, Map_Cover))
			{
				m_LogicSta = Logicorder.SUB_CHECK_DEL_BLOCK;
			}

			break;
		// Same success handling as result 3 of LEVEL_CLEAR_CHECK, with every dragon progress also
		// reset.
		case Logicorder.SUB_STAGE_END:
			m_BlockEffect.ResetAllDragonProgress();

			e_Active = eObsActive.NONE;
			m_BlockItem.m_bItemUse = false;
			PlayerManager.PTR.m_sResult = "success";
			PTR.m_bHintLogic = false;
			m_BlockHint.ResetHint();
			m_bisEndInGame = true;
			m_Status = LogicStatus.INPUT;
			m_LogicSta = Logicorder.NONE;
			InputManager.PTR.SetInputEnable(true);
			PopupManager.PTR.Show_GameSuccess_Popup();
			break;
		}
	}

	/// <summary>
	/// Ends the stage as a success with 3 stars and a fixed score of 100000, without touching the
	/// grids or running any logic step. EndGame2 and EndGame3 do the same with other scores.
	/// </summary>
	public void EndGame()
	{
		PlayerManager.PTR.m_sResult = "success";
		m_bisEndInGame = true;
		m_Status = LogicStatus.INPUT;
		m_LogicSta = Logicorder.NONE;
		PlayerManager.PTR.m_iStarPoint = 3;
		PlayerManager.PTR.m_iPlayerScore = 100000;
		InputManager.PTR.SetInputEnable(true);
		PopupManager.PTR.Show_GameSuccess_Popup();
	}

	/// <summary>
	/// Success with a score of 300000.
	/// </summary>
	public void EndGame2()
	{
		PlayerManager.PTR.m_sResult = "success";
		m_bisEndInGame = true;
		m_Status = LogicStatus.INPUT;
		m_LogicSta = Logicorder.NONE;
		PlayerManager.PTR.m_iStarPoint = 3;
		PlayerManager.PTR.m_iPlayerScore = 300000;
		InputManager.PTR.SetInputEnable(true);
		PopupManager.PTR.Show_GameSuccess_Popup();
	}

	/// <summary>
	/// Success with a score of 500000.
	/// </summary>
	public void EndGame3()
	{
		PlayerManager.PTR.m_sResult = "success";
		m_bisEndInGame = true;
		m_Status = LogicStatus.INPUT;
		m_LogicSta = Logicorder.NONE;
		PlayerManager.PTR.m_iStarPoint = 3;
		PlayerManager.PTR.m_iPlayerScore = 500000;
		InputManager.PTR.SetInputEnable(true);
		PopupManager.PTR.Show_GameSuccess_Popup();
	}

	/// <summary>
	/// Sets the remaining moves straight to 1; the next move that completes in MOVE_DV brings it to
	/// 0.
	/// </summary>
	public void MoveCnt_1()
	{
		PlayerManager.PTR.m_iMoveCnt = 1;
	}

	/// <summary>
	/// Passes 1 to SetCredit and then refreshes the jewel display so it shows the new value.
	/// </summary>
	public void Jewel1()
	{
		LocalDataManager.PTR.Data.SetCredit(1);
		UIManager.PTR.ShowPlayerJewelUI();
	}

	/// <summary>
	/// Same as Jewel1 with 1000.
	/// </summary>
	public void Jewel1000()
	{
		LocalDataManager.PTR.Data.SetCredit(1000);
		UIManager.PTR.ShowPlayerJewelUI();
	}
}
