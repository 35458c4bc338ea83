using UnityEngine;

/// <summary>
/// Plays zombie sounds through AudioSources at this object's position.
/// </summary>
public class ZombieAudioPlay : MonoBehaviour 
{
	[System.Serializable]
	public class SpinalCordAudio
	{
		public ZombieSpinalCord.EOutput onEvent;
		public AudioClip[] clips;
		public float volume;
	}

	[System.Serializable]
	public class BrainAudio
	{
		public ZombieBrain.EOutput onEvent;
		public AudioClip[] clips;
		public float volume;
	}

	public AudioClip[] hitClips;
	public float hitVolume;

	public AudioClip[] blowClips;
	public float blowVolume;

	public enum EEvents
	{
		HIT = 0,
		DEATH,
		ATTACK,

		LENGTH_ENUM
	};

	/// <summary>
	/// Every entry that matches an event plays, so duplicate entries sound together. Each matching
	/// entry needs at least one clip.
	/// </summary>
	public SpinalCordAudio[] spinalCordEventsAudio;
	public BrainAudio[] brainEventsAudio;
	
	/// <summary>
	/// Called when event hit.
	/// </summary>
	public void OnHit()
	{
		// hitClips and blowClips must not be empty.
		PlayAudioClip(hitClips[Random.Range(0, hitClips.Length)], hitVolume);
	}

	/// <summary>
	/// Called when event blow.
	/// </summary>
	public void OnBlow()
	{
		PlayAudioClip(blowClips[Random.Range(0, blowClips.Length)], blowVolume);
	}

	/// <summary>
	/// Called when [event brain].
	/// </summary>
	/// <param name="event_">The event_.</param>
	public void OnEventBrain(ZombieBrain.EOutput event_)
	{
		foreach(BrainAudio eventAudio in brainEventsAudio)
		{
			if(eventAudio.onEvent == event_)
			{
				PlayAudioClip(eventAudio.clips[Random.Range(0, eventAudio.clips.Length)], eventAudio.volume);
			}
		}
	}

	/// <summary>
	/// Called when [event spinal cord].
	/// </summary>
	/// <param name="event_">The event_.</param>
	public void OnEventSpinalCord(ZombieSpinalCord.EOutput event_)
	{
		foreach(SpinalCordAudio eventAudio in spinalCordEventsAudio)
		{
			if(eventAudio.onEvent == event_)
			{
				PlayAudioClip(eventAudio.clips[Random.Range(0, eventAudio.clips.Length)], eventAudio.volume);
			}
		}
	}

	/// <summary>
	/// Plays the audio clip.
	/// </summary>
	/// <param name="clip">The clip.</param>
	/// <param name="volume">The volume.</param>
	void PlayAudioClip(AudioClip clip, float volume)
	{
		AudioSources.PlayAudioClip(clip, volume, transform);
	}
}
