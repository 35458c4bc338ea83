using UnityEngine;

/// <summary>
/// Длявоспроизведения звуков в игре
/// </summary>
public class AudioSources : MonoBehaviour 
{
	/// <summary>
	/// Static pool shared by all callers; each Awake replaces it with a new set of sources.
	/// </summary>
	private static AudioObject[] audioObjects;
	
	//Максимальное кол-во AudioObject. в игре
	public int maxAudioObjects = 4;
	
	/// <summary>
	/// Preallocates maxAudioObjects sources so playback needs no new objects at runtime.
	/// </summary>
	private void Awake()
	{
		//Создание игровых объектов для воспроизведения звуков в игре
		audioObjects = new AudioObject[maxAudioObjects];
		for(int i = 0; i < audioObjects.Length; i++)
		{
			AudioObject newAudioObject = new AudioObject();
			newAudioObject.gameObject = new GameObject("AudioSource");
			newAudioObject.gameObject.transform.position = transform.position;
			newAudioObject.gameObject.transform.rotation = transform.rotation;
			newAudioObject.audioSource = newAudioObject.gameObject.AddComponent<AudioSource>();			
			
			audioObjects[i] = newAudioObject;
		}
	}
	
	//Вызов этого метода из любого скрипта, вопсроизведения аудио
	public static AudioSource PlayAudioClip(AudioClip clip, float volume, Transform transform_)
	{
		// Takes the first source not playing; returns null when all are busy, so callers must
		// accept a dropped sound.
		foreach(AudioObject ao in audioObjects) {
			//Ищем свободный объект
		    if(!ao.audioSource.isPlaying)
		    {
				//воспроизводи
				
				ao.gameObject.transform.position = transform_.position;
				ao.gameObject.transform.rotation = transform_.rotation;
		        ao.audioSource.clip = clip;
				ao.audioSource.volume = volume;
				
				// Set on each play because a pooled source keeps settings from earlier clips.
				ao.audioSource.rolloffMode = AudioRolloffMode.Linear;
		        
				ao.audioSource.Play();
				
				return ao.audioSource;
		    }
		}
		return null;
	}
	
    /// <summary>
    /// Pairs a pooled GameObject with its AudioSource.
    /// </summary>
    private class AudioObject
    {
        public GameObject gameObject;
        public AudioSource audioSource;
    }	
}
