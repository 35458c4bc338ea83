// Part of the example, which does the host's part of Unity: the project settings, the placeholder art and the scene "Loader".
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds in code the scenes that the game's scripts expect, as Unity would load them from its
/// scene files, with blank placeholder art. The tests reuse it.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// The layer of GUI elements, drawn by the pixel camera only.
	/// </summary>
	public const int GuiLayer = 8;

	/// <summary>
	/// The names of the animation clips made so far, for `tree` to say which one plays.
	/// </summary>
	internal static readonly List<string> ClipNames = new List<string>();

	/// <summary>
	/// Resets the host and defines what Unity's project settings hold: tags, the GUI layer, input
	/// axes and buttons, the screen, and the scenes of the build.
	/// </summary>
	public static void Setup()
	{
		Host.Reset();
		Host.DefineTags("Player", "Enemy", "Contender", "GameCache", "GUIElement", "Eat", "Spawnpoint",
			"startPoint", "ResetPoint", "Water", "MainCamera",
			MissionsControl.TAG_MISSION, MissionsControl.TAG_MISSION_TREE, MissionsControl.TAG_STAGE,
			MissionsControl.TAG_TASK_RESCUE, MissionsControl.TAG_TASK_UNLOAD, MissionsControl.TAG_TASK_ZOMBOKILL,
			MissionsControl.TAG_TASK_CARCRASH, MissionsControl.TAG_SURVIVOR, MissionsControl.TAG_DERIVATIVE_TASKS,
			MissionsControl.TAG_WRONG_TASK);
		Host.DefineLayer(GuiLayer, "GUI");
		Host.DefineAxes("Horizontal", "Vertical", "Mouse X");
		Host.DefineButtons("reset");
		Host.SetScreen(1280, 720);
		Host.RegisterScene("Loader", BuildLoader);
		Host.RegisterScene("Garage", BuildGarage);
		Host.RegisterScene("Scene1", BuildScene1);
	}

	/// <summary>
	/// "Loader": MainLoader with the GameCache prefab (GameCache with the joystick prefabs,
	/// LoadScene with the level bundle, Statistics).
	/// </summary>
	public static void BuildLoader()
	{
		Host.BeginPrefabs();
		GameObject cache = new GameObject("GameCache");
		cache.tag = "GameCache";
		GameCache gameCache = cache.AddComponent<GameCache>();
		gameCache.controlPrefabs = JoystickPrefabs();
		LoadScene load = cache.AddComponent<LoadScene>();
		LoadScene.LevelSource source = new LoadScene.LevelSource();
		source.containsScenes = new string[] { "Garage", "Scene1" };
		source.urls = new string[] { "file://" + Path.Combine(AppContext.BaseDirectory, "Bundles", "levels.unity3d") };
		load.sources = new LoadScene.LevelSource[] { source };
		load.progressTextures = new Texture2D[5];
		for (int i = 0; i < load.progressTextures.Length; i++)
		{
			load.progressTextures[i] = Tex("Progress " + i, 32, 4, Color.white);
		}
		load.backgroundLoadTexture = Tex("Load Background", 16, 9, Color.black);
		cache.AddComponent<Statistics>();
		Host.EndPrefabs();

		new GameObject("MainLoader").AddComponent<MainLoader>().gameCachePrefab = gameCache;
	}

	/// <summary>
	/// One prefab per control layout, each named as its class. On a 1280x720 screen every layout's
	/// "reset" button is centred at (1208, 648), 72 px square; other element centres: joystick
	/// region and steering wheel (192, 216); movement buttons forward (180, 288), backward
	/// (180, 108), left (72, 198), right (288, 198); pedals forward (1172, 216), backward
	/// (992, 144); throttle slider (1152, 252), 72x360; horizontal slider (256, 108), 384x80.
	/// </summary>
	static GameObject[] JoystickPrefabs()
	{
		VirtualJoystick joystick = Layout<VirtualJoystick>("VirtualJoystick");
		joystick.buttons = ResetButton();
		joystick.joystickRegion = new ControlJoystickRegion();
		joystick.joystickRegion.name = "joystick";
		joystick.joystickRegion.material = Mat("Joystick region", 16, 16);
		joystick.joystickRegion.place = ControlElement.EPlace.LEFT_BOTTOM;
		joystick.joystickRegion.margin = new Vector2(0.15f, 0.3f);
		joystick.joystickRegion.size = new Vector2(0.3f, 0.3f);
		joystick.joystickRegion.thumb = Button("joystick thumb", ControlElement.EPlace.LEFT_BOTTOM, 0.27f, 0.3f, 0.1f);

		VirtualMovementButtons movement = Layout<VirtualMovementButtons>("VirtualMovementButtons");
		movement.buttons = ResetButton();
		movement.movementButtons = new ControlMovementButtons();
		movement.movementButtons.name = "movement";
		movement.movementButtons.forward = Button("forward", ControlElement.EPlace.LEFT_BOTTOM, 0.25f, 0.4f, 0.12f);
		movement.movementButtons.backward = Button("backward", ControlElement.EPlace.LEFT_BOTTOM, 0.25f, 0.15f, 0.12f);
		movement.movementButtons.left = Button("left", ControlElement.EPlace.LEFT_BOTTOM, 0.1f, 0.275f, 0.12f);
		movement.movementButtons.right = Button("right", ControlElement.EPlace.LEFT_BOTTOM, 0.4f, 0.275f, 0.12f);

		SteerPedals steerPedals = Layout<SteerPedals>("SteerPedals");
		steerPedals.buttons = ResetButton();
		steerPedals.pedals = Pedals();
		steerPedals.steer = Steer();

		SteerSlider steerSlider = Layout<SteerSlider>("SteerSlider");
		steerSlider.buttons = ResetButton();
		steerSlider.verticalSlider = Throttle();
		steerSlider.steer = Steer();

		MotionPedals motionPedals = Layout<MotionPedals>("MotionPedals");
		motionPedals.buttons = ResetButton();
		motionPedals.pedals = Pedals();
		motionPedals.motion = new ControlMotion();
		motionPedals.motion.name = "motion";

		MotionSlider motionSlider = Layout<MotionSlider>("MotionSlider");
		motionSlider.buttons = ResetButton();
		motionSlider.verticalSlider = Throttle();
		motionSlider.motion = new ControlMotion();
		motionSlider.motion.name = "motion";

		Sliders sliders = Layout<Sliders>("Sliders");
		sliders.buttons = ResetButton();
		sliders.verticalSlider = Throttle();
		sliders.horizontalSlider = Slider("wheel slider", ControlSlider.EType.HORIZONTAL, ControlElement.EPlace.LEFT_BOTTOM,
			64, 16, new Vector2(0.2f, 0.15f), new Vector2(0.3f, 0.25f));

		return new GameObject[] { StandardInputPrefab(), joystick.gameObject, movement.gameObject, steerPedals.gameObject,
			steerSlider.gameObject, motionPedals.gameObject, motionSlider.gameObject, sliders.gameObject };
	}

	/// <summary>
	/// The layout of the input manager: the button "reset" and the axes Horizontal and Vertical.
	/// </summary>
	static GameObject StandardInputPrefab()
	{
		StandardInput standard = Layout<StandardInput>("StandardInput");
		ControlStandardButton reset = new ControlStandardButton();
		reset.name = "reset";
		standard.buttons = new ControlStandardButton[] { reset };
		standard.standardJoystick = new ControlStandardJoystick();
		standard.standardJoystick.name = "standard";
		return standard.gameObject;
	}

	static T Layout<T>(string name) where T : Joystick
	{
		T layout = new GameObject(name).AddComponent<T>();
		layout.nameJoystick = name;
		return layout;
	}

	/// <summary>
	/// A square button sized from the screen height: margin and size are fractions of 720 px.
	/// </summary>
	static ControlButton Button(string name, ControlElement.EPlace place, float marginX, float marginY, float size)
	{
		ControlButton button = new ControlButton();
		button.name = name;
		button.material = Mat("Control " + name, 16, 16);
		button.place = place;
		button.margin = new Vector2(marginX, marginY);
		button.size = new Vector2(size, size);
		button.boundToHeight = true;
		return button;
	}

	static ControlButton[] ResetButton()
	{
		return new ControlButton[] { Button("reset", ControlElement.EPlace.RIGHT_TOP, 0.1f, 0.1f, 0.1f) };
	}

	static ControlPedals Pedals()
	{
		ControlPedals pedals = new ControlPedals();
		pedals.name = "pedals";
		pedals.forward = Button("forward", ControlElement.EPlace.RIGHT_BOTTOM, 0.15f, 0.3f, 0.15f);
		pedals.backward = Button("backward", ControlElement.EPlace.RIGHT_BOTTOM, 0.4f, 0.2f, 0.15f);
		return pedals;
	}

	static ControlSteer Steer()
	{
		ControlSteer steer = new ControlSteer();
		steer.name = "steer";
		steer.material = Mat("Control steer", 16, 16);
		steer.place = ControlElement.EPlace.LEFT_BOTTOM;
		steer.margin = new Vector2(0.15f, 0.3f);
		steer.size = new Vector2(0.2f, 0.2f);
		return steer;
	}

	static ControlSlider Throttle()
	{
		return Slider("throttle", ControlSlider.EType.VERTICAL, ControlElement.EPlace.RIGHT_BOTTOM,
			16, 64, new Vector2(0.1f, 0.35f), new Vector2(0.4f, 0.5f));
	}

	static ControlSlider Slider(string name, ControlSlider.EType type, ControlElement.EPlace place, int width, int height, Vector2 margin, Vector2 size)
	{
		ControlSlider slider = new ControlSlider();
		slider.name = name;
		slider.type = type;
		slider.place = place;
		slider.material = Mat("Control " + name, width, height);
		slider.margin = margin;
		slider.size = size;
		slider.thumb = Button(name + " thumb", place, 0.1f, 0.1f, 0.08f);
		return slider;
	}

	/// <summary>
	/// A new object under parent (none for a root) at a local position.
	/// </summary>
	static GameObject Make(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = localPosition;
		return go;
	}

	static Vector3 V(float x, float y, float z)
	{
		return new Vector3(x, y, z);
	}

	/// <summary>
	/// A blank placeholder texture of one colour; its size gives the aspect ratio scripts read.
	/// </summary>
	static Texture2D Tex(string name, int width, int height, Color color)
	{
		Texture2D texture = new Texture2D(width, height);
		texture.name = name;
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				texture.SetPixel(x, y, color);
			}
		}
		texture.Apply();
		return texture;
	}

	/// <summary>
	/// A placeholder material of a colour, with a white main texture of the given size.
	/// </summary>
	static Material Mat(string name, int width, int height, Color color)
	{
		Material material = new Material(Shader.Find("Diffuse"));
		material.name = name;
		material.color = color;
		material.mainTexture = Tex(name, width, height, Color.white);
		return material;
	}

	static Material Mat(string name, int width, int height)
	{
		return Mat(name, width, height, Color.white);
	}

	static MeshRenderer Show(GameObject go, Material material)
	{
		MeshRenderer renderer = go.AddComponent<MeshRenderer>();
		renderer.material = material;
		return renderer;
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static AudioClip Clip(string name, float seconds)
	{
		return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false, false);
	}

	static AnimationClip Anim(string name, float length)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		if (!ClipNames.Contains(name))
		{
			ClipNames.Add(name);
		}
		return clip;
	}

	/// <summary>
	/// An Animation holding the clips, the first one as its default clip.
	/// </summary>
	static Animation Animate(GameObject go, AnimationClip[] clips)
	{
		Animation animation = go.AddComponent<Animation>();
		foreach (AnimationClip clip in clips)
		{
			animation.AddClip(clip, clip.name);
		}
		animation.clip = clips[0];
		return animation;
	}

	/// <summary>
	/// A reference to a script, as the inspector keeps one: an Object named as the class.
	/// </summary>
	static UnityEngine.Object Script(string className)
	{
		UnityEngine.Object script = new UnityEngine.Object();
		script.name = className;
		return script;
	}

	/// <summary>
	/// The pixel camera that shows the GUI layer: one unit a pixel, origin at the bottom left.
	/// </summary>
	static void PixelCamera()
	{
		Camera camera = Make("GUI Camera", null, V(640, 360, -10)).AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 360;
		camera.cullingMask = 1 << GuiLayer;
		camera.depth = 10;
	}

	/// <summary>
	/// The bitmap font's description, src/Fonts/Digits.fnt, shipped beside the program.
	/// </summary>
	public static string FontDescription()
	{
		return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Fonts", "Digits.fnt"));
	}

	/// <summary>
	/// The font's placeholder texture: scaleW x scaleH, clear, with each glyph's box (y counted
	/// from the top of the image) white.
	/// </summary>
	public static Texture2D FontTexture(string description)
	{
		Texture2D texture = null;
		foreach (string line in description.Split('\n'))
		{
			Dictionary<string, int> values = new Dictionary<string, int>();
			foreach (string word in line.Trim().Split(' '))
			{
				string[] pair = word.Split('=');
				int value;
				if (pair.Length == 2 && int.TryParse(pair[1], out value))
				{
					values[pair[0]] = value;
				}
			}
			if (line.StartsWith("common "))
			{
				texture = Tex("Digits", values["scaleW"], values["scaleH"], Color.clear);
			}
			else if (line.StartsWith("char ") && texture != null)
			{
				for (int y = 0; y < values["height"]; y++)
				{
					for (int x = 0; x < values["width"]; x++)
					{
						texture.SetPixel(values["x"] + x, texture.height - 1 - values["y"] - y, Color.white);
					}
				}
			}
		}
		texture.Apply();
		return texture;
	}

	/// <summary>
	/// A label's font: the description, its placeholder texture, a shader and white.
	/// </summary>
	static GuiFont Font(TextAsset description, Texture2D texture)
	{
		GuiFont font = new GuiFont();
		font.fontDescription = description;
		font.fontTexture = texture;
		font.fontShader = Shader.Find("GUI/Text Shader");
		font.fontColor = Color.white;
		return font;
	}
}
