// The start: does Unity's part for this game (loads Splash, runs the frame loop, plays the player's input from standard input).
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.RegisterAll();
		Engine.LoadLevel("Splash");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string s = Commands.Do(line);
			if (s.Length > 0) Console.WriteLine(s);
		}
	}
}
