/*
 * Logs one message at start, then logs on number-key releases at Unity's info, warning and error
 * levels.
 */
using UnityEngine;

public class Test2 : MonoBehaviour
{
	void Start () 
    {
        Debug.Log("Test");
	}
	
	void Update ()
    {
	    if(Input.GetKeyUp(KeyCode.Alpha1))
        {
            Debug.Log("Test");
        }
        if(Input.GetKeyUp(KeyCode.Alpha2))
        {
            try
            {

            }
            catch(System.Exception e)
            {
                Debug.LogException(e);
            }
        }
        // GetKeyUp is true only in the frame the key is released, so each press logs once.
        if(Input.GetKeyUp(KeyCode.Alpha3))
        {
            Debug.LogWarning("Test");
        }
        if (Input.GetKeyUp(KeyCode.Alpha4))
        {
            Debug.LogError("Test");
        }
	}
}
