/*
 * Keeps inactive copies of one prefab queued under a parent object, handing them out with Spawn
 * and taking them back with DeSpawn. Init_ObjPool must run first: it creates the queue and
 * preloads m_iPreLoadAmount copies, and Spawn adds m_iIncAmount more once m_iCount falls to
 * m_iMinCount or below. m_iCount tracks queued copies; when DeSpawn pushes it past m_iLimitAmount,
 * a coroutine destroys m_iCullCount copies every m_fCullTime seconds until it is back at the
 * limit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pool : MonoBehaviour
{
	Queue<GameObject>	m_Pool;
	GameObject	m_goPrefab;
	GameObject	m_goParent;
	GameObject	m_goTemp;
	
	public string		m_sParentName;
	int		m_iMinCount = 5;
	public int		m_iCount;
	public int		m_iPreLoadAmount;
	public int		m_iIncAmount;
	public int		m_iLimitAmount;
	public int		m_iCullCount;
	public float	m_fCullTime;
	/// <summary>
	/// Set while CullPrefab runs, so DeSpawn starts only one cull at a time.
	/// </summary>
	bool			m_bisCullActive = false;

	public void Init_ObjPool(GameObject Parent, GameObject Prefab)
	{
		m_Pool = new Queue<GameObject>();

		if(null == m_goPrefab)
			m_goPrefab = Prefab;

		if(null == m_goParent)
			m_goParent = Parent;

		for(int i = 0; i < m_iPreLoadAmount; ++i)
		{
			m_goTemp = Instantiate(m_goPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			m_goTemp.transform.parent = m_goParent.transform;
			m_goTemp.transform.localPosition = Vector3.zero;
			m_goTemp.gameObject.SetActive(false);
			m_Pool.Enqueue(m_goTemp);
			++m_iCount;
		}
	}

	public void CreatePool()
	{
		for(int i = 0; i < m_iIncAmount; ++i)
		{
			m_goTemp = Instantiate(m_goPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			m_goTemp.transform.parent = m_goParent.transform;
			m_goTemp.transform.localPosition = Vector3.zero;
			m_goTemp.gameObject.SetActive(false);
			m_Pool.Enqueue(m_goTemp);
			++m_iCount;
		}
	}
	
	IEnumerator CullPrefab()
	{
		m_bisCullActive = true;
		yield return null;
		// Whole batches are removed, so with limit 10, count 12 and m_iCullCount 5, one pass
		// leaves 7.
		while(m_iLimitAmount < m_iCount)
		{
			for(int i=0; i < m_iCullCount; ++i)
			{
				GameObject Temp = m_Pool.Dequeue();
				Destroy(Temp.gameObject);
				--m_iCount;
			}
			yield return new WaitForSeconds(m_fCullTime);
		}
		m_bisCullActive = false;
		yield return null;
	}

	public GameObject Spawn(Transform parent)
	{
		if(m_iCount <= m_iMinCount)
			CreatePool();
		
		GameObject	Prefab = m_Pool.Dequeue();
		Prefab.gameObject.SetActive(true);
		Prefab.transform.parent = parent;
		--m_iCount;
		return Prefab;
	}
	
	public void DeSpawn(GameObject prefab)
	{
		prefab.transform.parent = m_goParent.transform;
		prefab.transform.localPosition = Vector3.zero;
		prefab.gameObject.SetActive(false);
		m_Pool.Enqueue(prefab);
		++m_iCount;
		if(m_iLimitAmount < m_iCount && false == m_bisCullActive)
			StartCoroutine(CullPrefab());
	}
	
	public void RemoveAll()
	{		
		for(int i = 0; i < m_iCount; ++i)
		{
			GameObject Temp = m_Pool.Dequeue();
			GameObject.Destroy(Temp);
		}
		m_Pool.Clear();
		m_iCount = 0;
	}
}
