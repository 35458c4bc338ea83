/*
 * Plays "Scene1" to follow survivors from the rescue point to the unload point, then builds a
 * small mission tree by hand to check how MissionsControl rejects bad tasks and empty containers
 * and orders stages and tasks by name. Survivors gathers the scene's Survivor components, Node and
 * Stage build the tagged hierarchy, and Look sums up a mission point's material and visible radar
 * icons in one string. The last tests cover the point's looks as the car, an enemy or a full car
 * come near, and Passengers handing out survivors per point.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rescue missions of "Scene1": survivors carried from the rescue point to the unload point,
/// the mission tree's checks and stage order, the mission point's looks and the passenger slot.
/// </summary>
public class MissionTests
{
	static Survivor[] Survivors()
	{
		List<Survivor> survivors = new List<Survivor>();
		foreach (GameObject go in Host.SceneObjects())
		{
			if (go.GetComponent<Survivor>() != null)
			{
				survivors.Add(go.GetComponent<Survivor>());
			}
		}
		return survivors.ToArray();
	}

	[Fact]
	public void SurvivorsRideFromTheRescuePointToTheUnloadPointAndTheStageCompletes()
	{
		Play.Scene1();
		GameObject player = GameObject.Find("Player");
		Transform slot = player.transform.Find(MissionsControl.NAME_CAR_PASSENGER_SLOT);
		// The car parks on Rescue 1, where the point test shows the point under the car; 350
		// frames give 7 s for both survivors to board.
		player.transform.position = new Vector3(30, 0.5f, 0);
		Host.Frames(350);
		Survivor[] survivors = Survivors();
		Assert.Equal(2, survivors.Length);
		foreach (Survivor survivor in survivors)
		{
			Assert.Equal(Survivor.SurvivorState.IN_CAR, survivor.state);
			Assert.Same(slot, survivor.transform.parent);
		}
		Assert.Equal(2, slot.GetComponent<Passengers>().peoplesInCar);
		// Picking them up alone does not finish the stage.
		Assert.DoesNotContain("Stage Mission 1.Stage 1 completed", Host.Log);

		player.transform.position = new Vector3(-30, 0.5f, 0);
		Host.Frames(350);
		// Unloaded survivors leave the scene entirely, not just the car.
		Assert.Empty(Survivors());
		Assert.Equal(0, slot.GetComponent<Passengers>().peoplesInCar);
		Assert.Contains("Stage Mission 1.Stage 1 completed", Host.Log);
		Assert.Contains("All missions complete!", Host.Log);
	}

	static GameObject Node(string name, GameObject parent, string tag)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.tag = tag;
		return go;
	}

	/// <summary>
	/// A stage whose task is an unload task with nobody to wait for (done at once), or a rescue
	/// task with no one to save, which fails its check.
	/// </summary>
	static GameObject Stage(string name, GameObject mission, bool valid)
	{
		GameObject stage = Node(name, mission, MissionsControl.TAG_STAGE);
		stage.AddComponent<MissionStage>();
		if (valid)
		{
			Node("Unload", stage, MissionsControl.TAG_TASK_UNLOAD).AddComponent<MissionTask_unload>();
		}
		else
		{
			Node("Bad " + name, stage, MissionsControl.TAG_TASK_RESCUE).AddComponent<MissionTask_rescue>().toRescuePoint = stage.transform;
		}
		return stage;
	}

	[Fact]
	public void TreeDropsWrongTasksAndEmptyContainersAndRunsStagesInNameOrder()
	{
		Play.Scene1();
		// The scene's own MissionsControl is switched off and the log emptied, so only the tree
		// built here writes to it.
		GameObject.Find("MissionsControl").active = false;
		Host.Log.Clear();
		GameObject control = new GameObject("Control");
		GameObject tree = Node("Tree", control, MissionsControl.TAG_MISSION_TREE);
		Node("Derivative", control, MissionsControl.TAG_DERIVATIVE_TASKS);
		GameObject mission = Node("M", tree, MissionsControl.TAG_MISSION);
		mission.AddComponent("Mission");
		// Stage 2 is made before Stage 1, so running Stage 1 first shows ordering by name rather
		// than by creation.
		GameObject second = Stage("Stage 2", mission, true);
		// A task named A added after Unload lets the task sort be checked at the end.
		Node("A", second, MissionsControl.TAG_TASK_UNLOAD).AddComponent<MissionTask_unload>();
		Stage("Stage 1", mission, true);
		// Its only task fails its check, is retagged as wrong and dropped, leaving the stage
		// empty; mission E goes the same way one level higher.
		GameObject empty = Stage("Stage 3", mission, false);
		GameObject emptyMission = Node("E", tree, MissionsControl.TAG_MISSION);
		emptyMission.AddComponent("Mission");
		Stage("S", emptyMission, false);
		control.AddComponent<MissionsControl>();
		Host.Frames(5);

		// Errors come first, innermost first: the task, then its stage, then for E the emptied
		// mission; only then do stages run, Stage 1 before Stage 2.
		Assert.Equal(new string[] {
			"Error: Bad Stage 3 (task rescue) Task has errors",
			"Error: M (mission) Stage 3 (stage) Container is empty! Please fill in.",
			"Error: Bad S (task rescue) Task has errors",
			"Error: E (mission) S (stage) Container is empty! Please fill in.",
			"Error: E (mission) Container is empty! Please fill in.",
			"Stage M.Stage 1 started", "Stage M.Stage 1 completed",
			"Stage M.Stage 2 started", "Stage M.Stage 2 completed", "All missions complete!" }, Host.Log.ToArray());
		Assert.Equal(MissionsControl.TAG_WRONG_TASK, GameObject.Find("Bad Stage 3").tag);
		Assert.Equal(MissionsControl.TAG_WRONG_TASK, empty.tag);
		Assert.Equal(MissionsControl.TAG_WRONG_TASK, emptyMission.tag);

		// A stage's tasks sort by name as well.
		MissionStage stage = second.GetComponent<MissionStage>();
		stage.Sort();
		List<string> names = new List<string>();
		foreach (MissionTask task in stage)
		{
			names.Add(task.name);
		}
		// Sorted by name, "A" comes before "Unload" though it was added later.
		Assert.Equal(new string[] { "A", "Unload" }, names.ToArray());
	}

	/// <summary>
	/// The sphere's material and which of the task's radar icons shows, e.g. "Mission point (Instance) free".
	/// </summary>
	static string Look(MissionTask task)
	{
		string look = task.OurMissionPoint.renderer.sharedMaterial.name;
		// Each enabled icon adds its word, so more than one can appear.
		if (task.radarElement_free.iconObject.renderer.enabled)
		{
			look += " free";
		}
		if (task.radarElement_blocked.iconObject.renderer.enabled)
		{
			look += " blocked";
		}
		if (task.radarElement_frozen.iconObject.renderer.enabled)
		{
			look += " frozen";
		}
		return look;
	}

	[Fact]
	public void PointShowsFreeUnderTheCarBlockedAndFrozen()
	{
		Play.Scene1();
		MissionTask task = GameObject.Find("Rescue 1").GetComponent<MissionTask>();
		Assert.Equal("Mission point (Instance) free", Look(task));
		Assert.True(task.OurMissionPoint.renderer.enabled);
		// The unload point's sphere starts hidden while the rescue point's shows.
		Assert.False(GameObject.Find("Unload 1").GetComponent<MissionTask>().OurMissionPoint.renderer.enabled);

		GameObject.Find("Player").transform.position = new Vector3(30, 0.5f, 0);
		Host.Frames(2);
		Assert.Equal("Mission point under car free", Look(task));

		GameObject enemy = new GameObject("Enemy");
		enemy.tag = "Enemy";
		enemy.transform.position = new Vector3(40.5f, 0, 0);
		Host.Frame();
		// An enemy at x 40.5, 10.5 past the car's x of 30, leaves the point free; at 39.5, 9.5
		// away, it blocks it.
		Assert.Equal("Mission point under car free", Look(task));
		enemy.transform.position = new Vector3(39.5f, 0, 0);
		Host.Frame();
		Assert.Equal("Mission point (Instance) blocked", Look(task));
		// A dead contender found first doesn't hide a live one.
		enemy.tag = "Contender";
		enemy.AddComponent<CarSSAI>();
		GameObject.Find("Contender").GetComponent<CarSSAI>().death = true;
		GameObject.Find("Contender").transform.position = new Vector3(39.5f, 0, 0);
		Host.Frame();
		Assert.Equal("Mission point (Instance) blocked", Look(task));

		// A full car on a rescue point shows it frozen, blocked or not.
		GameObject.Find("Player").GetComponentInChildren<Passengers>().peoplesInCar = 3;
		Host.Frame();
		// The sphere's material is "Mission point frozen" and only the frozen icon shows.
		Assert.Equal("Mission point frozen frozen", Look(task));
	}

	[Fact]
	public void SurvivorWalkingToTheCarBoardsOnceAndUnloadingGivesThatPointsSurvivor()
	{
		Play.Scene1();
		Passengers passengers = GameObject.Find("Player").GetComponentInChildren<Passengers>();
		Transform footboard = passengers.transform.Find(MissionsControl.NAME_IO_POINT);
		MissionTask_rescue rescue = GameObject.Find("Rescue 1").GetComponent<MissionTask_rescue>();
		Transform unload = GameObject.Find("Unload 1").transform;
		Survivor[] survivors = new Survivor[2];
		for (int i = 0; i < 2; i++)
		{
			survivors[i] = ((Transform)Object.Instantiate(rescue.prefabSurvivor)).GetComponent<Survivor>();
			// Survivor 0 belongs to the unload point and survivor 1 to the rescue point, so each
			// point's lookup can be told apart.
			survivors[i].Init(i == 0 ? unload : rescue.transform);
			// Sent straight to the footboard's own position, both board within two frames.
			survivors[i].SetState_ToCar(footboard, footboard.position);
		}
		Host.Frames(2);
		foreach (Survivor survivor in survivors)
		{
			Assert.Equal(Survivor.SurvivorState.IN_CAR, survivor.state);
			Assert.Same(passengers.transform, survivor.transform.parent);
		}

		// The first request hands over survivor 0; after it that point counts nobody, so a second
		// request returns null and logs an error.
		Assert.Same(survivors[0].transform, passengers.GetPeopleForPoint(unload));
		Assert.False(passengers.IsIncludePeoplesForThisTask(unload));
		// Survivor 1, tied to the rescue point, is still counted.
		Assert.True(passengers.IsIncludePeoplesForThisTask(rescue.transform));
		Assert.Null(passengers.GetPeopleForPoint(unload));
		Assert.Equal("Error: Passengers.GetPeopleForPoint() Not found survivor for rescue point 'Unload 1'", Host.Log[Host.Log.Count - 1]);

		// Let out at the footboard, the survivor stands in the slot's trigger and walks away.
		survivors[0].SetState_FromCar(footboard.position);
		Host.Frames(2);
		Assert.Equal(Survivor.SurvivorState.FROM_CAR, survivors[0].state);
		// Getting out unparents the survivor from the car, while survivor 1 stays inside.
		Assert.Null(survivors[0].transform.parent);
		Assert.Equal(Survivor.SurvivorState.IN_CAR, survivors[1].state);
	}
}
