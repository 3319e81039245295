// Test helper: loads the example's scenes and drives the same frames through the host's
// commands, with PlayerPrefs in a file of the tests' own and the printed lines kept.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base for scene tests: each test object rebuilds the shared static engine state in its
/// constructor, and its helpers find scene objects by name through Engine.Named.
/// </summary>
public abstract class Play
{
	protected readonly StringWriter Out = new StringWriter();

	protected Play()
	{
		// Redirecting the console first means every line printed afterwards, such as the ad
		// stub's, lands in Out for Printed and Count.
		Console.SetOut(Out);
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "tests-playerprefs.txt");
		// Deleting the file before Load makes each test start with no saved prefs, so Pref reports
		// -1 for any key not set since.
		File.Delete(PlayerPrefs.path);
		PlayerPrefs.Load();
		Screen.currentResolution = new Resolution { width = 800, height = 480 };
		Input.acceleration = new Vector3(0, 0, 0);
		Input.keys.Clear();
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
	/// <summary>
	/// IEEERemainder folds the difference into -180..180, so expected 359.8 and actual -0.1 differ
	/// by 0.1 and pass.
	/// </summary>
	protected static void Angle(float expected, float actual) { Near(0, (float)Math.IEEERemainder(actual - expected, 360), 0.5f); }
	protected static float Yaw(string name) { return Get(name).transform.eulerAngles.y; }
	protected static bool[] Shown(string name, int n) { return Enumerable.Range(0, n).Select(i => Get<GUITexture>(name + i).enabled).ToArray(); }
	protected string Printed { get { return Out.ToString(); } }
	/// <summary>
	/// Trim also strips the '\r' of Windows line ends before the exact comparison.
	/// </summary>
	protected int Count(string line) { return Printed.Split('\n').Count(l => l.Trim() == line); }

	// The real flow into a stage: select its tile, then press the start button.
	protected void Playing(int stage = 1)
	{
		// SelectStage opens every tile up to this saved maximum, so the chosen stage's tile is set
		// up as open.
		Prefs(("CurrentMaxStageIndex", stage));
		Start("SelectionList", "tap Tile" + stage, "tap BtnStartGame");
	}
}
