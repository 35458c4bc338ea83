/*
 * Builds GUI objects and fonts directly after Host.Reset, without loading a scene, and checks
 * element geometry, the font description's parsing and glyph drawing. The element tests share
 * NewGui's 1280x720 screen; the font tests share Description, a one-glyph font on an 8x8 page.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The GUI elements' geometry and the bitmap font: parsing its description and copying glyphs.
/// </summary>
public class GuiTests
{
	/// <summary>
	/// Describes only the glyph '1' (id 49): a 2x3 box at (2, 1) on the page, drawn 1 right and 2
	/// down from the pen, which then moves 4.
	/// </summary>
	const string Description =
		"info face=\"Test\" size=4\n" +
		"common lineHeight=6 base=5 scaleW=8 scaleH=8 pages=1\n" +
		"char id=49 x=2 y=1 width=2 height=3 xoffset=1 yoffset=2 xadvance=4 page=0\n";

	static GUIBehaviour NewGui()
	{
		// The tag and layer are defined first because each element gets the GUIElement tag and the
		// GUI layer, as the first test asserts.
		Host.Reset();
		Host.DefineTags("GUIElement");
		Host.DefineLayer(8, "GUI");
		Host.SetScreen(1280, 720);
		return new GameObject("GUI").AddComponent<GUIBehaviour>();
	}

	[Fact]
	public void ElementGeometryMirrorsFromTheRightAndTopAndKeepsThePixelSize()
	{
		GUIBehaviour gui = NewGui();
		GameObject element = gui.CreateGUIElement("e", new Material(Shader.Find("Diffuse")));
		// Mirrored on both axes, the rect is measured from the right and top: 1280 - 100 = 1180
		// and 720 - 50 = 670, while the scale keeps 40 x 20 pixels.
		gui.SetGUIElementGeometry(element, new Rect(100, 50, 40, 20), true, true, 0.007f);

		Assert.Equal(new Vector3(1180, 670, 0.007f), element.transform.position);
		Assert.Equal(new Vector3(40, 20, 1), element.transform.localScale);
		Assert.Equal(LayerMask.NameToLayer("GUI"), element.layer);
		Assert.True(element.CompareTag("GUIElement"));

		gui.SetGUIElementPosition(element, new Vector2(10, 20), false, false);
		Assert.Equal(new Vector3(10, 20, 0.007f), element.transform.position);
	}

	[Fact]
	public void ElementPivotIsTheCentreOrTheLowerLeftCorner()
	{
		GUIBehaviour gui = NewGui();
		Material material = new Material(Shader.Find("Diffuse"));
		Bounds centred = gui.CreateGUIElement("c", material).GetComponent<MeshFilter>().mesh.bounds;
		// The default mesh is a unit quad centred on the pivot; with false its lower left corner
		// sits on the pivot, spanning 0 to 1.
		Bounds corner = gui.CreateGUIElement("b", material, false).GetComponent<MeshFilter>().mesh.bounds;

		Assert.Equal(new Vector3(-0.5f, -0.5f, 0), centred.min);
		Assert.Equal(Vector3.zero, corner.min);
		Assert.Equal(new Vector3(1, 1, 0), corner.max);
	}

	[Fact]
	public void ButtonCarriesItsScriptAndACollider()
	{
		GUIBehaviour gui = NewGui();
		GameObject button = gui.CreateGUIButton("btn", "OnBreakGame", new Material(Shader.Find("Diffuse")), false, false);

		Assert.NotNull(button.GetComponent<OnBreakGame>());
		Assert.False(button.GetComponent<BoxCollider>().enabled);
		Assert.False(button.active);
	}

	[Fact]
	public void FontDescriptionIsParsed()
	{
		GuiFont font = new GuiFont();
		font.fontDescription = new TextAsset(Description);
		font.fontTexture = new Texture2D(8, 8);
		font.LoadBMFont();

		GuiFont.BMChar one = font.bmFont.chars['1'];
		Assert.Equal(6, font.bmFont.lineHeight);
		Assert.Same(font.fontTexture, font.bmFont.font);
		Assert.Equal(new int[] { 2, 1, 2, 3, 1, 2, 4 },
			new int[] { one.x, one.y, one.width, one.height, one.xOffset, one.yOffset, one.xAdvance });
	}

	[Fact]
	public void GlyphsAreCopiedBelowTheTopEdgeAndTheUnknownOnesSkipped()
	{
		Texture2D font = new Texture2D(8, 8);
		// The glyph's top left pixel, counted from the image's top: (2, 1), that is row 6 from the bottom.
		font.SetPixel(2, 6, Color.red);
		font.SetPixel(3, 4, Color.white);
		GUIDrawText painter = new GUIDrawText();
		painter.LoadBMFont(Description, font);

		Texture2D target = new Texture2D(20, 10);
		// The unknown 'x' draws nothing and leaves the pen in place: the first '1' lands at 3 + 1
		// = 4, the second, after an advance of 4, at 8.
		painter.DrawTextLine("x11", target, 3, 1);

		// Pen at 3 plus xoffset 1; the line's top 1 below the top edge plus yoffset 2: row 10 - 1 - 3 = 6.
		Assert.Equal(Color.red, target.GetPixel(4, 6));
		// The page's (3, 4), the glyph's bottom right pixel, lands one column right of the red top
		// left one.
		Assert.Equal(Color.white, target.GetPixel(5, 4));
		Assert.Equal(Color.red, target.GetPixel(8, 6));
		Assert.Equal(Color.clear, target.GetPixel(3, 6));
	}
}
