// Stand-in for UnityEngine's NetworkPlayer: a player's address in the legacy Network API (written from the game's calls).
namespace UnityEngine
{
	public struct NetworkPlayer
	{
		private readonly string _ipAddress;

		internal NetworkPlayer(string ipAddress)
		{
			_ipAddress = ipAddress;
		}

		public string ipAddress { get { return _ipAddress; } }
	}
}
