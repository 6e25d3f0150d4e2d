using System;
using UnityEngine;

/// <summary>
/// dotnet run --project player -- [Scene]: loads the scene (default: the first in the build order)
/// and reads commands from standard input, one a line, until quit, Application.Quit or the end of input.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Engine.Reset();
		Scenes.Register();
		Engine.Load(args.Length > 0 ? args[0] : null);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Commands.Run(line);
	}
}
