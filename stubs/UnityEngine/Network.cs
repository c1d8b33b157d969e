// Stand-in for UnityEngine's legacy Network: the local player's network address, read from the machine's interfaces
// (written from the game's calls).
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace UnityEngine
{
	public static class Network
	{
		public static NetworkPlayer player
		{
			get { return new NetworkPlayer(LocalAddress()); }
		}

		/// <summary>The first IPv4 address of an interface that is up and not loopback; 127.0.0.1 without one.</summary>
		private static string LocalAddress()
		{
			foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (nic.OperationalStatus != OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
					continue;
				foreach (UnicastIPAddressInformation address in nic.GetIPProperties().UnicastAddresses)
				{
					if (address.Address.AddressFamily == AddressFamily.InterNetwork)
						return address.Address.ToString();
				}
			}
			return IPAddress.Loopback.ToString();
		}
	}
}
