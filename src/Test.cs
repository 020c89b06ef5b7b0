using UnityEngine;

/// <summary>
/// Keyboard test harness: key 1 creates a stage prefab and key 2 fires the test event.
/// </summary>
public class Test : MonoBehaviour
{
    public delegate void DTest();
    event DTest d_Test;
    StageLoader m_StageLoader = null;

	void Start () 
    {
        m_StageLoader = new StageLoader();
	}

    void SubscribeTest()
    {
        // LogTestOnce removes itself after it runs, so the handler fires once per subscription.
        d_Test += LogTestOnce;
    }

    void LogTestOnce()
    {
        Debug.Log("Test");
        d_Test -= LogTestOnce;
    }

	void Update ()
    {
        if (Input.GetKeyUp(KeyCode.Alpha1))
            m_StageLoader.Create();

        if (Input.GetKeyUp(KeyCode.Alpha2))
        {
            // If nothing is subscribed the event is null, and pressing key 2 does nothing.
            if (d_Test != null)
                d_Test();
        }
	}
}


public class StageLoader
{
    GameObject m_go;
    Transform m_goTM;

    GameObject m_goRes = null;

    /// <summary>
    /// Every call loads the prefab and creates a new instance at the origin. Earlier instances are
    /// kept, and the stored references are replaced by the new one.
    /// </summary>
    public void Create()
    {
        m_goRes = Resources.Load("Prefab/Stage/Stage001") as GameObject;
        m_go = Object.Instantiate(m_goRes) as GameObject;
        m_goTM = m_go.GetComponent<Transform>();
        m_goTM.localPosition = new Vector3(0, 0, 0);
    }

}
