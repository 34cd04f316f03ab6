// Each test starts from nothing: no scene, empty PlayerPrefs in a temporary file, the game's statics as at
// start-up, and the player's scene builders registered. Tests run one at a time.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using GamePlayer;
using UnityEngine;
using Xunit;
using Host = UnityEngine.Player;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	public abstract class GameTest
	{
		protected GameTest()
		{
			// The file is per process and deleted first, so every test starts with empty
			// PlayerPrefs. File.Delete does not throw when the file is absent.
			string prefs = Path.Combine(Path.GetTempPath(), "castle-defense-tests-" + Environment.ProcessId + ".txt");
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
			File.Delete(prefs);
			// Statics are reset before Host.Reset and the builders, so the new scenes read
			// start-up values.
			ResetStatics();
			Host.Reset();
			Scenes.RegisterAll();
		}

		// The game's static fields as they were before any test ran; each test puts them back (arrays and lists copied).
		static readonly (FieldInfo field, object value)[] initial = typeof(GUIControl).Assembly.GetTypes()
			.Where(t => !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly)
			.Select(f => (f, Copy(f.GetValue(null))))
			.ToArray();

		/// <summary>
		/// Arrays and generic lists are copied shallowly, so a test's edits to their items do not
		/// carry into the next test. Any other reference is shared as is.
		/// </summary>
		static object Copy(object value)
		{
			if (value is Array) return ((Array)value).Clone();
			if (value is System.Collections.IList && value.GetType().IsGenericType)
				return Activator.CreateInstance(value.GetType(), value);
			if (value is System.Collections.CollectionBase)
			{
				// UnityScript's Array (MonsterPosition's monster lists): a new list with the same items.
				var list = (System.Collections.IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (System.Collections.IList)value) list.Add(item);
				return list;
			}
			return value;
		}

		/// <summary>
		/// Consts and readonly fields are left out of the snapshot, so they are never written back.
		/// </summary>
		static void ResetStatics()
		{
			foreach (var (field, value) in initial) field.SetValue(null, Copy(value));
		}

		// A kingdom level as LevelSelect and LoadingScreen leave it: the level to play and its kingdom's scene (levels
		// 1-10 Kingdom1 ... 41-50 Kingdom5, 51 KingdomFinal), the highest level reached (which decides the tutorials,
		// banners and orbs the level starts with), the scene loaded. The caller waits the frames it needs.
		protected static void LoadKingdomLevel(int level, int highest)
		{
			GUIControl.levelToLoad = level;
			GUIControl.highestLevelLoaded = highest;
			// For example, level 23 gives (22 / 10) + 1 = 3, Kingdom3; level 50 gives Kingdom5;
			// level 51 gives KingdomFinal.
			GUIControl.sceneToLoad = level > 50 ? "KingdomFinal" : "Kingdom" + ((level - 1) / 10 + 1);
			Host.LoadScene(GUIControl.sceneToLoad);
		}

		// Where `show` prints the active object of that name (the nth of them): where a player clicks or drags it.
		protected static Vector2 ShownAt(string name, int nth = 0)
		{
			// Matches only lines with two spaces, the exact name, and integer coordinates "at (x,
			// y)".
			var found = Regex.Matches(Commands.Show(), "^  " + Regex.Escape(name) + @" at \((-?\d+), (-?\d+)\)", RegexOptions.Multiline);
			Assert.True(found.Count > nth, name + " is not shown");
			return new Vector2(int.Parse(found[nth].Groups[1].Value), int.Parse(found[nth].Groups[2].Value));
		}

		protected static void Tap(string name, int nth = 0)
		{
			Vector2 at = ShownAt(name, nth);
			Commands.Click(at.x, at.y);
		}

		protected static void NoErrors()
		{
			// The failure message lists every error the player logged.
			Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
		}
	}
}
