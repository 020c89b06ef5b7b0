/*
 * Bit-flag enums in which each member sets one bit, and LENGTH, int.MaxValue, has all 31 low bits
 * set.
 */
using UnityEngine;

public enum eNetStart
{
	NONE = 1 << 0,
	UNIBILL = 1 << 1,

	LENGTH = int.MaxValue,
}

public enum eObsActive
{
	NONE		= 1 << 0,
	FLOWER		= 1 << 1,
	BARREL		= 1 << 2,
	ROCK		= 1 << 3,
	NAUTIL		= 1 << 4,
	NET			= 1 << 5,
	IVY			= 1 << 6,
	BOMB		= 1 << 7,
	BIGPIG		= 1 << 8,
	CANNON		= 1 << 9,
	/// <summary>
	/// DIRTY is 1024; bit 11 is left unused, and LIGHT is 4096.
	/// </summary>
	DIRTY		= 1 << 10,
	// 건들지 말자!! 계산이 꼬인다.
	LIGHT		= 1 << 12,
	BOSS		= 1 << 13,
	ICEPERL		= 1 << 14,
	SILVER		= 1 << 15,
	COMBO		= 1 << 16,
	SMALLPIG	= 1 << 17,
	NAUTIL2		= 1 << 18,
	BARREL2		= 1 << 19,

	LENGTH = int.MaxValue,
}
