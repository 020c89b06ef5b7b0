/*
 * Turns touch or mouse input into a pair of grid cells for a block-swap board. Raycasts hit
 * objects tagged "Block" whose names hold "x_y" indices, and the first pick goes into Fir and an
 * adjacent second pick into Sec, with (-1,-1) meaning empty. CheckUserInput reads touch input each
 * call. It then either hands off to item logic or, once both cells are set, checks adjacency and
 * swaps the two NormalBlock entries through MoveBlock_Tap, switching BlockManager into its logic
 * state. SetInputEnable gates this class, the tk2d UI manager and popup movement together.
 */
using System;
using UnityEngine;

public class InputManager : MonoBehaviour
{
	#region << 0. 멤버변수 영역 >>
	private Touch touch;
	private RaycastHit hit;
	private Ray ray;
	
	private tk2dUIManager tk2dUIMGR;
	
	private Vector3 m_Temp;
	
	public bool m_bisFir;

	public Vector2 Fir;
	public Vector2 Sec;
	private Vector3 TouchPos;
	private Vector2 CompPos;
	
	/// <summary>
	/// Holds the hit block's name split on '_', where element 0 is read as x and element 1 as y.
	/// </summary>
	private string[] m_SPos;
	
	private Vector2 m_vCompPos;
	
	private Vector3 m_vFirPos;
	private Vector3 m_vSecPos;
	
	private float m_fDist;
	private float m_fAngle;
	private Vector3 m_vResult;
	
	/// <summary>
	/// Starts true, so input is accepted before SetInputEnable is ever called.
	/// </summary>
	private bool m_bisInput = true;	// 인풋 가능여부
	#endregion
	
	#region << 1. 인스턴스 >>
	private static InputManager m_inst = null;
	public static InputManager PTR
	{
		get
		{
			if (null == m_inst)
			{
				m_inst = FindObjectOfType(typeof(InputManager)) as InputManager;
			}
			
			if (null == m_inst)
			{
				GameObject go = new GameObject("InputManager");
				m_inst = go.AddComponent<InputManager>();
			}
			
			return m_inst;
		}
	}
	#endregion
	
	#region << 2. 초기화 메서드 >>
	/// <summary>
	/// Must run before SetInputEnable, because tk2dUIMGR is looked up only here.
	/// </summary>
	public void FirstInit()
	{
		tk2dUIMGR = GameObject.Find("tk2dUIManager").GetComponent<tk2dUIManager>();
		
		ClearInput();
	}
	
	/// <summary>
	/// Popup movement is allowed exactly when board input is disabled, and the reverse.
	/// </summary>
	public void SetInputEnable(bool isinput)
	{
		PopupManager.PTR.m_bisPopMove = !isinput;
		tk2dUIMGR.InputEnabled = isinput;
		m_bisInput = isinput;
	}
	#endregion
	
	#region << 3. 입력정보를 초기화 정리하는 메서드 >>
	/// <summary>
	/// (-1,-1) is the empty marker that every Fir/Sec comparison in this class checks against.
	/// </summary>
	public void ClearInput()
	{
		Fir = new Vector2(-1, -1);
		Sec = new Vector2(-1, -1);
		
		m_bisFir = false;	// 첫번째 어댑터 인덱스만 찍는다
	}
	#endregion
	
