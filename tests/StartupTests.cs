/*
 * These tests run the start-up through Play.Garage, then start further loads on the LoadScene
 * component of the single object tagged "GameCache", and read the results from Host's log, GUI
 * log, current scene and quit flag. Clearing GameCache's scene names before a load forces it to
 * download the bundle rather than load it from the cache.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The start-up: MainLoader's intro and cache, LoadScene's download, cached load, URL retries and
/// error window.
/// </summary>
public class StartupTests
{
	/// <summary>
	/// The tag is looked up on every call, so the result is always the object that carries the tag
	/// now.
	/// </summary>
	static LoadScene Loader()
	{
		return GameObject.FindWithTag("GameCache").GetComponent<LoadScene>();
	}

	[Fact]
	public void StartPlaysTheIntroAndDownloadsTheGarageThenACachedSceneLoadsWithoutDownload()
	{
		Play.Garage();

		Assert.Contains("Playing movie logo_sound_NEW.mp4", Host.Log);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		GameObject cache = GameObject.FindWithTag("GameCache");
		Assert.Single(GameObject.FindGameObjectsWithTag("GameCache"));
		// Downloaded: the level load fills the upper half of the bar.
		Assert.Contains("Texture: Load Background", Host.GuiLog);
		Assert.Contains("Texture: Progress 2", Host.GuiLog);
		Assert.True(GameCache.ExistsSceneName("Scene1"));
		// The finished load clears the loading screen one frame after the scene is in.
		Host.Frame();
		Assert.DoesNotContain("Texture: Load Background", Host.GuiLog);

		// The first download put Scene1 in the cache, so this load takes one frame and the bar
		// stays at progress 0.
		Loader().StartLoad("Scene1");
		Host.Frame();
		Assert.Equal("Scene1", Host.CurrentScene);
		Assert.Contains("Texture: Progress 0", Host.GuiLog);
		Assert.Equal("Scene1", GameCache.GetCurrentSceneName());
		// Assert.Same shows the cache object survives the scene change and is not replaced by a
		// new one.
		Assert.Same(cache, GameObject.FindWithTag("GameCache"));
	}

	[Fact]
	public void EachUrlIsTriedInTurnAndWhenAllFailTheErrorWindowQuits()
	{
		Play.Garage();
		Host.Frame();
		LoadScene loader = Loader();
		string bundle = loader.sources[0].urls[0];
		GameCache.GetSceneNames().Clear();

		// The first URL fails and the second is the working bundle, so the load succeeds on the
		// second try.
		loader.sources[0].urls = new string[] { "http://example.com/levels.unity3d", bundle };
		loader.StartLoad("Scene1");
		Play.Until("Scene1");
		Host.Frame();

		GameCache.GetSceneNames().Clear();
		// With both URLs failing, the error label lists one line per URL in the order tried, and
		// the current scene stays Scene1.
		loader.sources[0].urls = new string[] { "http://example.com/levels.unity3d", "file:///missing.unity3d" };
		loader.StartLoad("Garage");
		Host.Frames(3);
		Assert.Equal("Scene1", Host.CurrentScene);
		Assert.Contains("Window: Error!", Host.GuiLog);
		Assert.Contains("Label: Couldn't resolve host name: no network for http://example.com/levels.unity3d\n"
			+ "Couldn't open file /missing.unity3d\n", Host.GuiLog);
		Assert.False(Host.QuitRequested);

		Host.PressGUIButton("Quit");
		Host.Frame();
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void ASceneThatNoSourceListsShowsTheError()
	{
		Play.Garage();
		Host.Frame();

		// No source lists Scene2, so the load stops at once and the Garage stays loaded.
		Loader().StartLoad("Scene2");
		Host.Frame();

		Assert.Equal("Garage", Host.CurrentScene);
		Assert.Contains("Window: Error!", Host.GuiLog);
		Assert.Contains("Label: Can't find scene!\n", Host.GuiLog);
	}
}
