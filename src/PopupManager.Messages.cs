/*
 * Builds the message board from data read from GameDataManager, then handles the clicks on it and
 * the new-dragon and network-lost popups. SetMessageData fills five UID-to-picture dictionaries
 * (invites, keys, life requests, hearts, coins), each gated by its own flag. It then adds one card
 * per non-empty dictionary to m_M_MsgBtn. Each card's visible button routes its click, with the
 * card's list index, to one handler here; that handler clears the flag and stores the index in
 * m_iMC_click_Idx. MessageCallBack removes a card and renumbers the rest, and Hide_Reset_MCData
 * destroys all cards and empties every dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * 기존 팝업매니져의 아리함수들에서 따로 떼어낸 팝업창 설정 스크립트
 */
public partial class PopupManager : MonoBehaviour {
	
	public void SetMessageData()
	{
		// Reused for each face spawned in the picture loops of every card.
		GameObject go_Temp;
		
		//메세지 버튼 시작위치
		Vector3 temp_v = new Vector3(245.0f, 120.0f, 0.0f);
		
		// Counts how many faces have been placed on the current card, and is reset to 0 before
		// each card's picture loop.
		int i = 0;
		
		// All four counts are read once here, so entries GameDataManager gains later in this call
		// are not seen by the loops below.
		int req_count = GameDataManager.PTR.GetMessageReqMsgCount();
		int res_count = GameDataManager.PTR.GetMessageResMsgCount();
		int nor_count = GameDataManager.PTR.GetMessageNorMsgCount();
		// iPossible can be zero or negative when life is already at maximum; then every normal
		// message goes to the coin dictionary below.
		int key_count = GameDataManager.PTR.GetMessageKeyMsgCount();	
		//하트 생성 가능 수
		//하트최대 - 생명수 = 아직 몇개모자른지
		int iPossible = GameDataManager.PTR.GetPlayerMaxLife() - AESPlayerPrefs.GetInt("Player_Life");
				
		// The flags are cleared by the click handlers, so a category that was already acted on is
		// not refilled when this runs again.
		if(m_bisGLive)
		{
			// Below 30 invitees, every invitee is added in index order, and UIDs already present
			// are skipped.
			if(GameDataManager.PTR.GetInviteFriendCount() < 30){
							
				for(int req_cnt = 0; req_cnt < GameDataManager.PTR.GetInviteFriendCount(); req_cnt++)
				{
					
					if(!m_dGLMsg.ContainsKey(GameDataManager.PTR.GetInviteUID(req_cnt)))
					{
						m_dGLMsg.Add(GameDataManager.PTR.GetInviteUID(req_cnt),
									 GameDataManager.PTR.GetInvitePic(req_cnt));		
						
					}
					
				}
						
			}else{

				// At 30 or more invitees, random indexes are drawn until 30 distinct UIDs are
				// held. The loop also ends once every index has been drawn at least once.
				int Temp_Value = 0;
				// Records which indexes were drawn, so the loop ends once all have been tried even
				// when duplicate UIDs keep the dictionary below 30.
				HashSet<int> drawn = new HashSet<int>();
			
				while(m_dGLMsg.Count < 30 && drawn.Count < GameDataManager.PTR.GetInviteFriendCount())
				{
					// Random.Range with int arguments excludes the upper bound, so the drawn index
					// always lies between 0 and count minus 1.
					Temp_Value = Random.Range(0,GameDataManager.PTR.GetInviteFriendCount());
					drawn.Add(Temp_Value);
					if(!m_dGLMsg.ContainsKey(GameDataManager.PTR.GetInviteUID(Temp_Value)))
					{
						m_dGLMsg.Add(GameDataManager.PTR.GetInviteUID(Temp_Value),
									 GameDataManager.PTR.GetInvitePic(Temp_Value));	
					}
				}
			}
			
		}

		
		//key
		if(m_bisKeyMsg)
			{
				// Key messages are keyed by sender UID, so a second message from the same sender
				// is ignored here; HelpHammerBtn_OnClick applies the same first-entry rule.
				for(int key_cnt = 0; key_cnt < key_count; key_cnt++){
						
					if(!m_dKeyMsg.ContainsKey(GameDataManager.PTR.GetMessageKeySendUID(key_cnt)))
					{
						m_dKeyMsg.Add(GameDataManager.PTR.GetMessageKeySendUID(key_cnt),
									  GameDataManager.PTR.GetMessageKeyImgSrc(key_cnt));					
					}
				}
			}
		//Request Life Pacage Check
			if(m_bisSendMsg)
			{
				// Request messages go in first, so a UID that appears both as a request and as a
				// normal message keeps the request's picture.
				for(int req_cnt = 0; req_cnt < req_count; req_cnt++)
				{
					
					if(!m_dSendMsg.ContainsKey(GameDataManager.PTR.GetMessageReqSendUID(req_cnt)))
					{
						m_dSendMsg.Add(GameDataManager.PTR.GetMessageReqSendUID(req_cnt),
									   GameDataManager.PTR.GetMessageReqImgSrc(req_cnt));					
						
					}
					
				}
				
				//Send Life Request
				for(int nor_cnt = 0; nor_cnt < nor_count; nor_cnt++)
				{
					// Normal messages share the same dictionary, so both kinds end up on the
					// single life-request card.
					if(!m_dSendMsg.ContainsKey(GameDataManager.PTR.GetMessageNorSendUID(nor_cnt)))
					{
						m_dSendMsg.Add(GameDataManager.PTR.GetMessageNorSendUID(nor_cnt),
									   GameDataManager.PTR.GetMessageNorImgSrc(nor_cnt));					
						
					}
				}
			}
			
			// This loop runs whether or not m_bisSendMsg is set; each entry is sorted by its
			// position against iPossible. Example: max life 5 and stored life 3 give iPossible 2,
			// so entries 0 and 1 go to hearts and entries 2 and after go to coins.
			for(int nor_cnt = 0; nor_cnt < nor_count; nor_cnt++)
			{
				//하트 생성 가능 수보다 nor_count가 커야함
				if(iPossible > nor_cnt)
				{
					// The heart flag is tested per entry, so a cleared flag only blocks the heart
					// card; an entry at this position is never moved to coins instead.
					if(!m_dHeartMsg.ContainsKey(GameDataManager.PTR.GetMessageNorSendUID(nor_cnt)) && m_bisHeartMsg)
					{
						m_dHeartMsg.Add(GameDataManager.PTR.GetMessageNorSendUID(nor_cnt),
						                GameDataManager.PTR.GetMessageNorImgSrc(nor_cnt));					
						
					}	
				}else{					
				
					// An entry goes to the coin card only when its position is at or past the
					// number of lives that can still be filled.
					if(!m_dCoinMsg.ContainsKey(GameDataManager.PTR.GetMessageNorSendUID(nor_cnt)) && m_bisCoinMsg)
					{
						m_dCoinMsg.Add(GameDataManager.PTR.GetMessageNorSendUID(nor_cnt),
						               GameDataManager.PTR.GetMessageNorImgSrc(nor_cnt));					
						
					}
				}
				
			}
					

		
		
		//---------------------리퀘스트 라이프 메세지---메세지 양식만들기 Start------------------
		if(m_dGLMsg.Count > 0)
		{
			// Cards are built in a fixed order (invites, keys, requests, hearts, coins), and empty
			// categories are skipped, so list indexes stay without gaps.
			m_Inst_MsgBtn = Instantiate(m_Res_MsgBtn,
									  Vector3.zero,
									  Quaternion.identity) as GameObject;
			m_Inst_MsgBtn.transform.parent = m_go_MsgBoard.transform;
			// Each card sits 220 units below the last. Example: the third card (count 2) is placed
			// at y = 120 - 440 = -320.
			m_Inst_MsgBtn.transform.localPosition = temp_v + new Vector3(0.0f, -220.0f*m_M_MsgBtn.Count, 0.0f); 
			m_Inst_MsgBtn.transform.name = "Msg_" + m_M_MsgBtn.Count;
			

			
			// Title 
			m_MC_Title_Img = m_Inst_MsgBtn.transform.FindChild("MC_Title_Img").GetComponent<tk2dSprite>();
			// The m_MC_* and m_go*_Btn fields are overwritten for every card, so after this method
			// they refer to the last card built.
			m_MC_Title_Text = m_Inst_MsgBtn.transform.FindChild("MC_Title_Text").GetComponent<tk2dTextMesh>();
			m_MC_Des_Text = m_Inst_MsgBtn.transform.FindChild("MC_Des_Text").GetComponent<tk2dTextMesh>();
			m_MC_Title_Img.SetSprite("icon_mc_heart1"); //임시 사용
			
			m_MC_Title_Text.text  = "Send them \nsome extra lives";
			m_MC_Des_Text.text = "Yours friends may need your help!";
			
			//(각기 다른 버튼들을 MSG안에 활성화/비활성화 시킨다.)
			m_goCoinAccept_Btn = m_Inst_MsgBtn.transform.FindChild("MC_CoinAccept_Btn").gameObject;
			m_goGiveLives_Btn = m_Inst_MsgBtn.transform.FindChild("MC_GiveLives_Btn").gameObject;
			m_goHammerHelp_Btn = m_Inst_MsgBtn.transform.FindChild("MC_HammerHelp_Btn").gameObject;
			m_goHeartAccept_Btn = m_Inst_MsgBtn.transform.FindChild("MC_HeartAccept_Btn").gameObject;
			m_goHeartHelp_Btn = m_Inst_MsgBtn.transform.FindChild("MC_HeartHelp_Btn").gameObject;
			
			m_goCoinAccept_Btn.SetActive(false);
			// Exactly one of the five buttons is left active on each card; MessageCallBack depends
			// on that to find the button whose index it must update.
			m_goGiveLives_Btn.SetActive(true);
			m_goHammerHelp_Btn.SetActive(false);
			m_goHeartAccept_Btn.SetActive(false);
			m_goHeartHelp_Btn.SetActive(false);
			
			//리퀘스트 라이프 (Give Lives 버튼)
			m_goGiveLives_Btn.GetComponent<tk2dUIItem>().m_bisValue = true;
			m_goGiveLives_Btn.GetComponent<tk2dUIItem>().m_sTargetName = "PopupManager";								
			m_goGiveLives_Btn.GetComponent<tk2dUIItem>().m_sMethodName = "GiveLives_OnClick";								
			m_goGiveLives_Btn.GetComponent<tk2dUIItem>().VT = ValueType.INT;
			// The value is the index this card will have in m_M_MsgBtn, because it is added to the
			// list only at the end of this block.
			m_goGiveLives_Btn.GetComponent<tk2dUIItem>().m_iValue = m_M_MsgBtn.Count; 
			
			//Picture Position
			m_goPicture = m_Inst_MsgBtn.transform.FindChild("MC_Picture").gameObject; 
			
			i=0;
			
			// Only the first 8 entries in the dictionary's enumeration order get a face; the loop
			// still walks over the rest without drawing anything.
			foreach(KeyValuePair<string,string> pair in m_dGLMsg)
			{
				if(i<8)
				{
					string temp = pair.Value;
					
					go_Temp = m_MC_Lobby_Face.Spawn(m_goPicture.transform);
					// Faces run left to right 50 units apart inside MC_Picture, so the eighth face
					// sits at x = 350.
					go_Temp.transform.localPosition = new Vector3(50.0f * i, 0.0f, 0.0f);
					go_Temp.transform.localScale = new Vector3(50.0f, 50.0f, 0.0f);  
					
					// An empty picture string leaves the spawned face without a loaded image.
					if(!temp.Equals(string.Empty))
					{						
						GameDataManager.PTR.CreateFriendImg2(temp, go_Temp);				
					}			
					
					i++;
				}
			}

			// Adding after setup keeps Count equal to this card's index while its position, name
			// and button value are being set.
			m_M_MsgBtn.Add(m_Inst_MsgBtn);
		}
		
		
		//---------------------Key 메세지---------------------
		if(m_dKeyMsg.Count > 0)
		{
			// Same layout steps as the invite card; only the icon, texts and the active button
			// differ.
			m_Inst_MsgBtn = Instantiate(m_Res_MsgBtn,
									  Vector3.zero,
									  Quaternion.identity) as GameObject;
			m_Inst_MsgBtn.transform.parent = m_go_MsgBoard.transform;
			m_Inst_MsgBtn.transform.localPosition = temp_v + new Vector3(0.0f, -220.0f*m_M_MsgBtn.Count, 0.0f); 
			m_Inst_MsgBtn.transform.name = "Msg_" + m_M_MsgBtn.Count;
			

			
			// Title 
			m_MC_Title_Img = m_Inst_MsgBtn.transform.FindChild("MC_Title_Img").GetComponent<tk2dSprite>();
			m_MC_Title_Text = m_Inst_MsgBtn.transform.FindChild("MC_Title_Text").GetComponent<tk2dTextMesh>();
			m_MC_Des_Text = m_Inst_MsgBtn.transform.FindChild("MC_Des_Text").GetComponent<tk2dTextMesh>();
			m_MC_Title_Img.SetSprite("icon_mc_hammer");
			
			m_MC_Title_Text.text  = "friend(s) \nneeds yours help";
			m_MC_Des_Text.text = "Yours friends may need your help!";
			
			//(각기 다른 버튼들을 MSG안에 활성화/비활성화 시킨다.)
			m_goCoinAccept_Btn = m_Inst_MsgBtn.transform.FindChild("MC_CoinAccept_Btn").gameObject;
			m_goGiveLives_Btn = m_Inst_MsgBtn.transform.FindChild("MC_GiveLives_Btn").gameObject;
			m_goHammerHelp_Btn = m_Inst_MsgBtn.transform.FindChild("MC_HammerHelp_Btn").gameObject;
			m_goHeartAccept_Btn = m_Inst_MsgBtn.transform.FindChild("MC_HeartAccept_Btn").gameObject;
			m_goHeartHelp_Btn = m_Inst_MsgBtn.transform.FindChild("MC_HeartHelp_Btn").gameObject;
			
			m_goCoinAccept_Btn.SetActive(false);
			m_goGiveLives_Btn.SetActive(false);
			m_goHammerHelp_Btn.SetActive(true);
			m_goHeartAccept_Btn.SetActive(false);
			m_goHeartHelp_Btn.SetActive(false);
			
			//도움요청(hammer) (help hammer 버튼)
			m_goHammerHelp_Btn.GetComponent<tk2dUIItem>().m_bisValue = true;
			m_goHammerHelp_Btn.GetComponent<tk2dUIItem>().m_sTargetName = "PopupManager";								
			m_goHammerHelp_Btn.GetComponent<tk2dUIItem>().m_sMethodName = "HelpHammerBtn_OnClick";								
			m_goHammerHelp_Btn.GetComponent<tk2dUIItem>().VT = ValueType.INT;
			// The index sent to HelpHammerBtn_OnClick is kept in m_iMC_click_Idx.
			m_goHammerHelp_Btn.GetComponent<tk2dUIItem>().m_iValue = m_M_MsgBtn.Count; 
			
			//Picture Position
			m_goPicture = m_Inst_MsgBtn.transform.FindChild("MC_Picture").gameObject;
			
			i=0;
			
			foreach(KeyValuePair<string,string> pair in m_dKeyMsg)
			{
				if(i<8)
				{
					string temp = pair.Value;
					
					go_Temp = m_MC_Lobby_Face.Spawn(m_goPicture.transform);
					go_Temp.transform.localPosition = new Vector3(50.0f * i, 0.0f, 0.0f);
					go_Temp.transform.localScale = new Vector3(50.0f, 50.0f, 0.0f);  
					
					if(!temp.Equals(string.Empty))
					{						
						GameDataManager.PTR.CreateFriendImg2(temp, go_Temp);				
					}			
					
					i++;
				}
			}
			
			m_M_MsgBtn.Add(m_Inst_MsgBtn);
		}
		
		//---------------------라이프 요청 메세지---------------------
		if(m_dSendMsg.Count > 0)
		{
			// A single card covers every life-request and normal message gathered in m_dSendMsg.
			m_Inst_MsgBtn = Instantiate(m_Res_MsgBtn,
									  Vector3.zero,
									  Quaternion.identity) as GameObject;
			m_Inst_MsgBtn.transform.parent = m_go_MsgBoard.transform;
			m_Inst_MsgBtn.transform.localPosition = temp_v + new Vector3(0.0f, -220.0f*m_M_MsgBtn.Count, 0.0f); 
			m_Inst_MsgBtn.transform.name = "Msg_" + m_M_MsgBtn.Count;
			

			
			// Title 
			m_MC_Title_Img = m_Inst_MsgBtn.transform.FindChild("MC_Title_Img").GetComponent<tk2dSprite>();
			m_MC_Title_Text = m_Inst_MsgBtn.transform.FindChild("MC_Title_Text").GetComponent<tk2dTextMesh>();
			m_MC_Des_Text = m_Inst_MsgBtn.transform.FindChild("MC_Des_Text").GetComponent<tk2dTextMesh>();
			m_MC_Title_Img.SetSprite("icon_mc_heart1");
			
			m_MC_Title_Text.text  = "friend(s) \nRequest Life";
			m_MC_Des_Text.text = "Yours friends Request Life!";
			
			//(각기 다른 버튼들을 MSG안에 활성화/비활성화 시킨다.)
			m_goCoinAccept_Btn = m_Inst_MsgBtn.transform.FindChild("MC_CoinAccept_Btn").gameObject;
			m_goGiveLives_Btn = m_Inst_MsgBtn.transform.FindChild("MC_GiveLives_Btn").gameObject;
			m_goHammerHelp_Btn = m_Inst_MsgBtn.transform.FindChild("MC_HammerHelp_Btn").gameObject;
			m_goHeartAccept_Btn = m_Inst_MsgBtn.transform.FindChild("MC_HeartAccept_Btn").gameObject;
			m_goHeartHelp_Btn = m_Inst_MsgBtn.transform.FindChild("MC_HeartHelp_Btn").gameObject;
			
			m_goGiveLives_Btn.SetActive(false);
			m_goHammerHelp_Btn.SetActive(false);
			m_goCoinAccept_Btn.SetActive(false);
			m_goHeartAccept_Btn.SetActive(false);
			m_goHeartHelp_Btn.SetActive(true);
			
			//라이프 요청(Heart)(heart 보내주기 btn)
			m_goHeartHelp_Btn.GetComponent<tk2dUIItem>().m_bisValue = true;
			m_goHeartHelp_Btn.GetComponent<tk2dUIItem>().m_sTargetName = "PopupManager";								
			m_goHeartHelp_Btn.GetComponent<tk2dUIItem>().m_sMethodName = "HeartHelp_OnClick";								
			m_goHeartHelp_Btn.GetComponent<tk2dUIItem>().VT = ValueType.INT;
			// The index is passed to HeartHelp_OnClick.
			m_goHeartHelp_Btn.GetComponent<tk2dUIItem>().m_iValue = m_M_MsgBtn.Count;  
			
			//Picture Position
			m_goPicture = m_Inst_MsgBtn.transform.FindChild("MC_Picture").gameObject;
			
			i=0;
			
			foreach(KeyValuePair<string,string> pair in m_dSendMsg)
			{
				if(i<8)
				{
					string temp = pair.Value;
					
					go_Temp = m_MC_Lobby_Face.Spawn(m_goPicture.transform);
					go_Temp.transform.localPosition = new Vector3(50.0f * i, 0.0f, 0.0f);
					go_Temp.transform.localScale = new Vector3(50.0f, 50.0f, 0.0f);  
					
					if(!temp.Equals(string.Empty))
					{						
						GameDataManager.PTR.CreateFriendImg2(temp, go_Temp);				
					}			
					
					i++;
				}
			}			
			
			m_M_MsgBtn.Add(m_Inst_MsgBtn);
		}
		
		
		//---------------------하트 받기---------------------
		if(m_dHeartMsg.Count > 0)
		{
			// Built from m_dHeartMsg, which holds only normal messages that fall within the number
			// of missing lives.
			m_Inst_MsgBtn = Instantiate(m_Res_MsgBtn,
									  Vector3.zero,
									  Quaternion.identity) as GameObject;
			m_Inst_MsgBtn.transform.parent = m_go_MsgBoard.transform;
			m_Inst_MsgBtn.transform.localPosition = temp_v + new Vector3(0.0f, -220.0f*m_M_MsgBtn.Count, 0.0f); 
			m_Inst_MsgBtn.transform.name = "Msg_" + m_M_MsgBtn.Count;
			

			
			// Title 
			m_MC_Title_Img = m_Inst_MsgBtn.transform.FindChild("MC_Title_Img").GetComponent<tk2dSprite>();
			m_MC_Title_Text = m_Inst_MsgBtn.transform.FindChild("MC_Title_Text").GetComponent<tk2dTextMesh>();
			m_MC_Des_Text = m_Inst_MsgBtn.transform.FindChild("MC_Des_Text").GetComponent<tk2dTextMesh>();
			m_MC_Title_Img.SetSprite("icon_mc_heart1");
			
			m_MC_Title_Text.text  = "friend(s) \nSent Life";
			m_MC_Des_Text.text = "Yours friends Sent Life!";
			
			//(각기 다른 버튼들을 MSG안에 활성화/비활성화 시킨다.)
			m_goCoinAccept_Btn = m_Inst_MsgBtn.transform.FindChild("MC_CoinAccept_Btn").gameObject;
			m_goGiveLives_Btn = m_Inst_MsgBtn.transform.FindChild("MC_GiveLives_Btn").gameObject;
			m_goHammerHelp_Btn = m_Inst_MsgBtn.transform.FindChild("MC_HammerHelp_Btn").gameObject;
			m_goHeartAccept_Btn = m_Inst_MsgBtn.transform.FindChild("MC_HeartAccept_Btn").gameObject;
			m_goHeartHelp_Btn = m_Inst_MsgBtn.transform.FindChild("MC_HeartHelp_Btn").gameObject;
			
			m_goGiveLives_Btn.SetActive(false);
			m_goHammerHelp_Btn.SetActive(false);
			m_goCoinAccept_Btn.SetActive(false);
			m_goHeartAccept_Btn.SetActive(true);
			m_goHeartHelp_Btn.SetActive(false);
			
			//라이프 가져가기(normal 요청)
			m_goHeartAccept_Btn.GetComponent<tk2dUIItem>().m_bisValue = true;
			m_goHeartAccept_Btn.GetComponent<tk2dUIItem>().m_sTargetName = "PopupManager";								
			m_goHeartAccept_Btn.GetComponent<tk2dUIItem>().m_sMethodName = "NormalAccept_OnClick";								
			m_goHeartAccept_Btn.GetComponent<tk2dUIItem>().VT = ValueType.INT;
			// The index is passed to NormalAccept_OnClick.
			m_goHeartAccept_Btn.GetComponent<tk2dUIItem>().m_iValue = m_M_MsgBtn.Count; 
			
			//Picture Position
			m_goPicture = m_Inst_MsgBtn.transform.FindChild("MC_Picture").gameObject;
			
			i=0;
			
			foreach(KeyValuePair<string,string> pair in m_dHeartMsg)
			{
				if(i<8)
				{
					string temp = pair.Value;
					
					go_Temp = m_MC_Lobby_Face.Spawn(m_goPicture.transform);
					go_Temp.transform.localPosition = new Vector3(50.0f * i, 0.0f, 0.0f);
					go_Temp.transform.localScale = new Vector3(50.0f, 50.0f, 0.0f);  
					
					if(!temp.Equals(string.Empty))
					{						
						GameDataManager.PTR.CreateFriendImg2(temp, go_Temp);				
					}			
					
					i++;
				}
			}	
			
			
			m_M_MsgBtn.Add(m_Inst_MsgBtn);
		}
		
		//---------------------코인 받기---------------------
		if(m_dCoinMsg.Count > 0)
		{
			// Built from m_dCoinMsg, which holds normal messages at or past the missing-life
			// count.
			m_Inst_MsgBtn = Instantiate(m_Res_MsgBtn,
									  Vector3.zero,
									  Quaternion.identity) as GameObject;
			m_Inst_MsgBtn.transform.parent = m_go_MsgBoard.transform;
			m_Inst_MsgBtn.transform.localPosition = temp_v + new Vector3(0.0f, -220.0f*m_M_MsgBtn.Count, 0.0f); 
			m_Inst_MsgBtn.transform.name = "Msg_" + m_M_MsgBtn.Count;
			

			
			// Title 
			m_MC_Title_Img = m_Inst_MsgBtn.transform.FindChild("MC_Title_Img").GetComponent<tk2dSprite>();
			m_MC_Title_Text = m_Inst_MsgBtn.transform.FindChild("MC_Title_Text").GetComponent<tk2dTextMesh>();
			m_MC_Des_Text = m_Inst_MsgBtn.transform.FindChild("MC_Des_Text").GetComponent<tk2dTextMesh>();
			m_MC_Title_Img.SetSprite("icon_mc_coin");
			
			m_MC_Title_Text.text = "friend(s) \nSent Coin";
			m_MC_Des_Text.text = "Yours friends Sent Coin!";
			
			//(각기 다른 버튼들을 MSG안에 활성화/비활성화 시킨다.)
			m_goCoinAccept_Btn = m_Inst_MsgBtn.transform.FindChild("MC_CoinAccept_Btn").gameObject;
			m_goGiveLives_Btn = m_Inst_MsgBtn.transform.FindChild("MC_GiveLives_Btn").gameObject;
			m_goHammerHelp_Btn = m_Inst_MsgBtn.transform.FindChild("MC_HammerHelp_Btn").gameObject;
			m_goHeartAccept_Btn = m_Inst_MsgBtn.transform.FindChild("MC_HeartAccept_Btn").gameObject;
			m_goHeartHelp_Btn = m_Inst_MsgBtn.transform.FindChild("MC_HeartHelp_Btn").gameObject;
						
			m_goGiveLives_Btn.SetActive(false);
			m_goHammerHelp_Btn.SetActive(false);
			m_goCoinAccept_Btn.SetActive(true);
			m_goHeartAccept_Btn.SetActive(false);
			m_goHeartHelp_Btn.SetActive(false);
			
			//코인 가져가기(normal 요청)
			m_goCoinAccept_Btn.GetComponent<tk2dUIItem>().m_bisValue = true;
			m_goCoinAccept_Btn.GetComponent<tk2dUIItem>().m_sTargetName = "PopupManager";								
			m_goCoinAccept_Btn.GetComponent<tk2dUIItem>().m_sMethodName = "NormalCoin_Accept_OnClick";								
			m_goCoinAccept_Btn.GetComponent<tk2dUIItem>().VT = ValueType.INT;
			// The index is passed to NormalCoin_Accept_OnClick.
			m_goCoinAccept_Btn.GetComponent<tk2dUIItem>().m_iValue = m_M_MsgBtn.Count;
			
			//Picture Position
			m_goPicture = m_Inst_MsgBtn.transform.FindChild("MC_Picture").gameObject;
			
			i=0;
			
			foreach(KeyValuePair<string,string> pair in m_dCoinMsg)
			{	
				if(i<8)
				{
					string temp = pair.Value;
					
					go_Temp = m_MC_Lobby_Face.Spawn(m_goPicture.transform);
					go_Temp.transform.localPosition = new Vector3(50.0f * i, 0.0f, 0.0f);
					go_Temp.transform.localScale = new Vector3(50.0f, 50.0f, 0.0f);  
					
					if(!temp.Equals(string.Empty))
					{						
						GameDataManager.PTR.CreateFriendImg2(temp, go_Temp);				
					}
					i++;
				}
			}	
			
			m_M_MsgBtn.Add(m_Inst_MsgBtn);
		}
		//---------------------리퀘스트 라이프 메세지--메세지 양식만들기 End-------------------
		
		//Max 값을 정해주고 강제로 값을 넣는 에러는 현재 컨텐츠 길이를 인식 못함 // 팝업 새로 뜰떄마다 문제 발생
		m_MSA.ContentLength = m_M_MsgBtn.Count * 230.0f;				
		// The counter shows the number of cards, not the number of messages behind them.
		m_M_MsgCnt.text = m_M_MsgBtn.Count + " Received gifts";		
	}
	
	
	//게임입장에서 보낸쪽이 라이프 1을 주는 함수(주는사람 적용)
	public void GiveLives_OnClick(int index)
	{
		// Clearing m_bisGLive keeps the invite dictionary from being refilled on the next
		// SetMessageData call.
		SoundManager.PTR.PlayOnceSound("click");
		m_bisGLive = false;
		m_iMC_click_Idx = index;
		NetworkManager.PTR.GiveLives_FB();		
	}
	
