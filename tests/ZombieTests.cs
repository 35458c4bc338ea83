using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The zombies of "Scene1": the pool placed at spawn points, run over, counted and recycled, eating
/// where they stop at the meat; the goal chooser's priorities; Spawn's ring, rate limit and ground.
/// </summary>
public class ZombieTests
{
	static readonly Vector3 SpawnPoint1 = new Vector3(0, 2, 90);
	static readonly Vector3 Pool = new Vector3(0, 2, -300);

	static List<Zombie> Zombies()
	{
		List<Zombie> zombies = new List<Zombie>();
		foreach (GameObject go in Host.SceneObjects())
		{
			if (go.GetComponent<Zombie>() != null)
			{
				zombies.Add(go.GetComponent<Zombie>());
			}
		}
		return zombies;
	}

	static float Flat(Vector3 a, Vector3 b)
	{
		return Vector2.Distance(new Vector2(a.x, a.z), new Vector2(b.x, b.z));
	}

	/// <summary>
	/// How many zombies stand within the spawn radius (10) of the point at that height: 1 on the
	/// ground, 2 in the pool.
	/// </summary>
	static int Near(Vector3 point, float y)
	{
		int count = 0;
		foreach (Zombie zombie in Zombies())
		{
			if (Flat(zombie.transform.position, point) <= 10 && zombie.transform.position.y == y)
			{
				count++;
			}
		}
		return count;
	}

	[Fact]
	public void ZombiesArePlacedInTheRingRunOverCountedAndRecycled()
	{
		Play.Scene1();
		Host.Frames(60);
		List<Zombie> zombies = Zombies();
		Assert.Equal(4, zombies.Count);
		Assert.Equal(4, Near(SpawnPoint1, 1));

		Zombie victim = zombies[0];
		Vector3 at = victim.transform.position;
		GameObject.Find("Player").transform.position = new Vector3(at.x, 0.5f, at.z - 2.2f);
		float timer = TimerLbl.Timer;
		for (int i = 0; i < 300 && Statistics.GetStatistics().killedZombies == 0; i++)
		{
			timer = TimerLbl.Timer;
			Host.Frame();
		}
		Assert.Equal(1, Statistics.GetStatistics().killedZombies);
		// Before it fell, it attacked the car (the missile is still on its way).
		Assert.True(GameObject.Find("Player").GetComponent<CarSS>().GetHealth() < 1);
		Assert.Equal(1, StatZombieLbl.Counter);
		Assert.Equal(100, StatMoneyLbl.StatCount);
		// Five bonus seconds, less one when the countdown ticks in the same frame.
		Assert.InRange(TimerLbl.Timer - timer, 4, 5);

		// It falls dead in sight of the car; back at the start the spawn point is in the ring again:
		// once gone, the dead zombie returns to it.
		Host.Frames(5);
		GameObject.Find("Player").transform.position = new Vector3(0, 0.5f, 0);
		for (int i = 0; i < 600 && victim.IsActive(); i++)
		{
			Host.Frame();
		}
		Assert.False(victim.IsActive());
		for (int i = 0; i < 60 && !victim.IsActive(); i++)
		{
			Host.Frame();
		}
		Assert.True(victim.IsActive());
		Assert.True(Flat(victim.transform.position, SpawnPoint1) <= 10);
		Assert.Equal(4, Zombies().Count);
		// Its death hides it once: the recycled zombie stays.
		for (int i = 0; i < 300; i++)
		{
			Host.Frame();
			Assert.True(victim.IsActive());
		}
	}

	[Fact]
	public void ZombiesThatWalkToTheMeatStopAndEatThere()
	{
		Play.Scene1();
		Host.Frames(60);
		// A zombie passing through the meats without eating leaves them free.
		Transform passer = Zombies()[0].transform;
		Vector3 from = passer.position;
		foreach (GameObject meat in GameObject.FindGameObjectsWithTag("Eat"))
		{
			passer.position = meat.transform.position + Vector3.up;
			Host.Frame();
			passer.position = from;
			Host.Frame();
			Assert.Equal(0, meat.GetComponentInChildren<CountObjectsScript>().Get());
		}
		GameObject.Find("Player").transform.position = new Vector3(0, 0.5f, 40);
		List<Zombie> eaters = new List<Zombie>();
		for (int i = 0; i < 300 && eaters.Count < 2; i++)
		{
			Host.Frame();
			eaters.Clear();
			foreach (Zombie zombie in Zombies())
			{
				if (zombie.GetComponentInChildren<Animation>().IsPlaying("eat"))
				{
					eaters.Add(zombie);
				}
			}
		}
		Assert.Equal(2, eaters.Count);
		Vector3 first = eaters[0].transform.position;
		Vector3 second = eaters[1].transform.position;

		Host.Frames(200);
		Assert.True(Flat(eaters[0].transform.position, first) < 0.1f);
		Assert.True(Flat(eaters[1].transform.position, second) < 0.1f);
		Assert.True(eaters[0].GetComponentInChildren<Animation>().IsPlaying("eat"));
		Assert.True(eaters[1].GetComponentInChildren<Animation>().IsPlaying("eat"));
	}

