using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's room anew, with no saved progress, in English.
public abstract class Game
{
	/// <summary>
	/// LANG is set before Room.Start because the language is read when the room starts (see the
	/// Japanese links test).
	/// </summary>
	protected Game () {
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Room.Start();
	}

	// Quits and starts again, with these keys saved as 1.
	protected static void Restart (params string[] saved) {
		Engine.Reset();
		// Keys are saved before Room.Start so the new start loads them.
		foreach (var key in saved) PlayerPrefs.SetInt(key, 1);
		Room.Start();
	}

	protected static string Play (params string[] commands) {
		foreach (var c in commands) Room.Command(c);
		return Room.Screen();
	}

	protected static string Output (Action a) {
		var old = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		// Console.Out is restored even when the action throws.
		try { a(); } finally { Console.SetOut(old); }
		return w.ToString();
	}
}
