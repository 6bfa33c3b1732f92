// Stand-in for the Unity engine's player loop and clock, plain, so that the scripts run. PlayerLoop.Advance is
// not Unity's: it is the one call by which the host (the example, the tests) runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class PlayerLoop {
		class Coroutine {
			public MonoBehaviour Owner;
			public string Name;
			public IEnumerator Body;
			public int ResumeFrame;
			public bool Stopped;
		}

		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// Advances the clock by the given time in frames of 1/60 s. Each frame calls Start once on
		/// each active behaviour added since, then Update on the started ones, then resumes the
		/// coroutines whose wait is over: null and WWW (done when made) on the next frame,
		/// WaitForSeconds once its time has passed.
		/// </summary>
		public static void Advance(float seconds) {
			for (int frames = (int)Math.Round(seconds * Time.captureFramerate); frames > 0; frames--) {
				Time.frameCount++;
				behaviours.RemoveAll(b => b.destroyed);
				unstarted.RemoveAll(b => b.destroyed);
				foreach (var behaviour in unstarted.ToArray()) {
					if (behaviour.gameObject.activeSelf) {
						unstarted.Remove(behaviour);
						Send(behaviour, "Start");
					}
				}
				foreach (var behaviour in behaviours.ToArray()) {
					if (!behaviour.destroyed && !unstarted.Contains(behaviour) && behaviour.gameObject.activeSelf) {
						Send(behaviour, "Update");
					}
				}
				foreach (var coroutine in coroutines.ToArray()) {
					if (!coroutine.Stopped && Time.frameCount >= coroutine.ResumeFrame) {
						Resume(coroutine);
					}
				}
			}
		}

		internal static void Add(MonoBehaviour behaviour) {
			behaviours.Add(behaviour);
			unstarted.Add(behaviour);
		}

		/// <summary>
		/// Calls the behaviour's method of that name, public or not, where it has one, as Unity
		/// sends its messages.
		/// </summary>
		internal static void Send(MonoBehaviour behaviour, string message) {
			var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			method?.Invoke(behaviour, null);
		}

		/// <summary>
		/// Runs the coroutine at once up to its first yield.
		/// </summary>
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name) {
			var coroutine = new Coroutine { Owner = owner, Name = name, Body = body };
			coroutines.Add(coroutine);
			Resume(coroutine);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name) {
			foreach (var coroutine in coroutines.FindAll(c => c.Owner == owner && c.Name == name)) {
				coroutine.Stopped = true;
				coroutines.Remove(coroutine);
			}
		}

		static void Resume(Coroutine coroutine) {
			if (coroutine.Owner.destroyed || !coroutine.Body.MoveNext()) {
				coroutine.Stopped = true;
				coroutines.Remove(coroutine);
				return;
			}
			float seconds = coroutine.Body.Current is WaitForSeconds wait ? wait.seconds : 0;
			coroutine.ResumeFrame = Time.frameCount + Math.Max(1, (int)Math.Ceiling(seconds * Time.captureFramerate - .001));
		}
	}

	public static class Time {
		/// <summary>
		/// Frames a second: each frame advances the clock by exactly 1/60 s.
		/// </summary>
		public static int captureFramerate => 60;
		public static int frameCount { get; internal set; }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// A whole number from min up to, not including, max.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}
}
