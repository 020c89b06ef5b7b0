/*
 * State for the first-run intro tutorial. OnEnter resets the scene and shows the Intro panel, and
 * OnUpdate runs the tutorial step every frame.
 */
using UnityEngine;


//인트로씬 처음 실행될 때 튜토리얼 산맥맵이 나옴 이씬은 그 튜토리얼만 하는걸로
public class IntroScene : GameStatus, IGameStatus 
{

	private static IntroScene obj = null;
	public static IntroScene OBJ
	{
		get
		{
			if(obj == null)
			{
				obj = new IntroScene();
				return obj;
			}
			else
			{
				return obj;
			}
		}
	}
	
	public void OnEnter()
	{
		Main.PTR.m_Scene = "IntroScene" ;
		Main.PTR.m_Level = string.Empty ;
		TutoMGR.init_Intro() ;

		SoundMGR.StopLoopSound() ;

		// When the player is not logged in, local data is saved here.
		if(!NetworkManager.m_bisLogin)
		{
			LocalDataManager.PTR.SaveLocalData() ;
		}

		UIMGR.SetPanelUI("Intro") ;
		Main.PTR.m_bEscape = false ;
	}


	public void OnUpdate()
	{
		TutoMGR.SetIntro() ;
	}

	public void OnExit()
	{
	}	
}
