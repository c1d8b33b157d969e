// Plain stand-in of the NPatch patch launcher's device checker (written from the game's patch windows).
namespace NPatch
{
	public class HWChecker
	{
		static readonly HWChecker instance = new HWChecker();

		public static HWChecker Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Whether any network interface is up.
		/// </summary>
		public bool IsConnectedInternet
		{
			get { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable(); }
		}
	}
}
