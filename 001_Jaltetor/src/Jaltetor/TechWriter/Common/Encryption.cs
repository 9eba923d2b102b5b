using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// Hides a settings value (such as the trial start date) from casual editing. Encrypt gives
	/// base-64 text; Decrypt gives the original text back, or null for empty or unreadable input.
	/// </summary>
	public static class Encryption
	{
		private static readonly byte[] mSalt = Encoding.UTF8.GetBytes("Jaltetor.TechWriter.Settings");

		public static string Encrypt(string text)
		{
			using (Aes aes = CreateAes())
			using (MemoryStream output = new MemoryStream())
			{
				using (CryptoStream stream = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
				{
					byte[] data = Encoding.UTF8.GetBytes(text);
					stream.Write(data, 0, data.Length);
				}
				return Convert.ToBase64String(output.ToArray());
			}
		}

		public static string Decrypt(string text)
		{
			if (string.IsNullOrEmpty(text))
				return null;
			try
			{
				using (Aes aes = CreateAes())
				using (ICryptoTransform decryptor = aes.CreateDecryptor())
				{
					byte[] data = Convert.FromBase64String(text);
					return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
				}
			}
			catch (FormatException)
			{
				return null;
			}
			catch (CryptographicException)
			{
				return null;
			}
			catch (ArgumentException)
			{
				// Mono's report of a length that is not a whole number of blocks.
				return null;
			}
		}

		private static Aes CreateAes()
		{
			Aes aes = Aes.Create();
			using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(Environment.UserName + "@" + Environment.MachineName, mSalt, 1000))
			{
				aes.Key = derive.GetBytes(32);
				aes.IV = derive.GetBytes(16);
			}
			return aes;
		}
	}
}
