using UnityEngine;

/// <summary>
/// Starts the example's scenes for a test as the program does, with the game's static state as at
/// program start.
/// </summary>
static class Play
{
	/// <summary>
	/// From the start: "Loader", which loads "Garage" through LoadScene.
	/// </summary>
	public static void Garage()
	{
		Scenes.Setup();
		GameCache.GetSceneNames().Clear();
		Statistics.CreateStatistics();
		Host.LoadScene("Loader");
		Until("Garage");
	}

	/// <summary>
	/// On into the level, as the open gate does.
	/// </summary>
	public static void Scene1()
	{
		Garage();
		GameObject.FindWithTag("GameCache").GetComponent<LoadScene>().StartLoad("Scene1");
		Until("Scene1");
		Host.Frame();
	}

	/// <summary>
	/// Runs frames until the scene is loaded, at most 100.
	/// </summary>
	public static void Until(string scene)
	{
		for (int i = 0; i < 100 && Host.CurrentScene != scene; i++)
		{
			Host.Frame();
		}
		Xunit.Assert.Equal(scene, Host.CurrentScene);
	}
}
