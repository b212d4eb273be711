/*
 * Starts the game for each test on its own data folder, with every static field put back to its
 * launch value, then loads Splash. Do feeds text commands through Commands and fails on any error
 * reply or error output. Start must come first, because it installs the Errors writer that Do
 * checks. Out wraps Do to also return what was printed to the console, and Get and Text look up
 * active objects by name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as example/ does, on a fresh data folder, with every static of the game and of the stand-ins
// outside the engine as at launch; then plays the player's input through example's Commands.
public static class Game
{
	/// <summary>
	/// Set on the first Start, so Scenes.RegisterAll runs only once per test process.
	/// </summary>
	static bool registered;
	/// <summary>
	/// Replaced on each Start; Do fails if anything at all was written to it.
	/// </summary>
	public static StringWriter Errors;

	public static void Start(bool tutorialDone = false, string dir = null)
	{
		// With no folder given, each start gets a unique temp path, so no test sees another test's
		// saves.
		dir = dir ?? Path.Combine(Path.GetTempPath(), "goat-tests", Guid.NewGuid().ToString("N"));
		// Set before the engine reset, the static resets and the level load, so all of them run
		// with this folder.
		System.Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
		Engine.Reset();
		Console.SetError(Errors = new StringWriter());
		// Open generic types are skipped because their static fields cannot be set, nor their
		// initialiser called, without type arguments.
		foreach (Type t in typeof(GoatControls).Assembly.GetTypes().Concat(typeof(EventDelegate).Assembly.GetTypes()))
			if (t.Namespace != "UnityEngine" && !t.ContainsGenericParameters) ResetStatics(t);
		if (!registered) { Scenes.RegisterAll(); registered = true; }
		// The tutorial flag is saved before Splash loads, so the game starts past the tutorial.
		if (tutorialDone) { PlayerPrefs.SetInt("TUTORIAL", 1); PlayerPrefs.Save(); }
		Engine.LoadLevel("Splash");
		Engine.RunSeconds(3);
	}

	static void ResetStatics(Type t)
	{
		// Every writable static goes to zero or null. Constants and readonly fields are left
		// alone, and the type initialiser below then restores the declared values.
		foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		if (t.TypeInitializer == null) return;
		// A dynamic method tied to the type's module, with visibility checks skipped, emits a
		// plain call to the static constructor so that its field initialisers run again.
		DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
		ILGenerator il = init.GetILGenerator();
		il.Emit(OpCodes.Call, t.TypeInitializer);
		il.Emit(OpCodes.Ret);
		init.Invoke(null, null);
	}

	public static string Do(params string[] lines)
	{
		string output = "";
		// Replies are joined with newlines, so tests can match blocks that span several lines.
		foreach (string line in lines) output += Commands.Do(line) + "\n";
		// Either an "error in" reply or any text on standard error fails the test, and the error
		// text becomes the failure message.
		Assert.DoesNotContain("error in", output);
		Assert.True(Errors.ToString() == "", Errors.ToString());
		return output;
	}

	// the player's input, with what the game printed meanwhile
	public static string Out(params string[] lines)
	{
		TextWriter o = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		// Console output is restored even if Do throws; the captured text comes after Do's
		// replies.
		try { return Do(lines) + w; } finally { Console.SetOut(o); }
	}

	public static T Get<T>(string name) where T : Component
	{
		GameObject go = Commands.Find(name);
		Assert.True(go != null, name + " is not active");
		return go.GetComponent<T>();
	}

	public static string Text(string name)
	{
		return Get<UILabel>(name).text;
	}
}
