/*
 * A playable block combining the CBlock attribute strings with runtime state (points, hint,
 * delete, move-check, item and status values), its GameObject and cached animation components, and
 * an inner WrapBlock. Construction and ResetAllData clear the block and then give it a fresh
 * WrapBlock; SetBlockData loads attributes and resets runtime state, while SetBlock replaces
 * attributes only. Prefab naming and deep copies pass through to the WrapBlock, so it must exist
 * when they run. AddPoint raises the point value for certain codes and recolors the "Point" text
 * child to match the exact code.
 */
using UnityEngine;
using System.Collections.Generic;

public class NormalBlock : CBlock
{
	/// <summary>
	/// Non-null after construction; ResetBlockData on its own sets it to null, and ResetWrapBlock
	/// restores it.
	/// </summary>
	public WrapBlock m_WrapBlock;
	
	/// <summary>
	/// Clip name last played through PlayAnimation with SP_ANI, read back by IsPlaying.
	/// </summary>
	string m_SAniName;
	
	public int m_iPoint;
	public bool m_bHint;
	public bool m_bDelete;
	public bool m_bMoveChk;
	public bool m_bItem;
	public int m_iBStatus;
	
	static Dictionary<string, int> ix = null;
	
	public NormalBlock()
	{
		ResetAllData();
	}
	
	~NormalBlock()
	{
		
	}
	
    /// <summary>
    /// Starts a loaded block at 1 point with every flag cleared and status 0.
    /// </summary>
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
		
