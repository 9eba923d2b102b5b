using System;
using System.Security.Cryptography;
using System.Text;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// A machine id for activation requests: a hash of what identifies this computer, shown as
	/// four groups of four hex digits. The version selects the format of the id.
	/// </summary>
	public static class MachineFingerPrint
	{
		public static string Value(int version)
		{
			string identity = string.Join("|", version.ToString(), Environment.MachineName,
				Environment.ProcessorCount.ToString(), Environment.OSVersion.Platform.ToString(),
				Environment.Is64BitOperatingSystem.ToString());
			byte[] hash;
			using (SHA256 sha = SHA256.Create())
			{
				hash = sha.ComputeHash(Encoding.UTF8.GetBytes(identity));
			}
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < 8; i++)
			{
				if (i > 0 && i % 2 == 0)
					result.Append('-');
				result.Append(hash[i].ToString("X2"));
			}
			return result.ToString();
		}
	}
}
