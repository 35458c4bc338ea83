/*
 * Plays the garage and the first level through Host's simulated frames, clicks, touches, keys and
 * tilt, then checks which control layout is active and what it reads. Layout choices and element
 * data are saved with Config, which keeps them as XML strings in PlayerPrefs under keys prefixed
 * "Control_". A test must save its choice while in the garage and only then call Level, because
 * the level reads the choice when it loads. Saved index 1 is VirtualJoystick, 2 is movement
 * buttons, 3 is SteerPedals, 4 is steer and slider, and 5 is MotionPedals.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The control layouts: choosing and laying them out on the garage's rules board, the saved choice
/// in the level, the elements' touches, tilt and keys, their finger ownership, value mapping and
/// scale limits, and the Config they are saved in.
/// </summary>
public class ControlsTests
{
	/// <summary>
	/// On from the garage into the level, with what the test saved in the garage.
	/// </summary>
	static Controls Level()
	{
		Host.Frame();
		// PlayerPrefs is held in a static dictionary, so whatever the test saved in the garage is
		// still there when Scene1 starts.
		GameObject.FindWithTag("GameCache").GetComponent<LoadScene>().StartLoad("Scene1");
		Play.Until("Scene1");
		Host.Frame();
		return GameObject.Find("GUI").GetComponent<Controls>();
	}

	/// <summary>
	/// Each call runs a frame. To have two fingers in one frame, a test calls Host.AddTouch for the
	/// earlier fingers and Touch for the last.
	/// </summary>
	static void Touch(int finger, TouchPhase phase, float x, float y)
	{
		Host.AddTouch(finger, phase, x, y);
		Host.Frame();
	}

	/// <summary>
	/// renderer.material gives the sign its own copy on first read, so reading it leaves any shared
	/// material unchanged. The asserts expect white for the chosen sign and gray for the others.
	/// </summary>
	static Color SignColor(string layout)
	{
		return GameObject.Find("Sign " + layout).renderer.material.color;
	}

	[Fact]
	public void RulesBoardPreviewsTheSavedLayoutPicksAnotherLaysItOutAndSavesIt()
	{
		Play.Garage();
		// Index 1 is the VirtualJoystick layout, as the white sign and the "joystick" object after
		// the click show.
		GameObject.Find("GUI").GetComponent<ControlsSetup>().SaveIndex(1);
		Host.Click(640, 360);
		Host.Frames(14);
		Assert.NotNull(GameObject.Find("joystick"));
		Assert.Equal(Color.white, SignColor("VirtualJoystick"));

		// This click on the SteerPedals sign swaps the preview: the joystick is gone, the pedals
		// appear, and the two signs change colour.
		Host.Click(866, 435);
		Host.Frames(2);
		Assert.Null(GameObject.Find("joystick"));
		Transform forward = GameObject.Find("forward").transform;
		Assert.Equal(Color.white, SignColor("SteerPedals"));
		Assert.Equal(Color.gray, SignColor("VirtualJoystick"));

		// A second click on the chosen sign: setup mode; a finger drags the pedal, two pinch the wheel.
		Host.Click(866, 435);
		Host.Frame();
		Assert.NotNull(GameObject.Find("JoystickSetupBackground"));
		// Finger 0 begins on the forward pedal at its default (1172, 216) and drags it. The
		// pedal's world position ends under the finger.
		Touch(0, TouchPhase.Began, 1172, 216);
		Touch(0, TouchPhase.Moved, 1100, 300);
		Touch(0, TouchPhase.Ended, 1100, 300);
		Assert.Equal(new Vector2(1100, 300), (Vector2)forward.position);
		Transform steer = GameObject.Find("steer").transform;
		// Two fingers on the wheel start 50 px apart and spread to 100 px, so the wheel grows past
		// its default 256 px.
		Host.AddTouch(0, TouchPhase.Began, 192, 216);
		Touch(1, TouchPhase.Began, 242, 216);
		Host.AddTouch(0, TouchPhase.Stationary, 192, 216);
		Touch(1, TouchPhase.Moved, 292, 216);
		Host.AddTouch(0, TouchPhase.Ended, 192, 216);
		Touch(1, TouchPhase.Ended, 292, 216);
		Assert.True(steer.localScale.x > 256);

		// Escape closes setup and saves: the layout index becomes 3, and the pedal's dragged
		// position is stored.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.Null(GameObject.Find("JoystickSetupBackground"));
		Config config = new Config("Control");
		Assert.Equal(3, config.Load(typeof(int), "CurrentJoystick"));
		ControlElement.DataElement saved = (ControlElement.DataElement)config.Load(typeof(ControlElement.DataElement), "SteerPedals_forward");
		Assert.Equal(new Vector2(1100, 300), (Vector2)saved.position);

		// Setup again, then a click on the sign restores the default layout.
		Host.Click(866, 435);
		Host.Frame();
		Host.Click(866, 435);
		Host.Frame();
		// The defaults are the pedal's starting (1172, 216) and the wheel's 256 px, the same
		// values the drag and pinch changed.
		Assert.Equal(1172f, forward.position.x, 3);
		Assert.Equal(216f, forward.position.y, 3);
		Assert.Equal(256f, steer.localScale.x, 3);
	}

	[Fact]
	public void ConfigKeepsADataElementAsXmlAndAMalformedChoiceThrowsSoTheLevelFallsBack()
	{
		Play.Garage();
		Config config = new Config("Control");
		ControlElement.DataElement data = new ControlElement.DataElement();
		data.position = new Vector3(1100, 300, 0.005f);
		data.scale = new Vector3(108, 54, 1);
		data.rotation = new Quaternion(0, 0, 0.5f, 0.866f);

		// Save writes the element as XML under "Control_SteerPedals_forward". Load parses that XML
		// back into an element equal in position, scale and rotation.
		config.Save(data, typeof(ControlElement.DataElement), "SteerPedals_forward");
		ControlElement.DataElement loaded = (ControlElement.DataElement)config.Load(typeof(ControlElement.DataElement), "SteerPedals_forward");

		Assert.Equal(data.position, loaded.position);
		Assert.Equal(data.scale, loaded.scale);
		Assert.Equal(data.rotation, loaded.rotation);
		string stored = PlayerPrefs.GetString("Control_SteerPedals_forward");
		Assert.StartsWith("<?xml", stored);
		Assert.EndsWith("DataElement>", stored);

		// When the stored int text does not parse, Load throws. The level then falls back to the
		// first supported layout.
		PlayerPrefs.SetString("Control_CurrentJoystick", "<int>three</int>");
		Assert.ThrowsAny<System.Exception>(delegate { config.Load(typeof(int), "CurrentJoystick"); });
		Assert.IsType<StandardInput>(Level().currentControl);
	}

	[Fact]
	public void ElementStepsThatCrossTheScaleLimitsAreRefusedWhole()
	{
		Play.Garage();
		ControlsSetup setup = GameObject.Find("GUI").GetComponent<ControlsSetup>();
		// Preview(1) shows the VirtualJoystick layout without the rules board, so its region can
		// be scaled directly.
		setup.Preview(1);
		Host.Frame();
		VirtualJoystick joystick = (VirtualJoystick)setup.currentControl;
		Transform region = joystick.joystickRegion.gameObject.transform;

		// Default 216 px; limits 0.5 and 3 times that.
		joystick.joystickRegion.Scale(joystick, 2);
		Assert.Equal(432f, region.localScale.x, 3);
		// The limits are 108 to 648 px. Scaling 432 by 1.6 gives 691.2, which is over 648, and by
		// 0.2 gives 86.4, which is under 108, so both steps leave 432. Scaling by 0.3 gives 129.6,
		// which is within the limits, so it is applied.
		joystick.joystickRegion.Scale(joystick, 1.6f);
		Assert.Equal(432f, region.localScale.x, 3);
		joystick.joystickRegion.Scale(joystick, 0.2f);
		Assert.Equal(432f, region.localScale.x, 3);
		joystick.joystickRegion.Scale(joystick, 0.3f);
		Assert.Equal(129.6f, region.localScale.x, 3);
	}

	[Fact]
	public void LevelUsesTheSavedLayoutWithTouchesTiltAndKeys()
	{
		Play.Garage();
		new Config("Control").Save(5, typeof(int), "CurrentJoystick");
		Controls controls = Level();
		Assert.IsType<MotionPedals>(controls.currentControl);

		Host.SetAcceleration(new Vector3(0, 0.5f, 0));
		Touch(0, TouchPhase.Began, 1172, 216);
		Touch(0, TouchPhase.Stationary, 1172, 216);
		// The test expects 0.2 and -1 while the tilt is set and the pedal is held. Releasing the
		// pedal brings Vertical back to 0.
		Assert.Equal(0.2f, controls.currentControl.Vertical(), 3);
		Assert.Equal(-1f, controls.currentControl.Horizontal());
		Touch(0, TouchPhase.Ended, 1172, 216);
		Assert.Equal(0f, controls.currentControl.Vertical());
		Assert.False(controls.currentControl.PressedElement("reset"));
		Touch(1, TouchPhase.Began, 1208, 648);
		Assert.True(controls.currentControl.PressedElement("reset"));

		// Axes and buttons feed standardControl, which the test expects alongside the touch
		// layout.
		Host.SetAxis("Vertical", 0.5f);
		Host.SetButton("reset", true);
		Host.Frame();
		Assert.Equal(0.5f, controls.standardControl.Vertical());
		Assert.True(controls.standardControl.PressedElement("reset"));
	}

	[Fact]
	public void MovementButtonsDropTheirValueOnReleaseAndAWidthBoundButtonKeepsItsTextureShape()
	{
		Play.Garage();
		ControlButton reset = GameCache.ControlPrefabs()[2].GetComponent<VirtualMovementButtons>().buttons[0];
		reset.boundToHeight = false;
		reset.material.mainTexture = new Texture2D(32, 16);
		new Config("Control").Save(2, typeof(int), "CurrentJoystick");
		IControl movement = Level().currentControl;
		// 0.1 of the screen's width wide, half that high as its texture.
		Assert.Equal(new Vector3(128, 64, 1), GameObject.Find("reset").transform.localScale);

		// Right let go while another finger stays down.
		Touch(0, TouchPhase.Began, 288, 198);
		Assert.Equal(0.1f, movement.Horizontal(), 3);
		// Finger 1 is down in the same frame that finger 0 ends. The test expects the value to
		// drop to 0 anyway.
		Host.AddTouch(1, TouchPhase.Began, 640, 360);
		Touch(0, TouchPhase.Ended, 288, 198);
		Assert.Equal(0f, movement.Horizontal());
	}

	[Fact]
	public void WithNoSavedLayoutOrABadIndexTheLevelTakesTheFirstSupportedOne()
	{
		// Scene1 is opened directly, with no layout saved, so the level uses StandardInput, and
		// that object is a different instance from standardControl.
		Play.Scene1();
		Controls controls = GameObject.Find("GUI").GetComponent<Controls>();
		Assert.IsType<StandardInput>(controls.currentControl);
		Assert.NotSame(controls.standardControl, controls.currentControl);

		Play.Garage();
		// 99 is past the end of the layouts. The level logs the caught out-of-range error as a
		// warning and uses StandardInput.
		new Config("Control").Save(99, typeof(int), "CurrentJoystick");
		Assert.IsType<StandardInput>(Level().currentControl);
		Assert.Contains("Warning: Some joystick problem. Index was outside the bounds of the array.", Host.Log);
	}

	[Fact]
	public void RegionBelongsToTheFingerThatBeganInItUntilItIsReleased()
	{
		Play.Garage();
		new Config("Control").Save(1, typeof(int), "CurrentJoystick");
		IControl joystick = Level().currentControl;

		// The region is 216 px square around (192, 216).
		Touch(1, TouchPhase.Began, 192 + 54, 216 + 54);
		Assert.Equal(0.5f, joystick.Horizontal(), 3);
		Assert.Equal(0.5f, joystick.Vertical(), 3);
		Host.AddTouch(2, TouchPhase.Began, 600, 600);
		// Finger 1 moves well outside the region, and both values clamp: 1 to the right and -1
		// below.
		Touch(1, TouchPhase.Moved, 500, 50);
		Assert.Equal(1f, joystick.Horizontal());
		Assert.Equal(-1f, joystick.Vertical());

		// Finger 2 began outside the region, so moving it onto the centre does not take the region
		// from finger 1.
		Host.AddTouch(2, TouchPhase.Moved, 192, 216);
		Touch(1, TouchPhase.Stationary, 500, 50);
		Assert.Equal(1f, joystick.Horizontal());
		Host.AddTouch(2, TouchPhase.Stationary, 192, 216);
		Touch(1, TouchPhase.Ended, 500, 50);
		Assert.Equal(0f, joystick.Horizontal());
		Assert.False(joystick.PressedElement("joystick"));
		// After finger 1 is released, finger 2 still does not own the region, because it began
		// elsewhere.
		Touch(2, TouchPhase.Moved, 192 + 54, 216);
		Assert.Equal(0f, joystick.Horizontal());
	}

	[Fact]
	public void SteerAndSliderMapTheTouchOffsetToMinusOneToOneClamped()
	{
		Play.Garage();
		new Config("Control").Save(4, typeof(int), "CurrentJoystick");
		IControl steerSlider = Level().currentControl;

		// The wheel: 256 px square around (192, 216); the throttle: 72x360 around (1152, 252).
		Host.AddTouch(0, TouchPhase.Began, 192 - 64, 216);
		Touch(1, TouchPhase.Began, 1152, 252 + 90);
		Assert.Equal(-0.5f, steerSlider.Horizontal(), 3);
		Assert.Equal(0.5f, steerSlider.Vertical(), 3);

		// The wheel touch is 400 px right, past 128, and the throttle touch is 252 px down, past
		// 180, so both clamp.
		Host.AddTouch(0, TouchPhase.Moved, 192 + 400, 216);
		Touch(1, TouchPhase.Moved, 1152, 0);
		Assert.Equal(1f, steerSlider.Horizontal());
		Assert.Equal(-1f, steerSlider.Vertical());
	}
}
