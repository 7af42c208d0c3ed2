using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as a new start of the program does, on a PlayerPrefs file of the tests' own,
/// with the log captured; a test fails if a script threw.
/// </summary>
public abstract class Harness : IDisposable
{
	static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "river-runner-tests-" + Environment.ProcessId, "playerprefs.txt");
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter log = new StringWriter();
	static readonly Dictionary<FieldInfo, object> statics = new[] { typeof(Util), typeof(ApplicationModel), typeof(VirtualInput), typeof(FB) }
		.SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(field => !field.IsLiteral && !field.IsInitOnly).ToDictionary(field => field, field => field.GetValue(null));

	protected Harness()
	{
		Directory.CreateDirectory(Path.GetDirectoryName(prefsFile));
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		File.Delete(prefsFile);
		Console.SetOut(log);
		Restart(null);
	}

	/// <summary>A new start of the program: the game's statics as loaded, the saved prefs read again.</summary>
	protected static void Restart(string scene)
	{
		foreach (var pair in statics) pair.Key.SetValue(null, pair.Value);
		Engine.Reset();
		Scenes.Register();
		UnityEngine.Random.seed = 7;
		if (scene != null) Engine.LoadLevel(scene);
	}

	/// <summary>A new start straight into a run, with the tutorial on or off.</summary>
	protected static LevelGenerator StartGame(bool tutorial)
	{
		ApplicationModel.ShowTutorial = tutorial;
		Restart("game");
		Run("wait 0.1");
		return Get<LevelGenerator>("Level");
	}

	protected static void Run(params string[] commands) { foreach (var command in commands) Commands.Run(command); }

	protected static GameObject Find(string name) { return Engine.Find(name); }

	protected static T Get<T>(string name) where T : Component { return Engine.Find(name).GetComponent<T>(); }

	protected static string Show(string name) { return Commands.Describe(Engine.Find(name)); }

	protected static object Field(object target, string name) { return Scenes.FindField(target.GetType(), name).GetValue(target); }

	protected static void SetField(object target, string name, object value) { Scenes.FindField(target.GetType(), name).SetValue(target, value); }

	public void Dispose()
	{
		Console.SetOut(console);
		if (log.ToString().Contains("Exception:")) Console.WriteLine(log);
		Assert.DoesNotContain("Exception:", log.ToString());
	}
}
