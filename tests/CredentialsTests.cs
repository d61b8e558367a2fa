/*
 * Saves an account and password, reads the prefs file on disk, restarts and loads them back; then
 * round-trips a string through the game's cipher with its key.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CredentialsTests
{
	[Fact]
	public void CredentialsSurviveARestart()
	{
		string folder = Start.Fresh();
		SavedCredentials.SaveAccount("hero01");
		SavedCredentials.SavePassword("secret-pass");
		string file = File.ReadAllText(Path.Combine(folder, "playerprefs.json"));
		// The password is not in the prefs file as plain text, yet it loads back after the
		// restart.
		Assert.DoesNotContain("secret-pass", file);
		Start.Again(folder);
		Assert.Equal("hero01", SavedCredentials.LoadAccount());
		Assert.Equal("secret-pass", SavedCredentials.LoadPassword());
	}

	[Fact]
	public void CipherRoundTripsWithTheGamesKey()
	{
		string sealedText = StringCipher.Encrypt("账号 hero", StringCipher.SecretKey);
		Assert.NotEqual("账号 hero", sealedText);
		Assert.Equal("账号 hero", StringCipher.Decrypt(sealedText, StringCipher.SecretKey));
		// An empty input gives null rather than an empty string.
		Assert.Null(StringCipher.Encrypt("", StringCipher.SecretKey));
	}
}
