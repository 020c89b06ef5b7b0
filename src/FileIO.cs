using System;
using UnityEngine;
using System.IO;

/// <summary>
/// Builds per-platform paths for local files and reads or writes them. The log file is stored
/// encrypted through AESPlayerPrefs with its static key.
/// </summary>
public class FileIO
{
	//로컬 데이터에 파일이 지정한 파일이 존재하는지 체크 후 존재하면 true반환 아니면 false반환
	public static bool IsLocalFileExist(string fileName){
		string AppPath = FileIO.GetFilePath(fileName);
		if(System.IO.File.Exists(AppPath)){
			return true;
		}else{
			return false;
		}
	}

	//플랫폼마다 저장되는 파일 패스 방식이 틀림
	public static string GetFilePath(string fileName){
		// Platforms other than iOS, Android and the Windows and macOS editors get an empty string.
		// File.Exists then returns false, and opening a FileStream on it throws.
		string sResult = string.Empty;
		
		//아이폰이나 안드로이드 플랫폼일때
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android){
			//그 버전의 스트리밍 파일의 완전히 권한을 가진 경로를 반환 (writeable)
			string androidPath = Application.persistentDataPath + "/" + fileName;
			sResult = androidPath;
		}else if(Application.platform == RuntimePlatform.WindowsEditor){
			// The Windows editor always uses the root of drive D, which must exist.
			string androidPath = "d://" + fileName;
			sResult = androidPath;
		}else if(Application.platform == RuntimePlatform.OSXEditor){
			string windowPath = Application.dataPath + "/" + fileName;
			sResult = windowPath;
		}
		return sResult;
	}

	public static void LoadLocalGameData(){
	}
	
	///
	/// <summary>
	/// 파일에 저장된 파일의 Stream값을 반환하는 메서드
	/// </summary>
	///
	/// <param name="FileName">Data를 읽어들일 대상의 파일 명</param>
	/// <returns>로컬에 저장된 파일의 Stream형식으로 반환</returns>
	///
	public static Stream ReadDataFileStream(string FileName){
		string fPath = FileIO.GetFilePath(FileName);
		if(File.Exists(fPath)){
			// The caller owns the returned stream and must close it; null means the file is
			// missing.
			FileStream fs = new FileStream(fPath, FileMode.Open, FileAccess.Read);
			return fs;
		}else{
			return null;
		}
	}

	///
	/// <summary>
	/// 파일에 저장된 파일의 string값을 반환하는 메서드
	/// </summary>
	///
	/// <param name="FileName">Data를 읽어들일 대상의 파일 명</param>
	/// <returns>로컬에 저장된 파일의 string형식으로 반환
	/// <para>문자 그대로 사용가능</para><br/></returns>
	///
	public static string ReadDataFileString(string FileName){
		string fPath = FileIO.GetFilePath(FileName);
		if(File.Exists(fPath)){
			FileStream fs = new FileStream(fPath, FileMode.Open, FileAccess.Read);
			StreamReader reader = new StreamReader(fs);
			string str = null;
			str = reader.ReadToEnd();
			reader.Close();
			fs.Close();
			return str;
		}else{
			return null;
		}
	}

	///
	/// <summary>
	/// 넘어오는 String을 파일로 저장하는 메서드
	/// </summary>
	///
	/// <param name="filename">파일의 이름과 확장자까지 명시[예: filename.bmp]</param>
	/// <param name="Data">새로 저장할 문자열 타입(JSON)을 넘겨준다[예: _JSON]</param>
	///
	public static void WriteLogDataFileString(string filename,string Data){

		//Prepare the string containing the encrypted text
		string encryptedpass = string.Empty;
		
		//폴더 경로 잡기
		string fPath = FileIO.GetFilePath(filename);
		
		//암호화된 문자열 생성
		encryptedpass = AESPlayerPrefs.EncryptString(Data);
		
		//파일 스트림 생성
		Stream s = new FileStream(fPath, FileMode.Create, FileAccess.Write);

		//파일 쓰기 인터페이스 개체를 생성하여 스트림 연결
		TextWriter tw = new StreamWriter(s);
		
		//파일에 작성
		tw.Write(encryptedpass);
		
		//파일 인터페이스 닫기
		tw.Close();

		//파일 스트림 닫기
		s.Close();
	}

	///
	/// <summary>
	/// 파일 읽어들이는 메서드
	/// 해당하는 파일을 읽어들여 String()값으로 반환
	/// </summary>
	///
	/// <param name="filename">파일의 이름과 확장자까지 명시[예: filename.bmp]</param>
	/// <returns>파일에 담긴 문자열(JSON)값</returns>
	///
	public static string ReadLogDataFileString(string filename){
		//Prepare the string containing the encrypted text
		string encryptedpass = string.Empty;
		// Stays empty only when the file is missing. A file that is not valid encrypted Base64
		// makes DecryptString throw to the caller.
		string decryptedpass = string.Empty;
		
		//폴더 경로 잡기
		string fPath = FileIO.GetFilePath(filename);
		
		//파일 내용 읽기
		if(File.Exists(fPath)){
			//파일 스트림 생성
			Stream s = new FileStream(fPath, FileMode.Open, FileAccess.Read);
			
			//파일 읽기 인터페이스 개체를 생성하여 스트림 연결
			TextReader tw = new StreamReader(s);
			
			//파일을 읽어들여 문자열화 시킴
			encryptedpass = tw.ReadToEnd();

			//파일 인터페이스 닫기
			tw.Close();
			
			//파일 스트림 닫기
			s.Close();
			
			//복호화된 문자열 생성
			decryptedpass = AESPlayerPrefs.DecryptString(encryptedpass);
			
			return decryptedpass;
		}

		return decryptedpass;
	}
}
