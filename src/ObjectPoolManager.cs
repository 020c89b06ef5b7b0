/*
 * Creates one named pool per filled slot of the Prefab array, each as a child of the main pool
 * object, and registers it in MainPool.Pools.ObjPool under its name. FirstInit maps slots 0 to 7
 * to fixed names and sizes and skips empty or null slots. CreateObjectPool copies the sizes into a
 * new Pool before calling Init_ObjPool.
 */
using UnityEngine;
public class ObjectPoolManager : MonoBehaviour
{
	public GameObject m_goMainPool;
	public GameObject[] Prefab;

	public ObjectPoolManager()
	{
	}

	public void FirstInit()
	{
		// Every pool object is parented to the main pool, so without it no pools are made.
		if (null == this.m_goMainPool)
		{
			return;
		}
		// The length check lets a shorter array skip the later pools; with three prefabs, only the
		// first three pools exist.
		if (this.Prefab.Length >= 1 && this.Prefab[0] != null)
		{
			// This means preload 50, grow by 5, limit 150, cull count 1 and cull time 0.1.
			this.CreateObjectPool("Block_Eff", this.Prefab[0], 0x32, 5, 0x96, 1, 0.1f);
		}
		if (this.Prefab.Length >= 2 && this.Prefab[1] != null)
		{
			this.CreateObjectPool("BlockBack", this.Prefab[1], 0x40, 1, 0x40, 1, 0.1f);
		}
		if (this.Prefab.Length >= 3 && this.Prefab[2] != null)
		{
			this.CreateObjectPool("Block_Obs", this.Prefab[2], 0x40, 5, 0x50, 1, 0.1f);
		}
		if (this.Prefab.Length >= 4 && this.Prefab[3] != null)
		{
			this.CreateObjectPool("Block_Frame", this.Prefab[3], 0x20, 5, 0x40, 1, 0.1f);
		}
		if (this.Prefab.Length >= 5 && this.Prefab[4] != null)
		{
			this.CreateObjectPool("Dragon_Fire", this.Prefab[4], 0x14, 5, 0x40, 1, 0.1f);
		}
		if (this.Prefab.Length >= 6 && this.Prefab[5] != null)
		{
			this.CreateObjectPool("Lobby_Face", this.Prefab[5], 5, 10, 0xc8, 1, 0.1f);
		}
		if (this.Prefab.Length >= 7 && this.Prefab[6] != null)
		{
			this.CreateObjectPool("Rank_Face", this.Prefab[6], 6, 6, 0x64, 1, 0.1f);
		}
		if (this.Prefab.Length >= 8 && this.Prefab[7] != null)
		{
			this.CreateObjectPool("Block_Dummy", this.Prefab[7], 50, 5, 150, 1, 0.1f);
		}
	}

	private void CreateObjectPool(string poolname, GameObject prefab, int amount, int inc_amount, int limit_amount, int cull_count, float delay)
	{
		GameObject gameObject = new GameObject(poolname);
		gameObject.transform.parent = this.m_goMainPool.transform;
		gameObject.transform.localPosition = Vector3.zero;
		// The settings are set before Init_ObjPool runs, so initialisation can see them.
		Pool pool = gameObject.AddComponent<Pool>();
		pool.m_sParentName = poolname;
		pool.m_iPreLoadAmount = amount;
		pool.m_iIncAmount = inc_amount;
		pool.m_iLimitAmount = limit_amount;
		pool.m_iCullCount = cull_count;
		pool.m_fCullTime = delay;
		pool.Init_ObjPool(gameObject, prefab);
		MainPool.Pools.ObjPool.Add(poolname, pool);
	}
}
