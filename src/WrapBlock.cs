/*
 * Holds the CBlock attribute set for the block that a NormalBlock keeps in m_WrapBlock, along with
 * its GameObject, position, move list and cached animation components. NormalBlock creates and
 * resets it and forwards attribute loads, prefab names and deep copies to it. Its SetPrefab stores
 * a position shifted along z, and its prefab name and position setters tolerate a missing
 * GameObject, while the sprite methods need SetAniComponent to have cached their components first.
 */
using UnityEngine;
using System.Collections.Generic;

public class WrapBlock : CBlock
{
	public WrapBlock()
	{
		ResetBlockData();
	}
	
	~WrapBlock()
	{		
	}
	
	public override void SetBlockData(CBlock block)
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
		iid_1 = block.iid_1;	
		iid_2 = block.iid_2;	
		iid_3 = block.iid_3;	
		iid_4 = block.iid_4;	
		iid_5 = block.iid_5;	
		iid_6 = block.iid_6;	
		iid_12 = block.iid_12;
		is_surround = block.is_surround;
		shuffle_enable = block.shuffle_enable;
		dp_idx = block.dp_idx;				
	}
	
	/// <summary>
	/// Clears the attached object and components as well as the attributes, so SetPrefab and
	/// SetAniComponent must run again after a reset.
	/// </summary>
	public override void ResetBlockData()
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
		m_Sprite = null;
		m_SprAni = null;
		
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
		iid_1 = "-1";
		iid_2 = "-1";
		iid_3 = "-1";
		iid_4 = "-1";
		iid_5 = "-1";
		iid_6 = "-1";
		iid_12 = "-1";
		is_surround = "-1";
		shuffle_enable = "-1";
		dp_idx = "-1";		
	}		
	
		public override void SetBlock(CBlock block)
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
		iid_1 = block.iid_1;	
		iid_2 = block.iid_2;	
		iid_3 = block.iid_3;	
		iid_4 = block.iid_4;	
		iid_5 = block.iid_5;	
		iid_6 = block.iid_6;	
		iid_12 = block.iid_12;
		is_surround = block.is_surround;
		shuffle_enable = block.shuffle_enable;
		dp_idx = block.dp_idx;		
	}
	
	/// <summary>
	/// Clears only the attribute strings, leaving the prefab, position and cached components.
	/// </summary>
	public override void ResetBlock()
	{		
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
		iid_1 = "-1";
		iid_2 = "-1";
		iid_3 = "-1";
		iid_4 = "-1";
		iid_5 = "-1";
		iid_6 = "-1";
		iid_12 = "-1";
		is_surround = "-1";
		shuffle_enable = "-1";
		dp_idx = "-1";
	}
	
	public override void SetPrefab(GameObject go, Vector3 pos)
	{
	 	m_goPrefab = go;
		
		// The stored position is offset by -25 on z: (1, 2, 0) is stored as (1, 2, -25). Only the
		// stored value changes; the GameObject is not moved here.
		m_vBlockPos = pos + new Vector3(0.0f, 0.0f, -25.0f);
	}
	
	/// <summary>
	/// Call before SetAniComponent when the prefab changes, since that method keeps any reference
	/// that is already set.
	/// </summary>
	public override void ResetAniComponent()
	{
		m_Ani = null;
		m_Sprite = null;
		m_SprAni = null;
	}
	
	/// <summary>
	/// Repeated calls with the same type leave existing references in place.
	/// </summary>
	public override void SetAniComponent(AniType anitype)
	{
		switch(anitype)
		{
		case AniType.SM_ANI:
			if (null == m_Ani)
			{
				m_Ani = m_goPrefab.GetComponent<Animation>();
			}
			break;
		case AniType.SP_ANI:
			if (null == m_Sprite)
			{
				m_Sprite = m_goPrefab.GetComponent<tk2dSprite>();
			}
			if (null == m_SprAni)
			{
				m_SprAni = m_goPrefab.GetComponent<tk2dSpriteAnimator>();
			}
			break;
		}
	}
	
	public override void PlayAnimation(AniType anitype, string name)
	{
		switch(anitype)
		{
		case AniType.SM_ANI:
			if (null != m_Ani)
			{
				m_Ani.Play(name);
			}
			else
			{
			}
			break;
		case AniType.SP_ANI:
			if (null != m_SprAni)
			{
				m_SprAni.Play(name);
			}
			else
			{
			}
			break;
		}
	}
	
	public void SetSpriteScale(Vector3 scale)
	{
		m_Sprite.scale = scale;
	}
	
	
	public void SetAniLib(string path)
	{
		tk2dSpriteAnimation tkani = Resources.Load(path, typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
		m_SprAni.Library = tkani;
	}
	
	/// <summary>
	/// Plays the clip and then stops it with its frame reset, selecting it without running it.
	/// </summary>
	public void SetSpriteAniClip(string name)
	{		
		m_SprAni.Play(name);
		m_SprAni.StopAndResetFrame();
	}
	
	/// <summary>
	/// Copies the object, position, move positions and component references, but of the attribute
	/// strings only bid, code and name; the target's other attributes keep their values. The move
	/// list is refilled so each block keeps its own list.
	/// </summary>
	public void DeepCopy(WrapBlock block)
	{
		block.m_goPrefab = m_goPrefab;
		block.m_vBlockPos = m_vBlockPos;
		block.m_vMovePos.Clear();
		for (int i = 0; i < m_vMovePos.Count; i++)
		{
			block.m_vMovePos.Add(m_vMovePos[i]);
		}
		
		block.m_Ani = m_Ani;
		block.m_SprAni = m_SprAni;
		block.m_Sprite = m_Sprite;
		
		block.bid = this.bid;
		block.code = this.code;
		block.name = this.name;

	}
	
	public void SetPrefabName(string name)
	{
		if(null != m_goPrefab)
		{
			m_goPrefab.name = name;	
		}
	}
	
	public void SetPrefabPos(Vector3 Pos)
	{
		// Does nothing when no prefab is attached.
		if(null != m_goPrefab)
		{
			m_goPrefab.transform.localPosition = Pos;	
		}	
	}
	
	public void ClearMovePos()
	{
		m_vMovePos.Clear();		
	}
}
