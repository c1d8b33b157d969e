// Stand-in for HOTween's callback types and the event data handed to callbacks with parameters
// (written from the game's calls).
namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
	}
}

namespace Holoville.HOTween
{
	public class TweenEvent
	{
		readonly object[] _parms;

		internal TweenEvent(object[] parms)
		{
			_parms = parms;
		}

		/// <summary>
		/// The parameters given with the callback, in order.
		/// </summary>
		public object[] parms
		{
			get { return _parms; }
		}
	}
}
