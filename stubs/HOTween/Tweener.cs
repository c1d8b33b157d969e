// Stand-in for HOTween's Tweener: one running tween that moves its target's fields or properties
// to their end values by reflection, frame by frame, and calls back when done (written from the
// game's calls).
using System;
using System.Collections.Generic;
using System.Reflection;
using Holoville.HOTween.Plugins;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener
	{
		// One animated member: its start value is read when the tween starts, after the delay.
		class Prop
		{
			readonly PropertyInfo propertyInfo;
			readonly FieldInfo fieldInfo;
			public object end;
			public object start;

			public Prop(PropertyInfo propertyInfo, FieldInfo fieldInfo)
			{
				this.propertyInfo = propertyInfo;
				this.fieldInfo = fieldInfo;
			}

			public Type Type
			{
				get { return propertyInfo != null ? propertyInfo.PropertyType : fieldInfo.FieldType; }
			}

			public object Get(object target)
			{
				return propertyInfo != null ? propertyInfo.GetValue(target, null) : fieldInfo.GetValue(target);
			}

			public void Set(object target, object value)
			{
				if (propertyInfo != null)
				{
					propertyInfo.SetValue(target, value, null);
				}
				else
				{
					fieldInfo.SetValue(target, value);
				}
			}
		}

		internal readonly object target;
		readonly float duration;
		readonly TweenParms parms;
		readonly List<Prop> props = new List<Prop>();
		float elapsed;
		bool started;
		internal bool killed;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			this.duration = duration;
			this.parms = parms;
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			foreach (KeyValuePair<string, object> pair in parms.props)
			{
				PropertyInfo propertyInfo = target.GetType().GetProperty(pair.Key, flags);
				FieldInfo fieldInfo = propertyInfo == null ? target.GetType().GetField(pair.Key, flags) : null;
				if (propertyInfo == null && fieldInfo == null)
				{
					throw new ArgumentException(string.Format("HOTween: {0} has no fieldInfo or propertyInfo {1}", target.GetType(), pair.Key));
				}
				Prop prop = new Prop(propertyInfo, fieldInfo);
				// This stub accepts only float and Vector3 members and throws for anything else;
				// HOTween itself also tweens types such as Color, Vector2 and Quaternion.
				if (prop.Type != typeof(float) && prop.Type != typeof(Vector3))
				{
					throw new NotSupportedException(string.Format("HOTween: cannot tween {0} of type {1}", pair.Key, prop.Type));
				}
				prop.end = pair.Value;
				props.Add(prop);
			}
		}

		/// <summary>
		/// Advances by deltaTime; true once the tween has reached its end (values set, callback
		/// called).
		/// </summary>
		internal bool Step(float deltaTime)
		{
			UnityEngine.Object unityTarget = target as UnityEngine.Object;
			if (!ReferenceEquals(unityTarget, null) && unityTarget == null)
			{
				// The target was destroyed: the tween ends without a callback.
				return true;
			}
			elapsed += deltaTime;
			if (elapsed < parms.delay)
			{
				return false;
			}
			if (!started)
			{
				started = true;
				foreach (Prop prop in props)
				{
					prop.start = prop.Get(target);
					PlugVector3Path plug = prop.end as PlugVector3Path;
					if (plug != null)
					{
						plug.Begin((Vector3)prop.start);
					}
				}
			}
			float played = elapsed - parms.delay;
			bool finished = parms.loops >= 0 && played >= duration * parms.loops;
			float t = finished || duration <= 0f ? 1f : (played % duration) / duration;
			Apply(Ease(parms.easeType, t));
			if (finished)
			{
				if (parms.onComplete != null)
				{
					parms.onComplete();
				}
				if (parms.onCompleteWParms != null)
				{
					parms.onCompleteWParms(new TweenEvent(parms.onCompleteParms));
				}
			}
			return finished;
		}

		void Apply(float ratio)
		{
			foreach (Prop prop in props)
			{
				PlugVector3Path plug = prop.end as PlugVector3Path;
				if (plug != null)
				{
					prop.Set(target, plug.Evaluate(ratio));
				}
				else if (prop.Type == typeof(Vector3))
				{
					Vector3 from = (Vector3)prop.start;
					prop.Set(target, from + ((Vector3)prop.end - from) * ratio);
				}
				else
				{
					float from = (float)prop.start;
					prop.Set(target, from + (Convert.ToSingle(prop.end) - from) * ratio);
				}
			}
		}

		static float Ease(EaseType easeType, float t)
		{
			if (easeType == EaseType.Linear)
			{
				return t;
			}
			int index = (int)easeType - 1;
			return Easing.Apply((Easing.Curve)(index / 3), (Easing.Mode)(index % 3), t);
		}
	}
}
