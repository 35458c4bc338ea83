// Part of the stand-in for the Unity engine: the host's side, what Unity keeps inside the engine.
// The example (and the tests) call it to set the project up, build scenes, feed input and run frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// One line drawn by Gizmos.DrawLine during the last frame.
	/// </summary>
	public struct GizmoLine
	{
		public Vector3 from;
		public Vector3 to;
		public Color color;
	}

	/// <summary>The host's side of the engine: project set-up, scenes, prefabs, input and frames.</summary>
	public static class Host
	{
		/// <summary>
		/// Forgets every object (scene objects, kept objects and prefabs), scene, tag, layer, axis,
		/// button, PlayerPrefs key, pending input, log line and Gizmos line; time back to 0,
		/// Time.timeScale 1, AudioListener.pause false, the quit flag cleared, Random seeded with 0,
		/// the screen 1280x720. Unity's built-in tags and layer 0 "Default" stay defined.
		/// </summary>
		public static void Reset()
		{
			Engine.Reset();
			Physics.Reset();
			Input.Reset();
			Time.Reset();
			PlayerPrefs.s_Values.Clear();
			Shader.s_Shaders.Clear();
			Debug.s_Log.Clear();
			GUI.s_Log.Clear();
			GUI.s_Skin = new GUISkin();
			Gizmos.s_Lines.Clear();
			Gizmos.s_Color = Color.white;
			AudioListener.pause = false;
			Random.seed = 0;
			Screen.s_Width = 1280;
			Screen.s_Height = 720;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}

		/// <summary>Adds tags to the project's tag list.</summary>
		public static void DefineTags(params string[] tags)
		{
			foreach (string tag in tags)
			{
				if (!Engine.s_Tags.Contains(tag))
				{
					Engine.s_Tags.Add(tag);
				}
			}
		}

		/// <summary>Names a layer (0..31).</summary>
		public static void DefineLayer(int layer, string name)
		{
			Engine.s_Layers[layer] = name;
		}

		/// <summary>Input axes that Input.GetAxis may read; they start at 0.</summary>
		public static void DefineAxes(params string[] names)
		{
			foreach (string name in names)
			{
				Input.s_Axes[name] = 0f;
			}
		}

		/// <summary>Input buttons that Input.GetButton may read; they start released.</summary>
		public static void DefineButtons(params string[] names)
		{
			foreach (string name in names)
			{
				Input.s_Buttons[name] = false;
			}
		}

		public static void SetScreen(int width, int height)
		{
			Screen.s_Width = width;
			Screen.s_Height = height;
		}

		/// <summary>
		/// A scene that Application.LoadLevel and LoadLevelAsync can load: build makes its objects.
		/// </summary>
		public static void RegisterScene(string name, Action build)
		{
			Engine.s_Scenes[name] = build;
		}

		/// <summary>
		/// Every GameObject created from here until EndPrefabs is a prefab: outside every scene, no
		/// messages, no Awake, no Find sees it, no scene load destroys it; Instantiate copies it into
		/// the scene.
		/// </summary>
		public static void BeginPrefabs()
		{
			Engine.s_PrefabMode = true;
		}

		public static void EndPrefabs()
		{
			Engine.s_PrefabMode = false;
		}

		/// <summary>
		/// Loads a registered scene now, as a pending Application.LoadLevel does at the end of a
		/// frame: destroys every scene object not kept by DontDestroyOnLoad, runs the builder, then
		/// the Awakes of the new scene in creation order.
		/// </summary>
		public static void LoadScene(string name)
		{
			Engine.LoadScene(name);
		}

		/// <summary>Key down (GetKeyDown and GetKey) in the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			Input.s_NextKeys.Add(key);
		}

		/// <summary>
		/// In the next frame, mouse button 0 goes down and up at (x, y), pixels from the bottom left:
		/// GetMouseButtonDown, GetMouseButton and GetMouseButtonUp are true, and OnMouseDown,
		/// OnMouseUp and OnMouseUpAsButton go to the first object that a camera's ray hits.
		/// </summary>
		public static void Click(float x, float y)
		{
			Input.s_NextClick = true;
			Input.s_NextMousePosition = new Vector3(x, y, 0f);
		}

		/// <summary>
		/// In the next frame, mouse button 0 is held and the mouse moves by dx pixels: the axis
		/// "Mouse X" reads dx for that frame.
		/// </summary>
		public static void Drag(float dx)
		{
			Input.s_NextDrag = true;
			Input.s_NextDx = dx;
		}

		/// <summary>Adds one touch to the next frame's Input.touches.</summary>
		public static void AddTouch(int fingerId, TouchPhase phase, float x, float y)
		{
			Input.s_NextTouches.Add(new Touch(fingerId, phase, new Vector2(x, y)));
		}

		/// <summary>Input.acceleration from the next frame on.</summary>
		public static void SetAcceleration(Vector3 acceleration)
		{
			Input.s_NextAcceleration = acceleration;
		}

		/// <summary>A defined axis's value from the next frame on, until set again.</summary>
		public static void SetAxis(string name, float value)
		{
			if (!Input.s_Axes.ContainsKey(name))
			{
				throw new ArgumentException("Input Axis " + name + " is not setup.");
			}
			Input.s_NextAxes[name] = value;
		}

		/// <summary>A defined button held or released from the next frame on.</summary>
		public static void SetButton(string name, bool held)
		{
			if (!Input.s_Buttons.ContainsKey(name))
			{
				throw new ArgumentException("Input Button " + name + " is not setup.");
			}
			Input.s_NextButtons[name] = held;
		}

		/// <summary>GUILayout.Button with this label returns true in the next frame.</summary>
		public static void PressGUIButton(string label)
		{
			Input.s_NextPresses.Add(label);
		}

		/// <summary>Runs one frame with the pending input, then clears the one-frame input.</summary>
		public static void Frame()
		{
			Engine.Frame();
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Engine.Frame();
			}
		}

		/// <summary>The name of the scene loaded last, null before any.</summary>
		public static string CurrentScene
		{
			get { return Engine.s_CurrentScene; }
		}

		/// <summary>True once Application.Quit has been called.</summary>
		public static bool QuitRequested
		{
			get { return Engine.s_QuitRequested; }
		}

		/// <summary>The lines that Gizmos.DrawLine drew in the last frame.</summary>
		public static List<GizmoLine> GizmoLines
		{
			get { return Gizmos.s_Lines; }
		}

		/// <summary>
		/// What GUI and GUILayout drew in the last frame, one entry each: "Window: title",
		/// "Label: text", "Button: text", "Texture: name".
		/// </summary>
		public static List<string> GuiLog
		{
			get { return GUI.s_Log; }
		}

		/// <summary>
		/// Every line written through Debug, print or a logged exception since Reset, as written to
		/// the console: errors start with "Error: ", warnings with "Warning: ".
		/// </summary>
		public static List<string> Log
		{
			get { return Debug.s_Log; }
		}

		/// <summary>Every live scene object (kept ones included, prefabs not), in creation order.</summary>
		public static GameObject[] SceneObjects()
		{
			return Engine.s_Objects.ToArray();
		}
	}
}