	//게임입장에서 키를 1개 받아가는 함수(주는사람 적용)
	public void HelpHammerBtn_OnClick(int index)
	{
		// Builds a "uid,box|uid,box" string for every UID on the key card and sends it in one
		// call.
		SoundManager.PTR.PlayOnceSound("click");
		string Temp1 = string.Empty;
		string Temp2 = string.Empty;
		string Temp3 = string.Empty;
		m_iMC_click_Idx = index;
		
		// Tracks UIDs already written, so each sender appears once even if GameDataManager lists
		// them more than once.
		HashSet<string> added = new HashSet<string>();
		for(int i=0; i < GameDataManager.PTR.GetMessageKeyMsgCount(); i++)
		{
				// Values are read by position from GameDataManager. Only the first entry of each
				// UID held in m_dKeyMsg is used, matching the dictionary's contents.
				Temp2 = GameDataManager.PTR.GetMessageKeySendUID(i);
			// A UID missing from m_dKeyMsg (for example, one added after the card was built) is
			// skipped, as is any repeat of a UID.
			if(!m_dKeyMsg.ContainsKey(Temp2) || !added.Add(Temp2))
			{
				continue;
			}
			// The box is read at the same index as the UID, so each pair comes from the first
			// matching entry.
			Temp3 = GameDataManager.PTR.GetMessageKeyTargetBox(i);
			
			//m_dKeyMsg.count -1 번째가 아니면 "|"를 끝에 붙임
			if(m_dKeyMsg.Count == added.Count)
			{
					// When every dictionary UID has been written, the pair gets no trailing
					// separator. Example: UIDs A and B give "A,boxA|B,boxB".
					Temp1 = Temp1 + Temp2 + "," + Temp3;
			}else{
					Temp1 = Temp1 + Temp2 + "," + Temp3 + "|";
			}
		}
		
		// Cleared after the string is built, so the next SetMessageData does not refill the key
		// dictionary.
		m_bisKeyMsg = false;
		
		// The string is empty when no key entry matches the dictionary.
		NetworkManager.PTR.KeySendToServerData(Temp1);
	}
	
