// Host entry: boots the game and feeds it the commands read from stdin, one a line.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Game.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Commands.Run(line);
			if (Commands.Quitted || EngineHost.QuitRequested) break;
		}
		if (!Commands.Quitted) EngineHost.Quit();
	}
}
