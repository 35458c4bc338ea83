/*
 * Runs level "Scene1" through Play and Host to check the in-game menus: Escape pausing and
 * resuming, the resume and main menu buttons, and the end screens for a lost, timed-out or won
 * game. Each test starts a fresh level, acts by key presses, clicks or direct calls, advances
 * frames, then reads the scene by object name, Time.timeScale, AudioListener.pause and the timer.
 * Several tests expect Escape to do nothing once an end screen shows.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The game menus: Escape's pause, the buttons BREAK and MAINMENU, the game over and victory
/// screens.
/// </summary>
public class GameMenusTests
{
	[Fact]
	public void EscapePausesTimeAudioAndHudAndEscapeResumes()
	{
		Play.Scene1();
		GameObject arrow = GameObject.Find("HealthArrow");
		Radar radar = GameObject.Find("GUI").GetComponent<Radar>();

		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		// Read after the pausing frame, so the next 60 frames must leave it unchanged if the
		// countdown is frozen.
		float time = TimerLbl.Timer;
		Host.Frames(60);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(AudioListener.pause);
		Assert.False(arrow.active);
		Assert.False(radar.enabled);
		Assert.Equal(time, TimerLbl.Timer);
		// GameObject.Find returns only active objects, so finding or missing btn_Resume tells
		// whether the pause menu shows.
		Assert.NotNull(GameObject.Find("btn_Resume"));

		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.True(arrow.active);
		Assert.True(radar.enabled);
		Assert.Null(GameObject.Find("btn_Resume"));
	}

	[Fact]
	public void BreakButtonResumesTheGame()
	{
		Play.Scene1();
		GameObject arrow = GameObject.Find("HealthArrow");
		GameObject map = GameObject.Find("RadarBackground");
		Host.PressKey(KeyCode.Escape);
		Host.Frame();

		Host.Click(640, 288);
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.True(arrow.active);
		Assert.True(map.active);
		Assert.Null(GameObject.Find("btn_Resume"));
	}

	[Fact]
	public void MainMenuButtonAfterAGameOverLoadsTheGarage()
	{
		Play.Scene1();
		GameObject.Find("Player").GetComponent<CarSS>().OnHit(1);
		// The game over screen, then its button 3 s later.
		Host.Frames(160);
		// 160 frames at 0.02 s are 3.2 s, just past the 3 s before the button appears.
		Assert.NotNull(GameObject.Find("btn_Game over main menu"));

		Host.Click(640, 360);
		Host.Frame();
		Assert.Equal("Garage", Host.CurrentScene);
	}

	[Fact]
	public void EscapeIsIgnoredWhileTheGameOverScreenShows()
	{
		Play.Scene1();
		GameObject.Find("Player").GetComponent<CarSS>().OnHit(1);
		Host.Frame();
		Assert.NotNull(GameObject.Find("background_GameOver"));
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.Null(GameObject.Find("btn_Resume"));

		// Once its buttons show, 3 s later.
		Host.Frames(160);
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.Null(GameObject.Find("btn_Resume"));
		Assert.NotNull(GameObject.Find("btn_Game over main menu"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void EscapeIsIgnoredWhileTheTimeUpScreenShows()
	{
		Play.Scene1();
		TimerLbl.Timer = 1;
		// With 1 s left the timer runs out after about 50 frames; 210 frames, 4.2 s, also cover
		// the 3 s until the button shows.
		Host.Frames(210);
		Assert.NotNull(GameObject.Find("btn_Game over main menu"));
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.Null(GameObject.Find("btn_Resume"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void WonGameShowsTheVictoryScreenAndCannotTurnIntoAGameOver()
	{
		Play.Scene1();
		Assert.Null(GameObject.Find("Flags"));
		// The win is set before EndOfGame runs, so the victory screen is shown instead of the game
		// over one.
		GameMenus.IfWin();
		GameObject.Find("GUI").GetComponent<GameMenus>().EndOfGame();
		Host.Frame();

		Assert.False(GameMenus.gameOver);
		Assert.NotNull(GameObject.Find("background_Victory"));
		Assert.NotNull(GameObject.Find("btn_Victory main menu"));
		Assert.Null(GameObject.Find("background_GameOver"));
		Assert.Equal(0f, Time.timeScale);

		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.Null(GameObject.Find("btn_Resume"));
	}
}
