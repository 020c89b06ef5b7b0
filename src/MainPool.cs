/*
 * Holds one shared ObjectPool whose dictionary maps string keys to Pool components.
 */
using System.Collections.Generic;
using UnityEngine;


public static class MainPool
{
    public static readonly ObjectPool Pools = new ObjectPool();
}

public class ObjectPool
{
	public Dictionary<string, Pool> ObjPool = new Dictionary<string, Pool>();
}
