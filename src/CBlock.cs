using UnityEngine;
using System.Collections.Generic;

public abstract class CBlock
{
	public GameObject m_goPrefab;
	public Vector3 m_vBlockPos;
	public List<Vector3> m_vMovePos;
	public Animation m_Ani;
    public tk2dSprite m_Sprite;
    public tk2dSpriteAnimator m_SprAni;


#region BlockTable
    //Block DB InsertData
	public string bid;				//블럭 대표 키
	/// <summary>
	/// Every table column is stored as a string, flags and counts included (spill_enable holds a
	/// count). Readers have to parse these values.
	/// </summary>
	public string code;				//블럭 코드
	public string name;				//블럭 이름(영문)
	public string goal_enable;		//블럭 미션 가능 여부
	public string spill_enable;		//블럭 쏟아질 수 있는 최대 개수
	public string random_enable;	//블럭을 random으로 생성할 수 있는 여부
	public string fix_enable;		//블럭 변경 여부
	public string obstacle;			//장애물 여부
	public string delete_way;		//블럭 삭제 방식
	public string phase;			//단계별 생성 타입
	public string phase_code;		//단계별 생성되는 장애물 코드
	public string reiteration;		//이터레이션 여부
	public string create_enable;	//블럭 create 생성 여부
	public string set_enable;		//블럭 set 설정 여부
	public string is_blockFrame;	//블럭 프래임 그릴 것인지 여부

	//Combo DB InsertData
	public string iid_1;			//IID_1
	public string iid_2;			//IID_2
	public string iid_3;			//IID_3
	public string iid_4;			//IID_4
	public string iid_5;			//IID_5
	public string iid_6;			//IID_6
	public string iid_12;			//IID_12

	//Special Block DB InsertData
	public string is_surround;		//상,하,좌,우가 맞을 논 Normal DB 도 변경 여부 (Yes / No)
	/// <summary>
	/// dp_idx defaults to an empty string according to its own note.
	/// </summary>
	public string shuffle_enable;	//Shuffle시 사용 여부
	public string dp_idx;			//어느 장애물만 터치할 수 있다 도 색깔 연관 - 기본값 ""
    #endregion

	/// <summary>
	/// The Set and Reset methods come in pairs, and each Reset undoes its matching Set.
	/// </summary>
	public abstract void SetBlockData(CBlock block);		//Block Data Set
	public abstract void ResetBlockData();			//Block Data Reset
	public abstract void SetBlock(CBlock block);			//Block Set
	public abstract void ResetBlock();			//Block Reset
	/// <summary>
	/// SetPrefab binds a GameObject and its board position to this block.
	/// </summary>
	public abstract void SetPrefab(GameObject go, Vector3 pos); //Block Set
    public abstract void ResetAniComponent();   //Block Reset Ani Component - animation을 Block 에 넣을 필요는 없지만 혹시몰라서 Component 에 넣어서 사용
    public abstract void SetAniComponent(AniType anitype);     //Block Set Ani Component - Block 연출시 animation을 Block 에 넣을 필요는 없지만 혹시몰라서 넣어서 사용
    public abstract void PlayAnimation(AniType anitype, string name);         //Block Animation 연출

}
