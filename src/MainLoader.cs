/*
 * On the first start only, when no GameCache-tagged object exists, it creates the cache from the
 * prefab, keeps the screen awake, plays the logo movie and has the cache's LoadScene load
 * "Garage". If a cache already exists, it does nothing.
 */
using UnityEngine;
using System.Collections;

public class MainLoader : MonoBehaviour {
	
	public GameCache gameCachePrefab;
	
	protected bool play = false;
	
	void Awake()
	{
		if(null == GameObject.FindGameObjectWithTag("GameCache")) {
			Instantiate(gameCachePrefab);
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			
			play = true;
			Handheld.PlayFullScreenMovie ("logo_sound_NEW.mp4", Color.black, FullScreenMovieControlMode.Hidden);
			StartCoroutine(LoadMainLevel());
		} else play = false;
		
	}
	
	void OnGUI()
	{
	}
	
	IEnumerator LoadMainLevel()
	{
		yield return new WaitForFixedUpdate();
		
		GameObject cache = GameObject.FindGameObjectWithTag("GameCache");
		
		// Without a cache there is nothing to load with, so the app quits.
		if(null != cache){
			LoadScene loadScene = cache.GetComponent<LoadScene>();
			loadScene.StartLoad("Garage");
		} else {
			Application.Quit();
		}
	}
	
	void Update () 
	{
	
	}
}
