/*
 * Runs the title screen built from tk2d objects. Init must run first: it finds scene objects by
 * name, wires every click handler and sets which buttons, sound markers and download panels start
 * visible. The option-menu clicks only set flags and disable input. Update_Title_Option, polled
 * repeatedly, then reads and advances the shared m_fTitle_Time and m_iTitle_Status to stagger
 * HOTween moves of four option buttons out or back in, and restores input when done. The sound
 * toggles flip values stored in AESPlayerPrefs, and Update_AB_Pregress copies AssetBundleManager
 * counters into the download bar and labels.
 */
using UnityEngine;
using Holoville.HOTween;

public class UI_Title {
	
	// Option
	private GameObject m_goLogin = null;
	
	private GameObject m_GOTTLBGM = null;
	private GameObject m_GOTTLSFX = null;
	private GameObject m_GOTTLFB = null;
	private GameObject m_GOTTLQuit = null;
	
	private tk2dUIItem m_TTL_Option = null;
	private tk2dUIItem m_TTL_Option_Back = null;
	
	private tk2dUIItem m_TTLBGM = null;
	private tk2dUIItem m_TTLSFX = null;
	private tk2dUIItem m_TTLFB = null;
	private tk2dUIItem m_TTLQuit = null;
	
	private BoxCollider m_BCBGM = null;
	private BoxCollider m_BCSFX = null;
	private BoxCollider m_BCFB = null;
	private BoxCollider m_BCQUIT = null;
	
	private GameObject m_GOBGM_NOT = null;
	private GameObject m_GOSFX_NOT = null;
	private GameObject m_GOTTLBack = null;
	
	private tk2dSprite m_TTL_FB = null;
	
	
	/// <summary>
	/// True while the option buttons are out (menu open); it picks which direction the next
	/// sequence in Update_Title_Option runs.
	/// </summary>
	public  bool		m_bTitle_Show = false;
	/// <summary>
	/// True while an open or close sequence is in progress; Update_Title_Option does nothing while
	/// it is false.
	/// </summary>
	public 	bool		m_bTitleOption = false;
	/// <summary>
	/// Seconds since the current sequence started, summed from Time.deltaTime and reset to 0 when
	/// the sequence ends.
	/// </summary>
	private float 		m_fTitle_Time = 0.0f;
	/// <summary>
	/// Index 0 to 3 of the next button to tween; 4 means every tween has started and the sequence
	/// can finish.
	/// </summary>
	private int			m_iTitle_Status = 0;
	
	private GameObject		m_goLogin_Btn	= null;
	private GameObject		m_goPlay_Btn	= null;
	private GameObject		m_goGuest_Btn	= null;
	
	private GameObject		m_goAskDownLoad			= null;
	private tk2dTextMesh 	m_AskSize				= null;
	private tk2dUIItem		m_AskOKBtn				= null;
	
	private GameObject 			m_goDownLoadPage		= null;
	private tk2dUIProgressBar 	m_go_Down_Progress		= null;
	private tk2dTextMesh 		m_goDownPer				= null;
	private tk2dTextMesh		m_goDownCnt				= null;
	private tk2dTextMesh		m_goDownName			= null;
	
	public UI_Title()
	{
	}
	~UI_Title()
	{
	}
	
