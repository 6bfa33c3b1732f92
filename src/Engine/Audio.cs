using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Engine {
	public enum BigWinType {
		Null,
		FiveOfAKind,
		BigWin,
		MegaWin,
		EpicWin
	}

	/// <summary>
	/// Plays the game's sounds through AudioSources on its own game object, one source for each
	/// sound that plays at the same time.
	/// </summary>
	public class SlotsAudioManager : MonoBehaviour {

		static SlotsAudioManager instance;

		/// <summary>
		/// Made on first use, so that the scene need not hold one.
		/// </summary>
		public static SlotsAudioManager Instance {
			get {
				if (instance == null) {
					instance = new GameObject("SlotsAudioManager").AddComponent<SlotsAudioManager>();
				}
				return instance;
			}
		}

		/// <summary>
		/// Plays one clip of the set, chosen at random; nothing for an empty set.
		/// </summary>
		public void PlayFromSet(List<AudioClip> set) {
			if (set.Count == 0) {
				return;
			}
			var source = FreeSource();
			source.clip = set[Random.Range(0, set.Count)];
			source.volume = 1;
			source.loop = false;
			source.Play();
		}

		/// <summary>
		/// Plays the clip looping at the volume after the delay, stops it when the duration is over,
		/// and returns how long it plays.
		/// </summary>
		public float Play(AudioClip clip, float volume, float delay, float duration) {
			if (clip == null || duration <= 0) {
				return 0;
			}
			var source = FreeSource();
			source.clip = clip;
			source.volume = volume;
			source.loop = true;
			source.PlayDelayed(delay);
			StartCoroutine(StopAfter(source, delay + duration));
			return duration;
		}

		IEnumerator StopAfter(AudioSource source, float seconds) {
			yield return new WaitForSeconds(seconds);
			source.Stop();
		}

		AudioSource FreeSource() {
			foreach (var source in GetComponents<AudioSource>()) {
				if (!source.isPlaying) {
					return source;
				}
			}
			return gameObject.AddComponent<AudioSource>();
		}
	}
}
