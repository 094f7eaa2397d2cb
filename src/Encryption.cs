/*
 * Encrypts values to Base64 text under a password and decrypts them back. Each encryption draws a
 * random DES IV and derives an 8-byte key from the password with PBKDF2, using that IV as salt and
 * 1000 iterations. The IV is prefixed to the ciphertext, and TryDecrypt reads it back to derive
 * the same key. Array overloads join their elements with commas first.
 */
using System;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;

public class Encryption : MonoBehaviour
{
	const int iterations = 1000;

	public static string Encrypt(int data, string password)
	{
		return Encrypt(data.ToString(), password);
	}

	public static string Encrypt(int[] data, string password)
	{
		return Encrypt(string.Join( ",", new List<int>(data).ConvertAll( i => i.ToString() ).ToArray()), password);
	}

	public static string Encrypt(float data, string password)
	{
		return Encrypt(data.ToString(), password);
	}

	public static string Encrypt(float[] data, string password)
	{
		// Invariant culture keeps '.' as the decimal separator, so no formatted float adds a comma
		// that could be confused with the joining comma.
		return Encrypt(string.Join( ",", new List<float>(data).ConvertAll( i => i.ToString(System.Globalization.CultureInfo.InvariantCulture) ).ToArray()), password);
	}

	public static string Encrypt(string[] data, string password)
	{
		return Encrypt(string.Join(",", data), password);
	}

	public static string Encrypt(string data, string password)
	{
		DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
		// Because the IV is random, encrypting the same data twice gives different strings.
		provider.GenerateIV();

		Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, provider.IV, iterations);
		byte[] encryptedKey = deriveBytes.GetBytes(8);

		using (var memoryStream = new MemoryStream())
		using (var cryptoStream = new CryptoStream(memoryStream, provider.CreateEncryptor(encryptedKey, provider.IV), CryptoStreamMode.Write))
		{
			// The IV is written straight to the memory stream before any ciphertext, forming the
			// 8-byte header that TryDecrypt reads first.
			memoryStream.Write(provider.IV, 0, provider.IV.Length);
			byte[] bytes = Encoding.UTF8.GetBytes(data);
			cryptoStream.Write(bytes, 0, bytes.Length);
			cryptoStream.FlushFinalBlock();
			return Convert.ToBase64String(memoryStream.ToArray());
		}
	}

	public static bool TryDecrypt(string data, string password, out string decryptedData)
	{
		if (string.IsNullOrEmpty(data) || string.IsNullOrEmpty(password))
		{
			decryptedData = string.Empty;
			return false;
		}

		try
		{
			byte[] dataBytes = Convert.FromBase64String(data);
			using (var memoryStream = new MemoryStream(dataBytes))
			{
				DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
				byte[] iv = new byte[8];
				memoryStream.Read(iv, 0, iv.Length);
				Rfc2898DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, iv, iterations);

				byte[] encryptedKey = deriveBytes.GetBytes(8);

				using (var cryptoStream = new CryptoStream(memoryStream, provider.CreateDecryptor(encryptedKey, iv), CryptoStreamMode.Read))
				{
					using (var streamReader = new StreamReader(cryptoStream))
					{
						decryptedData = streamReader.ReadToEnd();
						return true;
					}
				}
			}
		}
		catch (System.Exception e)
		{
			// Malformed Base64 or a failed decryption throws; the error is logged and reported as
			// false with an empty result.
			Debug.LogError(e);
			decryptedData = string.Empty;
			return false;
		}
	}
}
