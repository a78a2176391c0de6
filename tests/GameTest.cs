/*
 * A base class for the game tests: each test gets a freshly reset engine whose output lines
 * collect in a list. Disposal resets the engine again, sends output back to the console and zeroes
 * the static game fields. Because this state is static and shared, parallel test runs are switched
 * off. The helpers wrap the host's level start and command runner and query GUI calls and live
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example host's levels with its commands, and leaves no state behind.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> output = new List<string>();

	protected GameTest()
	{
		Engine.Reset();
		// Captures the output so tests can search it and count lines in it.
		Engine.Out = output.Add;
	}

	public void Dispose()
	{
		Engine.Reset();
		Engine.Out = Console.WriteLine;
		GameManager.GAME_QUIT = false;
		buscontrol.Levelcount = 0;
		CarPositionScript3.position = 0;
	}

	protected static void Start(string level, string finish = "LevelEndScript") => Host.Start(level, finish);

	protected static void Run(params string[] commands)
	{
		foreach (var command in commands)
			Host.Command(command);
	}

	protected static bool Shows(string texture) => GUI.Calls.Any(c => c.texture?.name == texture);

	protected static string[] Texts => GUI.Calls.Select(c => c.text).ToArray();

	/// <summary>
	/// Takes the first live object with that name.
	/// </summary>
	protected static T Get<T>(string name) where T : Component => Engine.Live.First(g => g.name == name).GetComponent<T>();

	/// <summary>
	/// Counts only whole lines that match exactly.
	/// </summary>
	protected int Count(string line) => output.Count(l => l == line);
}
