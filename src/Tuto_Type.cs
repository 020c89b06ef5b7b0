// Tuto_Type.cs


public enum Tuto_Type
{
	NONE = 0,

	/// <summary>
	/// INGAME is 1, LOBBY 2 and POPUP 3, so LENGTH equals 4.
	/// </summary>
	INGAME,
	LOBBY,
    POPUP,

	LENGTH
};
