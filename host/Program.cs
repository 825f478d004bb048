// The example that does Unity's part: builds the scenes, runs frames and reads the player's
// actions from standard input, one a line (README lists them).
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		Launcher.Start(args.Length > 0 ? args : new[] { SceneNames.Init });
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Actions.Do(line);
		}
		if (Application.quitRequested) Console.WriteLine("The application quit.");
	}
}
