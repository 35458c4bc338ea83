using UnityEngine;
using Xunit;

/// <summary>
/// The player's statistics: counters changed in a level, saved as XML under the scene's and player's
/// key, and the level from experience.
/// </summary>
public class StatisticsTests
{
	[Fact]
	public void DeathInTheLevelIsSavedAsXmlUnderTheScenePlayerKey()
	{
		Play.Scene1();
		// A zombie's bite or a missile hit, the last one.
		GameObject.Find("Player").GetComponent<CarSS>().OnHit(1);

		// The key is fixed when the program first uses Statistics, in "Loader", before any scene
		// name has been set.
		string xml = PlayerPrefs.GetString("scene1_New player_statistics");
		Assert.StartsWith("<?xml", xml);
		Assert.Contains("<xs:deaths>1</xs:deaths>", xml);
		Statistics.DataGame saved = new Config("scene1_New player").Load(typeof(Statistics.DataGame), "statistics") as Statistics.DataGame;
		Assert.Equal(1, saved.deaths);
	}

	[Fact]
	public void LevelComesFromExperienceThresholdsAndEachIncExpCountsAWin()
	{
		Host.Reset();
		Statistics.CreateStatistics();
		Statistics.DataGame data = Statistics.GetStatistics();

		Statistics.IncExp(10);
		Assert.Equal(1, data.lvl);
		Statistics.IncExp(1);
		Assert.Equal(2, data.lvl);
		Statistics.IncExp(34);
		Assert.Equal(3, data.lvl);
		Statistics.IncExp(114954);
		Assert.Equal(18, data.lvl);
		Statistics.IncExp(1);
		Assert.Equal(19, data.lvl);
		Assert.Equal(115000, data.exp);
		Assert.Equal(5, data.wins);
	}
}
