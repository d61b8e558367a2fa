/*
 * Encrypts strings with DES to Base64 and decrypts them back, and truncates a string to a byte
 * length with a suffix. Both cipher methods build the key from a four-character string encoded as
 * UTF-16, which gives the eight bytes DES needs, and they use the same bytes as the IV. Decrypt
 * always uses its own fixed key string.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;//加密算法
using UnityEngine;
using UnityEngine.UI;

public class TextCipher
{

	public static string Decrypt(string pToDecrypt)
	{
		string sKey=StringDecoder.nfs("g25kIQ==");
		// Padding with '\0' and then taking four characters makes any key exactly four UTF-16
		// characters, which is 8 bytes; longer keys are cut.
		byte[] key = UnicodeEncoding.Unicode.GetBytes(sKey.PadRight(4, '\0').Substring(0, 4));
		byte[] inputByteArray = Convert.FromBase64String(pToDecrypt);
		DESCryptoServiceProvider des = new DESCryptoServiceProvider();
		MemoryStream ms = new MemoryStream();
		CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(key, key), CryptoStreamMode.Write);
		cs.Write(inputByteArray, 0, inputByteArray.Length);
		cs.FlushFinalBlock();
		//The CryptoStream contains decrypted results
		return UnicodeEncoding.Unicode.GetString(ms.ToArray());
	}
	public static string Encrypt(string pToEncrypt, string sKey)
	{
		DESCryptoServiceProvider des = new DESCryptoServiceProvider();
		byte[] key = UnicodeEncoding.Unicode.GetBytes(sKey.PadRight(4, '\0').Substring(0, 4));
		byte[] inputByteArray = UnicodeEncoding.Unicode.GetBytes(pToEncrypt);
		//建立加密对象的密钥和偏移量，此值重要，不能修改
		//将DES算法的密钥和偏移量，设置成密钥key值
		//定义将字符串转换为字节流的变量ms，
		//cs为将输入流转换为加密字节流的加密数据流。
		//加密对象将写入到ms字节流中
		MemoryStream ms = new MemoryStream();
		CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(key, key), CryptoStreamMode.Write);
		cs.Write(inputByteArray, 0, inputByteArray.Length);
		cs.FlushFinalBlock();
		return Convert.ToBase64String(ms.ToArray());
	}
	public static string DefaultKey = StringDecoder.nft("tiMkIQ==");
	public static string TruncateWithSuffix(string cha, int nEnd, string tailStr)
	{
		
		return TextCipher.SubstringByBytes(cha, 0, nEnd, tailStr);
	}
	public static string SubstringByBytes(string cha, int nBegin, int nEnd, string tailStr)
	{
		string TmpStr = cha;
		byte[] asc = System.Text.Encoding.UTF8.GetBytes(cha);
		char[] s = System.Text.Encoding.UTF8.GetChars(asc);
		foreach (char c in s)
		{
			// If any character falls in these two code-point ranges, the method switches to a
			// plain character-based Substring. The length is clamped to the string's end and no
			// suffix is added.
			if ((c > 0x800 && c < 0x4e00) || (c > 0xac00 && c < 0xd7a3)) //判断是否有中文字符  UTF-8中文unicode区段
			{
				if (nBegin < cha.Length)
					return cha.Substring(nBegin, ((nEnd + nBegin) > cha.Length ? cha.Length - nBegin : nEnd));
				else return "";
			}
		}
		// On the byte path, a negative length, or a start at or past the byte count, returns the
		// input unchanged.
		if (nEnd < 0) return TmpStr;
		byte[] MyByte = System.Text.Encoding.Default.GetBytes(cha);
		if (MyByte.Length <= nBegin) return TmpStr;
		int nNum = MyByte.Length, i, nRealLen;
		// When the requested span reaches the end, the length shrinks to what remains and the
		// suffix is dropped.
		if (MyByte.Length <= nBegin + nEnd)
		{
			nEnd = MyByte.Length - nBegin;
			tailStr = "";
		}
		else nNum = nEnd + nBegin;
		nRealLen = nEnd;
		
		int[] pstatus = new int[nEnd];
		byte[] resultByte=null;

		int k = 0;
		// k counts the position inside a run of bytes above 127, cycling 1, 2, 1, 2, so a 1 marks
		// the first byte of a two-byte pair.
		for (i = nBegin; i < nNum; i++)
		{
			if (MyByte[i] > 127)///大于ASCII编码最大值
			{
				k++;
				if (k == 3) k = 1;
			}
			else k = 0;
			pstatus[i - nBegin] = k;
		}
		// If the cut would keep only the first byte of a pair, one more byte is taken. For
		// example, bytes 0x41 0x42 0xB0 0xA1 with start 0 and length 3 give statuses 0, 0, 1, so
		// four bytes are copied.
		if (MyByte[nNum - 1] > 127 && pstatus[nEnd - 1] == 1 && nNum < MyByte.Length) nRealLen = nEnd + 1;
		resultByte = new byte[nRealLen];
		Array.Copy(MyByte, nBegin, resultByte, 0, nRealLen);
		return System.Text.Encoding.Default.GetString(resultByte) + tailStr;
	}
}
