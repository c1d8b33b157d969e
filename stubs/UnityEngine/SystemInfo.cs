// Stand-in for UnityEngine's SystemInfo: facts about the device, read from the machine the program runs on
// (written from the game's calls).
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		private static string _deviceUniqueIdentifier;

		/// <summary>32 hex digits, the same on every run on one machine and user (a hash of their names).</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (_deviceUniqueIdentifier == null)
				{
					byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
					_deviceUniqueIdentifier = Convert.ToHexString(hash).ToLowerInvariant();
				}
				return _deviceUniqueIdentifier;
			}
		}

		public static string deviceModel
		{
			get { return RuntimeInformation.OSArchitecture + " " + Environment.MachineName; }
		}

		public static string operatingSystem
		{
			get { return RuntimeInformation.OSDescription; }
		}
	}
}