	//해당 친구에게 라이프 1개를 전해주는 함수(주는사람 적용)
	public void HeartHelp_OnClick(int index)
	{
		// Clearing m_bisSendMsg stops both the request loop and the normal loop that feed
		// m_dSendMsg; the heart and coin loop is not affected.
		SoundManager.PTR.PlayOnceSound("click");
		m_bisSendMsg = false;
		m_iMC_click_Idx = index;
		
		NetworkManager.PTR.Heart_Help_FB();		
	}
	
	//MSG타입이 하트인 것에 대한 버튼
	public void NormalAccept_OnClick(int index)
	{
		// Clearing m_bisHeartMsg blocks only the heart card; normal entries within the
		// missing-life count are then left out rather than moved to coins.
		SoundManager.PTR.PlayOnceSound("click");
		m_bisHeartMsg = false;
		m_iMC_click_Idx = index;
		
		//하트를 두번연달아 받을 경우 첫번째 하트를 받은 상태에서 완료창이 떠버려서 다음 하트를 받았음에도 창이 떠버림
		NetworkManager.PTR.Heart_Accept_FB();
	}
	
	//MSG타입이 코인인 것에 대한 버튼
	public void NormalCoin_Accept_OnClick(int index)
	{
		// Clearing m_bisCoinMsg keeps the coin dictionary empty on later SetMessageData calls.
		SoundManager.PTR.PlayOnceSound("click");
		m_bisCoinMsg = false;
		m_iMC_click_Idx = index;
		
		NetworkManager.PTR.Coin_Accept_FB();		
	}
	
