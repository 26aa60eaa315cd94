using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine, the example's scenes and no saved values.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Scenes.Register();
		LevelManager.selectedVehicleIndex = 0;
	}

	/// <summary>No script may fail nor send a message that nothing receives.</summary>
	public void Dispose()
	{
		Assert.DoesNotContain(Engine.log, l => l.StartsWith("Error"));
	}

	/// <summary>Loads a scene as the program does and runs its first frame.</summary>
	protected static void Load(int scene)
	{
		Engine.Load(scene);
		Engine.Step();
	}

	protected static void Tap(float x, float y)
	{
		Input.Down(9, x, y);
		Engine.Step();
		Input.Up(9);
		Engine.Step();
	}

	protected static void Key(KeyCode key)
	{
		Input.Press(key);
		Engine.Step();
	}

	protected static bool Logged(string text) { return Engine.log.Any(l => l.Contains(text)); }

	protected static GUI.Drawn Drawn(string skin, string text = null)
	{
		return GUI.drawn.FirstOrDefault(d => d.skin == skin && (text == null || d.text == text));
	}

	protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>A script's private state, where the job leaves no other trace.</summary>
	protected static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
	}
}
