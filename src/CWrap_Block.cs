/*
 * Wraps one block for the board: its prefab, position, move points, cached animation components
 * and a copy of the CBlock string fields. ResetWrapBlockData returns every field to an empty
 * state, with "-1" in each string field, and the constructor calls it so that the move-point list
 * is never null. SetWrapBlockData and SetPrefab then fill the data and visual halves on their own.
 * The sprite methods need SetPrefab to have run first with a nonzero animation type. DeepCopy
 * writes all of this into an existing wrapper.
 */
using UnityEngine;
using System.Collections.Generic ;

public class CWrap_Block{

	//심플한 블록 구성
	public GameObject m_goPrefab ;
	public Vector3 m_vBlockPos ;
	/// <summary>
	/// Points the block moves through; ResetWrapBlockData clears and reuses the same list rather
	/// than replacing it.
	/// </summary>
	public List<Vector3> m_vMovePos ; //이동할 지점

	Animation m_Ani ;
	tk2dSpriteAnimator m_SpriteAni ;
	tk2dSprite m_Sprite ;


	//BlockData에 준 값을 무조건 넣기 CBlock이 블록에서 분리된다면 이정도의 정보 --- 서버용
	public string bid ;              
	public string code ;          
	public string name ;           
	public string goal_enable ;   
	public string spill_enable ;   
	public string random_enable ;  
	public string fix_enable ;    
	public string obstacle ;      
	public string delete_way ;     
	public string phase ;           
	public string phase_code ;   
	public string reiteration ;   
	public string create_enable ; 
	public string set_enable ;  
	public string is_blockFrame ;

	public CWrap_Block()
	{
		ResetWrapBlockData() ;
	}


	public void ResetWrapBlockData()
	{
		m_goPrefab = null ;
		m_vBlockPos = Vector3.zero ;

		if(null == m_vMovePos)
			m_vMovePos = new List<Vector3>() ;
		else
			m_vMovePos.Clear() ;

		m_Ani = null ;
		m_SpriteAni = null ;
		m_Sprite = null ;

		// "-1" marks a field that no CBlock has filled yet.
		bid = "-1" ;
		code = "-1" ;
		name = "-1" ;
		goal_enable = "-1" ;
		spill_enable = "-1" ;
		random_enable = "-1" ;
		fix_enable = "-1" ;
		obstacle = "-1" ;
		delete_way = "-1" ;
		phase = "-1" ;
		phase_code = "-1" ;
		reiteration = "-1" ;
		create_enable = "-1" ;
		set_enable = "-1" ;
		is_blockFrame = "-1" ;
	}


	//CBlock자료를 모두 가져옴
	public void SetWrapBlockData(CBlock block)
	{
		bid = block.bid ;
        code = block.code ;
        name = block.name ;
        goal_enable = block.goal_enable ;
        spill_enable = block.spill_enable ;
        random_enable = block.random_enable ;
        fix_enable = block.fix_enable ;
        obstacle = block.obstacle ;
        delete_way = block.delete_way ;
        phase = block.phase ;
        phase_code = block.phase_code ;
        reiteration = block.reiteration ;
        create_enable = block.create_enable ;
        set_enable = block.set_enable ;
        is_blockFrame = block.is_blockFrame ;
	}


	//블록 프리펩 설정
	public void SetPrefab( GameObject Prefab, Vector3 Pos, int anitype)
	{
		m_goPrefab = Prefab ;
		m_vBlockPos = Pos ;

		// A type of 0 caches the legacy Animation component; any other value caches the tk2d
		// animator and sprite. Components are fetched only while the cached field is null, so a
		// second call with a different prefab keeps the old components until ResetWrapBlockData
		// clears them.
		if(0 == anitype)
		{
			if(null == m_Ani)
				m_Ani = m_goPrefab.GetComponent<Animation>() ;
		}
		else
		{
			if(null == m_SpriteAni)
			{
				m_SpriteAni = m_goPrefab.GetComponent<tk2dSpriteAnimator>() ;
				// Keeps the animator from starting a clip on its own; clips start only through the
				// calls below.
				m_SpriteAni.playAutomatically = false ;
			}
			
			if(null == m_Sprite)
				m_Sprite = m_goPrefab.GetComponent<tk2dSprite>() ;
		}
	}

	
	//복제하기
	public void DeepCopy(CWrap_Block copy)
	{
		// The prefab and component references are shared with the target, while move points are
		// copied by value into the target's own list. The target therefore needs a non-null list,
		// which its constructor provides.
		copy.m_goPrefab = m_goPrefab ;
		copy.m_vBlockPos = m_vBlockPos ;
		copy.m_vMovePos.Clear() ;

		for(int i = 0 ; i < m_vMovePos.Count; i++)
			copy.m_vMovePos.Add(m_vMovePos[i]) ;

		copy.m_Ani = m_Ani ;
		copy.m_SpriteAni = m_SpriteAni ;
		copy.m_Sprite = m_Sprite ;

		//BlockData에 준 값을 무조건 넣기 CBlock이 블록에서 분리된다면 이정도의 정보 --- 서버용
		copy.bid = bid ;
        copy.code = code ;
        copy.name = name ;
        copy.goal_enable = goal_enable ;
        copy.spill_enable = spill_enable ;
        copy.random_enable = random_enable ;
        copy.fix_enable = fix_enable ;
        copy.obstacle = obstacle ;
        copy.delete_way = delete_way ;
        copy.phase = phase ;
        copy.phase_code = phase_code ;
        copy.reiteration = reiteration ;
        copy.create_enable = create_enable ;
        copy.set_enable = set_enable ;
        copy.is_blockFrame = is_blockFrame ;
	}


	public void SetWrapSpriteAniClip(string name)
	{
		// Playing selects the clip, and StopAndResetFrame then holds it at its first frame without
		// running it.
		m_SpriteAni.Play(name) ;
		m_SpriteAni.StopAndResetFrame() ;
	}

	public void SetWrapAniLib(string path)
	{
		// Needs a prefab under Resources at this path that carries a tk2dSpriteAnimation
		// component.
		GameObject temp = Resources.Load(path) as GameObject ;
		tk2dSpriteAnimation go = temp.GetComponent<tk2dSpriteAnimation>() ;
		m_SpriteAni.Library = go ;
	}

	public void SetWrapScale(Vector3 scale)
	{
		m_Sprite.scale = scale ;	
	}


	//애니메이션 포인터가 NULL이면 MOVE, SWAP일 경우 진입할수 있음
	public void SetWrapAnimation(string name)
	{
		// If both kinds of component are cached, the clip name is played on both.
		if(null != m_Ani)
			m_Ani.Play(name) ;

		if(null != m_SpriteAni)
			m_SpriteAni.Play(name) ;
	}
}
