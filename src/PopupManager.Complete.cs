/*
 * Fills and drives the level-start, level-complete, failed and score-passed popups from player,
 * server and local save data. Play_SetPopupData rebuilds the pre-play popup: star icons, goal
 * score, a row of goal blocks, and power-up slots whose prices are scaled by an event discount
 * rate. Complete_SetPopupData starts the Start_Complete_SetPopupData coroutine by name, which
 * reveals earned stars on a half-second schedule. Complete_HidePopup and Hide_Complete_Popup stop
 * that coroutine by the same name before closing. When logged in with the share flag set,
 * Complete_HidePopup may post a feed story and leave the popup open until Complete_CallBack closes
 * it. Set_Score_Pass, Let_Them_Know_Btn and Hide_Score_Pass_Btn all work from the previous and
 * current rank held in PlayerManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Mod;
using tk2dRuntime.TileMap;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

using System.Security.Cryptography.X509Certificates;
using System;

public partial class PopupManager : MonoBehaviour
{
	/// <summary>
	/// Every element of the play popup is set on each call, so nothing from the previously opened
	/// level carries over. Player level (for unlocks) and star count come from server data when
	/// logged in and from the local save otherwise.
	/// </summary>
	public void Play_SetPopupData()
	{
        int iStarPoint = 0;
        Vector3 vPos = Vector3.zero;
        // Horizontal spacing between goal-block slots: slot i is placed at vPos.x + 110 * i.
        float fItemName_XPos = 110.0f;
        int iGameItemCnt = 0;
        int iPlayerLevel = 0;
        int iGameLevel = 0;

        //아이템 사용상황 초기화
        PlayerManager.PTR.m_bStageItem_1 = false;
        PlayerManager.PTR.m_bStageItem_2 = false;
        PlayerManager.PTR.m_bStageItem_3 = false;
		
        //로긴을 했느냐 안했냐에 따라 정보를 받아낸다.
        if (NetworkManager.m_bisLogin)
        {
            //현재 레벨
            iPlayerLevel = GameDataManager.PTR.GetPlayerGameLevel();
        }
        else
        {
            // Offline, the player level comes from the local save, so unlock checks below use
            // whatever that save holds.
            iPlayerLevel = LocalDataManager.PTR.Data.GetCurrLevel();
        }
		
        //현재 팝업에 보여줄 스테이지 레벨
        iGameLevel = PlayerManager.PTR.m_iClickLevel;

        //App Pop Tutorial 2013.21 <APPEAR POPUP BLOCK>
        TutorialManager.PTR.SetAppearPopupTutorial();
		
        //타이틀 변경
        m_P_StageLabel.text = "Level " + iGameLevel;
		
        //별 개수 값 가져오기
        if (NetworkManager.m_bisLogin) 
        {
            iStarPoint = GameDataManager.PTR.GetGameRankPlayerStarPoint(iGameLevel);
        }
        else
        {
            // The local star table is read at level minus one, while the server lookup above takes
            // the level number itself; level 7 reads local entry 6.
            iStarPoint = LocalDataManager.PTR.Data.GetStarPoint(iGameLevel-1);
        }
		
        //클리어 별 색상 판단		
        m_sStarType = GameDataManager.PTR.GetGameStarType(iGameLevel);

        //메리 크리스마스 이벤트 체크		
        if(GameDataManager.PTR.GetPlayerXMasEventValue() > 0) 
        {
			// The discount depends on PlayerManager.m_iLevel, not on the clicked level. Above 400
			// prices are multiplied by 0.8, otherwise by 0.5, so a cost of 100 shows 80 or 50.
			if(PlayerManager.PTR.m_iLevel > 400)
			{
				m_fDisRate = 0.8f;
			}
			else
			{
				m_fDisRate = 0.5f;
			}

			//설탕 아이템 마크 용
			m_goEvtNorBack[0].SetActive(false);
			m_goEvtNorBack[1].SetActive(false);
			//크리스마스 팝업 오브젝트 활성화
			m_goXmsBack.SetActive(true);

			// All four event marks are switched on, then the fourth is switched off again, so only
			// the first three show during the event.
			for(int i=0;i<4;i++)
			{
				m_goXmsItmMark[i].SetActive(true);
			}
			m_goXmsItmMark[3].SetActive(false);
		}
		else
		{
			// Without the event the rate is 1, so prices below show the unscaled cost.
			m_fDisRate = 1f;

			m_goEvtNorBack[0].SetActive(true);
			m_goEvtNorBack[1].SetActive(true);
			m_goXmsBack.SetActive(false);

			for(int i=0;i<4;i++)
			{
				m_goXmsItmMark[i].SetActive(false);
			}
		}

		//기본 UI 초기화
        m_P_ItemChk[0].SetActive(false);
        m_P_ItemChk[1].SetActive(false);
        m_P_ItemBuyBtn[0].SetActive(true);
        m_P_ItemCancelBtn[0].SetActive(false);
        m_P_ItemBuyBtn[1].SetActive(true);
        m_P_ItemCancelBtn[1].SetActive(false);
		
        // The int cast truncates the scaled price: a cost of 99 at rate 0.8 gives 79.2 and shows
        // 79; at rate 0.5 a cost of 75 gives 37.
        m_P_ItemLabel[0].text = "       " + (int)(m_Item_Cost[0] * m_fDisRate);
        m_P_ItemLabel[1].text = "       " + (int)(m_Item_Cost[1] * m_fDisRate);

        //Edit 2013.06.19 <Power Up Lock System>
        //Power Up 3			
        if (iPlayerLevel > GameDataManager.PTR.GetItemUnLockLevel(10))
        {
            // Slot 2 unlocks only when the player level is strictly above the unlock level read
            // for item 10; at an equal level it stays locked.
            m_goBreathLock.SetActive(false);

            m_P_ItemBuyBtn[2].SetActive(true);
            m_P_ItemImg[2].SetActive(true);
            m_P_ItemLabel[2].text = "       " + (int)(m_Item_Cost[2] * m_fDisRate);
            m_P_ItemCancelBtn[2].SetActive(false);
            m_P_ItemChk[2].SetActive(false);		
        }
        else 
        {
            m_goBreathLock.SetActive(true);

            m_P_ItemBuyBtn[2].SetActive(false);
            m_P_ItemChk[2].SetActive(false);
            m_P_ItemCancelBtn[2].SetActive(true);
            // While locked, the cancel-button object stays visible and carries fixed level text,
            // not the value returned by GetItemUnLockLevel.
            m_tmCancel3.text = "LV. 8";
        }
		
        //Power Up 4
        //Edit 2013.06.25 <Power Up Item 2 If Consumable Item Exist Not Count>
        if (NetworkManager.m_bisLogin) iGameItemCnt = GameDataManager.PTR.GetItemLeftCount(1);
        else iGameItemCnt = LocalDataManager.PTR.Data.GetItemCnt(1);

        // Slot 3 uses the unlock level and the owned count of item 1. If at least one is owned,
        // the check mark shows with no buy button or price. With zero or fewer owned, the buy
        // button and price show instead.
        if (iPlayerLevel > GameDataManager.PTR.GetItemUnLockLevel(1))
        {
            m_goSpoonLock.SetActive(false);
			
            if( iGameItemCnt <= 0)
            {
                m_P_ItemChk[3].SetActive(false);
                m_P_ItemBuyBtn[3].SetActive(true);
                m_P_ItemCancelBtn[3].SetActive(false);

                m_P_ItemImg[3].SetActive(true);

                // This price is the raw m_Item_Cost[3], with no m_fDisRate scaling, unlike slots 0
                // to 2.
                m_P_ItemLabel[3].text = "        " + m_Item_Cost[3];
            }
            else
            {
                m_P_ItemChk[3].SetActive(true);
                m_P_ItemBuyBtn[3].SetActive(false);
                m_P_ItemCancelBtn[3].SetActive(false);
            }
        }
        else 
        {
            m_goSpoonLock.SetActive(true);
			
            m_P_ItemChk[3].SetActive(false);
            m_P_ItemBuyBtn[3].SetActive(false);
            m_P_ItemCancelBtn[3].SetActive(true);
            m_tmCancel4.text = "LV. 14";
        }

		
        //별 아이콘 색상 
        for(int i=0;i<3;i++)
        {
            // Star i shows only when iStarPoint > i: two stars show indices 0 and 1 and hide 2;
            // zero hides all three. A star type outside the six listed codes leaves the sprite as
            // it was.
            if(iStarPoint > i)
            {
                m_P_Star[i].SetActive(true);

                switch(m_sStarType)
                {
                case "0101":
                    m_P_Star_Img[i].SetSprite("star_red");break;
                case "0102":
                    m_P_Star_Img[i].SetSprite("star_blue");break;
                case "0103":
                    m_P_Star_Img[i].SetSprite("star_yellow");break;
                case "0104":
                    m_P_Star_Img[i].SetSprite("star_green");break;
                case "0105":
                    m_P_Star_Img[i].SetSprite("star_purple");break;
                case "0106":
                    m_P_Star_Img[i].SetSprite("star_orange");break;
                }

            }
            else
            {
                m_P_Star[i].SetActive(false);
            }
        }
		
		
        //목표 스교어 별
        switch(m_sStarType)
        {
        // The target-score star uses the same code-to-sprite mapping as the earned stars; an
        // unknown code keeps the previous sprite.
        case "0101":m_pTargetStar.SetSprite("star_red");break;
        case "0102":m_pTargetStar.SetSprite("star_blue");break;
        case "0103":m_pTargetStar.SetSprite("star_yellow");break;
        case "0104":m_pTargetStar.SetSprite("star_green");break;
        case "0105":m_pTargetStar.SetSprite("star_purple");break;
        case "0106":m_pTargetStar.SetSprite("star_orange");break;
        }

        // The "0,0" custom format groups thousands and keeps at least two digits, so 12500 becomes
        // "12,500" and 5 becomes "05".
        m_sScore = string.Format("{0:0,0}", GameDataManager.PTR.GOALSCORE);
        m_P_TargetLabel.text = "Get  "+m_sScore + " Score!";
		
        // Only counts 1 to 4 set a starting offset; any other count leaves vPos at zero, and the
        // loop below never shows more than four slots.
        int iBlockCnt = GameDataManager.PTR.GOALBLOCK.Count;

        //목표 블럭 위치계산
        if(iBlockCnt == 1) vPos = new Vector3(0,35,0);
        else if(iBlockCnt == 2) vPos = new Vector3(-55,35,0);
        else if(iBlockCnt == 3) vPos = new Vector3(-110,35,0);
        else if(iBlockCnt == 4) vPos = new Vector3(-160,35,0);
		
        //UI 타겟블록 정보 출력 
        for(int i=0;i<4;i++)
        {
            if(iBlockCnt > i)
            {
                m_P_TB[i].SetActive(true);
                // With three goal blocks the start is -110, so the slots land at -110, 0 and 110
                // and the row is centred; two blocks land at -55 and 55.
                m_P_TB[i].transform.localPosition = vPos + new Vector3(fItemName_XPos * i,0,0);

                //UI GoalBlock Image Change
                switch(GameDataManager.PTR.GOALBLOCK[i].BlockID)
                {
				
                    //BASE
                case "0101":
                    // Each case loads the sprite collection before naming the sprite, because the
                    // named sprite must exist in the assigned collection. Base, flower, rock and
                    // net use popup_sprite1; the rest use Popup_Sprite3. An unlisted BlockID
                    // leaves the slot's previous image.
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("ingame_block_1");
                    break;

                case "0102":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("ingame_block_2");

                    break;

                case "0103":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("ingame_block_3");
                    break;

                case "0104":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("ingame_block_4");
                    break;

                case "0105":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("ingame_block_5");
                    break;

                case "0106":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("ingame_block_6");
                    break;

                    //FLOWER
                case "0301":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("obstacle_flower");
                    break;

                    //ROCK
                case "0501":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("ingame_block_rock");
                    break;

                    //NET
                case "0701":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/popup_sprite1", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("ingame_block_net");
                    break;

                    //SILVER
                case "0803":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("Silver_03");
                    break;

                    //JAM
                case "6001":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("jam_001");
                    break;
                case "6002":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("jam_002");
                    break;
                case "6003":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("jam_003");
                    break;

                    //PIG
                case "7001":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("ob_pig_red");
                    break;
                case "7002":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("ob_pig_blue");
                    break;

                    //GOLD
                case "1504":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("ob_gold_04");				
                    break;

                    //BOMB-N
                case "1601":
                    m_P_TB_Img[i].Collection = (tk2dSpriteCollectionData)Resources.Load("Coll_Data/Popup_Sprite3", typeof(tk2dSpriteCollectionData));
                    m_P_TB_Img[i].SetSprite("bomb_normal");				
                    break;

                }

                //UI GoalBlock Count 출력
                if(GameDataManager.PTR.GOALBLOCK[i].BlockID.Contains("700") == true)
                {
                    // Any BlockID containing "700", which includes the two pig codes listed above,
                    // shows a fixed "x1" instead of its m_iGoalCnt.
                    m_P_TB_Label[i].text = "x" + 1;
                }
                else
                {
                    m_P_TB_Label[i].text = "x" + GameDataManager.PTR.GOALBLOCK[i].m_iGoalCnt;
                }
            }
            else
            {
                // Slots beyond the goal count are hidden, so a level with two goals hides slots 2
                // and 3.
                m_P_TB[i].SetActive(false);
            }
        }
    }
	
    /// <summary>
    /// The closing path depends on login and the stored share flag; only a chosen picture source
    /// triggers a feed post. Every path then refreshes friend ranks, stage level and lobby data
    /// immediately, not after the post returns.
    /// </summary>
    public void Complete_HidePopup()
    {
        SoundManager.PTR.PlayOnceSound("click");
        string sTarget = string.Empty;
        string sName = string.Empty;
        string sDescription = string.Empty;
        string sPicSrc = string.Empty;
        int iStarPt = 0;
        int iRank = 0;
        
        // Stopping by string name only affects a coroutine started by that string, which
        // Complete_SetPopupData does. Stopping it this way skips the Reward_Value reset at the
        // coroutine's end.
        StopCoroutine("Start_Complete_SetPopupData");
        
        if(NetworkManager.m_bisLogin)
        {
            if(AESPlayerPrefs.GetInt("Player_Action_Link") == 1)
            {
                if(m_iRank == -1)
                {
                    // m_iRank of -1 selects a story from this play's star count; values other than
                    // 1 to 3 leave sPicSrc empty, so nothing is posted.
                    iStarPt = PlayerManager.PTR.m_iStarPoint;
                    
                    switch(iStarPt)
                    {
                        case 1: 
                            sPicSrc = "https://cdn.game.example/web/publish/share_icon_level_clear_01.jpg";
                            sDescription = "The Dragon's not hungry anymore but let's collect more stars to help the Dragon grow more!";
                            break;
                        case 2: 
                            sPicSrc = "https://cdn.game.example/web/publish/share_icon_level_clear_02.jpg";
                            sDescription = "That was a good meal! Let's try to collect all the stars in this level!";
                            break;
                        case 3: 
                            sPicSrc = "https://cdn.game.example/web/publish/share_icon_level_clear_03.jpg";
                            sDescription = "The Dragon is feeling very satisfied! You collected all the stars in this level!";
                            break;
                    }
                }
                else
                {
                    iRank = GameDataManager.PTR.GetGameRankPlayer(PlayerManager.PTR.m_iClickLevel);
                    
                    // The rank story needs the stored m_iRank to be at least the fresh rank and
                    // the fresh rank to be under 4. With a stored rank of 5 and a fresh rank of 2,
                    // the second-place text is used. A fresh rank of 0 or below passes this test
                    // but matches no case, so nothing is posted.
                    if(m_iRank >= iRank && iRank < 4)
                    {
                        switch(iRank)
                        {
                            case 1: 
                                sPicSrc = "https://cdn.game.example/web/publish/share_icon_level_clear_gold.jpg";
                                sDescription = "You ranked 1st place in Level " + PlayerManager.PTR.m_iClickLevel + "! Now let's get 1st place in other levels too!";
                                break;
                            case 2: 
                                sPicSrc = "https://cdn.game.example/web/publish/share_icon_level_clear_silver.jpg";
                                sDescription = "You ranked 2nd place in Level " + PlayerManager.PTR.m_iClickLevel + "! You were so close! Let's try for the 1st place next!";
                                break;
                            case 3: 
                                sPicSrc = "https://cdn.game.example/web/publish/share_icon_level_clear_bronze.jpg";
                                sDescription = "You ranked 3rd place in Level " + PlayerManager.PTR.m_iClickLevel + "! You've got some skills!";
                                break;
                        }
                    }
                    else
                    {
                        iStarPt = GameDataManager.PTR.GetGameRankPlayerStarPoint(PlayerManager.PTR.m_iClickLevel);
                        
                        // The star story is chosen only when the server's star point for the level
                        // exceeds m_iStarPoint, and the text follows the server value iStarPt.
                        if(PlayerManager.PTR.m_iStarPoint < iStarPt)
                        {
                            switch(iStarPt)
                            {
                                case 1: 
                                    sPicSrc = "https://cdn.game.example/web/publish/share_icon_level_clear_01.jpg";
                                    sDescription = "The Dragon's not hungry anymore but let's collect more stars to help the Dragon grow more!";
                                    break;
                                case 2: 
                                    sPicSrc = "https://cdn.game.example/web/publish/share_icon_level_clear_02.jpg";
                                    sDescription = "That was a good meal! Let's try to collect all the stars in this level!";
                                    break;
                                case 3: 
                                    sPicSrc = "https://cdn.game.example/web/publish/share_icon_level_clear_03.jpg";
                                    sDescription = "The Dragon is feeling very satisfied! You collected all the stars in this level!";
                                    break;
                            }	
                        }
                    }
                }
                
                // An empty picture source means no story applied, so the popup simply closes.
                if(!sPicSrc.Equals(string.Empty))
                {
                    UIManager.PTR.ShowLoading(true);
                    // The timestamp is refreshed before it is read into the link below, so each
                    // post carries a fresh value.
                    NetworkManager.PTR.SetTimeStamp();
                    sName = "Completed 'Pig & Dragon' Level " + PlayerManager.PTR.m_iClickLevel;
                    
                    // The shared link embeds the player's UID and the network timestamp as query
                    // parameters.
                    sTarget = "https://apps.facebook.com/YOUR_APP_NAMESPACE/index.php?pbtype=sharewin&targetuid=" + NetworkManager.PTR.m_sUID + "&timestamp=" + NetworkManager.PTR.m_iNetTimeStamp;
                    
                    Dictionary<string, string> FeedParams = new Dictionary<string, string>();
                    FeedParams.Add("link",sTarget);
                    FeedParams.Add("name",sName);
                    FeedParams.Add("description",sDescription);
                    FeedParams.Add("caption","Pig&Dragon");
                    FeedParams.Add("picture",sPicSrc);
                    // The actions parameter is a JSON object string whose link repeats sTarget.
                    FeedParams.Add("actions","{\"name\":\"Get Free Coin\" , \"link\":\"" + sTarget + "\"}");
                    
                    // The flag stays true while the post is outstanding; only the success branch
                    // of Complete_CallBack sets it back to false.
                    m_bisStopMiddle = true;
                    // The popup is not hidden here; Complete_CallBack hides it once the post
                    // succeeds.
                    FB.API("/me/feed", Facebook.HttpMethod.POST, Complete_CallBack, FeedParams);
                }
                else
                {
                    Hide_Popup("Popup_SComplete", Popup_SP.RIGHT);
                }
            }
            else
            {
                Hide_Popup("Popup_SComplete", Popup_SP.RIGHT);
            }
        }
        else
        {
            Hide_Popup("Popup_SComplete", Popup_SP.RIGHT);
        }

		//Set Data Edit 2013.07.03 <For Local Change Popup Location>
		UIManager.PTR.ResetFriendRank();
		UIManager.PTR.ResetLevelFriendRank();		
		// The two resets run before SetFriendRank so the rank display is rebuilt from cleared
		// state.
		UIManager.PTR.SetFriendRank();

        //랭킹업데이트
        PlayerManager.PTR.SetPlayerStageLevel(); 
        // The lobby is refreshed after the player's stage level is updated, so it shows the new
        // level.
        UIManager.PTR.LobbyDataUpdate();
    }
	
    /// <summary>
    /// Closes the complete popup without sharing. It updates stage level and lobby before
    /// refreshing friend ranks, the reverse of the order in Complete_HidePopup.
    /// </summary>
    public void Hide_Complete_Popup()
    {
        SoundManager.PTR.PlayOnceSound("click");
        StopCoroutine("Start_Complete_SetPopupData");
        Hide_Popup("Popup_SComplete", Popup_SP.RIGHT);

        //랭킹업데이트
        PlayerManager.PTR.SetPlayerStageLevel(); 
        UIManager.PTR.LobbyDataUpdate();
		//Set Data Edit 2013.07.03 <For Local Change Popup Location>
		UIManager.PTR.ResetFriendRank();
		UIManager.PTR.ResetLevelFriendRank();
		UIManager.PTR.SetFriendRank();
    }

    //FeedSend Callback
    private void Complete_CallBack(FBResult result)
    {
        // Loading is hidden on both outcomes. On error, the log is written and a login asking for
        // email and publish permissions is started with no callback. The popup stays open and
        // m_bisStopMiddle stays true in that case.
        UIManager.PTR.ShowLoading(false);
        if (result.Error != null)
        {
            Debug.Log(result.Error);
            FB.Login("email,publish_actions", null);
        }
        else
        {
            Debug.Log(result.Text);
            // On success the action link is recorded, the popup closes and the in-progress flag is
            // cleared.
            NetworkManager.PTR.All_Action_Link();
            Hide_Popup("Popup_SComplete", Popup_SP.RIGHT);
            m_bisStopMiddle = false;
        }
    }

    /// <summary>
    /// The share checkbox row shows only when logged in, and its mark mirrors the stored
    /// Player_Action_Link value, where 1 means checked.
    /// </summary>
    public void Complete_SetPopupData()
    {
        if(NetworkManager.m_bisLogin)
        {
            m_goSC_Check.SetActive(true);
            if(AESPlayerPrefs.GetInt("Player_Action_Link") == 1)	m_SC_goCheck.SetActive(true);
            else m_SC_goCheck.SetActive(false);
        }
        else
        {
            m_goSC_Check.SetActive(false);
        }
        // Started by string name so both hide methods can stop it with StopCoroutine by the same
        // name.
        StartCoroutine("Start_Complete_SetPopupData");
    }

    /// <summary>
    /// Toggles the stored share flag that Complete_HidePopup reads. Any stored value other than 1
    /// becomes 1, and 1 becomes 0, with the mark kept in step.
    /// </summary>
    public void SetSComplete_Check()
    {
        SoundManager.PTR.PlayOnceSound("click");
        if( AESPlayerPrefs.GetInt("Player_Action_Link") == 1 )
        {
            AESPlayerPrefs.SetInt("Player_Action_Link", 0);
            m_SC_goCheck.SetActive(false);
        }
        else
        {
            AESPlayerPrefs.SetInt("Player_Action_Link", 1);
            m_SC_goCheck.SetActive(true);
        }
    }
	
    /// <summary>
    /// The first frame sets labels, star sprites and the reward display, then yields once before
    /// timing starts. The loop then adds frame time and reveals star 0 after 0.5 s, star 1 after
    /// 1.0 s and star 2 after 1.5 s. Each reveal requires the previous one through m_iStarOrder.
    /// The loop exits when m_iStarOrder reaches m_iStarPoint or after the third star. With two
    /// stars it exits right after star 1; with zero stars it never runs.
    /// </summary>
    IEnumerator Start_Complete_SetPopupData()
    {
        bool m_bisLoop = true;
        float m_fTime = 0.0f;
        int m_iStarOrder = 0;
        string m_sEffSpriteName = string.Empty;
        string m_sSpriteName = string.Empty;
		int Level = 0;
		int StarPoint = 0;

        Level = PlayerManager.PTR.m_iClickLevel;

        m_SC_LevelLabel.text = "Level " + Level;

        //Edit 2013.06.26 <Add Layer & Real Job System>
        m_sStarType = GameDataManager.PTR.GetGameStarType(Level);

        switch(m_sStarType)
        {
            case "0101": 
                m_sSpriteName = "star_red";
                m_sEffSpriteName = "e_popup_star";
                break;
            case "0102": 
                m_sSpriteName = "star_blue";
                m_sEffSpriteName = "e_popup_star_blue";
                break;
            case "0103": 
                m_sSpriteName = "star_yellow";
                m_sEffSpriteName = "e_popup_star_yellow";
                break;
            case "0104": 
                m_sSpriteName = "star_green";
                m_sEffSpriteName = "e_popup_star_green";
                break;
            case "0105": 
                m_sSpriteName = "star_purple";
                m_sEffSpriteName = "e_popup_star_purple";
                break;
            case "0106": 
                m_sSpriteName = "star_orange";
                m_sEffSpriteName = "e_popup_star_orange";
                break;
            // An unknown star type falls back to the purple sprite and sets no effect sprite name.
            default:
                m_sSpriteName = "star_purple";
                break;
        }
        for(int i=0;i<3;i++)
        {
            m_SC_Star_Img[i].SetSprite(m_sSpriteName);
            // All stars start hidden so the loop below can reveal them one by one.
            m_SC_Star[i].SetActive(false);
        }
        //EDIT 2013.06.25 <Reward System>
        if(GameDataManager.PTR.GetGameRewardType(Level-1) == 1)
        {
            // Reward type 1 shows the coin reward; any other type shows the item reward. The
            // reward tables are read at level minus one.
            m_go_Reward_Coin.SetActive(true);
            m_go_Reward_Item.SetActive(false);
        }
        else 
        {
            m_go_Reward_Coin.SetActive(false);
            m_go_Reward_Item.SetActive(true);
            
			//아이템 보상 아이콘 변경
			int irRewardID = GameDataManager.PTR.GetGameRewardID(Level-1);
			// Reward IDs 1 to 6 map to the matching background and ID 12 maps to bg_reward_07. Any
			// other ID keeps the previous sprite.
			switch( irRewardID )
			{
				case 1 : m_SC_Reward_Item_Img.SetSprite("bg_reward_01");break;
				case 2 : m_SC_Reward_Item_Img.SetSprite("bg_reward_02");break;
				case 3 : m_SC_Reward_Item_Img.SetSprite("bg_reward_03");break;
				case 4 : m_SC_Reward_Item_Img.SetSprite("bg_reward_04");break;
				case 5 : m_SC_Reward_Item_Img.SetSprite("bg_reward_05");break;
				case 6 : m_SC_Reward_Item_Img.SetSprite("bg_reward_06");break;
				case 12 : m_SC_Reward_Item_Img.SetSprite("bg_reward_07");break;
			}
			
            // The coin image is scaled to 0.8 only in the item branch.
            m_SC_Reward_Coin_Img.scale = new Vector3(0.8f,0.8f,1.0f);
        }

        // The reward shown is (stars now minus m_irw_Point) times the level's reward value. With 3
        // stars, m_irw_Point 1 and value 50, it shows "100"; a difference of zero or less shows
        // "0".
        StarPoint = PlayerManager.PTR.m_iStarPoint - m_irw_Point;
		if(StarPoint > 0) 
        {
			m_SC_Reward_Label.text = ""+StarPoint * GameDataManager.PTR.GetGameRewardValue(Level-1);
		}
		else
		{
			m_SC_Reward_Label.text = "0";
		}
		// m_irw_Point is cleared once used, so the next popup counts from zero unless it is set
		// again.
		m_irw_Point = 0;

        m_SC_ScoreLabel.text = string.Format("{0:0,0}", PlayerManager.PTR.m_iPlayerScore);

        // This one-frame yield lets the setup above appear before any time is counted toward the
        // star reveals.
        yield return null;

        while(m_bisLoop && m_iStarOrder < PlayerManager.PTR.m_iStarPoint)
        {
            m_fTime += Time.deltaTime;

            if(0.5f < m_fTime)
            {
                if(PlayerManager.PTR.m_iStarPoint >= 1 && m_iStarOrder == 0)
                {
                    m_SC_Star[0].SetActive(true);

					// The effect is parented under its star at local (0,0,-10) so it follows that
					// star. Only the third argument differs between the stars: z of -18, 0 and 18.
					GameObject m_goEff = EffectManager.PTR.CreateEffect4("Eff_Popup_Star",Vector3.zero,new Vector3(0,0,-18), m_sEffSpriteName);
					
					m_goEff.transform.parent =  m_SC_Star[0].transform;
                    m_goEff.transform.localPosition = new Vector3(0,0,-10);

                    m_iStarOrder = 1;
                }

                if(1.0f < m_fTime)
                {
                    if(PlayerManager.PTR.m_iStarPoint >= 2 && m_iStarOrder == 1)
                    {
                        m_SC_Star[1].SetActive(true);

							GameObject m_goEff = EffectManager.PTR.CreateEffect4("Eff_Popup_Star",Vector3.zero,Vector3.zero, m_sEffSpriteName);

							m_goEff.transform.parent =  m_SC_Star[1].transform;
							m_goEff.transform.localPosition = new Vector3(0,0,-10);

                        m_iStarOrder = 2;
                    }

                    if(1.5f < m_fTime)
                    {
                        if(PlayerManager.PTR.m_iStarPoint >= 3 && m_iStarOrder == 2)
                        {
                            m_SC_Star[2].SetActive(true);

							GameObject m_goEff = EffectManager.PTR.CreateEffect4("Eff_Popup_Star",Vector3.zero,new Vector3(0,0,18), m_sEffSpriteName);
							
							m_goEff.transform.parent =  m_SC_Star[2].transform;
							m_goEff.transform.localPosition = new Vector3(0,0,-10);

                            m_iStarOrder = 3;
                            //Edit 2013.06.17 스타상황에 따른 스타 이펙트 종료
                            m_bisLoop = false;
                        }
                    }
                }
            }

            yield return null;
        }
        // Reached only when the loop ends naturally; a StopCoroutine from a hide method skips this
        // reset.
        Reward_Value = 0;
    }

    /// <summary>
    /// Resets both ranks, destroys the two images created in Set_Score_Pass, and moves both parents
    /// back to their stored positions, undoing the swap tween.
    /// </summary>
    public void Hide_Score_Pass_Btn()
    {
        SoundManager.PTR.PlayOnceSound("click");
        PlayerManager.PTR.m_iPrevRank = 0;
        PlayerManager.PTR.m_iCurrRank = 0;
        
        Hide_Popup("Popup_scorepassed", Popup_SP.RIGHT);
        Destroy(m_goMyImg);
        Destroy(m_goFriImg);
        m_SP_myParent.transform.localPosition = m_MyPos;
        m_SP_friParent.transform.localPosition = m_FriPos;

    }

    /// <summary>
    /// The friend shown is the one now at ChRank+1 on the clicked level, just below the player's
    /// new rank.
    /// </summary>
    public void Set_Score_Pass()
    {
        string mName = GameDataManager.PTR.GetPlayerName();
        int mRank = PlayerManager.PTR.m_iPrevRank;
        int ChRank = PlayerManager.PTR.m_iCurrRank;
        // left counts the friends passed besides the one named in the text, the friend now at
        // ChRank+1. For example, going from 5 to 2 gives 2.
        int left = mRank - ChRank - 1;
        
        string fName = GameDataManager.PTR.GetGameRankFriendName(PlayerManager.PTR.m_iClickLevel, ChRank+1);

        // Both images are created fresh on each call and kept in fields so Hide_Score_Pass_Btn can
        // destroy them.
        m_goMyImg = GameDataManager.PTR.CreateFriendImg(GameDataManager.PTR.GetPlayerImgSrc(),m_SP_myParent,new Vector3(0,0,-5), new Vector3(90,90,0));
        m_goFriImg = GameDataManager.PTR.CreateFriendImg(GameDataManager.PTR.GetGameRankFriendImgSrc(PlayerManager.PTR.m_iClickLevel, ChRank+1),m_SP_friParent,new Vector3(0,0,-5), new Vector3(90,90,0));

        m_SP_Title.text = "Score Passed at Level " + PlayerManager.PTR.m_iClickLevel;
        
        // With no other friend passed, the short text is used.
        if( left == 0 )
        {
            m_SP_Des.text = "you passed " + fName;
            
        }
        else
        {
            m_SP_Des.text = "you passed " + fName + "\nand " + left + " more friends";
        }

        SoundManager.PTR.PlayOnceSound("friend_pass");

        // The two parents swap places over 0.5 s after a 0.5 s delay with cubic ease-out. Each
        // tween's target is read when the call runs, before either moves, so both use the original
        // positions.
        Holoville.HOTween.HOTween.To(m_SP_myParent.transform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localPosition", m_SP_friParent.transform.localPosition).Ease(Holoville.HOTween.EaseType.EaseOutCubic).Delay(0.5f));
        Holoville.HOTween.HOTween.To(m_SP_friParent.transform, 0.5f, new Holoville.HOTween.TweenParms().Prop("localPosition", m_SP_myParent.transform.localPosition).Ease(Holoville.HOTween.EaseType.EaseOutCubic).Delay(0.5f));

        m_SP_my_Name.text = mName;
        // After the swap, the player's label shows the new rank and the friend's label shows the
        // rank one below it.
        m_SP_my_rank.text = ChRank.ToString();

        m_SP_fri_Name.text = fName;
        m_SP_fri_rank.text = (ChRank+1).ToString();
    }

    /// <summary>
    /// Sends a request to every friend from rank ChRank+1 through mRank inclusive. Going from 5 to
    /// 2 targets ranks 3, 4 and 5, which is left + 1 in Set_Score_Pass. If mRank is not above
    /// ChRank, the list is empty.
    /// </summary>
    public void Let_Them_Know_Btn()
    {
        SoundManager.PTR.PlayOnceSound("click");
        List<string> RecipientsId = new List<string>();
        string Ftarget;
        
        int mRank = PlayerManager.PTR.m_iPrevRank;
        int ChRank = PlayerManager.PTR.m_iCurrRank;
    
        for(int i = ChRank+1;i<=mRank;i++)
        {
            Ftarget = GameDataManager.PTR.GetGameRankFriendUID(PlayerManager.PTR.m_iClickLevel, i);
            RecipientsId.Add(Ftarget);  
        }

        string[] RepArray = RecipientsId.ToArray();
        
        Facebook.FacebookDelegate callback = LetThemKnow_Callback;
        // The request is sent through the Facebook SDK, and LetThemKnow_Callback runs when it
        // returns.
        FB.AppRequest("Pig&Dragon Score Pass Message", RepArray, null, null, null, string.Empty, string.Empty, callback);
    }

    private void LetThemKnow_Callback(FBResult result)
    {
        // The result is not inspected, so the popup closes after success or failure alike.
        Hide_Score_Pass_Btn();
    }

    //실패 정보
    public void Failed_HidePopup()
    {
        SoundManager.PTR.PlayOnceSound("click");
        // Closes the failed popup, sliding it out to the right.
        Hide_Popup("Popup_SFailed", Popup_SP.RIGHT);
    }
    
    /// <summary>
    /// Restarts the same clicked level: the old board is cleared and that level's clear data and
    /// dirt frame are reloaded before the play popup opens from the left.
    /// </summary>
    public void Failed_RetryBtn()
    {
        SoundManager.PTR.PlayOnceSound("click");
        SoundManager.PTR.PlayLoopSound("lobby");
        //Edit 2013.07.04 <Modify For Star Dirt Frame>
        Hide_Popup("Popup_SFailed", Popup_SP.NONE);
        BlockManager.PTR.Clear_Level();

        GameDataManager.PTR.GetGameClearData(PlayerManager.PTR.m_iClickLevel);
        GameDataManager.PTR.SetStageDirtFrame(PlayerManager.PTR.m_iClickLevel);
        Show_Popup("Popup_Play", Popup_SP.LEFT, true);
    }
    
    /// <summary>
    /// In this code it does the same as Failed_HidePopup: a click sound, then hiding to the right.
    /// </summary>
    public void Failed_Close_Btn()
    {
        SoundManager.PTR.PlayOnceSound("click");
        Hide_Popup("Popup_SFailed", Popup_SP.RIGHT);
    }
}
