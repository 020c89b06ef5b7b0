/*
 * Player data class with only an empty constructor.
 */
using UnityEngine;

public class PlayerData {

	public PlayerData()
	{
	}
}
