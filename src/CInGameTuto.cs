/*
 * Tutorial variant that, on its first start, looks up a scene object by name, caches it in the
 * inherited field and activates it; update and end do nothing.
 */
using UnityEngine;

public class CInGameTuto : CTutorial
{
	public CInGameTuto()
	{
		m_iTutoIndex = -1;
		m_goTuto = null;
	}
	
	public CInGameTuto( int index )
	{
		m_iTutoIndex = index;
		m_goTuto = null;
	}

	//-----------------------------------
	public override void StartTuto()
	{
		// The lookup runs only while no object is cached, so later calls leave the cached object
		// alone.
		if(null == m_goTuto)
		{
			m_goTuto = GameObject.Find("");
			m_goTuto.SetActive(true);
		}
	}

	//-----------------------------------
	public override void UpdateTuto()
	{
	}

	//-----------------------------------
	public override void EndTuto()
	{
	}
}
