/*
 * Two web view orientations: Portrait as 0 and LandScape as 1.
 */
using UnityEngine;

public enum UniWebViewOrientation
{
	Portrait = 0,
	LandScape
}
