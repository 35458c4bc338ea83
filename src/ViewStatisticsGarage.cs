/*
 * Draws the player's statistics as text on a new 512x512 texture with a bitmap font and puts it on
 * the board's third material as "_TextTex". It runs once in Start, so the board shows the values
 * from scene start.
 */
using UnityEngine;

/**
 * Рисует статистику (выводимую синей доской около кара) на текстуре и задает текстуру.

 */
public class ViewStatisticsGarage : GUIBehaviour {
	
	public TextAsset fontDescription;
	public Texture2D font;
	
	public GameObject board;
	
	GUIDrawText painter = new GUIDrawText();
	
	void Start () {
		// The font must be loaded before any DrawTextLine call.
		painter.LoadBMFont(fontDescription.text, font);
		Texture2D newTex = new Texture2D(512, 512, TextureFormat.ARGB32, false);
		Color transparent = new Color(255, 0, 0, 0);
		// Alpha 0 on every pixel leaves only the drawn glyphs visible on the board.
		for(int i = 0; i < newTex.height; i++)
			for(int j = 0; j < newTex.width; j++)
			{
			newTex.SetPixel(j, i, transparent);
			}
		// All rows start at x 260, in the order money, level, exp, zombies, cars, wins, deaths.
		painter.DrawTextLine(Statistics.GetStatistics().money.ToString(), newTex, 260, 146);
		painter.DrawTextLine(Statistics.GetStatistics().lvl.ToString(), newTex, 260, 177);
		painter.DrawTextLine(Statistics.GetStatistics().exp.ToString(), newTex, 260, 209);
		painter.DrawTextLine(Statistics.GetStatistics().killedZombies.ToString(), newTex, 260, 241);
		painter.DrawTextLine(Statistics.GetStatistics().killedCars.ToString(), newTex, 260, 279);
		painter.DrawTextLine(Statistics.GetStatistics().wins.ToString(), newTex, 260, 312);
		painter.DrawTextLine(Statistics.GetStatistics().deaths.ToString(), newTex, 260, 346);
		
		// Apply uploads the SetPixel changes; without it the material would not show them.
		newTex.Apply();
		board.renderer.materials[2].SetTexture("_TextTex", newTex);
	}
	
	
}
