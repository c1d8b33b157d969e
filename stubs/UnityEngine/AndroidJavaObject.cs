// Stand-in for UnityEngine's AndroidJavaObject: a handle on a Java object. The phone's Java side is absent, so calls
// answer nothing (default values, no exception), except the activity's sign-in SDK, which answers as the real one
// does, by a UnitySendMessage to the object named SdkReceiver:
//   "login"  -> OnTSILoginAndroid("2|<sign>|null|<app id>"): a guest sign-in (login type 2) whose sign is made from
//               this device's id, so one machine is always the same guest;
//   "onPay"  -> OnGetBuyCashAnd("0"): the purchase of the order (userID, uid, orderNumber, ...) was not paid.
// The answer is delivered at once, inside the Call, when that object exists.
// (Written from the game's calls.)
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		/// <summary>The GameObject the SDK answers go to, as its Java plugin names it.</summary>
		private const string SdkReceiver = "NetworkManager";
		private const string GuestLoginType = "2";
		private const string SdkAppId = "0";
		private const string NotPaid = "0";

		private readonly string className;

		internal AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			if (className != AndroidJavaClass.ActivityClassName)
				return;
			switch (methodName)
			{
				case "login":
					Answer("OnTSILoginAndroid", GuestLoginType + "|guest_" + SystemInfo.deviceUniqueIdentifier + "|null|" + SdkAppId);
					break;
				case "onPay":
					Answer("OnGetBuyCashAnd", NotPaid);
					break;
			}
		}

		/// <summary>The activity for "currentActivity"; any other field reads as the default value.</summary>
		public T GetStatic<T>(string fieldName)
		{
			if (fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(AndroidJavaClass.ActivityClassName);
			return default(T);
		}

		public void Dispose()
		{
		}

		/// <summary>UnitySendMessage: the message goes to the receiver if it exists, else nowhere.</summary>
		private static void Answer(string methodName, string message)
		{
			GameObject receiver = GameObject.Find(SdkReceiver);
			if (receiver != null)
				receiver.SendMessage(methodName, message);
		}
	}
}
