// Stand-in for the Unity 4 engine's audio (not the real engine): sources keep their clip, volume
// and play state; nothing is heard.
namespace UnityEngine
{
	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		float vol = 1;
		bool playing;
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float pitch = 1;
		public float volume { get { return vol; } set { vol = Mathf.Clamp01(value); } }
		public bool isPlaying { get { return playing && clip != null; } }
		public void Play() { playing = clip != null; }
		public void Pause() { playing = false; }
		public void Stop() { playing = false; }
	}
}
