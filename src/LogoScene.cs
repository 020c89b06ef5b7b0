/*
 * Startup state. OnEnter initialises every manager and shows the title screen with a loading view.
 * OnUpdate then moves a login state machine held in Main.PTR.m_iLoginStatus through version check,
 * asset-bundle loading and login buttons.
 */
using UnityEngine;

public class LogoScene : GameStatus, IGameStatus 
{
	private static LogoScene obj = null;
	public static LogoScene OBJ
	{
		get
		{
			if(obj == null)
			{
				obj = new LogoScene();
				return obj;
			}
			else
			{
				return obj;
			}
		}
	}

	private bool m_bisUpdate ;

	public void OnEnter()
	{
		Main.PTR.m_bEscape = true ;
		Main.PTR.m_Scene = "LogoScene" ;
		Main.PTR.m_Level = string.Empty ;

		// The plugin manager is set up and the network status checked before the other managers
		// initialise.
		pluginMGR.FirstInit() ;
		NetworkMGR.CheckNetStatus() ;

		SoundMGR.FirstInit() ;
		PlayerMGR.FirstInit() ;
		ObjectPoolMGR.FirstInit() ;
		InputMGR.FirstInit() ;	
		TutoMGR.FirstInit() ;
		PopupMGR.FirstInit() ;
		GameDataMGR.FirstInit() ;
		BlockMGR.FirstInit() ;
		NetworkMGR.FirstInit() ;
		EffectMgr.FirstInit() ;
		UIMGR.FirstInit() ;
		LocalMGR.FirstInit() ;
		ABMGR.FirstInit() ;
		InAppMGR.FirstInit() ;

		UIMGR.SetPanelUI("UI_Game_Title") ;

		//처음에 로딩만 하기 때문에 서버끊겨있을대 대비해 기본값 넣어줌
		PlayerManager.PTR.NotNetworkSetfirstData() ;
		//최초 튜토리얼 데이터 설정  이 함수 없으면 문제가 많음
		TutorialManager.PTR.SetTutorialDataFirst() ;
		PlayerManager.PTR.SetPlayerKeyBoxTime() ;
		PlayerManager.PTR.m_Prev_Time = System.DateTime.Now ;
		NetworkManager.PTR.m_DT_NetTime = System.DateTime.Now ;

		SoundManager.PTR.PlayLoopSound("lobby") ;

		Main.PTR.m_bEscape = false ;
		UIManager.PTR.Hide_All_Btn() ;
		UIManager.PTR.ShowLoading(true) ;
	}
	
	
	public void OnUpdate()
	{
		// Each even status starts one step and at once moves to the next odd value. That stops the
		// step from starting again on later frames. Without a network, status 2 jumps straight to
		// 10, skipping the asset-bundle steps.
		if(Main.PTR.m_iLoginStatus == 2)
		{
			Main.PTR.m_iLoginStatus = 3 ;

			if(NetworkManager.m_bisNetwork)
			{
				Debug.Log("버전 검사 설정") ;
				NetworkManager.PTR.CheckGameVersion() ;
			}
			else
			{
				Debug.Log("버전 검사 넘어감") ;
				Main.PTR.m_iLoginStatus = 10 ;
				m_bisUpdate = true ;
			}
		}
		else if(Main.PTR.m_iLoginStatus == 4)
		{
			Main.PTR.m_iLoginStatus = 5 ;

			ABMGR.loadAssetBundle() ;
		}
		else if(Main.PTR.m_iLoginStatus == 6)
		{
			Main.PTR.m_iLoginStatus = 7 ;

			UIMGR.SetAssetBundle_Screen() ;
		}
		else if(Main.PTR.m_iLoginStatus == 8)
		{
			Main.PTR.m_iLoginStatus = 9 ;

			UIMGR.Show_AB_Progress() ;
			ABMGR.LoadAssetBundleObject() ;
		}
		else if(Main.PTR.m_iLoginStatus == 10)
		{
			Main.PTR.m_iLoginStatus = 11 ;
			UIMGR.Hide_AB_Progress() ;

			UIManager.PTR.Show_Login_Btn() ;
			UIManager.PTR.ShowLoading(false) ;

			// Facebook login starts only when the network is up; offline, the login button is
			// hidden again.
			if(NetworkManager.m_bisNetwork)
			{
				NetworkManager.PTR.FB_Init() ;
			}
			else
			{
				UIManager.PTR.Hide_login_Btn() ;
			}
		}

		if(Input.GetKeyUp(KeyCode.Alpha1))
			ABMGR.Test() ;

		UIManager.PTR.Update_Title_Option() ;
	}
	
	
	public void OnExit()
	{
		Main.PTR.m_bEscape = true ;

		PopupManager.PTR.SetFirstKeyBoxTime() ;
		Main.PTR.m_bisFirstStart = true ;
	}	
}
