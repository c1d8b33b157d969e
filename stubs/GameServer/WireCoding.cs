// Plain stand-in of the game's server: the encoding of its packets, AES under the session key then deflate, as the client's NetworkRequester and NetworkYelshoi use it.
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace GameServer
{
	/// <summary>
	/// The key and IV of one session, made from the login handshake: the client's login_code and
	/// the server's server_code. Key = the first 32 characters of the MD5 of login_code +
	/// server_code, IV = the first 16 of the MD5 of server_code + login_code, each MD5 written as
	/// lowercase hex (the way NetworkYelshoi.GetMD5Hash writes it), used as UTF-8 bytes.
	/// </summary>
	public class SessionKey
	{
		readonly byte[] key;
		readonly byte[] iv;

		public SessionKey(string loginCode, string serverCode)
		{
			key = Encoding.UTF8.GetBytes(Md5Hex(loginCode + serverCode).Substring(0, 32));
			iv = Encoding.UTF8.GetBytes(Md5Hex(serverCode + loginCode).Substring(0, 16));
		}

		/// <summary>
		/// AES-256 CBC with PKCS7 padding, written as base64.
		/// </summary>
		public string Encrypt(string text)
		{
			using (Aes aes = MakeAes())
			{
				byte[] data = Encoding.UTF8.GetBytes(text);
				return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
			}
		}

		/// <summary>
		/// Throws (FormatException or CryptographicException) on text not encrypted under this key.
		/// </summary>
		public string Decrypt(string base64)
		{
			using (Aes aes = MakeAes())
			{
				byte[] data = Convert.FromBase64String(base64);
				return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
			}
		}

		Aes MakeAes()
		{
			Aes aes = Aes.Create();
			aes.KeySize = 256;
			aes.Key = key;
			aes.IV = iv;
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			return aes;
		}

		public static string Md5Hex(string text)
		{
			StringBuilder hex = new StringBuilder();
			foreach (byte b in MD5.HashData(Encoding.UTF8.GetBytes(text)))
				hex.Append(b.ToString("x2"));
			return hex.ToString();
		}
	}

	/// <summary>
	/// Raw deflate of UTF-8 text, as the client's Ionic.Zlib DeflateStream.CompressString and
	/// UncompressString do.
	/// </summary>
	public static class Deflate
	{
		public static byte[] Compress(string text)
		{
			MemoryStream output = new MemoryStream();
			using (DeflateStream deflate = new DeflateStream(output, CompressionLevel.Optimal, true))
			{
				byte[] data = Encoding.UTF8.GetBytes(text);
				deflate.Write(data, 0, data.Length);
			}
			return output.ToArray();
		}

		public static string Uncompress(byte[] data)
		{
			using (DeflateStream deflate = new DeflateStream(new MemoryStream(data), CompressionMode.Decompress))
			using (StreamReader reader = new StreamReader(deflate, Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
