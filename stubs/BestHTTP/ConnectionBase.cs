// Stand-in for the HTTP library's connection base type, named only by its recycled-connection delegate.
namespace BestHTTP
{
	internal abstract class ConnectionBase
	{
	}
}
