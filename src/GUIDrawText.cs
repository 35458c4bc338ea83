using UnityEngine;

/// <summary>
/// Draws text from a bitmap font into a texture.
/// </summary>
public class GUIDrawText
{
	GuiFont.BMFont bmFont;

	public void LoadBMFont(string description, Texture2D texture)
	{
		bmFont = GuiFont.BMFont.Parse(description, texture);
	}

	/// <summary>
	/// Copies each glyph's pixels into target. The pen starts at x, and the line's top lies y pixels
	/// below target's top edge. Characters missing from the font are skipped.
	/// </summary>
	public void DrawTextLine(string text, Texture2D target, int x, int y)
	{
		Texture2D font = bmFont.font;
		int pen = x;
		foreach (char c in text)
		{
			GuiFont.BMChar ch;
			if (!bmFont.chars.TryGetValue(c, out ch))
				continue;

			// Both the glyph boxes and the line are counted from the top, textures from the bottom.
			for (int row = 0; row < ch.height; row++)
			{
				for (int column = 0; column < ch.width; column++)
				{
					Color pixel = font.GetPixel(ch.x + column, font.height - 1 - (ch.y + row));
					target.SetPixel(pen + ch.xOffset + column, target.height - 1 - (y + ch.yOffset + row), pixel);
				}
			}
			pen += ch.xAdvance;
		}
	}
}
