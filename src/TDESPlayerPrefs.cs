using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;


#if NET_2_0_SUBSET
using System.Xml.XPath;
#endif
using System.Xml.Serialization;

public class TDESPlayerPrefs {

	static string	Pass = "PLACEHOLDER_PASSPHRASE";

	/// <summary>
	/// Data를 패스워드로 TripleDES암호화해 Base64형태로 반환.
	/// </summary>
	/// <param name="data">암호화할 Plain문자열.</param>
	public static string EncryptString(string data)
	{
		byte[] cryptoByte;
		UTF8Encoding utf8Encoder = new UTF8Encoding();
		MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
		byte[] md5key = MD5.ComputeHash(utf8Encoder.GetBytes(Pass));
		TripleDESCryptoServiceProvider TDES = new TripleDESCryptoServiceProvider();
		TDES.Key = md5key;
		TDES.Mode = CipherMode.ECB;
		TDES.Padding = PaddingMode.PKCS7;
		byte[] buffer = utf8Encoder.GetBytes(data);
		try
		{
			ICryptoTransform transform = TDES.CreateEncryptor();
			cryptoByte = transform.TransformFinalBlock(buffer, 0, buffer.Length);
		}
		finally
		{
			TDES.Clear();
			MD5.Clear();
		}
		return Convert.ToBase64String(cryptoByte);
	}

	public static string EncryptString(string data, string Password)
	{
		byte[] cryptoByte;
		UTF8Encoding utf8Encoder = new UTF8Encoding();
		MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
		byte[] md5key = MD5.ComputeHash(utf8Encoder.GetBytes(Password));
		TripleDESCryptoServiceProvider TDES = new TripleDESCryptoServiceProvider();
		TDES.Key = md5key;
		TDES.Mode = CipherMode.ECB;
		TDES.Padding = PaddingMode.PKCS7;
		byte[] buffer = utf8Encoder.GetBytes(data);
		try
		{
			ICryptoTransform transform = TDES.CreateEncryptor();
			cryptoByte = transform.TransformFinalBlock(buffer, 0, buffer.Length);
		}
		finally
		{
			TDES.Clear();
			MD5.Clear();
		}
		return Convert.ToBase64String(cryptoByte);
	}

	/// <summary>
	/// Base64형태의 Data를 패스워드로 TripleDES복호화해 Plain문자열로 반환.
	/// </summary>
	/// <param name="data">복호화할 Base64문자열.</param>
	public static string DecryptString(string data)
	{
		byte[] cryptoByte;
		UTF8Encoding utf8Encoder = new UTF8Encoding();
		MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
		byte[] md5key = MD5.ComputeHash(utf8Encoder.GetBytes(Pass));
		TripleDESCryptoServiceProvider TDES = new TripleDESCryptoServiceProvider();
		TDES.Key = md5key;
		TDES.Mode = CipherMode.ECB;
		TDES.Padding = PaddingMode.PKCS7;
		byte[] buffer = Convert.FromBase64String(data);
		try
		{
			ICryptoTransform transform = TDES.CreateDecryptor();
			cryptoByte = transform.TransformFinalBlock(buffer, 0, buffer.Length);
		}
		finally
		{
			TDES.Clear();
			MD5.Clear();
		}
		return utf8Encoder.GetString(cryptoByte);
	}

	public static string DecryptString(string data, string Password)
	{
		byte[] cryptoByte;
		UTF8Encoding utf8Encoder = new UTF8Encoding();
		MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
		byte[] md5key = MD5.ComputeHash(utf8Encoder.GetBytes(Password));
		TripleDESCryptoServiceProvider TDES = new TripleDESCryptoServiceProvider();
		TDES.Key = md5key;
		TDES.Mode = CipherMode.ECB;
		TDES.Padding = PaddingMode.PKCS7;
		byte[] buffer = Convert.FromBase64String(data);
		try
		{
			ICryptoTransform transform = TDES.CreateDecryptor();
			cryptoByte = transform.TransformFinalBlock(buffer, 0, buffer.Length);
		}
		finally
		{
			TDES.Clear();
			MD5.Clear();
		}
		return utf8Encoder.GetString(cryptoByte);
	}


	public static void SetInt(string key, int Data)
	{
		PlayerPrefs.SetString(key, Data.ToString());
	}
	
	public static int GetInt(string key)
	{
		return string.IsNullOrEmpty(PlayerPrefs.GetString(key)) ? 0 : Convert.ToInt32(PlayerPrefs.GetString(key));
	}

	public static void SetFloat(string key, float Data)
	{
		PlayerPrefs.SetString(key, Data.ToString());	
	}

	public static float GetFloat(string key)
	{
		return string.IsNullOrEmpty(PlayerPrefs.GetString(key)) ? 0f : Convert.ToSingle(PlayerPrefs.GetString(key));
	}

	public static void SetString(string key, string Data)
	{
		PlayerPrefs.SetString(key, Data);
	}

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key);
	}

	public static bool HasKey(string key)
	{
		bool bisExsit = PlayerPrefs.HasKey(key);
		return bisExsit;
	}
}
