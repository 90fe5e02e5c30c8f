/*
 * Main runs Start once, then hands each line of standard input to Command until the input ends or
 * Host.quit is set. Start registers the scene builders, asks for the splash level and steps one
 * frame, and in that frame Host builds the level and wakes its scripts. Command acts through
 * Host's mouse and key feed or finds objects by name, then steps one frame. The scripts therefore
 * see the input in that frame's Update, before Host clears it.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

// Plays the game on the engine stand-in: opens the splash, then takes typed commands, one a line, until the input ends or the game quits.
public static class Player
{
	const float frame = 1 / 60f;
	const string usage = "commands: wait S | press | release | key NAME | click NAME | send OBJECT METHOD [ARG] | show";

	public static void Main ()
	{
		Start ();
		string line;
		while (!Host.quit && (line = Console.ReadLine ()) != null) Command (line);
	}

	public static void Start ()
	{
		Scenes.Register ();
		Application.LoadLevel ("splashScreen");
		Host.Step (frame);
	}

	public static void Command (string line)
	{
		// The split stops at four parts, so the send argument keeps its spaces: "send A B hi
		// there" gives the argument "hi there".
		string[] words = line.Split (new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : "";
		float seconds;
		KeyCode key;
		if (verb == "wait" && words.Length == 2 && float.TryParse (words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			// The time is rounded to whole frames: wait 1 steps 60 frames, wait 0.01 steps one
			// (0.6 rounds to 1) and wait 0.005 steps none. The loop stops early once the game
			// quits.
			for (int i = (int)Math.Round (seconds / frame); i > 0 && !Host.quit; i--) Host.Step (frame);
			return;
		}
		if (verb == "press" && words.Length == 1) Host.Press ();
		else if (verb == "release" && words.Length == 1) Host.Release ();
		else if (verb == "key" && words.Length == 2 && Enum.TryParse (words[1], out key)) Host.Key (key);
		else if (verb == "click" && words.Length == 2) Click (words[1]);
		else if (verb == "send" && words.Length >= 3) Send (words[1], words[2], words.Length == 4 ? words[3] : "");
		else if (verb == "show" && words.Length == 1) {
			// Show only reads the world, so no frame passes.
			Show ();
			return;
		} else {
			// A wrong verb, a wrong word count, an unparsable number or an unknown key name prints
			// the usage and steps no frame.
			Console.WriteLine (usage);
			return;
		}
		Host.Step (frame);
	}

	static void Click (string name)
	{
		var g = GameObject.Find (name);
		var button = g == null ? null : g.GetComponent<Button> ();
		// A button that is not interactable is skipped without a message.
		if (button == null) Console.WriteLine ("no button " + name);
		else if (button.interactable) button.onClick.Invoke ();
	}

	// As the Android side's UnitySendMessage does.
	static void Send (string name, string method, string arg)
	{
		var g = GameObject.Find (name);
		if (g == null) Console.WriteLine ("no object " + name);
		else g.SendMessage (method, arg);
	}

	static void Show ()
	{
		Console.WriteLine ("in scene " + Application.loadedLevelName);
		foreach (Text t in UnityEngine.Object.FindObjectsOfType (typeof (Text))) Console.WriteLine ("  Text " + t.name + ": " + t.text);
		foreach (Image i in UnityEngine.Object.FindObjectsOfType (typeof (Image))) Console.WriteLine ("  Image " + i.name + ": " + (i.sprite == null ? "-" : i.sprite.name));
		foreach (Animator a in UnityEngine.Object.FindObjectsOfType (typeof (Animator))) Console.WriteLine ("  Animator " + a.name + ": " + (a.lastTrigger ?? "-"));
		foreach (AudioSource s in UnityEngine.Object.FindObjectsOfType (typeof (AudioSource)))
			if (s.isPlaying) Console.WriteLine ("  AudioSource " + s.name + ": " + s.volume.ToString ("0.##", CultureInfo.InvariantCulture));
	}
}
