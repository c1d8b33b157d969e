// Stand-in for the Android Native plugin's AndroidNativeUtility: the one call the game makes, opening the store's rating page (written from the game's calls).
using UnityEngine;

public class AndroidNativeUtility
{
	/// <summary>
	/// Opens the app's store page so the player can rate it; the plugin hands the URL to the
	/// device's browser or store app, as Application.OpenURL does.
	/// </summary>
	public static void OpenAppRatingPage(string url)
	{
		Application.OpenURL(url);
	}
}