	/// <summary>
	/// Destroys every card and empties all five dictionaries and the list; the category flags are
	/// left as they are, so SetMessageData afterwards refills only the categories still enabled.
	/// </summary>
	private void Hide_Reset_MCData()
	{
		// Cards must be destroyed before the list is cleared, or their GameObjects would stay on
		// the board with no reference.
		for(int i=0; i < m_M_MsgBtn.Count; i++)
		{
			Destroy(m_M_MsgBtn[i]);
		}
		
		m_dGLMsg.Clear();
		m_dKeyMsg.Clear();
		m_dSendMsg.Clear();
		m_dHeartMsg.Clear();
		m_dCoinMsg.Clear();
		m_M_MsgBtn.Clear();
	}
	
	/// <summary>
	/// Removes the card at index and closes the gap. index must be within m_M_MsgBtn, or RemoveAt
	/// throws.
	/// </summary>
	public void MessageCallBack(int index)
	{
		tk2dUIItem targetBtn = null;
		
		// Only cards below the removed one move up 220 units, matching the spacing used when they
		// were placed.
		if((m_M_MsgBtn.Count - 1) > index)
		{
			for(int i= index+1;  i < m_M_MsgBtn.Count; i++)
			{
				m_M_MsgBtn[i].transform.localPosition += new Vector3(0.0f, 220.0f, 0.0f);
			}
		}
		
		//MSG BOARD 제거
		Destroy(m_M_MsgBtn[index]);
		// After removal, each later card's list index drops by one. The loop below lowers each
		// stored button value to match, so later clicks still report the right index.
		m_M_MsgBtn.RemoveAt(index);
		
		// The active button is found by testing the five names in a fixed order; each card has one
		// active button, so the order only affects lookup cost.
		for(int i=index; i < m_M_MsgBtn.Count; i++)
		{
			if(((m_M_MsgBtn[i].transform.FindChild("MC_CoinAccept_Btn")).gameObject).activeInHierarchy)
			{
				targetBtn = ((m_M_MsgBtn[i].transform.FindChild("MC_CoinAccept_Btn")).gameObject).GetComponent<tk2dUIItem>();
			}else if(((m_M_MsgBtn[i].transform.FindChild("MC_GiveLives_Btn")).gameObject).activeInHierarchy){
				targetBtn = ((m_M_MsgBtn[i].transform.FindChild("MC_GiveLives_Btn")).gameObject).GetComponent<tk2dUIItem>();
			}else if(((m_M_MsgBtn[i].transform.FindChild("MC_HammerHelp_Btn")).gameObject).activeInHierarchy){
				targetBtn = ((m_M_MsgBtn[i].transform.FindChild("MC_HammerHelp_Btn")).gameObject).GetComponent<tk2dUIItem>();
				
			}else if(((m_M_MsgBtn[i].transform.FindChild("MC_HeartAccept_Btn")).gameObject).activeInHierarchy){
				targetBtn = ((m_M_MsgBtn[i].transform.FindChild("MC_HeartAccept_Btn")).gameObject).GetComponent<tk2dUIItem>();
			}else if(((m_M_MsgBtn[i].transform.FindChild("MC_HeartHelp_Btn")).gameObject).activeInHierarchy){
				targetBtn= ((m_M_MsgBtn[i].transform.FindChild("MC_HeartHelp_Btn")).gameObject).GetComponent<tk2dUIItem>();
			}
			
			// Example: removing index 1 of three cards shifts the old index 2 card up 220 units
			// and changes its button value from 2 to 1.
			targetBtn.m_iValue -= 1;
		}		
		
		//MSG Board에 삭제된 만큼 Content Length 수정
		m_MSA.ContentLength = m_M_MsgBtn.Count*220.0f;
		
		// MSG BTN Index에 -1 반환
		m_iMC_click_Idx = -1;				
		
		// The text is refreshed with the same wording SetMessageData uses.
		m_M_MsgCnt.text = m_M_MsgBtn.Count + " Received gifts";
	}
	
		
	//새 친구 획득 팝업창-------------------------------------
	public void Hide_NewDragon()
	{
		SoundManager.PTR.PlayOnceSound("click");
		Hide_Popup("Popup_NewDragon", Popup_SP.RIGHT);
	}
	