	[Fact]
	public void ZombiesPutAwayStayHiddenAndStillAndWaterKillsUncounted()
	{
		Play.Scene1();
		Host.Frames(60);
		Transform player = GameObject.Find("Player").transform;
		player.position = new Vector3(0, 0.5f, -50);
		Host.Frames(2);
		Zombie zombie = Zombies()[0];
		Vector3 at = zombie.transform.position;
		Assert.False(zombie.IsActive());
		player.position = new Vector3(0, 0.5f, 60);
		Host.Frames(100);
		Assert.False(zombie.GetComponentInChildren<SkinnedMeshRenderer>().enabled);
		Assert.Equal(at, zombie.transform.position);
		// Nor can the car run it over.
		player.position = new Vector3(at.x, 0.5f, at.z - 2.2f);
		Host.Frames(100);
		player.position = new Vector3(0, 0.5f, 60);

		zombie = Zombies()[1];
		zombie.Init(GameObject.Find("Spawn Point 1").transform, 10);
		GameObject water = new GameObject("Water");
		water.tag = "Water";
		water.transform.position = zombie.transform.position;
		water.AddComponent<BoxCollider>().isTrigger = true;
		Host.Frames(5);
		Assert.True(zombie.GetComponentInChildren<Animation>().IsPlaying("death"));
		Assert.Equal(0, Statistics.GetStatistics().killedZombies);
	}

	static void Expect(ZombieBrain brain, ZombieBrain.EOutput output, ZombieBrain.EInput input, bool state)
	{
		brain.InputChange(input, state);
		brain.UpdateReaction();
		Assert.Equal(output, brain.Output());
	}

	[Fact]
	public void BrainPrefersDeathThenAttackEatingCollisionMeatAndPlayer()
	{
		Host.Reset();
		ZombieAudioPlay audio = new GameObject("Zombie").AddComponent<ZombieAudioPlay>();
		audio.spinalCordEventsAudio = new ZombieAudioPlay.SpinalCordAudio[0];
		audio.brainEventsAudio = new ZombieAudioPlay.BrainAudio[0];
		// With Host.Reset's seed this brain ignores neither the meat nor the player.
		ZombieBrain brain = new ZombieBrain(new ZombieSpinalCord(audio), audio);
		ZombieBrain.EInput[] all = { ZombieBrain.EInput.VISIBLE_PLAYER, ZombieBrain.EInput.NEAR_PLAYER, ZombieBrain.EInput.VISIBLE_EAT,
			ZombieBrain.EInput.NEAR_EAT, ZombieBrain.EInput.FREE_EAT, ZombieBrain.EInput.COLLISION };
		foreach (ZombieBrain.EInput input in all)
		{
			brain.InputChange(input, true);
		}

		Expect(brain, ZombieBrain.EOutput.DEADER, ZombieBrain.EInput.DEATH, true);
		Expect(brain, ZombieBrain.EOutput.ATTAKER, ZombieBrain.EInput.DEATH, false);
		Expect(brain, ZombieBrain.EOutput.EATER, ZombieBrain.EInput.NEAR_PLAYER, false);
		Expect(brain, ZombieBrain.EOutput.EATER, ZombieBrain.EInput.FREE_EAT, false);
		Expect(brain, ZombieBrain.EOutput.RELOCATION_FROM_COLLISION, ZombieBrain.EInput.CRAWL, true);
		// No longer eating, it doesn't start on a meat that another zombie holds.
		Expect(brain, ZombieBrain.EOutput.RELOCATION_FROM_COLLISION, ZombieBrain.EInput.CRAWL, false);
		Expect(brain, ZombieBrain.EOutput.EATER, ZombieBrain.EInput.FREE_EAT, true);
		Expect(brain, ZombieBrain.EOutput.RELOCATION_FROM_COLLISION, ZombieBrain.EInput.NEAR_EAT, false);
		Expect(brain, ZombieBrain.EOutput.RELOCATION_TO_EAT, ZombieBrain.EInput.COLLISION, false);
		Expect(brain, ZombieBrain.EOutput.RELOCATION_TO_PLAYER, ZombieBrain.EInput.CRAWL, true);
		brain.InputChange(ZombieBrain.EInput.VISIBLE_PLAYER, false);
		brain.UpdateReaction();
		Assert.True(brain.Output() == ZombieBrain.EOutput.WANDER || brain.Output() == ZombieBrain.EOutput.IDLER);
	}

	[Fact]
	public void SpawnFillsOnlyPointsStrictlyInsideTheRingAtTheRateLimit()
	{
		Play.Scene1();
		// From here the points lie 90 (point 1) and 150 (points 2 and 3) away.
		GameObject.Find("Player").transform.position = new Vector3(0, 2, 0);
		Spawn spawn = GameObject.Find("Spawn").GetComponent<Spawn>();
		spawn.playerToSPointDistance_min = 90;
		spawn.playerToSPointDistance_max = 150;
		spawn.howManyZombsMayBeCreatedPerSecond = 3;
		// Spawn makes one pass a second.
		Host.Frames(55);
		Assert.Equal(4, Near(Pool, 2));

		spawn.playerToSPointDistance_max = 151;
		Host.Frames(55);
		Assert.Equal(3, Near(new Vector3(150, 2, 0), 1) + Near(new Vector3(0, 2, -150), 1));
		Assert.Equal(1, Near(Pool, 2));
	}

	[Fact]
	public void SpawnPlacesNoZombieWithoutGround()
	{
		Play.Scene1();
		GameObject.Find("terrain").active = false;
		Host.Frames(55);
		Assert.Equal(4, Near(Pool, 2));
	}
}
