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
