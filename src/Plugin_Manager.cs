/*
 * Bridges Unity to an Android Java plugin through JNI. FirstInit must run before any other call,
 * because Initialize caches the current activity and every plugin call passes it as its first
 * argument. CheckNetworkStatus sets NetworkManager's network flag from the plugin's reported
 * connection type.
 */
using UnityEngine;

public class Plugin_Manager : MonoBehaviour
{
	private AndroidJavaObject AJO = null;
	private AndroidJavaClass Main_Act = null;
	private AndroidJavaClass Plugin_Act = null;

	static Plugin_Manager m_Inst = null;
	/// <summary>
	/// Uses an existing instance in the scene, or creates a new GameObject holding one if none is
	/// found.
	/// </summary>
	public static Plugin_Manager PTR
	{
		get
		{
			if (null == m_Inst)
			{
				m_Inst = FindObjectOfType(typeof(Plugin_Manager)) as Plugin_Manager;
			}

			if (null == m_Inst)
			{
				GameObject kObj = new GameObject("PluginManager");
				m_Inst = kObj.AddComponent<Plugin_Manager>();
			}

			return m_Inst;
		}
	}

	public void FirstInit()
	{
		int status = Initialize();
		if( status == 0 ) Debug.Log("Android Plugin Load Failed");
		else Debug.Log("Android Plugin Load Successed");
	}

	int Initialize()
	{
		AndroidJNI.AttachCurrentThread();

		Main_Act = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		Plugin_Act = new AndroidJavaClass("com.dorteria.plugin.Android_Plugin");

		if(Main_Act != null)
		{
			AJO = Main_Act.GetStatic<AndroidJavaObject> ("currentActivity");
			// Returns 1 only when the activity was obtained; FirstInit logs 0 as a failed load.
			if (AJO != null ) return 1;
			else return 0;
		}
		else return 0;
	}

	public string GetInstalAppList()
	{
		string strResult = string.Empty;
		strResult = Plugin_Act.CallStatic<string> ("GetApplicationName", AJO);
		return strResult;
	}

	public void Run_Application(string package_name)
	{
		Plugin_Act.CallStatic ("RunApp", AJO, package_name);
	}

	public void CheckNetworkStatus()
	{
		int nCheckVal = 0;
		nCheckVal = Plugin_Act.CallStatic<int>("GetNetworkStatus", AJO);
		switch(nCheckVal)
		{
			case (int)eNetworkType.MOBILE:
				NetworkManager.m_bisNetwork = true;
			break;

			case (int)eNetworkType.WIFI:
				NetworkManager.m_bisNetwork = true;
			break;

			case (int)eNetworkType.MOBILE_WIFI_NONE:
				NetworkManager.m_bisNetwork = false;
			break;

			default:
				NetworkManager.m_bisNetwork = false;
				break;
		}

		// Clearing the UNIBILL bit afterwards means InAppManager.FirstInit runs once, on the first
		// check that finds a network.
		if(NetworkManager.m_bisNetwork && (NetworkManager.PTR.m_eNetStart & eNetStart.UNIBILL) != 0)
		{
			InAppManager.PTR.FirstInit();
			NetworkManager.PTR.m_eNetStart &= ~eNetStart.UNIBILL;
		}
	}
}
