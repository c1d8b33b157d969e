// Stand-in for UnityEngine's AndroidJNIHelper: JNI lookups by name; with no Java side the method is a null handle
// (written from the game's calls).
using System;

namespace UnityEngine
{
	public static class AndroidJNIHelper
	{
		public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature)
		{
			return IntPtr.Zero;
		}
	}
}
