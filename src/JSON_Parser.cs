using System;
using UnityEngine;
using System.IO;
using LitJson;

public class JSON_Parser {

	/// <summary>
	/// Shared by every method and overwritten on each parse, so no earlier result survives the next
	/// call.
	/// </summary>
	private static JsonData JData;

	///
	/// <summary>
	/// 받아온 JSON 데이터로 Player UID를 가져오는 메서드 단, 다른 플랫폼에서만 사용한다 ios 일때는 getUserID사용
	/// </summary>
	///
	/// <param name="Data">플랫폼에서 받아온 JSON데이터</param>
	/// <returns>플랫폼에 설정된 Player UID</returns>
	///
	public static string GetPlayerUID(string Data){
		JData = JsonMapper.ToObject(Data);
		return JData["user_id"].ToString();
	}

	///
	/// <summary>
	/// 받아온 JSON 데이터로 Player AccessToken 가져오는 메서드
	/// </summary>
	///
	/// <param name="Data">플랫폼에서 받아온 JSON데이터</param>
	/// <returns>플랫폼에 설정된 Player Access Token</returns>
	///
	public static string GetPlayerAccessToken(string Data){
		JData = JsonMapper.ToObject(Data);
		return JData["access_token"].ToString();
	}
	
	///
	/// <summary>
	/// 받아온 JSON 데이터로 현재 친구 목록의 FB UID를 가져오는 것과 그 친구들의 FB이름을 가져오는 메서드
	/// </summary>
	///
	/// <param name="Data">플랫폼에서 받아온 JSON데이터</param>
	///
	public static void GetFriendUIDList(string Data){

		JData = JsonMapper.ToObject(Data);

		// "data" must be an array whose items carry "id" and "name". Each id is added with its
		// name as the value.
		for(int i = 0 ; i < JData["data"].Count ; i ++){
			NetworkManager.PTR.m_All_Friend_UID_List.Add(JData["data"][i]["id"].ToString(), JData["data"][i]["name"].ToString());
		}		
	}
		
	///
	/// <summary>
	/// 로그 데이터 파일 있으면 로그 데이터 파일 읽기
	/// </summary>
	///
	public static void LogDataFileParsing(){
		//로그 데이터 저장할 변수
		string LogData = string.Empty;

		//파일 이름으로 풀 패스 잡기
		string fPath = FileIO.GetFilePath("LocalData.dat");
		
		//파일 있는지 확인
		if(File.Exists(fPath)){
			//로그 데이터를 텍스트 파일에서 읽어서 가져온 후
			LogData = FileIO.ReadLogDataFileString("LocalData.dat");
			
			//JSON 데이터를 읽어 PlayerManager에 데이터 개수를 저장해줌
			JSONDatatoClientData(LogData);
			
			//파일을 지움
			File.Delete(fPath);

		}

	}

	private static void JSONDatatoClientData(string Data){
		JData = JsonMapper.ToObject(Data);
		// Stores the number of top-level entries, so a three-element array or an object with three
		// members gives 3.
		PlayerManager.PTR.m_iDataIdx = JData.Count;
	}
	
	#region // FB Delegate Data
	///
	/// <summary>
	/// 받아온 JSON 데이터로 FB서버에서 날라온 초데 완료 UID List를 가져오는 메서드 단, 다른 플랫폼에서만 사용
	/// </summary>
	///
	/// <param name="Data">플랫폼 Native 함수에서 받아온 JSON데이터</param>
	/// <returns>문자열로 처리(Unity_Server에서 , 문자로 구분 지어줌</returns>
	///
	public static string JSON_INVITE_DATA(string Data){
		string Result = string.Empty;
		
		JData = JsonMapper.ToObject(Data);
		
		int Count = JData["to"].Count;
		
		// Joins the "to" entries with commas and no trailing comma: ["a","b","c"] becomes "a,b,c",
		// and an empty array gives an empty string.
		for(int i = 0 ; i < Count ; i ++){
			if(Count - 1 == i){
				Result += JData["to"][i].ToString();
			}else{
				Result += (JData["to"][i].ToString() + ",");
			}
		}
		return Result;
	}
	#endregion

	#region // Google Play Data
	///
	/// <summary>
	/// 받아온 JSON 데이터로 Google Play 구매 Response UniqueId 받아오는 메서드 단, 다른 플랫폼에서만 사용
	/// </summary>
	///
	/// <param name="Data">플랫폼에서 받아온 JSON데이터</param>
	/// <returns>플랫폼에 설정된 json</returns>
	///
	public static string GetSignedJSONData(string Data){
		JData = JsonMapper.ToObject(Data);
		return JData["json"].ToString();
	}

	///
	/// <summary>
	/// 받아온 JSON 데이터로 Google Play 구매 Response Signature 받아오는 메서드 단, 다른 플랫폼에서만 사용
	/// </summary>
	///
	/// <param name="Data">플랫폼에서 받아온 JSON데이터</param>
	/// <returns>플랫폼에 설정된 Signature</returns>
	///
	public static string GetSignatureData(string Data){
		JData = JsonMapper.ToObject(Data);
		return JData["signature"].ToString();
	}

	///
	/// <summary>
	/// 받아온 JSON 데이터로 Google Play 구매 Response UserId 받아오는 메서드 단, 다른 플랫폼에서만 사용
	/// </summary>
	///
	/// <param name="Data">플랫폼에서 받아온 JSON데이터</param>
	/// <returns>플랫폼에 설정된 UserID</returns>
	///
	public static string GetUserIDJsonData(string data){
		JData = JsonMapper.ToObject(data);
		return JData["userId"].ToString();
	}

	///
	/// <summary>
	/// 받아온 JSON 데이터로 Google Play 구매 Response ReceiptId 받아오는 메서드 단, 다른 플랫폼에서만 사용
	/// </summary>
	///
	/// <param name="Data">플랫폼에서 받아온 JSON데이터</param>
	/// <returns>플랫폼에 설정된 ReceiptID</returns>
	///
	public static string GetReceiptIDJsonData(string data){
		JData = JsonMapper.ToObject(data);
		return JData["receiptId"].ToString();
	}
	#endregion

	#region // Apple App Store Data
	///
	//  Summary : 받아온 JSON 데이터로 SetIOSBillingData 가져오는 메서드 단, 다른 플랫폼에서만 사용
	///
	//  Message : 플랫폼에서 받아온 JSON데이터
	//  Returns : 전처리된 문자열
	///
	public static string SetIOSBillingData(string Data)
	{
		//애플 쪽에서 넘어오는 스트링에 이상한 값들이 붙어있어 이를 제거하는 과정을 
		//전처리 후 스트링을 리턴
		string Buffer = string.Empty;
		string ReBuff = string.Empty;
		// Data must not be empty, or Data[0] throws. Only text that starts with '{' is changed;
		// anything else is returned as is.
		if (Data[0].Equals('{'))
		{
			// Every '\n' and '\t' is removed wherever it occurs, while '\r' and spaces stay.
			Buffer = Data.Replace("\n", string.Empty);
			
			ReBuff = Buffer.Replace("\t", string.Empty);
		}
		else
		{
			ReBuff = Data;
		}

		return ReBuff;
	}
	#endregion
}
