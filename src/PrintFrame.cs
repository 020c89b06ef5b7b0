/*
 * Shows a frame rate on the attached tk2dTextMesh, averaged over each UpdateInterval of scaled
 * time and capped at 60.
 */
using UnityEngine;

public class PrintFrame : MonoBehaviour {
		
	private float Accum;
	private float Frame;
	private float TimeLeft;
	private float FPS;
	public float UpdateInterval = 0.5F;

	tk2dTextMesh TM;
		
	// Use this for initialization
	void Start () {
		if(null == TM)
			TM = GetComponent<tk2dTextMesh>();
		TimeLeft = UpdateInterval;
	}
		
		
	// Update is called once per frame
	void Update () {
		TimeLeft -= Time.deltaTime * Time.timeScale;
		// Each frame adds timeScale squared over deltaTime; at timeScale 1 and 0.02 s that adds
		// 50.
		Accum += Time.timeScale / Time.deltaTime * Time.timeScale;
		++Frame;
		
		if(TimeLeft <= 0.0)
		{
			FPS = Accum / Frame;
			if(FPS > 60.0f)
				FPS = 60.0f;
			TM.text = "FPS : "  + FPS.ToString ("f2");
			TimeLeft = UpdateInterval;
			Accum = 0.0F;
			Frame = 0;
		}
	}
}
