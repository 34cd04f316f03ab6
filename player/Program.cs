// The start: the stand-in for the Unity player. It registers a builder for each scene the game loads by
// name, loads MainMenu, and steps 30 frames a second while it reads typed commands (see README.md).
using System;
using UnityEngine;

namespace GamePlayer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Scenes.RegisterAll();
			UnityEngine.Player.LoadScene("MainMenu");
			Console.WriteLine("Scene MainMenu. Commands: click X Y, drag X1 Y1 X2 Y2 [HOLD], type TEXT, scroll AMOUNT, tilt X Y Z, wait SECONDS, show, quit");
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line == "quit") break;
				if (line.Length == 0 || line.StartsWith("#")) continue;
				try { Console.Write(Commands.Run(line)); }
				catch (FormatException) { Console.WriteLine("? " + line); }
				catch (IndexOutOfRangeException) { Console.WriteLine("? " + line); }
			}
			PlayerPrefs.Save();	// Unity writes PlayerPrefs to disk when the application quits
			return 0;
		}
	}
}