	/// <summary>
	/// GameObject.Find only returns active objects, so this must run while all named objects are
	/// active. It deactivates the option back, download prompt and download page after finding
	/// them, so a second call would not find them. It would also subscribe every handler again.
	/// </summary>
	public void Init()
	{
		m_goLogin_Btn 				= GameObject.Find("Start_Login_Btn");
		m_goPlay_Btn				= GameObject.Find("Start_Play_Btn");
		m_goGuest_Btn				= GameObject.Find("Start_Guest_Btn");
		
		
		// Option
		m_GOTTLBGM 					= GameObject.Find("TTL_BGM_Btn");
		m_GOTTLSFX 					= GameObject.Find("TTL_SFX_Btn");
		m_GOTTLFB 					= GameObject.Find("TTL_FB_Btn");
		m_GOTTLQuit 				= GameObject.Find("TTL_Quit_Btn");
		
		m_GOBGM_NOT					= GameObject.Find("TTL_BGM_NOT");
		m_GOSFX_NOT					= GameObject.Find("TTL_SFX_NOT");
		
		m_GOTTLBack 				= GameObject.Find("TTL_Option_Back");
		// The component is fetched before the object is deactivated on the next line, while Find
		// can still reach it.
		m_TTL_Option_Back			= m_GOTTLBack.GetComponent<tk2dUIItem>();
		m_GOTTLBack.SetActive(false);
	
		
		m_TTL_Option				= GameObject.Find("TTL_Option").GetComponent<tk2dUIItem>();
		
		m_TTLBGM					= m_GOTTLBGM.GetComponent<tk2dUIItem>();
		m_TTLSFX					= m_GOTTLSFX.GetComponent<tk2dUIItem>();
		m_TTLFB						= m_GOTTLFB.GetComponent<tk2dUIItem>();
		m_TTLQuit					= m_GOTTLQuit.GetComponent<tk2dUIItem>();
		
		m_BCBGM						= m_GOTTLBGM.GetComponent<BoxCollider>();
		m_BCSFX						= m_GOTTLSFX.GetComponent<BoxCollider>();
		m_BCFB						= m_GOTTLFB.GetComponent<BoxCollider>();
		m_BCQUIT					= m_GOTTLQuit.GetComponent<BoxCollider>();
		
		
		m_TTL_Option.OnClick			+= Click_Title_Option;
		m_TTL_Option_Back.OnClick		+= Click_Title_Back_Option;
		
		m_TTLBGM.OnClick	+= Click_BGM_Btn;
		m_TTLSFX.OnClick	+= Click_SFX_Btn;
		m_TTLFB.OnClick		+= Click_FB_LOG_Btn;
		m_TTLQuit.OnClick	+= Click_Quit_Btn;
		
		// Play and Guest both route to the same UIManager handler; only Login goes elsewhere.
		m_goPlay_Btn.GetComponent<tk2dUIItem>().OnClick		+= UIManager.PTR.Play_Btn;
		m_goGuest_Btn.GetComponent<tk2dUIItem>().OnClick	+= UIManager.PTR.Play_Btn;
		m_goLogin_Btn.GetComponent<tk2dUIItem>().OnClick	+= UIManager.PTR.Login_Btn;
		
		// A stored 1 means music on and hides the "NOT" marker; any other value shows it.
		if(AESPlayerPrefs.GetInt("Player_Sound_BGM") == 1)
		{
			m_GOBGM_NOT.SetActive(false);
		}
		else
		{
			m_GOBGM_NOT.SetActive(true);
		}
		
		if(AESPlayerPrefs.GetInt("Player_Sound_SFX") == 1)
		{
		    m_GOSFX_NOT.SetActive(false);
		}
		else
		{
			m_GOSFX_NOT.SetActive(true);
		}
		
		m_TTL_FB	= GameObject.Find("TTL_FB_Sprite").GetComponent<tk2dSprite>();
		
		
		
		// Start layout matches Show_Login_Btn: Login and Guest shown, Play hidden until
		// Hide_Login_Btn swaps them.
		m_goLogin_Btn.SetActive(true);
		m_goPlay_Btn.SetActive(false);
		m_goGuest_Btn.SetActive(true);
		
		
		m_goAskDownLoad				= GameObject.Find("Ask_DownLoad");
		
		m_AskSize					= GameObject.Find("TTL_Talk_Size").GetComponent<tk2dTextMesh>();
		m_AskOKBtn					= GameObject.Find("TTL_Talk_Btn").GetComponent<tk2dUIItem>();
		m_AskOKBtn.OnClick			+= Click_DownLoad_OK;
		
		m_goAskDownLoad.SetActive(false);
		
		m_goDownLoadPage			= GameObject.Find("DownLoad_Page");
		
		m_go_Down_Progress			= GameObject.Find("TTL_Down_Pro").GetComponent<tk2dUIProgressBar>();
		m_goDownPer					= GameObject.Find("TTL_Down_Per").GetComponent<tk2dTextMesh>();
		m_goDownCnt					= GameObject.Find("TTL_Down_Cnt").GetComponent<tk2dTextMesh>();
		
		
		m_goDownName				= GameObject.Find("TTL_Down_Name").GetComponent<tk2dTextMesh>();
		
		m_goDownLoadPage.SetActive(false);
	}
	