	/// <summary>
	/// Picks the sprite and text from m_iNewDragonIndex 0 to 5; any other value leaves whatever
	/// sprite and text were shown before.
	/// </summary>
	private void SetNewDragonData()
	{
		switch(PlayerManager.PTR.m_iNewDragonIndex)
		{
		case 0:
			m_ND_DragonImg.SetSprite("clip_red_dragon_levelup1");
			m_ND_DESText.text = "You've got a Dragon, Peppy!!";//500뽑은 경우
			break;
		case 1:
			m_ND_DragonImg.SetSprite("clip_blue_dragon_levelup1");
			m_ND_DESText.text = "You've got a Dragon, Berry!!";//680뽑은 경우
			break;	
		case 2:
			m_ND_DragonImg.SetSprite("clip_yellow_dragon_levelup1");
			m_ND_DESText.text = "You've got a Dragon, Lemy!!";//1100뽑은 경우
			break;
		case 3:
			m_ND_DragonImg.SetSprite("clip_orange_dragon_levelup1");
			m_ND_DESText.text = "You've got a Dragon, Carey!!";//2000뽑은 경우
			break;
		case 4:
			m_ND_DragonImg.SetSprite("clip_green_dragon_levelup1");
			m_ND_DESText.text = "You've got a Dragon, Philip!!";//5000뽑은 경우
			break;	
		case 5:
			m_ND_DragonImg.SetSprite("clip_purple_dragon_levelup1");
			m_ND_DESText.text = "You've got a Dragon, Eggle!!";//10등 뽑은경우
			break;
		default:
			break;			
		}
		// The scale is set on every call, whatever the index.
		m_ND_DragonImg.scale = new Vector3(2.5f, 2.5f, 1.0f);
		
		//FB NOT LOGIN
		if(NetworkManager.m_bisLogin)
		{
			// The share checkbox is shown only to a logged-in player, and its tick mirrors the
			// stored Player_Action_Link value.
			m_goND_Check.SetActive(true);//체크 버튼
			//Facebook 공유 체크 유무
			if(AESPlayerPrefs.GetInt("Player_Action_Link") == 1)
			{
				m_ND_Check.SetActive(true);
			}else{				
				m_ND_Check.SetActive(false);
			}
			// The button text changes with login state; newDragon_Share_Btn handles both cases.
			m_ND_ButtonText.text = "Continue";
		}else{
			m_goND_Check.SetActive(false);//체크 버튼
			m_ND_ButtonText.text = "OK";		
		}
	}
	
