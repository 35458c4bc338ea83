// Part of the stand-in for the Unity engine: GUI, GUILayout, GUISkin and Gizmos, which log what they would draw.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A GUI look; kept, not used.</summary>
	public class GUISkin : Object
	{
	}

	/// <summary>Draws nothing: each call adds a line to the frame's GUI log (Host.GuiLog).</summary>
	public class GUI
	{
		internal static List<string> s_Log = new List<string>();
		internal static GUISkin s_Skin = new GUISkin();

		/// <summary>Draws a window's contents; GUILayout.Window runs it.</summary>
		public delegate void WindowFunction(int id);

		public static GUISkin skin
		{
			get { return s_Skin; }
			set { s_Skin = value; }
		}

		/// <summary>Logs "Texture: " and the texture's name.</summary>
		public static void DrawTexture(Rect position, Texture image)
		{
			s_Log.Add("Texture: " + ((object)image == null ? "null" : image.name));
		}
	}

	/// <summary>Logs its windows, labels and buttons to the frame's GUI log.</summary>
	public class GUILayout
	{
		internal static List<string> s_Pressed = new List<string>();

		/// <summary>Logs "Window: " and the title, runs the window function and returns the rect.</summary>
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text)
		{
			GUI.s_Log.Add("Window: " + text);
			func(id);
			return screenRect;
		}

		public static void Label(string text)
		{
			GUI.s_Log.Add("Label: " + text);
		}

		/// <summary>True in the frame that the host pressed a button of this label.</summary>
		public static bool Button(string text)
		{
			GUI.s_Log.Add("Button: " + text);
			return s_Pressed.Contains(text);
		}
	}

	/// <summary>Keeps the lines drawn in the last frame for the host (Host.GizmoLines).</summary>
	public class Gizmos
	{
		internal static List<GizmoLine> s_Lines = new List<GizmoLine>();
		internal static Color s_Color = Color.white;

		public static Color color
		{
			get { return s_Color; }
			set { s_Color = value; }
		}

		public static void DrawLine(Vector3 from, Vector3 to)
		{
			GizmoLine line = new GizmoLine();
			line.from = from;
			line.to = to;
			line.color = s_Color;
			s_Lines.Add(line);
		}
	}
}
