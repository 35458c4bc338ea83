using UnityEngine;
using Xunit;

/// <summary>
/// The garage: the menu camera, the gate out to the level, the cars on view and the statistics
/// board.
/// </summary>
public class GarageTests
{
	/// <summary>
	/// Clicks an element from home and waits until the camera has flown there and selected it.
	/// </summary>
	static void Select(float x, float y)
	{
		Host.Click(x, y);
		Host.Frames(12);
	}

	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
	}

	[Fact]
	public void ClickFliesToTheElementEscapeFliesHomeAndEscapeAtHomeQuits()
	{
		Play.Garage();
		Transform camera = GameObject.Find("Camera").transform;

		Select(827, 360);
		AssertNear(new Vector3(6, 2, 4), camera.position);

		Host.PressKey(KeyCode.Escape);
		Host.Frames(12);
		AssertNear(new Vector3(0, 2, -10), camera.position);
		Assert.False(Host.QuitRequested);

		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(Host.QuitRequested);
	}

	/// <summary>
	/// The rules board's handler, telling which object Escape reports.
	/// </summary>
	class EscapeIndex : OnRullsGarage
	{
		public int index = -2;

		public override bool OnEscape(int index)
		{
			this.index = index;
			return base.OnEscape(index);
		}
	}

	[Fact]
	public void EscapeTellsTheHandlerTheObjectLastClickedOnAFreshStart()
	{
		Play.Garage();
		Host.Frame();
		GarageCamera.MenuElement rules = GameObject.Find("Camera").GetComponent<GarageCamera>().menuElements[1];
		EscapeIndex handler = rules.mainGameObject.AddComponent<EscapeIndex>();
		rules.script = handler;
		Select(640, 360);
		Host.Click(866, 435);
		Host.Frames(2);
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(3, handler.index);
		Assert.DoesNotContain(Host.Log, delegate(string line) { return line.StartsWith("Error"); });
	}

	[Fact]
	public void GateOpensWithLightningEscapeClosesItAndAClickOnTheOpenGateLoadsTheLevel()
	{
		Play.Garage();
		Transform door = GameObject.Find("Gate door").transform;
		Transform camera = GameObject.Find("Camera").transform;
		Select(453, 360);

		Host.Click(640, 360);
		Host.Frames(30);
		AssertNear(new Vector3(-6, 6, 9.7f), door.position);
		Assert.NotNull(GameObject.Find("Lightning(Clone)"));

		Host.PressKey(KeyCode.Escape);
		Host.Frames(30);
		AssertNear(new Vector3(-6, 2, 9.7f), door.position);
		Assert.Null(GameObject.Find("Lightning(Clone)"));
		AssertNear(new Vector3(-6, 2, 4), camera.position);

		Host.Click(640, 360);
		Host.Frames(30);
		Assert.Equal("Garage", Host.CurrentScene);
		Host.Click(640, 360);
		Play.Until("Scene1");
	}

	[Fact]
	public void DraggingTurnsTheCarsOnlyWhileTheyAreSelected()
	{
		Play.Garage();
		Transform car = GameObject.Find("Car").transform;
		Host.Drag(10);
		Host.Frame();
		Assert.Equal(Quaternion.identity, car.rotation);

		Select(827, 360);
		Host.Drag(10);
		Host.Frame();
		// 10 px at sensitivity 50 for one 0.02 s frame: 10 degrees to the left.
		Assert.Equal(350f, car.eulerAngles.y, 3);

		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Host.Drag(10);
		Host.Frame();
		Assert.Equal(350f, car.eulerAngles.y, 3);
	}

	[Fact]
	public void BoardShowsTheStatisticsInTheFont()
	{
		Play.Garage();
		Statistics.IncMoney(125);
		Statistics.IncKilledZombie(7);
		Host.Frame();

		Texture2D text = (Texture2D)GameObject.Find("Statistics board").renderer.materials[2].GetTexture("_TextTex");
		Assert.Equal(512, text.width);
		// Glyph boxes are 14x24, 2 below the line's top, 1 after the pen, 16 apart; rows count from the bottom.
		// Money, line top 146 down: "125", three glyphs.
		Assert.Equal(Color.white, text.GetPixel(300, 511 - 160));
		Assert.Equal(0f, text.GetPixel(316, 511 - 160).a);
		// Zombies, line top 241: "7"; deaths, line top 346: "0".
		Assert.Equal(Color.white, text.GetPixel(268, 511 - 255));
		Assert.Equal(0f, text.GetPixel(284, 511 - 255).a);
		Assert.Equal(Color.white, text.GetPixel(268, 511 - 360));
		Assert.Equal(0f, text.GetPixel(284, 511 - 360).a);
	}
}
