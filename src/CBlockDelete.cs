/*
 * Removes matched blocks from an 8×8 board of NormalBlock cells with visuals. It spawns pooled
 * "Block_Dummy" sprites at removed cells, plays a tk2d animation on each, and moves them toward
 * goal icons ("GB_Img1" to "GB_Img4") or board positions before returning them to the pool.
 * DeleteBlock fills the shared lists m_LD_Block, m_LDelMovePos and m_lDelIdx and the counter
 * m_iFlag; the MoveDummyBlock coroutine copies and drains them, so DeleteBlock has to run first.
 * DeleteSilverGold and Feast_Del_Block are called once per frame and return true when their
 * sequence is over; MoveSilverGold, a HOTween completion callback, counts finished tweens for
 * DeleteSilverGold. Init must run before any of these, because it looks up the pool and parent
 * object and creates the feast lists.
 */
using Holoville.HOTween;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Core;

/// <summary>
/// Every list, counter and status field is per instance, so the same instance has to serve
/// DeleteBlock and the coroutine that animates its result, and the per-frame routines across the
/// frames of one sequence.
/// </summary>
public class CBlockDelete
{
    /// <summary>
    ///  블록을 삭제하는 시간의 GAP
    /// </summary>
    float m_fTimeInterval = 0.4f; // 씬마다 블록을 삭제해나가는 시간의 GAP을 조정합니다.

    /// <summary>
    /// 블록이 파괴될때 공중에 솟오르는 블럭들
    /// </summary>
    List<UnityEngine.Vector3> m_LDelMovePos = new List<UnityEngine.Vector3>();
    /// <summary>
    /// Dummies that DeleteBlock queues for flight, for goal blocks and wrap effects alike. Entry i
    /// flies to m_LDelMovePos[i], so the two lists are always appended together and must stay the
    /// same length.
    /// </summary>
    List<GameObject> m_LD_Block = new List<GameObject>();


    /// <summary>
    /// Targets for the silver/gold dummies, matched to m_LSGD_Block by index. DeleteSilverGold uses
    /// them as tween targets and MoveSilverGoldDummyBlock uses them as lerp targets; each method
    /// clears both lists when it finishes.
    /// </summary>
    List<UnityEngine.Vector3> m_LSGDelMovePos = new List<UnityEngine.Vector3>();
    /// <summary>
    /// Silver/gold dummies, shared by DeleteSilverGold and MoveSilverGoldDummyBlock. The two must
    /// not run interleaved, because both append here and both clear the list.
    /// </summary>
    List<GameObject> m_LSGD_Block = new List<GameObject>();

    /// <summary>
    /// 은,금 블록 풀링용
    /// </summary>
    Pool m_PBlockDummy;

    /// <summary>
    ///  NGO상태의 블럭들 (0101 ~ 0106 , 1101 ~ 1106, 0501)
    /// </summary>
    List<GameObject> m_NGO_Block = new List<GameObject>();
    /// <summary>
    /// Board cells that already have a non-goal dummy in m_NGO_Block, kept in step with that list.
    /// DeleteBlock checks this list so a cell never gets a second dummy while the first is still
    /// held, and ResetNGOBlock empties both lists together.
    /// </summary>
    List<UnityEngine.Vector2> m_NGO_Pos = new List<UnityEngine.Vector2>();

    /// <summary>
    /// Feast_Del_Block launch gate. While false, the next call picks and launches one cell; the
    /// pick sets it true, and it drops back to false when m_fFeastTime reaches m_fTimeInterval.
    /// </summary>
    bool m_bisFirst;
    /// <summary>
    /// Set once Feast_Del_Block has scanned the board into m_FeastDel. Both feast exits set it back
    /// to false, so the next feast rescans a fresh board.
    /// </summary>
    bool m_bisFFirst;

    /// <summary>
    /// Stand positions of silver/gold connections, collected in stage 0 of DeleteSilverGold. Stage
    /// 1 removes the other cells of those connections but skips these, so the blocks that stay are
    /// the ones promoted in stage 4.
    /// </summary>
    List<UnityEngine.Vector2> DontDelPos = new List<UnityEngine.Vector2>();

    /// <summary>
    /// Positions in m_LD_Block of wrap-effect dummies. MoveDummyBlock destroys these on arrival
    /// instead of despawning them, and plays no "point" sound for them.
    /// </summary>
    List<int> m_lDelIdx = new List<int>();

    /// <summary>
    /// Goal-block cells found by the feast scan: their code equals a goal ID and contains "010",
    /// and their wrap code does not contain "070".
    /// </summary>
    List<Vector2> m_FeastDel;
    /// <summary>
    /// Cells already launched toward their goal icon during the feast. Each cell enters this list
    /// once, and each entry costs one move.
    /// </summary>
    List<Vector2> m_FeastMoveBlock;
    /// <summary>
    /// Indices into m_FeastMoveBlock whose block has arrived and been removed. The feast ends when
    /// this list is as long as m_FeastMoveBlock.
    /// </summary>
    List<int> m_iTemp;
    /// <summary>
    /// Indices into m_FeastDel already drawn at random, so the feast picks each cell at most once.
    /// </summary>
    List<int> m_iTemp2;

    /// <summary>
    /// Seconds accumulated since the last feast launch. With m_fTimeInterval at 0.4 and 60 frames
    /// per second, a new cell is launched roughly every 25 frames.
    /// </summary>
    float m_fFeastTime;
    /// <summary>
    /// Each lerp loop sets the dummy's z to this value every frame before moving it, and the
    /// targets carry the same z, so only x and y actually travel.
    /// </summary>
    float m_fDMPZ = -75f; // 더미블럭들의 Z 높이값입니다.
    /// <summary>
    /// Number of dummies DeleteBlock has queued for flight in m_LD_Block. MoveDummyBlock takes this
    /// as the number of arrivals to wait for, then resets it to 0.
    /// </summary>
    int m_iFlag;

    /// <summary>
    /// Step of DeleteSilverGold: 0 gathers dummies, 1 removes cells and starts tweens, 2 waits for
    /// the tweens, 3 despawns, 4 promotes the stand blocks, 5 waits 0.6 s, 6 finishes and returns
    /// to 0.
    /// </summary>
    int m_iSGStatus;
    /// <summary>
    /// Tweens completed so far, raised by MoveSilverGold. Stage 2 compares it with
    /// m_LSGD_Block.Count and resets it to 0 when it moves on to stage 3.
    /// </summary>
    int m_iSGCnt;

    /// <summary>
    /// Scene object named "UseObsBlock", found in Init. Every Spawn call in this class passes its
    /// transform as the parent of the new dummy.
    /// </summary>
    GameObject m_goParent;

    /// <summary>
    /// DeleteComboText dequeues and destroys the oldest object in this queue.
    /// </summary>
    Queue<GameObject> m_lCTGO = new Queue<GameObject>();
    /// <summary>
    /// 은,금 블록 새로찍기용
    /// </summary>
    float m_sgTime;

    #region - 생성자 / 소멸자 -
    // ----------------------------------------------------------------
    /// <summary>
    /// 생성자
    /// </summary>
    // ----------------------------------------------------------------
    public CBlockDelete()
    {

    }



    // ----------------------------------------------------------------
    /// <summary>
    /// 소멸자
    /// </summary>
    // ----------------------------------------------------------------
    ~CBlockDelete()
    {

    }
	#endregion

	//==========================================================================
	/// <summary>
	/// 초기설정
	/// </summary>
	/// <returns></returns>
	//--------------------------------------------------------------------------
	public void Init()
	{
        // These four lists are created only here and not where they are declared, so Init has to
        // run before Feast_Del_Block touches them.
        m_FeastDel = new List<Vector2>();
        m_FeastMoveBlock = new List<Vector2>();
        m_iTemp = new List<int>();
        m_iTemp2 = new List<int>();
        // Every Spawn and DeSpawn in this class goes through this pool. The key "Block_Dummy" has
        // to be present in MainPool when Init runs.
        m_PBlockDummy = MainPool.Pools.ObjPool["Block_Dummy"];
        // GameObject.Find returns only active objects, so "UseObsBlock" must be active when Init
        // runs; otherwise m_goParent is null and the first Spawn call fails.
        m_goParent = GameObject.Find("UseObsBlock");	// 염소먹는블럭 parent
	}


