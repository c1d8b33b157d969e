// Stand-in for the HTTP library's server-sent event message, named only by the library's own event delegates.
namespace BestHTTP.ServerSentEvents
{
	public class Message
	{
	}
}
