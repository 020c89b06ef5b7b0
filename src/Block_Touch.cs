/*
 * Turns a press and release on one board cell into a cell selection held in InputManager. OnDown
 * records where the press began and reads the cell's grid position from the object's name. OnUp
 * then treats a short movement as a tap, which fills the first selection and then the second. A
 * longer movement is a swipe, which selects this cell and its neighbour in the swipe direction.
 */
using UnityEngine;

public class Block_Touch : MonoBehaviour {
	tk2dUIItem m_Item;
	Vector3 m_vFirPos;
	Vector3 m_vSecPos;
	Vector2 m_vCompPos;
	Vector3 m_vResult;
	float m_fDist;
	float m_fAngle;

	string[ ] m_SPos;

	// Use this for initialization
	void Start () {
		m_Item = GetComponent<tk2dUIItem>();
		// (-1,-1) marks that no press is in progress, so OnUp does nothing until OnDown replaces
		// it.
		m_vCompPos = new Vector2( -1, -1 );
	}
	 
	 void OnDown() {
		if( m_vCompPos == new Vector2( -1, -1 ) ) {
			m_vFirPos = ( Vector3 )m_Item.Touch.position;
			m_SPos = transform.name.Split( '_' );
			// The object name must be two integers joined by an underscore, such as "3_5", which
			// gives x = 3 and y = 5.
			m_vCompPos.x = System.Convert.ToInt32( m_SPos[ 0 ] );
			m_vCompPos.y = System.Convert.ToInt32( m_SPos[ 1 ] );
		}
	}
	
	void OnRelease() {
	}
	
	void OnClick() {
	}
	
	void OnUp() {
		if( m_vCompPos != new Vector2( -1, -1 ) ) {
			m_vSecPos = ( Vector3 ) m_Item.Touch.position;
			m_SPos = transform.name.Split( '_' );
			m_fDist = Vector2.Distance( m_vFirPos, m_vSecPos );

			m_vResult = Vector3.Normalize( m_vSecPos - m_vFirPos );
			// Vector2.Angle returns an unsigned 0 to 180 degrees from straight up. Mirroring it
			// when x is negative gives a clockwise angle from 0 to 360, so a swipe to the left
			// turns 90 into 270.
			m_fAngle = Vector2.Angle( Vector2.up, m_vResult );

			if( m_vResult.x < 0 )
				m_fAngle = 360 - m_fAngle;

			// A movement under 50 units counts as a tap rather than a swipe.
			if( m_fDist < 50 )
			{
				if( !InputManager.PTR.m_bisFir ) 
				{
					InputManager.PTR.Fir = m_vCompPos;
					InputManager.PTR.m_bisFir = true;
				}
				else
				{
					InputManager.PTR.Sec = m_vCompPos;
				}
			}
			else
			{
				InputManager.PTR.Fir = m_vCompPos;
				// Angles from 45 to 135 mean right (x + 1) and 135 to 225 mean y + 1. Angles from
				// 225 to 315 mean left, and the rest mean y − 1. The neighbour is set only if it
				// stays inside 0 to 7.
				if( 45f < m_fAngle && m_fAngle <= 135f )
				{
					if( (int)InputManager.PTR.Fir.x + 1 <= 7)
						InputManager.PTR.Sec = InputManager.PTR.Fir + new Vector2( 1, 0 );
				}
				else if( 135f < m_fAngle && m_fAngle <= 225f )
				{
					if( (int)InputManager.PTR.Fir.y + 1 <= 7)
						InputManager.PTR.Sec = InputManager.PTR.Fir + new Vector2( 0, 1 );
				}
				else if( 225f < m_fAngle && m_fAngle <= 315f )
				{
					if( (int)InputManager.PTR.Fir.x - 1 >= 0 )
						InputManager.PTR.Sec = InputManager.PTR.Fir + new Vector2( -1, 0 );
				}
				else 
				{
					if( (int)InputManager.PTR.Fir.y - 1 >= 0)
						InputManager.PTR.Sec = InputManager.PTR.Fir + new Vector2( 0, -1 );
				}
			}
			// Resets the marker so the next OnDown starts a fresh press.
			m_vCompPos = new Vector2( -1, -1 );
		}
	}
}
