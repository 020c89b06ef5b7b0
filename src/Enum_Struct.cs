/*
 * Small data holders for board positions, match results, block removal and effect handles.
 * Constructors allocate every list and array up front, so callers can add entries without null
 * checks.
 */
using UnityEngine;
using System.Collections.Generic;



public class CHintPos
{
    public List<Vector2> Pos ;

    public CHintPos()
    {
        this.Pos = new List<Vector2>();
    }
}

// Create Effect Sprite List
public class CEffCreate
{
    public string name;
    public GameObject m_goEffect;
    public SmoothMoves.BoneAnimation m_BoneAni;
    public tk2dSpriteAnimator m_2DSA;
    public tk2dSpriteAnimation m_SA;
    public Animation m_Ani;

    /// <summary>
    /// m_SA is not assigned here, but as a reference field it defaults to null, so every handle
    /// starts null and name starts empty.
    /// </summary>
    public CEffCreate()
    {
        this.name = string.Empty;
        m_goEffect = null;
        m_BoneAni = null;
        m_2DSA = null;
        m_Ani = null;
    }
}

public class DelBlock
{
    public int x;
    public int y;
    public bool m_bisDelete;
    public bool m_bPollution;
    public bool m_bSilver;
    public bool m_bGold;
    public Vector2 m_vStandPos;
    public ComboType m_ComboType;
    public List<Vector2> DelList ;

    public DelBlock()
    {
        this.x = 0;
        this.y = 0;
        this.m_bisDelete = false;
        this.m_bPollution = false;
        this.m_bSilver = false;
        this.m_bGold = false;
        // (-1,-1) cannot collide with any non-negative x/y pair, unlike the (0,0) given to x and
        // y.
        this.m_vStandPos = new Vector2(-1, -1);
        this.m_ComboType = ComboType.NONE;
        this.DelList = new List<Vector2>();
    }
}

public class Chk3Match
{
    public Vector2[] m_vPos;
    public List<Vector2> m_LPos;

    public Chk3Match()
    {
        this.m_LPos = new List<Vector2>();
        // The array is fixed at exactly three entries, each starting at Vector2.zero; m_LPos holds
        // any count.
        this.m_vPos = new Vector2[3];
    }
}
