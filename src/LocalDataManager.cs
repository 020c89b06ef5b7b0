/*
 * Holds the game's LocalData and persists it to "LocalData.dat", at the path built by FileIO,
 * through AESPlayerPrefs. FirstInit creates fresh defaults, SaveLocalData writes the current
 * object, and LoadLocalData replaces it with what was read.
 */
using UnityEngine;

public class LocalDataManager : MonoBehaviour
{
	#region << 0. 멤버변수 영역 >>
	public LocalData Data;
	
	#endregion
	
	#region << 1. 인스턴스 >>
	private static LocalDataManager m_inst = null;
	public static LocalDataManager PTR
	{
		get
		{
			if (null == m_inst)
			{
				m_inst = FindObjectOfType(typeof(LocalDataManager)) as LocalDataManager;
			}
			
			if (null == m_inst)
			{
				GameObject go = new GameObject("LocalDataManager");
				m_inst = go.AddComponent<LocalDataManager>();
			}
			
			return m_inst;
		}
	}
	#endregion

	#region << 2. 초기화 메서드 >>
	public void FirstInit()
	{
		Data = new LocalData();
		Data.SetDataInit();
	}
	#endregion 

	#region << 3. 로컬 데이터 저장 메서드 >>
	public void SaveLocalData()
	{
		string filepath = FileIO.GetFilePath("LocalData.dat");		
		AESPlayerPrefs.SaveNormalData(filepath, Data);
	}
	#endregion

	#region << 4. 로컬 데이터 읽기 메서드 >>
	public void LoadLocalData()
	{
		string filepath = FileIO.GetFilePath("LocalData.dat");
		// If the load returns null, Data becomes null and Compatibility is skipped, so callers see
		// a null Data.
		Data = (LocalData)AESPlayerPrefs.LoadNormalData(filepath);
		if (Data != null)
		{
			Data.Compatibility();
		}
	}
	#endregion
	
	#region << 5. 빈 객체 대입 메서드 >>
	/// <summary>
	/// After this call, code reading Data must handle null until FirstInit or LoadLocalData sets it
	/// again.
	/// </summary>
	public void ClearData()
	{
		Data = null;
	}
	#endregion
}
