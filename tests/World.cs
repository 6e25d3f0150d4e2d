using System;
using System.Collections.Generic;
using System.Globalization;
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
		var thrown = Engine.Lines.FirstOrDefault(l => l.Contains("Exception: "));
		if (Directory.Exists(prefs))
			Directory.Delete(prefs, true);
		Assert.Null(thrown);
	}

	/// <summary>Loads a scene from the player's table, as the player does at its start.</summary>
	protected static void Load(string scene)
	{
		Scenes.Register();
		Engine.Load(scene);
	}

	/// <summary>Player commands, one a line: wait, send, drag, click, key, show.</summary>
	protected static void Run(params string[] lines)
	{
		foreach (var line in lines)
			Commands.Run(line);
	}

	protected static List<Character> Customers { get { return GameManager.Instance.characterArr; } }
	protected static Transform Order(Character c) { return c.newCharacter.transform.GetChild(2); }

	/// <summary>Drags the stock item of that name onto the customer's order item.</summary>
	protected static void Serve(Character c, string item)
	{
		var p = Order(c).FindChild(item).position;
		Run(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {2}", item, p.x, p.y));
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>The object of that name, active or not, as the player's commands look it up.</summary>
	protected static GameObject Named(string name) { return Commands.Named(name); }
	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.Equal(expected.x, actual.x, 3);
		Assert.Equal(expected.y, actual.y, 3);
		Assert.Equal(expected.z, actual.z, 3);
	}
	protected static string Scene { get { return Application.loadedLevelName; } }
	protected static string SpriteOf(string name) { return Find(name).GetComponent<tk2dSprite>().spriteName; }
	protected static string TextOf(string name) { return Find(name).GetComponent<tk2dTextMesh>().text; }

	protected static bool Printed(string text) { return Engine.Lines.Any(l => l.Contains(text)); }
}
