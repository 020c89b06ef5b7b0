/*
 * Popup tutorial variant whose start, update and end overrides are all empty; only the
 * constructors set the index and clear the cached object.
 */
using UnityEngine;

public class CPopupTuto : CTutorial
{
	public CPopupTuto()
	{
		m_iTutoIndex = -1;
		m_goTuto = null;
	}
	
	public CPopupTuto( int index )
	{
		m_iTutoIndex = index;
		m_goTuto = null;
	}

	//-----------------------------------
	public override void StartTuto()
	{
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
