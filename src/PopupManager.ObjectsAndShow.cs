/*
 * Finds the game's popup dialogs in the loaded scene, keeps references to their parts, and slides
 * them onto the screen. SetPopupObj runs once. It looks up each popup widget by its object name
 * and stores its text meshes, sprites, scroll areas and buttons in fields of PopupManager. It also
 * attaches the click or press handlers that the rest of the class implements. Show_Popup records a
 * popup by name in m_ActivePopup, sets its start position from a Popup_SP direction, and tweens it
 * into place with HOTween while input is off. Show_Popup_Complete is the tween's completion
 * callback; it updates m_bisPopMove and turns input back on.
 */
using UnityEngine;
using System;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;
using SmoothMoves;

public partial class PopupManager : MonoBehaviour
{
	/// <summary>
	/// This must run before any popup is shown or any cached field is read. GameObject.Find only
	/// returns active objects, so every named object must be active in the scene at this point. If
	/// a name is not found, Find returns null, the next GetComponent or SetActive call throws, and
	/// the rest of the setup is skipped. Handlers are attached with +=, so a second call would
	/// attach each handler twice.
	/// </summary>
	private void SetPopupObj()
	{
		// AK_ASK_BTN, AH_AskBtn and AH_Close are only cached; this method attaches no handler to
		// them.
		AK_ASK_BTN = GameObject.Find("AK_ASK_BTN").GetComponent<tk2dUIItem>();
		m_goPopupBack	= GameObject.Find("Back_Popup");
		// The shared backdrop is hidden only after it has been found, because Find cannot locate
		// it once it is inactive.
		m_goPopupBack.SetActive(false);
	
		//---------------KeyBox_Additional Info----------------------
		this.AH_AskBtn = GameObject.Find("AH_Ask_Btn").GetComponent<tk2dUIItem>();
		this.AH_Close = GameObject.Find("AH_Close").GetComponent<tk2dUIItem>();
		
		//----------------------------------------
		
		m_HA_SA					= GameObject.Find("HK_FriendBoard").GetComponent<tk2dUIScrollableArea>();
		// Each friend list keeps its scrollable area and, separately, the content object whose
		// children are the list entries.
		m_go_HAFriendBoard		= GameObject.Find("HK_Content");
		
		
		m_KA_SA					= GameObject.Find("AK_FriendBoard").GetComponent<tk2dUIScrollableArea>();
		m_go_KAFriendBoard		= GameObject.Find("AK_Content");
		m_AK_Close			= GameObject.Find("AK_Close").GetComponent<tk2dUIItem>();
		// Of the key-ask popup's buttons, only this close button gets a handler here.
		m_AK_Close.OnClick += Hide_KeyAsk_Popup;
		
		
		
		//----------------CommingSoon---------------------
		m_CS_Dragon			= GameObject.Find("CS_Dragon").GetComponent<tk2dUIItem>();
		m_CS_Close			= GameObject.Find("CS_Close").GetComponent<tk2dUIItem>();
		m_CS_Dragon.OnClick += CS_DragonBtn;
		m_CS_Close.OnClick	+= HideCommingSoonPopup;
		//------------------------------------------------
		
		//----------------NetWork  Connect Lost ---------------------
		m_goCL_Close			= GameObject.Find("CL_Close");
		// The Close button keeps both its GameObject and its tk2dUIItem, so it can be shown or
		// hidden as well as clicked.
		m_CL_Close			= m_goCL_Close.GetComponent<tk2dUIItem>();
		m_CL_Retry			= GameObject.Find("CL_Retry").GetComponent<tk2dUIItem>();
		
		m_CL_Close.OnClick	+= HideConnectLostPopup;
		m_CL_Retry.OnClick	+= Retry_Button;
		//-------------------------------------------------------
			
		//==================Dragon Info===============================
		for(int i = 0; i < 6;i++)
		{
			// There are six dragon panels, Dragon_Info_1 to Dragon_Info_6. Each panel's child
			// named dragon supplies the progress bar, level text, star-count text and sprite
			// stored at the same index i.
			m_goDragon[i] 			= GameObject.Find("Dragon_Info_" + (i+1)).transform.FindChild("dragon").gameObject;
			m_Dragon_Progress[i] 	= m_goDragon[i].transform.FindChild("bar_bg").GetComponent<tk2dUIProgressBar>();
			m_Dragon_Level[i]		= m_goDragon[i].transform.FindChild("Level_number").GetComponent<tk2dTextMesh>();
			m_Dragon_Star_Cnt[i]	= m_goDragon[i].transform.FindChild("gauge_number").GetComponent<tk2dTextMesh>();
			m_Dragon_Img[i]			= m_goDragon[i].transform.FindChild("dragon").GetComponent<tk2dSprite>();
		}
		
		for(int i = 0; i < 5;i++)
		{
			// Only five eggs are looked up, from panels Dragon_Info_2 to Dragon_Info_6, so egg
			// index i belongs to panel i + 2. For example, m_goEgg[0] is in Dragon_Info_2 and
			// m_goEgg[4] is in Dragon_Info_6. The first panel has no egg lookup.
			m_goEgg[i] = GameObject.Find("Dragon_Info_" + (i+2)).transform.FindChild("egg").gameObject;
			m_EggLevel[i]			= m_goEgg[i].transform.FindChild("Level_number").GetComponent<tk2dTextMesh>();
		}
		
		m_Btn_DragonInfo		= GameObject.Find("Btn_DragonInfo").GetComponent<tk2dUIItem>();
		
		m_Btn_DragonInfo.OnClick += Show_Dragon_Info;
		GameObject.Find("Dragon_Info_Close").GetComponent<tk2dUIItem>().OnClick += Hide_Dragon_Info;
		
	
		//--------------------------------------------------------------------------	
		
		//==================DLC===============================
		m_goDL_Check	= GameObject.Find("DL_Check_Btn");
		m_DL_DragonImg	= GameObject.Find("DL_Dragon_Img").GetComponent<tk2dSprite>();
		// The check mark is the Box_Check child of the check button, while the click handler sits
		// on the button itself.
		m_DL_Check		= m_goDL_Check.transform.FindChild("Box_Check").gameObject;
		m_DL_DESText	= GameObject.Find("DL_Des_Text").GetComponent<tk2dTextMesh>();
		m_DL_ButtonText = GameObject.Find("DL_Btn_Text").GetComponent<tk2dTextMesh>();
		m_goDL_Check.GetComponent<tk2dUIItem>().OnClick += DragonLevelUpChecker;
		GameObject.Find("DL_Btn").GetComponent<tk2dUIItem>().OnClick += Dragon_LevelUp_Shart_Btn;
		GameObject.Find("DL_Close").GetComponent<tk2dUIItem>().OnClick += Hide_DragonLevelUp;
		
		
		//-------------------------------------------------------------------
		
		//===================Fail===============================
		for(int i =0; i < 4; i++)
		{
			// There are four failure target slots, named with suffixes 1 to 4. Index i in all four
			// arrays refers to the same slot.
			m_goTarget[i]	= GameObject.Find("Fail_" + (i+1));
			m_goFCheck[i]	= GameObject.Find("Fail_Block_Chk" + (i+1)).GetComponent<tk2dSprite>();
			m_spTargetImg[i]= GameObject.Find("Fail_Block_Img" + (i+1)).GetComponent<tk2dSprite>();
			m_tmTarget[i]	= GameObject.Find("Fail_Block_Cnt_Label" + (i+1)).GetComponent<tk2dTextMesh>();
		}
		
		m_GF_Jewel_Cnt	= GameObject.Find("GF_Jewel_Cnt").GetComponent<tk2dTextMesh>();
		// The failure popup's buy and give-up buttons are wired directly without keeping a
		// reference to them.
		GameObject.Find("GF_Buy_Btn").GetComponent<tk2dUIItem>().OnClick += Failed_MoveBuy_Btn;
		GameObject.Find("GF_GiveUp_Btn").GetComponent<tk2dUIItem>().OnClick += Failed_GiveUp_Btn;
		
		
		
		//----------------------**********************---------------
		
		
		
		//======================GameStart=========================
		m_GS_GoalText		= GameObject.Find("GS_Goal_Label").GetComponent<tk2dTextMesh>();
		for(int i =0; i < 4; i++)
		{
			// There are four goal slots for the game start popup, suffixes 1 to 4. Sprite, label
			// and container share index i.
			m_GS_GBImg[i]	= GameObject.Find("GS_Goal_Block" + (i+1)).GetComponent<tk2dSprite>();
			m_GS_SGLabel[i] = GameObject.Find("GS_GB_Text" + (i+1)).GetComponent<tk2dTextMesh>();
			m_GS_Obj[i]     = GameObject.Find("GS_OBJ" + (i+1));
		}
		
		
		//---------------------------Game Success----------------------------
		m_GS_Target_Star	= GameObject.Find("GS_TargetStar").GetComponent<tk2dSprite>();
		m_GS_Succ_Label		= GameObject.Find("GS_Succ_Score_Label").GetComponent<tk2dTextMesh>();
		
		for(int i = 0; i < 3;i++)
		{
			// There are three success stars. Each star's GameObject and its sprite are kept at the
			// same index.
			GS_Succ_Star[i]		= GameObject.Find("GS_Succ_Star" + (i + 1));
			GS_Succ_Star_Spr[i] = GS_Succ_Star[i].GetComponent<tk2dSprite>();
		}
		
		//---------------------------Help Request------------------------------
		m_HR_Open			= GameObject.Find("HR_Open_Btn");
		m_HR_Send			= GameObject.Find("HR_Send_Btn");
		m_HR_Name			= GameObject.Find("HR_Text").GetComponent<tk2dTextMesh>();
		//--------------------------------------------------------------------
		
				
		//----------------------Buy Item-------------------------------
		m_BI_Sprite		= GameObject.Find("BI_Item_Img").GetComponent<tk2dSprite>();
		m_BI_ItemName	= GameObject.Find("BI_Item_Name").GetComponent<tk2dTextMesh>();
		m_BI_ItemDes	= GameObject.Find("BI_Item_Des").GetComponent<tk2dTextMesh>();
		m_BI_JewelCnt	= GameObject.Find("BI_Jewel_Cnt").GetComponent<tk2dTextMesh>();
		m_BI_JewelBtn	= GameObject.Find("BI_Jewel_Btn").GetComponent<tk2dUIItem>();
		
		// The jewel button and the item button of the buy-item popup call separate purchase
		// handlers.
		m_BI_JewelBtn.OnClick += Buy_Jewel_Btn;
		m_BI_Item_Price = GameObject.Find("BI_Item_Price").GetComponent<tk2dTextMesh>();
		m_BI_ItemBtn	= GameObject.Find("BI_Item_Btn").GetComponent<tk2dUIItem>();
		
		m_BI_ItemBtn.OnClick += Buy_Item_Btn;
		m_BI_Close		= GameObject.Find("BI_Close").GetComponent<tk2dUIItem>();
		m_BI_Close.OnClick	+= HideBuyItemPopup;
		//------------------------------------------------------------
		
		//------------------Invite_friend--------------------------
		m_ISA				= GameObject.Find("I_FriendBoard").GetComponent<tk2dUIScrollableArea>();
		m_go_FriendBoard	= GameObject.Find("I_Content");
		GameObject.Find("I_Invite_Btn").GetComponent<tk2dUIItem>().OnClick += Invite_Friend_Button;
		GameObject.Find("I_Close").GetComponent<tk2dUIItem>().OnClick += Hide_Invite_Popup;
		
		// This prefab is loaded from a Resources folder instead of being found in the scene. The
		// as cast leaves the field null if no GameObject exists at that path.
		m_Res_Invite_Btn	= Resources.Load("Prefab/Popup/Invite_Friend") as GameObject;
	
		// This is a fixed local position stored for the invite entries.
		m_vInvitePos		= new Vector3(115.0f,-40.0f,-30.0f);
		
		//--------------------------------------------------------------
		
		//*************************Item Unlock ***************************
		m_IU_ItemName	= GameObject.Find("IU_ItemName").GetComponent<tk2dTextMesh>();	// 해금 아이템 이름
		m_IU_ItemDes	= GameObject.Find("IU_ItemDes").GetComponent<tk2dTextMesh>();	// 해금 아이템 설명
		m_IU_ItemImg	= GameObject.Find("IU_Item_Img").GetComponent<tk2dSprite>();	// 해금 아이템 이미지
		
		m_go_ItemImg_Back	= GameObject.Find("IU_Item_Back");
		m_IU_Item_Back  = m_go_ItemImg_Back.GetComponent<tk2dSprite>();		//해금 아이템 이미지 배경
		m_IU_Close		= GameObject.Find("IU_Close").GetComponent<tk2dUIItem>();		// 닫기
		
		m_IU_Close.OnClick += Hide_ItemUnlock_Popup;
		
		m_IU_Getitem	= GameObject.Find("IU_Get_Item").GetComponent<tk2dUIItem>();	// 아이템 받기
		
		m_IU_Getitem.OnClick += Get_Item_Button;
		
		m_goIU_Check	= GameObject.Find("IU_Check_Item");
		
		m_IU_Check		= m_goIU_Check.GetComponent<tk2dUIItem>();					// 팝업창 나오지 않게 하기 버튼
		
		m_IU_Check.OnClick	+=	Set_Check_Button;
		
		m_IU_go_Check	= GameObject.Find("IU_Check");
		
		//----------------MessageBoard-------------------
		m_MC_Lobby_Face 	= MainPool.Pools.ObjPool["Lobby_Face"];
		
		m_MSA				= GameObject.Find("M_Board").GetComponent<tk2dUIScrollableArea>();
		m_go_MsgBoard		= GameObject.Find("M_Content");
		
		// This message board entry prefab is loaded from Resources in the same way as the invite
		// prefab.
		m_Res_MsgBtn		= Resources.Load("Prefab/Popup/MessageBoard") as GameObject;
		
		m_M_MsgCnt			= GameObject.Find("M_MsgCnt").GetComponent<tk2dTextMesh>();
		GameObject.Find("M_Close").GetComponent<tk2dUIItem>().OnClick += Hide_Message_Popup;
		
		m_Btn_Message = GameObject.Find("Btn_Message").GetComponent<tk2dUIItem>();
		m_Btn_Message.OnClick += Show_Message_Popup;
		
		
		//--------------------------------------

		m_ND_DragonImg	= GameObject.Find("ND_Dragon_Img").GetComponent<tk2dSprite>();
		m_goND_Check	= GameObject.Find("ND_Check_Btn");
		// The new-dragon popup repeats the dragon level-up layout: the check mark is the Box_Check
		// child of the check button.
		m_ND_Check		= m_goND_Check.transform.FindChild("Box_Check").gameObject;
		m_ND_DESText	= GameObject.Find("ND_Des_Text").GetComponent<tk2dTextMesh>();
		m_ND_ButtonText = GameObject.Find("ND_BTN_Text").GetComponent<tk2dTextMesh>();
		m_goND_Check.GetComponent<tk2dUIItem>().OnClick += newDragonChecker;
		GameObject.Find("ND_Btn").GetComponent<tk2dUIItem>().OnClick += newDragon_Share_Btn;
		GameObject.Find("ND_Close").GetComponent<tk2dUIItem>().OnClick += Hide_NewDragon;

		
		//-------------------------------------------------------------------	
		
		//========================NotMor Jewel=============================
		m_go_NMJ_Shop		= GameObject.Find("NMJ_GTShop").GetComponent<tk2dUIItem>();
		
		// NMJ_GTShop and NMJ_Close are cached without a handler attached in this method.
		m_go_NMJ_Close		= GameObject.Find("NMJ_Close").GetComponent<tk2dUIItem>();		
		
		//=================================================================
		
		//==========================NetWork Lost===========================
		m_NL_Close			=	GameObject.Find("NL_Close").GetComponent<tk2dUIItem>();
		m_NL_OK				=	GameObject.Find("NL_OK").GetComponent<tk2dUIItem>();
		
		m_NL_Close.OnClick  +=  Hide_NetworkLost;
		// Both the close button and the OK button of the network-lost popup call the same hide
		// handler.
		m_NL_OK.OnClick		+=  Hide_NetworkLost;
		//=================================================================
		
		//======================Not More Life==============================
		m_goNML_Ask_Btn	=	GameObject.Find("NML_Ask_Btn");		//요청하기
		m_goNML_Buy_Heart =	GameObject.Find("NML_Buy_Btn");		// 하트 구입
		
		// The ask, buy-heart and close buttons of the no-life popup are only cached here; no
		// handlers are attached.
		NML_Ask_Btn		=	m_goNML_Ask_Btn.GetComponent<tk2dUIItem>();
		NML_Buy_Heart   =	m_goNML_Buy_Heart.GetComponent<tk2dUIItem>();
		NML_Close		=	GameObject.Find("NML_Close").GetComponent<tk2dUIItem>();
		
		//=================================================================
		//---------------------STAGE-OPEN----------------
		m_goParent       = GameObject.Find("Popup_OpenStage");
		
		GameObject.Find("OS_Unlock").GetComponent<tk2dUIItem>().OnClick += Level_Open_OnClick;
		
		
		// The play popup's label, play button and close button are set up here. Its stars and
		// target slots follow.
		m_P_StageLabel   = GameObject.Find("P_Play_Level_Text").GetComponent<tk2dTextMesh>();    // 해금될 스테이지말
		GameObject.Find("P_Play_Btn").GetComponent<tk2dUIItem>().OnClick += Play_StartLevel;
		GameObject.Find("P_Close").GetComponent<tk2dUIItem>().OnClick += Play_HidePopup;
		//----------
		
		for(int i = 0; i < 3;i++)
		{
			// The three red stars of the play popup are named with suffixes 1 to 3, and each
			// sprite sits at its star's index.
			m_P_Star[i] = GameObject.Find("P_Play_Star_Red" + (i + 1));
			m_P_Star_Img[i]  = m_P_Star[i].GetComponent<tk2dSprite>();
		}
		
		m_P_TargetLabel = GameObject.Find("P_Target_Text_Label").GetComponent<tk2dTextMesh>();		// 타겟Label
		
		// This handler table is indexed by item slot. Slot i gets StartItem[i] on both its buy
		// button and its cancel button, so the same method runs whichever of the two is pressed.
		// For example, Item_Buy_Btn3 and Item_Cancel_Btn3 both call Play_StartItem3.
		System.Action[] StartItem = { Play_StartItem1, Play_StartItem2, Play_StartItem3, Play_StartItem4 };
		for(int i = 0; i < 4; i++)
		{
			m_P_TB[i]							= GameObject.Find("P_TrgObj" + (i + 1));
			m_P_TB_Img[i] 				= GameObject.Find("P_Target_Img" + (i + 1)).GetComponent<tk2dSprite>();
			m_P_TB_Label[i]				= GameObject.Find("P_Target_Label" + (i + 1)).GetComponent<tk2dTextMesh>();
			m_P_ItemLabel[i]     = GameObject.Find("P_Use_Item_Label" + (i + 1)).GetComponent<tk2dTextMesh>();
			m_P_ItemImg[i]     	 = GameObject.Find("P_Coin_Img" + (i + 1));
		
			m_P_ItemChk[i] = GameObject.Find("Play_Item_Chk" + (i + 1));
			// Every item check mark is hidden right after it is found.
			m_P_ItemChk[i].SetActive(false);
			
			m_P_ItemBuyBtn[i]     = GameObject.Find("Item_Buy_Btn" + (i + 1));
			m_P_ItemCancelBtn[i]  = GameObject.Find("Item_Cancel_Btn" + (i + 1));
			m_P_ItemBuyBtn[i].GetComponent<tk2dUIItem>().OnClick += StartItem[i];
			m_P_ItemCancelBtn[i].GetComponent<tk2dUIItem>().OnClick += StartItem[i];
			
		}
		
		//---------------아이템 남은 갯수 -----------
		
		m_tmCancel3	= GameObject.Find("Play_Cancel3").GetComponent<tk2dTextMesh>();
		// Only slots 3 and 4 have a separate remaining-count text.
		m_tmCancel4	= GameObject.Find("Play_Cancel4").GetComponent<tk2dTextMesh>();
		
		m_goBreathLock	= GameObject.Find("P_Breath_UnLock");		// 숨 코인 잠금
		m_goSpoonLock	= GameObject.Find("P_Spoon_UnLock");		// 숟가락 코인 잠금
		
		m_pTargetStar		= GameObject.Find("P_Target_Star").GetComponent<tk2dSprite>();
		
		
		//-----------------------------------
		m_Item_Cost[0] = 200;
		// These costs are hard-coded for indices 0 to 3 instead of being read from the scene. The
		// array must already hold at least four elements.
		m_Item_Cost[1] = 500;
		m_Item_Cost[2] = 100;
		m_Item_Cost[3] = 300;
		
		m_goXmsBack			= GameObject.Find("XMas_Evt_Back");
		
		for(int i = 0; i < 4; i++)
		{
			// There are four sale markers, xmas_sale1 to xmas_sale4, stored at indices 0 to 3.
			m_goXmsItmMark[i]	= GameObject.Find("xmas_sale" + (i+1));
		}	
		
		// Two plain backgrounds, left and right, are kept in fixed slots 0 and 1.
		m_goEvtNorBack[0] = GameObject.Find("Normal_Back_L");
		m_goEvtNorBack[1] = GameObject.Find("Normal_Back_R");
		//-----------Success----------------

		//************Stage Success***********
		m_SC_LevelLabel	= GameObject.Find("SC_Level_Label").GetComponent<tk2dTextMesh>();
		
		for(int i = 0; i < 3; i++)
		{
			m_SC_Star[i]		= GameObject.Find("SC_Star" + (i + 1));
			// The three stage-success stars each keep their GameObject and sprite at the same
			// index.
			m_SC_Star_Img[i]	= m_SC_Star[i].GetComponent<tk2dSprite>();
		}
		
		m_SC_ScoreLabel	= GameObject.Find("SC_Score_Label").GetComponent<tk2dTextMesh>();		// 점수
		m_SC_Reward_Label	= GameObject.Find("SC_Reward_Label").GetComponent<tk2dTextMesh>();	// 보상
		
		m_goSC_Check	= GameObject.Find("SC_Check");
		m_SC_Check		= m_goSC_Check.GetComponent<tk2dUIItem>();
		m_SC_Check.OnClick	+= SetSComplete_Check;
		// The OK button and the close button of the success popup call different handlers.
		GameObject.Find("SC_OK_Btn").GetComponent<tk2dUIItem>().OnClick += Complete_HidePopup;
		GameObject.Find("SC_Close").GetComponent<tk2dUIItem>().OnClick += Hide_Complete_Popup;
		
		m_SC_goCheck	= GameObject.Find("SC_Check_Img");

		//----------코인 설정-----------
		m_go_Reward_Coin 	= GameObject.Find("SC_Reward_Coin_Img");
		// The coin image and the item image of the reward both keep their GameObject and sprite.
		m_SC_Reward_Coin_Img	= m_go_Reward_Coin.GetComponent<tk2dSprite>();//코인 이미지 SC_Reward_Coin_Img
		
		m_go_Reward_Item 	= GameObject.Find("SC_Reward_Item_Img");
		m_SC_Reward_Item_Img	= m_go_Reward_Item.GetComponent<tk2dSprite>();//아이템 이미지 SC_Reward_Item_Img
		
		//************Stage Success***********

		//************Rank Popup***************
		m_SP_myParent		= GameObject.Find("SP_my_img");
		m_SP_friParent		= GameObject.Find("SP_fri_img");
		
		m_SP_Title			= GameObject.Find("SP_Title_text").GetComponent<tk2dTextMesh>();
		m_SP_Des			= GameObject.Find("SP_Des_text").GetComponent<tk2dTextMesh>();
		
		// The player panel and the friend panel each provide a child named name and a child named
		// number. The same child names are looked up under both parents.
		m_SP_my_Name		= m_SP_myParent.transform.FindChild("name").GetComponent<tk2dTextMesh>();
		m_SP_my_rank		= m_SP_myParent.transform.FindChild("number").GetComponent<tk2dTextMesh>();
		
		m_SP_fri_Name		= m_SP_friParent.transform.FindChild("name").GetComponent<tk2dTextMesh>();
		m_SP_fri_rank		= m_SP_friParent.transform.FindChild("number").GetComponent<tk2dTextMesh>();
		GameObject.Find("SP_Let_Btn").GetComponent<tk2dUIItem>().OnClick += Let_Them_Know_Btn;
		GameObject.Find("SP_Close").GetComponent<tk2dUIItem>().OnClick += Hide_Score_Pass_Btn;
		
		// The starting local positions of the two rank panels are read once here. Later code can
		// use these fixed reference points wherever the panels have moved.
		m_MyPos				= m_SP_myParent.transform.localPosition;
		m_FriPos			= m_SP_friParent.transform.localPosition;
		//************Rank Popup***************
		
		//-------------Story Complete--------------
		m_SF_Level_Label 		= GameObject.Find("SF_Level_Label").GetComponent<tk2dTextMesh>();
		// The story-failed popup has retry, OK and close buttons, each with its own handler.
		GameObject.Find("SF_Retry_Btn").GetComponent<tk2dUIItem>().OnClick += Failed_RetryBtn;
		GameObject.Find("SF_OK_Btn").GetComponent<tk2dUIItem>().OnClick += Failed_HidePopup;
		GameObject.Find("SF_Close").GetComponent<tk2dUIItem>().OnClick += Failed_Close_Btn;
		
		for(int i = 0; i < 4; i++)		// 오브젝트 참조
		{
			// There are four target slots, suffixes 1 to 4. Object, image, check mark and count
			// label share index i.
			m_SF_Object[i]		= GameObject.Find("SF_GO_" + (i + 1));
			m_SF_Tar_Img[i]     = GameObject.Find("SF_GO_Img" + (i + 1)).GetComponent<tk2dSprite>();
			m_SF_Tar_Chk[i]     = GameObject.Find("SF_Check_Img" + (i + 1)).GetComponent<tk2dSprite>();
			m_SF_Tar_Cnt[i]     = GameObject.Find("SF_Target_Label" + (i + 1)).GetComponent<tk2dTextMesh>();
		}
		
		//----------------------------------------------
		
		m_bisCoinShop		=	false;							//상점이 DailyReWard 로 인해 켜지는 것일 경우 참이됨.

		//************Shop Popup***************
		System.Action[] BuyCoin = { BuyCoin_1000, BuyCoin_8000, BuyCoin_66500 };
		// The three coin buttons, item_coin_btn_1 to item_coin_btn_3, map in array order to the
		// three coin purchase methods. Reordering the array reassigns the buttons.
		for(int i = 0; i < 3; i++)
			GameObject.Find("item_coin_btn_" + (i + 1)).GetComponent<tk2dUIItem>().OnClick += BuyCoin[i];
		GameObject.Find("Shop_Coin_Close").GetComponent<tk2dUIItem>().OnClick += HideCoinShopPopup;
		System.Action[] BuyJewel = { Buy_Jewel_52, Buy_Jewel_110, Buy_Jewel_235, Buy_Jewel_360, Buy_Jewel_625, Buy_Jewel_1450 };
		// The six jewel buttons are bound the same way: button i + 1 gets BuyJewel[i].
		for(int i = 0; i < 6; i++)
			GameObject.Find("item_jewel_btn_" + (i + 1)).GetComponent<tk2dUIItem>().OnClick += BuyJewel[i];
		GameObject.Find("Shop_Jewel_Close").GetComponent<tk2dUIItem>().OnClick += Hide_Jewel_Popup;
		System.Action[] BuyLife = { Buy_Life_1, Buy_Life_3, Buy_Life_FullUp, Buy_Life_Max_3, Buy_Life_1DayLimit, Buy_Life_Unlimit };
		// Unlike the coin and jewel buttons, the life buttons come from m_lLifeBtn, which this
		// method does not fill. That array must already hold six objects that each carry a
		// tk2dUIItem.
		for(int i = 0; i < 6; i++)
			m_lLifeBtn[i].GetComponent<tk2dUIItem>().OnClick += BuyLife[i];
		GameObject.Find("Shop_Life_Close").GetComponent<tk2dUIItem>().OnClick += Hide_Life_Popup;
		
		//-----------------------------
		m_Lobby_Coin	= GameObject.Find("Lobby_Coin").GetComponent<tk2dUIItem>();
		// The lobby's coin, jewel and life counters open the matching shop popups when clicked.
		m_Lobby_Coin.OnClick += ShowCoinShopPopup;
		
		m_Lobby_Jewel 	= GameObject.Find("Lobby_Jewel").GetComponent<tk2dUIItem>();
		m_Lobby_Jewel.OnClick += Show_Jewel_Popup;
		
		m_Lobby_Buy_Heart 	= GameObject.Find("Lobby_Life").GetComponent<tk2dUIItem>();
		m_Lobby_Buy_Heart.OnClick += Show_Life_Popup;
		//-----------------------------
		
		//=========================StageUnlock=======================
		m_goSU_Check 	= GameObject.Find("SU_Check_Main");

		m_goCheck		= GameObject.Find("SU_Check_Img");
		
		m_Item_Close	= GameObject.Find("SU_Close").GetComponent<tk2dUIItem>();
		m_Item_Share	= GameObject.Find("SU_Share_Btn").GetComponent<tk2dUIItem>();
		m_Item_Check	= m_goSU_Check.GetComponent<tk2dUIItem>();
		
		m_Item_Close.OnClick += Unlock_Stage_Hide_Popup;
		m_Item_Share.OnClick += Unlock_Stage_Share_Btn;
		// The stage unlock popup gets close, share and check-toggle handlers.
		m_Item_Check.OnClick += Unlock_Stage_Check_Toggle;
		
		m_SU_ButtonText  = GameObject.Find("SU_Btn_Text").GetComponent<tk2dTextMesh>();
		//=================================================================
		
		//-----------------KeyBox---------------------------
		m_KB_AskFriend = GameObject.Find("KB_AskFriend");
		m_KB_BuyKey = GameObject.Find("KB_BuyKey");
		m_KB_Open = GameObject.Find("KB_Open");
		
		
		m_KB_ITEM_BuyKey			= m_KB_BuyKey.GetComponent<tk2dUIItem>();
		m_KB_ITEM_BuyKey.OnClick += KeyBox_BuyKey_Btn;
		
		m_KB_Open_Level				= m_KB_Open.GetComponent<tk2dUIItem>();
		m_KB_Open_Level.OnClick		+= Open_Key_Box_Btn;
		m_KB_AskFriend.GetComponent<tk2dUIItem>().OnClick += ShowKeyAskPopup;
		GameObject.Find("KB_Close").GetComponent<tk2dUIItem>().OnClick += HideKeyBoxPopup;
		
		for(int i = 0; i < 3; i++)
		{
			// Three placeholder objects, KB_DUMMY1 to KB_DUMMY3, are kept at indices 0 to 2.
			m_goDummy[i] = GameObject.Find("KB_DUMMY" + (i+1));
		}
		
		m_KB_KeyTime = GameObject.Find("KB_KeyTime").GetComponent<tk2dTextMesh>();
		// The price text is a child of the buy-key button, not a separate scene object.
		m_buy_Btn_Price = m_KB_BuyKey.transform.FindChild("buy_Btn_Price").GetComponent<tk2dTextMesh>();
		
		// m_Date1 records the local time at the moment setup runs.
		m_Date1 = DateTime.Now;
		
		//------------------Free Key----------------
		m_goKeyTimeObj		= GameObject.Find("FreeKey");
		
		//_------------Unlock Stage-------------------
		m_US_TouchToOpen	=	GameObject.Find("US_TouchOpen");
		
		// The touch-to-open object is hidden right after it is found.
		m_US_TouchToOpen.SetActive(false);
			
		m_US_Des_Text		=	GameObject.Find("US_Des_Text");
		
			
		//----------------HowToPlay-------------
		for(int i = 0; i < 3; i++)
		{
			// The how-to-play popup has three pages. Page i and navigation sprite i share an
			// index.
			m_Navi[i] = GameObject.Find("HTP_Navi_" + (i+1)).GetComponent<tk2dSprite>();
			m_goPage[i] = GameObject.Find("HTP_Page_" + (i+1));
		}
		

		m_HTP_Close		= GameObject.Find("HTP_Close").GetComponent<tk2dUIItem>();
		m_HTP_L_Arrow	= GameObject.Find("HTP_Arrow_L").GetComponent<tk2dUIItem>();
		m_HTP_R_Arrow	= GameObject.Find("HTP_Arrow_R").GetComponent<tk2dUIItem>();
	
		m_HTP_Close.OnClick		+= Hide_HTP_Popup;
		m_HTP_L_Arrow.OnClick	+= Left_Arrow;
		m_HTP_R_Arrow.OnClick	+= Right_Arrow;
		
		//--------------Quit-------------------
		m_Quit_Close	= GameObject.Find("Quit_Close").GetComponent<tk2dUIItem>();
		m_Quit_Cancel	= GameObject.Find("Quit_Cancel").GetComponent<tk2dUIItem>();
		m_Quit_EndGame	= GameObject.Find("Quit_Game").GetComponent<tk2dUIItem>();
		
		m_Quit_Close.OnClick	+= Hide_Quit_Popup;
		// The close and cancel buttons of the quit popup call the same hide handler. The exit
		// popup below follows the same pattern.
		m_Quit_Cancel.OnClick   += Hide_Quit_Popup;
		m_Quit_EndGame.OnClick	+= Popup_Quit_EndGame;
		
		m_Exit_Close	= GameObject.Find("Exit_Close").GetComponent<tk2dUIItem>();
		m_Exit_Cancel	= GameObject.Find("Exit_Cancel").GetComponent<tk2dUIItem>();
		m_Exit_Game		= GameObject.Find("Exit_Game").GetComponent<tk2dUIItem>();
		
		m_Exit_Close.OnClick	+= CloseExitPopup;
		m_Exit_Cancel.OnClick	+= CloseExitPopup;
		m_Exit_Game.OnClick		+= ExitGame;
		//XMAS
		
		this.m_XMAS_Close = GameObject.Find("CE_CLOSE").GetComponent<tk2dUIItem>();
		this.m_XMAS_OK = GameObject.Find("CE_OK").GetComponent<tk2dUIItem>();
		
		// These buttons use OnDown, so their handlers fire when the button is pressed instead of
		// on a full click like most buttons here. The New Year and version buttons below do the
		// same.
		m_XMAS_Close.OnDown +=this.CloseXMasEventPopup;
		m_XMAS_OK.OnDown +=this.CloseXMasEventPopup;
		
		//-------------NewYear--------------
		this.m_NYgo_OK = GameObject.Find("NY_OK");
		this.m_NY_OK = m_NYgo_OK.GetComponent<tk2dUIItem>();
		this.m_NY_Close		= 	GameObject.Find("NY_CLOSE").GetComponent<tk2dUIItem>();
		
		this.m_NYgo_Gift = GameObject.Find("NY_GETGIFT");
		this.m_NY_Gift = m_NYgo_Gift.GetComponent<tk2dUIItem>();
		this.m_NY_Effect		= GameObject.Find("NY_Effect");
		this.m_NY_Ani		= m_NY_Effect.GetComponent<Animator>();
		this.m_NY_ItemBox = GameObject.Find("NY_ItemBox");
		
		// The item box and the OK button start hidden. Both had to be found while still active.
		this.m_NY_ItemBox.SetActive(false);
		
		m_NYgo_OK.SetActive(false);
		
		
		this.m_NY_OK.OnDown +=this.HideNewYearEventPopup;
		this.m_NY_Close.OnDown +=this.HideNewYearEventPopup;
		this.m_NY_Gift.OnDown +=this.GetGiftButton;
		
		//------------- Version-------------
		
		m_VC_Btn_Store = GameObject.Find("Version_Store_Btn").GetComponent<tk2dUIItem>();
		m_VC_Btn_OK = GameObject.Find("Version_OK_Btn").GetComponent<tk2dUIItem>();
		
		m_VC_Btn_Store.OnDown += Click_Store_Button;
		m_VC_Btn_OK.OnDown += Click_VC_OKBtn;
		
		m_VC_Version_Text_1 = GameObject.Find("Version_Text_1").GetComponent<tk2dTextMesh>();
		m_VC_Version_Text_2 = GameObject.Find("Version_Text_2").GetComponent<tk2dTextMesh>();
		
		//------------ DailyRoulette------------
		m_DailyRoulette_Btn = GameObject.Find("Btn_DailyRoulette").GetComponent<tk2dUIItem>();
		m_DailyRoulette_Btn.OnClick += Show_DailyRoullette;
		
		this.m_DR_Btn_Close = GameObject.Find("DR_CLOSE").GetComponent<tk2dUIItem>();
		this.m_DR_Btn_Spin  = GameObject.Find("DR_Spin_Btn").GetComponent<tk2dUIItem>();
		// The same spin button object is found twice, once for its tk2dUIItem and once for its
		// BoxCollider.
		this.m_DR_Btn_BC  = GameObject.Find("DR_Spin_Btn").GetComponent<BoxCollider>();
		
		this.m_DR_Btn_Close.OnClick 	+= Hide_DailyRoullette;
		this.m_DR_Btn_Spin.OnClick 		+= Spin_DailyRoullette;
		
		this.m_GO_DR_Roullette = GameObject.Find("DR_Roullette");
	
		this.m_GO_DR_CashReward = GameObject.Find("DR_Cash_reward");
		this.m_GO_DR_FreeReward = GameObject.Find("DR_Free_reward");
		
		this.m_GO_DR_Getitem = GameObject.Find("DR_GetItem");
		this.m_TM_DR_ItemCount = GameObject.Find("DR_Reward_Text").GetComponent<tk2dTextMesh>();
		
		// Both reward arrays are allocated here with eight slots, which matches the loop below.
		this.m_go_DR_FreeReward = new GameObject[8];
		this.m_go_DR_CashReward = new GameObject[8];
		
		this.m_TM_DR_ItemCount.text = string.Empty;
		
		for(int i = 0; i < 8; i++)
		{
			// Adding the fixed 00 prefix to i + 1 gives DR_Free_reward001 through
			// DR_Free_reward008. This naming only works for single-digit numbers.
			this.m_go_DR_FreeReward[i] = GameObject.Find("DR_Free_reward00" + (i+1));
			this.m_go_DR_CashReward[i] = GameObject.Find("DR_Cash_reward00" + (i+1));
		}
		
		this.m_go_DR_FreeSpin = GameObject.Find("DR_Free_Spin");
		this.m_go_DR_Jewel = GameObject.Find("DR_Jewel");
		this.m_DR_Effect_Point = GameObject.Find("DR_Effect_Point").GetComponent<BoneAnimation>();
		// The daily roulette flag starts cleared.
		this.m_bDailyRoulette = false;
	}
	
