using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A bitmap font: its AngelCode BMFont text description, texture, shader and colour.
/// </summary>
[Serializable]
public class GuiFont
{
	/// <summary>
	/// One glyph: its box in the texture, counted from the texture's top, and how it is placed.
	/// </summary>
	public class BMChar
	{
		public int x;
		public int y;
		public int width;
		public int height;
		public int xOffset;
		public int yOffset;
		public int xAdvance;
	}

	/// <summary>
	/// The parsed description with its texture.
	/// </summary>
	public class BMFont
	{
		public Texture2D font;
		public int lineHeight;
		public Dictionary<char, BMChar> chars = new Dictionary<char, BMChar>();

		/// <summary>
		/// Reads the "common" line's lineHeight and every "char" line; other lines are skipped.
		/// </summary>
		public static BMFont Parse(string description, Texture2D texture)
		{
			BMFont bmFont = new BMFont();
			bmFont.font = texture;
			foreach (string line in description.Split('\n'))
			{
				Dictionary<string, int> values = new Dictionary<string, int>();
				string[] words = line.Trim().Split(' ');
				foreach (string word in words)
				{
					string[] pair = word.Split('=');
					int value;
					if (pair.Length == 2 && int.TryParse(pair[1], out value))
						values[pair[0]] = value;
				}

				if (words[0] == "common")
				{
					bmFont.lineHeight = values["lineHeight"];
				}
				else if (words[0] == "char")
				{
					BMChar ch = new BMChar();
					ch.x = values["x"];
					ch.y = values["y"];
					ch.width = values["width"];
					ch.height = values["height"];
					ch.xOffset = values["xoffset"];
					ch.yOffset = values["yoffset"];
					ch.xAdvance = values["xadvance"];
					bmFont.chars[(char)values["id"]] = ch;
				}
			}
			return bmFont;
		}
	}

	public TextAsset fontDescription;
	public Texture2D fontTexture;
	public Shader fontShader;
	public Color fontColor = Color.white;

	[HideInInspector]
	public BMFont bmFont;

	public void LoadBMFont()
	{
		bmFont = BMFont.Parse(fontDescription.text, fontTexture);
	}
}
