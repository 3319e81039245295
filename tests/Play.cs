// Test helper: loads the example's scenes and drives the same frames through the host's
// commands, with PlayerPrefs in a file of the tests' own and the printed lines kept.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	protected readonly StringWriter Out = new StringWriter();

	protected Play()
	{
		Console.SetOut(Out);
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "tests-playerprefs.txt");
		File.Delete(PlayerPrefs.path);
		PlayerPrefs.Load();
		Screen.currentResolution = new Resolution { width = 800, height = 480 };
		Input.acceleration = new Vector3(0, 0, 0);
		Engine.quit = false;
		Scenes.Register();
	}

	protected void Start(string scene, params string[] commands)
	{
		Do("load " + scene);
		Do(commands);
	}

	protected void Do(params string[] commands)
	{
		foreach (string c in commands)
			Host.Do(c);
	}

	protected static GameObject Get(string name) { return Engine.Named(name); }
	protected static T Get<T>(string name) where T : Component { return Engine.Named(name).GetComponent<T>(); }
	protected static Vector3 Pos(string name) { return Get(name).transform.position; }
	protected static void Prefs(params (string, int)[] prefs) { foreach (var (k, v) in prefs) PlayerPrefs.SetInt(k, v); }
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }
	protected static string Texture(string name) { return Get<GUITexture>(name).texture?.name; }
	protected static void Near(float expected, float actual, float within = 0.01f) { Assert.InRange(actual, expected - within, expected + within); }
	protected string Printed { get { return Out.ToString(); } }
}
