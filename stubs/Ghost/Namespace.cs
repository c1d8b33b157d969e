// Plain stand-in of the Ghost.ServiceProvider namespace, which the game's files name only in using lines.
namespace Ghost.ServiceProvider
{
	/// <summary>
	/// An assembly holds a namespace only through a type in it; nothing uses this one.
	/// </summary>
	internal static class NamespaceHolder
	{
	}
}
