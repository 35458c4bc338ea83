// Part of the stand-in for the Unity engine: Input, the keys, mouse, touches, tilt, axes and buttons that the host feeds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Where a finger is in its touch.</summary>
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	/// <summary>One finger on the screen in this frame.</summary>
	public struct Touch
	{
		private int m_FingerId;
		private TouchPhase m_Phase;
		private Vector2 m_Position;

		public Touch(int fingerId, TouchPhase phase, Vector2 position)
		{
			m_FingerId = fingerId;
			m_Phase = phase;
			m_Position = position;
		}

		public int fingerId
		{
			get { return m_FingerId; }
		}

		public TouchPhase phase
		{
			get { return m_Phase; }
		}

		/// <summary>Pixels from the bottom left of the screen.</summary>
		public Vector2 position
		{
			get { return m_Position; }
		}
	}

	/// <summary>Keys, with Unity's values.</summary>
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
	}

	/// <summary>
	/// What the host fed for this frame. Keys, the click, the drag, touches and GUI presses last one
	/// frame; axes, buttons and acceleration stay until set again. Mouse button 0 is the only one.
	/// </summary>
	public sealed class Input
	{
		internal const string MouseX = "Mouse X";

		internal static List<KeyCode> s_NextKeys = new List<KeyCode>();
		internal static bool s_NextClick;
		internal static bool s_NextDrag;
		internal static float s_NextDx;
		internal static Vector3 s_NextMousePosition;
		internal static List<Touch> s_NextTouches = new List<Touch>();
		internal static Dictionary<string, float> s_NextAxes = new Dictionary<string, float>();
		internal static Dictionary<string, bool> s_NextButtons = new Dictionary<string, bool>();
		internal static Vector3 s_NextAcceleration;
		internal static List<string> s_NextPresses = new List<string>();

		internal static List<KeyCode> s_Keys = new List<KeyCode>();
		internal static bool s_Clicked;
		internal static bool s_Held;
		internal static float s_MouseDx;
		internal static Vector3 s_MousePosition;
		internal static Touch[] s_Touches = new Touch[0];
		internal static Dictionary<string, float> s_Axes = NewAxes();
		internal static Dictionary<string, bool> s_Buttons = new Dictionary<string, bool>();
		internal static Vector3 s_Acceleration;
		internal static bool s_AxesReset;

		private static Dictionary<string, float> NewAxes()
		{
			Dictionary<string, float> axes = new Dictionary<string, float>();
			axes[MouseX] = 0f;
			return axes;
		}

		internal static void Reset()
		{
			s_NextKeys.Clear();
			s_NextClick = false;
			s_NextDrag = false;
			s_NextDx = 0f;
			s_NextMousePosition = Vector3.zero;
			s_NextTouches.Clear();
			s_NextAxes.Clear();
			s_NextButtons.Clear();
			s_NextAcceleration = Vector3.zero;
			s_NextPresses.Clear();
			EndFrame();
			s_MousePosition = Vector3.zero;
			s_Axes = NewAxes();
			s_Buttons = new Dictionary<string, bool>();
			s_Acceleration = Vector3.zero;
		}

		internal static void BeginFrame()
		{
			s_Keys = new List<KeyCode>(s_NextKeys);
			s_Clicked = s_NextClick;
			s_Held = s_NextClick || s_NextDrag;
			s_MouseDx = s_NextDx;
			if (s_NextClick)
			{
				s_MousePosition = s_NextMousePosition;
			}
			s_Touches = s_NextTouches.ToArray();
			foreach (KeyValuePair<string, float> axis in s_NextAxes)
			{
				s_Axes[axis.Key] = axis.Value;
			}
			foreach (KeyValuePair<string, bool> button in s_NextButtons)
			{
				s_Buttons[button.Key] = button.Value;
			}
			s_Acceleration = s_NextAcceleration;
			GUILayout.s_Pressed = new List<string>(s_NextPresses);
			s_NextKeys.Clear();
			s_NextClick = false;
			s_NextDrag = false;
			s_NextDx = 0f;
			s_NextTouches.Clear();
			s_NextAxes.Clear();
			s_NextButtons.Clear();
			s_NextPresses.Clear();
		}

		internal static void EndFrame()
		{
			s_Keys.Clear();
			s_Clicked = false;
			s_Held = false;
			s_MouseDx = 0f;
			s_Touches = new Touch[0];
			s_AxesReset = false;
			GUILayout.s_Pressed.Clear();
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_Keys.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return s_Keys.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && s_Clicked;
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && s_Held;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && s_Clicked;
		}

		/// <summary>Where the last click was, in pixels from the bottom left.</summary>
		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		/// <summary>A defined axis; "Mouse X" is the drag's dx in this frame. An undefined axis throws ArgumentException.</summary>
		public static float GetAxis(string axisName)
		{
			if (!s_Axes.ContainsKey(axisName))
			{
				throw new ArgumentException("Input Axis " + axisName + " is not setup.\n To change the input settings use: Edit -> Project Settings -> Input");
			}
			if (s_AxesReset)
			{
				return 0f;
			}
			return axisName == MouseX ? s_MouseDx : s_Axes[axisName];
		}

		/// <summary>An undefined button throws ArgumentException.</summary>
		public static bool GetButton(string buttonName)
		{
			if (!s_Buttons.ContainsKey(buttonName))
			{
				throw new ArgumentException("Input Button " + buttonName + " is not setup.\n To change the input settings use: Edit -> Project Settings -> Input");
			}
			return !s_AxesReset && s_Buttons[buttonName];
		}

		/// <summary>A copy of this frame's touches.</summary>
		public static Touch[] touches
		{
			get { return (Touch[])s_Touches.Clone(); }
		}

		public static int touchCount
		{
			get { return s_Touches.Length; }
		}

		public static Vector3 acceleration
		{
			get { return s_Acceleration; }
		}

		/// <summary>Axes read 0 and buttons released for the rest of this frame.</summary>
		public static void ResetInputAxes()
		{
			s_AxesReset = true;
		}
	}
}
