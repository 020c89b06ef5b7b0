/*
 * Declares two private GameObject fields set to null; its constructor, finalizer and Init have
 * empty bodies.
 */
using UnityEngine;

public class UI_Prefab {

	// 원본 프리팹.
	private GameObject m_goRes = null;
	
	private GameObject m_goInGameInst = null;
	
	/************************************************************/
	
	public UI_Prefab()
	{
	}
	~UI_Prefab()
	{
		
	}
	
	public void Init()
	{
	}
}
