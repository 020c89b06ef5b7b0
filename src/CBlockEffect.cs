/*
 * Runs the dragon effects on an 8x8 block board: it binds six dragon gauges, portraits, eggs and
 * launch points to scene objects, then runs frame-driven state machines that fly pooled fire
 * sprites from each dragon to block cells or to a boss cell. Each machine plays a burst animation
 * and then adds points to the hit blocks or damages the boss. Each state-machine method is meant
 * to be called once per frame until it returns true; status fields hold its progress, and HOTween
 * completion callbacks count down shared counters that gate the next step. The item, gauge and
 * feast sequences share the per-slot lists BlockPos, DelObj, TargetPos and m_Temp, so only one of
 * them should run at a time. It also switches blocks on two frame types between normal and
 * polluted forms and shows short-lived X markers.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// Plain class holding effect state for one board. Init must run before any other method, because
/// every other method indexes the arrays and lists it fills.
/// </summary>
public class CBlockEffect
{
	//드래곤
	GameObject[,] m_DragonProgress = null; //드래곤게이지 배열
	tk2dSprite[] m_DragonImg = null; //드래곤 문장 이미지
	GameObject[] m_Dragon = null; //드래곤 오브젝트
	GameObject[] m_DragonEgg = null; //드래곤알
	GameObject[] m_DragonPos = null; //드래곤 위치(공통)
	/// <summary>
	/// Duration in seconds of every fire and banner tween in this class, not a speed.
	/// </summary>
	float m_fDFireSpd = 0.5f; //드래곤 불꽃 날아가는 속도

	//드래곤스크롤
	tk2dSlicedSprite m_Sprite = null; //스크롤 백그라운드
	/// <summary>
	/// Step of DragonFireMove: 0 collect and launch, 1 wait for tweens, 2 burst, 3 timed wait, 4
	/// score and clear, 5 report done.
	/// </summary>
	int m_iDFStatus = 0; //스크롤 스테이트
	/// <summary>
	/// Elapsed-time accumulator shared by the timed wait step of StartItem_DragonFire,
	/// DragonFireMove and FeastTime.
	/// </summary>
	float m_fDFTime = 0; //스크롤 불꽃 날아가는 시간
	/// <summary>
	/// Summed again on every frame of a wait step, so it only tests whether any fire objects exist;
	/// it is zeroed when the wait ends.
	/// </summary>
	int m_iObjCnt = 0; //스크롤 오브젝트 갯수
	float m_fDist = 3f; //스크롤 배수
	/// <summary>
	/// Board cells (row, column) to be hit, one list per dragon slot. Block codes map to slots as
	/// 0101→0, 0102→1, 0103→2, 0106→3, 0104→4, 0105→5.
	/// </summary>
	List<Vector2>[] BlockPos = new List<Vector2>[6]; //드래곤종류별 위치 좌표
	Transform m_tParent = null; //스크롤 부모
	bool m_bisfirst = false; //스크롤 시작 여부
	/// <summary>
	/// Spawned fire transforms, parallel to BlockPos and TargetPos. Index i in all three lists
	/// refers to the same cell and sprite.
	/// </summary>
	List<Transform>[] DelObj = new List<Transform>[6]; //스크롤 삭제 할 오브젝트
	/// <summary>
	/// Local-space tween destinations, parallel to DelObj; see the 76-unit grid formula in the
	/// launch loops.
	/// </summary>
	List<Vector3>[] TargetPos = new List<Vector3>[6]; //스크롤 불꽃 도착 위치
	bool m_bisEnd = true; //스크롤 끝유무
	float Dist = 0; //스크롤 처음 위치에서 도착 지점까지의 거리
	/// <summary>
	/// Counts fire tweens still in flight. Launch loops increment it and EndDragonPro and
	/// EndFeastMove decrement it. Both DragonFireMove and FeastTime use it, which is why FeastTime
	/// zeroes it before launching.
	/// </summary>
	int m_iClearFlag = 0; //스크롤 클리어 플래그
	/// <summary>
	/// Maximum number of cells one full-gauge dragon hits. DragonFireMove sets it from the dragon's
	/// level: 3, 3, 4, 4 or 5 for levels 1 to 5.
	/// </summary>
	int m_iCnt = 0; //스크롤 최대 갯수(레벨에 따라 다름)
	/// <summary>
	/// Points each hit cell gets in DragonFireMove: 1, 2, 2, 3 or 3 for levels 1 to 5.
	/// </summary>
	int m_iPoint = 0; //스크롤 점수(레벨에 따라 다름)
	int Rnd = 0; //스크롤 지울 블록 랜덤처리
	/// <summary>
	/// Per-slot scratch list. DragonFireMove stores the slot's point value at index 0 in step 0 and
	/// reads it back when scoring in step 4.
	/// </summary>
	List<int>[] m_Temp = new List<int>[6];

	//드래곤스크롤 불꽃 풀
	Pool m_pDragonFire = null;
	/// <summary>
	/// Most recently spawned fire object; it is only a temporary and the lists keep the references.
	/// </summary>
	GameObject m_goDragonFire = null;

	//드래곤 연출
	int m_iFTStatus = 0; //드래곤 연출 스테이트
	bool m_bisEndFire = true; //드래곤 연출 끝유무
	bool m_bFeast = false; //연출 중? //Feasttime
	bool m_bisDark = false; //BlockManager 에서 관리
	Color m_color;
	/// <summary>
	/// Current background brightness on a 0-255 scale. FeastTime lowers it and restores it to 255
	/// when it finishes.
	/// </summary>
	float m_Alpha = 255f;
	/// <summary>
	/// Background material, looked up on first use. FeastTime sets it back to null at the end so
	/// the next run looks it up again.
	/// </summary>
	Material m_Mat;

	//feat
	int m_iFeastStatus = 0;
	float m_fFeastTime = 0f;
	GameObject m_goFesatTIme = null;

	//스크롤 불 연출
	int m_iSFstatus = 0; //스크롤 불 연출 스테이터스
	bool m_bisFire = false; //불 연출 끝유무
	/// <summary>
	/// In-flight fire tween counter for StartItem_DragonFire; EndFireMove decrements it.
	/// </summary>
	int m_iFireFlag = 0; //스크롤 불 연출 플래그


	//불꽃 연출
	List<int> m_LGoalBP = new List<int>(); //[ 불꽃 연출 ] 블록을 제거 할 곳

	bool m_bisFireEnd = true; //연출기다려라

	/// <summary>
	/// Step of both boss sequences: 0 launch toward the boss, 1 wait and despawn, 2 apply damage, 3
	/// report done. The two sequences share it, so they must not run at the same time.
	/// </summary>
	int m_iBMStatus = 0;
	/// <summary>
	/// Fire objects launched at the boss in the current boss sequence; they are despawned and the
	/// list is cleared once all of their tweens finish.
	/// </summary>
	List<GameObject> m_goBossFire = new List<GameObject>();
	/// <summary>
	/// In-flight boss fire tween counter; BossEffMoveEnd decrements it.
	/// </summary>
	int m_iBossFireFlag = 0;
	/// <summary>
	/// Scratch flag set when the current slot's block code is in CLEARID. It is reset after each
	/// slot so the next slot starts false.
	/// </summary>
	bool m_bisCreateFire = false;

	/// <summary>
	/// Spawned X marker objects, parallel to Mark_X_Time; index i in both lists refers to the same
	/// marker.
	/// </summary>
	List<GameObject> Mark_X = new List<GameObject>();
	/// <summary>
	/// Seconds each marker has been alive. UpdateMark_X_Time destroys a marker once this reaches
	/// 0.2.
	/// </summary>
	List<float> Mark_X_Time = new List<float> ();

	public CBlockEffect()
	{
	}
	~CBlockEffect()
	{

	}
	/// <summary>
	/// Allocates the 6-slot arrays and lists and resolves scene objects by name. Any missing object
	/// (for example Dragon_Progress1 without a Dragon_gauge01 child) throws here, so scene names
	/// and this loop must match.
	/// </summary>
	public void Init()
	{
		//드래곤 프로그래스
		m_DragonProgress = new GameObject[6,8];
		m_DragonImg = new tk2dSprite[6];
		m_Dragon = new GameObject[6];
		m_DragonEgg = new GameObject[6];
		m_DragonPos = new GameObject[6];

		//스크롤
		BlockPos = new List<Vector2>[6];
		DelObj = new List<Transform>[6];
		TargetPos = new List<Vector3>[6];
		m_Temp = new List<int>[6];

		// The lists must be allocated before any sequence calls Contains or Add on them.
		for(int i = 0; i < 6; i++)
		{
			BlockPos[i] = new List<Vector2>();
			DelObj[i] = new List<Transform>();
			TargetPos[i] = new List<Vector3>();
			m_Temp[i] = new List<int>();
		}

		// Every fire sprite in this class comes from this pool and is returned to it with DeSpawn.
		m_pDragonFire = MainPool.Pools.ObjPool["Dragon_Fire"];

		for(int i = 0; i < 6; i++)
		{
			for(int j = 0; j < 8; j++)
			{
				// Child names are built as "Dragon_gauge0" + (j+1), so only segments 1-9 fit this
				// pattern; the array holds 8.
				m_DragonProgress[i,j] = GameObject.Find("Dragon_Progress" + (i + 1)).transform.FindChild("Dragon_gauge0" + (j + 1)).gameObject;
			}

			m_Dragon[i] = GameObject.Find("Dragon_Pro" + (i + 1));
			m_DragonEgg[i] = GameObject.Find("Dragon" + (i + 1)).transform.FindChild("egg").gameObject;
			m_DragonPos[i] = GameObject.Find("Dragon" + (i + 1));
			m_DragonImg[i] = GameObject.Find("Dragon_Img"+(i + 1)).GetComponent<tk2dSprite>();
		}
	}

	/// <summary>
	/// Sets each slot's visuals from the player level at the start of a stage. An unlocked dragon
	/// shows its portrait, the next locked slot after the last unlocked one shows an egg, and later
	/// slots show nothing. All gauge segments are hidden first.
	/// </summary>
	public void InitCreate()
	{
		// Loaded from the server-backed manager when logged in, otherwise from local data, the
		// same split used for the player level.
		int DragonLv = 0;
		// Index of the highest unlocked slot seen so far in the loop. It starts at 0, so slot 1
		// still gets an egg when slot 0 is locked.
		int iDragonNum = 0;

		int PlayerLv = 0;

		if(NetworkManager.m_bisLogin) PlayerLv = GameDataManager.PTR.GetPlayerGameLevel();
		else PlayerLv = LocalDataManager.PTR.Data.GetLevel();

		for(int i = 0; i < 6; i++)
		{
			for(int j = 0; j < 8; j++)
			{
				m_DragonProgress[i,j].SetActive(false);
			}
			if(GameDataManager.PTR.GetDragonActiveUserLevel(i) <= PlayerLv)
			{
				iDragonNum = i;
				m_Dragon[i].SetActive(true);
				m_DragonEgg[i].SetActive(false);

				if(NetworkManager.m_bisLogin) DragonLv = GameDataManager.PTR.GetDragonCurrLevel(i);
				else DragonLv = LocalDataManager.PTR.Data.GetDragonLevel(i);

				switch(i)
				{
					case 0:
						// The portrait sprite name joins a colour with the dragon level, for
						// example slot 2 at level 3 gives "bg_yellow_face_3".
						m_DragonImg[i].SetSprite("bg_red_face_" + DragonLv);
						break;
					case 1 :
						m_DragonImg[i].SetSprite("bg_blue_face_" + DragonLv);
						break;
					case 2 :
						m_DragonImg[i].SetSprite("bg_yellow_face_" + DragonLv);
						break;
					case 3 :
						m_DragonImg[i].SetSprite("bg_orange_face_" + DragonLv);
						break;
					case 4 :
						m_DragonImg[i].SetSprite("bg_green_face_" + DragonLv);
						break;
					case 5 :
						m_DragonImg[i].SetSprite("bg_purple_face_" + DragonLv);
						break;
				}
			}
			else
			{
				// Egg rule traced: with slots 0 and 1 unlocked, iDragonNum is 1, so slot 2 passes
				// (2 <= 2) and shows an egg, while slots 3-5 fail and stay hidden.
				if(iDragonNum + 1 >= i)
				{
					m_Dragon[i].SetActive(false);
					m_DragonEgg[i].SetActive(true);
				}
				else
				{
					m_Dragon[i].SetActive(false);
					m_DragonEgg[i].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Item-triggered dragon fire: every unlocked dragon hits every cell of its colour that is in
	/// CLEARID, each cell getting 1 point. Call it every frame until it returns true. The
	/// "dragon_out" sound plays on every call, not once per sequence.
	/// </summary>
	public bool StartItem_DragonFire(NormalBlock[,] map, BlockFrame[,] cover)
	{
		int Point = 1;

		Vector3 TPos = Vector3.zero;
		float Dist = 0;
		string str = string.Empty;

		//펫소리
		SoundManager.PTR.PlayOnceSound("dragon_out");

		// The parent transform is looked up once and cached. Fire sprites are positioned in its
		// local space, with the dragon's world position written into localPosition.
		if(null == m_tParent)
			m_tParent = GameObject.Find("UseDragonFire").transform;

		if(m_iSFstatus == 0) //초기화
		{
			m_iFireFlag = 0;
			for(int iRow = 0; iRow < 8; ++iRow)
			{
				for(int iCol = 0; iCol < 8; ++iCol)
				{
					// A cell is taken when its code equals a CLEARID entry, its wrap block code
					// does not contain "070" and its cover code is not "0004". The Contains check
					// stops a cell from being added twice when CLEARID holds repeats.
					for(int i = 0; i < GameDataManager.PTR.CLEARID.Count; i++)
					{
						if(map[iRow,iCol].code == GameDataManager.PTR.CLEARID[i] && !map[iRow,iCol].m_WrapBlock.code.Contains("070") && !cover[iRow,iCol].code.Equals("0004"))
						{
							switch(map[iRow,iCol].code)
							{
							case "0101" :
                                if(!BlockPos[0].Contains(new Vector2(iRow,iCol)))
                                    BlockPos[0].Add(new Vector2(iRow,iCol));
								break;
							case "0102" :
                                if(!BlockPos[1].Contains(new Vector2(iRow,iCol)))
                                    BlockPos[1].Add(new Vector2(iRow,iCol));
								break;
							case "0103" :
                                if(!BlockPos[2].Contains(new Vector2(iRow,iCol)))
                                    BlockPos[2].Add(new Vector2(iRow,iCol));
								break;
							case "0104" :
                                if(!BlockPos[4].Contains(new Vector2(iRow,iCol)))
                                    BlockPos[4].Add(new Vector2(iRow,iCol));
								break;
							case "0105" :
                                if(!BlockPos[5].Contains(new Vector2(iRow,iCol)))
                                    BlockPos[5].Add(new Vector2(iRow,iCol));
								break;
							case "0106" :
                                if(!BlockPos[3].Contains(new Vector2(iRow,iCol)))
                                    BlockPos[3].Add(new Vector2(iRow,iCol));
								break;
							}
						}
					}
				}
			}

			for(int j = 0; j < 6; j++)
			{
				// Slots with no matching cells are skipped. The str chosen below is the fire clip
				// for slot j.
				if(BlockPos[j].Count <= 0)continue;
				switch(j)
				{
				case 0:
					str = "e_reddragon_fire";
					break;
				case 1:
					str = "e_bluedragon_fire";
					break;
				case 2:
					str = "e_yellowdragon_fire";
					break;
				case 3:
					str = "e_orangedragon_fire";
					break;
				case 4:
					str = "e_greendragon_fire";
					break;
				case 5:
					str = "e_puppledragon_fire";
					break;
				}

				// The unlock check is the same one IsFeastDragonActive performs. The second loop
				// below repeats it so that tweens are only started for slots that got sprites
				// here.
				if(NetworkManager.m_bisLogin)
				{
					if(GameDataManager.PTR.GetDragonActiveUserLevel(j) <= GameDataManager.PTR.GetPlayerGameLevel())
					{
						for(int i = 0; i < BlockPos[j].Count; i++)
						{
							m_goDragonFire = m_pDragonFire.Spawn(m_tParent);
							m_goDragonFire.transform.localPosition = new Vector3(m_DragonPos[j].transform.position.x,m_DragonPos[j].transform.position.y,-70f);

							// Targets sit on a 76-unit grid from Const.BLOCK_BPOS, x growing with
							// row and y falling with column. For example cell (2,3) lands at
							// BPOS.x+152, BPOS.y-228, z -70.
							TPos = new Vector3(Const.BLOCK_BPOS.x + (76f * BlockPos[j][i].x),Const.BLOCK_BPOS.y - (76f * BlockPos[j][i].y),-70f);
							// The angle is the arccos of the dot product between the world left
							// vector and the unit direction to the target, so it ranges from 0 to
							// 180 degrees. A target straight to the left gives 0, one straight to
							// the right gives 180.
							Dist = Mathf.Acos(Vector3.Dot(Vector3.left,Vector3.Normalize(TPos - m_goDragonFire.transform.localPosition))) * Mathf.Rad2Deg;
							m_goDragonFire.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-Dist));

							// Pooled objects are reused, so scale and sprite scale are reset here
							// from the enlarged burst size set in a later step.
							m_goDragonFire.transform.localScale = Vector3.one;

							tk2dSprite sprite = m_goDragonFire.GetComponent<tk2dSprite>();
							sprite.scale = new Vector3(1,1,1);
							tk2dSpriteAnimator ani = m_goDragonFire.GetComponent<tk2dSpriteAnimator>();
							ani.Play(str);

							// TargetPos and DelObj are appended in the same order as BlockPos, so
							// index i matches across the three lists in later steps.
							TargetPos[j].Add(TPos);
							DelObj[j].Add(m_goDragonFire.transform);

							// One count per sprite; each EndFireMove callback subtracts one, and
							// step 1 waits for the count to fall back to zero.
							m_iFireFlag++;
						}
					}
				}
				else
				{
					if(LocalDataManager.PTR.Data.GetNewDragon(j) == DRAGON.ACTIVE)
					{
						for(int i = 0; i < BlockPos[j].Count; i++)
						{
							m_goDragonFire = m_pDragonFire.Spawn(m_tParent);
							m_goDragonFire.transform.localPosition = new Vector3(m_DragonPos[j].transform.position.x,m_DragonPos[j].transform.position.y,-70f);

							TPos = new Vector3(Const.BLOCK_BPOS.x + (76f * BlockPos[j][i].x),Const.BLOCK_BPOS.y - (76f * BlockPos[j][i].y),-70f);
							Dist = Mathf.Acos(Vector3.Dot(Vector3.left,Vector3.Normalize(TPos - m_goDragonFire.transform.localPosition))) * Mathf.Rad2Deg;
							m_goDragonFire.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-Dist));

							m_goDragonFire.transform.localScale = Vector3.one;

							tk2dSprite sprite = m_goDragonFire.GetComponent<tk2dSprite>();
							sprite.scale = new Vector3(1,1,1);
							tk2dSpriteAnimator ani = m_goDragonFire.GetComponent<tk2dSpriteAnimator>();
							ani.Play(str);

							TargetPos[j].Add(TPos);
							DelObj[j].Add(m_goDragonFire.transform);

							m_iFireFlag++;
						}
					}
				}
			}

			// Tweens are started after all sprites are spawned, each moving one sprite to its cell
			// over m_fDFireSpd seconds.
			for(int j = 0; j < 6; j++)
			{
				if(NetworkManager.m_bisLogin)
				{
					if(GameDataManager.PTR.GetDragonActiveUserLevel(j) <= GameDataManager.PTR.GetPlayerGameLevel())
					{
						for(int i = 0; i < BlockPos[j].Count;i++)
						{
							HOTween.To(DelObj[j][i].transform,m_fDFireSpd,new TweenParms().Prop("localPosition",TargetPos[j][i]).Ease(EaseType.EaseOutCirc).OnComplete(EndFireMove));
						}
					}
				}
				else
				{
					if(LocalDataManager.PTR.Data.GetNewDragon(j) == DRAGON.ACTIVE)
					{
						for(int i = 0; i < BlockPos[j].Count;i++)
						{
							HOTween.To(DelObj[j][i].transform,m_fDFireSpd,new TweenParms().Prop("localPosition",TargetPos[j][i]).Ease(EaseType.EaseOutCirc).OnComplete(EndFireMove));
						}
					}
				}
			}

			m_iSFstatus = 1;
		}

		// Advances only after every fire tween has completed; with zero sprites it advances on the
		// same call.
		if(m_iSFstatus == 1 && m_iFireFlag <= 0)
		{
			m_iFireFlag = 0;
			m_iSFstatus = 2;
		}

		// Every spawned sprite switches to its slot's burst clip and grows to 2.3x scale.
		if(m_iSFstatus == 2)
		{
			for(int j = 0; j < 6; j++)
			{
				switch(j)
				{
				case 0:
					str = "e_reddragon_bomb";
					break;
				case 1:
					str = "e_bluedragon_bomb";
					break;
				case 2:
					str = "e_yellowdragon_bomb";
					break;
				case 3:
					str = "e_orangedragon_bomb";
					break;
				case 4:
					str = "e_greendragon_bomb";
					break;
				case 5:
					str = "e_puppledragon_bomb";
					break;
				}
				for(int i = 0; i < DelObj[j].Count; i++)
				{
					tk2dSprite sprite = DelObj[j][i].GetComponent<tk2dSprite>();
					sprite.scale = new Vector3(2.3f,2.3f,1);
					tk2dSpriteAnimator ani = DelObj[j][i].GetComponent<tk2dSpriteAnimator>();
					ani.Play(str);
				}
			}

			m_iSFstatus = 3;
		}

		// Waits just over 0.51 s if any sprites exist. With none it jumps straight to step 5,
		// skipping scoring.
		if(m_iSFstatus == 3)
		{
			for(int i = 0; i < 6; i++)
				m_iObjCnt += DelObj[i].Count;

			if(m_iObjCnt > 0)
			{
				m_fDFTime += Time.deltaTime;
				
				if(m_fDFTime > 0.51f)
				{
					m_iSFstatus = 4;
					m_fDFTime = 0;
					m_iObjCnt = 0;
				}
			}
			else m_iSFstatus = 5;
		}

		// Each hit cell gets Point (1) via AddPoint, every sprite goes back to the pool, and all
		// four per-slot lists are emptied for the next sequence.
		if(m_iSFstatus == 4)
		{
			for(int j = 0; j < 6; j++)
			{
				if(NetworkManager.m_bisLogin)
				{
					if(GameDataManager.PTR.GetDragonActiveUserLevel(j) <= GameDataManager.PTR.GetPlayerGameLevel())
					{
						for(int i = 0; i < BlockPos[j].Count; i++)
						{
							m_pDragonFire.DeSpawn(DelObj[j][i].gameObject);
							map[(int)BlockPos[j][i].x,(int)BlockPos[j][i].y].AddPoint(Point);
						}

						BlockPos[j].Clear();
						DelObj[j].Clear();
						TargetPos[j].Clear();
						m_Temp[j].Clear();
					}
				}
				else
				{
					if(LocalDataManager.PTR.Data.GetNewDragon(j) == DRAGON.ACTIVE)
					{
						for(int i = 0; i < BlockPos[j].Count; i++)
						{
							m_pDragonFire.DeSpawn(DelObj[j][i].gameObject);
							map[(int)BlockPos[j][i].x,(int)BlockPos[j][i].y].AddPoint(Point);
						}
						BlockPos[j].Clear();
						DelObj[j].Clear();
						TargetPos[j].Clear();
						m_Temp[j].Clear();
					}
				}
			}

			// m_iSFstatus goes from 4 to 5, so the completion check below runs on this same call.
			m_bisFire = false;
			m_bisFireEnd = true;
			m_iSFstatus++;
		}

		// Resets to 0 so the next call starts a fresh sequence.
		if(m_iSFstatus == 5)
		{
			m_iSFstatus = 0;
			return true;
		}
		return false;
	}

	/// <summary>
	/// HOTween completion callback for StartItem_DragonFire; one call per finished fire tween.
	/// </summary>
	private void EndFireMove()
	{
		m_iFireFlag--;
	}

	/// <summary>
	/// Turns on gauge segments 0 to m_DragonGauge[i]-1 for each slot, so a gauge of 3 lights
	/// segments 1-3. It never hides segments, and a gauge above 8 would index past the array.
	/// </summary>
	public void SetDragonProgress()
	{
		for(int i = 0; i < 6; i++)
		{
			for(int j = 0; j < PlayerManager.PTR.m_DragonGauge[i]; j++)
			{
				m_DragonProgress[i,j].SetActive(true);
			}
		}

	}
	
	/// <summary>
	/// Only slots whose gauge equals dragon_Max are reset to 0 and hidden; partial gauges stay as
	/// they are.
	/// </summary>
	public void ResetDragonProgress()
	{
		for(int i = 0; i < 6; i++)
		{
			if(PlayerManager.PTR.m_DragonGauge[i] == (int)eDragonGauge.dragon_Max)
			{
				PlayerManager.PTR.m_DragonGauge[i] = 0;

				for(int j = 0; j < (int)eDragonGauge.dragon_Max; j++)
				{
					m_DragonProgress[i,j].SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Sets every slot's gauge to 0 and hides its segments, whatever the gauge value was.
	/// </summary>
	public void ResetAllDragonProgress()
	{
		for(int i = 0; i < 6; i++)
		{
			PlayerManager.PTR.m_DragonGauge[i] = 0;
		
			for(int j = 0; j < (int)eDragonGauge.dragon_Max; j++)
			{
				m_DragonProgress[i,j].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Gauge-triggered dragon fire: each unlocked dragon with a full gauge hits up to m_iCnt random
	/// cells of its colour for m_iPoint points each, both set by the dragon's level. Call it every
	/// frame until it returns true.
	/// </summary>
	public bool DragonFireMove(NormalBlock[,] map, BlockFrame[,] cover)
	{
		string str = string.Empty;
		Vector3 TPos = Vector3.zero;
		float Dist = 0f;

		if(null == m_tParent)
			m_tParent = GameObject.Find("UseDragonFire").transform;

		if(m_iDFStatus == 0)
		{
			for(int iRow = 0; iRow < 8; ++iRow)
			{
				for(int iCol = 0; iCol < 8; ++iCol)
				{
					// A cell is taken when its code is in CLEARID and its wrap code is not "0701".
					// The slot must be unlocked, its gauge full, and the cover code "-1".
					if(GameDataManager.PTR.CLEARID.Contains(map[iRow,iCol].code) && !map[iRow,iCol].m_WrapBlock.code.Equals("0701"))
					{
						switch(map[iRow,iCol].code)
						{
						case "0101" :
							if(NetworkManager.m_bisLogin)
							{
								if(GameDataManager.PTR.GetDragonActiveUserLevel(0) <= GameDataManager.PTR.GetPlayerGameLevel() && 
								   PlayerManager.PTR.m_DragonGauge[0] == (int)eDragonGauge.dragon_Max && 
								   !BlockPos[0].Contains(new Vector2(iRow,iCol)) && cover[iRow,iCol].code.Equals("-1"))
                                    BlockPos[0].Add(new Vector2(iRow,iCol));
							}
							else
							{
								if(LocalDataManager.PTR.Data.GetNewDragon(0) == DRAGON.ACTIVE && 
								   PlayerManager.PTR.m_DragonGauge[0] == (int)eDragonGauge.dragon_Max && 
								   !BlockPos[0].Contains(new Vector2(iRow,iCol)) && cover[iRow,iCol].code.Equals("-1"))
                                    BlockPos[0].Add(new Vector2(iRow,iCol));
							}
							break;
						case "0102" :
							if(NetworkManager.m_bisLogin)
							{
								if(GameDataManager.PTR.GetDragonActiveUserLevel(1) <= GameDataManager.PTR.GetPlayerGameLevel() && 
								   PlayerManager.PTR.m_DragonGauge[1] == (int)eDragonGauge.dragon_Max && 
								   !BlockPos[1].Contains(new Vector2(iRow,iCol)) && cover[iRow,iCol].code.Equals("-1"))
                                    BlockPos[1].Add(new Vector2(iRow,iCol));
							}
							else
							{
								if(LocalDataManager.PTR.Data.GetNewDragon(1) == DRAGON.ACTIVE && 
								   PlayerManager.PTR.m_DragonGauge[1] == (int)eDragonGauge.dragon_Max && 
								   !BlockPos[1].Contains(new Vector2(iRow,iCol)) && cover[iRow,iCol].code.Equals("-1"))
                                    BlockPos[1].Add(new Vector2(iRow,iCol));
							}
							break;
						case "0103" :
							if(NetworkManager.m_bisLogin)
							{
								if(GameDataManager.PTR.GetDragonActiveUserLevel(2) <= GameDataManager.PTR.GetPlayerGameLevel() && 
								   PlayerManager.PTR.m_DragonGauge[2] == (int)eDragonGauge.dragon_Max && 
								   !BlockPos[2].Contains(new Vector2(iRow,iCol)) && cover[iRow,iCol].code.Equals("-1"))
                                    BlockPos[2].Add(new Vector2(iRow,iCol));
							}
							else
							{
								if(LocalDataManager.PTR.Data.GetNewDragon(2) == DRAGON.ACTIVE && 
								   PlayerManager.PTR.m_DragonGauge[2] == (int)eDragonGauge.dragon_Max && 
								   !BlockPos[2].Contains(new Vector2(iRow,iCol)) && cover[iRow,iCol].code.Equals("-1"))
                                    BlockPos[2].Add(new Vector2(iRow,iCol));
							}
							break;
						case "0104" :
							if(NetworkManager.m_bisLogin)
							{
								if(GameDataManager.PTR.GetDragonActiveUserLevel(4) <= GameDataManager.PTR.GetPlayerGameLevel() && 
								   PlayerManager.PTR.m_DragonGauge[4] == (int)eDragonGauge.dragon_Max && 
								   !BlockPos[4].Contains(new Vector2(iRow,iCol)) && cover[iRow,iCol].code.Equals("-1"))
                                    BlockPos[4].Add(new Vector2(iRow,iCol));
							}
							else
							{
								if(LocalDataManager.PTR.Data.GetNewDragon(4) == DRAGON.ACTIVE && 
								   PlayerManager.PTR.m_DragonGauge[4] == (int)eDragonGauge.dragon_Max && 
								   !BlockPos[4].Contains(new Vector2(iRow,iCol)) && cover[iRow,iCol].code.Equals("-1"))
                                    BlockPos[4].Add(new Vector2(iRow,iCol));
							}
							break;
						case "0105" :
							if(NetworkManager.m_bisLogin)
							{
								if(GameDataManager.PTR.GetDragonActiveUserLevel(5) <= GameDataManager.PTR.GetPlayerGameLevel() && 
								   PlayerManager.PTR.m_DragonGauge[5] == (int)eDragonGauge.dragon_Max && 
								   !BlockPos[5].Contains(new Vector2(iRow,iCol)) && cover[iRow,iCol].code.Equals("-1"))
                                    BlockPos[5].Add(new Vector2(iRow,iCol));
							}
							else
							{
								if(LocalDataManager.PTR.Data.GetNewDragon(5) == DRAGON.ACTIVE && 
								   PlayerManager.PTR.m_DragonGauge[5] == (int)eDragonGauge.dragon_Max && 
								   !BlockPos[5].Contains(new Vector2(iRow,iCol)) && cover[iRow,iCol].code.Equals("-1"))
                                    BlockPos[5].Add(new Vector2(iRow,iCol));
							}
							break;
						case "0106" :
							if(NetworkManager.m_bisLogin)
							{
								if(GameDataManager.PTR.GetDragonActiveUserLevel(3) <= GameDataManager.PTR.GetPlayerGameLevel() && 
								   PlayerManager.PTR.m_DragonGauge[3] == (int)eDragonGauge.dragon_Max && 
								   !BlockPos[3].Contains(new Vector2(iRow,iCol)) && cover[iRow,iCol].code.Equals("-1"))
                                    BlockPos[3].Add(new Vector2(iRow,iCol));
							}
							else
							{
								if(LocalDataManager.PTR.Data.GetNewDragon(3) == DRAGON.ACTIVE && 
								   PlayerManager.PTR.m_DragonGauge[3] == (int)eDragonGauge.dragon_Max && 
								   !BlockPos[3].Contains(new Vector2(iRow,iCol)) && cover[iRow,iCol].code.Equals("-1"))
                                    BlockPos[3].Add(new Vector2(iRow,iCol));
							}
							break;
						}
					}
				}
			}

			for(int i = 0; i < 6; i++)
			{
				// Slots whose gauge is not full lose any collected cells here, so the later steps
				// skip them.
				if(PlayerManager.PTR.m_DragonGauge[i] != (int)eDragonGauge.dragon_Max)
				{
					BlockPos[i].Clear();
				}
				else if(PlayerManager.PTR.m_DragonGauge[i] == (int)eDragonGauge.dragon_Max)
				{
					// The level always comes from GameDataManager here, even when not logged in. A
					// level outside 1-5 keeps the previous m_iCnt and m_iPoint, which the end of
					// the sequence sets back to 0.
					switch(GameDataManager.PTR.GetDragonCurrLevel(i))
					{
					case 1 :
						m_iCnt = 3;
						m_iPoint = 1;
						break;
					case 2 :
						m_iCnt = 3;
						m_iPoint = 2;
						break;
					case 3 :
						m_iCnt = 4;
						m_iPoint = 2;
						break;
					case 4 :
						m_iCnt = 4;
						m_iPoint = 3;
						break;
					case 5 :
						m_iCnt = 5;
						m_iPoint = 3;
						break;
					}
					m_Temp[i].Clear();
					// The point value is stored per slot because m_iPoint is overwritten by each
					// later full slot in this same loop.
					m_Temp[i].Add(m_iPoint);

					switch(i)
					{
					case 0:
						str = "e_reddragon_fire";
						break;
					case 1:
						str = "e_bluedragon_fire";
						break;
					case 2:
						str = "e_yellowdragon_fire";
						break;
					case 3:
						str = "e_orangedragon_fire";
						break;
					case 4:
						str = "e_greendragon_fire";
						break;
					case 5:
						str = "e_puppledragon_fire";
						break;
					}
					// Random cells are removed until m_iCnt remain. For example 7 red cells at
					// level 3 (m_iCnt 4) lose 3 random entries, and 2 cells would be left
					// untouched.
					while(BlockPos[i].Count > m_iCnt)
					{
						Rnd = Random.Range(0,BlockPos[i].Count);
						BlockPos[i].RemoveAt(Rnd);
					}

					for(int j = 0; j < BlockPos[i].Count; j++)
					{
						m_goDragonFire = m_pDragonFire.Spawn(m_tParent);
						m_goDragonFire.transform.localPosition = new Vector3(m_DragonPos[i].transform.position.x,m_DragonPos[i].transform.position.y,-70f);

						TPos = new Vector3(Const.BLOCK_BPOS.x + (76f * BlockPos[i][j].x),Const.BLOCK_BPOS.y - (76f * BlockPos[i][j].y),-70f);
						Dist = Mathf.Acos(Vector3.Dot(Vector3.left,Vector3.Normalize(TPos - m_goDragonFire.transform.localPosition))) * Mathf.Rad2Deg;
						m_goDragonFire.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-Dist));
						
						m_goDragonFire.transform.localScale = Vector3.one;

						tk2dSprite sprite = m_goDragonFire.GetComponent<tk2dSprite>();
						sprite.scale = new Vector3(1,1,1);
						tk2dSpriteAnimator ani = m_goDragonFire.GetComponent<tk2dSpriteAnimator>();
						ani.Play(str);

						TargetPos[i].Add(TPos);
						DelObj[i].Add(m_goDragonFire.transform);

						// One count per sprite; EndDragonPro subtracts one as each tween finishes.
						m_iClearFlag++;
					}
				}
			}

			for(int i = 0; i < 6; i++)
			{
				if(PlayerManager.PTR.m_DragonGauge[i] == (int)eDragonGauge.dragon_Max)
				{
					for(int j = 0; j < BlockPos[i].Count;j++)
					{
						// The sound plays once per launched sprite, not once per slot.
						SoundManager.PTR.PlayOnceSound("dragon_out");
						HOTween.To(DelObj[i][j].transform,m_fDFireSpd,new TweenParms().Prop("localPosition",TargetPos[i][j]).Ease(EaseType.EaseOutCirc).OnComplete(EndDragonPro));
					}
				}
			}

			m_iDFStatus = 1;
		}

		// With no sprites launched the counter is already 0 and the sequence moves on at once.
		if(m_iDFStatus == 1 && m_iClearFlag <= 0)
		{
			m_iClearFlag = 0;
			m_iDFStatus = 2;
		}

		// Every sprite in DelObj switches to its burst clip and grows to 2.3x scale.
		if(m_iDFStatus == 2)
		{
			for(int i = 0; i < 6; i++)
			{
				if(PlayerManager.PTR.m_DragonGauge[i] == (int)eDragonGauge.dragon_Max)
				{
					switch(i)
					{
					case 0:
						str = "e_reddragon_bomb";
						break;
					case 1:
						str = "e_bluedragon_bomb";
						break;
					case 2:
						str = "e_yellowdragon_bomb";
						break;
					case 3:
						str = "e_orangedragon_bomb";
						break;
					case 4:
						str = "e_greendragon_bomb";
						break;
					case 5:
						str = "e_puppledragon_bomb";
						break;
					}
				}

				for(int j = 0; j < DelObj[i].Count; j++)
				{
					tk2dSprite sprite = DelObj[i][j].GetComponent<tk2dSprite>();
					sprite.scale = new Vector3(2.3f,2.3f,1);
					tk2dSpriteAnimator ani = DelObj[i][j].GetComponent<tk2dSpriteAnimator>();
					ani.Play(str);
				}
			}

			m_iDFStatus = 3;
		}

		// Waits just over 0.51 s when sprites exist; with none it goes straight to step 4, which
		// still runs the cleanup.
		if(m_iDFStatus == 3)
		{
			for(int i = 0; i < 6; i++)
				m_iObjCnt += DelObj[i].Count;

			if(m_iObjCnt > 0)
			{
				m_fDFTime += Time.deltaTime;
				
				if(m_fDFTime > 0.51f)
				{
					m_iDFStatus = 4;
					m_fDFTime = 0;
					m_iObjCnt = 0;
				}
			}
			else m_iDFStatus = 4;
		}

		// Each cell left in BlockPos gets its slot's stored points, and sprites of full-gauge
		// slots are despawned. Every slot's lists are then cleared whether or not it fired.
		if(m_iDFStatus == 4)
		{
			for(int i = 0; i < 6; i++)
			{
				for(int j = 0; j < BlockPos[i].Count; j++)
				{
					// m_Temp[i][0] is the point value stored for this dragon in step 0.
					map[(int)BlockPos[i][j].x,(int)BlockPos[i][j].y].AddPoint(m_Temp[i][0]);
				}

				if(PlayerManager.PTR.m_DragonGauge[i] == (int)eDragonGauge.dragon_Max)
				{
					for(int j = 0; j < DelObj[i].Count; j++)
					{
						m_pDragonFire.DeSpawn(DelObj[i][j].gameObject);
					}
				}
				
				BlockPos[i].Clear();
				DelObj[i].Clear();
				TargetPos[i].Clear();
				m_Temp[i].Clear();
			}
            // The per-level values are zeroed so a later level outside 1-5 does not reuse them.
            m_iCnt = 0;
            m_iPoint = 0;
			m_bisfirst = false;
			m_bisEnd = true;
			m_iDFStatus = 5;
		}

		if(m_iDFStatus == 5)
		{
			m_iDFStatus = 0;
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// HOTween completion callback for DragonFireMove's fire tweens.
	/// </summary>
	private void EndDragonPro()
	{
		m_iClearFlag--;
	}

	/// <summary>
	/// Plays the feast banner. It loads the prefab and slides it in from y 800 to 0, holds it for
	/// one second, slides it back out, then destroys it. Call it every frame until it returns true.
	/// During steps 1 and 4 the calls do nothing while the tweens run.
	/// </summary>
	public bool FeastTime_Effect()
	{
		//feastImg
		if(m_iFeastStatus == 0)
		{
			// A new instance is made on each run and destroyed in step 5, so the banner does not
			// persist between feasts.
			GameObject obj = Resources.Load("Prefab/UI/Feast_Img") as GameObject;
			m_goFesatTIme = Object.Instantiate(obj,Vector3.zero,Quaternion.identity) as GameObject;
			m_goFesatTIme.transform.localPosition = new Vector3(0,800,-100);
			HOTween.To(m_goFesatTIme.transform,m_fDFireSpd,new TweenParms().Prop("localPosition",new Vector3(0,0,-100)).Ease(EaseType.EaseOutCirc).OnComplete(FirstEnd));
			m_iFeastStatus++;
			SoundManager.PTR.PlayOnceSound("feast_time");
		}
		if(m_iFeastStatus == 2)
		{
			// Hold time: the banner stays in place once more than 1.0 s of frame time has piled
			// up.
			m_fFeastTime += Time.deltaTime;
			if(m_fFeastTime > 1.0f)
			{
				m_fFeastTime = 0;
				m_iFeastStatus = 3;
			}
		}
		if(m_iFeastStatus == 3)
		{
			HOTween.To(m_goFesatTIme.transform,m_fDFireSpd,new TweenParms().Prop("localPosition",new Vector3(0,800,-100)).Ease(EaseType.EaseInCirc).OnComplete(SecondEnd));
			m_iFeastStatus++;
		}
		if(m_iFeastStatus == 5)
		{
			m_iFeastStatus = 0;
			Object.Destroy(m_goFesatTIme);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Completion of the slide-in tween; it moves the banner from its waiting step to the hold
	/// step.
	/// </summary>
	private void FirstEnd()
	{
		m_iFeastStatus = 2;
	}
	/// <summary>
	/// Completion of the slide-out tween; it lets the next FeastTime_Effect call destroy the banner
	/// and return true.
	/// </summary>
	private void SecondEnd()
	{
		m_iFeastStatus = 5;
	}

	/// <summary>
	/// Feast sequence: it darkens the background, fires at every cell of each unlocked dragon's
	/// colour with no gauge or count limit, gives each hit cell 9 points and clears the shared
	/// flags. Call it every frame until it returns true. The background stays dark until
	/// EndFeastTime restores it.
	/// </summary>
	public bool FeastTime(NormalBlock[,] map, BlockFrame[,] cover)
	{
		int Point = 9;
		Vector3 TPos = Vector3.zero;
		float Dist = 0;
		string str = string.Empty;
		

		if(null == m_tParent)
			m_tParent = GameObject.Find("UseDragonFire").transform;

		if(null == m_Mat)
			m_Mat = GameObject.Find("BG_Img").GetComponent<MeshRenderer>().material;

		// Brightness drops by 300 per second from 255. Once it falls below 128 (about 0.42 s) the
		// next step begins, leaving grey near 0.5 on all three channels.
		if(m_iFTStatus == 0) //BG 어둡게 하기
		{
			if(m_Alpha < 128f)
				m_iFTStatus = 1;
			else
				m_Alpha -= Time.deltaTime * 300;
			m_Mat.color = new Color(m_Alpha/255f,m_Alpha/255f,m_Alpha/255f,1f);
		}

		if(m_iFTStatus == 1)
		{
			// Zeroed first because DragonFireMove shares this counter.
			m_iClearFlag = 0;
			for(int iRow = 0; iRow < 8; ++iRow)
			{
				for(int iCol = 0; iCol < 8; ++iCol)
				{
					for(int i = 0; i < GameDataManager.PTR.CLEARID.Count; i++)
					{
						// Same selection as the gauge sequence minus the gauge check: the code is
						// in CLEARID, the wrap code is not "0701", the slot is unlocked and the
						// cover code is "-1". Cells are added once per matching CLEARID entry, and
						// Contains removes repeats.
						if(map[iRow,iCol].code == GameDataManager.PTR.CLEARID[i] && !map[iRow,iCol].m_WrapBlock.code.Equals("0701"))
						{
							switch(map[iRow,iCol].code)
							{
							case "0101" :
								if(NetworkManager.m_bisLogin)
								{
									if(GameDataManager.PTR.GetDragonActiveUserLevel(0) <= GameDataManager.PTR.GetPlayerGameLevel() && 
									   !BlockPos[0].Contains(new Vector2(iRow,iCol)) &&
									   cover[iRow,iCol].code.Equals("-1"))
                                        BlockPos[0].Add(new Vector2(iRow,iCol));
								}
								else
								{
									if(LocalDataManager.PTR.Data.GetNewDragon(0) == DRAGON.ACTIVE && 
									   !BlockPos[0].Contains(new Vector2(iRow,iCol)) &&
									   cover[iRow,iCol].code.Equals("-1"))
                                        BlockPos[0].Add(new Vector2(iRow,iCol));
								}
								break;
							case "0102" :
								if(NetworkManager.m_bisLogin)
								{
									if(GameDataManager.PTR.GetDragonActiveUserLevel(1) <= GameDataManager.PTR.GetPlayerGameLevel() && 
									   !BlockPos[1].Contains(new Vector2(iRow,iCol)) &&
									   cover[iRow,iCol].code.Equals("-1"))
                                        BlockPos[1].Add(new Vector2(iRow,iCol));
								}
								else
								{
									if(LocalDataManager.PTR.Data.GetNewDragon(1) == DRAGON.ACTIVE && 
									   !BlockPos[1].Contains(new Vector2(iRow,iCol)) &&
									   cover[iRow,iCol].code.Equals("-1"))
                                        BlockPos[1].Add(new Vector2(iRow,iCol));
								}
								break;
							case "0103" :
								if(NetworkManager.m_bisLogin)
								{
									if(GameDataManager.PTR.GetDragonActiveUserLevel(2) <= GameDataManager.PTR.GetPlayerGameLevel() && 
									   !BlockPos[2].Contains(new Vector2(iRow,iCol)) &&
									   cover[iRow,iCol].code.Equals("-1"))
                                        BlockPos[2].Add(new Vector2(iRow,iCol));
								}
								else
								{
									if(LocalDataManager.PTR.Data.GetNewDragon(2) == DRAGON.ACTIVE && 
									   !BlockPos[2].Contains(new Vector2(iRow,iCol)) &&
									   cover[iRow,iCol].code.Equals("-1"))
                                        BlockPos[2].Add(new Vector2(iRow,iCol));
								}
								break;

							case "0104" :
								if(NetworkManager.m_bisLogin)
								{
									if(GameDataManager.PTR.GetDragonActiveUserLevel(4) <= GameDataManager.PTR.GetPlayerGameLevel() &&
									   !BlockPos[4].Contains(new Vector2(iRow,iCol)) &&
									   cover[iRow,iCol].code.Equals("-1"))
                                        BlockPos[4].Add(new Vector2(iRow,iCol));
								}
								else
								{
									if(LocalDataManager.PTR.Data.GetNewDragon(4) == DRAGON.ACTIVE &&
									   !BlockPos[4].Contains(new Vector2(iRow,iCol)) &&
									   cover[iRow,iCol].code.Equals("-1"))
                                        BlockPos[4].Add(new Vector2(iRow,iCol));
								}
								break;
							case "0105" :
								if(NetworkManager.m_bisLogin)
								{
									if(GameDataManager.PTR.GetDragonActiveUserLevel(5) <= GameDataManager.PTR.GetPlayerGameLevel() && 
									   !BlockPos[5].Contains(new Vector2(iRow,iCol)) &&
									   cover[iRow,iCol].code.Equals("-1"))
                                        BlockPos[5].Add(new Vector2(iRow,iCol));
								}
								else
								{
									if(LocalDataManager.PTR.Data.GetNewDragon(5) == DRAGON.ACTIVE && 
									   !BlockPos[5].Contains(new Vector2(iRow,iCol)) && 
									   cover[iRow,iCol].code.Equals("-1"))
                                        BlockPos[5].Add(new Vector2(iRow,iCol));
								}
								break;
							case "0106" :
								if(NetworkManager.m_bisLogin)
								{
									if(GameDataManager.PTR.GetDragonActiveUserLevel(3) <= GameDataManager.PTR.GetPlayerGameLevel() && 
									   !BlockPos[3].Contains(new Vector2(iRow,iCol)) &&
									   cover[iRow,iCol].code.Equals("-1"))
                                        BlockPos[3].Add(new Vector2(iRow,iCol));
								}
								else
								{
									if(LocalDataManager.PTR.Data.GetNewDragon(3) == DRAGON.ACTIVE && 
									   !BlockPos[3].Contains(new Vector2(iRow,iCol)) &&
									   cover[iRow,iCol].code.Equals("-1"))
                                        BlockPos[3].Add(new Vector2(iRow,iCol));
								}
								break;
							}
						}
					}
				}
			}

			for(int j = 0; j < 6; j++)
			{
				switch(j)
				{
				case 0 :
					str = "e_reddragon_fire";
					break;
				case 1 :
					str = "e_bluedragon_fire";
					break;
				case 2 :
					str = "e_yellowdragon_fire";
					break;
				case 3 :
					str = "e_orangedragon_fire";
					break;
				case 4 :
					str = "e_greendragon_fire";
					break;
				case 5 :
					str = "e_puppledragon_fire";
					break;
				}

				// The unlock check here matches the one used when collecting positions.
				if(IsFeastDragonActive(j))
				{
					for(int i = 0; i < BlockPos[j].Count; i++)
					{
						m_goDragonFire = m_pDragonFire.Spawn(m_tParent);
						// Unlike the other launch loops, this keeps the dragon's world z here, and
						// the targets use z -50 instead of -70.
						m_goDragonFire.transform.localPosition = m_DragonPos[j].transform.position;

						TPos = new Vector3(Const.BLOCK_BPOS.x + (76f * BlockPos[j][i].x),Const.BLOCK_BPOS.y - (76f * BlockPos[j][i].y),-50f);
						Dist = Mathf.Acos(Vector3.Dot(Vector3.left,Vector3.Normalize(TPos - m_goDragonFire.transform.localPosition))) * Mathf.Rad2Deg;
						m_goDragonFire.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-Dist));
						
						m_goDragonFire.transform.localScale = Vector3.one;

						tk2dSprite sprite = m_goDragonFire.GetComponent<tk2dSprite>();
						sprite.scale = new Vector3(1,1,1);
						tk2dSpriteAnimator ani = m_goDragonFire.GetComponent<tk2dSpriteAnimator>();
						ani.Play(str);

						TargetPos[j].Add(TPos);
						DelObj[j].Add(m_goDragonFire.transform);

						m_iClearFlag++;
					}
				}
			}
			// A single sound for the whole volley, even when no sprites were spawned.
			SoundManager.PTR.PlayOnceSound("dragon_out");
			for(int j = 0; j < 6; j++)
			{
				if(IsFeastDragonActive(j))
				{
					for(int i = 0; i < BlockPos[j].Count;i++)
					{
						HOTween.To(DelObj[j][i].transform,m_fDFireSpd,new TweenParms().Prop("localPosition",TargetPos[j][i]).Ease(EaseType.EaseOutCirc).OnComplete(EndFeastMove));
					}
				}
			}

			m_iFTStatus++;
		}

		// Advances when every EndFeastMove callback has fired; with nothing launched it advances
		// at once.
		if(m_iFTStatus == 2 && m_iClearFlag <= 0)
		{
			m_iClearFlag = 0;
			m_iFTStatus = 3;
		}

		// The burst clip and 2.3x scale are applied to every sprite of every slot.
		if(m_iFTStatus == 3)
		{
			for(int i = 0; i < 6; i++)
			{
				switch(i)
				{
				case 0 :
					str = "e_reddragon_bomb";
					break;
				case 1 :
					str = "e_bluedragon_bomb";
					break;
				case 2 :
					str = "e_yellowdragon_bomb";
					break;
				case 3 :
					str = "e_orangedragon_bomb";
					break;
				case 4 :
					str = "e_greendragon_bomb";
					break;
				case 5 :
					str = "e_puppledragon_bomb";
					break;
				}

				for(int j = 0; j < DelObj[i].Count; j++)
				{
					tk2dSprite sprite = DelObj[i][j].GetComponent<tk2dSprite>();
					sprite.scale = new Vector3(2.3f,2.3f,1);
					tk2dSpriteAnimator ani = DelObj[i][j].GetComponent<tk2dSpriteAnimator>();
					ani.Play(str);
				}
			}
			m_iFTStatus++;
		}

		// Waits just over 0.51 s if any sprites exist, then advances; with none it advances right
		// away.
		if(m_iFTStatus == 4)
		{
			for(int i = 0; i < 6; i++)
				m_iObjCnt += DelObj[i].Count;

			if(m_iObjCnt > 0)
			{
				m_fDFTime += Time.deltaTime;
				
				if(m_fDFTime > 0.51f)
				{
					m_iFTStatus++;
					m_fDFTime = 0;
					m_iObjCnt = 0;
				}
			}
			else
				m_iFTStatus++;
		}
		// Each sprite is snapped to its target before scoring. Each hit cell gets Point (9),
		// sprites return to the pool, and lists are cleared only for unlocked slots.
		if(m_iFTStatus == 5)
		{
			for(int j = 0; j < 6; j++)
			{
				if(IsFeastDragonActive(j))
				{
					for(int i = 0; i < BlockPos[j].Count; i++)
					{
						m_Temp[j].Add(i);
						DelObj[j][i].transform.localPosition = TargetPos[j][i];
						map[(int)BlockPos[j][i].x,(int)BlockPos[j][i].y].AddPoint(Point);
					}
					for(int i = 0; i < BlockPos[j].Count; i++)
					{
						m_pDragonFire.DeSpawn(DelObj[j][i].gameObject);
					}

					BlockPos[j].Clear();
					DelObj[j].Clear();
					TargetPos[j].Clear();
					m_Temp[j].Clear();
				}
			}
			// The cached material is dropped and brightness reset so the next feast starts
			// darkening from 255; the material's colour itself stays dark here.
			m_Mat = null;
			m_Alpha = 255;
			m_bisDark = false;
			m_bFeast = false;
			m_bisEnd = true;
			m_iFTStatus++;
		}
		if(m_iFTStatus == 6)
		{
			m_iFTStatus = 0;
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// HOTween completion callback for FeastTime's fire tweens.
	/// </summary>
	private void EndFeastMove()
	{
		m_iClearFlag--;
	}

	/// <summary>
	/// The unlock rule used throughout: when logged in, the slot's unlock level must not exceed the
	/// player level; otherwise the local data must mark the slot ACTIVE.
	/// </summary>
	private bool IsFeastDragonActive(int iDragon)
	{
		if(NetworkManager.m_bisLogin)
			return GameDataManager.PTR.GetDragonActiveUserLevel(iDragon) <= GameDataManager.PTR.GetPlayerGameLevel();
		return LocalDataManager.PTR.Data.GetNewDragon(iDragon) == DRAGON.ACTIVE;
	}


	/// <summary>
	/// Sets the background material back to full white, finding it first if FeastTime has dropped
	/// the cached reference.
	/// </summary>
	public void EndFeastTime()
	{
		if(null == m_Mat)
			m_Mat = GameObject.Find("BG_Img").GetComponent<MeshRenderer>().material;
		m_Mat.color = new Color(1f,1f,1f,1f);
	}


	/// <summary>
	/// Appends every cell of each colour code to its slot's BlockPos with no CLEARID, wrap, cover
	/// or duplicate checks.
	/// </summary>
	private void FindBlock(CBlock[,] map)
	{
		for(int iRow = 0; iRow < 8; ++iRow)
		{
			for(int iCol = 0; iCol < 8; ++iCol)
			{
				switch(map[iRow,iCol].code)
				{
				case "0101" :
					BlockPos[0].Add(new Vector2(iRow,iCol));
					break;
				case "0102" :
					BlockPos[1].Add(new Vector2(iRow,iCol));
					break;
				case "0103" :
					BlockPos[2].Add(new Vector2(iRow,iCol));
					break;
					
				case "0104" :
					BlockPos[4].Add(new Vector2(iRow,iCol));
					break;
				case "0105" :
					BlockPos[5].Add(new Vector2(iRow,iCol));
					break;
				case "0106" :
					BlockPos[3].Add(new Vector2(iRow,iCol));
					break;
				default:
					break;
				}
			}
		}
	}

	/// <summary>
	/// Spawns an X marker over board cell Pos using the same 76-unit grid as the fire targets, 100
	/// units in front on z, under the UseObsBlock object. Its timer starts at 0.
	/// </summary>
	public void SetMark_XImage(Vector2 Pos)
	{
		GameObject UseGoal = GameObject.Find ("UseObsBlock");
		GameObject obj = Resources.Load("Prefab/Mark_X/Mark_X") as GameObject;
		GameObject target = Object.Instantiate(obj,Vector3.zero,Quaternion.identity) as GameObject;
		
		// The position is set before parenting, so it is a position relative to the scene root,
		// not to UseObsBlock.
		target.transform.localPosition = Const.BLOCK_BPOS + new Vector3 (Pos.x * 76f, Pos.y * -76f, 0) + new Vector3 (0, 0, -100);
        target.name = "Mark_X";
		
		target.transform.parent = UseGoal.transform;
		Mark_X.Add (target);
		Mark_X_Time.Add (0f);
	}


	/// <summary>
	/// Call once per frame. Each marker's timer grows by the frame time, and a marker is destroyed
	/// and removed from both lists once its timer reaches 0.2 s.
	/// </summary>
	public void UpdateMark_X_Time ()
	{
		if (Mark_X_Time.Count > 0) {

			for(int i = 0; i < Mark_X_Time.Count;i++)
			{
				if(Mark_X_Time[i] < 0.2f)
				{
					Mark_X_Time[i] += Time.deltaTime;
				}
				else
				{
					Object.Destroy(Mark_X[i]);
					// Both lists are removed from at the same index so they stay parallel.
					Mark_X.RemoveAt(i);
					Mark_X_Time.RemoveAt(i);
				}
			}
		}
	}




	/// <summary>
	/// On cells whose frame code is "0002" and cover code "-1", a block whose code contains "010"
	/// is turned into the matching "110x" polluted block with its pollution clip. With Start true
	/// the conversion happens without the mud effect or sound. The block labels are refreshed
	/// afterwards.
	/// </summary>
	public void PollFrameLogic(NormalBlock[,] map, BlockFrame[,] frame, BlockFrame[,] cover, bool Start)
	{
		bool soundPlay = false;
		for(int iRow = 0; iRow < 8; ++iRow)
		{
			for(int iCol = 0; iCol < 8; ++iCol)
			{
				if(frame[iRow,iCol].code.Equals("0002"))
				{
					if(map[iRow,iCol].code.Contains("010") && cover[iRow,iCol].code.Equals("-1"))
					{
						if(!Start)
						{
							soundPlay = true;
							EffectManager.PTR.CreateEffectSA("ob_mud",map[iRow,iCol].m_vBlockPos,Vector3.zero,"ob_mud02");
						}
						// Codes 0101-0106 map to 1101-1106, each with its own pollution animation.
						switch(map[iRow,iCol].code)
						{
						case "0101" :
							map[iRow,iCol].SetBlockData(GameDataManager.PTR.GetBlockData("1101"));
							map[iRow,iCol].SetSpriteAniClip("red_normal_pollution");
							break;
						case "0102" :
							map[iRow,iCol].SetBlockData(GameDataManager.PTR.GetBlockData("1102"));
							map[iRow,iCol].SetSpriteAniClip("blue_normal_pollution");
							break;
						case "0103" :
							map[iRow,iCol].SetBlockData(GameDataManager.PTR.GetBlockData("1103"));
							map[iRow,iCol].SetSpriteAniClip("lemon_normal_pollution");
							break;
						case "0104" :
							map[iRow,iCol].SetBlockData(GameDataManager.PTR.GetBlockData("1104"));
							map[iRow,iCol].SetSpriteAniClip("paprika_normal_pollution");
							break;
						case "0105" :
							map[iRow,iCol].SetBlockData(GameDataManager.PTR.GetBlockData("1105"));
							map[iRow,iCol].SetSpriteAniClip("eggplant_normal_pollution");
							break;
						case "0106" :
							map[iRow,iCol].SetBlockData(GameDataManager.PTR.GetBlockData("1106"));
							map[iRow,iCol].SetSpriteAniClip("carrot_normal_pollution");
							break;
						}
					}
				}
			}
		}
		// The sound plays at most once per call, however many cells changed.
		if(soundPlay)
		{
			soundPlay = false;
			SoundManager.PTR.PlayOnceSound("mud");
		}
		// Block labels are refreshed even when no cell changed.
		BlockManager.PTR.m_BlockCombo.SetBlockLabel(BlockManager.PTR.Map_Data);
	}
	
	/// <summary>
	/// On cells whose frame code is "0003" and cover code "-1", polluted "110x" blocks turn back
	/// into "010x" blocks and their points are reset. With addpoint true, goal blocks of colour
	/// codes on those cells also get 2 points and an add-point animation.
	/// </summary>
	public void LightFrameLogic(NormalBlock[,] map, BlockFrame[,] frame, BlockFrame[,] cover, bool addpoint)
	{
		bool soundPlay = false;

		//박제스 광맥에서 제거 되는지 확인(광맥에서 제거되는 오염 블럭은 광맥으로 바꾸지 않는다.)
		List<Vector2> listPollutionPos = new List<Vector2>();

		//일반
		for(int i = 0; i < BlockManager.PTR.m_BlockCheck.m_LDelBlock.Count; ++i)
		{
			if(BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].m_bPollution)
			{
				for(int j = 0; j < BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].DelList.Count; ++j)
				{
					listPollutionPos.Add (BlockManager.PTR.m_BlockCheck.m_LDelBlock[i].DelList[j]);
				}
			}
		}
		//light
		for(int i = 0; i < BlockManager.PTR.m_BlockCheck.m_lNorDelBlock.Count; ++i)
		{
			if(BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[i].m_bPollution)
			{
				for(int j = 0; j < BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[i].DelList.Count; ++j)
				{
					listPollutionPos.Add (BlockManager.PTR.m_BlockCheck.m_lNorDelBlock[i].DelList[j]);
				}
			}
		}
		for(int iRow = 0; iRow < 8; ++iRow)
		{
			for(int iCol = 0; iCol < 8; ++iCol)
			{
				if(frame[iRow,iCol].code.Equals("0003"))
				{
					if(map[iRow,iCol].code.Contains("110") && !listPollutionPos.Contains(new Vector2(iRow, iCol)) && cover[iRow,iCol].code.Equals("-1"))
					{
						soundPlay = true;
						EffectManager.PTR.CreateEffectSA("ob_mud",map[iRow,iCol].m_vBlockPos,Vector3.zero,"ob_mud_light");
						switch(map[iRow,iCol].code)
						{
						case "1101" :
							map[iRow,iCol].SetBlockData(GameDataManager.PTR.GetBlockData("0101"));
							map[iRow,iCol].SetSpriteAniClip("red_normal");
							break;
						case "1102" :
							map[iRow,iCol].SetBlockData(GameDataManager.PTR.GetBlockData("0102"));
							map[iRow,iCol].SetSpriteAniClip("blue_normal");
							break;
						case "1103" :
							map[iRow,iCol].SetBlockData(GameDataManager.PTR.GetBlockData("0103"));
							map[iRow,iCol].SetSpriteAniClip("lemon_normal");
							break;
						case "1104" :
							map[iRow,iCol].SetBlockData(GameDataManager.PTR.GetBlockData("0104"));
							map[iRow,iCol].SetSpriteAniClip("paprika_normal");
							break;
						case "1105" :
							map[iRow,iCol].SetBlockData(GameDataManager.PTR.GetBlockData("0105"));
							map[iRow,iCol].SetSpriteAniClip("eggplant_normal");
							break;
						case "1106" :
							map[iRow,iCol].SetBlockData(GameDataManager.PTR.GetBlockData("0106"));
							map[iRow,iCol].SetSpriteAniClip("carrot_normal");
							break;
						}
                        // Points are reset only for cells that were just restored.
                        map[iRow,iCol].ResetPoint();
					}

					// This runs after the restore above, so a block restored in the same pass
					// already has a "010" code and also gets the 2 points.
					if(addpoint)
					{
						if(frame[iRow,iCol].code.Equals("0003"))
						{
							if(map[iRow,iCol].code.Contains("010") && cover[iRow,iCol].code.Equals("-1"))
							{
								// AddPoint runs once for each GOALBLOCK entry matching the code,
								// so repeated entries add 2 points each time.
								for(int i = 0; i < GameDataManager.PTR.GOALBLOCK.Count; i++)
								{
									if(GameDataManager.PTR.GOALBLOCK[i].BlockID == map[iRow,iCol].code && 
									   !map[iRow,iCol].m_WrapBlock.code.Equals("0701"))
									{
										map[iRow,iCol].AddPoint(2);
										
										switch(map[iRow,iCol].code)
										{
										case "0101":
											map[iRow,iCol].PlayAnimation(AniType.SP_ANI, "red_addpoint");
											break;
										case "0102":
											map[iRow,iCol].PlayAnimation(AniType.SP_ANI, "blue_addpoint");
											break;
										case "0103":
											map[iRow,iCol].PlayAnimation(AniType.SP_ANI, "lemon_addpoint");
											break;
										case "0104":
											map[iRow,iCol].PlayAnimation(AniType.SP_ANI, "paprika_addpoint");
											break;
										case "0105":
											map[iRow,iCol].PlayAnimation(AniType.SP_ANI, "eggplant_addpoint");
											break;
										case "0106":
											map[iRow,iCol].PlayAnimation(AniType.SP_ANI, "carrot_addpoint");
											break;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		if(soundPlay)
		{
			soundPlay = false;
			SoundManager.PTR.PlayOnceSound("light");
		}
		BlockManager.PTR.m_BlockCombo.SetBlockLabel(BlockManager.PTR.Map_Data);
	}

	/// <summary>
	/// Item-triggered dragon fire in a boss stage. Every unlocked dragon whose colour code is in
	/// CLEARID sends one fire sprite to the boss cell, then the sum of those dragons' levels is
	/// passed to HitBigPig. Call it every frame until it returns true.
	/// </summary>
	public bool StartItem_DragonFire_Boss(NormalBlock[,] map)
	{
		string str = string.Empty;
		Vector3 TPos = Vector3.zero;
		float Dist = 0f;
		
		SoundManager.PTR.PlayOnceSound("dragon_out");
		
		if(null == m_tParent)
			m_tParent = GameObject.Find("UseDragonFire").transform;
		
		
		if(m_iBMStatus == 0)
		{
			// The boss cell is the last one in row-major order whose code contains "700" and has a
			// prefab. If none is found the target stays at the origin.
			for(int iRow = 0; iRow < 8; ++iRow) //boss위치찾기
			{
				for(int iCol = 0; iCol < 8; ++iCol)
				{
					if(map[iRow,iCol].code.Contains("700") && null != map[iRow,iCol].m_goPrefab)
					{
						TPos = new Vector3(map[iRow,iCol].m_goPrefab.transform.localPosition.x,map[iRow,iCol].m_goPrefab.transform.localPosition.y,-70f);
					}
				}
			}
			for(int j = 0; j < 6; j++) //불 보내기
			{
				// m_bisCreateFire becomes true when this slot's code appears anywhere in CLEARID,
				// using the same slot-to-code mapping as BlockPos.
				for(int i = 0; i < GameDataManager.PTR.CLEARID.Count; i++)
				{
					switch(j)
					{
					case 0 :
						if(GameDataManager.PTR.CLEARID[i].Equals("0101"))
						{
							m_bisCreateFire = true;
						}
						break;
					case 1:
						if(GameDataManager.PTR.CLEARID[i].Equals("0102"))
						{
							m_bisCreateFire = true;
						}
						break;
					case 2:
						if(GameDataManager.PTR.CLEARID[i].Equals("0103"))
						{
							m_bisCreateFire = true;
						}
						break;
					case 3:
						if(GameDataManager.PTR.CLEARID[i].Equals("0106"))
						{
							m_bisCreateFire = true;
						}
						break;
					case 4:
						if(GameDataManager.PTR.CLEARID[i].Equals("0104"))
						{
							m_bisCreateFire = true;
						}
						break;
					case 5:
						if(GameDataManager.PTR.CLEARID[i].Equals("0105"))
						{
							m_bisCreateFire = true;
						}
						break;
					}
				}
				if(!m_bisCreateFire)
				   continue;
				switch(j)
				{
				case 0 :
					str = "e_reddragon_fire";
					break;
				case 1:
					str = "e_bluedragon_fire";
					break;
				case 2:
					str = "e_yellowdragon_fire";
					break;
				case 3:
					str = "e_orangedragon_fire";
					break;
				case 4:
					str = "e_greendragon_fire";
					break;
				case 5:
					str = "e_puppledragon_fire";
					break;
				}
				
				if(NetworkManager.m_bisLogin)
				{
					if(GameDataManager.PTR.GetDragonActiveUserLevel(j) <= GameDataManager.PTR.GetPlayerGameLevel())
					{
						m_goDragonFire = m_pDragonFire.Spawn(m_tParent);
						m_goDragonFire.transform.localPosition = new Vector3(m_DragonPos[j].transform.position.x,m_DragonPos[j].transform.position.y,-70f);

						// The angle is computed as in the cell volleys, but toward the shared boss
						// position.
						Dist = Mathf.Acos(Vector3.Dot(Vector3.left,Vector3.Normalize(TPos - m_goDragonFire.transform.localPosition))) * Mathf.Rad2Deg;
						m_goDragonFire.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-Dist));
						
						m_goDragonFire.transform.localScale = Vector3.one;
						
						tk2dSprite sprite = m_goDragonFire.GetComponent<tk2dSprite>();
						sprite.scale = new Vector3(1,1,1);
						tk2dSpriteAnimator ani = m_goDragonFire.GetComponent<tk2dSpriteAnimator>();
						ani.Play(str);

						m_goBossFire.Add(m_goDragonFire);
						// One count per sprite; BossEffMoveEnd subtracts one as each tween
						// finishes.
						m_iBossFireFlag++;
					}
				}
				else
				{
					if(LocalDataManager.PTR.Data.GetNewDragon(j) == DRAGON.ACTIVE)
					{
						m_goDragonFire = m_pDragonFire.Spawn(m_tParent);
						m_goDragonFire.transform.localPosition = new Vector3(m_DragonPos[j].transform.position.x,m_DragonPos[j].transform.position.y,-70f);
						
						Dist = Mathf.Acos(Vector3.Dot(Vector3.left,Vector3.Normalize(TPos - m_goDragonFire.transform.localPosition))) * Mathf.Rad2Deg;
						m_goDragonFire.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-Dist));
						
						m_goDragonFire.transform.localScale = Vector3.one;
						
						tk2dSprite sprite = m_goDragonFire.GetComponent<tk2dSprite>();
						sprite.scale = new Vector3(1,1,1);
						tk2dSpriteAnimator ani = m_goDragonFire.GetComponent<tk2dSpriteAnimator>();
						ani.Play(str);
						
						m_goBossFire.Add(m_goDragonFire);
						m_iBossFireFlag++;
					}
				}
				m_bisCreateFire = false;
			}
			
			for(int i = 0; i < m_goBossFire.Count;i++)
			{
				HOTween.To(m_goBossFire[i].transform,m_fDFireSpd,new TweenParms().Prop("localPosition",TPos).Ease(EaseType.EaseOutCirc).OnComplete(BossEffMoveEnd));
			}
			
			m_iBMStatus = 1;
		}
			
		// Once all tweens are done, every boss fire is despawned and the list is cleared before
		// damage is applied.
		if(m_iBMStatus == 1 && m_iBossFireFlag <= 0)
		{
			for(int i = 0; i < m_goBossFire.Count; i++)
			{
				m_pDragonFire.DeSpawn(m_goBossFire[i]);
			}
			m_goBossFire.Clear();
			m_iBossFireFlag = 0;
			
			m_iBMStatus = 2;
		}
		// The damage repeats the CLEARID and unlock checks from step 0 and adds the dragon levels.
		// For example, unlocked red level 2 and blue level 3 with both codes in CLEARID give
		// Attack 5.
		if(m_iBMStatus == 2)
		{
			int Attack = 0;
			for(int j = 0; j < 6; j++) //불 보내기
			{
				for(int i = 0; i < GameDataManager.PTR.CLEARID.Count; i++)
				{
					switch(j)
					{
					case 0 :
						if(GameDataManager.PTR.CLEARID[i].Equals("0101"))
						{
							m_bisCreateFire = true;
						}
						break;
					case 1:
						if(GameDataManager.PTR.CLEARID[i].Equals("0102"))
						{
							m_bisCreateFire = true;
						}
						break;
					case 2:
						if(GameDataManager.PTR.CLEARID[i].Equals("0103"))
						{
							m_bisCreateFire = true;
						}
						break;
					case 3:
						if(GameDataManager.PTR.CLEARID[i].Equals("0106"))
						{
							m_bisCreateFire = true;
						}
						break;
					case 4:
						if(GameDataManager.PTR.CLEARID[i].Equals("0104"))
						{
							m_bisCreateFire = true;
						}
						break;
					case 5:
						if(GameDataManager.PTR.CLEARID[i].Equals("0105"))
						{
							m_bisCreateFire = true;
						}
						break;
					}
				}
				if(!m_bisCreateFire)
				   continue;
				if(NetworkManager.m_bisLogin)
				{
					if(GameDataManager.PTR.GetDragonActiveUserLevel(j) <= GameDataManager.PTR.GetPlayerGameLevel())
					{
						Attack += GameDataManager.PTR.GetDragonCurrLevel(j);
					}
				}
				else
				{
					if(LocalDataManager.PTR.Data.GetNewDragon(j) == DRAGON.ACTIVE)
					{
						Attack += LocalDataManager.PTR.Data.GetDragonLevel(j);
					}
				}
				m_bisCreateFire = false;
			}
			
			Debug.Log("공격력 : " + Attack);
			// HitBigPig is called even when Attack is 0. The DragonFireMove_Boss version skips it
			// in that case.
			BlockManager.PTR.m_BlockObs.HitBigPig(Attack);
			
			BlockManager.PTR.m_BlockObs.m_iAtkMet = DRAGON_ATTACK_MET.PROPER_ATTACK_1;
			m_iBMStatus = 3;
		}
		// Resets to step 0 so either boss sequence can start fresh on the next call.
		if(m_iBMStatus == 3)
		{
			m_iBossFireFlag = 0;
			m_iBMStatus = 0;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// HOTween completion callback shared by both boss sequences.
	/// </summary>
	private void BossEffMoveEnd()
	{
		m_iBossFireFlag--;
	}

	/// <summary>
	/// Gauge-triggered boss attack. Like StartItem_DragonFire_Boss, but only slots with a full
	/// gauge fire and count toward Attack, and z -50 is used. Call it every frame until it returns
	/// true.
	/// </summary>
	public bool DragonFireMove_Boss(NormalBlock[,] map)
	{
		string str = string.Empty;
		float Dist = 0;
		
		if(null == m_tParent)
			m_tParent = GameObject.Find("UseDragonFire".ToString()).transform;
		
		if(m_iBMStatus == 0)
		{
			Vector3 TPos = Vector3.zero;
			for(int iRow = 0; iRow < 8; ++iRow) //boss위치찾기
			{
				for(int iCol = 0; iCol < 8; ++iCol)
				{
					if(map[iRow,iCol].code.Contains("700") && null != map[iRow,iCol].m_goPrefab)
					{
						TPos = new Vector3(map[iRow,iCol].m_goPrefab.transform.localPosition.x,map[iRow,iCol].m_goPrefab.transform.localPosition.y,-50f);
					}
				}
			}
			
			for(int i = 0; i < 6; i++) //불 보내기
			{
				// Slots with a gauge below dragon_Max are skipped entirely: no sprite and no
				// damage.
				if(PlayerManager.PTR.m_DragonGauge[i] == (int)eDragonGauge.dragon_Max)
				{
					for(int j = 0; j < GameDataManager.PTR.CLEARID.Count; j++)
					{
						switch(i)
						{
						case 0 :
							if(GameDataManager.PTR.CLEARID[j].Equals("0101"))
							{
								m_bisCreateFire = true;
							}
							break;
						case 1:
							if(GameDataManager.PTR.CLEARID[j].Equals("0102"))
							{
								m_bisCreateFire = true;
							}
							break;
						case 2:
							if(GameDataManager.PTR.CLEARID[j].Equals("0103"))
							{
								m_bisCreateFire = true;
							}
							break;
						case 3:
							if(GameDataManager.PTR.CLEARID[j].Equals("0106"))
							{
								m_bisCreateFire = true;
							}
							break;
						case 4:
							if(GameDataManager.PTR.CLEARID[j].Equals("0104"))
							{
								m_bisCreateFire = true;
							}
							break;
						case 5:
							if(GameDataManager.PTR.CLEARID[j].Equals("0105"))
							{
								m_bisCreateFire = true;
							}
							break;
						}
					}
					
					if(!m_bisCreateFire)
					   continue;
						switch(i)
						{
						case 0:
							str = "e_reddragon_fire";
							break;
						case 1:
							str = "e_bluedragon_fire";
							break;
						case 2:
							str = "e_yellowdragon_fire";
							break;
						case 3:
							str = "e_orangedragon_fire";
							break;
						case 4:
							str = "e_greendragon_fire";
							break;
						case 5:
							str = "e_puppledragon_fire";
							break;
						}
						
						if(NetworkManager.m_bisLogin)
						{
							if(GameDataManager.PTR.GetDragonActiveUserLevel(i) <= GameDataManager.PTR.GetPlayerGameLevel())
							{
								m_goDragonFire = m_pDragonFire.Spawn(m_tParent);
								m_goDragonFire.transform.localPosition = new Vector3(m_DragonPos[i].transform.position.x,m_DragonPos[i].transform.position.y,-50f);
								
								Dist = Mathf.Acos(Vector3.Dot(Vector3.left,Vector3.Normalize(TPos - m_goDragonFire.transform.localPosition))) * Mathf.Rad2Deg;
								m_goDragonFire.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-Dist));
								
								m_goDragonFire.transform.localScale = Vector3.one;
								
								tk2dSprite sprite = m_goDragonFire.GetComponent<tk2dSprite>();
								sprite.scale = new Vector3(1,1,1);
								tk2dSpriteAnimator ani = m_goDragonFire.GetComponent<tk2dSpriteAnimator>();
								ani.Play(str);
								
								m_goBossFire.Add(m_goDragonFire);
								m_iBossFireFlag++;
							}
						}
						else
						{
							if(LocalDataManager.PTR.Data.GetNewDragon(i) == DRAGON.ACTIVE)
							{
								m_goDragonFire = m_pDragonFire.Spawn(m_tParent);
								m_goDragonFire.transform.localPosition = new Vector3(m_DragonPos[i].transform.position.x,m_DragonPos[i].transform.position.y,-50f);
								
								Dist = Mathf.Acos(Vector3.Dot(Vector3.left,Vector3.Normalize(TPos - m_goDragonFire.transform.localPosition))) * Mathf.Rad2Deg;
								m_goDragonFire.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-Dist));
								
								m_goDragonFire.transform.localScale = Vector3.one;
								
								tk2dSprite sprite = m_goDragonFire.GetComponent<tk2dSprite>();
								sprite.scale = new Vector3(1,1,1);
								tk2dSpriteAnimator ani = m_goDragonFire.GetComponent<tk2dSpriteAnimator>();
								ani.Play(str);
								
								m_goBossFire.Add(m_goDragonFire);
								m_iBossFireFlag++;
							}
						}
						m_bisCreateFire = false;
				}
			}
			
			for(int i = 0; i < m_goBossFire.Count;i++)
			{
				HOTween.To(m_goBossFire[i].transform,m_fDFireSpd,new TweenParms().Prop("localPosition",TPos).Ease(EaseType.EaseOutCirc).OnComplete(BossEffMoveEnd));
			}
			
			m_iBMStatus = 1;
		}
			
		// Steps 1 to 3 behave like the item boss sequence. With no sprites launched the counter is
		// already 0 and it moves on at once.
		if(m_iBMStatus == 1 && m_iBossFireFlag <= 0)
		{
			for(int i = 0; i < m_goBossFire.Count; i++)
			{
				m_pDragonFire.DeSpawn(m_goBossFire[i]);
			}
			m_goBossFire.Clear();
			m_iBossFireFlag = 0;
			
			m_iBMStatus = 2;
		}
		if(m_iBMStatus == 2)
		{
			int Attack = 0;
			for(int i = 0; i < 6; i++) //불 보내기
			{
				if(PlayerManager.PTR.m_DragonGauge[i] == (int)eDragonGauge.dragon_Max)
				{
					for(int j = 0; j < GameDataManager.PTR.CLEARID.Count; j++)
					{
						switch(i)
						{
						case 0 :
							if(GameDataManager.PTR.CLEARID[j].Equals("0101"))
							{
								m_bisCreateFire = true;
							}
							break;
						case 1:
							if(GameDataManager.PTR.CLEARID[j].Equals("0102"))
							{
								m_bisCreateFire = true;
							}
							break;
						case 2:
							if(GameDataManager.PTR.CLEARID[j].Equals("0103"))
							{
								m_bisCreateFire = true;
							}
							break;
						case 3:
							if(GameDataManager.PTR.CLEARID[j].Equals("0106"))
							{
								m_bisCreateFire = true;
							}
							break;
						case 4:
							if(GameDataManager.PTR.CLEARID[j].Equals("0104"))
							{
								m_bisCreateFire = true;
							}
							break;
						case 5:
							if(GameDataManager.PTR.CLEARID[j].Equals("0105"))
							{
								m_bisCreateFire = true;
							}
							break;
						}
					}
					
					if(!m_bisCreateFire)
					   continue;
					if(NetworkManager.m_bisLogin)
					{
						if(GameDataManager.PTR.GetDragonActiveUserLevel(i) <= GameDataManager.PTR.GetPlayerGameLevel())
						{
							Attack += GameDataManager.PTR.GetDragonCurrLevel(i);
						}
					}
					else
					{
						if(LocalDataManager.PTR.Data.GetNewDragon(i) == DRAGON.ACTIVE)
						{
							Attack += LocalDataManager.PTR.Data.GetDragonLevel(i);
						}
					}
					m_bisCreateFire = false;
				}
			}
			
			// Damage and the attack marker are applied only when at least one qualifying dragon
			// added its level.
			if(Attack != 0)
			{
				BlockManager.PTR.m_BlockObs.HitBigPig(Attack);
				BlockManager.PTR.m_BlockObs.m_iAtkMet = DRAGON_ATTACK_MET.PROPER_ATTACK_0;
			}
			m_iBMStatus = 3;
		}
		if(m_iBMStatus == 3)
		{
			m_iBMStatus = 0;
			return true;
		}
		return false;
	}
}