	/// <summary>
	/// Plays the click sound and sets Main's escape flag. It then loads player data from the
	/// network when logged in, or local game data otherwise.
	/// </summary>
	public void UI_Start_Btn()
	{
		SoundManager.PTR.PlayOnceSound("click");
		
		Main.PTR.m_bEscape = true;
		
		if(NetworkManager.m_bisLogin == true)
		{
			NetworkManager.PTR.GetPlayerData();
		}
		else
		{
			GameDataManager.PTR.NoLoginLoadGameData();
		}
	}
	
	
	public void UI_Login_Btn()
	{
		// The auto-login flag is stored as 1 before the Facebook login request is made.
		AESPlayerPrefs.SetInt("Player_Auto_Login",1);
		
		NetworkManager.PTR.Facebook_Login();
	}
	public void Hide_Login_Btn()
	{
		m_goLogin_Btn.SetActive(false);
		
		m_goPlay_Btn.SetActive(true);
		
		m_goGuest_Btn.SetActive(false);
	}
	
	public void Show_Login_Btn()
	{
		m_goLogin_Btn.SetActive(true);
		
		m_goPlay_Btn.SetActive(false);
		
		m_goGuest_Btn.SetActive(true);
	}
	
	public void Hide_All_Btn()
	{
		m_goLogin_Btn.SetActive(false);
		
		m_goPlay_Btn.SetActive(false);
		
		m_goGuest_Btn.SetActive(false);
	}
	
	
	// 다운받을 Size OK
	private void Click_DownLoad_OK()
	{
	}
	
	// 다운받아야될 Name 리스트 
	public void SetAssetBundle_Screen()
	{
		m_goAskDownLoad.SetActive(true);
	}
	
	public void Show_AB_Progress()
	{
		m_goDownLoadPage.SetActive(true);
	}
	
	public void Hide_AB_Progress()
	{
		m_goDownLoadPage.SetActive(false);
	}
	
	public void Update_AB_Pregress()
	{
		float fPrograss = 0.0f;
		string percent = string.Empty;
		
		m_goDownName.text = AssetBundleManager.PTR.m_sUIName;
		
		m_goDownCnt.text = AssetBundleManager.PTR.m_iUICurrCnt.ToString() + "/" + AssetBundleManager.PTR.m_iUIMaxCnt.ToString();
		
		// Both counts are cast to float so the ratio is not cut to 0 by integer division. For
		// example, 3 of 8 gives 0.375 for the bar and "37.50%" as text. With a max count of 0 the
		// result is NaN or infinity instead of an exception.
		fPrograss = (float)AssetBundleManager.PTR.m_iUICurrCnt / (float)AssetBundleManager.PTR.m_iUIMaxCnt;
		
		m_go_Down_Progress.Value = fPrograss;
		
		
		
		// Formats to two decimals using the current culture's decimal separator.
		percent = string.Format("{0:0.00}", fPrograss * 100);
		
		m_goDownPer.text = percent + "%";
	}
	
	// Option	
	private void Click_Title_Option()
	{
		SoundManager.PTR.PlayOnceSound("click");
		// m_bTitle_Show is left as it is, so this click opens the menu if it is closed and closes
		// it if it is open.
		m_bTitleOption = true;
		InputManager.PTR.SetInputEnable(false);
	}
	
	private void Click_Title_Back_Option()
	{
		SoundManager.PTR.PlayOnceSound("click");
		// Forcing m_bTitle_Show to true makes the next sequence the closing one, whatever state
		// the menu is in.
		m_bTitleOption = true;
		m_bTitle_Show = true;
		InputManager.PTR.SetInputEnable(false);
	}
	
