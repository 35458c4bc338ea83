// Part of the example, which does the host's part of Unity: typed commands turned into input and frames.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// One typed command a line. Each input command applies to the next frame and runs it.
/// </summary>
public static class Commands
{
	const string Usage = "commands: frames N | key NAME | click X Y | drag DX | touch ID PHASE X Y [ID PHASE X Y ...]"
		+ " | tilt X Y Z | axis NAME VALUE | button NAME 0|1 | press LABEL | move NAME X Y Z | tree | quit";

	/// <summary>
	/// Applies one command and prints what it shows; false on quit. A bad command prints a usage
	/// line. From a # on, the line is a comment.
	/// </summary>
	public static bool Run(string line)
	{
		int comment = line.IndexOf('#');
		if (comment >= 0)
		{
			line = line.Substring(0, comment);
		}
		string[] words = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		string usage = Usage;
		int frames = 1;
		try
		{
			switch (words[0])
			{
				case "quit":
					return false;
				case "frames":
					usage = "usage: frames N";
					frames = int.Parse(Word(words, 1, 2), CultureInfo.InvariantCulture);
					if (frames < 0)
					{
						throw new FormatException();
					}
					break;
				case "key":
					usage = "usage: key NAME (a KeyCode, e.g. Escape)";
					KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), Word(words, 1, 2));
					if (!Enum.IsDefined(typeof(KeyCode), key))
					{
						throw new FormatException();
					}
					Host.PressKey(key);
					break;
				case "click":
					usage = "usage: click X Y";
					Host.Click(Number(words, 1, 3), Number(words, 2, 3));
					break;
				case "drag":
					usage = "usage: drag DX";
					Host.Drag(Number(words, 1, 2));
					break;
				case "touch":
					usage = "usage: touch ID PHASE X Y [ID PHASE X Y ...] (PHASE: Began, Moved, Stationary, Ended, Canceled)";
					Touches(words);
					break;
				case "tilt":
					usage = "usage: tilt X Y Z";
					Host.SetAcceleration(new Vector3(Number(words, 1, 4), Number(words, 2, 4), Number(words, 3, 4)));
					break;
				case "axis":
					usage = "usage: axis NAME VALUE (Horizontal, Vertical)";
					Host.SetAxis(Word(words, 1, 3), Number(words, 2, 3));
					break;
				case "button":
					usage = "usage: button NAME 0|1";
					string held = Word(words, 2, 3);
					if (held != "0" && held != "1")
					{
						throw new FormatException();
					}
					Host.SetButton(words[1], held == "1");
					break;
				case "press":
					usage = "usage: press LABEL";
					string label = line.Trim().Substring(5).Trim();
					if (label.Length == 0)
					{
						throw new FormatException();
					}
					Host.PressGUIButton(label);
					break;
				case "move":
					usage = "usage: move NAME X Y Z";
					if (!Move(words))
					{
						return true;
					}
					break;
				case "tree":
					usage = "usage: tree";
					Word(words, 0, 1);
					frames = 0;
					break;
				default:
					Console.WriteLine(usage);
					return true;
			}
		}
		catch (Exception)
		{
			Console.WriteLine(usage);
			return true;
		}
		if (words[0] == "tree")
		{
			Tree();
		}
		Host.Frames(frames);
		return true;
	}

	/// <summary>
	/// The word at index of a command that must have exactly count words.
	/// </summary>
	static string Word(string[] words, int index, int count)
	{
		if (words.Length != count)
		{
			throw new FormatException();
		}
		return words[index];
	}

	static float Number(string[] words, int index, int count)
	{
		return float.Parse(Word(words, index, count), NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	static void Touches(string[] words)
	{
		if (words.Length < 5 || (words.Length - 1) % 4 != 0)
		{
			throw new FormatException();
		}
		for (int i = 1; i < words.Length; i += 4)
		{
			TouchPhase phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), words[i + 1]);
			if (!Enum.IsDefined(typeof(TouchPhase), phase))
			{
				throw new FormatException();
			}
			Host.AddTouch(int.Parse(words[i], CultureInfo.InvariantCulture), phase,
				float.Parse(words[i + 2], NumberStyles.Float, CultureInfo.InvariantCulture),
				float.Parse(words[i + 3], NumberStyles.Float, CultureInfo.InvariantCulture));
		}
	}

	/// <summary>
	/// Sets the position of the active object of that name (a name may hold spaces); false when
	/// there is none.
	/// </summary>
	static bool Move(string[] words)
	{
		if (words.Length < 5)
		{
			throw new FormatException();
		}
		int n = words.Length;
		Vector3 position = new Vector3(Number(words, n - 3, n), Number(words, n - 2, n), Number(words, n - 1, n));
		string name = string.Join(" ", words, 1, n - 4);
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			Console.WriteLine("no active object named " + name);
			return false;
		}
		go.transform.position = position;
		return true;
	}

	/// <summary>
	/// Prints the active scene objects, children indented under their parents, then what the GUI
	/// drew in the last frame and the number of Gizmos lines.
	/// </summary>
	static void Tree()
	{
		foreach (GameObject go in Host.SceneObjects())
		{
			if (go.transform.parent == null)
			{
				Print(go, 0);
			}
		}
		foreach (string line in Host.GuiLog)
		{
			Console.WriteLine("GUI " + line);
		}
		Console.WriteLine("Gizmos: " + Host.GizmoLines.Count + " lines");
	}

	static void Print(GameObject go, int depth)
	{
		if (!go.active)
		{
			return;
		}
		StringBuilder text = new StringBuilder();
		text.Append(' ', depth * 2).Append(go.name);
		if (go.tag != "Untagged")
		{
			text.Append(" [").Append(go.tag).Append(']');
		}
		text.Append(" at ").Append(Format(go.transform.position));
		if (go.transform.rotation != Quaternion.identity)
		{
			text.Append(" turned ").Append(Format(go.transform.eulerAngles));
		}
		text.Append(" scale ").Append(Format(go.transform.localScale));
		Renderer renderer = go.renderer;
		if (renderer != null)
		{
			text.Append(renderer.enabled ? " shown" : " hidden");
			if (renderer.sharedMaterial != null)
			{
				text.Append(" (").Append(renderer.sharedMaterial.name).Append(')');
			}
		}
		Animation animation = go.animation;
		if (animation != null)
		{
			foreach (string clip in Scenes.ClipNames)
			{
				if (animation.IsPlaying(clip))
				{
					text.Append(" playing ").Append(clip);
				}
			}
		}
		Console.WriteLine(text.ToString());
		foreach (Transform child in go.transform)
		{
			Print(child.gameObject, depth + 1);
		}
	}

	static string Format(Vector3 v)
	{
		return "(" + Round(v.x) + ", " + Round(v.y) + ", " + Round(v.z) + ")";
	}

	static string Round(float value)
	{
		string text = value.ToString("0.##", CultureInfo.InvariantCulture);
		return text == "-0" ? "0" : text;
	}
}
