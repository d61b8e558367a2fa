/*
 * Encrypts UTF-8 text to Base64 and decrypts it back, using Rijndael with its default 128-bit
 * block, ECB mode and PKCS7 padding. Null or empty input returns null in both directions.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class StringCipher
{
	public static string Encrypt(string plainText, string key)
	{
		if (string.IsNullOrEmpty(plainText))
		{
			return null;
		}
		byte[] bytes = Encoding.UTF8.GetBytes(plainText);
		RijndaelManaged rijndaelManaged = new RijndaelManaged();
		// The key is padded with NUL characters or cut to 32 characters; it gives a 256-bit key
		// only when those characters encode to one byte each.
		rijndaelManaged.Key = Encoding.UTF8.GetBytes(key.PadRight(32, '\0').Substring(0, 32));
		rijndaelManaged.Mode = CipherMode.ECB;
		rijndaelManaged.Padding = PaddingMode.PKCS7;
		byte[] array = rijndaelManaged.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length);
		return Convert.ToBase64String(array, 0, array.Length);
	}

	public static string Decrypt(string cipherText, string key)
	{
		if (string.IsNullOrEmpty(cipherText))
		{
			return null;
		}
		// Text that is not valid Base64 throws here, and a wrong key usually fails at the padding
		// check in the decrypt step.
		byte[] array = Convert.FromBase64String(cipherText);
		RijndaelManaged rijndaelManaged = new RijndaelManaged();
		rijndaelManaged.Key = Encoding.UTF8.GetBytes(key.PadRight(32, '\0').Substring(0, 32));
		rijndaelManaged.Mode = CipherMode.ECB;
		rijndaelManaged.Padding = PaddingMode.PKCS7;
		byte[] bytes = rijndaelManaged.CreateDecryptor().TransformFinalBlock(array, 0, array.Length);
		return Encoding.UTF8.GetString(bytes);
	}

	public static string SecretKey = StringDecoder.DecodeSecret("");
}
