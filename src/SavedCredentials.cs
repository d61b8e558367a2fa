/*
 * Keeps an account name and a password in PlayerPrefs. The password passes through
 * StringCipher.Encrypt twice with the same key when saved, and through Decrypt twice when loaded.
 */
using UnityEngine;

public class SavedCredentials
{
		public static void SavePassword(string value)
		{
				PlayerPrefs.SetString("", StringCipher.Encrypt(StringCipher.Encrypt(value, StringCipher.SecretKey), StringCipher.SecretKey));
		}

		public static void SaveAccount(string value)
		{
				PlayerPrefs.SetString(StringDecoder.nrx("OGZwc2R3"), value);
		}

		public static string LoadPassword()
		{
				return StringCipher.Decrypt(StringCipher.Decrypt(PlayerPrefs.GetString(""), StringCipher.SecretKey), StringCipher.SecretKey);
		}

		public static string LoadAccount()
		{
				return PlayerPrefs.GetString(StringDecoder.nrx("OGZwc2R3"));
		}
}
