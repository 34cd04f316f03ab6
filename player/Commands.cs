// The player's typed commands, each stepping the frames its input needs at 30 frames a second.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using Host = UnityEngine.Player;

namespace GamePlayer
{
	public static class Commands
	{
		public const float Frame = 1f / 30f;
		const int DragFrames = 10;

		public static string Run(string line)
		{
			string[] p = line.Split(new[] { ' ' }, 2);
			string[] a = p.Length > 1 ? p[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
			switch (p[0])
			{
				case "click": Click(F(a[0]), F(a[1])); return "";
				case "drag": Drag(F(a[0]), F(a[1]), F(a[2]), F(a[3]), a.Length > 4 ? F(a[4]) : 0); return "";
				case "type": Type(p.Length > 1 ? p[1] : ""); return "";
				case "scroll": Scroll(F(a[0])); return "";
				case "tilt": Tilt(F(a[0]), F(a[1]), F(a[2])); return "";
				case "wait": Wait(F(a[0])); return "";
				case "show": return Show();
				default: throw new FormatException();
			}
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		public static void Step(int frames)
		{
			for (int i = 0; i < frames; i++) Host.Step(Frame);
		}

		public static void Wait(float seconds) { Step(Mathf.RoundToInt(seconds / Frame)); }

		// A press in one frame and the release in the next.
		public static void Click(float x, float y)
		{
			Host.SetMouse(x, y);
			Host.SetButton(0, true);
			Step(1);
			Host.SetButton(0, false);
			Step(1);
		}

		// A press (held still for hold seconds, as a tray icon wants), a move over several frames with the button
		// held, a rest at the end point (the game reads what is under the pointer a frame late) and the release.
		public static void Drag(float x1, float y1, float x2, float y2, float hold = 0)
		{
			Host.SetMouse(x1, y1);
			Host.SetButton(0, true);
			Step(1);
			Wait(hold);
			for (int i = 1; i <= DragFrames; i++)
			{
				Host.SetMouse(x1 + (x2 - x1) * i / DragFrames, y1 + (y2 - y1) * i / DragFrames);
				Step(1);
			}
			Step(1);
			Host.SetButton(0, false);
			Step(1);
		}

		public static void Type(string text)
		{
			Host.TypeText(text.Replace("\\b", "\b").Replace("\\n", "\n"));
			Step(1);
		}

		public static void Scroll(float amount)
		{
			Host.Scroll(amount);
			Step(1);
		}

		public static void Tilt(float x, float y, float z)
		{
			Host.SetGyro(Quaternion.Euler(x, y, z));
			Step(1);
		}

		// The scene's name and every active object that shows something: its name, screen position and text.
		public static string Show()
		{
			var sb = new StringBuilder();
			sb.Append("Scene ").Append(Host.SceneName(Application.loadedLevel));
			if (Host.LoadedScenes.Count > 0) sb.Append(" (last built: ").Append(Host.LoadedScenes.Last()).Append(')');
			sb.Append('\n');
			foreach (var go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				var renderer = go.GetComponent<Renderer>();
				var mesh = go.GetComponent<TextMesh>();
				var gui = go.GetComponent<GUIText>();
				string text = mesh != null ? mesh.text : gui != null && gui.enabled ? gui.text : null;
				if ((renderer == null || !renderer.enabled) && string.IsNullOrEmpty(text)) continue;
				Vector3 s = ScreenPosition(go.transform);
				sb.AppendFormat(CultureInfo.InvariantCulture, "  {0} at ({1:0}, {2:0})", go.name, s.x, s.y);
				if (!string.IsNullOrEmpty(text)) sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
				var force = go.GetComponent<ConstantForce>();
				if (force != null) sb.AppendFormat(CultureInfo.InvariantCulture, " force ({0:0}, {1:0}, {2:0})", force.force.x, force.force.y, force.force.z);
				sb.Append('\n');
			}
			return sb.ToString();
		}

		// Where an object shows on the screen, and a click reaches it: through the camera it hangs under (the GUI camera's
		// HUD), or, on layer 1 (which the game gives what its GUI camera shows, as endScreenControl does the last
		// monster), through the camera that is not the main one; else the main one. A GUIText is placed in fractions of
		// the screen.
		public static Vector3 ScreenPosition(Transform t)
		{
			if (t.GetComponent<GUIText>() != null) return new Vector3(t.position.x * Screen.width, t.position.y * Screen.height, 0);
			for (Transform p = t; p != null; p = p.parent)
			{
				var cam = p.GetComponent<Camera>();
				if (cam != null) return cam.WorldToScreenPoint(t.position);
			}
			if (t.gameObject.layer == 1)
				foreach (var go in Host.SceneObjects())
				{
					var cam = go.GetComponent<Camera>();
					if (cam != null && cam != Camera.main && go.activeInHierarchy) return cam.WorldToScreenPoint(t.position);
				}
			return ScreenPosition(t.position);
		}

		public static Vector3 ScreenPosition(Vector3 world)
		{
			Camera cam = Camera.main;
			foreach (var go in Host.SceneObjects())
				if (cam == null && go.activeInHierarchy) cam = go.GetComponent<Camera>();
			return cam != null ? cam.WorldToScreenPoint(world) : world;
		}
	}
}
