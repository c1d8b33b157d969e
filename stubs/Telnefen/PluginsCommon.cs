// Plain stand-in of the TSI SDK's Telnefen.Plugins.Common namespace, which the game's files name only in using lines.
namespace Telnefen.Plugins.Common
{
	/// <summary>
	/// An assembly holds a namespace only through a type in it; nothing uses this one.
	/// </summary>
	internal static class NamespaceHolder
	{
	}
}
