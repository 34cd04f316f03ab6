// Stand-in for Unity's engine (Input, Touch, Gyroscope), written for this project: the host sets the state.
using System;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
		public Vector2 position { get; private set; }
		public TouchPhase phase { get; private set; }
	}

	public class Gyroscope
	{
		public Quaternion attitude { get; internal set; }
	}

	public static class Input
	{
		internal static readonly bool[] buttons = new bool[3];
		static readonly bool[] previous = new bool[3];
		internal static float scroll;

		public static Vector3 mousePosition { get; internal set; }
		public static string inputString { get; internal set; }
		public static Touch[] touches { get; internal set; }
		public static Gyroscope gyro { get; private set; }

		static Input() { Reset(); }

		internal static void Reset()
		{
			Array.Clear(buttons, 0, 3);
			Array.Clear(previous, 0, 3);
			scroll = 0;
			mousePosition = Vector3.zero;
			inputString = "";
			touches = new Touch[0];
			gyro = new Gyroscope { attitude = Quaternion.identity };
		}

		internal static void EndFrame()
		{
			Array.Copy(buttons, previous, 3);
			inputString = "";
			scroll = 0;
		}

		public static bool GetMouseButton(int button) { return buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return buttons[button] && !previous[button]; }
		public static bool GetMouseButtonUp(int button) { return !buttons[button] && previous[button]; }

		/// <summary>
		/// Only Fire1 exists, bound to mouse button 0 alone; Unity's default input settings bind it
		/// to a key as well.
		/// </summary>
		static int Button(string name)
		{
			if (name == "Fire1") return 0;
			throw new ArgumentException("Input Button " + name + " is not setup.");
		}

		public static bool GetButton(string name) { return GetMouseButton(Button(name)); }
		public static bool GetButtonDown(string name) { return GetMouseButtonDown(Button(name)); }
		public static bool GetButtonUp(string name) { return GetMouseButtonUp(Button(name)); }

		/// <summary>
		/// Only Mouse ScrollWheel exists and other names throw, where Unity's defaults also define
		/// axes such as Horizontal and Vertical.
		/// </summary>
		public static float GetAxis(string name)
		{
			if (name == "Mouse ScrollWheel") return scroll;
			throw new ArgumentException("Input Axis " + name + " is not setup.");
		}
	}
}
