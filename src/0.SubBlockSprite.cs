/*
 * Holds one block: attribute strings copied from a CBlock, the GameObject and position it is drawn
 * with, a list of move positions, and a point value kept between 1 and 10 once loaded. A caller
 * loads attributes with SetBlockData, attaches the object with SetPrefab, and then calls
 * SetAniComponent before any animation, clip, library or scale call, because those read the
 * components it caches. ResetBlockData returns the block to the "-1" string sentinel and zero
 * state so an instance can be reused.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSub_Block
{
	public GameObject m_goPrefab;
	public Vector3 m_vBlockPos;
	/// <summary>
	/// Created once by ResetBlockData and later cleared rather than replaced, so it is never null
	/// after construction.
	/// </summary>
	public List<Vector3> m_vMovePos;
	
	Animation m_Ani;
	tk2dSpriteAnimator m_tkAni;
	tk2dSprite m_Sprite;
	
	public string bid;
	public string code;
	public string name;
	public string goal_enable;
	public string spill_enable;
	public string random_enable;
	public string fix_enable;
	public string obstacle;
	public string delete_way;
	public string phase;
	public string phase_code;
	public string reiteration;
	public string create_enable;
	public string set_enable;
	public string is_blockFrame;
	
	public int m_iPoint;
	public bool m_bhint;
	public bool m_bisDelete;
	public bool m_bisMoveChk;
	public bool m_bisCombo;
	
	public CSub_Block()
	{
		ResetBlockData();
	}
	
	public void ResetBlockData()
	{
		m_goPrefab = null;
		m_vBlockPos = Vector3.zero;
		
		if(m_vMovePos == null)
		{
			m_vMovePos = new List<Vector3>();
		}
		else
		{
			m_vMovePos.Clear();
		}
		
		m_Ani = null;
		m_tkAni = null;
		
		bid = "-1";
		code = "-1";
		name = "-1";
		goal_enable = "-1";
		spill_enable = "-1";
		random_enable = "-1";
		fix_enable = "-1";
		obstacle = "-1";
		delete_way = "-1";
		phase = "-1";
		phase_code = "-1";
		reiteration = "-1";
		create_enable = "-1";
		set_enable = "-1";
		is_blockFrame = "-1";
		
		// Zero here, while SetBlockData starts a loaded block at 1, the floor kept by MinusPoint
		// and ZeroPoint.
		m_iPoint = 0;
		m_bhint = false;
		m_bisDelete = false;
		m_bisMoveChk = false;
		m_bisCombo = false;
	}
	
	public void SetBlockData(CBlock block)
	{
		bid = block.bid;
		code = block.code;
		name = block.name;
		goal_enable = block.goal_enable;
		spill_enable = block.spill_enable;
		random_enable = block.random_enable;
		fix_enable = block.fix_enable;
		obstacle = block.obstacle;
		delete_way = block.delete_way;
		phase = block.phase;
		phase_code = block.phase_code;
		reiteration = block.reiteration;
		create_enable = block.create_enable;
		set_enable = block.set_enable;
		is_blockFrame = block.is_blockFrame;
		
		m_iPoint = 1;
	}
	
	/// <summary>
	/// Writes into an existing instance instead of returning a new one. The move list is refilled
	/// element by element so the two blocks keep separate lists, while the prefab and Animation and
	/// animator references are shared.
	/// </summary>
	public void DeepCopy(CSub_Block copy)
	{
		copy.m_goPrefab = m_goPrefab;
		copy.m_vBlockPos = m_vBlockPos;
		copy.m_vMovePos.Clear();
		for (int i = 0; i < m_vMovePos.Count; i++)
		{
			copy.m_vMovePos.Add(m_vMovePos[i]);
		}
		
		copy.m_tkAni = m_tkAni;
		copy.m_Ani = m_Ani;
		
		copy.bid = this.bid;
		copy.code = this.code;
		copy.name = this.name;
		copy.goal_enable = this.goal_enable;
		copy.spill_enable = this.spill_enable;
		copy.random_enable = this.random_enable;
		copy.fix_enable = this.fix_enable;
		copy.obstacle = this.obstacle;
		copy.delete_way = this.delete_way;
		copy.phase = this.phase;
		copy.phase_code = this.phase_code;
		copy.reiteration = this.reiteration;
		copy.create_enable = this.create_enable;
		copy.set_enable = this.set_enable;
		copy.is_blockFrame = this.is_blockFrame;
		
		copy.m_iPoint = this.m_iPoint;
		copy.m_bisDelete = this.m_bisDelete;
		copy.m_bhint = this.m_bhint;
		copy.m_bisMoveChk = this.m_bisMoveChk;
		copy.m_bisCombo = this.m_bisCombo;
	}
	
	public void SetPrefab(GameObject Prefab, Vector3 Pos)
	{
		m_goPrefab = Prefab;		
		m_vBlockPos = Pos;
	}
	
	public void AddPoint(int point)
	{
		// Caps the total at 10: with 8 points, AddPoint(5) gives 13, so the value becomes 10.
		if(m_iPoint + point > 10)
		{
			m_iPoint = 10;
		}
		else
		{
			m_iPoint += point;
		}
	}
	
	public void MinusPoint(int point)
	{
		// Floors the total at 1: with 2 points, MinusPoint(3) gives -1, so the value becomes 1.
		if(m_iPoint - point < 1)
		{
			m_iPoint = 1;
		}
		else
		{
			m_iPoint -= point;	
		}
	}
	
	public void ZeroPoint()
	{		
		m_iPoint = 1;
	}

	public void SetAniComponent(int anitype)
	{
		// Type 0 caches the sprite animator and sprite; any other value caches only the Animation
		// component, leaving the sprite-based methods without a target.
		if(anitype == 0) //0:Sprite, 1: SM_Ani
		{
			m_tkAni = m_goPrefab.GetComponent<tk2dSpriteAnimator>();
			m_Sprite = m_goPrefab.GetComponent<tk2dSprite>();
		}
		else
		{
			m_Ani = m_goPrefab.GetComponent<Animation>();
		}
	}
	
	public void SetBlockAnimation(string name)
	{
		if( null != m_Ani )
		{
			m_Ani.Play(name);
		}	
		
		if(null != m_tkAni)
		{
			m_tkAni.Play(name);
		}
	}
	
	/// <summary>
	/// Needs type 0 components cached; plays the clip and then stops it with its frame reset.
	/// </summary>
	public void SetSpriteAniClip(string name)
	{		
		m_tkAni.Play(name);
		m_tkAni.StopAndResetFrame();
	}

	public void SetAniLib(string path)
	{
		// Loads a GameObject and takes the animation library from its component, rather than
		// loading the library asset by type.
		GameObject go = Resources.Load(path) as GameObject;		
		tk2dSpriteAnimation tkani = go.GetComponent<tk2dSpriteAnimation>();
		m_tkAni.Library = tkani;
	}
	
	public void SetScale(Vector3 scale)
	{
		m_Sprite.scale = scale;
	}
}
