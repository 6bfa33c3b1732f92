// Stand-in for HOTween, a tween library: a working replacement written from its callers. A tween moves the named
// properties or fields of its target, eased, frame by frame through the Unity stand-in's player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween {
	public enum EaseType {
		Linear,
		EaseInQuad,
		EaseOutQuad
	}

	public static class HOTween {
		/// <summary>
		/// A tween of the target's properties over the duration, playing from now.
		/// </summary>
		public static Tweener To(object target, float duration, TweenParms parms) {
			var tween = new Tweener(target, duration, parms);
			TweenRunner.Add(tween);
			return tween;
		}
	}

	public class TweenParms {
		internal readonly List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();
		internal EaseType easeType = EaseType.EaseOutQuad;
		internal Action onComplete;

		public TweenParms Prop(string propName, object endVal) {
			props.Add(new KeyValuePair<string, object>(propName, endVal));
			return this;
		}

		public TweenParms Ease(EaseType easeType) {
			this.easeType = easeType;
			return this;
		}

		public TweenParms OnComplete(Action callback) {
			onComplete = callback;
			return this;
		}
	}

	public class Tweener {
		readonly object target;
		readonly float duration;
		readonly TweenParms parms;
		PropertyTween[] running;

		internal double startFrame = Time.frameCount;

		internal Tweener(object target, float duration, TweenParms parms) {
			this.target = target;
			this.duration = duration;
			this.parms = parms;
		}

		/// <summary>
		/// Sets the properties to where they stand at the clock's time, reading their start values
		/// on the first frame at or after startFrame. On its last frame it sets the end values and
		/// calls OnComplete, and returns true.
		/// </summary>
		internal bool Tick() {
			double elapsed = (Time.frameCount - startFrame) / Time.captureFramerate;
			if (elapsed < 0) {
				return false;
			}
			running ??= parms.props.Select(p => new PropertyTween(target, p.Key, p.Value)).ToArray();
			float t = duration > 0 ? (float)Math.Min(1, elapsed / duration) : 1;
			foreach (var property in running) {
				property.Set(EaseCurve.Apply(parms.easeType, t));
			}
			if (t < 1) {
				return false;
			}
			parms.onComplete?.Invoke();
			return true;
		}
	}

	/// <summary>
	/// Tweens and callbacks that each begin at their time in the sequence, counted from Play.
	/// </summary>
	public class Sequence {
		readonly List<KeyValuePair<float, Tweener>> items = new List<KeyValuePair<float, Tweener>>();

		public void Insert(float time, Tweener tween) {
			TweenRunner.Remove(tween);
			items.Add(new KeyValuePair<float, Tweener>(time, tween));
		}

		public void InsertCallback(float time, Action callback) {
			items.Add(new KeyValuePair<float, Tweener>(time, new Tweener(null, 0, new TweenParms().OnComplete(callback))));
		}

		public void Play() {
			foreach (var item in items) {
				item.Value.startFrame = Time.frameCount + item.Key * Time.captureFramerate;
				TweenRunner.Add(item.Value);
			}
		}
	}
}

namespace Holoville.HOTween.Core {
	/// <summary>
	/// Ticks the playing tweens once a frame, from its Update, as a behaviour on a game object of
	/// its own.
	/// </summary>
	public class TweenRunner : MonoBehaviour {
		static readonly List<Tweener> tweens = new List<Tweener>();
		static TweenRunner runner;

		internal static void Add(Tweener tween) {
			runner ??= new GameObject("HOTween").AddComponent<TweenRunner>();
			tweens.Add(tween);
		}

		internal static void Remove(Tweener tween) {
			tweens.Remove(tween);
		}

		void Update() {
			foreach (var tween in tweens.ToArray()) {
				if (tween.Tick()) {
					tweens.Remove(tween);
				}
			}
		}
	}
}

namespace Holoville.HOTween.Core.Easing {
	public static class EaseCurve {
		/// <summary>
		/// The eased share of the way, for a share t of the duration from 0 to 1.
		/// </summary>
		public static float Apply(EaseType easeType, float t) {
			switch (easeType) {
				case EaseType.EaseInQuad:
					return t * t;
				case EaseType.EaseOutQuad:
					return t * (2 - t);
				default:
					return t;
			}
		}
	}
}

namespace Holoville.HOTween.Plugins.Core {
	/// <summary>
	/// One property or field of a tween's target, moving from the value it has when the tween
	/// begins to its end value (a float's end may be given as an int).
	/// </summary>
	public class PropertyTween {
		readonly object target;
		readonly System.Reflection.PropertyInfo property;
		readonly System.Reflection.FieldInfo field;
		readonly object start, end;

		public PropertyTween(object target, string name, object end) {
			this.target = target;
			property = target.GetType().GetProperty(name);
			field = property == null ? target.GetType().GetField(name) : null;
			start = property != null ? property.GetValue(target) : field.GetValue(target);
			this.end = start is float ? Convert.ToSingle(end) : end;
		}

		public void Set(float eased) {
			object value = eased >= 1 ? end : Plugins.Interpolate.Between(start, end, eased);
			if (property != null) {
				property.SetValue(target, value);
			} else {
				field.SetValue(target, value);
			}
		}
	}
}

namespace Holoville.HOTween.Plugins {
	public static class Interpolate {
		/// <summary>
		/// The value the given share of the way from one float, Vector3 or Color to another.
		/// </summary>
		public static object Between(object from, object to, float share) {
			switch (from) {
				case float a:
					return Lerp(a, (float)to, share);
				case Vector3 a:
					var b = (Vector3)to;
					return new Vector3(Lerp(a.x, b.x, share), Lerp(a.y, b.y, share), Lerp(a.z, b.z, share));
				case Color a:
					var c = (Color)to;
					return new Color(Lerp(a.r, c.r, share), Lerp(a.g, c.g, share), Lerp(a.b, c.b, share), Lerp(a.a, c.a, share));
				default:
					throw new NotSupportedException("HOTween cannot tween a " + from.GetType().Name);
			}
		}

		static float Lerp(float a, float b, float share) {
			return a + (b - a) * share;
		}
	}
}
