/*
 * Lobby tutorial variant whose start, update and end overrides are empty; only its constructors
 * set the index and clear the cached object.
 */
using UnityEngine;

public class CLobbyTuto : CTutorial
{
	public CLobbyTuto()
	{
		m_iTutoIndex = -1;
		m_goTuto = null;
	}
	
	public CLobbyTuto( int index )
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
