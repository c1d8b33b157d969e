// Stand-in for UnityEngine's AndroidJavaClass: a handle on a Java class, whose static fields the game reads (see
// AndroidJavaObject for what the absent Java side answers) (written from the game's calls).
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		/// <summary>The game's activity, which carries the SDK calls.</summary>
		internal const string ActivityClassName = "android.app.Activity";

		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