	/// <summary>
	/// The else-if chain lets each call take at most one step. Button n starts once the time passes
	/// 0.1*(n+1) seconds and the status equals n, so the four 0.5 s tweens begin 0.1 s apart. The
	/// finishing branch runs on the call after the Quit tween starts, not when the tweens end.
	/// Their end is handled only by the OnComplete callbacks.
	/// </summary>
	public void Update_Title_Option()
	{	
		float TweenTime = 0.5f;
		
		if(m_bTitleOption == true)
		{
			m_fTitle_Time += Time.deltaTime;
			
			// 꺼짐
			if(m_bTitle_Show == false)
			{
				 // This branch opens the menu, shown by m_bTitle_Show being false. The back button
				 // is activated again on every call until the sequence ends.
				 m_GOTTLBack.SetActive(true);
				
				// BGM
				if(m_fTitle_Time > 0.1f && m_iTitle_Status == 0)
				{
					// EaseOutBack overshoots the target and then settles, so each button springs
					// into place.
					HOTween.To(m_GOTTLBGM.transform, TweenTime, new TweenParms().Prop("localPosition", new Vector3(-236.0f, -45.0f, 10.0f)).Ease(EaseType.EaseOutBack));
					++m_iTitle_Status;
				}
				// SFX
				else if(m_fTitle_Time > 0.2f && m_iTitle_Status == 1)
				{
					HOTween.To(m_GOTTLSFX.transform, TweenTime, new TweenParms().Prop("localPosition", new Vector3(-202.0f, -133.0f, 10.0f)).Ease(EaseType.EaseOutBack));
					++m_iTitle_Status;
				}
				// FB
				else if(m_fTitle_Time > 0.3f && m_iTitle_Status == 2)
				{
					HOTween.To(m_GOTTLFB.transform, TweenTime, new TweenParms().Prop("localPosition", new Vector3(-134.0f, -213.0f, 10.0f)).Ease(EaseType.EaseOutBack));
					++m_iTitle_Status;
				}
				// Quit
				else if(m_fTitle_Time > 0.4f && m_iTitle_Status == 3)
				{
					// On_Option turns the four colliders back on only when the last tween
					// finishes, about 0.9 s after the sequence starts.
					HOTween.To(m_GOTTLQuit.transform, TweenTime, new TweenParms().Prop("localPosition", new Vector3(-35.0f, -251.0f, 10.0f)).Ease(EaseType.EaseOutBack).OnComplete(On_Option));
					++m_iTitle_Status;
				}
				// 끝
				else if(m_iTitle_Status == 4)
				{
					m_fTitle_Time = 0.0f;
					m_iTitle_Status = 0;
					// Marks the menu as open, so the next option click runs the closing branch.
					m_bTitle_Show = true;
					m_bTitleOption = false;
					
					InputManager.PTR.SetInputEnable(true);
					
					// Sets the Facebook icon to match the login state found at the moment the menu
					// finishes opening.
					if(!FB.IsLoggedIn)
					{
						m_TTL_FB.SetSprite("icon_setting_facebook");
					}
					else
					{
						m_TTL_FB.SetSprite("icon_setting_facebook_d");
					}
				}
			}
			// 열림
			else
			{
				// This branch closes the menu. Input and all four colliders are switched off on
				// every call. The colliders stay off after closing until the next opening
				// sequence's On_Option runs.
				InputManager.PTR.SetInputEnable(false);
				
				// 엑션 끝날때 까지 콜라이더 Camera FALSE
				m_BCBGM.enabled = false;
				m_BCSFX.enabled = false;
				m_BCFB.enabled = false;
				m_BCQUIT.enabled = false;
				
				// BGM
				if(m_fTitle_Time > 0.1f && m_iTitle_Status == 0)
				{
					HOTween.To(m_GOTTLBGM.transform, TweenTime, new TweenParms().Prop("localPosition", new Vector3(100.0f, -45.0f, 10.0f)).Ease(EaseType.EaseInBack));
					++m_iTitle_Status;
				}
				// SFX
				else if(m_fTitle_Time > 0.2f && m_iTitle_Status == 1)
				{
					HOTween.To(m_GOTTLSFX.transform, TweenTime, new TweenParms().Prop("localPosition", new Vector3(75.0f, 25.0f, 10.0f)).Ease(EaseType.EaseInBack));
					++m_iTitle_Status;
				}
				// FB
				else if(m_fTitle_Time > 0.3f && m_iTitle_Status == 2)
				{
					HOTween.To(m_GOTTLFB.transform, TweenTime, new TweenParms().Prop("localPosition", new Vector3(25.0f, 75.0f, 10.0f)).Ease(EaseType.EaseInBack));
					++m_iTitle_Status;
				}
				// Quit
				else if(m_fTitle_Time > 0.4f && m_iTitle_Status == 3)
				{
					// Off_Option hides the back button only once the Quit button has finished
					// moving away.
					HOTween.To(m_GOTTLQuit.transform, TweenTime, new TweenParms().Prop("localPosition", new Vector3(-35.0f, 100.0f, 10.0f)).Ease(EaseType.EaseInBack).OnComplete(Off_Option));
					++m_iTitle_Status;
				}
				// 끝
				else if(m_iTitle_Status == 4)
				{
					m_fTitle_Time = 0.0f;
					m_iTitle_Status = 0;
					// Marks the menu as closed, so the next option click opens it again.
					m_bTitle_Show = false;
					m_bTitleOption = false;
			
					InputManager.PTR.SetInputEnable(true);
				}
			}
		}	
	}
	
