/*
 * A popup class whose constructor, finalizer and Init are empty.
 */
using UnityEngine;

public class UI_Popup
{
	public UI_Popup()
	{
	}
	~UI_Popup()
	{
	}
	public void Init()
	{
	}
}