	/// <summary>
	/// Opens the popup registered under name in PopupList. Input is turned off first. For
	/// Popup_SP.NONE it is turned back on immediately; otherwise Show_Popup_Complete turns it on
	/// when the slide tween finishes.
	/// </summary>
	public void Show_Popup( string name, Popup_SP dir, bool m_bisPool = false)
	{
		InputManager.PTR.SetInputEnable(false);
		// m_iPopup_Cnt is incremented before it is used. The first popup therefore targets z =
		// -100 and the second z = -200, so each newer popup sits at a more negative depth than the
		// ones before it.
		Vector3 ShowPos = new Vector3(0.0f, 0.0f, -100.0f * (++m_iPopup_Cnt));
		
		// The name is added even if it is already in the list. Show_Popup_Complete reads element 0
		// of this list.
		m_ActivePopup.Add(name);
				
		// When the flag is true, Show_CallBack runs before the popup is positioned or activated.
		if (m_bisPool == true)
			Show_CallBack(name);				//미리 생성시켜 놓느다.
		
		// The move flag is set on every call. For NONE no tween runs, so nothing in this method
		// clears it afterwards.
		m_bisPopMove = true;
		
		//***********************************************************
		switch(dir)
		{
		case Popup_SP.NONE :
			// NONE places the popup at the origin, so ShowPos and its depth offset are not applied
			// in that case.
			PopupList[name].transform.localPosition = Vector3.zero;
			break;
			
		case Popup_SP.LEFT :
			// The other four directions start the popup at a stored offset from which the tween
			// slides it in.
			PopupList[name].transform.localPosition = m_vStartPosLeft;
			break;
			
		case Popup_SP.RIGHT :
			PopupList[name].transform.localPosition = m_vStartPosRight;
			break;
			
		case Popup_SP.UP :
			PopupList[name].transform.localPosition = m_vStartPosUp;
			break;
			
		case Popup_SP.DOWN :
			PopupList[name].transform.localPosition = m_vStartPosDown;
			break;
		}
		//************************************************************
		
		PopupList[name].SetActive(true);
		
		// A directional popup is moved to ShowPos over 0.4 seconds. Input stays off until the
		// tween calls Show_Popup_Complete.
		if(dir != Popup_SP.NONE)
		{
			if(name.Equals("Popup_Dragon_Info"))
			{
				// Popup_Dragon_Info uses EaseOutCirc, which slows down without passing the target.
				// Every other popup uses EaseOutBack, which slightly overshoots ShowPos before
				// settling.
				HOTween.To(PopupList[name].transform, 
				0.4f, new TweenParms().Prop("localPosition", ShowPos).Ease(EaseType.EaseOutCirc).OnComplete(Show_Popup_Complete));
			}
			
			else
			{
				HOTween.To(PopupList[name].transform, 
				0.4f, new TweenParms().Prop("localPosition", ShowPos).Ease(EaseType.EaseOutBack).OnComplete(Show_Popup_Complete));	
			}
		}
		else
		{
			// No tween means no completion callback, so input is turned back on here directly.
			InputManager.PTR.SetInputEnable(true);	
		}
	}
	
	/// <summary>
	/// This is the completion callback of the slide tween. It checks the first entry of
	/// m_ActivePopup, not the popup just shown. If that entry is the game start, success or failed
	/// popup, m_bisPopMove stays true; otherwise it is cleared. For example, with the list
	/// [Popup_Game_Start, Popup_Buy_Item], the flag remains true after the second popup arrives.
	/// </summary>
	private void Show_Popup_Complete()
	{
		if(m_ActivePopup[0].Equals("Popup_Game_Start")||m_ActivePopup[0].Equals("Popup_Game_Success") 
			||m_ActivePopup[0].Equals("Popup_Game_Failed") )
			m_bisPopMove = true;
		else
			m_bisPopMove = false;
		
		// Input is turned back on only after the flag has been updated, so the next touch is
		// handled with the new m_bisPopMove value.
		InputManager.PTR.SetInputEnable(true);
	}
}