	private void On_Option()
	{
		m_BCBGM.enabled = true;
		m_BCSFX.enabled = true;
		m_BCFB.enabled  = true;
		m_BCQUIT.enabled= true;
	}
	
	private void Off_Option()
	{
		m_GOTTLBack.SetActive(false);
	}
	
	private void Click_BGM_Btn()
	{
		SoundManager.PTR.PlayOnceSound("click");
		
		// Toggles between 1 and 0; any stored value other than 1 counts as off and becomes 1. The
		// "NOT" marker is shown whenever the stored value is 0.
		if(AESPlayerPrefs.GetInt("Player_Sound_BGM") == 1)
		{
			AESPlayerPrefs.SetInt("Player_Sound_BGM",0);
			
			m_GOBGM_NOT.SetActive(true);
		}
		else
		{
			AESPlayerPrefs.SetInt("Player_Sound_BGM",1);
			
			m_GOBGM_NOT.SetActive(false);
		}
	}
	
	private void Click_SFX_Btn()
	{
		SoundManager.PTR.PlayOnceSound("click");
		
		if(AESPlayerPrefs.GetInt("Player_Sound_SFX") == 1)
		{
			AESPlayerPrefs.SetInt("Player_Sound_SFX",0);
			
			m_GOSFX_NOT.SetActive(true);
		}
		else
		{
			AESPlayerPrefs.SetInt("Player_Sound_SFX",1);
			
			m_GOSFX_NOT.SetActive(false);
		}
	}

	private void Click_FB_LOG_Btn()
	{
		SoundManager.PTR.PlayOnceSound("click");
		
		// On login the icon switches to the logged-in sprite right after the request, before its
		// result is known. Logout stores auto-login 0 and brings back the Login and Guest buttons.
		if(FB.IsLoggedIn == false)
		{
			AESPlayerPrefs.SetInt("Player_Auto_Login",1);
			
			NetworkManager.PTR.Facebook_Login();
			
			m_TTL_FB.SetSprite("icon_setting_facebook_d");
		}
		else
		{
			AESPlayerPrefs.SetInt("Player_Auto_Login",0);
			
			NetworkManager.PTR.Facebook_Logout();
			
			Show_Login_Btn();
			
			m_TTL_FB.SetSprite("icon_setting_facebook");
		}
	}
	
	private void Click_Quit_Btn()
	{
		SoundManager.PTR.PlayOnceSound("click");
		
		// Asks PopupManager to show the exit confirmation instead of quitting directly.
		PopupManager.PTR.ShowExitPopup();
	}
}
