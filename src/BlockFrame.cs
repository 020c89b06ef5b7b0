/*
 * Stores the CBlock attribute set for a block frame together with its GameObject, position, move
 * list and cached animation components. Attributes arrive through SetBlockData or SetBlock, which
 * copy the same fields, and SetPrefab attaches the object. SetAniComponent must run after
 * SetPrefab and before the sprite methods, since SetAniLib, SetSpriteScale and SetSpriteAniClip
 * use the cached components without checking them, while PlayAnimation skips quietly when its
 * component is absent. ResetBlockData clears all of this, whereas ResetBlock clears only the
 * attribute strings.
 */
using UnityEngine;
using System.Collections.Generic;

public class BlockFrame : CBlock
{
	public BlockFrame()
	{
		ResetBlockData();
	}
	
	~BlockFrame()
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
	/// Besides the attributes, drops the prefab, position, move positions and component references,
	/// so SetPrefab and SetAniComponent must be repeated before the frame is used again.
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
	/// Resets only the attribute strings; the prefab, position and cached components stay attached.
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
		m_vBlockPos = pos;
	}
	
	/// <summary>
	/// Needed before SetAniComponent when the prefab changes, because that method only fills
	/// references that are still null and would otherwise keep the previous object's components.
	/// </summary>
	public override void ResetAniComponent()
	{
		m_Ani = null;
		m_Sprite = null;
		m_SprAni = null;
	}
	
	public void SetAniLib(string path)
	{
		// Loads the library asset by type; when nothing is found at the path, the animator's
		// library is set to null.
		tk2dSpriteAnimation tkani = Resources.Load(path, typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;
		m_SprAni.Library = tkani;
	}
	
	public void SetSpriteScale(Vector3 scale)
	{
		m_Sprite.scale = scale;
	}
	
	/// <summary>
	/// Plays the named clip and immediately stops it with its frame reset, so the clip is selected
	/// without running.
	/// </summary>
	public void SetSpriteAniClip(string name)
	{
		m_SprAni.Play(name);
		m_SprAni.StopAndResetFrame();
	}
	
	public override void SetAniComponent(AniType anitype)
	{
		switch(anitype)
		{
		case AniType.SM_ANI:
			// Each component is looked up only while its reference is null, so a repeated call
			// with the same type changes nothing.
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
			// When SP_ANI components were never cached the call does nothing and raises no error.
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
}