    //==========================================================================
    /// <summary>
    /// 스테이지 종료됐을때 스테이지정보를 다지운다.
    /// </summary>
    /// <returns></returns>
    //--------------------------------------------------------------------------
    public void ClearStage_MapData(NormalBlock[,] map)
    {
        // 맵정보를 초기시킨다.
        for (int i = 0; i < 8; i++)
        {
            // The map is indexed [column, row] and both loops are fixed at 8, so the array must be
            // at least 8×8.
            for (int j = 0; j < 8; j++)
            {
                // Every cell must be non-null, because each one is reset before its reference is
                // dropped. A second call on the same array would therefore find null cells; the
                // map has to be refilled between calls.
                map[j, i].ResetAllData();
                map[j, i] = null;
            }
        }

        //  GameDataManager의 MapData도 초기시킨다.
        GameDataManager.PTR.ResetStageMapData();

        // 맵과 관련된 정보들도 초기화
        BlockManager.PTR.m_iIPC = 0;
        // The four BlockManager counters are zeroed with the map, so the next stage starts them
        // from 0.
        BlockManager.PTR.m_iCurrIPC = 0;
        BlockManager.PTR.m_iBC = 0;
        BlockManager.PTR.m_iCurrBC = 0;
    }

    //==========================================================================
    /// <summary>
    /// 스테이지가 끝났을때 MapData를 삭제함
    /// </summary>
    //--------------------------------------------------------------------------
    public void StageDataDelete(NormalBlock[,] map)
    {
        // Unlike ClearStage_MapData, this keeps the NormalBlock objects in the array and only
        // resets their data, so the same array can be refilled. Every cell of the 8×8 range must
        // be non-null.
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                map[j, i].ResetAllData();
            }
        }
    }

    //==========================================================================
    /// <summary>
    /// 스테이지 Frame정보를 지운다.
    /// </summary>
    //--------------------------------------------------------------------------
    public void ClearStateFrameData(BlockFrame[,] frame)
    {
        // Frame cells are reset and then released. Unlike the cover grid below, no cell may be
        // null here.
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                frame[j, i].ResetBlockData();
                frame[j, i] = null;
            }
        }


    }

    //==========================================================================
    /// <summary>
    /// 스테이지 Cover정보를 지운다.
    /// </summary>
    //--------------------------------------------------------------------------
    public void ClearStageCoverData(BlockFrame[,] cover)
    {
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                // Cover cells can be null where a cell has no cover, so only the non-null ones are
                // reset and released.
                if (cover[j, i] != null)
                {
                    cover[j, i].ResetBlockData();
                    cover[j, i] = null;
                }
            }
        }
    }


    //==========================================================================
    /// <summary>
    ///  블록 세팅 처리
    /// </summary>
    /// <returns></returns>
    //--------------------------------------------------------------------------
    public void DeleteBlock(NormalBlock[,] map)
    {
        // These locals are reused across every iteration below; each spawn sets its own animator
        // and library before playing.
        tk2dSpriteAnimator m_SpAni = null;
        tk2dSpriteAnimation m_SprAni = null;

        Animation Ani = null;
        GameObject goDummy = null;  // 오브젝트 풀에서 블록받는데 사용
        GameObject Group = null;

        Vector3 DelMovePos = Vector3.zero;


        int x, y; //Block좌표

        // Goal IDs collected once, so the second pass can test whether a cell's code is a goal at
        // all.
        List<string> goalCode = new List<string>();
        List<Vector2> DelPos = new List<Vector2>();

        for (int i = 0; i < GameDataManager.PTR.GOALBLOCK.Count; i++)
            goalCode.Add(GameDataManager.PTR.GOALBLOCK[i].BlockID);



        // 체크되어있는 커넥션 블록들 전부 삭제
        for (int i = 0; i < BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Count; i++)
        {
            // Coordinates are stored as floats in m_lAllDelBlock and truncated to ints to index
            // the map.
            x = (int)BlockManager.PTR.m_BlockCheck.m_lAllDelBlock[i].x;
            y = (int)BlockManager.PTR.m_BlockCheck.m_lAllDelBlock[i].y;

            // While a pocket item is in use, the loop stops at its first entry, so this call
            // spawns no dummies; m_bPocketUse is cleared at the end, which means only one call is
            // skipped.
            if (BlockManager.PTR.m_BlockItem.m_bPocketUse)
                break;

            // 블록을 소모할때 더미이미지가 날라간다.
            for (int j = 0; j < GameDataManager.PTR.GOALBLOCK.Count; j++)
            {
                // First pass: a dummy is made for each goal index j whose ID equals the cell's
                // code. Example: goals ["0102","0103"] and a cell holding "0103" match at j=1.
                if (GameDataManager.PTR.GOALBLOCK[j].BlockID == map[x, y].code)
                {
                    // Goal codes containing "010", or "0501", get a flying dummy here; any other
                    // goal code gets nothing in this pass.
                    if (map[x, y].code.Contains("010") || map[x, y].code.Contains("0501"))
                    {
                        // The cell is recorded so that its block instance is deleted after every
                        // pass has read its code.
                        DelPos.Add(new Vector2(x, y));

                        // The dummy is made under m_goParent and placed at the block's local
                        // position, so it starts exactly where the block sits.
                        goDummy = m_PBlockDummy.Spawn(m_goParent.transform);
                        goDummy.transform.localScale = new Vector3(1f, 1f, 1f);
                        goDummy.transform.localPosition = map[x, y].m_goPrefab.transform.localPosition;

                        m_SpAni = goDummy.GetComponent<tk2dSpriteAnimator>();

                        //ani 로드 부터 진행
                        switch (map[x, y].code)
                        {
                            // Codes "0101" to "0106" share the "Block_SA" library, while "0501"
                            // has its own.
                            case "0101":
                            case "0102":
                            case "0103":
                            case "0104":
                            case "0105":
                            case "0106":
                                m_SprAni = Resources.Load("SpriteAni/Block_SA", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                                break;
                            case "0501":
                                m_SprAni = Resources.Load("SpriteAni/b_0501", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                                break;
                        }

                        // The library is set before Play so that the clip name is looked up in the
                        // right library.
                        m_SpAni.Library = m_SprAni;

                        // Each code plays its own "_addpoint" clip, for example "0103" plays
                        // "lemon_addpoint"; "0501" plays "e_score_0501".
                        switch (map[x, y].code)
                        {
                            case "0101":
                                m_SpAni.Play("red_addpoint");
                                break;
                            case "0102":
                                m_SpAni.Play("blue_addpoint");
                                break;
                            case "0103":
                                m_SpAni.Play("lemon_addpoint");
                                break;
                            case "0104":
                                m_SpAni.Play("paprika_addpoint");
                                break;
                            case "0105":
                                m_SpAni.Play("eggplant_addpoint");
                                break;
                            case "0106":
                                m_SpAni.Play("carrot_addpoint");
                                break;
                            case "0501":
                                m_SpAni.Play("e_score_0501");
                                break;

                        }



                        // The dummy is appended here, and the switch below appends its target, so
                        // both lists keep the same index for it.
                        m_LD_Block.Add(goDummy);
                        map[x, y].ClearMovePos();

                        // The target is the icon for the matching goal: with N goals, goal index j
                        // flies to "GB_Img(j+1)". For example, with 3 goals and a match at j=2 the
                        // target is "GB_Img3"; with a single goal, j is 0 and the target is
                        // "GB_Img1". The switch covers goal counts from 1 to 4.
                        switch (GameDataManager.PTR.GOALBLOCK.Count)
                        {
                            case 1:
                                DelMovePos = GameObject.Find("GB_Img1").transform.position;
                                // The icon's x and y are kept and z is replaced by m_fDMPZ, so the
                                // dummy flies at the common dummy depth.
                                m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                break;
                            case 2:
                                {
                                    switch (j)
                                    {
                                        case 0:
                                            DelMovePos = GameObject.Find("GB_Img1").transform.position;
                                            m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                            break;
                                        case 1:
                                            DelMovePos = GameObject.Find("GB_Img2").transform.position;
                                            m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                            break;
                                    }
                                }
                                break;
                            case 3:
                                {
                                    switch (j)
                                    {
                                        case 0:
                                            DelMovePos = GameObject.Find("GB_Img1").transform.position;
                                            m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                            break;
                                        case 1:
                                            DelMovePos = GameObject.Find("GB_Img2").transform.position;
                                            m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                            break;
                                        case 2:
                                            DelMovePos = GameObject.Find("GB_Img3").transform.position;
                                            m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                            break;
                                    }
                                }
                                break;
                            case 4:
                                {

                                    switch (j)
                                    {
                                        case 0:
                                            DelMovePos = GameObject.Find("GB_Img1").transform.position;
                                            m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                            break;
                                        case 1:
                                            DelMovePos = GameObject.Find("GB_Img2").transform.position;
                                            m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                            break;
                                        case 2:
                                            DelMovePos = GameObject.Find("GB_Img3").transform.position;
                                            m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                            break;
                                        case 3:
                                            DelMovePos = GameObject.Find("GB_Img4").transform.position;
                                            m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                            break;
                                    }
                                }
                                break;
                        }

                        // Each queued dummy adds one arrival for MoveDummyBlock to wait for.
                        m_iFlag += 1;

                    }
                }
            }


            // Second pass, for non-goal cells. The test does not depend on j, and once the cell is
            // in m_NGO_Pos the duplicate check fails, so at most the first iteration spawns. With
            // an empty goal list this pass never runs.
            for (int j = 0; j < GameDataManager.PTR.GOALBLOCK.Count; j++)
            {
                if (!goalCode.Contains(map[x, y].code))
                {
                    // "010" and "110" match anywhere in the code, while "0501" has to match the
                    // whole code.
                    if (map[x, y].code.Contains("010") || map[x, y].code.Contains("110") || map[x, y].code.Equals("0501"))
                    {
                        // A cell already held in m_NGO_Pos from an earlier call, not yet cleared
                        // by ResetNGOBlock, gets no new dummy.
                        if (!m_NGO_Pos.Contains(new Vector2(x, y)))
                        {
                            // Non-goal cells are also recorded, so their instances are deleted at
                            // the end.
                            DelPos.Add(new Vector2(x, y));

                            goDummy = m_PBlockDummy.Spawn(m_goParent.transform);
                            goDummy.transform.localScale = new Vector3(1f, 1f, 1f);
                            goDummy.transform.localPosition = map[x, y].m_goPrefab.transform.localPosition;

                            m_SpAni = goDummy.GetComponent<tk2dSpriteAnimator>();

                            //ani 로드 부터 진행
                            switch (map[x, y].code)
                            {
                                // The "11xx" codes use the same "Block_SA" library as the "01xx"
                                // codes; only the clip name differs.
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
                                    m_SprAni = Resources.Load("SpriteAni/Block_SA", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                                    break;
                                case "0501":
                                    m_SprAni = Resources.Load("SpriteAni/b_0501", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                                    break;
                            }

                            m_SpAni.Library = m_SprAni;

                            // "01xx" codes play the "_normal" clip and "11xx" codes play
                            // "_normal_pollution". For example, "1103" plays
                            // "lemon_normal_pollution".
                            switch (map[x, y].code)
                            {
                                case "0101":
                                    m_SpAni.Play("red_normal");
                                    break;
                                case "0102":
                                    m_SpAni.Play("blue_normal");
                                    break;
                                case "0103":
                                    m_SpAni.Play("lemon_normal");
                                    break;
                                case "0104":
                                    m_SpAni.Play("paprika_normal");
                                    break;
                                case "0105":
                                    m_SpAni.Play("eggplant_normal");
                                    break;
                                case "0106":
                                    m_SpAni.Play("carrot_normal");
                                    break;
                                case "1101":
                                    m_SpAni.Play("red_normal_pollution");
                                    break;
                                case "1102":
                                    m_SpAni.Play("blue_normal_pollution");
                                    break;
                                case "1103":
                                    m_SpAni.Play("lemon_normal_pollution");
                                    break;
                                case "1104":
                                    m_SpAni.Play("paprika_normal_pollution");
                                    break;
                                case "1105":
                                    m_SpAni.Play("eggplant_normal_pollution");
                                    break;
                                case "1106":
                                    m_SpAni.Play("carrot_normal_pollution");
                                    break;
                                case "0501":
                                    m_SpAni.Play("e_score_0501");
                                    break;

                            }

                            // These dummies do not fly. They stay in m_NGO_Block, shrunk to
                            // nothing, until ResetNGOBlock returns them to the pool.
                            m_NGO_Block.Add(goDummy);
                            m_NGO_Pos.Add(new Vector2(x, y));
                        }
                    }
                }
            }

            // A cell with code "1401" has its instance deleted here, whether or not it is a goal.
            if (map[x, y].code.Equals("1401"))
                BlockManager.PTR.m_BlockInst.DeleteBlockInst(map[x, y]);
        }

        // Every NGO dummy shrinks to zero scale over 0.1 s, including ones from earlier calls
        // still held in the list.
        for (int i = 0; i < m_NGO_Block.Count; i++)
        {
            HOTween.To(m_NGO_Block[i].transform, 0.1f, new TweenParms()
                    .Prop("localScale", new Vector3(0f, 0f, 0f))
                    .Ease(EaseType.Linear));
        }


        // 체크되어있는 와랩 커넥션 블록들 전부 삭제 - 스태츄의 성질로 인한 부분
        for (int i = 0; i < BlockManager.PTR.m_BlockCheck.m_lWrapDelBlock.Count; i++)
        {
            // Wrap pass: the goal test uses the wrap block's code rather than the cell's own code.
            x = (int)BlockManager.PTR.m_BlockCheck.m_lWrapDelBlock[i].x;
            y = (int)BlockManager.PTR.m_BlockCheck.m_lWrapDelBlock[i].y;

            // Same pocket-item check as the first pass, so both passes are skipped together.
            if (BlockManager.PTR.m_BlockItem.m_bPocketUse)
                break;


            for (int j = 0; j < GameDataManager.PTR.GOALBLOCK.Count; j++)
            {
                if (GameDataManager.PTR.GOALBLOCK[j].BlockID == map[x, y].m_WrapBlock.code)
                {

                    // Only wrap codes "0301" and "0701" spawn a dummy here; any other code skips
                    // the target and count below, so the list of targets stays in step with the
                    // list of dummies.
                    switch (map[x, y].m_WrapBlock.code)
                    {
                        case "0301":
                            {
                                // 석상 이펙트는 블럭이미지가 굉장히 커서 풀링받은 애의 사이즈를 조절해준다.
                                Group = m_PBlockDummy.Spawn(m_goParent.transform);
                                // Each spawn resets scale to one. This matters because NGO dummies
                                // are tweened to zero scale before they go back to the same pool.
                                Group.transform.localPosition = map[x, y].m_goPrefab.transform.localPosition;
                                Group.transform.localScale = Vector3.one;

                                m_SpAni = Group.GetComponent<tk2dSpriteAnimator>();

                                //ani 로드 부터 진행
                                m_SprAni = Resources.Load("SpriteAni/ob_flower", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;

                                m_SpAni.Library = m_SprAni;
                                m_SpAni.Play("ob_flower_end");

                                // The index is read before Add, so it equals the new dummy's
                                // position in m_LD_Block. For example, with 3 dummies already
                                // queued, 3 is recorded and the dummy lands at index 3.
                                m_lDelIdx.Add(m_LD_Block.Count);

                                m_LD_Block.Add(Group);
                            }
                            break;

                        case "0701":    // 체인 스킬 이펙트
                            {
                                Group = m_PBlockDummy.Spawn(m_goParent.transform);
                                Group.transform.localPosition = map[x, y].m_goPrefab.transform.localPosition;
                                Group.transform.localScale = Vector3.one;

                                m_SpAni = Group.GetComponent<tk2dSpriteAnimator>();
                                // Wrap code "0701" uses the "b_0701" library and its
                                // "e_score_0701" clip.
                                m_SprAni = Resources.Load("SpriteAni/b_0701", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                                m_SpAni.Library = m_SprAni;
                                m_SpAni.Play("e_score_0701");

                                m_lDelIdx.Add(m_LD_Block.Count);
                                m_LD_Block.Add(Group);
                            }
                            break;
                        default:
                            continue;
                    }
                    // 블록을 소모할때 더미이미지가 날라간다.
                    switch (GameDataManager.PTR.GOALBLOCK.Count)
                    {
                        case 1:
                            DelMovePos = GameObject.Find("GB_Img1").transform.position;
                            m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                            break;
                        case 2:
                            {
                                switch (j)
                                {
                                    case 0:
                                        DelMovePos = GameObject.Find("GB_Img1").transform.position;
                                        m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                        break;
                                    case 1:
                                        DelMovePos = GameObject.Find("GB_Img2").transform.position;
                                        m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                        break;
                                }
                            }
                            break;
                        case 3:
                            {
                                switch (j)
                                {
                                    case 0:
                                        DelMovePos = GameObject.Find("GB_Img1").transform.position;
                                        m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                        break;
                                    case 1:
                                        DelMovePos = GameObject.Find("GB_Img2").transform.position;
                                        m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                        break;
                                    case 2:
                                        DelMovePos = GameObject.Find("GB_Img3").transform.position;
                                        m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                        break;
                                }
                            }
                            break;
                        case 4:
                            {

                                switch (j)
                                {
                                    case 0:
                                        DelMovePos = GameObject.Find("GB_Img1").transform.position;
                                        m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                        break;
                                    case 1:
                                        DelMovePos = GameObject.Find("GB_Img2").transform.position;
                                        m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                        break;
                                    case 2:
                                        DelMovePos = GameObject.Find("GB_Img3").transform.position;
                                        m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                        break;
                                    case 3:
                                        DelMovePos = GameObject.Find("GB_Img4").transform.position;
                                        m_LDelMovePos.Add(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                        break;
                                }
                            }
                            break;
                    }

                    // Wrap dummies count toward the arrivals MoveDummyBlock waits for, just as the
                    // block dummies do.
                    m_iFlag += 1;
                }
            }
        }

        // Instances are deleted only after all three passes, because the passes read map[x,
        // y].code and m_goPrefab for these cells.
        for (int i = 0; i < DelPos.Count; i++)
        {
            x = (int)DelPos[i].x;
            y = (int)DelPos[i].y;

            // Cells whose code is "0601" keep their instance.
            if (map[x, y].code != "0601")
                BlockManager.PTR.m_BlockInst.DeleteBlockInst(map[x, y]);
        }

        DelPos.Clear();
        // The pocket flag is cleared here, so the next DeleteBlock call processes its connections
        // normally.
        BlockManager.PTR.m_BlockItem.m_bPocketUse = false;
    }


    //==========================================================================
    /// <summary>
    /// NGO상태의 블록들을 초기화한다.
    /// </summary>
    /// <returns></returns>
    //--------------------------------------------------------------------------

    public void ResetNGOBlock()
    {
        // Every held dummy goes back to the pool, and both lists are emptied together so that they
        // stay in step.
        for (int i = 0; i < m_NGO_Block.Count; i++)
            m_PBlockDummy.DeSpawn(m_NGO_Block[i]);
        m_NGO_Block.Clear();
        m_NGO_Pos.Clear();
    }





    //==========================================================================
    /// <summary>
    /// 블록을 예쁘게 지운다.
    /// </summary>
    /// <returns></returns>
    //--------------------------------------------------------------------------
    public IEnumerator MoveDummyBlock()
    {
        bool m_bisLoop = true;
        float m_fDist = 0f;

        // Snapshot of how many arrivals to wait for, taken before the shared counter is reset.
        int m_iMaxCnt = m_iFlag;

        // The coroutine works on copies, so DeleteBlock can refill the shared lists for the next
        // removal while this batch is still moving.
        List<Vector3> m_LMovePos = new List<Vector3>(m_LDelMovePos);
        List<GameObject> m_LDummy = new List<GameObject>(m_LD_Block);
        List<int> m_Lidx = new List<int>(m_lDelIdx);
        List<int> m_LEndIdx = new List<int>();



        // The shared lists are cleared right after copying, so this batch's dummies are never
        // animated twice.
        m_LD_Block.Clear();
        m_LDelMovePos.Clear();
        m_lDelIdx.Clear();
        m_iFlag = 0;

        // Waits one frame before the first move.
        yield return null;


        while (m_bisLoop)
        {
            // Each frame, every dummy that has not arrived moves once.
            for (int i = 0; i < m_LDummy.Count; i++)
            {
                // Arrived dummies are skipped, because they have already been despawned or
                // destroyed.
                if (m_LEndIdx.Contains(i))
                    continue;

                m_LDummy[i].transform.localPosition = new UnityEngine.Vector3(m_LDummy[i].transform.localPosition.x, m_LDummy[i].transform.localPosition.y, m_fDMPZ);
                // Each frame covers 10% of the remaining distance, so the speed depends on frame
                // rate. For example, a dummy 200 units away is 180 away after one frame and drops
                // under 5 after 36 frames.
                m_LDummy[i].transform.localPosition = Vector3.Lerp(m_LDummy[i].transform.localPosition, m_LMovePos[i], 0.1f);
                m_fDist = Vector3.Distance(m_LDummy[i].transform.localPosition, m_LMovePos[i]);

                // Within 5 units the dummy counts as arrived; it never reaches the target exactly.
                if (m_fDist < 5f)
                {
                    // Dummies listed in m_Lidx are wrap effects and are destroyed silently; every
                    // other dummy goes back to the pool and plays the "point" sound.
                    if (!m_Lidx.Contains(i))
                    {
                        m_PBlockDummy.DeSpawn(m_LDummy[i]);
                        SoundManager.PTR.PlayOnceSound("point");
                    }
                    else
                    {
                        UnityEngine.Object.Destroy(m_LDummy[i]);
                    }
                    
                    
                    m_LEndIdx.Add(i);
                }
            }

            // The loop ends when the number of arrivals equals the m_iFlag snapshot. With no
            // dummies and a snapshot of 0, it ends after its first frame.
            if (m_iMaxCnt == m_LEndIdx.Count)
                m_bisLoop = false;

            yield return null;

        }

        // Only the local copies are cleared here; the shared lists were emptied at the start.
        m_LMovePos.Clear();
        m_LDummy.Clear();
        m_Lidx.Clear();
        m_iMaxCnt = 0;
    }




    //==========================================================================
    /// <summary>
    /// 은,금 새로찍기
    /// </summary>
    //--------------------------------------------------------------------------
    public bool DeleteSilverGold(NormalBlock[,] map)
    {
        // Set only by stage 6, to report that the whole sequence has ended.
        bool temp = false;

        int x, y, delX, delY;

        Vector3 DelMovePos;

        GameObject goDummy = null;
        GameObject Group = null;

        tk2dSpriteAnimator m_SpAni = null;
        tk2dSpriteAnimation m_SprAni = null;


        // With no connections to process, the state is reset and the method reports done at once.
        if (BlockManager.PTR.m_BlockCheck.m_LDelBlock.Count == 0 && BlockManager.PTR.m_BlockCheck.m_lNorDelBlock.Count == 0)
        {
            m_iSGStatus = 0;
            return true;
        }


        // Stage 0 gathers one dummy per removed cell of each silver or gold connection. The stages
        // are consecutive if blocks rather than else-if, so one call can run several of them;
        // whenever stage 0 does not return early, stage 1 runs in the same call.
        if (m_iSGStatus == 0)
        {

            // Only connections flagged m_bSilver or m_bGold take part.
            for (int i = 0; i < BlockManager.PTR.m_BlockCheck.m_LDelBlock.Count; i++)
            {
                if (BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].m_bSilver || BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].m_bGold)
                {
                    x = (int)BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].m_vStandPos.x;
                    y = (int)BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].m_vStandPos.y;

                    // The stand cell is kept off the removal in stage 1, so that stage 4 can
                    // promote it.
                    DontDelPos.Add(new UnityEngine.Vector2(x, y));

                    for (int j = 0; j < BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].DelList.Count; j++)
                    {
                        delX = (int)BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].DelList[j].x;
                        delY = (int)BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].DelList[j].y;

                        // Every cell of the connection except the stand cell gets a dummy.
                        if (!BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].m_vStandPos.Equals(new Vector2(delX, delY)))
                        {

                            goDummy = m_PBlockDummy.Spawn(m_goParent.transform);
                            goDummy.transform.localScale = Vector3.one;
                            goDummy.transform.localPosition = map[delX, delY].m_goPrefab.transform.localPosition;

                            // The sprite itself is scaled to 1.1 × 1.1, separately from the
                            // transform scale set just above.
                            goDummy.GetComponent<tk2dSprite>().scale = new Vector3(1.1f, 1.1f, 1.0f);

                            m_SpAni = goDummy.GetComponent<tk2dSpriteAnimator>();

                            // The library follows the code of the cell being removed: "0801" to
                            // "0803" use "ob_silver" and "1501" to "1504" use "ob_gold".
                            switch (map[delX, delY].code)
                            {
                                case "0801":
                                case "0802":
                                case "0803":
                                    m_SprAni = Resources.Load("SpriteAni/ob_silver", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                                    break;
                                case "1501":
                                case "1502":
                                case "1503":
                                case "1504":
                                    m_SprAni = Resources.Load("SpriteAni/ob_gold", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                                    break;
                            }

                            m_SpAni.Library = m_SprAni;

                            switch (map[delX, delY].code)
                            {
                                case "0801":
                                    m_SpAni.Play("normal_silver01");
                                    break;
                                case "0802":
                                    m_SpAni.Play("normal_silver02");
                                    break;
                                case "0803":
                                    m_SpAni.Play("normal_silver03");
                                    break;
                                case "1501":
                                    m_SpAni.Play("normal_gold01");
                                    break;
                                case "1502":
                                    m_SpAni.Play("normal_gold02");
                                    break;
                                case "1503":
                                    m_SpAni.Play("normal_gold03");
                                    break;
                                case "1504":
                                    m_SpAni.Play("normal_gold04");
                                    break;
                            }

                            m_LSGD_Block.Add(goDummy);

                            // The target is the stand cell's board position: BLOCK_BPOS plus 76
                            // units per column to the right and 76 units per row downward, with z
                            // set to -30. For example, stand (2,3) gives BLOCK_BPOS + (152, -228,
                            // -30), so the dummies gather onto the block that stays.
                            DelMovePos = Const.BLOCK_BPOS + new Vector3(x * 76, y * -76, -30);
                            m_LSGDelMovePos.Add(DelMovePos);


                        }


                    }
                }
            }

            // Connections from m_lNorDelBlock are handled like those above, with two differences:
            // their cells are removed right away, and their stand positions are not added to
            // DontDelPos.
            for (int i = 0; i < BlockManager.PTR.m_BlockCheck.m_lNorDelBlock.Count; i++)
            {
                if (BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[i].m_bSilver || BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[i].m_bGold)
                {
                    for (int j = 0; j < BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[i].DelList.Count; j++)
                    {
                        delX = (int)BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[i].DelList[j].x;
                        delY = (int)BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[i].DelList[j].y;

                        x = (int)BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[i].m_vStandPos.x;
                        y = (int)BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[i].m_vStandPos.y;

                        if (!new Vector2(x, y).Equals(new Vector2(delX, delY)))
                        {
                            goDummy = m_PBlockDummy.Spawn(m_goParent.transform);
                            goDummy.transform.localScale = Vector3.one;
                            goDummy.transform.localPosition = map[delX, delY].m_goPrefab.transform.localPosition;


                            goDummy.GetComponent<tk2dSprite>().scale = new Vector3(1.1f, 1.1f, 1.0f);

                            m_SpAni = goDummy.GetComponent<tk2dSpriteAnimator>();

                            switch (map[delX, delY].code)
                            {
                                case "0801":
                                case "0802":
                                case "0803":
                                    m_SprAni = Resources.Load("SpriteAni/ob_silver", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                                    break;
                                case "1501":
                                case "1502":
                                case "1503":
                                case "1504":
                                    m_SprAni = Resources.Load("SpriteAni/ob_gold", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                                    break;
                            }

                            m_SpAni.Library = m_SprAni;

                            switch (map[delX, delY].code)
                            {
                                case "0801":
                                    m_SpAni.Play("normal_silver01");
                                    break;
                                case "0802":
                                    m_SpAni.Play("normal_silver02");
                                    break;
                                case "0803":
                                    m_SpAni.Play("normal_silver03");
                                    break;
                                case "1501":
                                    m_SpAni.Play("normal_gold01");
                                    break;
                                case "1502":
                                    m_SpAni.Play("normal_gold02");
                                    break;
                                case "1503":
                                    m_SpAni.Play("normal_gold03");
                                    break;
                                case "1504":
                                    m_SpAni.Play("normal_gold04");
                                    break;
                            }

                            m_LSGD_Block.Add(goDummy);
                            goDummy = null;

                            DelMovePos = Const.BLOCK_BPOS + new Vector3(x * 76, y * -76, -30);
                            m_LSGDelMovePos.Add(DelMovePos);

                            // The instance is deleted and the cell reset immediately, after the
                            // dummy has copied the block's position.
                            BlockManager.PTR.m_BlockInst.DeleteBlockInst(map, new UnityEngine.Vector2(delX, delY));
                            map[delX, delY].ResetAllData();

                        }

                    }
                }
            }

            // With no dummies there is nothing to animate, so the state returns to 0 and the call
            // reports done.
            if (m_LSGD_Block.Count == 0)
            {
                m_iSGStatus = 0;
                return true;
            }
            else
                m_iSGStatus = 1;

        }

        // Stage 1 removes the gathered m_LDelBlock cells and starts one tween per dummy.
        if (m_iSGStatus == 1)
        {
            for (int i = 0; i < BlockManager.PTR.m_BlockCheck.m_LDelBlock.Count; i++)
            {
                if (BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].m_bSilver || BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].m_bGold)
                {
                    for (int j = 0; j < BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].DelList.Count; j++)
                    {

                        delX = (int)BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].DelList[j].x;
                        delY = (int)BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].DelList[j].y;

                        // DontDelPos holds the stand cells of every silver/gold connection, so a
                        // stand cell that appears in another connection's list is kept as well.
                        if (DontDelPos.Contains(new UnityEngine.Vector2(delX, delY)))
                            continue;


                        BlockManager.PTR.m_BlockInst.DeleteBlockInst(map, new UnityEngine.Vector2(delX, delY));
                        map[delX, delY].ResetAllData();
                    }
                }
            }

            // Cleared once its stand cells have been skipped, so the next sequence starts empty.
            DontDelPos.Clear();


            // Each dummy moves to its target over 0.1 s, and each completion calls MoveSilverGold
            // to raise m_iSGCnt.
            for (int i = 0; i < m_LSGD_Block.Count; i++)
            {
                HOTween.To(m_LSGD_Block[i].transform, 0.1f, new TweenParms()
                                .Prop("localPosition", m_LSGDelMovePos[i])
                                .Ease(EaseType.Linear)
                          .OnComplete(MoveSilverGold));
            }

            // Stage 2 is checked in the same call, but the tweens have not finished yet, so the
            // method returns false and waits.
            m_iSGStatus = 2;
        }

        if (m_iSGStatus == 2)
        {
            //  전부 움직였니?		
            if (m_iSGCnt >= m_LSGD_Block.Count)
            {
                m_iSGCnt = 0;
                m_iSGStatus = 3;
            }
        }

        // Stage 3 returns every dummy to the pool and empties both silver/gold lists.
        if (m_iSGStatus == 3)
        {
            for (int i = 0; i < m_LSGD_Block.Count; i++)
                m_PBlockDummy.DeSpawn(m_LSGD_Block[i]);
            m_LSGD_Block.Clear();
            m_LSGDelMovePos.Clear();

            m_iSGStatus = 4;
        }

        // Stage 4 promotes each stand block one step: "0801" to "0802", "0802" to "0803", "1501"
        // to "1502", "1502" to "1503" and "1503" to "1504". Stand blocks with other codes,
        // including "0803" and "1504", are left as they are.
        if (m_iSGStatus == 4)
        {

            for (int z = 0; z < BlockManager.PTR.m_BlockCheck.m_LDelBlock.Count; z++)
            {
                x = (int)BlockManager.PTR.m_BlockCheck.m_LDelBlock[z].m_vStandPos.x;
                y = (int)BlockManager.PTR.m_BlockCheck.m_LDelBlock[z].m_vStandPos.y;


                // The change animation plays first, and then the cell takes the block data of the
                // next code.
                switch (map[x, y].code)
                {
                    case "0801":
                        map[x, y].PlayAnimation(AniType.SP_ANI, "change_silver01");
                        map[x, y].SetBlockData(GameDataManager.PTR.GetBlockData("0802"));
                        break;
                    case "0802":
                        map[x, y].PlayAnimation(AniType.SP_ANI, "change_silver02");
                        map[x, y].SetBlockData(GameDataManager.PTR.GetBlockData("0803"));
                        break;
                    case "1501":
                        map[x, y].PlayAnimation(AniType.SP_ANI, "change_gold01");
                        map[x, y].SetBlockData(GameDataManager.PTR.GetBlockData("1502"));
                        break;
                    case "1502":
                        map[x, y].PlayAnimation(AniType.SP_ANI, "change_gold02");
                        map[x, y].SetBlockData(GameDataManager.PTR.GetBlockData("1503"));
                        break;
                    case "1503":
                        map[x, y].PlayAnimation(AniType.SP_ANI, "change_gold03");
                        map[x, y].SetBlockData(GameDataManager.PTR.GetBlockData("1504"));
                        break;
                }
            }

            // Stand blocks of m_lNorDelBlock connections are promoted in the same way.
            for (int z = 0; z < BlockManager.PTR.m_BlockCheck.m_lNorDelBlock.Count; z++)
            {
                x = (int)BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[z].m_vStandPos.x;
                y = (int)BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[z].m_vStandPos.y;


                switch (map[x, y].code)
                {
                    case "0801":
                        map[x, y].PlayAnimation(AniType.SP_ANI, "change_silver01");
                        map[x, y].SetBlockData(GameDataManager.PTR.GetBlockData("0802"));
                        break;
                    case "0802":
                        map[x, y].PlayAnimation(AniType.SP_ANI, "change_silver02");
                        map[x, y].SetBlockData(GameDataManager.PTR.GetBlockData("0803"));
                        break;
                    case "1501":
                        map[x, y].PlayAnimation(AniType.SP_ANI, "change_gold01");
                        map[x, y].SetBlockData(GameDataManager.PTR.GetBlockData("1502"));
                        break;
                    case "1502":
                        map[x, y].PlayAnimation(AniType.SP_ANI, "change_gold02");
                        map[x, y].SetBlockData(GameDataManager.PTR.GetBlockData("1503"));
                        break;
                    case "1503":
                        map[x, y].PlayAnimation(AniType.SP_ANI, "change_gold03");
                        map[x, y].SetBlockData(GameDataManager.PTR.GetBlockData("1504"));
                        break;
                }
            }
            // One "silver" sound plays per sequence, however many blocks were promoted.
            SoundManager.PTR.PlayOnceSound("silver");

            m_iSGStatus = 5;
        }

        if (m_iSGStatus == 5)
        {
            // Stage 5 waits until more than 0.6 s has accumulated; at 60 frames per second that is
            // about 37 calls.
            m_sgTime += UnityEngine.Time.deltaTime;

            if (m_sgTime > 0.6f)
            {
                m_iSGStatus = 6;
                m_sgTime = 0f;
            }
        }

        if (m_iSGStatus == 6)
        {
            // Stage 6 returns the state to 0, so the next call starts a new sequence.
            m_iSGStatus = 0;
            temp = true;
        }

        if (temp)
            return true;

        return false;
    }

    /// <summary>
    /// HOTween OnComplete callback for the silver/gold tweens. Each finished tween adds one to the
    /// count that stage 2 waits on.
    /// </summary>
    void MoveSilverGold()
    {
        m_iSGCnt++;
    }

    /// <summary>
    /// Coroutine that removes stand cells whose code is "0803" or "1504", the last codes of the
    /// promotion chains in DeleteSilverGold. It credits the matching goals, adds score for silver,
    /// and moves a dummy from each removed cell to its goal icon, or lets it settle where it is
    /// when no goal matches.
    /// </summary>
    public IEnumerator MoveSilverGoldDummyBlock(NormalBlock[,] map)
    {
        bool m_bisLoop = true;
        GameObject GO = null;
        GameObject m_goDummy = null;
        tk2dSpriteAnimator m_SpAni = null;
        tk2dSpriteAnimation m_SprAni = null;

        float m_fDist = 0f;
        List<int> m_lEndIdx = new List<int>();


        // goalBlock에 카운팅해줌
        int m_iSilver_Goal = 0;
        int m_iGold_Goal = 0;

        // With no connections, the coroutine ends before its first frame and credits nothing.
        if (BlockManager.PTR.m_BlockCheck.m_LDelBlock.Count == 0 && BlockManager.PTR.m_BlockCheck.m_lNorDelBlock.Count == 0)
            yield break;

        for (int i = 0; i < BlockManager.PTR.m_BlockCheck.m_LDelBlock.Count; i++)
        {
            int x = (int)BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].m_vStandPos.x;
            int y = (int)BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].m_vStandPos.y;

            // A silver cell at "0803" adds 2000 points when m_bStageItem_2 is set and 1000
            // otherwise. Gold cells add no score in this method.
            if (map[x, y].code.Equals("0803"))
            {
                if (PlayerManager.PTR.m_bStageItem_2)
                    PlayerManager.PTR.m_iPlayerScore += 2000;
                else
                    PlayerManager.PTR.m_iPlayerScore += 1000;

                m_goDummy = m_PBlockDummy.Spawn(m_goParent.transform);
                m_goDummy.transform.localScale = new Vector3(1f, 1f, 1f);
                m_goDummy.transform.localPosition = map[x, y].m_goPrefab.transform.localPosition;

                // The silver dummy's sprite is scaled to 1.1; the gold dummy below is not.
                m_goDummy.GetComponent<tk2dSprite>().scale = new Vector3(1.1f, 1.1f, 1.0f);

                m_SpAni = m_goDummy.GetComponent<tk2dSpriteAnimator>();

                m_SprAni = Resources.Load("SpriteAni/ob_silver", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                m_SpAni.Library = m_SprAni;

                m_SpAni.Play("normal_silver03");

                m_LSGD_Block.Add(m_goDummy);

                // 블록을 소모할때 더미이미지가 날라간다.
                for (int j = 0; j < GameDataManager.PTR.GOALBLOCK.Count; j++)
                {
                    // A target is added only when a matching goal exists; otherwise the dummy's own
                    // position is used, so m_LSGDelMovePos stays as long as m_LSGD_Block, which the
                    // index lookups in the loop below depend on.
                    if (GameDataManager.PTR.GOALBLOCK[j].BlockID.Equals("0803"))
                    {
                        // The icon is looked up by name from the goal index: goal index j uses
                        // "GB_Img" + (j+1). For example, j=1 finds "GB_Img2".
                        GO = GameObject.Find("GB_Img" + (j + 1));
                        Vector3 Pos = GO.transform.position;
                        m_LSGDelMovePos.Add(new Vector3(Pos.x, Pos.y, m_fDMPZ));
                        break;
                    }
                }
                if (m_LSGDelMovePos.Count < m_LSGD_Block.Count)
                    m_LSGDelMovePos.Add(new Vector3(m_goDummy.transform.localPosition.x, m_goDummy.transform.localPosition.y, m_fDMPZ));
                // The cell is removed after the dummy has copied the block's position.
                BlockManager.PTR.m_BlockInst.DeleteBlockInst(map, new UnityEngine.Vector2(x, y));
                map[x, y].ResetAllData();
                m_iSilver_Goal += 1;
            }

            // A "1504" cell gets the same handling as silver, with the "ob_gold" library and the
            // "normal_gold04" clip.
            if (map[x, y].code.Equals("1504"))
            {
                m_goDummy = m_PBlockDummy.Spawn(m_goParent.transform);
                m_goDummy.transform.localScale = new Vector3(1f, 1f, 1f);
                m_goDummy.transform.localPosition = map[x, y].m_goPrefab.transform.localPosition;

                m_SpAni = m_goDummy.GetComponent<tk2dSpriteAnimator>();

                m_SprAni = Resources.Load("SpriteAni/ob_gold", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                m_SpAni.Library = m_SprAni;

                m_SpAni.Play("normal_gold04");

                m_LSGD_Block.Add(m_goDummy);

                // 블록을 소모할때 더미이미지가 날라간다.
                for (int j = 0; j < GameDataManager.PTR.GOALBLOCK.Count; j++)
                {
                    if (GameDataManager.PTR.GOALBLOCK[j].BlockID.Equals("1504"))
                    {
                        GO = GameObject.Find("GB_Img" + (j + 1));
                        Vector3 Pos = GO.transform.position;
                        m_LSGDelMovePos.Add(new Vector3(Pos.x, Pos.y, m_fDMPZ));
                        break;
                    }
                }

                if (m_LSGDelMovePos.Count < m_LSGD_Block.Count)
                    m_LSGDelMovePos.Add(new Vector3(m_goDummy.transform.localPosition.x, m_goDummy.transform.localPosition.y, m_fDMPZ));
                BlockManager.PTR.m_BlockInst.DeleteBlockInst(map, new UnityEngine.Vector2(x, y));
                map[x, y].ResetAllData();
                m_iGold_Goal += 1;
            }
        }

        // Stand cells of m_lNorDelBlock connections get the same silver and gold handling as
        // above.
        for (int i = 0; i < BlockManager.PTR.m_BlockCheck.m_lNorDelBlock.Count; i++)
        {
            int x = (int)BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[i].m_vStandPos.x;
            int y = (int)BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[i].m_vStandPos.y;

            if (map[x, y].code.Equals("0803"))
            {
                if (PlayerManager.PTR.m_bStageItem_2)
                    PlayerManager.PTR.m_iPlayerScore += 2000;
                else
                    PlayerManager.PTR.m_iPlayerScore += 1000;
                m_goDummy = m_PBlockDummy.Spawn(m_goParent.transform);
                m_goDummy.transform.localScale = Vector3.one;
                m_goDummy.transform.localPosition = map[x, y].m_goPrefab.transform.localPosition;

                m_goDummy.GetComponent<tk2dSprite>().scale = new Vector3(1.1f, 1.1f, 1.0f);

                m_SpAni = m_goDummy.GetComponent<tk2dSpriteAnimator>();

                m_SprAni = Resources.Load("SpriteAni/ob_silver", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                m_SpAni.Library = m_SprAni;

                m_SpAni.Play("normal_silver03");

                m_LSGD_Block.Add(m_goDummy);

                // 블록을 소모할때 더미이미지가 날라간다.
                for (int j = 0; j < GameDataManager.PTR.GOALBLOCK.Count; j++)
                {
                    if (GameDataManager.PTR.GOALBLOCK[j].BlockID.Equals("0803"))
                    {
                        GO = GameObject.Find("GB_Img" + (j + 1));
                        Vector3 Pos = GO.transform.position;
                        m_LSGDelMovePos.Add(new Vector3(Pos.x, Pos.y, m_fDMPZ));
                        break;
                    }
                }
                if (m_LSGDelMovePos.Count < m_LSGD_Block.Count)
                    m_LSGDelMovePos.Add(new Vector3(m_goDummy.transform.localPosition.x, m_goDummy.transform.localPosition.y, m_fDMPZ));
                BlockManager.PTR.m_BlockInst.DeleteBlockInst(map, new UnityEngine.Vector2(x, y));
                map[x, y].ResetAllData();
                m_iSilver_Goal += 1;
            }

            if (map[x, y].code.Equals("1504"))
            {
                m_goDummy = m_PBlockDummy.Spawn(m_goParent.transform);
                m_goDummy.transform.localScale = new Vector3(1f, 1f, 1f);
                m_goDummy.transform.localPosition = map[x, y].m_goPrefab.transform.localPosition;

                m_SpAni = m_goDummy.GetComponent<tk2dSpriteAnimator>();

                m_SprAni = Resources.Load("SpriteAni/ob_gold", typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
                m_SpAni.Library = m_SprAni;

                m_SpAni.Play("normal_gold04");

                m_LSGD_Block.Add(m_goDummy);

                // 블록을 소모할때 더미이미지가 날라간다.
                for (int j = 0; j < GameDataManager.PTR.GOALBLOCK.Count; j++)
                {
                    if (GameDataManager.PTR.GOALBLOCK[j].BlockID.Equals("1504"))
                    {
                        GO = GameObject.Find("GB_Img" + (j + 1));
                        Vector3 Pos = GO.transform.position;
                        m_LSGDelMovePos.Add(new Vector3(Pos.x, Pos.y, m_fDMPZ));
                        break;
                    }
                }
                if (m_LSGDelMovePos.Count < m_LSGD_Block.Count)
                    m_LSGDelMovePos.Add(new Vector3(m_goDummy.transform.localPosition.x, m_goDummy.transform.localPosition.y, m_fDMPZ));
                BlockManager.PTR.m_BlockInst.DeleteBlockInst(map, new UnityEngine.Vector2(x, y));
                map[x, y].ResetAllData();
                m_iGold_Goal += 1;
            }
        }
        #region goalBlock에 Add;
        // The goal entry is copied out, its count raised by the silver total and stored back into
        // the list. Only the first goal whose ID is "0803" is credited.
        if (m_iSilver_Goal > 0)
        {
            GoalBlock m_ClearData;

            for (int i = 0; i < GameDataManager.PTR.GOALBLOCK.Count; i++)
            {
                if (GameDataManager.PTR.GOALBLOCK[i].BlockID == "0803")
                {
                    m_ClearData = GameDataManager.PTR.GOALBLOCK[i];

                    m_ClearData.m_iCurrCnt += m_iSilver_Goal;

                    GameDataManager.PTR.GOALBLOCK[i] = m_ClearData;
                    break;
                }
            }
        }

        // Gold is credited the same way, to the first goal whose ID is "1504".
        if (m_iGold_Goal > 0)
        {
            GoalBlock m_ClearData;

            for (int i = 0; i < GameDataManager.PTR.GOALBLOCK.Count; i++)
            {
                if (GameDataManager.PTR.GOALBLOCK[i].BlockID == "1504")
                {
                    m_ClearData = GameDataManager.PTR.GOALBLOCK[i];

                    m_ClearData.m_iCurrCnt += m_iGold_Goal;

                    GameDataManager.PTR.GOALBLOCK[i] = m_ClearData;
                    break;
                }
            }
        }
        #endregion

        // The goal counts are already updated at this point; the goal label is refreshed only
        // after every dummy has landed.
        yield return null;

        // Same frame-by-frame lerp as MoveDummyBlock, but it works on the shared lists directly
        // rather than on copies, so nothing else should add to them until this loop ends.
        while (m_bisLoop)
        {
            for (int i = 0; i < m_LSGD_Block.Count; i++)
            {
                if (m_lEndIdx.Contains(i))
                    continue;

                m_LSGD_Block[i].transform.localPosition = new UnityEngine.Vector3(m_LSGD_Block[i].transform.localPosition.x, m_LSGD_Block[i].transform.localPosition.y, m_fDMPZ);
                // Each frame covers 10% of the remaining distance. A dummy whose fallback target
                // is its own position arrives on the first frame.
                m_LSGD_Block[i].transform.localPosition = Vector3.Lerp(m_LSGD_Block[i].transform.localPosition, m_LSGDelMovePos[i], 0.1f);
                m_fDist = Vector3.Distance(m_LSGD_Block[i].transform.localPosition, m_LSGDelMovePos[i]);

                if (m_fDist < 5f)
                {
                
                    if (!m_lEndIdx.Contains(i))
                    {
                        m_PBlockDummy.DeSpawn(m_LSGD_Block[i]);
                        m_lEndIdx.Add(i);
                    }
                    
                }
            }

            // The loop ends when every dummy has arrived. When no cell qualified, the list is
            // empty and the loop ends after its first frame.
            if (m_LSGD_Block.Count <= m_lEndIdx.Count)
                m_bisLoop = false;

            yield return null;
        }

        UIManager.PTR.SetGoalBlockLabel();
        // The shared lists are emptied here, so DeleteSilverGold starts its next sequence with
        // nothing left over.
        m_LSGD_Block.Clear();
        m_LSGDelMovePos.Clear();
    }

    /// <summary>
    /// Resets the data of every cell DeleteBlock worked on. DeleteBlock reads the codes of these
    /// same cells, so it has to run before this method.
    /// </summary>
    public void DelListBlockDataDelete(NormalBlock[,] map)
    {
        int x, y;
        int i;

        // Wrap cells have only their wrap block reset, so the block underneath keeps its data.
        for (i = 0; i < BlockManager.PTR.m_BlockCheck.m_lWrapDelBlock.Count; i++)
        {
            x = (int)BlockManager.PTR.m_BlockCheck.m_lWrapDelBlock[i].x;
            y = (int)BlockManager.PTR.m_BlockCheck.m_lWrapDelBlock[i].y;

            map[x, y].m_WrapBlock.ResetBlockData();
        }

        // Cells in the all-delete list are fully reset.
        for (i = 0; i < BlockManager.PTR.m_BlockCheck.m_lAllDelBlock.Count; i++)
        {
            x = (int)BlockManager.PTR.m_BlockCheck.m_lAllDelBlock[i].x;
            y = (int)BlockManager.PTR.m_BlockCheck.m_lAllDelBlock[i].y;
            map[x, y].ResetAllData();
        }
    }

    /// <summary>
    /// Called once per frame during the feast sequence; returns true when the sequence is over. On
    /// the first call it scans the board for goal blocks. After that it launches one random goal
    /// block per interval, spending one move for each, and moves the launched blocks to their goal
    /// icons. It credits each goal when its block arrives.
    /// </summary>
    public bool Feast_Del_Block(NormalBlock[,] map)
    {
        int idx = 0;
        int m_iRand = 0;
        int delX, delY;

        float		m_fDist = 0f;

        Vector3		DelMovePos = Vector3.zero;
        GoalBlock	m_ClearData;

        // ------------------------ 성찬상 - Start ------------------------
        if (!m_bisFFirst)
        {
            for (int x = 0; x < 8; x++)
            {
                for (int y = 0; y < 8; y++)
                {
                    for (int i = 0; i < GameDataManager.PTR.GOALBLOCK.Count; i++)
                    {
                        if (map[x, y].code == GameDataManager.PTR.GOALBLOCK[i].BlockID 
                            && map[x, y].code.Contains("010")
                            && !map[x,y].m_WrapBlock.code.Contains("070"))
                        {
                            m_FeastDel.Add(new UnityEngine.Vector2(x, y));
                            // The matching goal index picks the icon, in the same way as
                            // DeleteBlock: with N goals, goal i uses "GB_Img(i+1)".
                            idx = i;

                            switch (GameDataManager.PTR.GOALBLOCK.Count)
                            {
                                case 1:
                                    DelMovePos = GameObject.Find("GB_Img1").transform.position;
									map[x, y].SetAddMovePos(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                    break;
                                case 2:
                                    {
                                        switch (idx)
                                        {
                                            case 0:
                                                DelMovePos = GameObject.Find("GB_Img1").transform.position;
												map[x, y].SetAddMovePos(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                                break;
                                            case 1:
                                                DelMovePos = GameObject.Find("GB_Img2").transform.position;
												map[x, y].SetAddMovePos(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                                break;
                                        }
                                    }
                                    break;
                                case 3:
                                    {
                                        switch (idx)
                                        {
                                            case 0:
                                               DelMovePos = GameObject.Find("GB_Img1").transform.position;
											   map[x, y].SetAddMovePos(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                                break;
                                            case 1:
                                                DelMovePos = GameObject.Find("GB_Img2").transform.position;
                                                map[x, y].SetAddMovePos(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                                break;
                                            case 2:
                                                DelMovePos = GameObject.Find("GB_Img3").transform.position;
												map[x, y].SetAddMovePos(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                                break;
                                        }
                                    }
                                    break;
                                case 4:
                                    {

                                        switch (idx)
                                        {
                                            case 0:
                                                DelMovePos = GameObject.Find("GB_Img1").transform.position;
												map[x, y].SetAddMovePos(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                                break;
                                            case 1:
                                                DelMovePos = GameObject.Find("GB_Img2").transform.position;
												map[x, y].SetAddMovePos(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                                break;
                                            case 2:
                                                DelMovePos = GameObject.Find("GB_Img3").transform.position;
												map[x, y].SetAddMovePos(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                                break;
                                            case 3:
                                                DelMovePos = GameObject.Find("GB_Img4").transform.position;
												map[x, y].SetAddMovePos(new Vector3(DelMovePos.x, DelMovePos.y, m_fDMPZ));
                                                break;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            m_bisFFirst = true;
        }

        // If moves remain but the scan found no eligible goal block, the board is cleared at once.
        // Fixed cells are skipped, as are cells with wrap "0701" or code "1601". The feast state
        // is then reset and the call reports done.
        if (PlayerManager.PTR.m_iMoveCnt > 0 && m_FeastDel.Count <= 0)
        {
			BlockManager.PTR.m_BlockCombo.ResetBlockPoint(map);
            BlockManager.PTR.m_BlockCombo.ResetBlockLabel(map);

            for (int y = 0; y < 8; y++)
            {
                for (int x = 0; x < 8; x++)
                {
                    // Cells whose fix_enable is "1" are skipped, so they stay on the board.
                    if (map[x, y].fix_enable.Equals("1"))
                        continue;

                    if (map[x, y].m_WrapBlock.code.Equals("0701") ||   //체인스킬 
                        map[x, y].code.Equals("1601"))           //스톤 성찬상 귤 블럭
                        continue;

                    BlockManager.PTR.m_BlockInst.DeleteBlockInst(map, new UnityEngine.Vector2(x, y));
                    map[x, y].ResetAllData();
                }
            }

            // Reset the same way as the normal exit at the bottom, so the next feast starts from a
            // fresh scan.
            m_bisFirst = false;
            m_bisFFirst = false;
            m_fFeastTime = 0f;

            m_iTemp.Clear();
            m_iTemp2.Clear();
            m_FeastDel.Clear();
            m_FeastMoveBlock.Clear();
            return true;

        }

        // The timer adds deltaTime until it reaches 0.4 s, then goes back to 0 and opens the
        // launch gate. On the frame it resets, no time is added.
        if (m_fFeastTime < m_fTimeInterval)
            m_fFeastTime += Time.deltaTime;
        else if (m_fFeastTime >= m_fTimeInterval)
        {
            m_fFeastTime = 0f;
            m_bisFirst = false;
        }

        // A launch happens only when the gate is open. In every other frame the else branch moves
        // the launched blocks, so launching and moving never happen in the same call.
        if (!m_bisFirst)
        {

            // The check above returned if m_FeastDel was empty, so it has at least one entry here.
            if (PlayerManager.PTR.m_iMoveCnt > 0)
            {
                // Random draw without repeats: it retries until it finds an unused index. Example:
                // with 3 cells and indices {0,2} used, the draw repeats until it gets 1. Once
                // every index is used, the loop exits at once and m_iRand stays 0, which points at
                // a cell that was already launched, so no move is spent.
                while (true)
                {
					if (m_FeastDel.Count == m_iTemp2.Count)
						break;

                    m_iRand = UnityEngine.Random.Range(0, m_FeastDel.Count);
                    
                    //해당 숫자가 기존에 사용된게 아니라면
                    if (!m_iTemp2.Contains(m_iRand))
                    {
                        m_iTemp2.Add(m_iRand);
                        break;
                    }
                }

                delX = (int)m_FeastDel[m_iRand].x;
                delY = (int)m_FeastDel[m_iRand].y;

				// The cell's "Point" label is emptied, when the label exists.
				if(null != map[delX, delY].m_goPrefab && null != map[delX, delY].m_goPrefab.transform.FindChild("Point"))
					map[delX, delY].m_goPrefab.transform.FindChild("Point").GetComponent<tk2dTextMesh>().text = string.Empty;

                // Only the wrap instance is removed at launch; the block itself stays until it
                // arrives.
                BlockManager.PTR.m_BlockInst.DeleteWrapBlockInst(map, new UnityEngine.Vector2(delX, delY));

                // 이미 있는 놈은 제거
                if (!m_FeastMoveBlock.Contains(new Vector2(m_FeastDel[m_iRand].x, m_FeastDel[m_iRand].y)))
                {
                    // A newly launched cell costs one move, and the move counter UI is refreshed.
                    PlayerManager.PTR.m_iMoveCnt--;
                    UIManager.PTR.SetMoveCount();

				    m_FeastMoveBlock.Add(new Vector2(m_FeastDel[m_iRand].x, m_FeastDel[m_iRand].y));

				    SoundManager.PTR.PlayOnceSound("feast_pang");
                }
            }
            else // 0이라면
            {
                // With no moves left, nothing more is launched; ClearMovePos runs on every cell
                // that was not launched.
                for (int y = 0; y < 8; y++)
                {
                    for (int x = 0; x < 8; x++)
                    {
                        if (m_FeastMoveBlock.Contains(new Vector2(x, y)))
                            continue;

                        map[x, y].ClearMovePos();
                    }
                }
            }
            // Closing the gate gives the moving frames until the timer opens it again.
            m_bisFirst = true;
        }
        else
        {
            // Each launched block that has not arrived moves once per call.
            for (int i = 0; i < m_FeastMoveBlock.Count; i++)
            {
                if (m_iTemp.Contains(i))
                    continue;

                delX = (int)m_FeastMoveBlock[i].x;
                delY = (int)m_FeastMoveBlock[i].y;

                // The block's z is forced to the dummy depth, it moves 10% of the way toward its
                // first move target, and its prefab follows m_vBlockPos.
                map[delX, delY].m_vBlockPos = new Vector3(map[delX, delY].m_vBlockPos.x, map[delX, delY].m_vBlockPos.y, m_fDMPZ);
                Vector3 temp = new Vector3(map[delX, delY].m_vMovePos[0].x, map[delX, delY].m_vMovePos[0].y, m_fDMPZ);
                map[delX, delY].m_vBlockPos = Vector3.Lerp(map[delX, delY].m_vBlockPos, temp, 0.1f);

                map[delX, delY].m_goPrefab.transform.localPosition = map[delX, delY].m_vBlockPos;

                m_fDist = Vector3.Distance(map[delX, delY].m_vBlockPos, map[delX, delY].m_vMovePos[0]);

                // Within 5 units the block counts as arrived: goals are credited, score and labels
                // are updated, and the cell is removed.
                if (m_fDist < 5f)
                {
                    for (int j = 0; j < GameDataManager.PTR.GOALBLOCK.Count; j++)
                    {
                        if (GameDataManager.PTR.GOALBLOCK[j].BlockID == map[delX, delY].code)
                        {
                            m_ClearData = GameDataManager.PTR.GOALBLOCK[j];
                            // The goal grows by the block's m_iPoint rather than by one. For
                            // example, m_iPoint 3 raises m_iCurrCnt by 3. Every goal entry whose
                            // ID matches is credited.
                            m_ClearData.m_iCurrCnt += map[delX, delY].m_iPoint;
                            GameDataManager.PTR.GOALBLOCK[j] = m_ClearData;
                        }
                    }

					// Marking the index done keeps the arrived block from being moved or credited
					// again.
					m_iTemp.Add(i);
					map[delX, delY].m_goPrefab.transform.FindChild("Point").GetComponent<tk2dTextMesh>().text = string.Empty;

                    // The score is set before the instance is deleted and the cell reset, because
                    // both calls use this cell.
                    BlockManager.PTR.m_BlockCombo.SetSinglePlayerScore(map, new Vector2(delX, delY));
                    UIManager.PTR.SetPlayerScoreUI();
                    UIManager.PTR.SetGoalBlockLabel();
                    BlockManager.PTR.m_BlockInst.DeleteBlockInst(map, new UnityEngine.Vector2(delX, delY));
                    map[delX, delY].ResetAllData();
                }
            }
        }
        // ------------------------ 성찬상 - End ------------------------

        if (m_FeastMoveBlock.Count == m_iTemp.Count)
        {
            // The feast ends when every launched block has arrived. If nothing has been launched
            // yet, for example when no moves were left, both counts are 0 and the feast ends on
            // this call. With moves left, the first call launches one block, so the counts differ
            // until it arrives.
            m_bisFirst = false;
            m_bisFFirst = false;
            m_fFeastTime = 0f;

            m_iTemp.Clear();
            m_iTemp2.Clear();
            m_FeastDel.Clear();
            m_FeastMoveBlock.Clear();

            return true;
        }

        // The feast is still running; the caller should call again next frame.
        return false;
    }

    /// <summary>
    /// Removes the oldest combo text object.
    /// </summary>
    private void DeleteComboText()
    {
        // Queue.Dequeue throws InvalidOperationException on an empty queue, so this may only be
        // called after an object has been queued.
        GameObject comboText = m_lCTGO.Dequeue();
        UnityEngine.Object.Destroy(comboText);
    }
}
