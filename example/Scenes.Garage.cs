// Part of the example, which does the host's part of Unity: the scene "Garage".
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The layouts in the order of the GameCache's controlPrefabs, one sign each on the rules board.
	/// </summary>
	static readonly string[] LayoutNames = { "StandardInput", "VirtualJoystick", "VirtualMovementButtons", "SteerPedals",
		"SteerSlider", "MotionPedals", "MotionSlider", "Sliders" };

	/// <summary>
	/// "Garage": the camera with GarageCamera (the gate, the rules board, the cars), GateGarage and
	/// ViewCarGarage; "GUI" with ControlsSetup and ViewStatisticsGarage; the statistics board.
	/// Pixels to click on a 1280x720 screen (the camera's home is (0, 2, -10), looking along +z):
	/// from home the gate is at (453, 360), the rules board at (640, 360), the cars at (827, 360).
	/// Once the camera has flown to an element (10 frames), its centre pixel (640, 360) hits it.
	/// On the rules board the signs of the layouts, in prefab order, are at (414, 435), (565, 435),
	/// (715, 435), (866, 435) on the top row and (414, 285), (565, 285), (715, 285), (866, 285)
	/// below: StandardInput, VirtualJoystick, VirtualMovementButtons, SteerPedals, SteerSlider,
	/// MotionPedals, MotionSlider, Sliders.
	/// </summary>
	public static void BuildGarage()
	{
		Host.BeginPrefabs();
		GameObject lightning = Make("Lightning", null, V(-6, 4.5f, 9.5f));
		Show(lightning, Mat("Lightning", 8, 32, new Color(0, 1, 1, 1)));
		Host.EndPrefabs();

		PixelCamera();
		GameObject home = Make("Main Position", null, V(0, 2, -10));

		GameObject gate = Make("Gate", null, V(-6, 2, 10));
		Show(gate, Mat("Gate", 16, 16, Color.gray));
		Box(gate, Vector3.zero, V(4, 4, 0.5f), false);
		GameObject door = Make("Gate door", gate, V(0, 0, -0.3f));
		Show(door, Mat("Gate door", 16, 16, Color.red));

		GameObject rules = Make("Rules", null, V(0, 2, 10));
		GameObject board = Make("Rules board", rules, Vector3.zero);
		Show(board, Mat("Rules board", 32, 16, Color.blue));
		Box(board, Vector3.zero, V(6, 4, 0.2f), false);
		GameObject[] signs = new GameObject[LayoutNames.Length];
		for (int i = 0; i < signs.Length; i++)
		{
			signs[i] = Make("Sign " + LayoutNames[i], rules, V(-2.1f + 1.4f * (i % 4), 0.7f - 1.4f * (i / 4), -0.2f));
			Show(signs[i], Mat("Sign " + LayoutNames[i], 16, 16, Color.gray));
			Box(signs[i], Vector3.zero, V(1, 1, 0.1f), false);
		}

		GameObject cars = Make("Cars", null, V(6, 2, 10));
		Show(cars, Mat("Car stand", 16, 16, Color.gray));
		Box(cars, Vector3.zero, V(4, 2, 3), false);
		GameObject car = Make("Car", cars, V(0, 1.5f, 0));
		Show(car, Mat("Car", 16, 16, Color.yellow));

		GameObject statisticsBoard = Make("Statistics board", null, V(0, 5.5f, 10));
		Show(statisticsBoard, null).materials = new Material[] { Mat("Board frame", 16, 16, Color.blue),
			Mat("Board labels", 64, 64), Mat("Board text", 64, 64) };

		GameObject camera = Make("Camera", null, home.transform.position);
		camera.tag = "MainCamera";
		Camera view = camera.AddComponent<Camera>();
		view.cullingMask = ~(1 << GuiLayer);
		camera.AddComponent<AudioSource>();
		GarageCamera garageCamera = camera.AddComponent<GarageCamera>();
		garageCamera.mainPosition = home.transform;
		garageCamera.menuSound = Clip("Garage music", 30);
		garageCamera.menuElements = new GarageCamera.MenuElement[] {
			MenuElement("OnExitGarage", gate, new GameObject[0], V(-6, 2, 4)),
			MenuElement("OnRullsGarage", board, signs, V(0, 2, 4)),
			MenuElement("OnViewCarGarage", cars, new GameObject[0], V(6, 2, 4)) };
		GateGarage gateGarage = camera.AddComponent<GateGarage>();
		gateGarage.gateObject = door;
		gateGarage.lightningPrefab = lightning;
		gateGarage.maxHeight = 4;
		gateGarage.smooth = 2;
		ViewCarGarage viewCar = camera.AddComponent<ViewCarGarage>();
		viewCar.rotatedElements = new GameObject[] { car };
		viewCar.sensitivity = 50;

		GameObject gui = Make("GUI", null, Vector3.zero);
		gui.AddComponent<ControlsSetup>().setupBackgroundMaterial = Mat("Setup background", 16, 9, new Color(0, 0, 0, 0.5f));
		ViewStatisticsGarage statistics = gui.AddComponent<ViewStatisticsGarage>();
		string description = FontDescription();
		statistics.fontDescription = new TextAsset(description);
		statistics.font = FontTexture(description);
		statistics.board = statisticsBoard;
	}

	/// <summary>
	/// A menu element: its click handler, what a click must hit, and where the camera flies to.
	/// </summary>
	static GarageCamera.MenuElement MenuElement(string script, GameObject main, GameObject[] objects, Vector3 cameraPosition)
	{
		GarageCamera.MenuElement element = new GarageCamera.MenuElement();
		element.onClickScript = Script(script);
		element.mainGameObject = main;
		element.gameObjects = objects;
		element.cameraTransform = Make(main.name + " view", null, cameraPosition).transform;
		return element;
	}
}