		m_iPoint = 1;
		m_bHint = false;
		m_bDelete = false;
		m_bMoveChk = false;
		m_bItem = false;
		m_iBStatus = 0;
	}
	
    /// <summary>
    /// Nulls m_WrapBlock, so SetWrapBlock, WrapBlockCopy, DeepCopy and SetPrefabName throw until
    /// ResetWrapBlock runs again.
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
		m_WrapBlock = null;			
		m_SAniName = string.Empty;
		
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

		m_iPoint = 0;
		m_bHint = false;
		m_bDelete = false;
		m_bMoveChk = false;
		m_bItem = false;
		m_iBStatus = 0;
	}
	
    /// <summary>
    /// Unlike SetBlockData, keeps points, flags and status and changes only the attributes.
    /// </summary>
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
	
	/// <summary>
	/// Order matters: ResetBlockData nulls the wrap block first, so ResetWrapBlock always takes its
	/// null branch here and creates a new WrapBlock.
	/// </summary>
	public void ResetAllData()
	{
		ResetBlockData();
		ResetWrapBlock();
	}
	
	public override void SetPrefab(GameObject go, Vector3 pos)
	{
	 	m_goPrefab = go;
		m_vBlockPos = pos;
	}
	
	public override void ResetAniComponent()
	{
		m_Ani = null;
		m_Sprite = null;
		m_SprAni = null;
	}
	
	/// <summary>
	/// Fills a reference only while it is null; call ResetAniComponent first when the prefab
	/// changes, or the old components stay cached.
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
				// Stored before playing so IsPlaying can ask the animator about this clip.
				m_SAniName = name;
				m_SprAni.Play(name);
			}
			else
			{
			}
			break;
		}
	}

	/// <summary>
	/// An Animation component takes priority over the sprite animator when both are cached. The
	/// sprite check uses m_SAniName, the clip name last passed to PlayAnimation.
	/// </summary>
	public bool IsPlaying()
	{
		if (null != m_Ani)
		{
			return m_Ani.isPlaying;
		}
		else if (null != m_SprAni)
		{
			return m_SprAni.IsPlaying(m_SAniName);
		}
		return false;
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
	
	public void SetSpriteAniClip(string name)
	{
		m_SprAni.Play(name);
		m_SprAni.StopAndResetFrame();
	}
	
	public void SetSpriteLib(string path)
	{
	}
	
	/// <summary>
	/// Copies attributes into the wrap block through its SetBlockData.
	/// </summary>
	public void SetWrapBlock(CBlock block)
	{
		m_WrapBlock.SetBlockData(block);
	}
	
	public void ResetWrapBlock()
	{
		if(null != m_WrapBlock)
		{
			m_WrapBlock.ResetBlockData();
		}
		else
		{
			m_WrapBlock = new WrapBlock();
		}
	}
	
	/// <summary>
	/// Writes into the target in place. The wrap block's contents go into the target's own
	/// WrapBlock, the move list is refilled element by element, and the prefab and components
	/// become shared references. m_bDelete, m_bMoveChk, m_bItem and m_SAniName keep the target's
	/// values.
	/// </summary>
	public void DeepCopy(NormalBlock block)
	{
		WrapBlockCopy(block.m_WrapBlock);
		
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
		block.goal_enable = this.goal_enable;
		block.spill_enable = this.spill_enable;
		block.random_enable = this.random_enable;
		block.fix_enable = this.fix_enable;
		block.obstacle = this.obstacle;
		block.delete_way = this.delete_way;
		block.phase = this.phase;
		block.phase_code = this.phase_code;
		block.reiteration = this.reiteration;
		block.create_enable = this.create_enable;
		block.set_enable = this.set_enable;		
		block.is_blockFrame = this.is_blockFrame;		
		block.iid_1 = this.iid_1;	
		block.iid_2 = this.iid_2;	
		block.iid_3 = this.iid_3;	
		block.iid_4 = this.iid_4;	
		block.iid_5 = this.iid_5;	
		block.iid_6 = this.iid_6;	
		block.iid_12 = this.iid_12;	
		block.is_surround = this.is_surround;
		block.shuffle_enable = this.shuffle_enable;
		block.dp_idx = this.dp_idx;				
		block.m_iPoint = this.m_iPoint;
		block.m_bHint = this.m_bHint;
		block.m_iBStatus = this.m_iBStatus;
	}
	
	public void WrapBlockCopy(WrapBlock block)
	{
		m_WrapBlock.DeepCopy(block);
	}

	public void SetPrefabName(string name)
	{
		if(null != m_goPrefab)
		{
			m_goPrefab.name = name;	
		}
		
		// The wrap block's own method skips the rename when it has no prefab.
		m_WrapBlock.SetPrefabName(name);
	}
	
	public void SetAddMovePos(Vector3 Pos)
	{
		m_vMovePos.Add(Pos);
	}
	
	public void ClearMovePos()
	{
		m_vMovePos.Clear();		
	}
	
	/// <summary>
	/// Assumes a prefab is attached, with no null check, unlike WrapBlock.SetPrefabPos.
	/// </summary>
	public void SetPrefabPos(Vector3 Pos)
	{
		m_goPrefab.transform.localPosition = Pos;	
	}
		
	public void AddPoint(int point)
	{
		// Substring tests: a code containing "010" or "600" passes, and any other code returns
		// here with the points and prefab untouched.
		if ((!code.Contains("010")) && (!code.Contains("600")))
        {
            return;
        }
        // Codes containing "600" grow without a cap; other codes stop at 10, so 9 points plus 3
        // gives 12, which fails the under-11 test and becomes 10.
        if( code.Contains("600")) {
            m_iPoint += point;
        } else {
		    if(m_iPoint + point < 11)
		    {
			    m_iPoint += point;
		    }
		    else
		    {
			    m_iPoint = 10;
		    }
        }
		
		// Requires the prefab to have a child named "Point" carrying a tk2dTextMesh.
		tk2dTextMesh text = m_goPrefab.transform.FindChild("Point").GetComponent<tk2dTextMesh>();
		// Matches exact codes, so a code such as "0107" passes the substring filter and gains
		// points but keeps its current text colors.
		switch(code)
		{
		case "0101":
			text.color = new Color(0.99f, 0.89f, 0.87f);
			text.color2 = new Color(0.99f, 0.43f, 0.33f);
			break; 
		case "0102":
			text.color = new Color(0.91f, 0.97f, 0.98f);
			text.color2 = new Color(0.29f, 0.78f, 0.99f);
			break;
		case "0103":
			text.color = new Color(0.99f, 0.99f, 0.91f);
			text.color2 = new Color(0.99f, 0.99f, 0.02f);
			break;
		case "0104":
			text.color = new Color(0.88f, 0.99f, 0.8f);
			text.color2 = new Color(0.47f, 0.81f, 0.0f);
			break;
		case "0105":
			text.color = new Color(0.99f, 0.96f, 0.99f);
			text.color2 = new Color(0.99f, 0.6f, 0.99f);
			break;
		case "0106":
			text.color = new Color(0.98f, 0.9f, 0.76f);
			text.color2 = new Color(0.98f, 0.72f, 0.4f);
			break;
		case "6001":
			text.color = new Color(0.93f, 0.76f, 1.0f);
			text.color2 = new Color(0.82f, 0.4f, 1.0f);
			break;
		case "6002":
			text.color = new Color(0.76f, 0.85f, 1.0f);
			text.color2 = new Color(0.4f, 0.64f, 1.0f);
			break;
		case "6003":
			text.color = new Color(0.76f, 1.0f, 0.81f);
			text.color2 = new Color(0.44f, 1.0f, 0.4f);
			break;
		}
	}
	
	/// <summary>
	/// Sets 1, the starting value used by SetBlockData, not the 0 set by ResetBlockData.
	/// </summary>
	public void ResetPoint()
	{		
		m_iPoint = 1;
	}
}
