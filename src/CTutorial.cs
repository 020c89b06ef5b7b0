/*
 * Base class for tutorial steps that holds an index and a scene object, with empty virtual start,
 * update and end hooks for subclasses.
 */
using UnityEngine;

public class CTutorial
{
	/// <summary>
	/// The initializer value 0 never survives construction: the default constructor sets -1 and the
	/// other constructor copies its argument.
	/// </summary>
	protected int m_iTutoIndex = 0;
	protected GameObject m_goTuto;

	public CTutorial()
	{
		m_iTutoIndex = -1;
		m_goTuto = null;
	}

	public CTutorial( int index )
	{
		m_iTutoIndex = index;
		m_goTuto = null;
	}

	//---------------------------------------------
	public virtual void StartTuto(){}
	public virtual void UpdateTuto(){}
	public virtual void EndTuto(){}
}
