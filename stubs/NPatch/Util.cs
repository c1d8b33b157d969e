// Plain stand-in of the NPatch patch launcher's helpers (written from the game's voice patch window).
namespace NPatch
{
	public static class Util
	{
		/// <summary>
		/// Whether the text is an absolute http or https address.
		/// </summary>
		public static bool IsVaildURL(string url)
		{
			System.Uri uri;
			return System.Uri.TryCreate(url, System.UriKind.Absolute, out uri)
				&& (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
		}
	}
}
