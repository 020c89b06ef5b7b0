using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Static helpers that AES-encrypt strings and XML or binary files, and wrap PlayerPrefs. Every
/// routine derives the key and IV from a password, with the salt set to the ASCII digits of the
/// password length. For example, a 12-character password always uses the salt bytes "12", so the
/// same password gives the same key and IV on every call.
/// </summary>
public class AESPlayerPrefs {

	/// <summary>
	/// Default password for every overload without a key argument. Changing it makes all strings
	/// and files saved with the old value undecryptable.
	/// </summary>
	private static string Key = "YOUR_ENCRYPTION_KEY";

	///
	/// <summary>
	/// String암호화
	/// </summary>
	///
	/// <param name="Data">암호화할 문자열</param>
	/// <returns>암호화된 문자열</returns>
	///
	public static string EncryptString(string Data){
		// Any failure, including a null Data, is caught and gives an empty string. An empty result
		// therefore always means failure, since even an empty input encrypts to one 16-byte
		// padding block of 24 Base64 characters.
		string encryptResult = string.Empty;

		// The 32-byte key is drawn before the 16-byte IV from one PasswordDeriveBytes stream.
		// Every decryptor repeats this order and these sizes, so changing either breaks reading
		// existing data. With the default CBC mode and PKCS7 padding, the output grows to the next
		// multiple of 16: 20 UTF-8 bytes become 32 cipher bytes and 44 Base64 characters, and
		// exactly 16 bytes become 32. FlushFinalBlock has to run before ms.ToArray(), or the last
		// block is missing.
		try{
			//RijndaelManaged객체 생성
			RijndaelManaged RMCrypto = new RijndaelManaged();
			
			//암호화할 문자열을 Byte로 변환
			byte[] Buffer = Encoding.UTF8.GetBytes(Data);
			
			//Salt 값 문자열을 바이트로 
			byte[] baSalt = Encoding.ASCII.GetBytes(Key.Length.ToString());
	
			//비밀번호를 가지고 key와 iv를 생성
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(Key, baSalt);
			
			//RijndaelManaged객체 암호화,복호화 시킬 개체 생성
			//pdb.GetBytes(int cb)는 키의 바이트크기를 전달
			ICryptoTransform ct = RMCrypto.CreateEncryptor(pdb.GetBytes(32), pdb.GetBytes(16));
	
			//메모리 스트림 개체 생성 : 읽고 쓰기가 가능한 메모리 스트림
			MemoryStream ms = new MemoryStream();
			
			//메모리 스트림과 암호화,복호화 시킬 개체를 인자로 CryptoStream개체 생성
			//CryptoStreamMode.Write : 스트림을 씀
			CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);
	
			//현재 CryptoStream개체를 이용해 Buffer 바이트배열에 있는 내용을 처음 문자부터 마지막까지(Buffer.Length)
			cs.Write(Buffer, 0, Buffer.Length);
	
			//버퍼의 데이터를 비우고 암호화 상태를 지운다
			cs.FlushFinalBlock();
	
			//MemoryStream의 내용을 배열형식으로 반환
			byte[] baEncrypted = ms.ToArray();
			
			//메모리 스트림을 닫음
			ms.Close();
	
			//CryptoStream을 닫음
			cs.Close();


			//암호화된 바이트 값을 문자열로 변환
			encryptResult = Convert.ToBase64String(baEncrypted);

		}catch(IOException){
		}catch(SerializationException){
		}catch(Exception){
		}
		//리턴
		return encryptResult;
	}

	/// <summary>
	/// String암호화
	/// </summary>
	///
	/// <param name="Data">암호화할 문자열</param>
	/// <param name="Pwd">암호화할 때 사용할 Salt 값(키값)</param>
	/// <returns>암호화된 문자열</returns>
	///
	public static string EncryptString(string Data,string Pwd){
		//RijndaelManaged객체 생성
		RijndaelManaged RMCrypto = new RijndaelManaged();
		
		//암호화할 문자열을 Byte로 변환
		byte[] Buffer = Encoding.UTF8.GetBytes(Data);
		
		//Salt 값 문자열을 바이트로 
		byte[] baSalt = Encoding.ASCII.GetBytes(Pwd.Length.ToString());

		//비밀번호를 가지고 key와 iv를 생성
		PasswordDeriveBytes pdb = new PasswordDeriveBytes(Pwd, baSalt);
		
		//RijndaelManaged객체 암호화,복호화 시킬 개체 생성
		//pdb.GetBytes(int cb)는 키의 바이트크기를 전달
		ICryptoTransform ct = RMCrypto.CreateEncryptor(pdb.GetBytes(32), pdb.GetBytes(16));

		//메모리 스트림 개체 생성 : 읽고 쓰기가 가능한 메모리 스트림
		MemoryStream ms = new MemoryStream();
		
		//메모리 스트림과 암호화,복호화 시킬 개체를 인자로 CryptoStream개체 생성
		//CryptoStreamMode.Write : 스트림을 씀
		CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Write);

		//현재 CryptoStream개체를 이용해 Buffer 바이트배열에 있는 내용을 처음 문자부터 마지막까지(Buffer.Length)
		cs.Write(Buffer, 0, Buffer.Length);

		//버퍼의 데이터를 비우고 암호화 상태를 지운다
		cs.FlushFinalBlock();

		//MemoryStream의 내용을 배열형식으로 반환
		byte[] baEncrypted = ms.ToArray();
		
		//메모리 스트림을 닫음
		ms.Close();

		//CryptoStream을 닫음
		cs.Close();

		
		//암호화된 바이트 값을 문자열로 변환
		string encryptResult = Convert.ToBase64String(baEncrypted);

		//리턴
		return encryptResult;
	}




	///
	/// <summary>
	/// String복호화
	/// </summary>
	///
	/// <param name="Data">복호화할 문자열</param>
	/// <returns>복호화된 문자열</returns>
	///
	public static string DecryptString(string Data){
		
		//RijndaelManaged객체 생성
		RijndaelManaged RMCrypto = new RijndaelManaged();
		
		//Base64로 인코딩 되어있는 값을 바이트로 변환
		byte[] baData = Convert.FromBase64String(Data);
		
		//Salt 값 문자열을 바이트로
		byte[] baSalt = Encoding.ASCII.GetBytes(Key.Length.ToString());
		
		//비밀번호를 가지고 key와 iv를 생성
		PasswordDeriveBytes pdb = new PasswordDeriveBytes(Key, baSalt);
		
		//RijndaelManaged객체 암호화,복호화 시킬 개체 생성
		//pdb.GetBytes(int cb)는 키의 바이트크기를 전달
		ICryptoTransform ct = RMCrypto.CreateDecryptor(pdb.GetBytes(32), pdb.GetBytes(16));
		
		//메모리 스트림 개체
		MemoryStream ms = new MemoryStream(baData);
		
		//메모리 스트림과 암호화,복호화 시킬 개체를 인자로 CryptoStream개체 생성
		//CryptoStreamMode.Read : 스트림을 읽음
		CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Read);
		
		//암호화시 바이트 수보다 복호화 시킬 바이트수가 커서는 안된다
		//그래서 임의의 크기로 주되 복호화 시킬 바이트수로 사이즈를 잡는게 안전
		byte[] Buffer = new byte[baData.Length];

		//현재 CryptoStream개체를 이용해 Buffer 바이트배열에 복호화 시킨 내용을 처음 문자부터 마지막까지(Buffer.Length)
		//복호화 시킨 전체 바이트수 : 문자열로 변환시1이상의 값이 세팅되어 있을시 정상
		int iDecSize = cs.ReadAtLeast(Buffer, Buffer.Length, false);
	
		//MemoryStream 개체를 닫음
		ms.Close();

		//CryptoStream 개체를 닫음
		cs.Close();
		
		//복호화된 문자열을 저장할 변수를 버퍼에 저장되어 있는 만큼의 Size를 잡음
		
		//15의 바이트수만큼만 문자열로 변환시 스트링 변수 decStr는 "정보61841킬"가 아닌
		//"정보61841" 이므로 나머지 15 바이트수중 13까지는 NULL값으로 채움
		//이를 방지하기 위해 decStr의 처음 Size만큼 반환시킨다
		string decStr = Encoding.UTF8.GetString(Buffer, 0, iDecSize);

		// Only the first iDecSize bytes are decoded. The buffer is sized to the ciphertext, which
		// padding makes 1 to 16 bytes longer than the plaintext, so 32 cipher bytes can hold 20
		// text bytes plus 12 unused zeros. Nothing is caught here: invalid Base64 throws to the
		// caller, and a different password normally throws on the padding.
		return decStr;
	}

	///
	/// <summary>
	/// String복호화
	/// </summary>
	///
	/// <param name="Data">복호화할 문자열</param>
	/// <param name="Pwd">복호화할 때 사용할 Salt 값(키값)</param>
	/// <returns>복호화된 문자열</returns>
	///
	public static string DecryptString(string Data,string Pwd){
		
		//RijndaelManaged객체 생성
		RijndaelManaged RMCrypto = new RijndaelManaged();
		
		//Base64로 인코딩 되어있는 값을 바이트로 변환
		byte[] baData = Convert.FromBase64String(Data);

		//Salt 값 문자열을 바이트로
		byte[] baSalt = Encoding.ASCII.GetBytes(Pwd.Length.ToString());

		//비밀번호를 가지고 key와 iv를 생성
		PasswordDeriveBytes pdb = new PasswordDeriveBytes(Pwd, baSalt);
		
		//RijndaelManaged객체 암호화,복호화 시킬 개체 생성
		//pdb.GetBytes(int cb)는 키의 바이트크기를 전달
		ICryptoTransform ct = RMCrypto.CreateDecryptor(pdb.GetBytes(32), pdb.GetBytes(16));
		
		//메모리 스트림 개체
		MemoryStream ms = new MemoryStream(baData);
		
		//메모리 스트림과 암호화,복호화 시킬 개체를 인자로 CryptoStream개체 생성
		//CryptoStreamMode.Read : 스트림을 읽음
		CryptoStream cs = new CryptoStream(ms, ct, CryptoStreamMode.Read);
		
		//암호화시 바이트 수보다 복호화 시킬 바이트수가 커서는 안된다
		//그래서 임의의 크기로 주되 복호화 시킬 바이트수로 사이즈를 잡는게 안전
		byte[] Buffer = new byte[baData.Length];

		//현재 CryptoStream개체를 이용해 Buffer 바이트배열에 복호화 시킨 내용을 처음 문자부터 마지막까지(Buffer.Length)
		//복호화 시킨 전체 바이트수 : 문자열로 변환시1이상의 값이 세팅되어 있을시 정상
		int iDecSize = cs.ReadAtLeast(Buffer, Buffer.Length, false);

		//MemoryStream 개체를 닫음
		ms.Close();

		//CryptoStream 개체를 닫음
		cs.Close();
		
		//복호화된 문자열을 저장할 변수를 버퍼에 저장되어 있는 만큼의 Size를 잡음

		//15의 바이트수만큼만 문자열로 변환시 스트링 변수 decStr는 "정보61841킬"가 아닌
		//"정보61841" 이므로 나머지 15 바이트수중 13까지는 NULL값으로 채움
		//이를 방지하기 위해 decStr의 처음 Size만큼 반환시킨다
		string decStr = Encoding.UTF8.GetString(Buffer, 0, iDecSize);

		// Pwd must equal the one given to EncryptString(Data, Pwd), since the salt comes from its
		// length and the key and IV from its text. Errors reach the caller as in the one-argument
		// overload.
		return decStr;
	}
	///
	/// <summary>
	/// 입력한 문자열과 Data의 Class Type을 받아 파일을 저장하는 메서드
	/// </summary>
	///
	/// <param name="Path">저장할 전체 파일경로[예:c:/test.a]</param>
	/// <param name="Key">파일저장시 암호화할 키 값</param>
	/// <param name="PD">저장되는 내용</param>
	///
	public static void SaveEncryptFile(string Path,string Key,PIGDRAGON PD){
		// The Key parameter hides the static field, so this overload encrypts with the caller's
		// key. Only LoadDecryptFile(Path, Key) with the same key reads the file back.
		// Serialization finishes before the file is opened, so a serialization failure leaves an
		// existing file untouched. CS.Close() writes the final padded block and must run before
		// the file stream is closed.
		MemoryStream SMS = new MemoryStream();
		// Must match the type the loaders deserialize; XmlSerializer writes only public read/write
		// fields and properties.
		XmlSerializer Ser = new XmlSerializer(typeof(PIGDRAGON));
		//문자열 암호화후 내보내기
		try{
			//메모리 스트림을 이용해 PD의 내용을 직렬화시켜 SMS에 추가
			Ser.Serialize(SMS,PD);
			
			//바이트 배열로 반환
			byte[] Buffer = SMS.ToArray();
			
			//파일을 새로 생성(기존 파일은 덮어씀)하여 쓰기용으로 파일사용
			FileStream WFS = new FileStream(Path,FileMode.Create,FileAccess.Write);
			
			//RijndaelManaged객체 생성
			RijndaelManaged RMCrypto = new RijndaelManaged();
		
			//Salt 값 문자열을 바이트로 
			byte[] baSalt = Encoding.ASCII.GetBytes(Key.Length.ToString());
	
			//비밀번호를 가지고 key와 iv를 생성
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(Key, baSalt);
			
			//RijndaelManaged객체 암호화,복호화 시킬 개체 생성
			//pdb.GetBytes(int cb)는 키의 바이트크기를 전달
			ICryptoTransform ct = RMCrypto.CreateEncryptor(pdb.GetBytes(32), pdb.GetBytes(16));
			
			//파일 스트림과 암호화,복호화 시킬 개체를 인자로 CryptoStream개체 생성
			CryptoStream CS = new CryptoStream(WFS, ct, CryptoStreamMode.Write);
			
			//현재 CryptoStream개체를 이용해 Buffer 바이트배열에 있는 내용을 처음 문자부터 마지막까지(Buffer.Length)
			CS.Write(Buffer, 0, Buffer.Length);
			
			//CryptoStream을 닫음
			CS.Close();
			
			//MemoryStream개체를 닫음
			SMS.Close();
			
			//WriteStream을 닫음
			WFS.Close();
		}catch(IOException){
		}catch(SerializationException){
		}catch(Exception){
		}
	}

	///
	/// <summary>
	/// 입력한 문자열로 파일을 읽어들여 파일에 저장된 Calss Object를 반환하는 메서드
	/// </summary>
	///
	/// <param name="Path">읽어들일 전체 파일경로[예:c:/test.a]</param>
	/// <param name="Key">파일읽어볼시 복호화할 키 값</param>
	/// <returns>파일경로로 읽어들인 Cass Object</returns>
	///
	public static object LoadDecryptFile(string Path,string Key){
		// Stays null when the file is missing, the key differs or the XML does not fit PIGDRAGON,
		// because every exception is swallowed. Callers must test for null before casting.
		object oResult = null;
		MemoryStream RMS = new MemoryStream();
		// Must be the same type SaveEncryptFile serialized, or Deserialize fails and null is
		// returned.
		XmlSerializer Ser = new XmlSerializer(typeof(PIGDRAGON));
		try{
			//지정된 파일을 읽기용으로 열어 사용
			FileStream RFS = new FileStream(Path,FileMode.Open,FileAccess.Read);
			
			//RijndaelManaged객체 생성
			RijndaelManaged RMCrypto = new RijndaelManaged();

			//Salt 값 문자열을 바이트로 
			byte[] baSalt = Encoding.ASCII.GetBytes(Key.Length.ToString());

			//비밀번호를 가지고 key와 iv를 생성
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(Key, baSalt);
			
			//RijndaelManaged객체 암호화,복호화 시킬 개체 생성
			//pdb.GetBytes(int cb)는 키의 바이트크기를 전달
			ICryptoTransform ct = RMCrypto.CreateDecryptor(pdb.GetBytes(32), pdb.GetBytes(16));
			
			//파일 스트림과 암호화,복호화 시킬 개체를 인자로 CryptoStream개체 생성
			CryptoStream CS = new CryptoStream(RFS, ct, CryptoStreamMode.Read);
			
			//CryptoStream에서 읽어들인 문자열과 캐릭터셋의 문자열과 맵핑시켜 스트림 생성
			StreamReader SR = new StreamReader(CS, Encoding.UTF8);
			
			//StreamReader개체에 들어있는 String값을 게임에 맞게 형변환 시킴
			oResult = Ser.Deserialize(SR);
			
			//StreamReader를 닫음
			SR.Close();
			
			//CryptoStream을 닫음
			CS.Close();
			
			//MemoryStream개체를 닫음
			RMS.Close();
			
			//ReadStream을 닫음
			RFS.Close();
		}catch(IOException){
		}catch(SerializationException){
		}catch(Exception){
		}
		return oResult;
	}
	/// <summary>
	/// 입력한 문자열과 Data의 Class Type을 받아 파일을 저장하는 메서드
	/// </summary>
	///
	/// <param name="Path">저장할 전체 파일경로[예:c:/test.a]</param>
	/// <param name="PD">저장되는 내용</param>
	///
	public static void SaveEncryptFile(string Path,PIGDRAGON PD){
		// Uses the static Key, so it pairs with LoadDecryptFile(Path). A file saved by the keyed
		// overload matches only when that key equals the static one.
		MemoryStream SMS = new MemoryStream();
		XmlSerializer Ser = new XmlSerializer(typeof(PIGDRAGON));
		//문자열 암호화후 내보내기
		try{
			//메모리 스트림을 이용해 PD의 내용을 직렬화시켜 SMS에 추가
			Ser.Serialize(SMS,PD);
			
			//바이트 배열로 반환
			byte[] Buffer = SMS.ToArray();
			
			//파일을 새로 생성(기존 파일은 덮어씀)하여 쓰기용으로 파일사용
			FileStream WFS = new FileStream(Path,FileMode.Create,FileAccess.Write);
			
			//RijndaelManaged객체 생성
			RijndaelManaged RMCrypto = new RijndaelManaged();

			//Salt 값 문자열을 바이트로 
			byte[] baSalt = Encoding.ASCII.GetBytes(Key.Length.ToString());
	
			//비밀번호를 가지고 key와 iv를 생성
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(Key, baSalt);
			
			//RijndaelManaged객체 암호화,복호화 시킬 개체 생성
			//pdb.GetBytes(int cb)는 키의 바이트크기를 전달
			ICryptoTransform ct = RMCrypto.CreateEncryptor(pdb.GetBytes(32), pdb.GetBytes(16));
			
			//파일 스트림과 암호화,복호화 시킬 개체를 인자로 CryptoStream개체 생성
			CryptoStream CS = new CryptoStream(WFS, ct, CryptoStreamMode.Write);
			
			//현재 CryptoStream개체를 이용해 Buffer 바이트배열에 있는 내용을 처음 문자부터 마지막까지(Buffer.Length)
			CS.Write(Buffer, 0, Buffer.Length);
			
			//CryptoStream을 닫음
			CS.Close();
			
			//MemoryStream개체를 닫음
			SMS.Close();
			
			//WriteStream을 닫음
			WFS.Close();
		}catch(IOException){
		}catch(SerializationException){
		}catch(Exception){
		}
	}

	/// <summary>
	/// 입력한 문자열로 파일을 읽어들여 파일에 저장된 Calss Object를 반환하는 메서드
	/// </summary>
	///
	/// <param name="Path">읽어들일 전체 파일경로[예:c:/test.a]</param>
	/// <returns>파일경로로 읽어들인 Cass Object</returns>
	///
	public static object LoadDecryptFile(string Path){
		// Reads files written by SaveEncryptFile(Path, PD) with the static Key, and returns null
		// on any failure.
		object oResult = null;
		MemoryStream RMS = new MemoryStream();
		XmlSerializer Ser = new XmlSerializer(typeof(PIGDRAGON));
		try{
			//지정된 파일을 읽기용으로 열어 사용
			FileStream RFS = new FileStream(Path,FileMode.Open,FileAccess.Read);
			
			//RijndaelManaged객체 생성
			RijndaelManaged RMCrypto = new RijndaelManaged();
		
			//Salt 값 문자열을 바이트로 
			byte[] baSalt = Encoding.ASCII.GetBytes(Key.Length.ToString());

			//비밀번호를 가지고 key와 iv를 생성
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(Key, baSalt);
			
			//RijndaelManaged객체 암호화,복호화 시킬 개체 생성
			//pdb.GetBytes(int cb)는 키의 바이트크기를 전달
			ICryptoTransform ct = RMCrypto.CreateDecryptor(pdb.GetBytes(32), pdb.GetBytes(16));
			
			//파일 스트림과 암호화,복호화 시킬 개체를 인자로 CryptoStream개체 생성
			CryptoStream CS = new CryptoStream(RFS, ct, CryptoStreamMode.Read);
			
			//CryptoStream에서 읽어들인 문자열과 캐릭터셋의 문자열과 맵핑시켜 스트림 생성
			StreamReader SR = new StreamReader(CS, Encoding.UTF8);
			
			//StreamReader개체에 들어있는 String값을 게임에 맞게 형변환 시킴
			oResult = Ser.Deserialize(SR);
			
			//StreamReader를 닫음
			SR.Close();
			
			//CryptoStream을 닫음
			CS.Close();
			
			//MemoryStream개체를 닫음
			RMS.Close();
			
			//ReadStream을 닫음
			RFS.Close();
		}catch(IOException){
		}catch(SerializationException){
		}catch(Exception){
		}
		return oResult;
	}

	/// <summary>
	/// 문자열과 객체를 받아 파일을 저장하는 메서드
	/// </summary>
	///
	/// <param name="Path">저장할 전체 파일경로[예:c:/test.a]</param>
	///
	public static void SaveNormalData(string Path,object obj){
		// obj and every type it references must be marked [Serializable]. Otherwise
		// BinaryFormatter throws, the exception is swallowed, and no file is written, since
		// serialization runs before the file is opened.
		MemoryStream SMS = new MemoryStream();
		BinaryFormatter bf = new BinaryFormatter();
		//문자열 암호화후 내보내기
		try{
			//메모리 스트림을 이용해 obj의 내용을 직렬화시켜 SMS에 추가
			bf.Serialize(SMS,obj);
			
			//바이트 배열로 반환
			byte[] Buffer = SMS.ToArray();
			
			//파일을 새로 생성(기존 파일은 덮어씀)하여 쓰기용으로 파일사용
			FileStream WFS = new FileStream(Path,FileMode.Create,FileAccess.Write);
			
			//RijndaelManaged객체 생성
			RijndaelManaged RMCrypto = new RijndaelManaged();

			//Salt 값 문자열을 바이트로 
			byte[] baSalt = Encoding.ASCII.GetBytes(Key.Length.ToString());
	
			//비밀번호를 가지고 key와 iv를 생성
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(Key, baSalt);
			
			//RijndaelManaged객체 암호화,복호화 시킬 개체 생성
			//pdb.GetBytes(int cb)는 키의 바이트크기를 전달
			ICryptoTransform ct = RMCrypto.CreateEncryptor(pdb.GetBytes(32), pdb.GetBytes(16));
			
			//파일 스트림과 암호화,복호화 시킬 개체를 인자로 CryptoStream개체 생성
			CryptoStream CS = new CryptoStream(WFS, ct, CryptoStreamMode.Write);
			
			//현재 CryptoStream개체를 이용해 Buffer 바이트배열에 있는 내용을 처음 문자부터 마지막까지(Buffer.Length)
			CS.Write(Buffer, 0, Buffer.Length);
			
			//CryptoStream을 닫음
			CS.Close();
			
			//MemoryStream개체를 닫음
			SMS.Close();
			
			//WriteStream을 닫음
			WFS.Close();
		}catch(IOException){
		}catch(SerializationException){
		}catch(Exception){
		}
	}
	
	/// <summary>
	/// 입력한 문자열로 파일을 읽어들여 파일에 저장된 Object객체를 반환하는 메서드
	/// </summary>
	///
	/// <param name="Path">읽어들일 전체 파일경로[예:c:/test.a]</param>
	/// <returns>파일경로로 읽어들인 Cass Object</returns>
	///
	public static object LoadNormalData(string Path){
		// Deserializes straight from the decrypting stream with the static Key, so only files from
		// SaveNormalData read back. Returns null on any failure; otherwise the result keeps the
		// saved runtime type and must be cast by the caller.
		object oResult = null;
		MemoryStream RMS = new MemoryStream();
		BinaryFormatter bf = new BinaryFormatter();
		try{
			//지정된 파일을 읽기용으로 열어 사용
			FileStream RFS = new FileStream(Path,FileMode.Open,FileAccess.Read);
			
			//RijndaelManaged객체 생성
			RijndaelManaged RMCrypto = new RijndaelManaged();
			
			//Salt 값 문자열을 바이트로 
			byte[] baSalt = Encoding.ASCII.GetBytes(Key.Length.ToString());

			//비밀번호를 가지고 key와 iv를 생성
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(Key, baSalt);
			
			//RijndaelManaged객체 암호화,복호화 시킬 개체 생성
			//pdb.GetBytes(int cb)는 키의 바이트크기를 전달
			ICryptoTransform ct = RMCrypto.CreateDecryptor(pdb.GetBytes(32), pdb.GetBytes(16));
			
			//파일 스트림과 암호화,복호화 시킬 개체를 인자로 CryptoStream개체 생성
			CryptoStream CS = new CryptoStream(RFS, ct, CryptoStreamMode.Read);
			
			//CryptoStream에서 읽어들인 문자열과 캐릭터셋의 문자열과 맵핑시켜 스트림 생성
			StreamReader SR = new StreamReader(CS, Encoding.UTF8);

			//CryptoStream의 내용을 역직렬화 시킴
			oResult = bf.Deserialize(CS);

			//StreamReader를 닫음
			SR.Close();
			
			//CryptoStream을 닫음
			CS.Close();
			
			//MemoryStream개체를 닫음
			RMS.Close();
			
			//ReadStream을 닫음
			RFS.Close();
		}catch(IOException){
		}catch(SerializationException){
		}catch(Exception){
		}
		return oResult;
	}
	
	///
	/// <summary>
	/// PlayerPrefs에 값을 문자열로 저장하는 메서드
	/// </summary>
	///
	/// <param name="key">저장할 키 값</param>
	/// <param name="Data">저장되는 데이터 값</param>
	///
	public static void SetInt(string key, int Data){
		// Stored as a string, so PlayerPrefs.GetInt on the same key does not see it; read it back
		// through GetInt here. Each call also writes PlayerPrefs to disk through Save.
		PlayerPrefs.SetString(key, Data.ToString());
		PlayerPrefs.Save();
	}

	///
	/// <summary>
	/// PlayerPrefs에 문자열로 저장된 값을 얻어오는 메서드
	/// </summary>
	///
	/// <param name="key">조회할 키 값</param>
	/// <returns>저장된 데이터 값</returns>
	///
	public static int GetInt(string key){
		// A missing key or empty string gives 0. Stored text that is not an integer throws
		// FormatException, and text outside int range throws OverflowException.
		return string.IsNullOrEmpty(PlayerPrefs.GetString(key)) ? 0 : Convert.ToInt32(PlayerPrefs.GetString(key));
	}
	
	///
	/// <summary>
	/// PlayerPrefs에 값을 문자열로 저장하는 메서드
	/// </summary>
	///
	/// <param name="key">저장할 키 값</param>
	/// <param name="Data">저장되는 데이터 값</param>
	///
	public static void SetFloat(string key, float Data){
		// Both this ToString and the Convert.ToSingle in GetFloat use the current culture. For
		// example, 1.5 saved as "1,5" under a comma-decimal culture parses back only under a
		// culture that reads commas the same way.
		PlayerPrefs.SetString(key, Data.ToString());
		PlayerPrefs.Save();
	}
	
	///
	/// <summary>
	/// PlayerPrefs에 문자열로 저장된 값을 얻어오는 메서드
	/// </summary>
	///
	/// <param name="key">조회할 키 값</param>
	/// <returns>저장된 데이터 값</returns>
	///
	public static float GetFloat(string key){
		// A missing key or empty string gives 0f; non-numeric text throws.
		return string.IsNullOrEmpty(PlayerPrefs.GetString(key)) ? 0f : Convert.ToSingle(PlayerPrefs.GetString(key));
	}


	///
	/// <summary>
	/// PlayerPrefs에 값을 문자열로 저장하는 메서드
	/// </summary>
	///
	/// <param name="key">저장할 키 값</param>
	/// <param name="Data">저장되는 데이터 값</param>
	///
	public static void SetString(string key, string Data){
		// Stored as given, without encryption.
		PlayerPrefs.SetString(key, Data);
		PlayerPrefs.Save();
	}
	
	///
	/// <summary>
	/// PlayerPrefs에 문자열로 저장된 값을 얻어오는 메서드
	/// </summary>
	///
	/// <param name="key">조회할 키 값</param>
	/// <returns>저장된 데이터 값</returns>
	///
	public static string GetString(string key){
		// Returns an empty string when the key is absent.
		return PlayerPrefs.GetString(key);
	}

	///
	/// <summary>
	/// PlayerPrefs.HasKey() 안전하게 하기 위한 메서드
	/// 특별한 기능은 없고 기존것과 같으나 통일을 위해 명시
	/// </summary>
	///
	/// <param name="key">체크할 키값</param>
	///
	public static bool HasKey(string key){
		return PlayerPrefs.HasKey(key);
	}
}
