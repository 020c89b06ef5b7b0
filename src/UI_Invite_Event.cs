/*
 * One entry in the invite list. Tapping it toggles a check mark and adds this entry's UID to, or
 * removes it from, NetworkManager's not-in-game friend list.
 */
using UnityEngine;
using System.Collections.Generic ;

public class UI_Invite_Event : MonoBehaviour {

	public string UID = string.Empty ;

	public GameObject m_goCheck ;
	/// <summary>
	/// Starts as checked, so the first tap unchecks the entry.
	/// </summary>
	bool m_bisCheck = true ;

	void Awake()
	{
		m_goCheck = transform.FindChild("I_Check").gameObject ;

		GetComponent<tk2dUIItem>().OnClick += ToggleCheck ;
	}

	public void ToggleCheck()
	{
		SoundManager.PTR.PlayOnceSound("click") ;

		if(m_bisCheck)
		{
			m_goCheck.SetActive(false) ;

			// Both branches check Contains first, so the list never gets the same UID twice.
			if(NetworkManager.PTR.m_NotGameFriendList.Contains(UID))
				NetworkManager.PTR.m_NotGameFriendList.Remove(UID) ;
		}
		else
		{
			m_goCheck.SetActive(true) ;

			if(!NetworkManager.PTR.m_NotGameFriendList.Contains(UID))
				NetworkManager.PTR.m_NotGameFriendList.Add(UID) ;
		}

		m_bisCheck = !m_bisCheck ;
	}

}
