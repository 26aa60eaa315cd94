// The start: the host's part. It registers the build's scenes, loads the main menu, runs the
// commands read from standard input, one a line, and prints what the screen shows. X and Y are
// screen pixels from the top-left, as the GUI draws.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	static HashSet<int> held = new HashSet<int>();

	public static void Main()
	{
		// Fixed culture so positions and times print with a dot as the decimal mark on any
		// machine; F already parses that way.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.output = Console.WriteLine;
		Scenes.Register();
		Engine.Load(0);
		string line;
		// ReadLine gives null at the end of input, which ends the run.
		while((line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are skipped and not echoed.
			if(w.Length == 0 || w[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + line.Trim());
			// A missing word, a bad number, or an unknown command or key name prints the usage and
			// the run goes on; any other exception ends it.
			try
			{
				Run(w);
			}
			catch(Exception e) when(e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("usage: frames N | tap X Y | down ID X Y | move ID X Y | up ID | key NAME | axis NAME VALUE | show | where NAME");
			}
		}
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Run(string[] w)
	{
		switch(w[0])
		{
			case "frames":
				Engine.Steps(int.Parse(w[1]));
				break;
			case "tap":
				// The lowest id from 0 to 99 not held by a down, so a tap never lifts a held
				// finger.
				int id = Enumerable.Range(0, 100).First(i => !held.Contains(i));
				Input.Down(id, F(w[1]), F(w[2]));
				// Without this step the finger would be lifted before any frame saw it, and its
				// only touch would read Ended, never Began.
				Engine.Step();
				Input.Up(id);
				Engine.Step();
				break;
			case "down":
				held.Add(int.Parse(w[1]));
				Input.Down(int.Parse(w[1]), F(w[2]), F(w[3]));
				Engine.Step();
				break;
			case "move":
				Input.Move(int.Parse(w[1]), F(w[2]), F(w[3]));
				Engine.Step();
				break;
			case "up":
				held.Remove(int.Parse(w[1]));
				Input.Up(int.Parse(w[1]));
				Engine.Step();
				break;
			case "key":
				Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				Engine.Step();
				break;
			case "axis":
				// No frame is run; scripts read the value from the next frame on.
				Input.SetAxis(w[1], F(w[2]));
				break;
			case "show":
				Show();
				break;
			case "where":
				GameObject g = GameObject.Find(w[1]);
				Console.WriteLine(g ? w[1] + " at " + g.transform.position + " turned " + g.transform.eulerAngles : "no object " + w[1]);
				break;
			default:
				throw new ArgumentException(w[0]);
		}
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName + ", time " + Time.time.ToString("F2"));
		foreach(GUI.Drawn d in GUI.drawn)
			Console.WriteLine("  " + d);
		foreach(GameObject g in Engine.Live())
		{
			GUITexture texture = g.GetComponent<GUITexture>();
			if(texture && texture.enabled)
			{
				Rect r = texture.screenRect;
				// screenRect counts y from the bottom; it is flipped to the top-left pixels the
				// commands use, so on a 480-high screen a rect at y 10, 50 high, prints at y 420.
				Console.WriteLine("  GUITexture " + g.name + " " + new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height));
			}
			GUIText text = g.GetComponent<GUIText>();
			if(text && text.enabled)
				Console.WriteLine("  GUIText " + g.name + " \"" + text.text + "\"");
		}
	}
}
