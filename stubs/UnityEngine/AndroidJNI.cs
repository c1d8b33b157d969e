// Stand-in for UnityEngine's AndroidJNI: raw JNI calls. The phone's Java side is absent, so every class and method
// lookup gives a null handle and every call answers its default value, without an exception (written from the game's calls).
using System;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		public static IntPtr FindClass(string name)
		{
			return IntPtr.Zero;
		}

		public static IntPtr GetStaticMethodID(IntPtr clazz, string name, string sig)
		{
			return IntPtr.Zero;
		}

		public static IntPtr CallStaticObjectMethod(IntPtr clazz, IntPtr methodID, jvalue[] args)
		{
			return IntPtr.Zero;
		}

		public static string CallStringMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
		{
			return null;
		}
	}
}
