// Stand-in for the Unity engine's audio, resources, web fetches and log, plain: clips and sources keep their
// timing but make no sound, Resources.Load reads the files under Resources/ beside the running program, WWW
// fetches for real, and the log is written to the standard error.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine {
	public class AudioClip : Object {
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}

		/// <summary>
		/// A clip of a WAV file's length: its data chunk's size over the byte rate of its fmt chunk.
		/// </summary>
		internal static AudioClip FromWav(string name, byte[] wav) {
			int byteRate = 0, dataSize = 0;
			for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4)) {
				string id = Encoding.ASCII.GetString(wav, at, 4);
				if (id == "fmt ") {
					byteRate = BitConverter.ToInt32(wav, at + 16);
				} else if (id == "data") {
					dataSize = BitConverter.ToInt32(wav, at + 4);
				}
			}
			return new AudioClip { name = name, length = byteRate > 0 ? (float)dataSize / byteRate : 0 };
		}
	}

	public class AudioSource : Component {
		bool playing;
		double startFrame;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }

		/// <summary>
		/// True from Play until Stop, or until a clip that does not loop has played to its end.
		/// </summary>
		public bool isPlaying => playing && clip != null && (loop || Time.frameCount < startFrame + clip.length * Time.captureFramerate);

		public void Play() {
			PlayDelayed(0);
		}

		public void PlayDelayed(float delay) {
			playing = true;
			startFrame = Time.frameCount + delay * Time.captureFramerate;
		}

		public void Stop() {
			playing = false;
		}
	}

	public static class Resources {
		/// <summary>
		/// The file of that path under Resources/, whatever its extension: a .wav gives an
		/// AudioClip; none gives null.
		/// </summary>
		public static Object Load(string path) {
			var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null || Path.GetExtension(file).ToLowerInvariant() != ".wav") {
				return null;
			}
			return AudioClip.FromWav(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
		}
	}

	/// <summary>
	/// Fetches a file url or an http url when it is made, so that a coroutine yielding it finds it
	/// done on the next frame.
	/// </summary>
	public class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient();

		readonly byte[] bytes = new byte[0];

		/// <summary>
		/// A texture of the fetched bytes; null where the fetch failed or brought none.
		/// </summary>
		public Texture2D texture => bytes.Length > 0 ? new Texture2D() : null;

		public WWW(string url) {
			try {
				var uri = new Uri(url);
				bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : client.GetByteArrayAsync(uri).GetAwaiter().GetResult();
			} catch (Exception) {
				// A failed fetch brings no bytes.
			}
		}

		public void Dispose() {
		}
	}

	public static class Debug {
		public static void LogError(object message) {
			Console.Error.WriteLine(message);
		}
	}
}