	#region << 4. 유저 인풋을 입력받는 메서드(TOUCH) >>
	/// <summary>
	/// Reads only the first touch, and any touch at all resets the hint timer.
	/// </summary>
	public void SetUserInput()
	{
		if (!m_bisInput) return;
		
		if (Input.touchCount > 0)
		{
			BlockManager.PTR.m_BlockHint.m_fHintTime = 0.0f;
			
			touch = Input.touches[0];
			
			if (touch.phase == TouchPhase.Began)
			{
				ray = Camera.main.ScreenPointToRay(touch.position);
				
				if (Physics.Raycast(ray, out hit, 2000f))
				{
					if (hit.transform.tag == "Block")
					{
						// With Fir empty the tapped cell becomes Fir. Otherwise, if Fir's
						// fix_enable is "0" and the tap is one step away on a single axis, it
						// becomes Sec, e.g. Fir (3,4) with a tap on (3,5) gives Sec (3,5). A tap
						// on (5,5), or any tap while Fir's fix_enable is not "0", moves Fir there
						// instead.
						if (Fir == new Vector2(-1, -1))
						{
							// 포지션 체크
							TouchPos = Input.mousePosition;
							m_SPos = hit.transform.name.Split('_');
							Fir.x = Convert.ToInt32(m_SPos[0]);
							Fir.y = Convert.ToInt32(m_SPos[1]);		
						}
						else
						{
							// 포지션 체크
							TouchPos = Input.mousePosition;
							m_SPos = hit.transform.name.Split('_');
							CompPos.x = Convert.ToInt32(m_SPos[0]);
							CompPos.y = Convert.ToInt32(m_SPos[1]);
							
							if (BlockManager.PTR.Map_Data[(int)Fir.x, (int)Fir.y].fix_enable.Equals("0"))
							{
								if (Fir.x == CompPos.x)
								{
									if (Fir.y - 1 == CompPos.y || Fir.y + 1 == CompPos.y)
										Sec = CompPos;
									else
										Fir = CompPos;
								}
								else if (Fir.y == CompPos.y)
								{
									if (Fir.x - 1 == CompPos.x || Fir.x + 1 == CompPos.x)
										Sec = CompPos;
									else
										Fir = CompPos;
								}
								else
								{
									Fir = CompPos;
								}
							}
							else
							{
								Fir = CompPos;
							}
						}
						
						// The cursor is shown on Fir only when Fir is set and its fix_enable is
						// "0"; otherwise it is cleared.
						if (Fir != new Vector2(-1, -1) && BlockManager.PTR.Map_Data[(int)Fir.x, (int)Fir.y].fix_enable.Equals("0"))
							UIManager.PTR.SetBlockCursor(new Vector3(Fir.x, Fir.y, 0));
						else
							UIManager.PTR.ResetBlockCursor();
					}
				}
			}
			
			// While Sec is still empty, dragging onto a neighbouring cell fills Sec, so a swipe
			// produces the same pair as two taps. Staying on Fir is ignored, and a non-adjacent
			// cell re-anchors Fir. Unlike the tap path, this path does not check fix_enable.
			if (touch.phase == TouchPhase.Moved)
			{
				// 두번째만 나와라
				if (Sec == new Vector2(-1, -1))
				{
					ray = Camera.main.ScreenPointToRay(touch.position);
				
					if (Physics.Raycast(ray, out hit, 2000f) && hit.transform.tag == "Block")
					{
						// 포지션 체크
						TouchPos = Input.mousePosition;
						m_SPos = hit.transform.name.Split('_');
						CompPos.x = Convert.ToInt32(m_SPos[0]);
						CompPos.y = Convert.ToInt32(m_SPos[1]);
					
						// 초기화 블럭이 아닐경우
						if (Fir.x != CompPos.x || Fir.y != CompPos.y)
						{
							if (Fir.x == CompPos.x)
							{
								if (Fir.y - 1 == CompPos.y || Fir.y + 1 == CompPos.y)
									Sec = CompPos;
								else
									Fir = CompPos;
							}
							else if (Fir.y == CompPos.y)
							{
								if (Fir.x - 1 == CompPos.x || Fir.x + 1 == CompPos.x)
									Sec = CompPos;
								else
									Fir = CompPos;
							}
							else
							{
								Fir = CompPos;
							}
						}
					}
				}
			}
		}
	}
	#endregion
	
