using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The level's HUD: the health gauge, the radar, the counters with their wins and bonuses, and the
/// countdown timer.
/// </summary>
public class HudTests
{
	/// <summary>
	/// Moves the car as the typed command "move Player X 0.5 Z" does.
	/// </summary>
	static void Move(float x, float z)
	{
		GameObject.Find("Player").transform.position = new Vector3(x, 0.5f, z);
		Host.Frame();
	}

	/// <summary>
	/// How many glyphs a line of a panel's text texture holds, the pen starting at x and the line's
	/// top y pixels below the top edge (the placeholder font's glyphs are 16 px apart).
	/// </summary>
	static int Glyphs(GameObject panel, int x, int y)
	{
		Texture2D text = (Texture2D)panel.renderer.material.GetTexture("_TextTex");
		int count = 0;
		while (text.GetPixel(x + 8 + count * 16, text.height - 15 - y).a > 0)
		{
			count++;
		}
		return count;
	}

	/// <summary>
	/// The timer's text read back from its mesh: each glyph's UVs point at its box in the font.
	/// </summary>
	static string TimerText()
	{
		GuiFont font = GameObject.Find("TimerLbl").GetComponent<TimerLbl>().font;
		Vector2[] uv = GameObject.Find("lbl_Timer").GetComponent<MeshFilter>().mesh.uv;
		string text = "";
		for (int i = 1; i < uv.Length; i += 4)
		{
			foreach (KeyValuePair<char, GuiFont.BMChar> ch in font.bmFont.chars)
			{
				if ((int)Math.Round(uv[i].x * 256) == ch.Value.x && (int)Math.Round(63 - uv[i].y * 64) == ch.Value.y)
				{
					text += ch.Key;
				}
			}
		}
		return text;
	}

	/// <summary>
	/// The heart's pulses in the next 2 s.
	/// </summary>
	static int Beats(Transform heart)
	{
		int beats = 0;
		bool big = false;
		for (int i = 0; i < 100; i++)
		{
			Host.Frame();
			if (heart.localScale.x > 64 && !big)
			{
				beats++;
			}
			big = heart.localScale.x > 64;
		}
		return beats;
	}

	static void AssertAt(float x, float y, GameObject icon)
	{
		Assert.Equal(x, icon.transform.position.x, 2);
		Assert.Equal(y, icon.transform.position.y, 2);
	}

	[Fact]
	public void HealthArrowTurnsWithDamageAndTheHeartBeatsFasterThenDies()
	{
		Play.Scene1();
		CarSS car = GameObject.Find("Player").GetComponent<CarSS>();
		Transform arrow = GameObject.Find("HealthArrow").transform;
		Transform heart = GameObject.Find("HeartLive").transform;
		Assert.Equal(280, arrow.eulerAngles.z, 2);
		int calm = Beats(heart);

		// The homing missile hits about 4 s after the start.
		for (int i = 0; i < 200 && car.GetHealth() == 1; i++)
		{
			Host.Frame();
		}
		Host.Frame();
		Assert.Equal(0.97f, car.GetHealth(), 4);
		Assert.Equal(286, arrow.eulerAngles.z, 2);

		car.OnHit(0.87f);
		Host.Frame();
		Assert.Equal(100, arrow.eulerAngles.z, 2);
		// At health 0.1 a beat takes 0.31 s instead of 0.83 s.
		Assert.True(Beats(heart) >= 2 * calm);

		car.OnHit(1);
		Host.Frame();
		Assert.False(heart.renderer.enabled);
		Assert.True(GameObject.Find("HeartDeath").renderer.enabled);
	}

	[Fact]
	public void RadarPlacesIconsByDistanceAndBearingFromTheHeading()
	{
		Play.Scene1();
		// Zombies come out at the spawn point ahead.
		Host.Frames(60);
		GameObject start = GameObject.Find("ri T_UNLD_FREE Race Start");
		GameObject rescue = GameObject.Find("ri T_RESC_FREE Rescue 1");
		// A zombie's icon is made right after the zombie; the pooled ones' icons are hidden.
		GameObject zombie = null;
		Vector3 zombieAt = Vector3.zero;
		foreach (GameObject go in Host.SceneObjects())
		{
			if (go.name == "Zombie(Clone)")
			{
				zombieAt = go.transform.position;
			}
			else if (go.name == "ri ZOMBIE Zombie(Clone)" && go.renderer.enabled)
			{
				zombie = go;
				break;
			}
		}

		// The radar's centre is at (115.2, 604.8), 0.3 px a unit; heading +z, ahead is up.
		AssertAt(115.2f, 595.8f, start);
		AssertAt(124.2f, 604.8f, rescue);
		AssertAt(115.2f + zombieAt.x * 0.3f, 604.8f + zombieAt.z * 0.3f, zombie);

		GameObject.Find("Player").transform.rotation = Quaternion.Euler(0, 90, 0);
		Host.Frame();
		AssertAt(124.2f, 604.8f, start);
		AssertAt(115.2f, 613.8f, rescue);

		// Farther than 320 units, on the rim.
		Move(0, 400);
		AssertAt(211.2f, 604.8f, start);
	}

