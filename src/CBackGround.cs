/*
 * Lays out an 8 by 8 checkerboard of background tiles taken from the "BlockBack" pool under the
 * "BackBlock" object and keeps them in Back_Data. It then shows or hides each tile from a stage's
 * map data. init must run before Make_BackGround, and Make_BackGround must run before
 * Make_Stage_BackGround fills and reads Back_Data.
 */
using UnityEngine;

public class CBackGround
{
	GameObject[,] Back_Data;

	GameObject m_goParent;
	tk2dSlicedSprite m_2DSprite;

	Pool m_PBackBlock;
	GameObject m_goBack;
 
	public bool m_bisCreateBack = true;
	
	public void init( )
	{
		Back_Data = new GameObject[ 8, 8 ];
		m_PBackBlock = MainPool.Pools.ObjPool [ "BlockBack" ];
	}

	public void Make_BackGround( )
	{
		Vector3 vPos = Const.BACK_BPOS;
		Vector3 vTemp = vPos;
		m_goParent = GameObject.Find( "BackBlock" );

		for( int i = 0; i < 8; i++ )
		{
			// Each row sits 76 units below the previous one, and each tile within a row steps 76
			// units to the right.
			vTemp = new Vector3(vPos.x, vPos.y + -76f * i, 0);
			for( int j = 0; j < 8; j ++ )
			{
				m_goBack = m_PBackBlock.Spawn( m_goParent.transform );
				m_2DSprite = m_goBack.transform.FindChild( "Front" ).GetComponent< tk2dSlicedSprite >( );
				// Tiles where i and j have the same parity get sprite 01 and the others get 02,
				// which gives the alternating pattern.
				if( i % 2 == 0 ) {
					if( j % 2 == 0 ) 
						m_2DSprite.SetSprite( "bg_ingame_board_01" );
					else
						m_2DSprite.SetSprite( "bg_ingame_board_02" );
				} else {
					if( j % 2 == 0 )
						m_2DSprite.SetSprite( "bg_ingame_board_02" );
					else
						m_2DSprite.SetSprite( "bg_ingame_board_01" );
				}

				m_goBack.transform.localPosition = vTemp;
				vTemp += new Vector3( 76f, 0, 0 );
 
				// Stored as [column, row], the same order in which mapData is read.
				Back_Data[ j, i ] = m_goBack.gameObject;
			}
		}
	}

	public void Make_Stage_BackGround( NormalBlock[,] mapData )
	{
		for( int i = 0 ; i < 8 ; i ++ )
		{
			for( int j = 0 ; j < 8 ; j ++ )
			{
				// Cells coded "0000" or "0001" hide their tile, and every other code shows it.
				if( mapData[ j , i ].code == "0000" ||
				   mapData[ j, i ].code == "0001" ) 
				{
					Back_Data[ j, i ].SetActive( false );
				}
				else
				{
					Back_Data[ j, i ].SetActive( true );
				}
			}
		}
	}
	
	~CBackGround ( ){ }
}
