// The host's part: builds the named scene (Logo when none is named) and turns the player's
// commands, read one a line from standard input, into input and frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Main(string[] args)
	{
		// Current and new threads use the invariant culture, so int.Parse in the screen command
		// and any number turned into text without a named culture use a dot, whatever the
		// machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		// The first scene goes through Do, so it also gets its first frame, where Start runs on
		// the new scripts.
		Do("load " + (args.Length > 0 ? args[0] : "Logo"));
		string line;
		// Stops at the end of input, or once a script has asked to quit.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#"))
				continue;
			// A bad command prints the error and the next line is still read. Bad commands include
			// an unknown word, a missing argument or a number that does not parse.
			try
			{
				Do(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e);
			}
		}
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Frames(float seconds)
	{
		// Time is counted in frames of Time.deltaTime each, so wait 1 runs 50 frames, and zero or
		// less runs none.
		for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !Engine.quit; i--)
			Engine.Frame();
	}

	static GameObject Named(string name) { return Engine.Named(name) ?? throw new ArgumentException("no object " + name); }

	/// <summary>
	/// Pixel centre of an object's GUITexture, by the same sum as HitTest. For PlayBtn at 0.35, 0.1
	/// with a 240x80 inset on 800x480, this gives (280 + 120, 48 + 40) = (400, 88).
	/// </summary>
	static Vector3 Centre(string name)
	{
		GUITexture g = Named(name).GetComponent<GUITexture>();
		Vector3 p = g.transform.position;
		return new Vector3(p.x * Screen.currentResolution.width + g.pixelInset.x + g.pixelInset.width / 2,
			p.y * Screen.currentResolution.height + g.pixelInset.y + g.pixelInset.height / 2);
	}

	// Touches at a point for one frame, keeps it held for the given time, then releases it at
	// the end point on the next frame.
	static void Touch(Vector3 from, float seconds, Vector3 to)
	{
		Input.mousePosition = from;
		Input.down = Input.held = true;
		Engine.Frame();
		// Down is cleared after one frame, so GetMouseButtonDown is true only on the press frame,
		// while held stays true until release.
		Input.down = false;
		Frames(seconds);
		Input.mousePosition = to;
		Input.held = false;
		Input.up = true;
		Engine.Frame();
		Input.up = false;
	}

	public static void Do(string line)
	{
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (a[0])
		{
			case "wait":
				Frames(F(a[1]));
				break;
			case "tap":
				// Two numbers give a pixel point; one word names an object, which is tapped at its
				// centre.
				Vector3 at = a.Length > 2 ? new Vector3(F(a[1]), F(a[2])) : Centre(a[1]);
				Touch(at, 0, at);
				break;
			case "hold":
				Touch(Centre(a[1]), F(a[2]), Centre(a[1]));
				break;
			case "swipe":
				Touch(new Vector3(F(a[1]), F(a[2])), 0, new Vector3(F(a[3]), F(a[4])));
				break;
			case "key":
				KeyCode key = Enum.Parse<KeyCode>(a[1]);
				Input.keys.Add(key);
				Frames(F(a[2]));
				Input.keys.Remove(key);
				break;
			case "tilt":
				Input.acceleration = new Vector3(F(a[1]), F(a[2]), F(a[3]));
				break;
			case "enter":
			case "stay":
			case "exit":
			case "hit":
				// The other object, GreenBean by default, must exist even for hit, which does not
				// pass it on. A word such as stay becomes OnTriggerStay by upper-casing its first
				// letter.
				Collider by = Named(a.Length > 2 ? a[2] : "GreenBean").GetComponent<Collider>();
				if (a[0] == "hit")
					Named(a[1]).SendMessage("OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver);
				else
					Named(a[1]).SendMessage("OnTrigger" + char.ToUpper(a[0][0]) + a[0].Substring(1), by, SendMessageOptions.DontRequireReceiver);
				Engine.Frame();
				break;
			case "move":
				Named(a[1]).transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4]));
				break;
			case "send":
				// The optional number is passed as a float; Engine.Call converts it to the
				// method's parameter type.
				Named(a[1]).SendMessage(a[2], a.Length > 3 ? F(a[3]) : null, SendMessageOptions.DontRequireReceiver);
				Engine.Frame();
				break;
			case "screen":
				Screen.currentResolution = new Resolution { width = int.Parse(a[1]), height = int.Parse(a[2]) };
				break;
			case "load":
				// An unknown scene leaves the old objects in place. The frame after a load runs
				// Start on the new ones.
				Engine.Load(a[1]);
				Engine.Frame();
				break;
			case "show":
				Show(Named(a[1]));
				break;
			case "prefs":
				foreach (var kv in PlayerPrefs.all)
					Console.WriteLine(kv.Key + " " + kv.Value);
				break;
			default:
				throw new ArgumentException("unknown command " + a[0]);
		}
	}

	static void Show(GameObject o)
	{
		Console.WriteLine(o.name + " at " + o.transform.position + " rotation " + o.transform.eulerAngles + " active " + o.activeInHierarchy);
		foreach (Component c in o.components.Where(c => !(c is Transform)))
			Console.WriteLine("  " + c.GetType().Name + " enabled " + c.enabled + " " + c switch
			{
				GUITexture g => $"texture {g.texture} rect {g.pixelInset.x} {g.pixelInset.y} {g.pixelInset.width} {g.pixelInset.height}",
				GUIText t => "text " + t.text,
				Renderer r => $"material {r.material} colour {r.material.color} offset {r.material.offset} texture {r.material.mainTexture}",
				Rigidbody b => $"velocity {b.velocity} mass {b.mass} kinematic {b.isKinematic} sleeping {b.sleeping}",
				AudioSource s => $"clip {s.clip} playing {s.isPlaying}",
				Animation n => $"clip {n.clip} playing {n.isPlaying}",
				ParticleSystem p => "colour " + p.startColor,
				_ => ""
			});
	}
}