	[Fact]
	public void RaceLapsWinAndPayTheMoneyAndTimeBonusOnce()
	{
		Play.Scene1();
		Move(0, -30);
		// "300": one race point.
		Assert.Equal(3, Glyphs(GameObject.Find("Money"), 64, 16));

		for (int lap = 1; lap <= 3; lap++)
		{
			Assert.Equal(lap - 1, StatLapLbl.CCount);
			Assert.False(GameMenus._ifWin);
			Move(30, -30);
			Move(30, -60);
			Move(0, -30);
		}
		Host.Frame();
		Assert.True(GameMenus._ifWin);
		// Ten race points at 300 each, then 10 a second left.
		float bonus = TimerLbl.Timer * 10;
		Assert.Equal(3000 + bonus, StatMoneyLbl.StatCount);
		Assert.Equal(0f, Time.timeScale);
		// The victory panel: "3000", and the bonus after a "+".
		GameObject victory = GameObject.Find("background_Victory");
		Assert.Equal(4, Glyphs(victory, 225, 100));
		Assert.Equal(("+" + bonus).Length, Glyphs(victory, 225, 135));

		Host.Frames(60);
		Statistics.DataGame data = Statistics.GetStatistics();
		Assert.Equal(3000 + bonus, data.money);
		Assert.Equal(1500, data.exp);
		Assert.Equal(1, data.wins);
		// The timer stays frozen.
		Assert.Equal(bonus, TimerLbl.Timer * 10);
	}

	[Fact]
	public void ZombiesWinAtExactlyTheirTarget()
	{
		Play.Scene1();
		StatZombieLbl.CountOfKilledZombie();
		StatZombieLbl.CountOfKilledZombie();
		Host.Frame();
		Assert.False(GameMenus._ifWin);

		StatZombieLbl.CountOfKilledZombie();
		Host.Frame();
		Assert.True(GameMenus._ifWin);
	}

	[Fact]
	public void CarsAreCountedFromTheKillsAtTheLevelsStart()
	{
		// Two cars of earlier levels, then on into the level as Play.Scene1 goes.
		Play.Garage();
		Statistics.IncKilledCars();
		Statistics.IncKilledCars();
		GameObject.FindWithTag("GameCache").GetComponent<LoadScene>().StartLoad("Scene1");
		Play.Until("Scene1");
		Host.Frame();

		float time = TimerLbl.Timer;
		Statistics.IncKilledCars();
		Host.Frame();
		Assert.Equal(1, StatCarLbl.CCount);
		Assert.Equal(time + 25, TimerLbl.Timer);
		Statistics.IncKilledCars();
		Host.Frame();
		Assert.False(GameMenus._ifWin);

		Statistics.IncKilledCars();
		Host.Frame();
		Assert.True(GameMenus._ifWin);
		Assert.Equal(3, StatCarLbl.CCount);
		// The win's time bonus is paid once.
		time = TimerLbl.Timer;
		Host.Frame();
		Assert.Equal(time, TimerLbl.Timer);
	}

	[Fact]
	public void MoneyIsCappedAndBonusesDroppedAtTheCap()
	{
		Host.Reset();
		new GameObject("GUI").AddComponent<StatMoneyLbl>();
		StatMoneyLbl.StatCount = 999000;

		StatMoneyLbl.AddSomeMoney(StatMoneyLbl.bonusFrom.zombie);
		Assert.Equal(999100f, StatMoneyLbl.StatCount);
		StatMoneyLbl.AddSomeMoney(StatMoneyLbl.bonusFrom.car);
		Assert.Equal(999900f, StatMoneyLbl.StatCount);
		StatMoneyLbl.AddSomeMoney(StatMoneyLbl.bonusFrom.point);
		Assert.Equal(999900f, StatMoneyLbl.StatCount);
	}

	[Fact]
	public void TimerCountsDownInItsTextMeshAddsBonusesAndEndsTheGame()
	{
		Play.Scene1();
		Assert.Equal("02:00", TimerText());
		Host.Frames(50);
		Assert.Equal("01:59", TimerText());

		// The race start's bonus.
		Move(0, -30);
		Host.Frames(50);
		Assert.Equal("02:03", TimerText());

		TimerLbl.Timer = 1;
		Host.Frames(52);
		Assert.True(GameMenus.gameOver);
		Assert.NotNull(GameObject.Find("background_TimeIsUp"));
	}
}
