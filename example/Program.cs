using System;
using UnityEngine;

/// <summary>
/// The host: registers the scenes, loads the main menu and runs the commands typed on standard input.
/// PlayerPrefs are kept in playerprefs.txt in the working directory.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.LoadNow("MainMenu");
		string line;
		while ((line = Console.ReadLine()) != null) Host.Run(line);
	}
}
