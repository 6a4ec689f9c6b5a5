using UnityEngine;

namespace BigFruits
{
	/// <summary>
	/// The background music of the scene, on an AudioSource of its object.
	/// </summary>
	public class SoundManager : MonoSingleton<SoundManager>
	{
		public enum LoadMode { home }

		// Plays the mode's music (Resources/music_home) unless it plays already.
		public void Init(LoadMode mode)
		{
			string clipName = "music_" + mode;
			AudioSource source = GetComponent<AudioSource>();
			if (source == null)
				source = gameObject.AddComponent<AudioSource>();
			if (source.isPlaying && source.clip != null && source.clip.name == clipName)
				return;
			source.clip = Resources.Load<AudioClip>(clipName);
			if (source.clip == null)
				Debug.LogWarning("No music " + clipName);
			source.loop = true;
			source.Play();
		}
	}
}
