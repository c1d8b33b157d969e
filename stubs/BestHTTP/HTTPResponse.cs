// Stand-in for the HTTP library's response type, named only by the library's own delegate signatures (the game sends its HTTP through WWW).
namespace BestHTTP
{
	public class HTTPResponse
	{
	}
}
