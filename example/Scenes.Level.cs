// Part of the example, which does the host's part of Unity: the level, the scene "Scene1".
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// "Scene1". The ground "terrain" has its top at y = 0; the player starts at (0, 0.5, 0),
	/// heading +z. Known spots for `move Player X 0.5 Z`: the rescue point (30, 0), the unload point
	/// (-30, 0), the race points (0, -30) (start), (30, -30), (30, -60), the reset points (0, 15)
	/// and (-60, -60). A parked contender car stands at (60, 60): within 10 units of a mission
	/// point it blocks the point, as zombies do. Zombies gather at the spawn point (0, 90), 90 units from the start; a zombie
	/// is run over when it stands 2.2 units ahead of the car (move Player X 0.5 Z-2.2). The barrel
	/// rolls along +z at 5 units a second: `move Barrel 0 0.9 -2.5` puts it against the chassis
	/// of a car at the start. Pixels of the game menu buttons: pause resume (640, 288), pause main
	/// menu (640, 396), game over main menu (640, 360), victory main menu (642, 504).
	/// </summary>
	public static void BuildScene1()
	{
		// The description is read once and shared: this TextAsset and texture go unchanged to
		// ViewStatisticGame, and BuildGUI wraps the same pair with Font for each label that takes
		// one. FontTexture sizes the texture from the description's scaleW and scaleH and whitens
		// each char box.
		string description = FontDescription();
		TextAsset fontText = new TextAsset(description);
		Texture2D fontTexture = FontTexture(description);

		// Everything made from here to EndPrefabs ends up in a prefab field: sparks, explosion,
		// survivor, zombie and its look, meat and meat model. Blood and Fire, made inside
		// ZombiePrefab, fall in this span too.
		Host.BeginPrefabs();
		// A new StandardInput layout, separate from the one in the Loader's GameCache. BuildGUI
		// hands it to Controls.standardControlPrefab.
		GameObject standard = StandardInputPrefab();
		GameObject spark = new GameObject("Sparks");
		spark.AddComponent<SparksValues>();
		spark.AddComponent<ParticleAnimator>();
		GameObject explosion = new GameObject("Explosion");
		explosion.AddComponent<ParticleAnimator>();
		Show(explosion, Mat("Explosion", 16, 16, Color.yellow));
		// The survivor template starts 50 units below the ground top at y = 0. Its trigger,
		// centred 0.9 up and 1.6 tall, spans local y 0.1 to 1.7. It reaches the mission only as
		// rescueTask.prefabSurvivor.
		GameObject survivor = Make("Survivor", null, V(0, -50, 0));
		survivor.tag = MissionsControl.TAG_SURVIVOR;
		survivor.AddComponent<Survivor>().speed = 0.05f;
		Box(survivor, V(0, 0.9f, 0), V(0.5f, 1.6f, 0.5f), true);
		Show(survivor, Mat("Survivor", 16, 16, new Color(0, 1, 1, 1)));
		Transform zombieLook;
		// The root goes to spawn.zombiePrefab and the separate look to spawn.zombiePrefabs. The
		// two carry Animations built from the same clip objects.
		Transform zombie = ZombiePrefab(out zombieLook);
		// One clip object serves both the meat model's Animation and spawn.meatAnimationClips.
		// Anim also adds "meat idle" to ClipNames, so tree can report it.
		AnimationClip meatClip = Anim("meat idle", 1);
		GameObject meat = new GameObject("Meat");
		meat.tag = "Eat";
		meat.AddComponent<Eat>();
		// The trigger is centred 1.1 up and 1.8 tall, so it spans local y 0.2 to 2.0 over a 3 by 3
		// area around the meat.
		GameObject eatTrigger = Make("Eat Trigger", meat, Vector3.zero);
		eatTrigger.AddComponent<CountObjectsScript>();
		Box(eatTrigger, V(0, 1.1f, 0), V(3, 1.8f, 3), true);
		// The model is not a child of the meat. Spawn gets it separately in meatPrefabs, while the
		// meat itself goes to meatPrefab.
		GameObject meatModel = new GameObject("Meat model");
		Animate(meatModel, new AnimationClip[] { meatClip });
		Show(meatModel, Mat("Meat", 16, 16, Color.red));
		Host.EndPrefabs();

		PixelCamera();
		// The centre is at y = -5 and the box is 10 high, so the top lies at y = 0 and the bottom
		// at -10. At 1000 wide it spans -500 to 500 on x and z, which covers every point placed
		// below, the Spawn object at z = -300 included.
		GameObject terrain = Make("terrain", null, V(0, -5, 0));
		Show(terrain, Mat("Ground", 16, 16, Color.gray));
		Box(terrain, Vector3.zero, V(1000, 10, 1000), false);

		// The chassis box is centred 0.2 up and 0.8 tall, so it spans local y -0.2 to 0.6. The
		// main trigger, at 2.4 by 4.4, extends 0.2 beyond the 2 by 4 chassis on every side. The
		// bumper trigger sits 2.2 ahead and is 0.6 deep, covering local z 1.9 to 2.5: that is the
		// 2.2 run-over distance in the summary.
		GameObject player = Make("Player", null, V(0, 0.5f, 0));
		player.tag = "Player";
		player.AddComponent<CarSS>();
		player.AddComponent<Car>();
		player.AddComponent<Rigidbody>().mass = 1000;
		player.AddComponent<SparksCollider>().sparkPrefab = spark;
		Show(player, Mat("Car body", 16, 16, Color.yellow));
		Box(Make("chassis collider", player, Vector3.zero), V(0, 0.2f, 0), V(2, 0.8f, 4), false);
		Box(Make("Main Trigger", player, Vector3.zero), V(0, 0.3f, 0), V(2.4f, 1, 4.4f), true);
		Box(Make("Bumper Trigger", player, V(0, 0, 2.2f)), V(0, 0.3f, 0), V(2, 1, 0.6f), true);
		// The passenger slot sits 1.5 to the car's left and holds 3. Its in-out point, 0.5 further
		// left, ends up 2 units from the car's centre.
		GameObject slot = Make(MissionsControl.NAME_CAR_PASSENGER_SLOT, player, V(-1.5f, 0, 0));
		slot.AddComponent<Passengers>().capacity = 3;
		Box(slot, V(0, 0.5f, 0), V(1.5f, 1.4f, 3), true);
		Make(MissionsControl.NAME_IO_POINT, slot, V(-0.5f, 0, 0));
		// The one arrow, 2 units above the car, is shared by every race point.
		GameObject arrow = Make("Arrow", player, V(0, 2, 0));
		arrow.AddComponent<_arrowRotation>();
		Show(arrow, Mat("Arrow", 16, 16, Color.green));

		// The three points form a closed ring: start, second, third, then start again. Only the
		// start is tagged startPoint and marked IsStart. BuildGUI receives its GameObject as the
		// lap label's IsActive.
		PointForRace start = RacePoint("Race Start", V(0, 0, -30), arrow);
		start.gameObject.tag = "startPoint";
		start.IsStart = true;
		PointForRace second = RacePoint("Race Point 2", V(30, 0, -30), arrow);
		PointForRace third = RacePoint("Race Point 3", V(30, 0, -60), arrow);
		start.child = second;
		second.child = third;
		third.child = start;

		// BuildGUI needs the player, the standard layout and the race start, so it runs after
		// those exist and before the mission objects and Spawn.
		BuildGUI(player, standard, start.gameObject, fontText, fontTexture);

		// The mission hierarchy nests control, tree, mission, stage, then the tasks, with
		// "Derivative tasks" as a second child of control. Every level is tagged from
		// MissionsControl's constants. All of them sit at the origin, so each task's local
		// position is also its world position.
		GameObject control = Make("MissionsControl", null, Vector3.zero);
		control.AddComponent<MissionsControl>();
		GameObject tree = Make("Mission tree", control, Vector3.zero);
		tree.tag = MissionsControl.TAG_MISSION_TREE;
		GameObject mission = Make("Mission 1", tree, Vector3.zero);
		mission.tag = MissionsControl.TAG_MISSION;
		// This Mission component is added by class name, unlike the generic AddComponent calls
		// elsewhere.
		mission.AddComponent("Mission");
		GameObject stage = Make("Stage 1", mission, Vector3.zero);
		stage.tag = MissionsControl.TAG_STAGE;
		stage.AddComponent<MissionStage>();
		// The rescue point is at (30, 0, 0) and the unload point at (-30, 0, 0). The rescue task
		// points at the unload task's transform and places 2 survivors on its point.
		GameObject rescue = Task("Rescue 1", stage, V(30, 0, 0), MissionsControl.TAG_TASK_RESCUE);
		GameObject unload = Task("Unload 1", stage, V(-30, 0, 0), MissionsControl.TAG_TASK_UNLOAD);
		MissionTask_rescue rescueTask = rescue.AddComponent<MissionTask_rescue>();
		rescueTask.taskType = MissionTask.TaskTypes.RESCUE;
		rescueTask.toRescuePoint = unload.transform;
		rescueTask.peoplesOnPoint = 2;
		rescueTask.prefabSurvivor = survivor.transform;
		unload.AddComponent<MissionTask_unload>().taskType = MissionTask.TaskTypes.UNLOAD;
		Make("Derivative tasks", control, Vector3.zero).tag = MissionsControl.TAG_DERIVATIVE_TASKS;

		// The Spawn object is 300 units behind the start. Its default positions therefore land at
		// (0, 2, -300) for zombies and (10, 2, -300) for meat.
		GameObject spawnObject = Make("Spawn", null, V(0, 0, -300));
		Spawn spawn = spawnObject.AddComponent<Spawn>();
		spawn.zombieDefaultPosition = Make("Zombie Default Position", spawnObject, V(0, 2, 0)).transform;
		spawn.eatDefaultPosition = Make("Eat Default Position", spawnObject, V(10, 2, 0)).transform;
		spawn.zombiePrefab = zombie;
		spawn.zombiePrefabs = new Transform[] { zombieLook };
		spawn.meatPrefab = meat.transform;
		spawn.meatPrefabs = new Transform[] { meatModel.transform };
		spawn.meatAnimationClips = new AnimationClip[] { meatClip };
		spawn.numberOfZombsAtSpawnPoint = 4;
		spawn.numberOfMeatsAtSpawnPoint = 2;
		// Each point is tagged Spawnpoint and stretched 10 along z. The first, at z = 90, lies 90
		// units ahead of the player's start.
		Vector3[] spawnPoints = { V(0, 2, 90), V(150, 2, 0), V(0, 2, -150) };
		for (int i = 0; i < spawnPoints.Length; i++)
		{
			GameObject point = Make("Spawn Point " + (i + 1), null, spawnPoints[i]);
			point.tag = "Spawnpoint";
			point.transform.localScale = V(1, 1, 10);
		}

		// The two reset points are only tagged objects. The ResetPoint script lives on its own
		// object at the origin and spawns the car 0.25 above a point.
		Make("Reset Point 1", null, V(0, 0, 15)).tag = "ResetPoint";
		Make("Reset Point 2", null, V(-60, 0, -60)).tag = "ResetPoint";
		Make("Reset", null, Vector3.zero).AddComponent<ResetPoint>().heightCarAppearing = 0.25f;

		// Turned 180 degrees about y, the missile faces -z, back toward the player's start 40
		// units behind it.
		GameObject missile = Make("Homing Missile", null, V(0, 5, 40));
		missile.transform.rotation = Quaternion.Euler(0, 180, 0);
		Show(missile, Mat("Missile", 16, 16, Color.red));
		HomingMissile homing = missile.AddComponent<HomingMissile>();
		homing.player = player;
		homing.explosionPrefab = explosion;
		homing.aExplode = Clip("Explosion", 2);

		// The contender has the player's chassis box, but on its root and with no triggers. At
		// (60, 60) it stands about 67 units from either mission point.
		GameObject contender = Make(CommonConstants.CC.NAME_ENEMY_CAR, null, V(60, 0.5f, 60));
		contender.tag = CommonConstants.CC.TAG_ENEMY_CAR;
		contender.AddComponent<CarSSAI>();
		Show(contender, Mat("Contender body", 16, 16, Color.black));
		Box(contender, V(0, 0.2f, 0), V(2, 0.8f, 4), false);

		// The barrel starts far from play with a speed of 5 units a second along +z, set at build
		// time. Its unit box spans y 0.4 to 1.4.
		GameObject barrel = Make("Barrel", null, V(200, 0.9f, 200));
		Show(barrel, Mat("Barrel", 16, 16, Color.blue));
		Box(barrel, Vector3.zero, Vector3.one, false);
		barrel.AddComponent<Rigidbody>().velocity = V(0, 0, 5);

		// The box starts with a white material, and RandomMaterial holds three coloured
		// alternates.
		GameObject randomBox = Make("Random Box", null, V(-10, 0.5f, 10));
		Show(randomBox, Mat("Box", 16, 16));
		randomBox.AddComponent<RandomMaterial>().alternateMaterials = new Material[] {
			Mat("Red box", 16, 16, Color.red), Mat("Green box", 16, 16, Color.green), Mat("Blue box", 16, 16, Color.blue) };
		GameObject tetraedr = Make("Tetraedr", null, V(-10, 0, 20));
		tetraedr.AddComponent<MeshFilter>();
		Show(tetraedr, Mat("Tetraedr", 16, 16));
		tetraedr.AddComponent<Tetraedr>();
		tetraedr.AddComponent<MeshDisplay>();
	}

	/// <summary>
	/// "GUI": the HUD scripts in the order their Awakes need, then the labels as children.
	/// </summary>
	static void BuildGUI(GameObject player, GameObject standard, GameObject raceStart, TextAsset fontText, Texture2D fontTexture)
	{
		// ViewStatisticGame is the only GUI script given the raw font description and texture
		// rather than a GuiFont.
		GameObject gui = Make("GUI", null, Vector3.zero);
		ViewStatisticGame statistics = gui.AddComponent<ViewStatisticGame>();
		statistics.fontDescription = fontText;
		statistics.font = fontTexture;

		Radar radar = gui.AddComponent<Radar>();
		radar.radarBackgroundMaterial = Mat("Radar", 16, 16, Color.green);
		radar.addRadarBackgroundMaterial = Mat("Radar frame", 16, 19);
		radar.zombieBackground = Mat("Zombie field", 32, 10);
		radar.carBackground = Mat("Car field", 32, 10);
		radar.lapsBackgroundMaterial = Mat("Laps field", 32, 10);
		radar.centerObject = player.transform;
		radar.radarLocation = Radar.radarLocationValues.topLeft;
		radar.LapsLocationY = 1.6f;
		radar.LapsScaleX = 0.375f;
		radar.LapsScaleY = 0.15f;
		// The radar gets one icon per Radar.EType value, in enum order, each 12 by 12 px with a
		// material named after its value.
		Array types = Enum.GetValues(typeof(Radar.EType));
		radar.icons = new Radar.Icon[types.Length];
		for (int i = 0; i < types.Length; i++)
		{
			radar.icons[i] = new Radar.Icon();
			radar.icons[i].type = (Radar.EType)types.GetValue(i);
			radar.icons[i].size = new Vector2(12, 12);
			radar.icons[i].material = Mat("Icon " + radar.icons[i].type, 8, 8, Color.red);
		}

		PlayerHealth health = gui.AddComponent<PlayerHealth>();
		health.player = player;
		health.healthBackgroundMaterial = Mat("Health dial", 32, 16);
		health.healthForegroundMaterial = Mat("Health glass", 32, 16);
		health.healthArrowMaterial = Mat("Health arrow", 4, 16, Color.red);
		health.moneyMaterial = Mat("Money", 32, 8);
		health.additionMaterial = Mat("Addition health", 16, 16);
		health.heartLiveMaterial = Mat("Heart", 16, 16, Color.red);
		health.heartDeathMaterial = Mat("Dead heart", 16, 16, Color.gray);

		GameMenus menus = gui.AddComponent<GameMenus>();
		menus.player = player;
		menus.dbg_material = Mat("Debug", 4, 4);
		menus.loadBackgroundMaterial = Mat("Loading", 16, 9, Color.black);
		menus.gameOverBackgroundMaterial = Mat("Game over", 32, 16);
		menus.timeIsUpBackgroundMaterial = Mat("Time is up", 32, 16);
		menus.winBackgroundMaterial = Mat("Victory", 32, 16);
		// Besides its main texture, the victory material carries a second one under _BackTex.
		menus.winBackgroundMaterial.SetTexture("_BackTex", Tex("Victory back", 32, 16, Color.white));
		menus.flagsMaterial = Mat("Flags", 32, 8);
		// Pause has two buttons. OnMainMenuGame serves the pause, game over and victory menus. The
		// button pixels are listed in BuildScene1's summary.
		menus.allButtons = new List<GameMenus.Button>();
		menus.allButtons.Add(MenuButton("Resume", GameMenus.EMenu.PAUSE, "OnBreakGame"));
		menus.allButtons.Add(MenuButton("Pause main menu", GameMenus.EMenu.PAUSE, "OnMainMenuGame"));
		menus.allButtons.Add(MenuButton("Game over main menu", GameMenus.EMenu.GAMEOVER, "OnMainMenuGame"));
		menus.allButtons.Add(MenuButton("Victory main menu", GameMenus.EMenu.WIN, "OnMainMenuGame"));

		gui.AddComponent<Controls>().standardControlPrefab = standard;
		gui.AddComponent<AudioSources>();

		// The labels are children of GUI, and each gets its own GuiFont built from the shared
		// description and texture. The lap label gets no font and is tied to the race start
		// instead.
		TimerLbl timer = Make("TimerLbl", gui, Vector3.zero).AddComponent<TimerLbl>();
		timer.font = Font(fontText, fontTexture);
		timer.primitiveName = "Timer";
		timer.maxTime = 120;
		StatZombieLbl zombies = Make("StatZombieLbl", gui, Vector3.zero).AddComponent<StatZombieLbl>();
		zombies.font = Font(fontText, fontTexture);
		zombies.primitiveName = "Zombies";
		zombies.NeedToKill = 3;
		StatCarLbl cars = Make("StatCarLbl", gui, Vector3.zero).AddComponent<StatCarLbl>();
		cars.font = Font(fontText, fontTexture);
		cars.primitiveName = "Cars";
		cars.NeedToKill = 3;
		StatMoneyLbl money = Make("StatMoneyLbl", gui, Vector3.zero).AddComponent<StatMoneyLbl>();
		money.font = Font(fontText, fontTexture);
		money.primitiveName = "Money";
		StatLapLbl laps = Make("StatLapLbl", gui, Vector3.zero).AddComponent<StatLapLbl>();
		laps.primitiveName = "Laps";
		laps.IsActive = raceStart;
		laps.NeedToRide = 3;
		StatExpLbl experience = Make("StatExpLbl", gui, Vector3.zero).AddComponent<StatExpLbl>();
		experience.font = Font(fontText, fontTexture);
		experience.primitiveName = "Experience";
	}

	/// <summary>
	/// Every menu button is 0.2 by 0.1 with a 0.05 bottom margin. Its handler is an Object named
	/// after the script class.
	/// </summary>
	static GameMenus.Button MenuButton(string name, GameMenus.EMenu menu, string script)
	{
		GameMenus.Button button = new GameMenus.Button();
		button.material = Mat(name, 32, 8);
		button.size = new Vector2(0.2f, 0.1f);
		button.active = true;
		button.marginBottom = 0.05f;
		button.menu = menu;
		button.OnMouseScript = Script(script);
		return button;
	}

	/// <summary>
	/// The pooled zombie (Zombie, ZombieAudioPlay, Rigidbody, BoxCollider, a model with its clips
	/// and skin); the look that Spawn adds to each copy comes out as look.
	/// </summary>
	static Transform ZombiePrefab(out Transform look)
	{
		// The index order matters: 0 idle, 1 and 2 walks, 3 hit, 4 attack, 5 death, 6 rotate, 7 to
		// 9 eat, 10 to 13 crawl, 14 fall, 15 arise. widthSteps pairs by index with the walks, and
		// attackPoints with the attack.
		AnimationClip[] clips = { Anim("idle", 1), Anim("walk", 1), Anim("walk slow", 1.2f), Anim("hit", 0.5f),
			Anim("attack", 1), Anim("death", 1.5f), Anim("rotate", 0.5f), Anim("eat start", 1), Anim("eat", 2),
			Anim("eat stop", 1), Anim("crawl", 1), Anim("crawl attack", 1), Anim("crawl rotate", 1),
			Anim("crawl hit", 0.5f), Anim("fall", 1), Anim("arise", 1) };
		GameObject root = new GameObject("Zombie");
		root.tag = "Enemy";
		Zombie zombie = root.AddComponent<Zombie>();
		zombie.idlesAnimation = new AnimationClip[] { clips[0] };
		zombie.walksAnimation = new AnimationClip[] { clips[1], clips[2] };
		zombie.widthSteps = new float[] { 1.5f, 1.2f };
		zombie.hitReactionsAnimation = new AnimationClip[] { clips[3] };
		zombie.attacksAnimation = new AnimationClip[] { clips[4] };
		zombie.attackPoints = new float[] { 0.5f };
		zombie.deathsAnimation = new AnimationClip[] { clips[5] };
		zombie.rotatesAnimation = new AnimationClip[] { clips[6] };
		zombie.eatAnimations = new AnimationClip[] { clips[7], clips[8], clips[9] };
		zombie.crawlAnimations = new AnimationClip[] { clips[10], clips[11], clips[12], clips[13] };
		zombie.fallAnimation = clips[14];
		zombie.arisesAnimation = new AnimationClip[] { clips[15] };
		// Blood and Fire are created while ZombiePrefab runs inside BuildScene1's prefab span.
		zombie.BloodPrefab = new GameObject("Blood");
		Show(zombie.BloodPrefab, Mat("Blood", 16, 16, Color.red));
		zombie.firePrefab = new GameObject("Fire");

		ZombieAudioPlay audio = root.AddComponent<ZombieAudioPlay>();
		audio.hitClips = new AudioClip[] { Clip("Zombie hit", 0.5f) };
		audio.hitVolume = 1;
		audio.blowClips = new AudioClip[] { Clip("Zombie blow", 0.5f) };
		audio.blowVolume = 1;
		// The death sound is keyed to ZombieSpinalCord's DEATH output, and the growl to
		// ZombieBrain's ATTAKER output.
		ZombieAudioPlay.SpinalCordAudio death = new ZombieAudioPlay.SpinalCordAudio();
		death.onEvent = ZombieSpinalCord.EOutput.DEATH;
		death.clips = new AudioClip[] { Clip("Zombie death", 1) };
		death.volume = 1;
		audio.spinalCordEventsAudio = new ZombieAudioPlay.SpinalCordAudio[] { death };
		ZombieAudioPlay.BrainAudio growl = new ZombieAudioPlay.BrainAudio();
		growl.onEvent = ZombieBrain.EOutput.ATTAKER;
		growl.clips = new AudioClip[] { Clip("Zombie growl", 1) };
		growl.volume = 1;
		audio.brainEventsAudio = new ZombieAudioPlay.BrainAudio[] { growl };

		root.AddComponent<Locomotion>();
		// The box is centred 0.1 down and 1.8 tall, so it spans local y -1.0 to 0.8. Its bottom
		// meets the model, which sits at -1.
		root.AddComponent<Rigidbody>().mass = 70;
		Box(root, V(0, -0.1f, 0), V(0.8f, 1.8f, 0.8f), false);
		GameObject model = Make("Zombie model", root, V(0, -1, 0));
		Animate(model, clips);
		model.AddComponent<SkinnedMeshRenderer>().material = Mat("Zombie skin", 16, 16, Color.green);
		// The look gets its own Animation from the same clip array, so it holds the same clip
		// objects as the model.
		look = new GameObject("Zombie look").transform;
		Animate(look.gameObject, clips);
		return root.transform;
	}

	/// <summary>
	/// A mission task node (the script is added by the caller) with its "Mission Point": a
	/// renderer, a trigger, "Mission Star" and "In-out Point", 3 units along +x.
	/// </summary>
	static GameObject Task(string name, GameObject stage, Vector3 position, string tag)
	{
		// The mission point sits at the task's origin. Its trigger, centred 1 up and 2 tall, spans
		// y 0 to 2 over 5 by 5. The in-out point, 3 along +x, lies just beyond that box's
		// half-width of 2.5.
		GameObject task = Make(name, stage, position);
		task.tag = tag;
		GameObject point = Make(MissionsControl.NAME_MISSION_POINT, task, Vector3.zero);
		Show(point, Mat("Mission point", 16, 16, Color.green));
		Box(point, V(0, 1, 0), V(5, 2, 5), true);
		MissionPoint missionPoint = point.AddComponent<MissionPoint>();
		missionPoint.circleMaterial_underCar = Mat("Mission point under car", 16, 16, Color.blue);
		missionPoint.circleMaterial_frozen = Mat("Mission point frozen", 16, 16, Color.gray);
		Star(point);
		Make(MissionsControl.NAME_IO_POINT, point, V(3, 0, 0));
		return task;
	}

	/// <summary>
	/// A race checkpoint: a renderer, a trigger, "Mission Star" and PointForRace.
	/// </summary>
	static PointForRace RacePoint(string name, Vector3 position, GameObject arrow)
	{
		// A race trigger is 6 by 6, wider than a mission point's 5 by 5. It is shown green while
		// active and red otherwise, with a grey circle once passed.
		GameObject go = Make(name, null, position);
		Show(go, Mat("Race point", 16, 16));
		Box(go, V(0, 1, 0), V(6, 2, 6), true);
		Star(go);
		PointForRace point = go.AddComponent<PointForRace>();
		point.arrow = arrow;
		point.circleMaterial_deActive = Mat("Race point passed", 16, 16, Color.gray);
		point.isActive = Color.green;
		point.deActive = Color.red;
		return point;
	}

	/// <summary>
	/// The flame above a point: a particle animator with its colour animation.
	/// </summary>
	static void Star(GameObject point)
	{
		// The star sits 2 units above its point, and its five colours fade from white through
		// yellow to red.
		ParticleAnimator star = Make("Mission Star", point, V(0, 2, 0)).AddComponent<ParticleAnimator>();
		star.colorAnimation = new Color[] { Color.white, Color.yellow, Color.yellow, Color.red, Color.red };
	}
}
