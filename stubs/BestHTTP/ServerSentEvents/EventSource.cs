// Stand-in for the HTTP library's server-sent events source, named only by the library's own event delegates.
namespace BestHTTP.ServerSentEvents
{
	public class EventSource
	{
	}
}
