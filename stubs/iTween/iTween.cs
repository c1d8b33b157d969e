// Stand-in for iTween: each tween is an iTween component on the moved GameObject that changes its
// position, rotation, scale, colour or a value by game time with the chosen ease and loop, and
// sends its oncomplete/onupdate messages (written from the game's calls).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// In iTween's order: the game walks them from easeInQuad to punch by number.
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc,
		linear,
		spring,
		bounce,
		easeInBounce, easeOutBounce, easeInOutBounce,
		easeInBack, easeOutBack, easeInOutBack,
		elastic,
		easeInElastic, easeOutElastic, easeInOutElastic,
		punch
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	enum Kind
	{
		MoveTo, MoveAdd, RotateTo, RotateAdd, ScaleTo, ScaleAdd,
		PunchPosition, PunchRotation, PunchScale,
		ShakePosition, ShakeRotation, ShakeScale,
		LookTo, ColorTo, FadeTo, CameraFade, Value
	}

	static readonly List<iTween> running = new List<iTween>();
	static GameObject cameraFade;

	Kind kind;
	Hashtable args;
	float time;
	float delay;
	EaseType easeType;
	LoopType loopType;
	bool isLocal;
	float elapsed;
	bool started;
	bool stopped;
	bool backward;

	// Transform and value tweens go from start to end; colour tweens hold one colour per renderer.
	Vector3 start;
	Vector3 end;
	Renderer[] renderers;
	Color[] startColors;
	Color[] endColors;
	float lastEased;

	#region Starting tweens
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// An odd last argument is dropped silently here, while iTween's Hash logs an error and
		// returns null for an odd count.
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveTo); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveAdd); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateTo); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateAdd); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleTo); }
	public static void ScaleAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleAdd); }
	public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchPosition); }
	public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchRotation); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchScale); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakePosition); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakeRotation); }
	public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakeScale); }
	public static void LookTo(GameObject target, Hashtable args) { Launch(target, args, Kind.LookTo); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.ColorTo); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.FadeTo); }

	/// <summary>
	/// "from" to "to" (a float, Vector2 or Vector3), sent each frame to the "onupdate" method.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

	/// <summary>
	/// Adds the full-screen fade overlay once; its drawing is the renderer's part.
	/// </summary>
	public static void CameraFadeAdd()
	{
		if (cameraFade == null)
		{
			cameraFade = new GameObject("iTween Camera Fade");
		}
	}

	/// <summary>
	/// Fades the overlay to "amount" (0 clear, 1 opaque).
	/// </summary>
	public static void CameraFadeTo(Hashtable args)
	{
		if (cameraFade != null)
		{
			Launch(cameraFade, args, Kind.CameraFade);
		}
	}

	// Keys are matched without case, as iTween does. A new tween replaces the running one of the
	// same family on the object; value tweens run side by side.
	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry entry in args)
		{
			clean[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		}
		if (kind != Kind.Value)
		{
			foreach (iTween other in target.GetComponents<iTween>())
			{
				if (!other.stopped && Family(other.kind) == Family(kind))
				{
					other.Dispose();
				}
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = clean;
		// Only "time" sets the length: "speed" is never read here, while iTween derives the time
		// from a given speed; MoveTo's "path" and "orienttopath" are likewise ignored.
		tween.time = tween.Float("time", 1f);
		tween.delay = tween.Float("delay", 0f);
		tween.easeType = clean.Contains("easetype") ? ParseEase(clean["easetype"]) : EaseType.easeOutExpo;
		tween.loopType = clean.Contains("looptype") ? ParseLoop(clean["looptype"]) : LoopType.none;
		tween.isLocal = clean.Contains("islocal") && (bool)clean["islocal"];
		running.Add(tween);
	}

	static int Family(Kind kind)
	{
		switch (kind)
		{
			case Kind.MoveAdd: return (int)Kind.MoveTo;
			case Kind.RotateAdd: return (int)Kind.RotateTo;
			case Kind.ScaleAdd: return (int)Kind.ScaleTo;
			case Kind.FadeTo: return (int)Kind.ColorTo;
			default: return (int)kind;
		}
	}

	static EaseType ParseEase(object value)
	{
		return value is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)value) : (EaseType)value;
	}

	static LoopType ParseLoop(object value)
	{
		return value is string ? (LoopType)Enum.Parse(typeof(LoopType), (string)value) : (LoopType)value;
	}
	#endregion

	#region Stopping tweens
	/// <summary>
	/// Stops every running tween where it is, without messages.
	/// </summary>
	public static void Stop()
	{
		foreach (iTween tween in running.ToArray())
		{
			tween.Dispose();
		}
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.Dispose();
		}
	}

	/// <summary>
	/// Jumps every tween on the object to its end and sends its oncomplete.
	/// </summary>
	public static void TweenComplete(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (!tween.stopped)
			{
				tween.Begin();
				tween.Finish();
			}
		}
	}

	/// <summary>
	/// One frame's step of current towards target, a speed-th of the gap per second.
	/// </summary>
	public static float FloatUpdate(float currentValue, float targetValue, float speed)
	{
		return currentValue + (targetValue - currentValue) * speed * Time.deltaTime;
	}

	void Dispose()
	{
		stopped = true;
		running.Remove(this);
		Destroy(this);
	}

	void OnDestroy()
	{
		running.Remove(this);
	}
	#endregion

	#region Running
	void Update()
	{
		if (stopped)
		{
			return;
		}
		elapsed += Time.deltaTime;
		if (elapsed < delay)
		{
			return;
		}
		Begin();
		float played = elapsed - delay;
		if (played < time)
		{
			float t = played / time;
			Apply(backward ? 1f - t : t);
			SendUpdate();
			return;
		}
		if (loopType == LoopType.none)
		{
			Finish();
			return;
		}
		elapsed = delay;
		if (loopType == LoopType.pingPong)
		{
			backward = !backward;
		}
		Apply(backward ? 1f : 0f);
	}

	void Finish()
	{
		Apply(1f);
		SendUpdate();
		Dispose();
		if (args.Contains("oncomplete"))
		{
			GameObject receiver = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}

	void SendUpdate()
	{
		if (!args.Contains("onupdate"))
		{
			return;
		}
		GameObject receiver = args.Contains("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
		object value = args["onupdateparams"];
		if (kind == Kind.Value)
		{
			object from = args["from"];
			Vector3 current = Current();
			value = from is float ? (object)current.x : from is Vector2 ? (object)new Vector2(current.x, current.y) : current;
		}
		receiver.SendMessage((string)args["onupdate"], value, SendMessageOptions.DontRequireReceiver);
	}

	// Start values are read when the delay ends, as the object stands then.
	void Begin()
	{
		if (started)
		{
			return;
		}
		// No "onstart" message is sent when a tween begins here, while iTween sends onstart, to
		// onstarttarget with onstartparams, at that point.
		started = true;
		Transform tr = transform;
		switch (kind)
		{
			case Kind.MoveTo:
				start = Position();
				end = Axes(Arg("position", start));
				break;
			case Kind.MoveAdd:
				start = Position();
				end = start + tr.rotation * Amount();
				break;
			case Kind.RotateTo:
				start = Rotation();
				end = ShortestTurn(start, Axes(Arg("rotation", start)));
				break;
			case Kind.LookTo:
				start = Rotation();
				end = ShortestTurn(start, LookAngles(Arg("looktarget", transform.position)));
				break;
			case Kind.RotateAdd:
				start = Rotation();
				end = start + Amount();
				break;
			case Kind.ScaleTo:
				start = tr.localScale;
				end = Axes(Arg("scale", start));
				break;
			case Kind.ScaleAdd:
				start = tr.localScale;
				end = start + Amount();
				break;
			case Kind.PunchPosition:
			case Kind.ShakePosition:
				start = Position();
				end = Amount();
				break;
			case Kind.PunchRotation:
			case Kind.ShakeRotation:
				start = Rotation();
				end = Amount();
				break;
			case Kind.PunchScale:
			case Kind.ShakeScale:
				start = tr.localScale;
				end = Amount();
				break;
			case Kind.CameraFade:
				start = Vector3.zero;
				end = new Vector3(Float("amount", 1f), 0f, 0f);
				break;
			case Kind.Value:
				start = AsVector(args["from"]);
				end = AsVector(args["to"]);
				break;
			default:
				BeginColor();
				break;
		}
	}

	void BeginColor()
	{
		// Renderers on all children are always tinted, since "includechildren" is never read,
		// while iTween leaves children alone when that argument is false.
		renderers = GetComponentsInChildren<Renderer>();
		startColors = new Color[renderers.Length];
		endColors = new Color[renderers.Length];
		for (int i = 0; i < renderers.Length; ++i)
		{
			Color from = renderers[i].material.color;
			Color to = from;
			if (kind == Kind.FadeTo)
			{
				to.a = Float("alpha", Float("amount", 0f));
			}
			else
			{
				if (args.Contains("color"))
				{
					to = (Color)args["color"];
				}
				to.r = Float("r", to.r);
				to.g = Float("g", to.g);
				to.b = Float("b", to.b);
				to.a = Float("a", to.a);
			}
			startColors[i] = from;
			endColors[i] = to;
		}
	}

	void Apply(float t)
	{
		float eased = Ease(easeType, t);
		Transform tr = transform;
		// Kind.CameraFade has no case, so a camera fade changes nothing on screen and only
		// lastEased moves, while iTween's CameraFadeTo changes the overlay's alpha.
		switch (kind)
		{
			case Kind.MoveTo:
			case Kind.MoveAdd:
				SetPosition(Current(eased));
				if (args.Contains("looktarget"))
				{
					SetRotation(LookAngles(Arg("looktarget", transform.position)));
				}
				break;
			case Kind.RotateTo:
			case Kind.RotateAdd:
			case Kind.LookTo:
				SetRotation(Current(eased));
				break;
			case Kind.ScaleTo:
			case Kind.ScaleAdd:
				tr.localScale = Current(eased);
				break;
			case Kind.PunchPosition:
				SetPosition(start + end * Punch(t));
				break;
			case Kind.PunchRotation:
				SetRotation(start + end * Punch(t));
				break;
			case Kind.PunchScale:
				tr.localScale = start + end * Punch(t);
				break;
			case Kind.ShakePosition:
				SetPosition(t >= 1f ? start : start + Shake(t));
				break;
			case Kind.ShakeRotation:
				SetRotation(t >= 1f ? start : start + Shake(t));
				break;
			case Kind.ShakeScale:
				tr.localScale = t >= 1f ? start : start + Shake(t);
				break;
			case Kind.ColorTo:
			case Kind.FadeTo:
				for (int i = 0; i < renderers.Length; ++i)
				{
					if (renderers[i] != null)
					{
						Color a = startColors[i];
						Color b = endColors[i];
						renderers[i].material.color = new Color(
							a.r + (b.r - a.r) * eased, a.g + (b.g - a.g) * eased,
							a.b + (b.b - a.b) * eased, a.a + (b.a - a.a) * eased);
					}
				}
				break;
		}
		lastEased = eased;
	}

	Vector3 Current()
	{
		return Current(lastEased);
	}

	Vector3 Current(float eased)
	{
		return start + (end - start) * eased;
	}
	#endregion

	#region Arguments and helpers
	float Float(string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	// A Transform argument stands for its position, rotation or scale, as the key says.
	Vector3 Arg(string key, Vector3 fallback)
	{
		object arg = args[key];
		if (arg is Transform)
		{
			Transform other = (Transform)arg;
			return key == "rotation" ? other.eulerAngles : key == "scale" ? other.localScale : other.position;
		}
		return arg is Vector3 ? (Vector3)arg : fallback;
	}

	// "x", "y" and "z" set single axes of the target or amount.
	Vector3 Axes(Vector3 value)
	{
		value.x = Float("x", value.x);
		value.y = Float("y", value.y);
		value.z = Float("z", value.z);
		return value;
	}

	Vector3 Amount()
	{
		return Axes(Arg("amount", Vector3.zero));
	}

	static Vector3 AsVector(object value)
	{
		if (value is Vector2)
		{
			Vector2 v = (Vector2)value;
			return new Vector3(v.x, v.y, 0f);
		}
		if (value is Vector3)
		{
			return (Vector3)value;
		}
		// A Color or Rect given as "from" or "to" reaches Convert.ToSingle, which throws
		// InvalidCastException, while iTween's ValueTo tweens those types too.
		return new Vector3(Convert.ToSingle(value), 0f, 0f);
	}

	Vector3 Position()
	{
		return isLocal ? transform.localPosition : transform.position;
	}

	void SetPosition(Vector3 value)
	{
		if (isLocal)
		{
			transform.localPosition = value;
		}
		else
		{
			transform.position = value;
		}
	}

	Vector3 Rotation()
	{
		return isLocal ? transform.localEulerAngles : transform.eulerAngles;
	}

	void SetRotation(Vector3 value)
	{
		if (isLocal)
		{
			transform.localEulerAngles = value;
		}
		else
		{
			transform.eulerAngles = value;
		}
	}

	Vector3 LookAngles(Vector3 point)
	{
		return Quaternion.LookRotation(point - transform.position, Vector3.up).eulerAngles;
	}

	// Each axis turns the short way round.
	static Vector3 ShortestTurn(Vector3 from, Vector3 to)
	{
		return new Vector3(from.x + Turn(from.x, to.x), from.y + Turn(from.y, to.y), from.z + Turn(from.z, to.z));
	}

	static float Turn(float from, float to)
	{
		float delta = (to - from) % 360f;
		if (delta > 180f)
		{
			delta -= 360f;
		}
		else if (delta < -180f)
		{
			delta += 360f;
		}
		return delta;
	}

	// Random offsets within the amount, dying away over the tween.
	Vector3 Shake(float t)
	{
		float fade = 1f - t;
		return new Vector3(
			UnityEngine.Random.Range(-end.x, end.x) * fade,
			UnityEngine.Random.Range(-end.y, end.y) * fade,
			UnityEngine.Random.Range(-end.z, end.z) * fade);
	}

	// Out towards the amount and back, three swings dying away, ending at rest.
	static float Punch(float t)
	{
		return (float)Math.Sin(t * Math.PI * 6.0) * (1f - t);
	}

	static float Ease(EaseType easeType, float t)
	{
		int index = (int)easeType;
		if (index <= (int)EaseType.easeInOutCirc)
		{
			// Quad, Cubic, Quart, Quint, Sine, Expo, Circ, in that order.
			Easing.Curve[] curves =
			{
				Easing.Curve.Quad, Easing.Curve.Cubic, Easing.Curve.Quart, Easing.Curve.Quint,
				Easing.Curve.Sine, Easing.Curve.Expo, Easing.Curve.Circ
			};
			return Easing.Apply(curves[index / 3], (Easing.Mode)(index % 3), t);
		}
		switch (easeType)
		{
			case EaseType.linear: return t;
			// Overshoots and settles like a spring.
			case EaseType.spring: return 1f - (float)(Math.Pow(1.0 - t, 2.2) * Math.Cos(t * Math.PI * 3.0));
			case EaseType.bounce: return Easing.Apply(Easing.Curve.Bounce, Easing.Mode.Out, t);
			case EaseType.elastic: return Easing.Apply(Easing.Curve.Elastic, Easing.Mode.Out, t);
			case EaseType.punch: return Punch(t);
		}
		// The Bounce, Back and Elastic triples.
		Easing.Curve curve = index <= (int)EaseType.easeInOutBounce ? Easing.Curve.Bounce
			: index <= (int)EaseType.easeInOutBack ? Easing.Curve.Back : Easing.Curve.Elastic;
		int first = curve == Easing.Curve.Bounce ? (int)EaseType.easeInBounce
			: curve == Easing.Curve.Back ? (int)EaseType.easeInBack : (int)EaseType.easeInElastic;
		return Easing.Apply(curve, (Easing.Mode)(index - first), t);
	}
	#endregion
}