	/// <summary>
	/// Toggles the stored Player_Action_Link between 0 and 1 and keeps the tick mark in step. Any
	/// stored value other than 1 becomes 1.
	/// </summary>
	public void newDragonChecker()
	{
		SoundManager.PTR.PlayOnceSound("click");
		//Facebook 공유 체크 유무
		if(AESPlayerPrefs.GetInt("Player_Action_Link") == 1){
			AESPlayerPrefs.SetInt("Player_Action_Link",0);
			m_ND_Check.SetActive(false);
		}else{
			AESPlayerPrefs.SetInt("Player_Action_Link",1);
			m_ND_Check.SetActive(true);
		}
	}
	
	
	//new dragon share on facebook button
	public void newDragon_Share_Btn()
	{
		// Posts to the player's feed when sharing is ticked and the player is logged in; otherwise
		// it only closes the popup.
		SoundManager.PTR.PlayOnceSound("click");
		string Temp = string.Empty;
		string nextLocation = string.Empty;
		// Only picks the name used in the post text.
		switch(PlayerManager.PTR.m_iNewDragonIndex)
		{
		case 0:
			Temp = "Peppy";//500뽑은 경우
			break;
		case 1:
			Temp = "Berry";//680뽑은 경우
			break;	
		case 2:
			Temp ="Lemy";//1100뽑은 경우
			break;
		case 3:
			Temp ="Carey";//2000뽑은 경우
			break;
		case 4:
			Temp ="Philip";//5000뽑은 경우
			break;	
		case 5:
			Temp ="None";//10등 뽑은경우
			break;
		default:
			// An index outside 0 to 5 still posts, with this placeholder name in the description.
			Temp = "Error";
			break;			
		}
		
		// Both the stored preference and the login flag are required; otherwise no request is
		// made.
		if((AESPlayerPrefs.GetInt("Player_Action_Link") == 1) && NetworkManager.m_bisLogin)
		{
			// The loading indicator stays up until Dragon_New_Action_Link hides it.
			UIManager.PTR.ShowLoading(true);
			
			// The timestamp is refreshed before the link is built, because the link embeds
			// m_iNetTimeStamp.
			NetworkManager.PTR.SetTimeStamp();
		
			nextLocation = "https://apps.facebook.com/playpigdragon/index.php?pbtype=sharewin&targetuid=" + NetworkManager.PTR.m_sUID + "&timestamp=" + NetworkManager.PTR.m_iNetTimeStamp;
			
			Dictionary<string,string> param = new Dictionary<string,string>();
			
			param.Add("link", nextLocation);
			param.Add("name", GameDataManager.PTR.GetPlayerName() + "  unlocked new Dragon");
			param.Add("description","You unlocked a new Dragon(" + Temp + ")! Let's continue your adventure with your new friend!");
			param.Add("caption", "Pig&Dragon");
			param.Add("picture", GameDataManager.PTR.GetDragonShareUnlockIcon(PlayerManager.PTR.m_iNewDragonIndex));

			// The "actions" value is a JSON object string holding a name and the same link as the
			// post.
			param.Add("actions", "{\"name\":\"Get Free Coin\" , \"link\":\"" + nextLocation + "\"}");
			
			// Dragon_New_Action_Link is passed as the callback, so the popup closes only after the
			// response arrives.
			FB.API("/me/feed", Facebook.HttpMethod.POST, Dragon_New_Action_Link, param);
			
		}else{			
			Hide_Popup("Popup_NewDragon", Popup_SP.RIGHT);
		}
	}
	
	/// <summary>
	/// The result is not inspected, so the same steps run whether the post succeeded or failed.
	/// </summary>
	private void Dragon_New_Action_Link(FBResult result)
	{
		UIManager.PTR.ShowLoading(false);
		// Called before the popup is hidden.
		NetworkManager.PTR.All_Action_Link();
		Hide_Popup("Popup_NewDragon", Popup_SP.RIGHT);
	}	
	//---------------------------------------	
	
	//네트워크 끊어짐 팝업창---------------------------------
	public void Show_NetworkLost()
	{
		// Opens the network-lost popup from the left side.
		Show_Popup("Popup_NetworkLost", Popup_SP.LEFT, false);
	}	
	//---------------------------------------	
}
