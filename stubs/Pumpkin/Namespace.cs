// Plain stand-in of the pumpkin.db library's namespaces, which the game's files name only in using lines.
namespace pumpkin.db
{
	/// <summary>
	/// An assembly holds a namespace only through a type in it; nothing uses this one.
	/// </summary>
	internal static class NamespaceHolder
	{
	}
}

namespace pumpkin.db.ex
{
	/// <summary>
	/// An assembly holds a namespace only through a type in it; nothing uses this one.
	/// </summary>
	internal static class NamespaceHolder
	{
	}
}
