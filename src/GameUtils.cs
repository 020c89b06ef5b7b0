/*
 * Provides static helpers that instantiate a Resources prefab at the origin, find a scene object
 * by name, time the span between STime and ETime through shared static fields, and evaluate a
 * quadratic Bezier curve.
 */
using UnityEngine;

using System.Diagnostics;

using System.Xml.Serialization;

public class GameUtils : MonoBehaviour {
	
	#region 시간 측정 기능 구현

	public static GameObject CreateInst(string path){
		// The as cast yields null when the asset is missing or is not a GameObject.
		GameObject SourceObject = Resources.Load(path) as GameObject;
		GameObject TargetObject = GameObject.Instantiate(SourceObject, Vector3.zero, Quaternion.identity) as GameObject;
		return TargetObject;
	}

	public static GameObject FindGO(string name){
		GameObject TargetObject = GameObject.Find(name);
		return TargetObject;
	}
	//StopWatch free time
	static Stopwatch sw = new Stopwatch();
	
	//start time
	static float Start = 0.0f;
	
	//end time
	static float End = 0.0f;
	
	static float result = 0.0f;
	
	
	/**
    start time, end time 설정 함수 
    */
	public static void STime(){
		Start = Time.time;
	}
	
	public static void ETime(string name){
		End = Time.time;
		
		result = End - Start;
		
		result = 0.0f;
	}
	#endregion
	
	#region // 베지어함수

	public static Vector3 Bezier(Vector3  oriPos, Vector3 midPos, Vector3 endPos, float T)
	{
		Vector3 pos;
		// Quadratic Bezier weights per axis: T=0.5 gives 0.25, 0.5 and 0.25, so T=0 returns oriPos
		// and T=1 returns endPos.
		pos.x = oriPos.x * (1 - T) * (1 - T) + midPos.x * 2 * T * (1 - T) + endPos.x * T * T;
		pos.y = oriPos.y * (1 - T) * (1 - T) + midPos.y * 2 * T * (1 - T) + endPos.y * T * T;
		pos.z = oriPos.z * (1 - T) * (1 - T) + midPos.z * 2 * T * (1 - T) + endPos.z * T * T;
		return pos;
	}
	#endregion
}
