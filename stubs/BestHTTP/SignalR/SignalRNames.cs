// Stand-in for the HTTP library's SignalR types that its IConnection interface names (no game code uses SignalR).
namespace BestHTTP.SignalR
{
	public class NegotiationData
	{
	}

	public enum RequestTypes
	{
	}
}

namespace BestHTTP.SignalR.JsonEncoders
{
	public interface IJsonEncoder
	{
	}
}

namespace BestHTTP.SignalR.Messages
{
	public interface IServerMessage
	{
	}
}

namespace BestHTTP.SignalR.Transports
{
	public abstract class TransportBase
	{
	}
}
