// RSA decryption of the redeem and recharge codes with the private key that the code assembles (an XML RSA key,
// MainScreen.GetNameHashSum / GameScreen.BuildNameList). The code is base64, one PKCS#1 block per key length; a code
// that doesn't decrypt with that key (or a key that doesn't import) throws, and the callers refuse it.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class RsaCipher
{
	public RsaCipher(string key)
	{
		this.key = key;
	}

	public string Decrypt(string text)
	{
		using (var rsa = RSA.Create())
		{
			rsa.FromXmlString(this.key);
			var data = Convert.FromBase64String(text);
			var blockSize = rsa.KeySize / 8;
			if (data.Length == 0 || data.Length % blockSize != 0)
			{
				throw new CryptographicException("The code is not a whole number of RSA blocks.");
			}
			using (var output = new MemoryStream())
			{
				for (var offset = 0; offset < data.Length; offset += blockSize)
				{
					var block = new byte[blockSize];
					Array.Copy(data, offset, block, 0, blockSize);
					var plain = rsa.Decrypt(block, RSAEncryptionPadding.Pkcs1);
					output.Write(plain, 0, plain.Length);
				}
				return Encoding.UTF8.GetString(output.ToArray());
			}
		}
	}

	private readonly string key;
}
