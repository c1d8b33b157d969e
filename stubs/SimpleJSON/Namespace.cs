// Plain stand-in of the SimpleJSON library's namespace, which the game's files name only in using lines.
namespace SimpleJSON
{
	/// <summary>
	/// An assembly holds a namespace only through a type in it; nothing uses this one.
	/// </summary>
	internal static class NamespaceHolder
	{
	}
}
