/*
 * Runs the board obstacles of an 8x8 match grid, where map holds the blocks and cover holds the
 * layer over them. ReadyToActiveObs takes the cells cleared this step from
 * BlockManager.PTR.m_BlockCheck.m_lAllDelBlock and looks at their four orthogonal neighbours. It
 * sorts those neighbours by block code into per-obstacle position lists, such as barrels, rocks,
 * nautilus shells, ivy, cannons, bombs, nets and fog. The bool Behavior methods are state machines
 * driven over many frames: each call moves a status integer on, often after a Time.deltaTime
 * timer, and returns true once the sequence has finished and reset. The IEnumerator behaviors are
 * coroutines that set a public End flag and clear their list when done. Init must run before the
 * cannon or bomb behaviors, which spawn pooled dummies, and SetBossPigData must run before
 * BigPigBehavior.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Every loop assumes columns and rows 0..7. Positions are kept as Vector2 and cast back to int to
/// index map and cover. On screen a cell sits at BLOCK_BPOS + (x*76, y*-76), so a larger y is lower
/// on the board.
/// </summary>
public class CBlockObstacle
{
    // 외부 변수
    List<Vector2> m_lRObs = new List<Vector2>();

    // Pig_Obstacle 관련 변수
    GameObject m_goDummyParent = null;
    public bool m_bisPigStart = false;   // Pig_Obs 시작
    /// <summary>
    /// BehaviorPig sets this to true on every path it takes, so a caller can poll it after each
    /// call. InstPig and DelPigInst put it back to false.
    /// </summary>
    public bool m_bisPigEnd = false;     // Pig_Obs 끝
    /// <summary>
    /// The pig prefab loaded from Resources by CreatePigObs. It is dropped again by every pig
    /// removal method.
    /// </summary>
    GameObject m_goPigRes = null;
    /// <summary>
    /// The live pig object. It is parented under "UseBlock" and also handed to the map cell through
    /// SetPrefab. DeletePigObs only hides it; DelPig, DelPigInst and InstPig destroy it.
    /// </summary>
    GameObject m_goPigInst = null;
    /// <summary>
    /// DeletePigObs does nothing while this is null. StunPig and the stun path in ReadyToActiveObs
    /// fetch it again from the cell's prefab.
    /// </summary>
    Animation m_PigAni = null;
    /// <summary>
    /// The pig's cell. The value (-1,-1) means no pig is placed; DelPigInst returns early on it and
    /// InstPig and DelPigInst restore it.
    /// </summary>
    Vector2 m_vPigPos = new Vector2(-1, -1);
    /// <summary>
    /// True from a successful CreatePigObs until BehaviorPig hides the pig. ReadyToActiveObs only
    /// checks for a stun while this is set.
    /// </summary>
    public bool m_bisPigAppear = false;  // Pig_Obs 나타남
    /// <summary>
    /// Once set, the stun branch of BehaviorPig counts turns instead of hiding the pig. The
    /// spoon-attack branch and the neighbour check in ReadyToActiveObs are skipped so an active
    /// stun is not restarted.
    /// </summary>
    public bool m_bisPigStun = false;    // Pig_Obs 스턴
    /// <summary>
    /// Read and cleared by BehaviorPig, which stuns the pig only if it is not already stunned.
    /// </summary>
    public bool m_bisPigSpoonAtk = false; // Pig_Obs 숟가락 공격
    /// <summary>
    /// Number of BehaviorPig calls the current stun has lasted. It is reset to 0 on every stun.
    /// Three calls raise it 0→1→2→3, and the fourth call finds it not below 3 and hides the pig.
    /// </summary>
    public int m_iPigCnt = 0;        // Pig_Obs 스턴 후 턴

    // Flower_Obstacle 관련 변수
    List<Vector2> m_lFlowerList = new List<Vector2>();  // 채워질 꽃 리스트
    /// <summary>
    /// Holds indices into m_lFlowerList, not positions. Phase 4 of BehaviorFlower ends when this
    /// list is as long as the flower list.
    /// </summary>
    List<int> m_lFlowerStopList = new List<int>();  // 전부 출력됐는지 확인
    /// <summary>
    /// Flower phase. 0 scans the board, 1 shows the flowers, 2 swaps the blocks, 3 plays the
    /// flowers out, 4 waits for their animations and 5 finishes.
    /// </summary>
    int m_bOFStatus = 0;
    /// <summary>
    /// True while a flower sequence is running. BehaviorFlower only advances its timer and phases
    /// while this is set.
    /// </summary>
    bool m_bisFLStart = false;  // 꽃 장애물 작동 쿨타임
    /// <summary>
    /// Counted from the phase-1 call onward and never reset between phases. The 0.3s, 0.7s and 1.0s
    /// thresholds are therefore all measured from the start of the sequence.
    /// </summary>
    float m_fOFTime = 0.0f;
    Animation m_FlowerAni = null;

    // Poll_Barrel_Obstacle 관련 변수
    public List<Vector2> m_lBarrel = new List<Vector2>();
    /// <summary>
    /// Two-state barrels (code "0402"). The m_iBStatus of each one picks cleaning (0) or polluting
    /// (1) in BehaviorBarrel_Poll, which empties this list at the end.
    /// </summary>
    public List<Vector2> m_lBarrel_Poll = new List<Vector2>();
    tk2dSpriteAnimator m_BlockAni = null;

    // Rock_Obstacle 관련 변수
    bool m_bisPoll = false;
    /// <summary>
    /// Rocks (code "0501") to crack. Filled by ReadyToActiveObs and by bomb blasts, then emptied by
    /// BehaviorRock.
    /// </summary>
    public List<Vector2> m_lRockPos = new List<Vector2>();
    public bool m_bisRockStart = false;
    /// <summary>
    /// Set by BehaviorRock when its coroutine ends; nothing in this class resets it.
    /// </summary>
    public bool m_bisRockEnd = false;
    /// <summary>
    /// Reused for each rock in turn. The stage of a rock is read from the name of its current
    /// sprite.
    /// </summary>
    tk2dSprite m_RockSpr;

    // Nautilus_Obstacle 관련 변수
    public List<Vector2> m_lNauPos = new List<Vector2>();
    public bool m_bisNauStart = false;
    /// <summary>
    /// Set by BehaviorNautilus as its last step.
    /// </summary>
    public bool m_bisNauEnd = false;

    // Net_Obstacle 관련 변수
    public List<Vector2> m_lNetPos = new List<Vector2>();
    public bool m_bisNetStart = false;
    /// <summary>
    /// Set by BehaviorNet once the list has been handled.
    /// </summary>
    public bool m_bisNetEnd = false;

    // Ivy_Obstacle 관련 변수
    Vector2 m_vIvyIncPos = Vector2.zero;
    /// <summary>
    /// Ivy cells ("1201") to remove. BehaviorIvy deletes each one and clears the list.
    /// </summary>
    List<Vector2> m_livyPos = new List<Vector2>();
    /// <summary>
    /// Scratch list of every uncovered ivy cell, rebuilt and emptied inside a single growth scan.
    /// </summary>
    List<Vector2> m_livyincPos = new List<Vector2>();
    /// <summary>
    /// Ivy cells that can grow. FindIncIvy adds a cell once for each open side, so a cell with two
    /// open neighbours appears twice and is twice as likely to be picked.
    /// </summary>
    List<Vector2> m_livyactPos = new List<Vector2>();
    /// <summary>
    /// When set, IncIvyBlock resets itself and returns true in the same call.
    /// </summary>
    bool m_bEndIvy = false;
    public bool m_bisIvyStart = false;
    public bool m_bisIvyEnd = false;
    /// <summary>
    /// Ivy growth phase. 0 scans, 1 picks a target, 2 converts it, 3 waits 0.5s and 4 is done.
    /// </summary>
    int m_iIvyStatus = 0;
    float m_fivyTime = 0.0f;

    // Cannon_Obstacle 관련 변수
    Pool m_Dummy;
    /// <summary>
    /// Cannons ("1301") activated this step. Index i is paired with m_lChgBlkPos[i] and
    /// m_lCanDummy[i].
    /// </summary>
    public List<Vector2> m_lCannonPos = new List<Vector2>();
    /// <summary>
    /// One target cell per cannon, chosen at random. At the end each becomes a red "0101" block.
    /// </summary>
    List<Vector2> m_lChgBlkPos = new List<Vector2>();
    /// <summary>
    /// The flying projectiles, one per cannon, in the same order as m_lCannonPos.
    /// </summary>
    List<GameObject> m_lCanDummy = new List<GameObject>();
    GameObject m_goDummy;
    /// <summary>
    /// Cannon phase. 0 checks, 1 means no cannons, 2 fires, 3 is the flight, 4 applies the hits and
    /// 5 is done.
    /// </summary>
    int m_iCannonStatus = 0;
    /// <summary>
    /// Setting this makes ObsCannonBehavior reset and return true in the same call.
    /// </summary>
    bool m_bCannonRes = false;
    /// <summary>
    /// Used first for the 0.35s delay before launch and then as the 0..1 flight parameter.
    /// </summary>
    float m_fCTime = 0.0f;
    /// <summary>
    /// False while targets still need choosing; true while waiting for the launch delay.
    /// </summary>
    bool m_bcAni = false;

    // Bomb_Obstacle 관련 변수
    public List<Vector2> m_lBombPos = new List<Vector2>();
    /// <summary>
    /// Bombs ("1601") next to a clear this step. SetBombStatus consumes and empties this list at
    /// the end of each ReadyToActiveObs call.
    /// </summary>
    public List<Vector2> m_lRBomb = new List<Vector2>();
    /// <summary>
    /// Two pooled projectiles per exploding bomb. Index i matches m_lBombOPos[i] and
    /// m_lBombTPos[i].
    /// </summary>
    List<GameObject> m_goBombDummy = new List<GameObject>();
    /// <summary>
    /// Launch cell of each projectile. A bomb's cell is added twice, once for each of its two
    /// dummies.
    /// </summary>
    List<Vector2> m_lBombOPos = new List<Vector2>();
    /// <summary>
    /// Distinct random landing cells, one for each dummy.
    /// </summary>
    List<Vector2> m_lBombTPos = new List<Vector2>();
    /// <summary>
    /// Holds a copy of a GOALBLOCK entry while its count changes. The changed copy is written back
    /// into the list.
    /// </summary>
    GoalBlock m_ClearData;
    /// <summary>
    /// Bomb phase. 0 detonates and picks targets, 1 is the flight, 2 is the explosion, 3 applies
    /// the hits and 4 cleans up.
    /// </summary>
    int m_iBombStatus = 0;
    float m_fBTime = 0.0f;
    /// <summary>
    /// Keeps the explosion clip and sound to a single play per detonation.
    /// </summary>
    bool m_bExplo = false;

    // IcePepper_Obstacle 관련 변수
    int m_iIPStatus = 0;
    /// <summary>
    /// Time since the pepper effects started; the frame swap happens after 0.73s.
    /// </summary>
    float m_fIPTime = 0.0f;
    /// <summary>
    /// Setting this makes BehaviorIcePepper reset and return true.
    /// </summary>
    bool m_bisIcePepper = false;
    /// <summary>
    /// Target pepper cell. Phase 0 takes the last "1401" cell it finds in DelStandPos.
    /// </summary>
    int TarX;
    int TarY;
    int DelX = 0;
    int DelY = 0;
    /// <summary>
    /// True when phase 0 found at least one pepper among the cleared cells.
    /// </summary>
    bool m_bisIPTry = false;

    // Boss_Pig_Obstacle 관련 변수
    int m_iBPStatus = 0;
    /// <summary>
    /// Time spent showing the stun or hide animation of the boss.
    /// </summary>
    float m_fBPTime = 0.0f;
    /// <summary>
    /// Boss cell cached by SetBossPigData. BigPigBehavior treats it as the corner of a 2x2 area and
    /// resets (x,y), (x+1,y), (x,y+1) and (x+1,y+1) when the boss is defeated.
    /// </summary>
    int m_iBossX;
    int m_iBossY;
    /// <summary>
    /// Starting HP, taken from the goal count of the "700" goal entry.
    /// </summary>
    public int m_iPigMax = 0;
    /// <summary>
    /// Remaining HP, never below 0. The progress bar shows min/max, for example 7/10 = 0.7.
    /// </summary>
    public int m_iPigMin = 0;
    Animation m_BigPigAni = null;
    tk2dTextMesh m_PigHpMax = null;
    tk2dTextMesh m_PigHpMin = null;
    tk2dUIProgressBar m_PigPro = null;
    /// <summary>
    /// Pending damage. It is set, not added to, so two HitBigPig(1) calls before BigPigBehavior
    /// still deal 1.
    /// </summary>
    public int m_iAttack = 0;
    /// <summary>
    /// Result of the last BigPigBehavior run: 1 when the boss survived or there was no attack, 2
    /// when it was defeated.
    /// </summary>
    public int m_iBPDir = 0;
    /// <summary>
    /// Set to 3 when a bomb projectile hits the boss; reset to 0 when BigPigBehavior runs with no
    /// pending attack.
    /// </summary>
    public int m_iAtkMet = 0;

    // Fog_Obstacle 관련 변수
    public List<Vector2> m_lFogPos = new List<Vector2>();
    /// <summary>
    /// Fog phase. 0 checks, 1 plays the clip, 2 waits 0.6s, 3 removes the covers and 4 finishes.
    /// </summary>
    int m_iFogStatus = 0;
    float m_fFogTime = 0.0f;

    // Barrel_Obstacle 관련 변수
    int m_iBarrelStatus = 0;
    float m_fBarrelTime = 0.0f;
    /// <summary>
    /// Two-state barrel phase. It runs through 0 to 5; phase 4 flips each barrel's state.
    /// </summary>
    int m_iBarrelPStatus = 0;
    float m_fBarrelPTime = 0.0f;

    
    
    ~CBlockObstacle()
    {
    }

    /// <summary>
    /// Caches the "Block_Dummy" pool and the "UseObsBlock" parent object. ObsCannonBehavior and
    /// ObsBombBehavior spawn projectiles from them, so this must be called first.
    /// </summary>
    public void Init()
    {
        m_Dummy = MainPool.Pools.ObjPool["Block_Dummy"];
        m_goDummyParent = GameObject.Find("UseObsBlock");
    }

    /// <summary>
    /// Sets the IVY bit in BlockManager.PTR.e_Active again; BehaviorIvy clears it when it removes
    /// ivy.
    /// </summary>
    public void ResetObsData()
    {
        BlockManager.PTR.e_Active |= eObsActive.IVY;
    }
    #region [Active] 모든 장애물의 Active 상태
    /// <summary>
    /// Gathers this step's obstacle work. It scans the neighbours of each cleared cell, stuns the
    /// pig if its cell is one of them, then queues each uncovered neighbour by code and advances
    /// bombs. Candidates stay in m_lRObs until ClearObsCheckList, so calling this again before that
    /// does not queue the same cell twice through the Contains checks.
    /// </summary>
    public void ReadyToActiveObs(NormalBlock[,] map, BlockFrame[,] cover)
    {
        // When an item has just finished, the flag is consumed and the whole call is skipped,
        // including the bomb advance at the end.
        if (BlockManager.PTR.m_BlockItem.m_bItemEnd)
        {
            BlockManager.PTR.m_BlockItem.m_bItemEnd = false;
            return;
        }

        int tX, tY;
        for (int i = 0; i < BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Count; i++)
        {
            tX = (int)BlockManager.PTR.m_BlockCheck.m_lAllDelBlock[i].x;
            tY = (int)BlockManager.PTR.m_BlockCheck.m_lAllDelBlock[i].y;
            // Cells with m_bItem set do not activate their neighbours. Bomb blasts set m_bItem on
            // the plain blocks they hit, so a blast target does not spread activation on its own.
            if (map[tX, tY].m_bItem)
            {
                continue;
            }

            // A neighbour with cover "-1" (no cover) becomes a candidate; a covered one goes to
            // the fog list, so its cover reacts instead of what lies under it. For a clear at
            // (3,5), the cells tested are (4,5), (2,5), (3,6) and (3,4). The bound checks keep the
            // index inside 0..7.
            if (tX < 7 && !m_lRObs.Contains(new Vector2(tX + 1, tY)))
            {
                if (cover[tX + 1, tY].code.Equals("-1"))
                    m_lRObs.Add(new Vector2(tX + 1, tY));
                else
                    m_lFogPos.Add(new Vector2(tX + 1, tY));
            }
            if (tX > 0 && !m_lRObs.Contains(new Vector2(tX - 1, tY)))
            {
                if (cover[tX - 1, tY].code.Equals("-1"))
                    m_lRObs.Add(new Vector2(tX - 1, tY));
                else
                    m_lFogPos.Add(new Vector2(tX - 1, tY)); 
            }
            // The same test along y. A larger y is the cell below on screen.
            if (tY < 7 && !m_lRObs.Contains(new Vector2(tX, tY + 1)))
            {
                if (cover[tX, tY + 1].code.Equals("-1"))
                    m_lRObs.Add(new Vector2(tX, tY + 1));
                else
                    m_lFogPos.Add(new Vector2(tX, tY + 1)); 
            }
            if (tY > 0 && !m_lRObs.Contains(new Vector2(tX, tY - 1)))
            {
                if (cover[tX, tY - 1].code.Equals("-1"))
                    m_lRObs.Add(new Vector2(tX, tY - 1));
                else
                    m_lFogPos.Add(new Vector2(tX, tY - 1)); 
            }

            // The cleared cell itself is queued when it carries an uncovered net. BehaviorNet will
            // take it back out of m_lAllDelBlock, so the block under the net stays.
            if (map[tX, tY].m_WrapBlock.code == "0701" && !m_lNetPos.Contains(new Vector2(tX, tY))
                && cover[tX, tY].code.Equals("-1"))
            {
                m_lNetPos.Add(new Vector2(tX, tY));
            }
        }

        // 돼지가 나타나있을 때 작동
        if (m_bisPigAppear)
        {
            // Reads the pig's cell. This only happens while the pig is shown, so the (-1,-1)
            // sentinel is never used here.
            tX = (int)m_vPigPos.x;
            tY = (int)m_vPigPos.y;

            if (m_lRObs.Contains(new Vector2(tX, tY))
                && !m_bisPigStun)
            {
                SoundManager.PTR.PlayOnceSound("pig_stun");
                m_iPigCnt = 0;
                m_bisPigStun = true;
                // The clip is fetched from the cell's own prefab, which CreatePigObs set to the
                // pig instance.
                m_PigAni = map[tX, tY].m_goPrefab.GetComponent<Animation>();
                // Levels up to 101 use the plain pig clips and higher levels the "_red" clips.
                // CreatePigObs, DeletePigObs and StunPig use the same rule.
                if (PlayerManager.PTR.m_iClickLevel <= 101)
                {
                    m_PigAni.Play("stun_pig");
                }
                else
                {
                    m_PigAni.Play("stun_pig_red");
                }
            }
        }

        // Active 장애물 리스트
        for (int i = 0; i < m_lRObs.Count; i++)
        {
            // Each candidate is matched against every obstacle code in turn. One cell matches at
            // most one of them because the codes differ.
            tX = (int)m_lRObs[i].x;
            tY = (int)m_lRObs[i].y;

            // A plain barrel raises the BARREL active bit and switches to its loop clip each time
            // it is touched. It is listed only once.
            if (map[tX, tY].code == "0401")     // 물통
            {
                BlockManager.PTR.e_Active |= eObsActive.BARREL;
                SoundManager.PTR.PlayOnceSound("cask_eat");
                map[tX, tY].PlayAnimation(AniType.SM_ANI, "ob_watertank_loop");
                if (!m_lBarrel.Contains(new Vector2(tX, tY)))
                {
                    m_lBarrel.Add(new Vector2(tX, tY));
                }
            }
            // The loop clip follows the barrel's current state: status 0 plays yellow, anything
            // else plays red. BehaviorBarrel_Poll flips that state after each run.
            if (map[tX, tY].code == "0402")     // 물통 레드
            {
                BlockManager.PTR.e_Active |= eObsActive.BARREL2;
                SoundManager.PTR.PlayOnceSound("cask_eat");
                if (map[tX, tY].m_iBStatus == 0)
                {
                    map[tX, tY].PlayAnimation(AniType.SM_ANI, "ob_watertank_yellow_loop");
                }
                else
                {
                    map[tX, tY].PlayAnimation(AniType.SM_ANI, "ob_watertank_red_loop");
                }
                if (!m_lBarrel_Poll.Contains(new Vector2(tX, tY)))
                {
                    m_lBarrel_Poll.Add(new Vector2(tX, tY));
                }
            }
            if (map[tX, tY].code == "0501" && !m_lRockPos.Contains(new Vector2(tX, tY)))     // 바위
            {
                m_lRockPos.Add(new Vector2(tX, tY));
            }
            if ((map[tX, tY].code == "0601" || map[tX, tY].code == "0602") && !m_lNauPos.Contains(new Vector2(tX, tY)))     // 앵무조개
            {
                m_lNauPos.Add(new Vector2(tX, tY));
            }
            if (map[tX, tY].code == "1201" && !m_livyPos.Contains(new Vector2(tX, tY)))      // 담쟁이
            {
                m_livyPos.Add(new Vector2(tX, tY));
            }
            // The cannon's clip and sound play on every touch, even when it is already queued;
            // only the list is kept free of duplicates.
            if (map[tX, tY].code == "1301")      // 대포
            {
                map[tX, tY].SetAniLib("spriteAni/ob_cannon");
                map[tX, tY].PlayAnimation(AniType.SP_ANI, "ob_cannon_loop");
                SoundManager.PTR.PlayOnceSound("cannon_ready");
                if (!m_lCannonPos.Contains(new Vector2(tX, tY)))
                    m_lCannonPos.Add(new Vector2(tX, tY));
            }
            // Bombs queued here are advanced one stage by SetBombStatus, which runs at the end of
            // this method and then empties m_lRBomb.
            if (map[tX, tY].code.Equals("1601") && !m_lRBomb.Contains(new Vector2(tX, tY)))
            {
                m_lRBomb.Add(new Vector2(tX, tY));
            }
        }

        // Bomb Status 다른 곳에서...
        SetBombStatus(BlockManager.PTR.Map_Data);
    }
    #endregion

    #region [Pig] 돼지 장애물, 물통 레드와 같은 기능
    #region 체크 리스트 비우기
    /// <summary>
    /// Empties the candidate list. Until this runs, cells already in m_lRObs are not added again by
    /// later ReadyToActiveObs calls.
    /// </summary>
    public void ClearObsCheckList()
    {
        m_lRObs.Clear();
    }
    #endregion
    #region 레벨 파악하기
    /// <summary>
    /// Goes through every goal entry, and the last "7001" or "7002" entry decides the result. Goals
    /// [7001, 7002] give false; [7002, 7001] give true; a list with neither gives false.
    /// </summary>
    public bool PigAppearLevel()
    {        
        int level = PlayerManager.PTR.m_iClickLevel;
        bool bisPigLevel = false;

        for (int i = 0; i < GameDataManager.PTR.GOALBLOCK.Count; i++)
        {
            if (GameDataManager.PTR.GOALBLOCK[i].BlockID.Equals("7001"))
            {
                bisPigLevel = true;
            }
            else  if (GameDataManager.PTR.GOALBLOCK[i].BlockID.Equals("7002"))
            {
                bisPigLevel = false;
            }
        }
        return bisPigLevel;
    }
    #endregion
    #region 돼지 인스턴트 삭제
    /// <summary>
    /// Destroys the pig object and resets every pig field to the "no pig" state. Unlike DelPigInst,
    /// it does not check the sentinel and does not touch the map cell.
    /// </summary>
    public void InstPig()
    {
        UnityEngine.Object.Destroy(m_goPigInst);
        m_goPigInst = null;
        m_PigAni = null;
        m_goPigRes = null;
        m_goPigInst = null;
        m_bisPigStart = false;   // Pig_Obs 시작
        m_bisPigEnd = false;     // Pig_Obs 끝
        m_bisPigAppear = false;  // Pig_Obs 나타남
        m_bisPigStun = false;    // Pig_Obs 스턴 
        m_iPigCnt = 0;
        m_vPigPos = new Vector2(-1, -1);
    }
    #endregion
    #region 돼지 장애물 전체 Behavior
    /// <summary>
    /// Makes one pig decision per call. With no pig shown, it tries to place one. A pending spoon
    /// attack on an unstunned pig stuns it. A stunned pig with fewer than 3 turns counts a turn.
    /// Every other case hides the pig and resets its state, and that includes a pig that is shown
    /// but neither stunned nor attacked. On levels without the pig goal, only the End flag is set.
    /// </summary>
    public void BehaviorPig(NormalBlock[,] Map, BlockFrame[,] cover)
    {
        if (PigAppearLevel())
        {
            if (!m_bisPigAppear)    // 돼지가 나타나지 않았으면.. 생성하기
            {
                // When no cell qualifies, m_bisPigAppear stays false, so the next call tries
                // again.
                if (CreatePigObs(Map, cover))
                {
                    m_bisPigEnd = true;
                    m_bisPigAppear = true;
                }
                else
                {
                    m_bisPigEnd = true;
                }
            }
            else if (m_bisPigSpoonAtk && !m_bisPigStun)
            {
                m_bisPigSpoonAtk = false;
                StunPig(Map);
                m_bisPigEnd = true;
            }
            else if (m_bisPigStun && m_iPigCnt < 3) // 스턴상태   
            {
                m_iPigCnt++;    // 스턴 3턴동안 존재
                m_bisPigEnd = true;
            }
            else    // 스턴상태 End
            {
                DeletePigObs(Map);
                m_bisPigEnd = true;
                m_bisPigAppear = false;
                m_bisPigStun = false;
                m_iPigCnt = 0;
            }
        }
        else
        {
            m_bisPigEnd = true;
        }
    }
    #endregion
    #region 돼지 장애물 생성
    /// <summary>
    /// Picks the pig's cell at random and returns true, or returns false when no cell qualifies. A
    /// cell qualifies when its code equals a goal block ID, it is not fixed, it has no wrap, it is
    /// not a bomb "1601" or boss "7001", and its cover is not "0004". Logged-in players are scanned
    /// only when the stored "Player_Tuto_Ingame_13" value is 1; offline players only when
    /// GetInGameTutorial(13) is false.
    /// </summary>
    public bool CreatePigObs(NormalBlock[,] map, BlockFrame[,] cover)
    {
        int tX, tY;
        int iRandom = 0;
        List<Vector2> lPigPos = new List<Vector2>();

        if (NetworkManager.m_bisLogin)
        {
            if (AESPlayerPrefs.GetInt("Player_Tuto_Ingame_13") == 1)
            {
                for (tX = 0; tX < 8; tX++)
                {
                    for (tY = 0; tY < 8; tY++)
                    {
                        // When several goal entries share an ID, the same cell could match more
                        // than once; the Contains test keeps one entry per cell.
                        for (int i = 0; i < GameDataManager.PTR.GOALBLOCK.Count; i++)
                        {
                            if (GameDataManager.PTR.GOALBLOCK[i].BlockID == map[tX, tY].code
                                && map[tX, tY].fix_enable != "1"
                                && map[tX, tY].m_WrapBlock.code == "-1"
                                && !map[tX, tY].code.Equals("1601")
                                && !map[tX, tY].code.Equals("7001")
                                && !cover[tX, tY].code.Equals("0004")
                                && !lPigPos.Contains(new Vector2(tX, tY)))
                            {
                                lPigPos.Add(new Vector2(tX, tY));
                            }
                        }
                    }
                }
            }
        }
        else
        {
            if (!LocalDataManager.PTR.Data.GetInGameTutorial(13))
            {
                for (tX = 0; tX < 8; tX++)
                {
                    for (tY = 0; tY < 8; tY++)
                    {
                        for (int i = 0; i < GameDataManager.PTR.GOALBLOCK.Count; i++)
                        {
                            if (GameDataManager.PTR.GOALBLOCK[i].BlockID == map[tX, tY].code
                                && map[tX, tY].fix_enable != "1"
                                && map[tX, tY].m_WrapBlock.code == "-1"
                                && !map[tX, tY].code.Equals("1601")
                                && !map[tX, tY].code.Equals("7001")
                                && !cover[tX, tY].code.Equals("0004")
                                && !lPigPos.Contains(new Vector2(tX, tY)))
                            {
                                lPigPos.Add(new Vector2(tX, tY));
                            }
                        }
                    }
                }
            }
        }

        if (lPigPos.Count > 0)
        {
            SoundManager.PTR.PlayOnceSound("pig_in");
            // The int overload of Random.Range excludes its upper bound, so the index falls in
            // 0..Count-1.
            iRandom = UnityEngine.Random.Range(0, lPigPos.Count);
            tX = (int)lPigPos[iRandom].x;
            tY = (int)lPigPos[iRandom].y;
            
            // The block instance is removed and the cell becomes "0201". That is the code the bomb
            // blast looks for when it stuns the pig.
            BlockManager.PTR.m_BlockInst.DeleteBlockInst(map, new Vector2(tX, tY));     // 인스턴스 삭제
            map[tX, tY].ResetAllData();
            map[tX, tY].SetBlockData(GameDataManager.PTR.GetBlockData("0201"));

            m_vPigPos = new Vector2(tX, tY);

            // The prefab is loaded from Resources and instantiated again on every spawn, under the
            // "UseBlock" parent.
            m_goPigRes = Resources.Load("effect/Ani_Prefab/Obs_Pig") as GameObject;
            m_goPigInst = UnityEngine.Object.Instantiate(m_goPigRes, Vector3.zero, Quaternion.identity) as GameObject;
            m_goPigInst.transform.parent = GameObject.Find("UseBlock").transform;

            // Grid to local position: cell (2,3) lands at BLOCK_BPOS + (152, -228, -10).
            m_goPigInst.transform.localPosition = Const.BLOCK_BPOS + new Vector3(tX * 76.0f, tY * -76.0f, -10.0f);
            // The cell now owns the pig as its prefab, so StunPig and the stun check in
            // ReadyToActiveObs can reach its Animation through the map.
            map[tX, tY].SetPrefab(m_goPigInst, m_goPigInst.transform.localPosition);
            map[tX, tY].SetAniComponent(AniType.SM_ANI);
            if (PlayerManager.PTR.m_iClickLevel <= 101)
            {
                map[tX, tY].PlayAnimation(AniType.SM_ANI, "show_pig");
            }
            else
            {
                map[tX, tY].PlayAnimation(AniType.SM_ANI, "show_pig_red");
            }

            m_PigAni = m_goPigInst.GetComponent<Animation>();
            // The object is named "x_y" after its cell, for example "2_3".
            m_goPigInst.transform.name = tX + "_" + tY;

            lPigPos.Clear();
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
    #region 돼지 장애물 퇴장할 때
    /// <summary>
    /// Plays the hide clip and resets the cell's data, but does not destroy the pig object or clear
    /// the pig fields. Destruction is done by DelPig, DelPigInst or InstPig. Nothing happens while
    /// m_PigAni is null.
    /// </summary>
    public void DeletePigObs(NormalBlock[,] map)
    {
        if (null != m_PigAni)
        {
            SoundManager.PTR.PlayOnceSound("pig_in");
            int tX = (int)m_vPigPos.x;
            int tY = (int)m_vPigPos.y;
            
            map[tX, tY].ResetAllData();
            if (PlayerManager.PTR.m_iClickLevel <= 101)
            {
                m_PigAni.Play("hide_pig");
            }
            else
            {
                m_PigAni.Play("hide_pig_red");
            }
        }
    }
    #endregion
    #region 돼지 장애물 삭제
    /// <summary>
    /// Destroys the pig object and drops the references, but leaves the flags and m_vPigPos as they
    /// are.
    /// </summary>
    public void DelPig(NormalBlock[,] map)
    {
        UnityEngine.Object.Destroy(m_goPigInst);
        m_PigAni = null;
        m_goPigRes = null;
        m_goPigInst = null;
    }
    /// <summary>
    /// Does a full pig removal when a pig cell is recorded. It destroys the object, resets the
    /// cell's data and returns every pig field to the no-pig state. With the (-1,-1) sentinel it
    /// returns before anything is touched.
    /// </summary>
    public void DelPigInst(NormalBlock[,] map)
    {
        int tX = (int)m_vPigPos.x;
        int tY = (int)m_vPigPos.y;

        if (m_vPigPos.Equals(new Vector2(-1, -1)))
        {
            return;
        }
        UnityEngine.Object.Destroy(m_goPigInst);
        m_PigAni = null;
        m_goPigRes = null;
        m_goPigInst = null;

        map[tX, tY].ResetAllData();

        m_bisPigStart = false;   // Pig_Obs 시작
        m_bisPigEnd = false;     // Pig_Obs 끝
        m_bisPigAppear = false;  // Pig_Obs 나타남
        m_bisPigStun = false;    // Pig_Obs 스턴
        m_iPigCnt = 0;
        m_vPigPos = new Vector2(-1, -1);
    }
    #endregion
    #region 스턴 상태 만들기
    /// <summary>
    /// Stuns the pig at m_vPigPos. It is called by the spoon branch of BehaviorPig and by bomb hits
    /// on "0201". It needs a real cell with a prefab carrying an Animation. Resetting the count to
    /// 0 gives the pig three more stunned BehaviorPig turns.
    /// </summary>
    public void StunPig(NormalBlock[,] map)
    {
        Vector2 v;
        int tX;
        int tY;
        v = m_vPigPos;
        tX = (int)v.x;
        tY = (int)v.y;
        SoundManager.PTR.PlayOnceSound("pig_stun");
        m_iPigCnt = 0;
        m_bisPigStun = true;
        m_PigAni = map[tX, tY].m_goPrefab.GetComponent<Animation>();
        if (PlayerManager.PTR.m_iClickLevel <= 101)
        {
            m_PigAni.Play("stun_pig");
        }
        else
        {
            m_PigAni.Play("stun_pig_red");
        }
    }
    #endregion
    #endregion [Pig]

    #region [Flower] 꽃 장애물
    #region 꽃 장애물
    /// <summary>
    /// Runs the flower sequence and returns true when it has finished. Each uncovered cell with a
    /// flower wrap "0301" hides its block behind a mask, gets a new random plain block, then the
    /// flower plays out. The method returns false while the sequence is still running.
    /// </summary>
    public bool BehaviorFlower(NormalBlock[,] map, BlockFrame[,] cover)
    {
        int tX, tY;
        string strEffect = string.Empty;

        if (m_bOFStatus == 0)
        {
            m_lFlowerList.Clear();
            
            // The scan runs row by row, so the list is in that order. Later phases use the same
            // order, and m_lFlowerStopList refers to it by index.
            for (tY = 0; tY < 8; tY++)
            {
                for (tX = 0; tX < 8; tX++)
                {
                    if (map[tX, tY].m_WrapBlock.code == "0301" && cover[tX, tY].code.Equals("-1")
                        && !m_lFlowerList.Contains(new Vector2(tX, tY)))
                    {
                        m_lFlowerList.Add(new Vector2(tX, tY));
                    }
                }
            }

            // With no flowers it returns true at once. The timer is untouched because it only
            // advances while m_bisFLStart is set.
            if (m_lFlowerList.Count <= 0)
            {
                m_bOFStatus = 0;
                m_bisFLStart = false;
                return true;
            }
            else
            {
                m_bOFStatus = 1;
                m_bisFLStart = true;
            }
        }
        if (m_bisFLStart)
        {
            m_fOFTime += Time.deltaTime;
            if (m_bOFStatus == 1)
            {
                // Phase 1 runs within the first call. It turns on each flower's F_Mask child,
                // plays the in clip, resets the cell's point, then refreshes the block labels once
                // for the whole board.
                for (int i = 0; i < m_lFlowerList.Count; i++)
                {
                    tX = (int)m_lFlowerList[i].x;
                    tY = (int)m_lFlowerList[i].y;

                    SoundManager.PTR.PlayOnceSound("flower_eat");
                    map[tX, tY].m_WrapBlock.m_goPrefab.transform.FindChild("F_Mask").gameObject.SetActive(true);
                    map[tX, tY].m_WrapBlock.PlayAnimation(AniType.SP_ANI, "ob_flower_in");
                    map[tX, tY].ResetPoint();
                }
                BlockManager.PTR.m_BlockCombo.SetBlockLabel(map);
                m_bOFStatus = 2;
            }
            // Phase 2 starts after 0.3s. Each flower cell gets its data rerolled from the random
            // block generator until the code contains "010", and then plays the matching idle
            // clip.
            if (m_bOFStatus == 2 && m_fOFTime > 0.3f)
            {
                for (int i = 0; i < m_lFlowerList.Count; i++)
                {
                    tX = (int)m_lFlowerList[i].x;
                    tY = (int)m_lFlowerList[i].y;
                    
                    // The loop ends only when the generator returns a code containing "010"; other
                    // codes are thrown away and a new one is drawn.
                    while (true)
                    {
                        strEffect = BlockManager.PTR.m_BlockCreate.Set_Random_Create_Block();
                        if (strEffect.Contains("010"))
                        {
                            map[tX, tY].SetBlockData(GameDataManager.PTR.GetBlockData(strEffect));
                            break;
                        }
                    }

                    // Maps the six plain colour codes "0101".."0106" to their idle clip names, for
                    // example "0104" to "paprika_normal".
                    switch (map[tX, tY].code)
                    {
                        case "0101":
                            strEffect = "red_normal";
                            break;
                        case "0102":
                            strEffect = "blue_normal";
                            break;
                        case "0103":
                            strEffect = "lemon_normal";
                            break;
                        case "0104":
                            strEffect = "paprika_normal";
                            break;
                        case "0105":
                            strEffect = "eggplant_normal";
                            break;
                        case "0106":
                            strEffect = "carrot_normal";
                            break;

                    }
                    map[tX, tY].SetAniComponent(AniType.SP_ANI);
                    map[tX, tY].PlayAnimation(AniType.SP_ANI, strEffect);
                }
                m_bOFStatus = 3;
            }
            // Phase 3 starts after 0.7s and plays each flower's out clip. The stop list is cleared
            // so phase 4 can track completion from scratch.
            if (m_bOFStatus == 3 && m_fOFTime > 0.7f)
            {
                for (int i = 0; i < m_lFlowerList.Count; i++)
                {
                    tX = (int)m_lFlowerList[i].x;
                    tY = (int)m_lFlowerList[i].y;

                    SoundManager.PTR.PlayOnceSound("flower_overeat");
                    map[tX, tY].m_WrapBlock.PlayAnimation(AniType.SP_ANI, "ob_flower_out");
                }
                m_lFlowerStopList.Clear();
                m_bOFStatus = 4;
            }
            // Phase 4 starts after 1.0s. On each call, cells whose map animation has stopped hide
            // their mask and record their index once. The phase ends when every flower index is
            // recorded.
            if (m_bOFStatus == 4 && m_fOFTime > 1.0f)
            {
                for (int i = 0; i < m_lFlowerList.Count; i++)
                {
                    tX = (int)m_lFlowerList[i].x;
                    tY = (int)m_lFlowerList[i].y;
                    if (!map[tX, tY].IsPlaying())
                    {
                        map[tX, tY].m_WrapBlock.m_goPrefab.transform.FindChild("F_Mask").gameObject.SetActive(false);

                        if (!m_lFlowerStopList.Contains(i))
                        {
                            m_lFlowerStopList.Add(i);
                        }
                    }
                }
                if (m_lFlowerList.Count == m_lFlowerStopList.Count)
                {
                    m_bOFStatus = 5;
                }
            }
            if (m_bOFStatus == 5)
            {
                m_bisFLStart = false;
            }
        }
        // Phase 5 resets the phase and the timer and reports completion in the same call that
        // reached it.
        if (m_bOFStatus == 5 && !m_bisFLStart)
        {
            m_bOFStatus = 0;
            m_fOFTime = 0.0f;
            return true;
        }
        return false;
    }
    #endregion
    #endregion

    #region [Barrel] 물통 장애물
    #region 물통 장애물
    /// <summary>
    /// Runs the plain barrel sequence and returns true when it has finished. Each barrel sweeps its
    /// whole row: it scores the blocks there and cleans mud. With barrels queued, the first call
    /// only moves to phase 1 and returns false. With none, phase 4 is reached and true is returned
    /// in the same call.
    /// </summary>
    public bool BehaviorBarrel(NormalBlock[,] map)
    {
        int tX, tY;
        if (m_iBarrelStatus == 0)
        {
            if (m_lBarrel.Count <= 0)
            {
                m_iBarrelStatus = 4;
            }
            else
            {
                m_iBarrelStatus = 1;
            }
        }
        else
        {
            if (m_iBarrelStatus == 1)
            {
                for (int i = 0; i < m_lBarrel.Count; i++)
                {
                    tX = (int)m_lBarrel[i].x;
                    tY = (int)m_lBarrel[i].y;

                    SoundManager.PTR.PlayOnceSound("cask_out");
                    map[tX, tY].PlayAnimation(AniType.SM_ANI, "ob_watertank");
                }
                m_iBarrelStatus = 2;
            }
            else if (m_iBarrelStatus == 2)
            {
                // Only the barrel's row is used. A barrel at (5,2) sweeps (0,2) through (7,2). Two
                // barrels in one row each sweep it, so a block there scores once per barrel.
                for (int i = 0; i < m_lBarrel.Count; i++)
                {
                    tY = (int)m_lBarrel[i].y;   // 가로줄

                    for (tX = 0; tX < 8; tX++)
                    {
                        // Netted cells earn no point, but the mud check below sits outside this
                        // test, so mud under a net is still cleaned.
                        if (!map[tX, tY].m_WrapBlock.code.Equals("0701"))           // 그물 없을 때
                        {
                            // Plain blocks score only when their code is in CLEARID; codes
                            // containing "600" always score.
                            if (map[tX, tY].code.Contains("010") && GameDataManager.PTR.CLEARID.Contains(map[tX, tY].code))
                            {
                                map[tX, tY].AddPoint(1);
                            }
                            if (map[tX, tY].code.Contains("600"))
                            {
                                map[tX, tY].AddPoint(1);
                            }
                        }
                        // Mud blocks "1101".."1106" turn back into the plain block of the same
                        // colour, for example "1103" to "0103", and play a hint clip.
                        if (map[tX, tY].code.Contains("110"))
                        {
                            EffectManager.PTR.CreateEffectSA("ob_mud", map[tX, tY].m_vBlockPos, Vector3.zero, "ob_mud_clean");

                            switch (map[tX, tY].code)
                            {
                                case "1101":
                                    map[tX, tY].ResetBlock();
                                    map[tX, tY].SetBlock(GameDataManager.PTR.GetBlockData("0101"));
                                    map[tX, tY].PlayAnimation(AniType.SP_ANI, "red_adjend_hint");
                                    break;
                                case "1102":
                                    map[tX, tY].ResetBlock();
                                    map[tX, tY].SetBlock(GameDataManager.PTR.GetBlockData("0102"));
                                    map[tX, tY].PlayAnimation(AniType.SP_ANI, "blue_adjend_hint");
                                    break;
                                case "1103":
                                    map[tX, tY].ResetBlock();
                                    map[tX, tY].SetBlock(GameDataManager.PTR.GetBlockData("0103"));
                                    map[tX, tY].PlayAnimation(AniType.SP_ANI, "lemon_adjend_hint");
                                    break;
                                case "1104":
                                    map[tX, tY].ResetBlock();
                                    map[tX, tY].SetBlock(GameDataManager.PTR.GetBlockData("0104"));
                                    map[tX, tY].PlayAnimation(AniType.SP_ANI, "paprika_adjend_hint");
                                    break;
                                case "1105":
                                    map[tX, tY].ResetBlock();
                                    map[tX, tY].SetBlock(GameDataManager.PTR.GetBlockData("0105"));
                                    map[tX, tY].PlayAnimation(AniType.SP_ANI, "eggplant_adjend_hint");
                                    break;
                                case "1106":
                                    map[tX, tY].ResetBlock();
                                    map[tX, tY].SetBlock(GameDataManager.PTR.GetBlockData("0106"));
                                    map[tX, tY].PlayAnimation(AniType.SP_ANI, "carrot_adjend_hint");
                                    break;
                            }
                        }
                    }
                }
                // After every row is done, the block labels, the combo clear count and the goal
                // labels are refreshed once.
                BlockManager.PTR.m_BlockCombo.SetBlockLabel(map);
                BlockManager.PTR.m_BlockCombo.AddComboClearCnt(map);
                UIManager.PTR.SetGoalBlockLabel();
                m_iBarrelStatus = 3;
            }
            else if (m_iBarrelStatus == 3)
            {
                // Waits 0.95s. The timer reset and the emptying of the barrel list happen only
                // when the wait ends.
                if (m_fBarrelTime > 0.95f)
                {
                    m_iBarrelStatus = 4;
                    m_fBarrelTime = 0.0f;
                    m_lBarrel.Clear();
                }
                else
                {
                    m_fBarrelTime += Time.deltaTime;
                }
            }
        }
        if (m_iBarrelStatus == 4) // 퇴장
        {
            m_iBarrelStatus = 0;
            return true;
        }
        return false;
    }
    #endregion

    #region 물통 장애물 ver폴루션
    /// <summary>
    /// Runs the two-state barrel sequence and returns true when it has finished. A barrel in state
    /// 0 cleans its row like a plain barrel; a barrel in state 1 pollutes it, turning plain blocks
    /// into mud. Covered cells in the row are skipped in both cases. At the end every barrel flips
    /// its state, so the behavior alternates with each activation.
    /// </summary>
    public bool BehaviorBarrel_Poll(NormalBlock[,] map, BlockFrame[,] cover)
    {
        int tX, tY;
        if (m_iBarrelPStatus == 0)
        {
            if (m_lBarrel_Poll.Count <= 0)
            {
                m_iBarrelPStatus = 4;
            }
            else
            {
                m_iBarrelPStatus = 1;
            }
        }
        else
        {
            if (m_iBarrelPStatus == 1)
            {
                for (int i = 0; i < m_lBarrel_Poll.Count; i++)
                {
                    tX = (int)m_lBarrel_Poll[i].x;
                    tY = (int)m_lBarrel_Poll[i].y;

                    SoundManager.PTR.PlayOnceSound("cask_out");
                    if (map[tX, tY].m_iBStatus == 0)
                    {
                        map[tX, tY].PlayAnimation(AniType.SM_ANI, "ob_watertank_yellow");
                    }
                    else
                    {
                        map[tX, tY].PlayAnimation(AniType.SM_ANI, "ob_watertank_red");
                    }
                }
                m_iBarrelPStatus = 2;
            }
            else if (m_iBarrelPStatus == 2)
            {
                for (int i = 0; i < m_lBarrel_Poll.Count; i++)
                {
                    tX = (int)m_lBarrel_Poll[i].x;
                    tY = (int)m_lBarrel_Poll[i].y;

                    // State 0 cleans. Points and mud cleaning follow the plain-barrel rules, but
                    // the cell data and sprite clip are changed without resetting the block.
                    if (map[tX, tY].m_iBStatus == 0)
                    {
                        for ( int j = 0; j < 8; j++)
                        {
                            if (!cover[j, tY].code.Equals("-1"))
                            {
                                continue;
                            }
                            // The net test looks at cell j.
                            if (!map[j, tY].m_WrapBlock.code.Equals("0701"))           // 그물 없을 때
                            {
                                if (map[j, tY].code.Contains("010") && GameDataManager.PTR.CLEARID.Contains(map[j, tY].code))
                                {
                                    map[j, tY].AddPoint(1);
                                }
                                if (map[j, tY].code.Contains("600"))
                                {
                                    map[j, tY].AddPoint(1);
                                }
                            }
                            if (map[j, tY].code.Contains("110"))
                            {
                                EffectManager.PTR.CreateEffectSA("ob_mud", map[j, tY].m_vBlockPos, Vector3.zero, "ob_mud_clean");

                                switch (map[j, tY].code)
                                {
                                    case "1101":
                                        map[j, tY].SetBlockData(GameDataManager.PTR.GetBlockData("0101"));
                                        map[j, tY].SetSpriteAniClip("red_adjend_hint");
                                        break;
                                    case "1102":
                                        map[j, tY].SetBlockData(GameDataManager.PTR.GetBlockData("0102"));
                                        map[j, tY].SetSpriteAniClip("blue_adjend_hint");
                                        break;
                                    case "1103":
                                        map[j, tY].SetBlockData(GameDataManager.PTR.GetBlockData("0103"));
                                        map[j, tY].SetSpriteAniClip("lemon_adjend_hint");
                                        break;
                                    case "1104":
                                        map[j, tY].SetBlockData(GameDataManager.PTR.GetBlockData("0104"));
                                        map[j, tY].SetSpriteAniClip("paprika_adjend_hint");
                                        break;
                                    case "1105":
                                        map[j, tY].SetBlockData(GameDataManager.PTR.GetBlockData("0105"));
                                        map[j, tY].SetSpriteAniClip("eggplant_adjend_hint");
                                        break;
                                    case "1106":
                                        map[j, tY].SetBlockData(GameDataManager.PTR.GetBlockData("0106"));
                                        map[j, tY].SetSpriteAniClip("carrot_adjend_hint");
                                        break;
                                }
                            }
                        }
                    }
                    else if (map[tX, tY].m_iBStatus == 1)
                    {
                        for (int j = 0; j < 8; j++)
                        {
                            if (!cover[j, tY].code.Equals("-1"))
                            {
                                continue;
                            }
                            if (map[j, tY].code.Contains("010"))
                            {
                                map[j, tY].m_iPoint = 1;
                                EffectManager.PTR.CreateEffectSA("ob_mud", map[j, tY].m_vBlockPos, Vector3.zero, "ob_mud01");
                                switch (map[j, tY].code)
                                {
                                    case "0101":
                                        map[j, tY].SetBlockData(GameDataManager.PTR.GetBlockData("1101"));
                                        map[j, tY].SetSpriteAniClip("red_normal_pollution");
                                        break;
                                    case "0102":
                                        map[j, tY].SetBlockData(GameDataManager.PTR.GetBlockData("1102"));
                                        map[j, tY].SetSpriteAniClip("blue_normal_pollution");
                                        break;
                                    case "0103":
                                        map[j, tY].SetBlockData(GameDataManager.PTR.GetBlockData("1103"));
                                        map[j, tY].SetSpriteAniClip("lemon_normal_pollution");
                                        break;
                                    case "0104":
                                        map[j, tY].SetBlockData(GameDataManager.PTR.GetBlockData("1104"));
                                        map[j, tY].SetSpriteAniClip("paprika_normal_pollution");
                                        break;
                                    case "0105":
                                        map[j, tY].SetBlockData(GameDataManager.PTR.GetBlockData("1105"));
                                        map[j, tY].SetSpriteAniClip("eggplant_normal_pollution");
                                        break;
                                    case "0106":
                                        map[j, tY].SetBlockData(GameDataManager.PTR.GetBlockData("1106"));
                                        map[j, tY].SetSpriteAniClip("carrot_normal_pollution");
                                        break;
                                }
                            }
                        }
                    }
                }
                BlockManager.PTR.m_BlockCombo.SetBlockLabel(map);
                BlockManager.PTR.m_BlockCombo.AddComboClearCnt(map);
                UIManager.PTR.SetGoalBlockLabel();
                m_iBarrelPStatus = 3;
            }
            else if (m_iBarrelPStatus == 3)
            {
                // Waits 0.95s. The timer itself is reset in phase 4.
                if (m_fBarrelPTime > 0.95f)
                {
                    m_iBarrelPStatus = 4;
                }
                else
                {
                    m_fBarrelPTime += Time.deltaTime;
                }
            }
            else if (m_iBarrelPStatus == 4)
            {
                // Each barrel's state flips and the matching stop clip plays: state 0 becomes 1
                // with the red clip, and state 1 becomes 0 with the yellow clip.
                for (int i = 0; i < m_lBarrel_Poll.Count; i++)
                {
                    tX = (int)m_lBarrel_Poll[i].x;
                    tY = (int)m_lBarrel_Poll[i].y;

                    SoundManager.PTR.PlayOnceSound("cask_out");
                    if (map[tX, tY].m_iBStatus == 0)
                    {
                        map[tX, tY].m_iBStatus = 1;
                        map[tX, tY].PlayAnimation(AniType.SM_ANI, "ob_watertank_red_stop");
                    }
                    else
                    {
                        map[tX, tY].m_iBStatus = 0;
                        map[tX, tY].PlayAnimation(AniType.SM_ANI, "ob_watertank_yellow_stop");
                        
                    }
                }
                m_fBarrelPTime = 0.0f;
                m_lBarrel_Poll.Clear();
                m_iBarrelPStatus = 5;
            }
        }
        if (m_iBarrelPStatus == 5)  // 퇴장
        {
            m_iBarrelPStatus = 0;
            return true;
        }
        return false;
    }
    #endregion
    #endregion

    #region [Rock] 바위 장애물
    #region 바위 장애물
    /// <summary>
    /// Coroutine that cracks each queued rock one stage by its sprite name: ston1→ston2,
    /// ston2→ston3, ston3→ston4. The first two steps record the cell in m_lStepDelBlock. The last
    /// step adds it to m_lAllDelBlock and holds the coroutine for about 0.7s. A rock showing any
    /// other sprite is left unchanged. The class is not a MonoBehaviour, so its owner must start
    /// this with StartCoroutine.
    /// </summary>
    public IEnumerator BehaviorRock(NormalBlock[,] map)
    {
        bool m_bisLoop = true;
        float m_fTime = 0.0f;
        int tX;
        int tY;
        bool m_bisTime = false;

        if (m_lRockPos.Count <= 0)
        {
            m_bisLoop = false;
        }
        // m_lStepDelBlock is emptied before the rocks run, so it only lists this run's cracked
        // rocks.
        BlockManager.PTR.m_BlockCheck.m_lStepDelBlock.Clear();
        int i = 0;
        while (i < m_lRockPos.Count)
        {
            tX = (int)m_lRockPos[i].x;
            tY = (int)m_lRockPos[i].y;
            {
                m_RockSpr = map[tX, tY].m_goPrefab.GetComponent<tk2dSprite>();

                if (m_RockSpr.CurrentSprite.name == "b_0501_ston1")
                {
                	SoundManager.PTR.PlayOnceSound("stone");
                	EffectManager.PTR.CreateEffectSA("b_0501", map[tX, tY].m_vBlockPos, new Vector3(0.0f, 0.0f, 0.0f), "b_0501");
                    m_RockSpr.SetSprite("b_0501_ston2");

                    if (!BlockManager.PTR.m_BlockCheck.m_lStepDelBlock.Contains(new Vector2(tX, tY)))
                    {
                        BlockManager.PTR.m_BlockCheck.m_lStepDelBlock.Add(new Vector2(tX, tY));
                    }
                }
                else if (m_RockSpr.CurrentSprite.name == "b_0501_ston2")
                {
                    SoundManager.PTR.PlayOnceSound("stone");
                    EffectManager.PTR.CreateEffectSA("b_0501", map[tX, tY].m_vBlockPos, new Vector3(0.0f, 0.0f, 0.0f), "b_0501");
                    m_RockSpr.SetSprite("b_0501_ston3");

                    if (!BlockManager.PTR.m_BlockCheck.m_lStepDelBlock.Contains(new Vector2(tX, tY)))
                    {
                        BlockManager.PTR.m_BlockCheck.m_lStepDelBlock.Add(new Vector2(tX, tY));
                    }
                }
                else if (m_RockSpr.CurrentSprite.name == "b_0501_ston3")
                {
                    SoundManager.PTR.PlayOnceSound("stone");
                    EffectManager.PTR.CreateEffectSA("b_0501", map[tX, tY].m_vBlockPos, new Vector3(0.0f, 0.0f, 0.0f), "b_0501");
                    if (!BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Contains(new Vector2(tX, tY)))
                    {
                        BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Add(new Vector2(tX, tY));
                    }
                    m_RockSpr.SetSprite("b_0501_ston4");
                    m_bisTime = true;
                }
            }            
            i++;
        }
        // Yields one frame before the wait loop. When no rock reached its last stage, m_bisTime is
        // false and the loop ends on its first pass.
        yield return null;
        while (m_bisLoop)
        {
            if (m_bisTime)
            {
                m_fTime += Time.deltaTime;
                if (m_fTime > 0.7f)
                {
                    m_bisLoop = false;
                }
            }
            else
            {
                m_bisLoop = false;
        }
            yield return null;
        }
        // The End flag is raised and the list emptied only after the wait has finished.
        m_bisRockEnd = true;
        m_lRockPos.Clear();
    }
    #endregion
    #endregion

    #region [Nautilus] 앵무조개 장애물
    #region 앵무조개
    /// <summary>
    /// Coroutine for the shells. A red "0601" breaks: it plays its effect, goes into m_lAllDelBlock
    /// and loses its instance. A blue "0602" turns into a red "0601". So a blue shell needs two
    /// activations. Any queued shell makes the coroutine wait about 0.7s before setting
    /// m_bisNauEnd.
    /// </summary>
    public IEnumerator BehaviorNautilus(NormalBlock[,] map)
    {
        bool m_bisLoop = true;
        float m_fTime = 0.0f;
        int tX;
        int tY;
        bool m_bisTime = false;

        if (m_lNauPos.Count <= 0)
        {
            m_bisLoop = false;
        }

        int i = 0;
        while (i < m_lNauPos.Count)
        {
            tX = (int)m_lNauPos[i].x;
            tY = (int)m_lNauPos[i].y;
            
            SoundManager.PTR.PlayOnceSound("ammonite");
            if (map[tX, tY].code.Equals("0601"))
            {
                EffectManager.PTR.CreateEffectSA("ob_shell", map[tX, tY].m_vBlockPos, Vector3.zero, "ob_shell_red_bomb");
                if (!BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Contains(new Vector2(tX, tY)))
                {
                    BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Add(new Vector2(tX, tY));
                }
                BlockManager.PTR.m_BlockInst.DeleteBlockInst(map, new Vector2(tX, tY));
            }
            else if (map[tX, tY].code.Equals("0602"))
            {
                EffectManager.PTR.CreateEffectSA("ob_shell", map[tX, tY].m_vBlockPos, Vector3.zero, "ob_shell_blue_bomb");
                map[tX, tY].SetBlockData(GameDataManager.PTR.GetBlockData("0601"));
                map[tX, tY].SetSpriteAniClip("ob_shell_red_normal");
            }
            
            // Set for every queued shell, so the 0.7s wait runs whenever the list is not empty.
            m_bisTime = true;
            i++;
        }

        yield return null;
        while (m_bisLoop)
        {
            if (m_bisTime)
            {
                m_fTime += Time.deltaTime;
                if (m_fTime > 0.7f)
                {
                    m_bisLoop = false;
                }
            }
            else
            {
                m_bisLoop = false;
            }
            yield return null;
        }
        m_bisNauEnd = true;
        m_lNauPos.Clear();
    }
    #endregion
    #endregion

    #region [Net] 모기장 장애물
    #region 모기장
    /// <summary>
    /// Coroutine that strips the net wraps. If the cell was queued for clearing, it is taken back
    /// out and its delete flag turned off, so the net absorbs that clear and the block underneath
    /// stays. The wrap instance is then removed.
    /// </summary>
    public IEnumerator BehaviorNet(NormalBlock[,] map)
    {
        bool m_bisLoop = true;
        float m_fTime = 0.0f;
        int tX;
        int tY;
        bool m_bisTime = false;

        if (m_lNetPos.Count <= 0)
        {
            m_bisLoop = false;
        }

        int i = 0;
        while (i < m_lNetPos.Count)
        {
            tX = (int)m_lNetPos[i].x;
            tY = (int)m_lNetPos[i].y;

            SoundManager.PTR.PlayOnceSound("net");
            EffectManager.PTR.CreateEffectSA("b_0701", map[tX, tY].m_WrapBlock.m_vBlockPos, new Vector3(0.0f, 0.0f, 0.0f), "b_0701");
            if (BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Contains(new Vector2(tX, tY)))
            {
                BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Remove(new Vector2(tX, tY));
                map[tX, tY].m_bDelete = false;
            }
            BlockManager.PTR.m_BlockInst.DeleteWrapInst(map[tX, tY]);
            
            i++;
        }
        // m_bisTime stays false in this coroutine, so the loop below ends on its first pass and
        // the End flag follows one frame later.
        yield return null;
        while (m_bisLoop)
        {
            if (m_bisTime)
            {
                m_fTime += Time.deltaTime;
                if (m_fTime > 1.0f)
                {
                    m_bisLoop = false;
                }
            }
            else
            {
                m_bisLoop = false;
            }
            yield return null;
        }
        m_bisNetEnd = true;
        m_lNetPos.Clear();
    }
    #endregion
    #endregion

    #region [Ivy] 담쟁이 장애물
    #region 담쟁이
    /// <summary>
    /// Coroutine that removes the queued ivy. The off clip plays at once and the IVY active bit is
    /// cleared. After about 0.5s each ivy cell loses its instance and data and adds score: 500
    /// each, or 1000 each when m_bStageItem_2 is set. Three ivies give 1500 or 3000. An empty list
    /// only sets m_bisIvyEnd and stops.
    /// </summary>
    public IEnumerator BehaviorIvy(NormalBlock[,] map)
    {
        float m_fTime = 0.0f;
        bool m_bisTime = false;
        bool m_bisLoop = true;
        if (m_livyPos.Count <= 0)
        {
            m_bisIvyEnd = true;
            yield break;
        }
        int i = 0;
        int tX;
        int tY;
        while (i < m_livyPos.Count)
        {
            tX = (int)m_livyPos[i].x;
            tY = (int)m_livyPos[i].y;

            map[tX, tY].PlayAnimation(AniType.SP_ANI, "effect_ivy_off");
            
            i++;
        }
        SoundManager.PTR.PlayOnceSound("ivy_off");
        m_bisTime = true;

        // Clears the IVY bit of e_Active; ResetObsData sets it again.
        BlockManager.PTR.e_Active &= ~eObsActive.IVY;

        yield return null;
        while (m_bisLoop)
        {
            if (m_bisTime)
            {
                m_fTime += Time.deltaTime;
                if (m_fTime > 0.5f)
                {
                    for (i = 0; i < m_livyPos.Count; i++)
                    {
                        tX = (int)m_livyPos[i].x;
                        tY = (int)m_livyPos[i].y;
                        BlockManager.PTR.m_BlockInst.DeleteBlockInst(map, new Vector2(tX, tY));
                        map[tX, tY].ResetAllData();

                        if (PlayerManager.PTR.m_bStageItem_2)
                        {
                            PlayerManager.PTR.m_iPlayerScore += 1000;
                        }
                        else
                        {
                            PlayerManager.PTR.m_iPlayerScore += 500;
                        }
                    }
                    m_bisLoop = false;
                }
            }
            else
            {
                m_bisLoop = false;
            }
            yield return null;
        }
        m_livyPos.Clear();
        m_bisIvyEnd = true;
    }

    /// <summary>
    /// Grows ivy by one cell and returns true when done. It collects uncovered ivy cells that have
    /// a plain, unnetted neighbour, picks one at random, picks one of its open sides at random, and
    /// turns that neighbour into ivy with an on clip. After a 0.5s wait it returns true. With no
    /// growable ivy it returns true in the same call.
    /// </summary>
    public bool IncIvyBlock(NormalBlock[,] map, BlockFrame[,] cover)
    {
        int tX, tY;
        int tXX, tYY;
        int iRandom = 0;
        int iBlock = 0;
        List<int> lRandIdx = new List<int>();

        if (m_iIvyStatus == 0)
        {
            for (tX = 0; tX < 8; tX++)
            {
                for (tY = 0; tY < 8; tY++)
                {
                    if (map[tX, tY].code.Equals("1201") && cover[tX, tY].code.Equals("-1"))   // 가시
                    {
                        m_livyincPos.Add(new Vector2(tX, tY));
                    }
                }
            }

            // Each ivy cell is tested in all four directions. An ivy at (0,0) with plain blocks at
            // (0,1) and (1,0) passes directions 2 and 3 and is listed twice.
            for (int i = 0; i < m_livyincPos.Count; i++)
            {
                tXX = (int)m_livyincPos[i].x;
                tYY = (int)m_livyincPos[i].y;
                FindIncIvy(map, new Vector2(tXX, tYY), 0);
                FindIncIvy(map, new Vector2(tXX, tYY), 1);
                FindIncIvy(map, new Vector2(tXX, tYY), 2);
                FindIncIvy(map, new Vector2(tXX, tYY), 3);
            }
            m_livyincPos.Clear();

            if (m_livyactPos.Count > 0)
            {
                m_iIvyStatus = 1;
            }
            else
            {
                m_bEndIvy = true;
            }
        }
        if (m_iIvyStatus == 1)
        {
            // The ivy cell is chosen at random from m_livyactPos.
            iRandom = UnityEngine.Random.Range(0, m_livyactPos.Count);
            tX = (int)m_livyactPos[iRandom].x;
            tY = (int)m_livyactPos[iRandom].y;

            // Tries the directions in random order without repeating one: 0 is y-1, 1 is x-1, 2 is
            // y+1, 3 is x+1. The loop finds a target because the chosen cell was listed only for a
            // direction that passed these same tests.
            while (true)
            {
                iBlock = UnityEngine.Random.Range(0, 4);
                if (!lRandIdx.Contains(iBlock))
                {
                    lRandIdx.Add(iBlock);
                    switch (iBlock)
                    {
                        case 0:
                            m_vIvyIncPos = new Vector2(tX, tY - 1);
                            break;
                        case 1:
                            m_vIvyIncPos = new Vector2(tX - 1, tY);
                            break;
                        case 2:
                            m_vIvyIncPos = new Vector2(tX, tY + 1);
                            break;
                        case 3:
                            m_vIvyIncPos = new Vector2(tX + 1, tY);
                            break;
                    }
                    tXX = (int)m_vIvyIncPos.x;
                    tYY = (int)m_vIvyIncPos.y;
                    if (0 <= tXX && tXX <= 7 && 0 <= tYY && tYY <= 7)
                    {
                        if (map[(int)m_vIvyIncPos.x, (int)m_vIvyIncPos.y].code.Contains("010") ||
                            map[(int)m_vIvyIncPos.x, (int)m_vIvyIncPos.y].code.Contains("110"))
                        {
                            if (!map[tXX, tYY].m_WrapBlock.code.Equals("0701"))
                            {
                                m_vIvyIncPos = new Vector2(tXX, tYY);
                                break;
                            }
                        }
                    }
                }
            }
            m_livyactPos.Clear();
            m_iIvyStatus = 2;
        }
        // The target's instance and data are replaced with ivy "1201".
        // CreateStage_PrefabInst_First then builds the prefab before the on clip plays on it.
        if (m_iIvyStatus == 2)
        {
            tXX = (int)m_vIvyIncPos.x;
            tYY = (int)m_vIvyIncPos.y;

            BlockManager.PTR.m_BlockInst.DeleteBlockInst(map, new Vector2(tXX, tYY));

            map[tXX, tYY].ResetAllData();
            map[tXX, tYY].SetBlockData(GameDataManager.PTR.GetBlockData("1201"));
            BlockManager.PTR.m_BlockInst.CreateStage_PrefabInst_First(map);
            map[tXX, tYY].PlayAnimation(AniType.SP_ANI, "effect_ivy_on");
            SoundManager.PTR.PlayOnceSound("ivy_on");
            m_iIvyStatus = 3;
        }
        // The 0.5s timer counts up across calls and is reset when the growth finishes.
        if (m_iIvyStatus == 3)
        {
            m_fivyTime += Time.deltaTime;
            if (m_fivyTime > 0.5f)
            {
                m_iIvyStatus = 4;
                m_bEndIvy = true;
            }
        }

        if (m_bEndIvy)
        {
            m_bEndIvy = false;
            m_fivyTime = 0.0f;
            m_iIvyStatus = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds pos to m_livyactPos when the neighbour in direction dir is on the board, is a plain
    /// "010" or mud "110" block, and has no net. The directions are 0 = y-1, 1 = x-1, 2 = y+1, 3 =
    /// x+1. The ivy cell is stored, not the neighbour.
    /// </summary>
    private void FindIncIvy(NormalBlock[,] map, Vector2 pos, int dir)
    {
        int posX = (int)pos.x;
        int posY = (int)pos.y;

        switch (dir)
        {
            case 0:
                if (posY > 0)
                {
                    if (map[posX, posY - 1].code.Contains("010") || map[posX, posY - 1].code.Contains("110"))
                    {
                        if (!map[posX, posY - 1].m_WrapBlock.code.Equals("0701"))
                        {
                            m_livyactPos.Add(new Vector2(posX, posY));
                        }
                    }
                }
                break;

            case 1:
                if (posX > 0)
                {
                    if (map[posX - 1, posY].code.Contains("010") || map[posX - 1, posY].code.Contains("110"))
                    {
                        if (!map[posX - 1, posY].m_WrapBlock.code.Equals("0701"))
                        {
                            m_livyactPos.Add(new Vector2(posX, posY));
                        }
                    }
                }
                break;

            case 2:
                if (posY < 7)
                {
                    if (map[posX, posY + 1].code.Contains("010") || map[posX, posY + 1].code.Contains("110"))
                    {
                        if (!map[posX, posY + 1].m_WrapBlock.code.Equals("0701"))
                        {
                            m_livyactPos.Add(new Vector2(posX, posY));
                        }
                    }
                }
                break;

            case 3:
                if (posX < 7)
                {
                    if (map[posX + 1, posY].code.Contains("010") || map[posX + 1, posY].code.Contains("110"))
                    {
                        if (!map[posX + 1, posY].m_WrapBlock.code.Equals("0701"))
                        {
                            m_livyactPos.Add(new Vector2(posX, posY));
                        }
                    }
                }
                break;
        }
    }
    #endregion
    #endregion

    #region [Cannon] 대포 장애물
    #region 대포
    /// <summary>
    /// Runs the cannons and returns true when done. Each queued cannon plays its fire clip and gets
    /// a distinct random target. After 0.35s a red projectile is launched from each cannon. It
    /// flies along a curve for about 0.67s, then the targets become red "0101" blocks and the lists
    /// are cleared. With no cannons it returns true in the first call.
    /// </summary>
    public bool ObsCannonBehavior(NormalBlock[,] map)
    {
        int tX, tY;

        if (m_iCannonStatus == 0)
        {
            if (m_lCannonPos.Count > 0)
            {
                BlockManager.PTR.e_Active |= eObsActive.CANNON;
                m_iCannonStatus = 2;
            }
            else
            {
                m_iCannonStatus = 1;
            }
        }

        if (m_iCannonStatus == 1)
        {
            m_bCannonRes = true;
        }

        if (m_iCannonStatus == 2)
        {
            // The first pass chooses targets and starts the clips. Later calls add time until
            // 0.35s has passed, then launch.
            if (!m_bcAni)
            {
                for (int i = 0; i < m_lCannonPos.Count; i++)
                {
                    tX = (int)m_lCannonPos[i].x;
                    tY = (int)m_lCannonPos[i].y;

                    map[tX, tY].SetAniLib("SpriteAni/ob_cannon");
                    map[tX, tY].PlayAnimation(AniType.SP_ANI, "ob_cannon_fire");
                    // Draws random cells until one is a plain or mud block, is not chosen already,
                    // is not red "0101" already, and has no net. tX and tY are reused for the draw
                    // once the cannon clip has started.
                    while (true)
                    {
                        tX = UnityEngine.Random.Range(0, 8);
                        tY = UnityEngine.Random.Range(0, 8);
                        if (map[tX, tY].code.Contains("010") || map[tX, tY].code.Contains("110"))
                        {
                            if (!m_lChgBlkPos.Contains(new Vector2(tX, tY))
                                && !map[tX, tY].code.Equals("0101")
                                && !map[tX, tY].m_WrapBlock.code.Equals("0701"))
                            {
                                m_lChgBlkPos.Add(new Vector2(tX, tY));
                                break;
                            }
                        }
                    }
                }
                m_bcAni = true;
            }
            else if (m_fCTime > 0.35f)
            {
                for (int i = 0; i < m_lCannonPos.Count; i++)
                {
                    // One pooled dummy per cannon, placed at the cannon's cell at z -50 with scale
                    // 1.2, playing the red block clip.
                    m_goDummy = m_Dummy.Spawn(m_goDummyParent.transform);
                    m_goDummy.transform.localPosition = Const.BLOCK_BPOS + new Vector3(m_lCannonPos[i].x * 76.0f, m_lCannonPos[i].y * -76.0f, -50.0f);
                    m_goDummy.transform.localScale = new Vector3(1.2f, 1.2f, 1);
                    m_goDummy.GetComponent<tk2dSpriteAnimator>().Library = Resources.Load("SpriteAni/Block_SA", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                    m_goDummy.GetComponent<tk2dSpriteAnimator>().Play("red_normal");
                    m_lCanDummy.Add(m_goDummy);
                }
                SoundManager.PTR.PlayOnceSound("cannon_shoot");
                m_bcAni = false;
                m_fCTime = 0.0f;
                m_iCannonStatus = 3;
            }
            else
            {
                m_fCTime += Time.deltaTime;
            }
        }
        if (m_iCannonStatus == 3)
        {
            // Time runs at 1.5 times speed, so the parameter reaches 1.0 after about 0.67s.
            m_fCTime += (Time.deltaTime * 1.5f);
            if (m_fCTime < 1.0f)
            {
                float fmX, fmY;
                Vector3 vStartPos;
                Vector3 vTargPos;
                Vector3 vCenPos;

                for (int i = 0; i < m_lCanDummy.Count; i++)
                {
                    vStartPos = Const.BLOCK_BPOS + new Vector3(m_lCannonPos[i].x * 76.0f, m_lCannonPos[i].y * -76.0f, -70.0f);
                    vTargPos = Const.BLOCK_BPOS + new Vector3(m_lChgBlkPos[i].x * 76.0f, m_lChgBlkPos[i].y * -76.0f, -70.0f);
                    // The control point sits halfway between the two cells in x and 150 units
                    // above the higher of them. From cell (0,0) to cell (4,2), the start is
                    // BLOCK_BPOS+(0,0), the target is BLOCK_BPOS+(304,-152) and the control point
                    // is BLOCK_BPOS+(152,150).
                    fmX = (vStartPos.x + vTargPos.x) * 0.5f;
                    if (vStartPos.y > vTargPos.y)
                    {
                        fmY = vStartPos.y + 150;
                    }
                    else
                    {
                        fmY = vTargPos.y + 150;
                    }

                    vCenPos = new Vector3(fmX, fmY, -70.0f);
                    m_lCanDummy[i].transform.localPosition = GameUtils.Bezier(vStartPos, vCenPos, vTargPos, m_fCTime);
                }
            }
            else
            {
                m_fCTime = 0.0f;
                m_iCannonStatus = 4;
            }
        }

        // Returns the dummies to the pool and recolours every target as a red block at scale 1.2.
        // Clearing all three lists keeps their indices lined up for the next firing.
        if (m_iCannonStatus == 4)
        {
            for (int i = 0; i < m_lCanDummy.Count; i++)
            {
                m_Dummy.DeSpawn(m_lCanDummy[i]);
            }

            for (int i = 0; i < m_lChgBlkPos.Count; i++)
            {
                tX = (int)m_lChgBlkPos[i].x;
                tY = (int)m_lChgBlkPos[i].y;

                map[tX, tY].SetBlockData(GameDataManager.PTR.GetBlockData("0101"));
                map[tX, tY].SetSpriteScale(new Vector3(1.2f, 1.2f, 1.0f));
                map[tX, tY].SetAniLib("spriteAni/Block_SA");
                map[tX, tY].SetSpriteAniClip("red_normal");
            }

            m_lCanDummy.Clear();
            m_lCannonPos.Clear();
            m_lChgBlkPos.Clear();
            m_iCannonStatus = 5;
        }

        if (m_iCannonStatus == 5)
        {
            m_bCannonRes = true;
        }

        if (m_bCannonRes)
        {
            m_bCannonRes = false;
            m_iCannonStatus = 0;
            return true;
        }

        return false;
    }
    #endregion
    #endregion

    #region [IcePepper] 고추 냉동 장애물
    #region 고추냉동
    /// <summary>
    /// Freezes the area around a pepper and returns true when done. If a "1401" cell is among
    /// DelStandPos, effects play on it and on its four neighbours. After 0.73s those cells get
    /// frame "0003". Cells whose map code is "0001" or "0000" are left out in both steps. With no
    /// pepper it returns true in the first call.
    /// </summary>
    public bool BehaviorIcePepper(NormalBlock[,] map, BlockFrame[,] frame)
    {
        if (m_iIPStatus == 0)
        {
            // Each pepper found lowers BlockManager.PTR.m_iCurrIPC by one. Only the last one found
            // becomes the target.
            for (int i = 0; i < BlockManager.PTR.m_BlockCombo.DelStandPos.Count; i++)
            {
                int tX = (int)BlockManager.PTR.m_BlockCombo.DelStandPos[i].x;
                int tY = (int)BlockManager.PTR.m_BlockCombo.DelStandPos[i].y;
                if (map[tX, tY].code.Equals("1401"))
                {
                    TarX = tX;
                    TarY = tY;
                    m_bisIPTry = true;
                    BlockManager.PTR.m_iCurrIPC--;
                }
            }
            if (m_bisIPTry)
            {
                m_iIPStatus = 1;
            }
            else
            {
                m_iIPStatus = 3;
            }
        }

        if (m_iIPStatus == 1)
        {
            if (!(map[TarX, TarY].code.Equals("0001") || map[TarX, TarY].code.Equals("0000")))
            {
                Vector3 v = Const.BLOCK_BPOS + new Vector3(TarX * 76.0f, TarY * -76.0f, -5.0f);
                EffectManager.PTR.CreateEffectSA("ob_gem",v, Vector3.zero, "ob_gem_eff");
                SoundManager.PTR.PlayOnceSound("pearl");
            }            
            // Each neighbour is bounds-checked first: x+1 and y+1 must stay at 7 or less, and x-1
            // and y-1 at 0 or more.
            if (TarX + 1 <= 7 && !(map[TarX + 1, TarY].code.Equals("0001") || map[TarX + 1, TarY].code.Equals("0000")))
            {
                Vector3 v = Const.BLOCK_BPOS + new Vector3((TarX + 1) * 76.0f, TarY * -76.0f, -5.0f);
                EffectManager.PTR.CreateEffectSA("ob_gem", v, Vector3.zero, "ob_gem_eff");
                SoundManager.PTR.PlayOnceSound("pearl");
            }
            if (TarY + 1 <= 7 && !(map[TarX, TarY + 1].code.Equals("0001") || map[TarX, TarY + 1].code.Equals("0000")))
            {
                Vector3 v = Const.BLOCK_BPOS + new Vector3(TarX * 76.0f, (TarY + 1) * -76.0f, -5.0f);
                EffectManager.PTR.CreateEffectSA("ob_gem", v, Vector3.zero, "ob_gem_eff");
                SoundManager.PTR.PlayOnceSound("pearl");
            }
            if (TarX - 1 >= 0 && !(map[TarX - 1, TarY].code.Equals("0001") || map[TarX - 1, TarY].code.Equals("0000")))
            {
                Vector3 v = Const.BLOCK_BPOS + new Vector3((TarX - 1) * 76.0f, TarY * -76.0f, -5.0f);
                EffectManager.PTR.CreateEffectSA("ob_gem", v, Vector3.zero, "ob_gem_eff");
                SoundManager.PTR.PlayOnceSound("pearl");
            }
            if (TarY - 1 >= 0 && !(map[TarX, TarY - 1].code.Equals("0001") || map[TarX, TarY - 1].code.Equals("0000")))
            {
                Vector3 v = Const.BLOCK_BPOS + new Vector3(TarX * 76.0f, (TarY - 1) * -76.0f, -5.0f);
                EffectManager.PTR.CreateEffectSA("ob_gem", v, Vector3.zero, "ob_gem_eff");
                SoundManager.PTR.PlayOnceSound("pearl");
            }
            m_iIPStatus = 2;
        }

        if (m_iIPStatus == 2)
        {
            m_fIPTime += Time.deltaTime;
            if (m_fIPTime > 0.73f)
            {
                
                // For each cell, the frame instance is deleted, the frame data reset to "0003" and
                // a new instance created. The same code tests as the effect step decide which
                // cells are included.
                if (!(map[TarX, TarY].code.Equals("0001") || map[TarX, TarY].code.Equals("0000")))
                {
                    BlockManager.PTR.m_BlockInst.DeleteStage_FrameInst_Once(frame, new Vector2(TarX, TarY));
                    frame[TarX, TarY].ResetBlockData();
                    frame[TarX, TarY].SetBlock((CBlock)GameDataManager.PTR.GetFrameData("0003"));
                    BlockManager.PTR.m_BlockInst.CreateStage_FrameInst_Once(frame, new Vector2(TarX, TarY));
                }
                
                if (TarX + 1 <= 7 && !(map[TarX + 1, TarY].code.Equals("0001") || map[TarX + 1, TarY].code.Equals("0000")))
                {
                    BlockManager.PTR.m_BlockInst.DeleteStage_FrameInst_Once(frame, new Vector2(TarX + 1, TarY));
                    frame[TarX + 1, TarY].ResetBlockData();
                    frame[TarX + 1, TarY].SetBlock((CBlock)GameDataManager.PTR.GetFrameData("0003"));
                    BlockManager.PTR.m_BlockInst.CreateStage_FrameInst_Once(frame, new Vector2(TarX + 1, TarY));
                }
                if (TarY + 1 <= 7 && !(map[TarX, TarY + 1].code.Equals("0001") || map[TarX, TarY + 1].code.Equals("0000")))
                {
                    BlockManager.PTR.m_BlockInst.DeleteStage_FrameInst_Once(frame, new Vector2(TarX, TarY + 1));
                    frame[TarX, TarY + 1].ResetBlockData();
                    frame[TarX, TarY + 1].SetBlock((CBlock)GameDataManager.PTR.GetFrameData("0003"));
                    BlockManager.PTR.m_BlockInst.CreateStage_FrameInst_Once(frame, new Vector2(TarX, TarY + 1));
                }
                if (TarX - 1 >= 0 && !(map[TarX - 1, TarY].code.Equals("0001") || map[TarX - 1, TarY].code.Equals("0000")))
                {
                    
                    BlockManager.PTR.m_BlockInst.DeleteStage_FrameInst_Once(frame, new Vector2(TarX - 1, TarY));
                    frame[TarX - 1, TarY].ResetBlockData();
                    frame[TarX - 1, TarY].SetBlock((CBlock)GameDataManager.PTR.GetFrameData("0003"));
                    BlockManager.PTR.m_BlockInst.CreateStage_FrameInst_Once(frame, new Vector2(TarX - 1, TarY));
                }
                if (TarY - 1 >= 0 && !(map[TarX, TarY - 1].code.Equals("0001") || map[TarX, TarY - 1].code.Equals("0000")))
                {
                    BlockManager.PTR.m_BlockInst.DeleteStage_FrameInst_Once(frame, new Vector2(TarX, TarY - 1));
                    frame[TarX, TarY - 1].ResetBlockData();
                    frame[TarX, TarY - 1].SetBlock((CBlock)GameDataManager.PTR.GetFrameData("0003"));
                    BlockManager.PTR.m_BlockInst.CreateStage_FrameInst_Once(frame, new Vector2(TarX, TarY - 1));
                }
                m_iIPStatus = 3;
            }
        }

        if (m_iIPStatus == 3)
        {
            m_bisIcePepper = true;
        }

        if (m_bisIcePepper)
        {
            m_fIPTime = 0.0f;
            m_iIPStatus = 0;
            m_bisIPTry = false;
            m_bisIcePepper = false;
            return true;
        }
        return false;
    }
    #endregion
    #endregion

    #region [Bomb] 시한폭탄 장애물
    #region 시한폭탄
    /// <summary>
    /// Moves each bomb in m_lRBomb one stage. A lit bomb (status 1) becomes ticking (2) and raises
    /// the BOMB active bit; an idle one (0) becomes lit (1). The ticking pass runs first so a bomb
    /// lit in this call is not armed in the same call. j is the column and i the row. The list is
    /// emptied at the end.
    /// </summary>
    public void SetBombStatus(NormalBlock[,] map)
    {
        if (m_lRBomb.Count <= 0)
        {
            return;
        }
        for (int j = 0; j < 8; j++)
        {
            for (int i = 0; i < 8; i++)
            {
                if (map[j, i].code.Equals("1601") && m_lRBomb.Contains(new Vector2(j, i)) && map[j, i].m_iBStatus == 1)
                {
                    map[j, i].m_iBStatus = 2;
                    map[j, i].SetAniLib("SpriteAni/ob_bomb");
                    map[j, i].PlayAnimation(AniType.SP_ANI, "tictoc_bomb");
                    BlockManager.PTR.e_Active |= eObsActive.BOMB;
                }
            }
        }

        for (int j = 0; j < 8; j++)
        {
            for (int i = 0; i < 8; i++)
            {
                if (map[j, i].code.Equals("1601") && m_lRBomb.Contains(new Vector2(j, i)) && map[j, i].m_iBStatus == 0)
                {
                    map[j, i].m_iBStatus = 1;
                    map[j, i].SetAniLib("SpriteAni/ob_bomb");
                    map[j, i].PlayAnimation(AniType.SP_ANI, "fire_bomb");
                    SoundManager.PTR.PlayOnceSound("bomb_1");
                }
            }
        }
        m_lRBomb.Clear();
    }
    /// <summary>
    /// Detonates every ticking bomb and returns true when done. Each one counts toward its goal, is
    /// removed from the board and launches two projectiles at distinct random cells. When they
    /// land, each hit is passed to the matching obstacle list or action. With no ticking bombs it
    /// returns false once and true on the next call.
    /// </summary>
    public bool ObsBombBehavior(NormalBlock[,] map, BlockFrame[,] cover)
    {
        int tX, tY;

        if (m_iBombStatus == 0)
        {
            for (int i = 0; i < 8; i++)         // 가로
            {
                for (int j = 0; j < 8; j++)     // 세로
                {
                    if (map[i, j].code.Equals("1601") && map[i, j].m_iBStatus == 2)
                    {
                        for (int k = 0; k < GameDataManager.PTR.GOALBLOCK.Count; k++)
                        {
                            if (GameDataManager.PTR.GOALBLOCK[k].BlockID == map[i, j].code)
                            {
                                m_ClearData = GameDataManager.PTR.GOALBLOCK[k];
                                // Adds one to the current count of each goal entry whose ID
                                // matches the bomb code.
                                m_ClearData.m_iCurrCnt++;
                                GameDataManager.PTR.GOALBLOCK[k] = m_ClearData;
                            }
                        }
                        UIManager.PTR.SetGoalBlockLabel();

                        // On levels above 400 each detonation lowers BlockManager.PTR.m_iCurrBC by
                        // one.
                        if (PlayerManager.PTR.m_iClickLevel > 400)
                        {
                            BlockManager.PTR.m_iCurrBC--;
                        }

                        BlockManager.PTR.m_BlockInst.DeleteBlockInst(map, new Vector2(i, j));
                        map[i, j].ResetAllData();
                        GameObject go = null;
                        // Two dummies are spawned per bomb, and the bomb cell is recorded once for
                        // each. Two bombs give four dummies and four targets.
                        for (int k = 0; k < 2; k++)
                        {
                            go = m_Dummy.Spawn(m_goDummyParent.transform);
                            go.transform.localPosition = Const.BLOCK_BPOS + new Vector3(i * 76.0f, j * -76.0f, -30.0f);
                            go.transform.localScale = new Vector3(1.2f, 1.2f, 1);
                            go.GetComponent<tk2dSpriteAnimator>().Library = Resources.Load("SpriteAni/ob_bomb", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                            go.GetComponent<tk2dSpriteAnimator>().Play("normal_bomb");
                            m_goBombDummy.Add(go);
                            m_lBombOPos.Add(new Vector2(i, j));
                        }
                    }
                }
            }
            if (m_goBombDummy.Count <= 0)
            {
                m_iBombStatus = 4;
                return false;
            }
            else
            {
                int iCount = 0;
                // Draws distinct random cells, leaving out barrels, cannons, other bombs and the
                // other listed codes, until every dummy has a target. The loop relies on there
                // being that many eligible cells.
                while (iCount < m_goBombDummy.Count)
                {
                    tX = UnityEngine.Random.Range(0, 8);
                    tY = UnityEngine.Random.Range(0, 8);
                    if (!map[tX, tY].code.Equals("0401") 
                        && !map[tX, tY].code.Equals("1301")
                        && !map[tX, tY].code.Equals("1601")
                        && !map[tX, tY].code.Equals("-1")
                        && !map[tX, tY].code.Equals("0000")
                        && !map[tX, tY].code.Equals("0001")
                        && !map[tX, tY].code.Equals("6001")
                        && !map[tX, tY].code.Equals("6002")
                        && !map[tX, tY].code.Equals("6003")
                        && !map[tX, tY].code.Equals("0802")
                        && !map[tX, tY].code.Equals("1503")
                        && !m_lBombTPos.Contains(new Vector2(tX, tY)))
                    {
                        m_lBombTPos.Add(new Vector2(tX, tY));
                        iCount++;
                    }
                }
            }
            if (m_goBombDummy.Count > 0)
            {
                m_iBombStatus = 1;
            }
            else
            {
                m_iBombStatus = 3;
            }
        }

        if (m_iBombStatus == 1)
        {
            // Flies the projectiles along the same curve as the cannon shots, at 1.5 times speed,
            // for about 0.67s.
            m_fBTime += (Time.deltaTime * 1.5f);
            if (m_fBTime < 1.0f)
            {
                float fmX, fmY;
                Vector3 vStartPos;
                Vector3 vTargPos;
                Vector3 vCenPos;

                for (int i = 0; i < m_goBombDummy.Count; i++)
                {
                    vStartPos = Const.BLOCK_BPOS + new Vector3(m_lBombOPos[i].x * 76.0f, m_lBombOPos[i].y * -76.0f, -70.0f);
                    vTargPos = Const.BLOCK_BPOS + new Vector3(m_lBombTPos[i].x * 76.0f, m_lBombTPos[i].y * -76.0f, -70.0f);
                    fmX = (vStartPos.x + vTargPos.x) * 0.5f;
                    if (vStartPos.y > vTargPos.y)
                    {
                        fmY = vStartPos.y + 150;
                    }
                    else
                    {
                        fmY = vTargPos.y + 150;
                    }

                    vCenPos = new Vector3(fmX, fmY, -70.0f);
                    m_goBombDummy[i].transform.localPosition = GameUtils.Bezier(vStartPos, vCenPos, vTargPos, m_fBTime);
                }
            }
            else
            {
                m_fBTime = 0.0f;
                m_iBombStatus = 2;
            }
        }

        if (m_iBombStatus == 2)
        {
            m_fBTime += Time.deltaTime;
            if (!m_bExplo)
            {
                for (int i = 0; i < m_goBombDummy.Count; i++)
                {
                    m_goBombDummy[i].GetComponent<tk2dSpriteAnimator>().Library = Resources.Load("SpriteAni/ob_bomb", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                    m_goBombDummy[i].GetComponent<tk2dSpriteAnimator>().Play("explosive_bomb");
                }
                SoundManager.PTR.PlayOnceSound("bomb_2");
                m_bExplo = true;
            }
            // After 0.4s of the explosion clip the dummies go back to the pool and the flag is
            // reset for the next detonation.
            if (m_fBTime > 0.40f)
            {
                for (int i = 0; i < m_goBombDummy.Count; i++)
                {
                    m_Dummy.DeSpawn(m_goBombDummy[i]);
                }

                m_goBombDummy.Clear();
                m_fBTime = 0.0f;
                m_bExplo = false;
                m_iBombStatus = 3;
            }
        }

        // Each landing cell is handled by what it holds, tested in order. Cover "0004" queues fog.
        // A net queues the net and the wrap delete. A plain or mud block is marked m_bItem and
        // queued for clearing. Rock, shell and ivy are queued for their behaviors. "0801" becomes
        // "0802", "1501" becomes "1502" and "1502" becomes "1503". A pepper is queued for
        // clearing, a pig is stunned, and a boss takes 1 damage.
        if (m_iBombStatus == 3)
        {
            for (int i = 0; i < m_lBombTPos.Count; i++)
            {
                tX = (int)m_lBombTPos[i].x;
                tY = (int)m_lBombTPos[i].y;

                if (cover[tX,tY].code.Equals("0004"))
                {
                    m_lFogPos.Add(new Vector2(tX, tY));
                }
                else if (map[tX, tY].m_WrapBlock.code.Equals("0701"))                           // 그물
                {
                    m_lNetPos.Add(new Vector2(tX, tY));
                    BlockManager.PTR.m_BlockCheck.m_lWrapDelBlock.Add(new Vector2(tX, tY));
                    continue;
                }
                else if (map[tX, tY].code.Contains("010") || map[tX, tY].code.Contains("110"))  // 일반블록
                {
                    map[tX, tY].m_bItem = true;
                    BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Add(new Vector2(tX, tY));
                }
                else if (map[tX, tY].code.Equals("0501"))                                       // 바위
                {
                    m_lRockPos.Add(new Vector2(tX, tY));
                }
                else if (map[tX, tY].code.Equals("0601") || map[tX, tY].code.Equals("0602"))    // 앵무조개
                {
                    m_lNauPos.Add(new Vector2(tX, tY));
                }
                else if (map[tX, tY].code.Equals("0801"))
                {
                    map[tX, tY].PlayAnimation(AniType.SP_ANI, "change_silver01");
                    map[tX, tY].SetBlockData(GameDataManager.PTR.GetBlockData("0802"));
                }
                else if (map[tX, tY].code.Equals("1501"))
                {
                    map[tX, tY].PlayAnimation(AniType.SP_ANI, "change_gold01");
                    map[tX, tY].SetBlockData(GameDataManager.PTR.GetBlockData("1502"));
                }
                else if (map[tX, tY].code.Equals("1502"))
                {
                    map[tX, tY].PlayAnimation(AniType.SP_ANI, "change_gold02");
                    map[tX, tY].SetBlockData(GameDataManager.PTR.GetBlockData("1503"));
                }
                else if (map[tX, tY].code.Equals("1201"))
                {
                    m_livyPos.Add(new Vector2(tX, tY));
                }
                else if (map[tX, tY].code.Equals("1401"))                                       // 고추 냉동 장애물
                {
                    BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Add(new Vector2(tX, tY));
                }
                else if (map[tX, tY].code.Equals("0201"))                                       // 돼지
                {
                    StunPig(map);
                }
                else if (map[tX, tY].code.Equals("7002"))
                {
                    HitBigPig(1);
                    m_iAtkMet = 3;
                }
                else if (map[tX, tY].code.Equals("7001"))
                {
                    HitBigPig(1);
                    m_iAtkMet = 3;
                }
            }
            m_iBombStatus = 4;
        }

        // Empties the position lists so the next detonation starts with aligned indices.
        if (m_iBombStatus == 4)
        {
            m_lBombPos.Clear();
            m_lBombTPos.Clear();
            m_lBombOPos.Clear();

            m_iBombStatus = 0;
            return true;
        }
        return false;
    }
    #endregion
    #endregion

    #region [Pig_Boss] 보스 돼지
    /// <summary>
    /// Finds a cell whose code contains "700" and that has a prefab. It caches the cell, the BigPig
    /// animation, the progress bar and the two HP labels, and plays the red idle clip for "7001" or
    /// the blue one otherwise. HP comes from the first goal entry among the first four whose ID
    /// contains "700"; max and remaining both start at its goal count. The HP labels are written
    /// through the cached references, so a boss prefab must be found first.
    /// </summary>
    public void SetBossPigData(NormalBlock[,] map)
    {
        Transform u_pTransform = null;

        for (int x = 0; x < 8; x++)
        {
            // Rows are scanned from 7 down to 0 inside each column, and a later match replaces an
            // earlier one.
            for (int y = 7; y >= 0; y--)
            {
                if (map[x, y].code.Contains("700") && null != map[x, y].m_goPrefab)
                {
                    m_iBossX = x;
                    m_iBossY = y;
                    u_pTransform = map[x, y].m_goPrefab.transform;
                    m_BigPigAni = u_pTransform.FindChild("BigPig").GetComponent<Animation>();
                    m_PigPro = u_pTransform.FindChild("Progress").GetComponent<tk2dUIProgressBar>();
                    m_PigHpMax = u_pTransform.FindChild("Progress").FindChild("B_Pig_Max").GetComponent<tk2dTextMesh>();
                    m_PigHpMin = u_pTransform.FindChild("Progress").FindChild("B_Pig_Min").GetComponent<tk2dTextMesh>();
                    if (map[x, y].code.Equals("7001"))
                    {                        
                        m_BigPigAni.Play("default_red_big");
                    }
                    else
                    {
                        m_BigPigAni.Play("default_blue_big");
                    }
                }
            }
        }

        int iCount = GameDataManager.PTR.GOALBLOCK.Count;
        for (int i = 0; i < 4; i++)
        {
            if (iCount > i)
            {
                if (GameDataManager.PTR.GOALBLOCK[i].BlockID.Contains("700"))
                {
                    m_iPigMax = GameDataManager.PTR.GOALBLOCK[i].m_iGoalCnt;
                    m_iPigMin = m_iPigMax;
                    m_PigHpMax.text = m_iPigMax.ToString();
                    m_PigHpMin.text = m_iPigMin.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Stores the damage for the next BigPigBehavior run. It replaces any pending value rather than
    /// adding to it.
    /// </summary>
    public void HitBigPig(int atk)
    {
        m_iAttack = atk;
    }

    /// <summary>
    /// Applies the pending damage and returns true when done. With no pending damage it sets
    /// m_iBPDir to 1 and returns true at once. Otherwise it lowers HP with a floor of 0, updates
    /// the labels, the progress bar and both boss goals to max-min, and plays a stun or hide clip.
    /// It then waits 1s if the boss survived or 0.55s if defeated. A defeat destroys the boss,
    /// resets its 2x2 cells and clears the BIGPIG check bit.
    /// </summary>
    public bool BigPigBehavior(NormalBlock[,] map)
    {
        if (m_iAttack <= 0)
        {
            m_iBPDir = 1;
            m_iAtkMet = 0;
            return true;
        }
        else
        {
            if (m_iBPStatus == 0)
            {
                // HP is clamped at 0. With 2 HP left and 5 damage, the result is 0, not -3.
                if (m_iPigMin - m_iAttack > 0)
                {
                    m_iPigMin -= m_iAttack;
                }
                else
                {
                    m_iPigMin = 0;
                }
                m_PigHpMin.text = m_iPigMin.ToString();
                m_PigPro.Value = (float)(m_iPigMin) / m_iPigMax;
                if (m_iPigMin > 0)
                {                    
                    if (map[m_iBossX, m_iBossY].code.Equals("7001"))
                    {
                        m_BigPigAni.Play("stun_red_big");
                    }
                    else
                    {
                        m_BigPigAni.Play("stun_blue_big");
                    }
                }
                else
                {
                    if (map[m_iBossX, m_iBossY].code.Equals("7001"))
                    {
                        m_BigPigAni.Play("hide_red_big");
                    }
                    else
                    {
                        m_BigPigAni.Play("hide_blue_big");
                    }                    
                }
                // The goal counts for both "7001" and "7002" are set to the damage dealt, for
                // example 10-7 = 3.
                for (int i = 0; i < GameDataManager.PTR.GOALBLOCK.Count; i++)
                {
                    if (GameDataManager.PTR.GOALBLOCK[i].BlockID.Equals("7001"))
                    {
                        m_ClearData = GameDataManager.PTR.GOALBLOCK[i];
                        m_ClearData.m_iCurrCnt = m_iPigMax - m_iPigMin;
                        GameDataManager.PTR.GOALBLOCK[i] = m_ClearData;
                    }
                    else if (GameDataManager.PTR.GOALBLOCK[i].BlockID.Equals("7002"))
                    {
                        m_ClearData = GameDataManager.PTR.GOALBLOCK[i];
                        m_ClearData.m_iCurrCnt = m_iPigMax - m_iPigMin;
                        GameDataManager.PTR.GOALBLOCK[i] = m_ClearData;
                    }
                }
                UIManager.PTR.SetGoalBlockLabel();

                m_iBPStatus = 1;
            }

            if (m_iBPStatus == 1)
            {
                m_fBPTime += Time.deltaTime;
                if (m_iPigMin > 0)
                {
                    if (m_fBPTime > 1)
                    {
                        m_fBPTime = 0.0f;
                        m_iBPStatus = 2;
                    }
                }
                else
                {
                    if (m_fBPTime > 0.55f)
                    {
                        m_fBPTime = 0.0f;
                        m_iBPStatus = 2;
                    }
                }
            }

            if (m_iBPStatus == 2)
            {
                if (m_iPigMin > 0)
                {                    
                    if (map[m_iBossX, m_iBossY].code.Equals("7001"))
                    {
                        m_BigPigAni.Play("default_red_big");
                    }
                    else
                    {
                        m_BigPigAni.Play("default_blue_big");
                    }                    
                    // In both outcomes m_bItemUse is set on the item handler, and m_iBPDir records
                    // the result: 1 survived, 2 defeated.
                    BlockManager.PTR.m_BlockItem.m_bItemUse = true;
                    m_iBPStatus = 3;
                    m_iBPDir = 1;
                }
                else
                {
                    if (map[m_iBossX, m_iBossY].code.Equals("7001"))
                    {
                        m_BigPigAni.Play("hide_red_big");
                    }
                    else
                    {
                        m_BigPigAni.Play("hide_blue_big");
                    }                    
                    UnityEngine.Object.Destroy(map[m_iBossX, m_iBossY].m_goPrefab);
                    map[m_iBossX, m_iBossY].ResetAllData();
                    // The boss covers 2x2 cells with its cached cell as the corner, so all four
                    // cells are reset.
                    map[m_iBossX + 1, m_iBossY].ResetAllData();
                    map[m_iBossX, m_iBossY + 1].ResetAllData();
                    map[m_iBossX + 1, m_iBossY + 1].ResetAllData();
                    BlockManager.PTR.e_Check &= ~eObsActive.BIGPIG;
                    BlockManager.PTR.m_BlockItem.m_bItemUse = true;
                    m_iBPStatus = 3;
                    m_iBPDir = 2;
                }
            }
            if (m_iBPStatus == 3)
            {
                m_iAttack = 0;
                m_iBPStatus = 0;
                return true;
            }
        }
        return false;
    }
    #endregion [Pig_Boss]

    #region [Fog] 안개 장애물
    /// <summary>
    /// Clears the covers listed in m_lFogPos and returns true when done. Each cover plays its clip;
    /// after 0.6s its instance is deleted and its data reset. The list is emptied at the end. With
    /// an empty list it returns true in the first call.
    /// </summary>
    public bool ObsFogBehavior(BlockFrame[,] Cover)
    {
        int tX;
        int tY;

        if (m_iFogStatus == 0)
        {
            if (m_lFogPos.Count > 0)
            {
                m_iFogStatus = 1;
            }
            else
            {
                m_iFogStatus = 4;
            }
        }

        if (m_iFogStatus == 1)
        {
            for (int i = 0; i < m_lFogPos.Count; i++)
            {
                tX = (int)m_lFogPos[i].x;
                tY = (int)m_lFogPos[i].y;
                Cover[tX, tY].PlayAnimation(AniType.SP_ANI, "ob_fog_bomb");
            }
            m_iFogStatus = 2;
        }
        
        if (m_iFogStatus == 2)
        {
            // The timer is checked before it is increased, so the wait ends on the first call
            // after more than 0.6s has built up.
            if (m_fFogTime > 0.6f)
            {
                m_fFogTime = 0.0f;
                m_iFogStatus = 3;
            }
            else
            {
                m_fFogTime += Time.deltaTime;
            }
        }

        if (m_iFogStatus == 3)
        {
            for (int i = 0; i < m_lFogPos.Count; i++)
            {
                tX = (int)m_lFogPos[i].x;
                tY = (int)m_lFogPos[i].y;
                BlockManager.PTR.m_BlockInst.DeleteStage_CoverInst_Once(Cover, new Vector2(tX, tY));
                Cover[tX, tY].ResetBlockData();
            }
            m_iFogStatus = 4;
        }

        // Clearing the list here lets ReadyToActiveObs and the bomb behavior refill it for the
        // next step.
        if (m_iFogStatus == 4)
        {
            m_iFogStatus = 0;
            m_lFogPos.Clear();
            return true;
        }
        return false;
    }
    #endregion
}