	#region << 5. 유저 인풋을 입력받는 메서드(MOUSE) >>
	/// <summary>
	/// Mirrors the touch path, with GetMouseButtonDown standing in for Began and GetMouseButton for
	/// Moved, so both parts can run in the same frame. CheckUserInput calls only the touch version.
	/// </summary>
	public void SetUserInputMouse()
	{
		if (!m_bisInput) return;
		
		if (Input.GetMouseButtonDown(0))
		{
			BlockManager.PTR.m_BlockHint.m_fHintTime = 0.0f;
			
			ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray, out hit, 2000f))
			{
				if (hit.transform.tag == "Block")
				{
					if (Fir == new Vector2(-1, -1))
					{
						// 포지션 체크
						TouchPos = Input.mousePosition;
						m_SPos = hit.transform.name.Split('_');
						Fir.x = Convert.ToInt32(m_SPos[0]);
						Fir.y = Convert.ToInt32(m_SPos[1]);		
					}
					else
					{
						// 포지션 체크
						TouchPos = Input.mousePosition;
						m_SPos = hit.transform.name.Split('_');
						CompPos.x = Convert.ToInt32(m_SPos[0]);
						CompPos.y = Convert.ToInt32(m_SPos[1]);
						
						if (BlockManager.PTR.Map_Data[(int)Fir.x, (int)Fir.y].fix_enable.Equals("0"))
						{
							if (Fir.x == CompPos.x)
							{
								if (Fir.y - 1 == CompPos.y || Fir.y + 1 == CompPos.y)
									Sec = CompPos;
								else
									Fir = CompPos;
							}
							else if (Fir.y == CompPos.y)
							{
								if (Fir.x - 1 == CompPos.x || Fir.x + 1 == CompPos.x)
									Sec = CompPos;
								else
									Fir = CompPos;
							}
							else
							{
								Fir = CompPos;
							}
						}
						else
						{
							Fir = CompPos;
						}
					}
					
					if (Fir != new Vector2(-1, -1) && BlockManager.PTR.Map_Data[(int)Fir.x, (int)Fir.y].fix_enable.Equals("0"))
						UIManager.PTR.SetBlockCursor(new Vector3(Fir.x, Fir.y, 0));
					else
						UIManager.PTR.ResetBlockCursor();
				}
			}
		}
		
		if (Input.GetMouseButton(0))
		{
			// 두번째만 나와라
			if (Sec == new Vector2(-1, -1))
			{
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
				if (Physics.Raycast(ray, out hit, 2000f) && hit.transform.tag == "Block")
				{
					// 포지션 체크
					TouchPos = Input.mousePosition;
					m_SPos = hit.transform.name.Split('_');
					CompPos.x = Convert.ToInt32(m_SPos[0]);
					CompPos.y = Convert.ToInt32(m_SPos[1]);
				
					// 초기화 블럭이 아닐경우
					if (Fir.x != CompPos.x || Fir.y != CompPos.y)
					{
						if (Fir.x == CompPos.x)
						{
							if (Fir.y - 1 == CompPos.y || Fir.y + 1 == CompPos.y)
								Sec = CompPos;
							else
								Fir = CompPos;
						}
						else if (Fir.y == CompPos.y)
						{
							if (Fir.x - 1 == CompPos.x || Fir.x + 1 == CompPos.x)
								Sec = CompPos;
							else
								Fir = CompPos;
						}
						else
						{
							Fir = CompPos;
						}
					}
				}
			}
		}
	}
	#endregion
	
	#region << 6. 첫번째와 두번째가 인접한 블럭인지 판단하는 메서드 >>
	/// <summary>
	/// Rejects the pair, clearing the cursor, when either cell's cover code is "0004". Otherwise it
	/// returns true only when the cells differ by one on exactly one axis, e.g. (2,3) and (2,4)
	/// pass while (2,3) and (3,4) fail.
	/// </summary>
	private bool CompareIndex()
	{
		if (BlockManager.PTR.Map_Cover[(int)Fir.x, (int)Fir.y].code.Equals("0004") || 
			BlockManager.PTR.Map_Cover[(int)Sec.x, (int)Sec.y].code.Equals("0004"))
		{
			UIManager.PTR.ResetBlockCursor();
			return false;
		}
		
		if (Fir.x == Sec.x)
		{
			if (Fir.y == Sec.y + 1 || Fir.y == Sec.y - 1)
				return true;
			else
				return false;
		}
		else if (Fir.y == Sec.y)
		{
			if (Fir.x == Sec.x + 1 || Fir.x == Sec.x - 1)
				return true;
			else
				return false;
		}
		else
		{
			return false;
		}
	}
	#endregion
	
	#region << 7. 유저 입력을 감지하여 행동하는 메서드 >>
	public void CheckUserInput()
	{
		// 터치 정보 수집
		SetUserInput();

		// The item branch takes priority over a swap and needs only Fir, and it leaves Fir and Sec
		// as they are.
		if (UIManager.PTR.m_bisItemClick && Fir != new Vector2(-1, -1))
		{
			PTR.SetInputEnable(false);
			
			BlockManager.PTR.m_Status = LogicStatus.LOGIC;
			BlockManager.PTR.m_LogicSta = Logicorder.ITEM;
			
			m_bisFir = false;
		}
		else if (Fir != new Vector2(-1, -1) && Sec != new Vector2(-1, -1))
		{
			// 첫번째와 두번째가 인접한 블럭이 아닐경우 클리어
			if (!CompareIndex())
			{
				ClearInput();
				return;
			}
			
			PTR.SetInputEnable(false);
			// On rejection, MoveBlock_Tap has already re-enabled input; this branch also returns
			// BlockManager to INPUT with no pending logic step.
			if (MoveBlock_Tap(BlockManager.PTR.Map_Data, Fir, Sec))
			{
				BlockManager.PTR.m_Status = LogicStatus.LOGIC;
				BlockManager.PTR.m_LogicSta = Logicorder.MOVE_DV;
			}
			else
			{
				// 이동못함
				PTR.SetInputEnable(true);
				BlockManager.PTR.m_Status = LogicStatus.INPUT;
				BlockManager.PTR.m_LogicSta = Logicorder.NONE;
			}
		
			// Cleared after both outcomes so the next selection starts empty.
			ClearInput();
		}
	}
	#endregion
	
	#region << 8. 월드 포지션을 2차원 벡터로 변환하는 메서드 >>
	private Vector2 PosToVector2(Vector3 pos)
	{
		m_Temp = pos - Const.BLOCK_BPOS;
		float divx = (m_Temp.x / 76);		// 스케일 사이즈
		float divy = (m_Temp.y / -76);		// 스케일 사이즈
		
		return new Vector2(divx, divy);	
	}
	#endregion
	
	#region << 9. 블럭을 서로 이동시키는 메서드 >>
	/// <summary>
	/// Records both positions in DelStandPos before any check, so the list holds them even when the
	/// move is rejected. A move is refused when either block or its wrap block has fix_enable "1",
	/// or when either code is "-1".
	/// </summary>
	public bool MoveBlock_Tap(NormalBlock[,] map, Vector2 First, Vector2 Second)
	{
		string m_Temp;
			
		int fx = (int)First.x;
		int fy = (int)First.y;
		
		int sx = (int)Second.x;
		int sy = (int)Second.y;
		
		// 이동시킬 두 블럭의 인덱스 정보를 저장해 둔다
		BlockManager.PTR.m_BlockCombo.DelStandPos.Clear();
		BlockManager.PTR.m_BlockCombo.DelStandPos.Add(First);
		BlockManager.PTR.m_BlockCombo.DelStandPos.Add(Second);

		// 이동시키려는 블럭이 잠긴 블럭인지 확인
		if (map[fx, fy].fix_enable == "1" || map[sx, sy].fix_enable == "1" || 
			map[fx, fy].m_WrapBlock.fix_enable == "1" || map[sx, sy].m_WrapBlock.fix_enable == "1")
		{
			// 잠긴 블럭이라면 false 리턴
			PTR.SetInputEnable(true);
			return false;
		}
		
		// 이동시키려는 블럭이 생성된 블럭인지 확인
		if (map[fx, fy].code == "-1" || map[sx, sy].code == "-1")
		{
			PTR.SetInputEnable(true);
			return false;
		}
		
		// Each block takes the other's current position as its move target before the data is
		// swapped, so the targets come from the cells' positions before the swap.
		map[fx, fy].SetAddMovePos(map[sx, sy].m_vBlockPos);
		map[fx, fy].m_bMoveChk = true;
		
		map[sx, sy].SetAddMovePos(map[fx, fy].m_vBlockPos);
		map[sx, sy].m_bMoveChk = true;
		
		// Prefab names are exchanged through a temporary string, because each setter overwrites
		// the name the other one needs.
		m_Temp = map[fx, fy].m_goPrefab.name;
		map[fx, fy].SetPrefabName(map[sx, sy].m_goPrefab.name);
		map[sx, sy].SetPrefabName(m_Temp);
		
		// Three-way swap through a scratch NormalBlock: the first cell is copied into temp, the
		// second into the first, then temp into the second.
		NormalBlock temp = new NormalBlock();
		map[fx, fy].DeepCopy(temp);
		map[sx, sy].DeepCopy(map[fx, fy]);
		temp.DeepCopy(map[sx, sy]);
		
		temp = null;

		return true;
	}
	#endregion
}
