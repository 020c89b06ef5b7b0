/*
 * Runs the in-game HUD: goal counters, moves left, score bar with three stars, the six item slots,
 * the sliding options menu, the five-moves banner and the block cursor. Init must run once first,
 * because it finds every scene object by name, caches it in the fields and adds the button
 * handlers. Reset_InGameUI then refills the HUD for each stage from the GameDataManager,
 * PlayerManager and BlockManager singletons. Item buttons write the chosen item into PopupManager
 * and BlockManager state, which the board logic reads. The options menu is a frame-driven step
 * machine in Update_InGame_Option_Btn, driven by m_bIGOption, m_bisShow, m_fIGTime and
 * m_iIGStatus.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// Not a MonoBehaviour, so Unity never calls into it on its own; Init, Reset_InGameUI and
/// Update_InGame_Option_Btn run only when another object calls them, and the option update also
/// needs to be called every frame.
/// </summary>
public class UI_InGame
{
    /// <summary>
    /// The four goal-slot arrays share one index, and slot i shows GOALBLOCK[i] while i is below
    /// the goal count.
    /// </summary>
    private GameObject[] m_goGoalBlock = null;      //게임블럭
    /// <summary>
    /// Check marks are only ever switched on by Update_GoalBlockText; SetGoalBlockUI switches them
    /// off again for a new stage.
    /// </summary>
    private Transform[] m_goCheck = null;           // Check 이펙트
    private tk2dSprite[] m_SUIGoalImage = null;     //게임블럭 이미지
    private tk2dTextMesh[] m_LUIGoalCnt = null;     //게임목표 개수
    private tk2dTextMesh m_LMoveCnt = null;         //이동갯수
    private GameObject m_goTemp = null;
    private tk2dTextMesh m_2DTM = null;             //점수 텍스트
    /// <summary>
    /// The bar value is split into three bands: 0 to 0.3 up to the stage score target, 0.3 to 0.6
    /// up to 1.2 times it, and 0.6 to 1.0 beyond that.
    /// </summary>
    private tk2dUIProgressBar m_2DPB = null;        //게임진행도
    private tk2dSprite m_SStar1 = null;
    private tk2dSprite m_SStar2 = null;
    private tk2dSprite m_SStar3 = null;
    /// <summary>
    /// Sum of every goal count times 1000, filled in by SetStageMaxScore; it stays 0 until that
    /// runs.
    /// </summary>
    private int Max_Score = 0;
    private float m_fPrevRatio = 0.0f;
    private float m_fRatio = 0.0f;
    private float m_fRatio1 = 0.0f;
    /// <summary>
    /// Bar value that earns the next star. It starts at 0.3 and moves to 0.6, then to about 0.98,
    /// as stars 1 and 2 are given.
    /// </summary>
    private float m_fBasicRatio = 0.0f;
    private bool m_bisChg = false;

    /// <summary>
    /// Looked up again on every SetLevelLabel call instead of in Init.
    /// </summary>
    private tk2dTextMesh m_Level = null;            //레벨
    
    /// <summary>
    /// The six item-slot arrays share one index. Slots 0 to 4 always hold items 0 to 4, and slot 5
    /// switches between two items (see SelectItem).
    /// </summary>
    private GameObject[] m_Check = null;
    private GameObject[] m_Number = null;
    private GameObject[] m_Lock = null;
    private GameObject[] m_Buy = null;
    private tk2dTextMesh[] m_Cnt = null;
    private tk2dUIItem[] m_Item_Btn = null;

    // 아이템 해금 추가
    private GameObject[] m_Item_LV_GO = null;
    /// <summary>
    /// Shows "LV. n" on a slot that is still locked, and is cleared once the slot unlocks.
    /// </summary>
    private tk2dTextMesh[] m_Item_Lv = null;
    private tk2dSprite[] m_ItemImg = null;
    /// <summary>
    /// Found under the same name as m_ItemImg[5]. SelectItem switches its sprite between bg_item_06
    /// and bg_item_07 to show which slot-5 item is active.
    /// </summary>
    private tk2dSprite m_6SlotImg = null;


    // 별 이펙트 위치
    private Vector3 m_vEffPos = Vector3.zero;

    // 옵션 버튼 추가
    private tk2dUIItem m_Option_Btn = null;
    private tk2dUIItem m_Option_Back_Btn = null;
    private tk2dUIItem m_BGM_Btn = null;
    private tk2dUIItem m_SFX_Btn = null;
    private tk2dUIItem m_Help_Btn = null;
    private tk2dUIItem m_Quit_Btn = null;

    /// <summary>
    /// The GameObjects behind the four menu buttons; the tweens move these transforms between their
    /// open and closed positions.
    /// </summary>
    private GameObject m_goBGM = null;
    private GameObject m_goSFX = null;
    private GameObject m_goHelp = null;
    private GameObject m_goQuit = null;
    /// <summary>
    /// Overlays shown while the matching sound preference is not 1.
    /// </summary>
    private GameObject m_goBGM_NOT = null;
    private GameObject m_goSFX_NOT = null;

    /// <summary>
    /// These colliders stay off while the menu is closed or moving, so the buttons only take clicks
    /// after On_Option turns them on.
    /// </summary>
    private BoxCollider m_bcBGM = null;
    private BoxCollider m_bcSFX = null;
    private BoxCollider m_bcHelp = null;
    private BoxCollider m_bcQuit = null;
    
    /// <summary>
    /// Backdrop for the open menu. Its click closes the menu through UIManager, and Off_Option
    /// hides it when the closing slide ends.
    /// </summary>
    private GameObject m_goIGBack = null;

    /// <summary>
    /// True while the menu is open. It picks the direction of the next animation and is flipped
    /// only when an animation finishes.
    /// </summary>
    public bool m_bisShow = false;
    /// <summary>
    /// Set to true to start one open or close animation; Update_InGame_Option_Btn clears it on the
    /// last step.
    /// </summary>
    public bool m_bIGOption = false;

    /// <summary>
    /// Seconds since the current animation started, plus a step counter from 0 to 4 that makes each
    /// staggered tween start only once.
    /// </summary>
    private float m_fIGTime = 0.0f;
    private int m_iIGStatus = 0;

    // Left 5 Move
    private GameObject m_goLeft5Move = null;
    /// <summary>
    /// Highlight frame that SetBlockCursor moves over a board cell and ResetBlockCursor parks away
    /// from the board.
    /// </summary>
    private GameObject m_goCursor = null;

    ~UI_InGame()
    {
    }

    /// <summary>
    /// Must run once before any other member. GameObject.Find only finds active objects and returns
    /// null for a missing name, so any missing or inactive name throws at the GetComponent or
    /// FindChild that follows. Calling Init again would add every OnClick handler a second time.
    /// </summary>
    public void Init()
    {
        m_Check = new GameObject[6];
        m_Number = new GameObject[6];
        m_Lock = new GameObject[6];
        m_Buy = new GameObject[6];
        m_Cnt = new tk2dTextMesh[6];
        m_Item_Btn = new tk2dUIItem[6];

        m_Item_Lv = new tk2dTextMesh[6];
        m_Item_LV_GO = new GameObject[6];

        m_ItemImg = new tk2dSprite[6];

        // Four goal slots are fixed in the layout, so stages with more than four goals show only
        // the first four.
        m_goGoalBlock = new GameObject[4];
        m_goCheck = new Transform[4];
        m_SUIGoalImage = new tk2dSprite[4];
        m_LUIGoalCnt = new tk2dTextMesh[4];

        for (int i = 0; i < 4; i++)
        {
            m_goGoalBlock[i] = GameObject.Find("Goal_Block_" + (i + 1));
            // Image and count objects are searched under each goal block, and the image name
            // carries the slot number (GB_Img1 to GB_Img4).
            m_SUIGoalImage[i] = m_goGoalBlock[i].transform.FindChild("GB_Img" + (i + 1)).GetComponent<tk2dSprite>();
            m_LUIGoalCnt[i] = m_goGoalBlock[i].transform.FindChild("GB_Cnt_Text").GetComponent<tk2dTextMesh>();
            
            m_goCheck[i] = m_goGoalBlock[i].transform.FindChild("GB_CHeck");
            m_goCheck[i].gameObject.SetActive(false);
        }
        
        m_LMoveCnt = GameObject.Find("MoveCnt_Font").GetComponent<tk2dTextMesh>();
        m_2DTM = GameObject.Find("InGame_Score").GetComponent<tk2dTextMesh>();
        m_2DPB = GameObject.Find("InGame_Progress").GetComponent<tk2dUIProgressBar>();

        m_SStar1 = GameObject.Find("star_1").GetComponent<tk2dSprite>();
        m_SStar2 = GameObject.Find("star_2").GetComponent<tk2dSprite>();
        m_SStar3 = GameObject.Find("star_3").GetComponent<tk2dSprite>();

        m_fBasicRatio = 0.3f;

        // Slot names run from 1 to 6. The buttons use the "itembox_0" prefix, so i = 0 finds
        // itembox_01.
        for (int i = 0; i < 6; i++)
        {
            m_ItemImg[i] = GameObject.Find("Item_Img" + (i + 1)).GetComponent<tk2dSprite>();
            m_Buy[i] = GameObject.Find("Item_Buy" + (i + 1));
            m_Check[i] = GameObject.Find("Item_Chk" + (i + 1));
            m_Cnt[i] = GameObject.Find("Item_Cnt" + (i + 1)).GetComponent<tk2dTextMesh>();
            m_Lock[i] = GameObject.Find("Item_Lock" + (i + 1));
            m_Number[i] = GameObject.Find("Item_Number" + (i + 1));
            m_Item_Btn[i] = GameObject.Find("itembox_0" + (i + 1)).GetComponent<tk2dUIItem>();
            m_Item_LV_GO[i] = GameObject.Find("Item_LV" + (i + 1));
            m_Item_Lv[i] = m_Item_LV_GO[i].GetComponent<tk2dTextMesh>();
        }

        m_6SlotImg = GameObject.Find("Item_Img6").GetComponent<tk2dSprite>();
        
        // 옵션 추가
        m_goBGM = GameObject.Find("IG_BGM_Btn");
        m_goSFX = GameObject.Find("IG_SFX_Btn");
        m_goHelp = GameObject.Find("IG_Help_Btn");
        m_goQuit = GameObject.Find("IG_Quit_Btn");
        // The backdrop is found and its tk2dUIItem taken before it is switched off, because
        // GameObject.Find cannot find it once it is inactive.
        m_goIGBack = GameObject.Find("IG_Option_Back");
        m_Option_Back_Btn = m_goIGBack.GetComponent<tk2dUIItem>();
        m_goIGBack.SetActive(false);

        m_goBGM_NOT = GameObject.Find("IG_BGM_NOT");
        m_goSFX_NOT = GameObject.Find("IG_SFX_NOT");

        // Only a stored 1 counts as on; any other value shows the crossed-out overlay.
        if (AESPlayerPrefs.GetInt("Player_Sound_BGM") == 1)
            m_goBGM_NOT.SetActive(false);
        else
            m_goBGM_NOT.SetActive(true);

        if (AESPlayerPrefs.GetInt("Player_Sound_SFX") == 1)
            m_goSFX_NOT.SetActive(false);
        else
            m_goSFX_NOT.SetActive(true);

        m_Option_Btn = GameObject.Find("IG_Option").GetComponent<tk2dUIItem>();
        m_BGM_Btn = m_goBGM.GetComponent<tk2dUIItem>();
        m_SFX_Btn = m_goSFX.GetComponent<tk2dUIItem>();
        m_Help_Btn = m_goHelp.GetComponent<tk2dUIItem>();
        m_Quit_Btn = m_goQuit.GetComponent<tk2dUIItem>();

        m_bcBGM = m_goBGM.GetComponent<BoxCollider>();
        m_bcSFX = m_goSFX.GetComponent<BoxCollider>();
        m_bcHelp = m_goHelp.GetComponent<BoxCollider>();
        m_bcQuit = m_goQuit.GetComponent<BoxCollider>();

        // Colliders start off because the menu starts closed; On_Option turns them on after the
        // opening slide.
        m_bcBGM.enabled = false;
        m_bcSFX.enabled = false;
        m_bcHelp.enabled = false;
        m_bcQuit.enabled = false;

        // Handlers are added only here, so Reset_InGameUI can run for every stage without stacking
        // them; open and close go through UIManager, the other four through this class.
        m_Option_Btn.OnClick += UIManager.PTR.Click_Option;
        m_Option_Back_Btn.OnClick += UIManager.PTR.Click_Close_Option;
        m_BGM_Btn.OnClick += Click_InGame_BGM_Btn;
        m_SFX_Btn.OnClick += Click_InGame_SFX_Btn;
        m_Help_Btn.OnClick += Click_InGame_Help_Btn;
        m_Quit_Btn.OnClick += Click_InGame_Quit_Btn;

        // left 5 move
        m_goLeft5Move = GameObject.Find("Left_5");
        m_goCursor = GameObject.Find("Cursor");
    }

    /// <summary>
    /// 인게임 UI 초기화!
    /// </summary>
    public void Reset_InGameUI()
    {
        SetInGameBGImage();
        SetLevelLabel();
        SetGoalBlockUI();
        Update_GoalBlockText();
        SetMoveCnt();
        ResetPlayerScore();
        SelectItem();
        BlockManager.PTR.m_BlockEffect.EndFeastTime();
        BlockManager.PTR.m_BlockEffect.ResetAllDragonProgress();

        // Forces the menu to the closed state. m_bIGOption, m_fIGTime and m_iIGStatus are not
        // reset here.
        m_bisShow = false;

        // These are the same closed positions that the closing tweens in Update_InGame_Option_Btn
        // move to, so a new stage starts with the menu folded away.
        m_goBGM.transform.localPosition = new Vector3(400, -50, -90);
        m_goSFX.transform.localPosition = new Vector3(385, 7, -90);
        m_goHelp.transform.localPosition = new Vector3(335, 52, -90);
        m_goQuit.transform.localPosition = new Vector3(275, 70, -90);

        // Read again on each reset so the overlays match preferences that may have changed since
        // Init.
        if (AESPlayerPrefs.GetInt("Player_Sound_BGM") == 1)
            m_goBGM_NOT.SetActive(false);
        else
            m_goBGM_NOT.SetActive(true);

        if (AESPlayerPrefs.GetInt("Player_Sound_SFX") == 1)
            m_goSFX_NOT.SetActive(false);
        else
            m_goSFX_NOT.SetActive(true);
    }

    /// <summary>
    /// Picks background material "Image/BG_InGame/M_Stage" + n from the clicked level. Levels 1 to
    /// 100 use ten levels per image: level 37 gives 37 / 10 + 1 = 4, and level 100 gives 10. Later
    /// levels use fifteen per image starting at 11: level 101 gives 1 / 15 + 11 = 11, level 115
    /// gives 1 + 10 = 11 and level 116 gives 12.
    /// </summary>
    private void SetInGameBGImage()
    {
        int iLv = PlayerManager.PTR.m_iClickLevel;
        int iChg = 0;

        if (iLv <= 100)
        {
            if (iLv % 10 == 0)
                iChg = iLv / 10;
            else
                iChg = iLv / 10 + 1;
        }
        else
        {
            iLv = iLv - 100;

            if (iLv % 15 == 0)
                iChg = iLv / 15 + 10;
            else
                iChg = iLv / 15 + 11;
        }

        // Indexes above 30 wrap with ((n - 30) % 20) + 10. So 31 becomes 11, 49 becomes 29 and 50
        // becomes 10, which keeps the result between 10 and 29.
        if (iChg > 30)
            iChg = ((iChg - 30) % 20) + 10;

        Material m = null;
        m = Resources.Load("Image/BG_InGame/M_Stage" + iChg) as Material;
        // The material is swapped on the BG_Img renderer found by name on each call.
        GameObject.Find("BG_Img").GetComponent<MeshRenderer>().material = m;
    }

    /// <summary>
    /// 레벨 UI 셋팅
    /// </summary>
    private void SetLevelLabel()
    {
        // Reads m_iClickLevel, the level chosen to play, not the player's progress level.
        m_Level = GameObject.Find("Level_Text").GetComponent<tk2dTextMesh>();
        m_Level.text = "LV. " + PlayerManager.PTR.m_iClickLevel;
    }

    /// <summary>
    /// 게임 목표 UI 셋팅
    /// </summary>
    private void SetGoalBlockUI()
    {
        int iCount = 0;
        float fWidth = 120.0f;
        Vector3 vPos = Vector3.zero;
        iCount = GameDataManager.PTR.GOALBLOCK.Count;

        if (GameDataManager.PTR.GOALBLOCK.Count == 1)
            vPos = new Vector3(40, -72, -20);
        else if (GameDataManager.PTR.GOALBLOCK.Count == 2)
            vPos = new Vector3(-15, -72, -20);
        else if (GameDataManager.PTR.GOALBLOCK.Count == 3)
            vPos = new Vector3(-70, -72, -20);
        else if (GameDataManager.PTR.GOALBLOCK.Count == 4)
            vPos = new Vector3(-140, -72, -20);

        // Every slot's check mark is switched off first so marks from the last stage do not carry
        // over.
        for (int i = 0; i < 4; i++)
        {
            m_goCheck[i].gameObject.SetActive(false);

            if (iCount > i)
            {
                // Slot i goes to the row start plus i times 120 on x, keeping the row's y and z.
                m_goGoalBlock[i].transform.localPosition = vPos + new Vector3(i * fWidth, 0, 0);

                // The BlockID string chooses both the sprite collection and the sprite name. An ID
                // not listed here leaves the slot's sprite as it was from an earlier stage.
                switch (GameDataManager.PTR.GOALBLOCK[i].BlockID)
                {
                    case "0101":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"ingame_block_1");
                        break;

                    case "0102":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"ingame_block_2");
                        break;

                    case "0103":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"ingame_block_3");
                        break;

                    case "0104":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"ingame_block_4");
                        break;

                    case "0105":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"ingame_block_5");
                        break;

                    case "0106":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"ingame_block_6");
                        break;

                    case "0301":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"obstacle_flower");
                        break;

                    case "0501":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"ingame_block_rock");
                        break;

                    case "0701":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"ingame_block_net");
                        break;

                    case "0803":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"Silver_03");
                        break;

                    case "6001":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"jam_001");
                        break;

                    case "6002":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"jam_002");
                        break;

                    case "6003":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"jam_003");
                        break;

                    case "7001":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"ob_pig_red");
                        break;

                    case "7002":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"ob_pig_blue");
                        break;

                    case "1504":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"ob_gold_04");
                        break;

                    case "1601":
                        m_SUIGoalImage[i].Collection = Resources.Load(@"Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;
                        m_SUIGoalImage[i].SetSprite(@"bomb_normal");
                        break;
                }
                // Scale is set back to 0.6 after every sprite change so every goal icon shows at
                // the same size.
                m_SUIGoalImage[i].scale = new Vector3(0.6f, 0.6f, 1.0f);
            }

            else
                m_goGoalBlock[i].transform.localPosition = new Vector3(0, 0, 1000);
            
        }
    }

    // 게임 목표 UI Text 업뎃

    /// <summary>
    /// m_LUIGoalCnt 목표 텍스트 업뎃
    /// </summary>
    public void Update_GoalBlockText()
    {
        int iCount = 0;
        int iGoalCnt = 0;
        int iCurrCnt = 0;
       
        iCount = GameDataManager.PTR.GOALBLOCK.Count;

        for (int i = 0; i < 4; i++)
        {
            if (iCount > i)
            {
                iGoalCnt = GameDataManager.PTR.GOALBLOCK[i].m_iGoalCnt;
                iCurrCnt = GameDataManager.PTR.GOALBLOCK[i].m_iCurrCnt;

                // Any ID containing "700" shows as one unit: "1/1" once the current count reaches
                // the goal count and "0/1" before that, whatever the real counts are.
                if(GameDataManager.PTR.GOALBLOCK[i].BlockID.Contains("700"))
                {
                    if (GameDataManager.PTR.GOALBLOCK[i].m_iCurrCnt >= GameDataManager.PTR.GOALBLOCK[i].m_iGoalCnt)
                        m_LUIGoalCnt[i].text = "1/1";
                    else
                        m_LUIGoalCnt[i].text = "0/1";
                }
                else
                    m_LUIGoalCnt[i].text = GameDataManager.PTR.GOALBLOCK[i].m_iCurrCnt + "/" + GameDataManager.PTR.GOALBLOCK[i].m_iGoalCnt;
                
                if (GameDataManager.PTR.GOALBLOCK[i].m_iCurrCnt >= GameDataManager.PTR.GOALBLOCK[i].m_iGoalCnt)
                    m_goCheck[i].gameObject.SetActive(true);
            }
        }
    }

    // 남은 이동 수 UI셋팅
    public void SetMoveCnt()
    {
        // Shows PlayerManager's move count as plain text; nothing here changes that count.
        m_LMoveCnt.text = PlayerManager.PTR.m_iMoveCnt.ToString();
    }

    // 점수 UI 셋팅
    public void SetStageMaxScore()
    {
        Max_Score = 0;

        for (int i = 0; i < GameDataManager.PTR.GOALBLOCK.Count; i++)
        {
            Max_Score += (GameDataManager.PTR.GOALBLOCK[i].m_iGoalCnt * 1000);
        }
    }

    /// <summary>
    /// Updates the score text and bar, then gives at most one new star per call, so a jump past two
    /// thresholds at once adds the second star on a later call. Example with Max_Score 50000: score
    /// 25000 gives 0.15, score 55000 gives 0.3 + 0.5 * 0.3 = 0.45, and score 80000 gives 0.6 +
    /// (20000 / 40000) * 0.4 = 0.8.
    /// </summary>
    public void SetPlayerScoreUI()
    {

        // Zero is handled on its own because the "0,0" pattern pads to at least two digits (0
        // would show as "00"). A value like 12345 shows as "12,345", with the separator taken from
        // the current culture.
        if (PlayerManager.PTR.m_iPlayerScore == 0)
            m_2DTM.text = "0";
        else
            m_2DTM.text = string.Format("{0:0,0}", PlayerManager.PTR.m_iPlayerScore);

        if (PlayerManager.PTR.m_iPlayerScore < Max_Score)
        {
            m_fRatio = (float)PlayerManager.PTR.m_iPlayerScore / (float)Max_Score;
            m_fRatio = m_fRatio * 0.3f;
            m_2DPB.Value = m_fRatio;
        }
        else if (Max_Score <= PlayerManager.PTR.m_iPlayerScore && PlayerManager.PTR.m_iPlayerScore < (Max_Score * 1.2f))
        {
            // Second band: the score's share of the span from Max_Score to 1.2 times Max_Score is
            // scaled to 0.3 and added to 0.3.
            m_fRatio = (PlayerManager.PTR.m_iPlayerScore - Max_Score) / (Max_Score * 0.2f);
            m_fRatio = m_fRatio * 0.3f;
            m_2DPB.Value = 0.3f + m_fRatio;
        }
        else if ((Max_Score * 1.2f) <= PlayerManager.PTR.m_iPlayerScore)
        {
            // Third band: the span from 1.2 times to 2 times Max_Score maps onto 0.6 to 1.0, so a
            // score of twice Max_Score gives exactly 1.0.
            m_fRatio = (PlayerManager.PTR.m_iPlayerScore - (Max_Score * 1.2f)) / (Max_Score * 0.8f);
            m_fRatio = m_fRatio * 0.4f;
            m_2DPB.Value = 0.6f + m_fRatio;
        }

        // The star check compares the bar value, not the score, so the thresholds 0.3 and 0.6
        // match Max_Score and 1.2 times Max_Score.
        if (m_2DPB.Value >= m_fBasicRatio)
        {
            if (PlayerManager.PTR.m_iStarPoint < 3)
            {
                PlayerManager.PTR.m_iStarPoint += 1;
                SetPlayerScoreProgress();
                // The first step adds 0.3, moving the threshold to 0.6; after that, 0.38 is added,
                // putting the third star just under a full bar.
                if (m_fBasicRatio < 0.6f)
                    m_fBasicRatio += 0.3f;
                else
                    m_fBasicRatio += 0.38f;

                m_bisChg = false;
            }
        }
        
    }

    /// <summary>
    /// Clears both the stored score and star count and the HUD that shows them, and sets the star
    /// threshold back to 0.3 so star awards start over.
    /// </summary>
    private void ResetPlayerScore()
    {
        PlayerManager.PTR.m_iPlayerScore = 0;
        PlayerManager.PTR.m_iStarPoint = 0;

        m_2DTM.text = "0";
        m_2DPB.Value = 0.0f;

        m_fBasicRatio = 0.3f;

        m_SStar1.SetSprite("icon_star_gray");
        m_SStar2.SetSprite("icon_star_gray");
        m_SStar3.SetSprite("icon_star_gray");
    }

    /// <summary>
    /// Colors the star just earned, chosen by m_iStarPoint, and plays the star effect at that
    /// star's world position. The color sprite comes from the stage's star type, found with
    /// GetGameStarType for m_iClickLevel.
    /// </summary>
    private void SetPlayerScoreProgress()
    {
        string s1 = string.Empty;
        string sTemp = string.Empty;

        sTemp = GameDataManager.PTR.GetGameStarType(PlayerManager.PTR.m_iClickLevel);

        // Only the six type codes listed here pick a color sprite; any other value leaves s1
        // empty.
        switch (sTemp)
        {
            case "0101":
                s1 = @"icon_star_red";
                break;
            case "0102":
                s1 = @"icon_star_blue";
                break;
            case "0103":
                s1 = @"icon_star_yellow";
                break;
            case "0104":
                s1 = @"icon_star_green";
                break;
            case "0105":
                s1 = @"icon_star_purple";
                break;
            case "0106":
                s1 = @"icon_star_orange";
                break;
        }

        if (PlayerManager.PTR.m_iStarPoint == 1)
        {
            m_vEffPos = GameObject.Find("star_1").transform.position;
            EffectManager.PTR.CreateEffect("Eff_Ingame_Star", m_vEffPos, Vector3.zero, string.Empty);
            m_SStar1.SetSprite(s1);
        }
        else if (PlayerManager.PTR.m_iStarPoint == 2)
        {
            m_vEffPos = GameObject.Find("star_2").transform.position;
            EffectManager.PTR.CreateEffect("Eff_Ingame_Star", m_vEffPos, Vector3.zero, string.Empty);
            m_SStar2.SetSprite(s1);
        }
        else if (PlayerManager.PTR.m_iStarPoint == 3)
        {
            m_vEffPos = GameObject.Find("star_3").transform.position;
            EffectManager.PTR.CreateEffect("Eff_Ingame_Star", m_vEffPos, Vector3.zero, string.Empty);
            m_SStar3.SetSprite(s1);
        }
    }

    // 아이템 우선순위 로직
    public void SelectItem()
    {
        string sIdx = string.Empty;

        int iItemId = 0;
        int iClick = 3;
        int iLevel = 0;
        int iItemCnt = 0;

        // The level used for unlocking comes from the server data when logged in and from local
        // save data otherwise.
        if (NetworkManager.m_bisLogin)
        {
            iLevel = GameDataManager.PTR.GetPlayerGameLevel();
        }
        else
        {
            iLevel = LocalDataManager.PTR.Data.GetCurrLevel();
        }

        List<string> sKeys = new List<string>(GameDataManager.PTR.CREATEMAPDATA.Keys);

        // The first key that matches either test decides iClick and stops the loop, so the order
        // of the keys matters when both kinds are present.
        for (int i = 0; i < sKeys.Count; i++)
        {
            if (sKeys[i].Contains("110") || GameDataManager.PTR.ISDIRT)  // STOPPER 110 이 있으면 STOPPER 풀기
            {
                iClick = 1;         // 지우개
                break;
            }
            else if (sKeys[i].Contains("150") || sKeys[i].Contains("080"))  // Snowman 150 이 있으면 SNOWMAN 풀기
            {
                iClick = 2;         // 지팡이
                break;
            }
        }

        for (int i = 0; i < 8; i++)                  // 지팡이를 풀어야 한다는 것을 한번 더 체크
        {
            for (int j = 0; j < 8; j++)
            {
                // Any of these three codes on the 8x8 board forces iClick to 2, even when the key
                // scan above chose 1.
                if (BlockManager.PTR.Map_Data[i, j].code.Equals("0801") || BlockManager.PTR.Map_Data[i, j].code.Equals("1501") || BlockManager.PTR.Map_Data[i, j].code.Equals("1502"))
                    iClick = 2;
            }
        }
        
        for (int i = 0; i < 6; i++)
        {
            switch (i)
            {
                case 0:
                    iItemId = 0;
                    // Removing a handler that was never added does nothing, so the remove-then-add
                    // pair keeps exactly one subscription however many times SelectItem runs.
                    m_Item_Btn[0].OnClick -= SelectTrickle;
                    m_Item_Btn[0].OnClick += SelectTrickle;
                    break;

                case 1:
                    iItemId = 1;
                    m_Item_Btn[1].OnClick -= SelectSpoon;
                    m_Item_Btn[1].OnClick += SelectSpoon;
                    break;

                case 2:
                    iItemId = 2;
                    m_Item_Btn[2].OnClick -= SelectStraw;
                    m_Item_Btn[2].OnClick += SelectStraw;
                    break;

                case 3:
                    iItemId = 3;
                    m_Item_Btn[3].OnClick -= SelectRain;
                    m_Item_Btn[3].OnClick += SelectRain;
                    break;

                case 4:
                    iItemId = 4;
                    m_Item_Btn[4].OnClick -= SelectPocket;
                    m_Item_Btn[4].OnClick += SelectPocket;
                    break;

                case 5:
                    // Slot 5 holds item 11 when iClick is 2 and item 5 otherwise. Both handlers
                    // are removed first so switching between stages never leaves both bound.
                    if (iClick == 2)
                    {
                        iItemId = 11;
                        m_Item_Btn[5].OnClick -= SelectWand;
                        m_Item_Btn[5].OnClick -= SelectClean;
                        m_Item_Btn[5].OnClick += SelectWand;
                    }
                    else
                    {
                        iItemId = 5;
                        m_Item_Btn[5].OnClick -= SelectWand;
                        m_Item_Btn[5].OnClick -= SelectClean;
                        m_Item_Btn[5].OnClick += SelectClean;
                    }
                    break;
            }

            // A slot unlocks when its unlock level + 1 is at or below the player level. Example:
            // unlock level 9 needs level 10, and the locked label reads "LV. 10".
            if (GameDataManager.PTR.GetItemUnLockLevel(iItemId) + 1 <= iLevel)
            {
                m_Item_LV_GO[i].SetActive(false);
                m_Item_Lv[i].text = string.Empty;

                if (NetworkManager.m_bisLogin)
                {
                    iItemCnt = GameDataManager.PTR.GetItemLeftCount(iItemId);
                }
                else
                {
                    // Offline save data keeps item 11 at index 6, which is also where SelectWand
                    // reads it.
                    if (iItemId == 11)
                        iItemCnt = LocalDataManager.PTR.Data.GetItemCnt(6);
                    else
                        iItemCnt = LocalDataManager.PTR.Data.GetItemCnt(iItemId);
                }

                // Clears any dimming left by ResetToggle on a slot that is unlocked.
                m_ItemImg[i].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

                if (iItemCnt > 0)
                {
                    m_Buy[i].SetActive(false);
                    m_Cnt[i].text = iItemCnt.ToString();
                    m_Number[i].SetActive(true);
                    m_Check[i].SetActive(false);

                    // In slot 5 the lock icon stays on when iClick is 3, even when the item is
                    // unlocked and owned, and the slot image shows bg_item_06 except in the iClick
                    // 2 case, where it shows bg_item_07.
                    if (i == 5)
                    {
                        if (iClick == 1)        // 지우개 풀어라
                        {
                            m_Lock[i].SetActive(false);
                            m_6SlotImg.SetSprite("bg_item_06");
                        }
                        else if (iClick == 2)   // 지팡이 풀어라
                        {
                            m_Lock[i].SetActive(false);
                            m_6SlotImg.SetSprite("bg_item_07");
                        }
                        else if (iClick == 3)
                        {
                            m_Lock[i].SetActive(true);
                            m_6SlotImg.SetSprite("bg_item_06");
                        }
                    }
                    else
                    {
                        m_Lock[i].SetActive(false);
                    }
                }
                else
                {
                    // When the item is unlocked but none are left, the slot shows the buy icon
                    // instead of a count; tapping it then opens the item popup in the Select
                    // handlers.
                    m_Buy[i].SetActive(true);
                    m_Cnt[i].text = string.Empty;
                    m_Number[i].SetActive(false);
                    m_Check[i].SetActive(false);

                    if (i == 5)
                    {
                        if (iClick == 1)        // 지우개 풀어라
                        {
                            m_Lock[i].SetActive(false);
                            m_6SlotImg.SetSprite("bg_item_06");
                        }
                        else if (iClick == 2)   // 지팡이 풀어라
                        {
                            m_Lock[i].SetActive(false);
                            m_6SlotImg.SetSprite("bg_item_07");
                        }
                        else if (iClick == 3)
                        {
                            m_Lock[i].SetActive(true);
                            m_6SlotImg.SetSprite("bg_item_06");
                        }
                    }
                    else
                    {
                        m_Lock[i].SetActive(false);
                    }
                }
            }
            else
            {
                // Locked slots hide the count and buy icon and show the level needed, using the
                // same +1 as the unlock test.
                m_Lock[i].SetActive(true);
                m_Buy[i].SetActive(false);
                m_Cnt[i].text = string.Empty;
                m_Number[i].SetActive(false);
                m_Check[i].SetActive(false);
                m_Item_LV_GO[i].SetActive(true);
                m_Item_Lv[i].text = "LV. " + (GameDataManager.PTR.GetItemUnLockLevel(iItemId) + 1);
            }
        }
    }

    // 토글 체크
    private void ResetToggle(int index)
    {
        for (int i = 0; i < 6; i++)
        {
            if (i == index)
            {
                m_Check[i].SetActive(true);
                m_ItemImg[i].color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
            }
            else
            {
                m_Check[i].SetActive(false);
                m_ItemImg[i].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
        }
    }

    // 전체 토글 OFF
    public void Reset_All_Item_Toggle()
    {
        for (int i = 0; i < 6; i++)
        {
            m_Check[i].SetActive(false);
            m_ItemImg[i].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
    }

    /// <summary>
    /// Clears the item selection in both the UI and PopupManager, and also returns BlockManager to
    /// INPUT with no logic or item order pending. ResetSelectItem below clears only the selection
    /// and the item order.
    /// </summary>
    public void ResetItemData()
    {
        UIManager.PTR.m_bisItemClick = false;
        PopupManager.PTR.m_iInGameItemId = -1;
        PopupManager.PTR.m_iPrevItemID = -1;
        BlockManager.PTR.m_Status = LogicStatus.INPUT;
        BlockManager.PTR.m_ItemLogic = Itemorder.NONE;
        BlockManager.PTR.m_LogicSta = Logicorder.NONE;
    }

    public void ResetSelectItem()
    {
        UIManager.PTR.m_bisItemClick = false;
        PopupManager.PTR.m_iInGameItemId = -1;
        PopupManager.PTR.m_iPrevItemID = -1;
        BlockManager.PTR.m_ItemLogic = Itemorder.NONE;
    }
    ///////////////
    // 아이템 버튼
    ///////////////
    public void SelectTrickle()
    {
        InputManager.PTR.ClearInput();

        if (UIManager.PTR.m_bisItemClick && PopupManager.PTR.m_iInGameItemId == 0)
        {
            UIManager.PTR.m_bisItemClick = false;
            Reset_All_Item_Toggle();
            ResetSelectItem();
            BlockManager.PTR.m_BlockItem.ResetItemFlag();

            BlockManager.PTR.m_Status = LogicStatus.INPUT;
            BlockManager.PTR.m_LogicSta = Logicorder.NONE;
            BlockManager.PTR.m_ItemLogic = Itemorder.NONE;

            BlockManager.PTR.m_bItemNetwork = false;
            return;
        }

        // m_iPrevItemID keeps the first item picked while nothing was pending; SelectRain,
        // SelectClean and SelectWand fall back to it when they have no target.
        if (PopupManager.PTR.m_iPrevItemID == -1)
            PopupManager.PTR.m_iPrevItemID = 0;

        PopupManager.PTR.m_iInGameItemId = 0;

        int iCurrLevel = 0;
        int iLeftItem = 0;
        int iUnLockLevel = GameDataManager.PTR.GetItemUnLockLevel(0);

        if (NetworkManager.m_bisLogin)
        {
            iCurrLevel = GameDataManager.PTR.GetCurrLevel();
            iLeftItem = GameDataManager.PTR.GetItemLeftCount(0);
        }
        else
        {
            iCurrLevel = LocalDataManager.PTR.Data.GetCurrLevel();
            iLeftItem = LocalDataManager.PTR.Data.GetItemCnt(0);
        }

        // Here the unlock test compares the raw unlock level with GetCurrLevel.
        if (iUnLockLevel > iCurrLevel)
            return;

        if (iLeftItem > 0)
        {
            UIManager.PTR.m_bisItemClick = true;
            ResetToggle(0);
            BlockManager.PTR.m_ItemLogic = Itemorder.TRICKLE;
        }
        else
        {
            // Input stays off while the item popup is open, and the popup is left to turn it back
            // on.
            InputManager.PTR.SetInputEnable(false);
            PopupManager.PTR.Show_Popup("Popup_ingame_Item", Popup_SP.LEFT, true);
        }

        // The tutorial callback runs after a selection or popup but not after the cancel or lock
        // returns above.
        TutorialManager.PTR.Tuto_InGame_Callback();
    }

	/// <summary>
	/// Same flow as SelectTrickle for item 1, but it also clears the block cursor first and does
	/// not call ResetItemFlag when cancelled.
	/// </summary>
	public void SelectSpoon()
    {
        InputManager.PTR.ClearInput();
        UIManager.PTR.ResetBlockCursor();

        if (UIManager.PTR.m_bisItemClick && PopupManager.PTR.m_iInGameItemId == 1)
        {
            UIManager.PTR.m_bisItemClick = false;
            Reset_All_Item_Toggle();
            ResetSelectItem();

            BlockManager.PTR.m_Status = LogicStatus.INPUT;
            BlockManager.PTR.m_LogicSta = Logicorder.NONE;
            BlockManager.PTR.m_ItemLogic = Itemorder.NONE;

            BlockManager.PTR.m_bItemNetwork = false;
            return;
        }

        if (PopupManager.PTR.m_iPrevItemID == -1)
            PopupManager.PTR.m_iPrevItemID = 1;

        PopupManager.PTR.m_iInGameItemId = 1;

        int iCurrLevel = 0;
        int iLeftItem = 0;
        int iUnLockLevel = GameDataManager.PTR.GetItemUnLockLevel(1);

        if (NetworkManager.m_bisLogin)
        {
            iCurrLevel = GameDataManager.PTR.GetCurrLevel();
            iLeftItem = GameDataManager.PTR.GetItemLeftCount(1);
        }
        else
        {
            iCurrLevel = LocalDataManager.PTR.Data.GetCurrLevel();
            iLeftItem = LocalDataManager.PTR.Data.GetItemCnt(1);
        }

        if (iUnLockLevel > iCurrLevel)
            return;

        if (iLeftItem > 0)
        {
            UIManager.PTR.m_bisItemClick = true;
            ResetToggle(1);
            BlockManager.PTR.m_ItemLogic = Itemorder.SPOON;
        }
        else
        {
            InputManager.PTR.SetInputEnable(false);
            PopupManager.PTR.Show_Popup("Popup_ingame_Item", Popup_SP.LEFT, true);
        }

        TutorialManager.PTR.Tuto_InGame_Callback();
    }

    /// <summary>
    /// Same flow as SelectSpoon for item 2, with the STRAW item order.
    /// </summary>
    public void SelectStraw()
    {
        InputManager.PTR.ClearInput();

        UIManager.PTR.ResetBlockCursor();

        if (UIManager.PTR.m_bisItemClick && PopupManager.PTR.m_iInGameItemId == 2)
        {
            UIManager.PTR.m_bisItemClick = false;
            Reset_All_Item_Toggle();
            ResetSelectItem();

            BlockManager.PTR.m_Status = LogicStatus.INPUT;
            BlockManager.PTR.m_LogicSta = Logicorder.NONE;
            BlockManager.PTR.m_ItemLogic = Itemorder.NONE;

            BlockManager.PTR.m_bItemNetwork = false;
            return;
        }

        if (PopupManager.PTR.m_iPrevItemID == -1)
            PopupManager.PTR.m_iPrevItemID = 2;

        PopupManager.PTR.m_iInGameItemId = 2;

        int iCurrLevel = 0;
        int iLeftItem = 0;
        int iUnLockLevel = GameDataManager.PTR.GetItemUnLockLevel(2);

        if (NetworkManager.m_bisLogin)
        {
            iCurrLevel = GameDataManager.PTR.GetCurrLevel();
            iLeftItem = GameDataManager.PTR.GetItemLeftCount(2);
        }
        else
        {
            iCurrLevel = LocalDataManager.PTR.Data.GetCurrLevel();
            iLeftItem = LocalDataManager.PTR.Data.GetItemCnt(2);
        }

        if (iUnLockLevel > iCurrLevel)
            return;

        if (iLeftItem > 0)
        {
            UIManager.PTR.m_bisItemClick = true;
            ResetToggle(2);
            BlockManager.PTR.m_ItemLogic = Itemorder.STRAW;
        }
        else
        {
            InputManager.PTR.SetInputEnable(false);
            PopupManager.PTR.Show_Popup("Popup_ingame_Item", Popup_SP.LEFT, true);
        }
        
        TutorialManager.PTR.Tuto_InGame_Callback();
    }

    /// <summary>
    /// Used at once rather than toggled. If stock remains and the board has a target, it switches
    /// BlockManager to LOGIC with the RAIN item order and turns input off. There is no tap-again
    /// cancel, and with no target it only restores the earlier item ID or clears the selection.
    /// </summary>
    public void SelectRain()
    {
        bool isEnter = false;

        // A target is any board cell whose code is in CLEARID, as long as its cover code is not
        // "0004".
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (GameDataManager.PTR.CLEARID.Contains(BlockManager.PTR.Map_Data[i, j].code))
                {
                    if (!BlockManager.PTR.Map_Cover[i, j].code.Equals("0004"))
                        isEnter = true;
                }
            }
        }

        InputManager.PTR.ClearInput();
        UIManager.PTR.ResetBlockCursor();

        PopupManager.PTR.m_iInGameItemId = 3;

        int iCurrLevel = 0;
        int iLeftItem = 0;
        int iUnLockLevel = GameDataManager.PTR.GetItemUnLockLevel(3);

        if (NetworkManager.m_bisLogin)
        {
            iCurrLevel = GameDataManager.PTR.GetCurrLevel();
            iLeftItem = GameDataManager.PTR.GetItemLeftCount(3);
        }
        else
        {
            iCurrLevel = LocalDataManager.PTR.Data.GetCurrLevel();
            iLeftItem = LocalDataManager.PTR.Data.GetItemCnt(3);
        }

        if (iUnLockLevel > iCurrLevel)
            return;

        if (iLeftItem > 0)
        {
            // With no target, the early return sets no item order and calls no tutorial callback.
            if (!isEnter)
            {
                if (PopupManager.PTR.m_iPrevItemID == -1)
                {
                    ResetSelectItem();
                }
                else
                {
                    PopupManager.PTR.m_iInGameItemId = PopupManager.PTR.m_iPrevItemID;
                }

                return;
            }
            UIManager.PTR.m_bisItemClick = true;
            ResetToggle(3);
            // The status, logic order and item order are all set together so the board logic
            // starts the rain item without waiting for a board tap.
            BlockManager.PTR.m_Status = LogicStatus.LOGIC;
            BlockManager.PTR.m_LogicSta = Logicorder.ITEM;
            BlockManager.PTR.m_ItemLogic = Itemorder.RAIN;
            InputManager.PTR.SetInputEnable(false);
        }
        else
        {
            InputManager.PTR.SetInputEnable(false);
            PopupManager.PTR.Show_Popup("Popup_ingame_Item", Popup_SP.LEFT, true);
        }

        TutorialManager.PTR.Tuto_InGame_Callback();
    }

    /// <summary>
    /// Same toggle flow as SelectSpoon for item 4, with the POCKET item order.
    /// </summary>
    public void SelectPocket()
    {
        InputManager.PTR.ClearInput();
        UIManager.PTR.ResetBlockCursor();
        if (UIManager.PTR.m_bisItemClick && PopupManager.PTR.m_iInGameItemId == 4)
        {
            UIManager.PTR.m_bisItemClick = false;
            Reset_All_Item_Toggle();
            ResetSelectItem();

            BlockManager.PTR.m_Status = LogicStatus.INPUT;
            BlockManager.PTR.m_LogicSta = Logicorder.NONE;
            BlockManager.PTR.m_ItemLogic = Itemorder.NONE;

            BlockManager.PTR.m_bItemNetwork = false;
            return;
        }

        if (PopupManager.PTR.m_iPrevItemID == -1)
            PopupManager.PTR.m_iPrevItemID = 4;

        PopupManager.PTR.m_iInGameItemId = 4;

        int iCurrLevel = 0;
        int iLeftItem = 0;
        int iUnLockLevel = GameDataManager.PTR.GetItemUnLockLevel(4);

        if (NetworkManager.m_bisLogin)
        {
            iCurrLevel = GameDataManager.PTR.GetCurrLevel();
            iLeftItem = GameDataManager.PTR.GetItemLeftCount(4);
        }
        else
        {
            iCurrLevel = LocalDataManager.PTR.Data.GetCurrLevel();
            iLeftItem = LocalDataManager.PTR.Data.GetItemCnt(4);
        }

        if (iUnLockLevel > iCurrLevel)
            return;

        if (iLeftItem > 0)
        {
            UIManager.PTR.m_bisItemClick = true;
            ResetToggle(4);
            BlockManager.PTR.m_ItemLogic = Itemorder.POCKET;
        }
        else
        {
            InputManager.PTR.SetInputEnable(false);
            PopupManager.PTR.Show_Popup("Popup_ingame_Item", Popup_SP.LEFT, true);
        }

        TutorialManager.PTR.Tuto_InGame_Callback();
    }


    /// <summary>
    /// Runs item 5 at once like SelectRain, but a target here is a board cell whose code contains
    /// "110" and whose frame code is not "0002" and cover code is not "0004".
    /// </summary>
    public void SelectClean()
    {
        bool isEnter = false;

        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (BlockManager.PTR.Map_Data[i, j].code.Contains("110"))
                {
                    if (!BlockManager.PTR.Map_Frame[i, j].code.Equals("0002") && !BlockManager.PTR.Map_Cover[i, j].code.Equals("0004"))
                        isEnter = true;
                }
            }
        }

        InputManager.PTR.ClearInput();
        UIManager.PTR.ResetBlockCursor();

        PopupManager.PTR.m_iInGameItemId = 5;

        int iCurrLevel = 0;
        int iLeftItem = 0;
        int iUnLockLevel = GameDataManager.PTR.GetItemUnLockLevel(5);
        if (NetworkManager.m_bisLogin)
        {
            iCurrLevel = GameDataManager.PTR.GetCurrLevel();
            iLeftItem = GameDataManager.PTR.GetItemLeftCount(5);
        }
        else
        {
            iCurrLevel = LocalDataManager.PTR.Data.GetCurrLevel();
            iLeftItem = LocalDataManager.PTR.Data.GetItemCnt(5);
        }

        if (iUnLockLevel > iCurrLevel)
            return;

        if (iLeftItem > 0)
        {
            if (!isEnter)
            {
                if (PopupManager.PTR.m_iPrevItemID == -1)
                {
                    ResetSelectItem();
                }
                else
                {
                    PopupManager.PTR.m_iInGameItemId = PopupManager.PTR.m_iPrevItemID;
                }

                return;
            }

            InputManager.PTR.SetInputEnable(false);
            UIManager.PTR.m_bisItemClick = true;
            ResetToggle(5);
            BlockManager.PTR.m_Status = LogicStatus.LOGIC;
            BlockManager.PTR.m_LogicSta = Logicorder.ITEM;
            BlockManager.PTR.m_ItemLogic = Itemorder.CLEAN;
        }
        else
        {
            InputManager.PTR.SetInputEnable(false);
            PopupManager.PTR.Show_Popup("Popup_ingame_Item", Popup_SP.LEFT, true);
        }

        TutorialManager.PTR.Tuto_InGame_Callback();
    }


    /// <summary>
    /// Runs slot 5's other item at once like SelectRain. Targets are the same three codes that make
    /// SelectItem put this item in slot 5, with a cover code other than "0004". The stock and item
    /// ID come from index 11 online and index 6 offline, and the unlock level always comes from 11.
    /// </summary>
    public void SelectWand()
    {
        bool isEnter = false;

        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < 8; j++)
            {
                if (BlockManager.PTR.Map_Data[i, j].code.Equals("0801") || BlockManager.PTR.Map_Data[i, j].code.Equals("1501") || BlockManager.PTR.Map_Data[i, j].code.Equals("1502"))
                {
                    if (!BlockManager.PTR.Map_Cover[i, j].code.Equals("0004"))
                        isEnter = true;
                }
            }
        }

        InputManager.PTR.ClearInput();
        UIManager.PTR.ResetBlockCursor();

        int iCurrLevel = 0;
        int iLeftItem = 0;
        int iUnLockLevel = GameDataManager.PTR.GetItemUnLockLevel(11);
        if (NetworkManager.m_bisLogin)
        {
            iCurrLevel = GameDataManager.PTR.GetCurrLevel();
            iLeftItem = GameDataManager.PTR.GetItemLeftCount(11);
            // The pending item ID is set before the unlock test, so it stays set even when the
            // item is still locked.
            PopupManager.PTR.m_iInGameItemId = 11;
        }
        else
        {
            iCurrLevel = LocalDataManager.PTR.Data.GetCurrLevel();
            iLeftItem = LocalDataManager.PTR.Data.GetItemCnt(6);
            PopupManager.PTR.m_iInGameItemId = 6;
        }

        if (iUnLockLevel > iCurrLevel)
            return;

        if (iLeftItem > 0)
        {
            if (!isEnter)
            {
                if (PopupManager.PTR.m_iPrevItemID == -1)
                {
                    ResetSelectItem();
                }
                else
                {
                    PopupManager.PTR.m_iInGameItemId = PopupManager.PTR.m_iPrevItemID;
                }

                return;
            }

            UIManager.PTR.m_bisItemClick = true;
            // Slot 5 is highlighted, the same slot SelectClean uses, because both items share that
            // button.
            ResetToggle(5);
            BlockManager.PTR.m_Status = LogicStatus.LOGIC;
            BlockManager.PTR.m_LogicSta = Logicorder.ITEM;
            BlockManager.PTR.m_ItemLogic = Itemorder.WAND;
            InputManager.PTR.SetInputEnable(false);
        }
        else
        {
            InputManager.PTR.SetInputEnable(false);
            PopupManager.PTR.Show_Popup("Popup_ingame_Item", Popup_SP.LEFT, true);
        }

        TutorialManager.PTR.Tuto_InGame_Callback();
    }

    /// <summary>
    /// 인게임 옵션 버튼 업데이트 함수
    /// </summary>
    public void Update_InGame_Option_Btn()
    {
        float fMoveSpd = 0.5f;
        // 이거는 옵션 온
        if(m_bIGOption)
        {
            m_fIGTime += Time.deltaTime;

            // m_bisShow is false here, meaning the menu is closed, so this branch opens it.
            if(!m_bisShow)
            {
                // Shows the backdrop right away so it can take the closing click as soon as input
                // is back on.
                m_goIGBack.SetActive(true);
                if (m_fIGTime > 0.1f && m_iIGStatus == 0)
                {
                    HOTween.To(m_goBGM.transform, fMoveSpd, new TweenParms().Prop("localPosition",
                    new Vector3(78, -50, -90)).Ease(EaseType.EaseOutBack));

                    // Each step raises the counter so the else-if chain never starts the same
                    // tween twice, even though the time test stays true on later frames.
                    m_iIGStatus++;
                }


                else if (m_fIGTime > 0.2f && m_iIGStatus == 1)
                {
                    HOTween.To(m_goSFX.transform, fMoveSpd, new TweenParms().Prop("localPosition",
                    new Vector3(110, -147, -90)).Ease(EaseType.EaseOutBack));

                    m_iIGStatus++;
                }


                else if (m_fIGTime > 0.3f && m_iIGStatus == 2)
                {
                    HOTween.To(m_goHelp.transform, fMoveSpd, new TweenParms().Prop("localPosition",
                    new Vector3(185, -219, -90)).Ease(EaseType.EaseOutBack));

                    m_iIGStatus++;
                }


                else if (m_fIGTime > 0.4f && m_iIGStatus == 3)
                {
                    HOTween.To(m_goQuit.transform, fMoveSpd, new TweenParms().Prop("localPosition",
                    new Vector3(275, -257, -90)).Ease(EaseType.EaseOutBack).OnComplete(On_Option));

                    m_iIGStatus++;
                }


                else if (m_iIGStatus == 4)
                {
                    // The counter and timer are cleared so the next trigger starts from step 0.
                    // m_bisShow is flipped so that trigger runs the other direction.
                    m_fIGTime = 0.0f;
                    m_iIGStatus = 0;
                    m_bisShow = true;
                    m_bIGOption = false;
                    InputManager.PTR.SetInputEnable(true);
                }
            }
            // 이거는 옵션 오프
            else
            {
                // Input and all four colliders are turned off on every frame of the closing run,
                // so nothing in the menu can be pressed while it folds away.
                InputManager.PTR.SetInputEnable(false);
                m_bcBGM.enabled = false;
                m_bcSFX.enabled = false;
                m_bcHelp.enabled = false;
                m_bcQuit.enabled = false;

                // The closing targets are the same positions Reset_InGameUI uses, so the menu ends
                // exactly where a new stage puts it.
                if (m_fIGTime > 0.1f && m_iIGStatus == 0)
                {
                    HOTween.To(m_goBGM.transform, fMoveSpd, new TweenParms().Prop("localPosition",
                    new Vector3(400, -50, -90)).Ease(EaseType.EaseInBack));

                    m_iIGStatus++;
                }


                else if (m_fIGTime > 0.2f && m_iIGStatus == 1)
                {
                    HOTween.To(m_goSFX.transform, fMoveSpd, new TweenParms().Prop("localPosition",
                    new Vector3(385, 7, -90)).Ease(EaseType.EaseInBack));

                    m_iIGStatus++;
                }


                else if (m_fIGTime > 0.3f && m_iIGStatus == 2)
                {
                    HOTween.To(m_goHelp.transform, fMoveSpd, new TweenParms().Prop("localPosition",
                    new Vector3(335, 52, -90)).Ease(EaseType.EaseInBack));

                    m_iIGStatus++;
                }

                else if (m_fIGTime > 0.4f && m_iIGStatus == 3)
                {
                    HOTween.To(m_goQuit.transform, fMoveSpd, new TweenParms().Prop("localPosition",
                    new Vector3(275, 70, -90)).Ease(EaseType.EaseInBack).OnComplete(Off_Option));

                    m_iIGStatus++;
                }


                else if (m_iIGStatus == 4)
                {
                    m_fIGTime = 0.0f;
                    m_iIGStatus = 0;
                    m_bisShow = false;
                    m_bIGOption = false;
                    InputManager.PTR.SetInputEnable(true);
                }
            }
        }
    }

    /// <summary>
    /// Called when the opening Quit tween ends; from then on the four menu buttons take clicks.
    /// </summary>
    private void On_Option()
    {
        m_bcBGM.enabled = true;
        m_bcSFX.enabled = true;
        m_bcHelp.enabled = true;
        m_bcQuit.enabled = true;
    }

    /// <summary>
    /// Called when the closing Quit tween ends, hiding the backdrop only once the buttons have slid
    /// away.
    /// </summary>
    public void Off_Option()
    {
        m_goIGBack.SetActive(false);
    }

    /// <summary>
    /// Switches the stored BGM preference between 1 and 0 (any value other than 1 becomes 1) and
    /// updates the crossed-out overlay to match.
    /// </summary>
    private void Click_InGame_BGM_Btn()
    {
        SoundManager.PTR.PlayOnceSound("click");
        if (AESPlayerPrefs.GetInt("Player_Sound_BGM") == 1)
        {
            AESPlayerPrefs.SetInt("Player_Sound_BGM", 0);
            m_goBGM_NOT.SetActive(true);
        }
        else
        {
            AESPlayerPrefs.SetInt("Player_Sound_BGM", 1);
            m_goBGM_NOT.SetActive(false);
        }
    }

    /// <summary>
    /// Same switch as the BGM button, for the SFX preference and its overlay.
    /// </summary>
    private void Click_InGame_SFX_Btn()
    {
        SoundManager.PTR.PlayOnceSound("click");
        if (AESPlayerPrefs.GetInt("Player_Sound_SFX") == 1)
        {
            AESPlayerPrefs.SetInt("Player_Sound_SFX", 0);
            m_goSFX_NOT.SetActive(true);
        }
        else
        {
            AESPlayerPrefs.SetInt("Player_Sound_SFX", 1);
            m_goSFX_NOT.SetActive(false);
        }
    }

    /// <summary>
    /// Both of these buttons only play the click sound and hand off to a PopupManager popup; the
    /// menu stays open under it.
    /// </summary>
    private void Click_InGame_Help_Btn()
    {
        SoundManager.PTR.PlayOnceSound("click");
        PopupManager.PTR.Show_HTP_Popup();
    }

    private void Click_InGame_Quit_Btn()
    {
        SoundManager.PTR.PlayOnceSound("click");
        PopupManager.PTR.Show_Quit_Popup();
    }

    /// <summary>
    /// Shows the five-moves banner in a chain of three steps. Input goes off, the banner drops to
    /// (0, 0) in 0.4 s, OnComplete5Move waits 0.7 s and slides it up to y 800 in 0.4 s, and
    /// OnCompleteEnd5Move turns input back on about 1.5 s after the start.
    /// </summary>
    public void ShowLeft5Move()
    {
        InputManager.PTR.SetInputEnable(false);
        HOTween.To(m_goLeft5Move.transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(0, 0, -100)).Ease(EaseType.EaseOutBack).OnComplete(OnComplete5Move));
    }

    private void OnComplete5Move()
    {
        // The 0.7 s delay keeps the banner on screen before it leaves upward; input stays off
        // until the whole chain ends.
        HOTween.To(m_goLeft5Move.transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(0, 800, -100)).Ease(EaseType.EaseInBack).Delay(0.7f).OnComplete(OnCompleteEnd5Move));
    }

    private void OnCompleteEnd5Move()
    {
        InputManager.PTR.SetInputEnable(true);
    }

    /// <summary>
    /// pos is a board cell given as column and row, 76 units per cell with rows going down from
    /// Const.BLOCK_BPOS. Example: (2, 3) gives BLOCK_BPOS + (152, -228, -50).
    /// </summary>
    public void SetBlockCursor(Vector3 pos)
    {
        m_goCursor.transform.localPosition = Const.BLOCK_BPOS + new Vector3(pos.x * 76, pos.y * -76, -50);
    }

    /// <summary>
    /// Parks the cursor at x 800, the same as a parked spot off the board, rather than hiding it.
    /// </summary>
    public void ResetBlockCursor()
    {
        m_goCursor.transform.localPosition = new Vector3(800, 0, -50);
    }
}
