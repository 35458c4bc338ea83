/*
 * Loads a named scene, first downloading the asset bundle that holds it unless GameCache already
 * lists that scene, with a full-screen progress image and an error window. StartLoad runs
 * Downloader, which finds the first source listing the scene and tries its urls in order until one
 * succeeds. It then records every scene of that source in GameCache and starts LoadLevelAsync.
 * OnGUI reads stageProgress, www and asyncOperation from the coroutine to pick a progress texture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;


public class LoadScene : MonoBehaviour {
	[System.Serializable]
	public class LevelSource
	{
		
		public string[] containsScenes;
		public string[] urls;

		public bool ExistsScene(string name)
		{
			foreach(string sceneName in containsScenes){
				if(name == sceneName){
					return true;
				}
			}
			return false;
		}
	}
	/// <summary>
	/// Bundle cache version; GameCache.GetCurrentLoadVersion overrides it when above -1.
	/// </summary>
	public int loadVersion = 3;
	public Texture2D[] progressTextures;
	public float marginProgressLeftRight = 0.2f;
	public float marginProgressBottom = 0.2f;
	public Texture2D backgroundLoadTexture;
	public LevelSource[] sources;
	
	/// <summary>
	/// Errors from each failed URL pile up here and are cleared after a successful load.
	/// </summary>
	string errorsString = string.Empty;
	
	WWW www;
	AsyncOperation asyncOperation;
	/// <summary>
	/// 0 idle, 1 downloading, 2 loading after a download, 3 loading a cached scene, -1 failed.
	/// </summary>
	int stageProgress = 0;
	bool viewError = false;
	bool viewLoad = false;
	
	public GUISkin skin;
	public GUISkin defaultSkin;
	
	AssetBundle assetBundle;
	
	public void StartLoad(string nameScene){
		StartCoroutine(Downloader(nameScene));
	}
	
	void OnGUI()
	{
		if(viewLoad)
		{
			GUI.skin = skin;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundLoadTexture);
			
			if(stageProgress > 0)
			{
				int textureIndex = 0;
				switch(stageProgress)
				{
				case 1:
					// Stage 1 fills the first half of the textures and stage 2 the second half.
					// With 5 textures, download progress 0.6 gives (0.3 * 4) = 1; in stage 2, load
					// progress 0.5 gives (0.75 * 4) = 3.
					textureIndex = (int)((www.progress / 2) * (progressTextures.Length - 1));
					break;
				case 2:
					textureIndex = (int)((0.5 + asyncOperation.progress / 2) * (progressTextures.Length - 1));
					break;
				case 3:
					textureIndex = (int)(asyncOperation.progress * (progressTextures.Length - 1));
					break;
				}
				// With Screen.width 1000 and margin 0.2, borderX is 200 and the width is 600; a
				// 2:1 texture then gets height 300 and sits 0.2 of the screen height above the
				// bottom.
				float texRatio = (float)progressTextures[textureIndex].width / (float)progressTextures[textureIndex].height;
				float borderX = marginProgressLeftRight * Screen.width;
				float height = (Screen.width - borderX * 2) / texRatio;
				
				GUI.DrawTexture(new Rect(
				 borderX,
				 Screen.height - marginProgressBottom * Screen.height - height,
				 Screen.width - borderX * 2,
				 height), progressTextures[textureIndex]);

			}
		}
		
		if(viewError)
		{
			GUI.skin = defaultSkin;
			GUILayout.Window(0,new Rect(0, 0, Screen.width, Screen.height), ErrorDialog, "Error!");
		}
	}
	
	void ErrorDialog(int windowID)
	{
		GUILayout.Label(errorsString);
		if(GUILayout.Button("Quit")){
			Application.Quit();
		}
	}
	
	IEnumerator Downloader(string nameScene)
	{
		viewLoad = true;
		viewError = false;
		
		int index = -1;
		
		int currentLoadVersion = loadVersion;
		if(GameCache.GetCurrentLoadVersion() > -1)
			currentLoadVersion = GameCache.GetCurrentLoadVersion();
		
		
		
		for(int i = 0; i < sources.Length; i++)
		{
			if(sources[i].ExistsScene(nameScene))
			{
				index = i;
				break;
			}
		}
		
		if(index > -1)
		{	
			int nextStageProgress = -1;
			
			// Scenes already added to GameCache skip the download and go straight to stage 3.
			if(!GameCache.ExistsSceneName(nameScene))
			{
				int currentURL = 0;
				while(currentURL < sources[index].urls.Length)
				{
					stageProgress = 1;
					www = WWW.LoadFromCacheOrDownload(sources[index].urls[currentURL], currentLoadVersion); 
					yield return www;		
					// On an error it moves to the next URL; once every URL has failed, the error
					// window shows and the coroutine ends.
					if(www.error != null)
					{
						currentURL++;
						errorsString += www.error + "\n";
						if(currentURL >= sources[index].urls.Length)
						{
							stageProgress = -1;
							viewError = true;
							yield break; 
						}
						else
							continue;
					}
					break;
				}
				
				assetBundle = www.assetBundle;
				assetBundle.LoadAll();
					
				nextStageProgress = 2;
					
				
				// Every scene of the source is marked, so a later load of a sibling scene skips
				// the download.
				foreach(string name in sources[index].containsScenes)
				{
					GameCache.AddSceneName(name);
				}
			}
			else
			{	
				nextStageProgress = 3;
			}
			
			if(!viewError)
			{
				GameCache.SetCurrentSceneName(nameScene);
				asyncOperation = Application.LoadLevelAsync(nameScene);
				if(asyncOperation == null)
				{
					stageProgress = -1;
					errorsString += "Can't load level!\n";
					viewError = true;
					yield break;
				}
				stageProgress = nextStageProgress;
				yield return asyncOperation; 
				stageProgress = 0;
				viewError = false;
				errorsString = string.Empty;
				viewLoad = false;
			}
		}
		else 
		{
			errorsString += "Can't find scene!\n";
			viewError = true;
			yield break;
		}
	}

}
