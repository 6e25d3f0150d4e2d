using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine for each test, as a fresh start of the game: its own prefs folder, a seeded
/// Random, and the game's own singletons cleared.
/// </summary>
public abstract class World : IDisposable
{
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected World()
	{
		foreach (var type in new[] { typeof(GameManager), typeof(AdsHandler), typeof(FSCMainScript) })
			type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Engine.Reset(prefs, 7);
	}

	public virtual void Dispose()
	{
		if (Directory.Exists(prefs))
			Directory.Delete(prefs, true);
	}

	protected static bool Printed(string text) { return Engine.Lines.Any(l => l.Contains(text)); }
}
