// Stand-in for the HTTP library's request type, named only by the library's own delegate and interface signatures (the game sends its HTTP through WWW).
namespace BestHTTP
{
	public class HTTPRequest
	{
	}
}
