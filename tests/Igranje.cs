using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

// Each test plays from a clear world and empty PlayerPrefs, through the player's scenes and commands,
// and reads what the game shows, saves, and prints (the log and the Android activity's calls).
public abstract class Igranje : IDisposable
{
	/// <summary>
	/// The constructor sends all Console output to log, which Count and Logged read. Dispose puts
	/// this writer back.
	/// </summary>
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter ();

	protected Igranje ()
	{
		Host.Clear ();
		PlayerPrefs.DeleteAll ();
		GlavniMeni.bSplash = false;
		ZenvirixCMS.startInterstitialShow = false;
		Input.TurnOnUserInteraction ();
		// The fixed seed keeps obstacle gaps, bonus spots and pitch the same on every run.
		UnityEngine.Random.seed = 7;
		Console.SetOut (log);
	}

	public void Dispose () { Console.SetOut (console); }

	/// <summary>
	/// Splitting on n occurrences gives n+1 pieces, hence the -1. "a x a" split on "a" gives 3
	/// pieces, so 2.
	/// </summary>
	protected int Count (string text) { return log.ToString ().Split (new[] { text }, StringSplitOptions.None).Length - 1; }
	/// <summary>
	/// The text must end a logged line. A longer line that merely starts with it does not match.
	/// </summary>
	protected bool Logged (string line) { return log.ToString ().Contains (line + Environment.NewLine); }

	protected static void Do (params string[] commands) { foreach (string c in commands) Player.Command (c); }
	protected static void Frame () { Host.Step (1 / 60f); }
	protected static GameObject Obj (string name) { return GameObject.Find (name); }
	protected static T Get<T> (string name) where T : Component { return Obj (name).GetComponent<T> (); }
	protected static string Txt (string name) { return Get<Text> (name).text; }
	protected static string Trigger (string name) { return Get<Animator> (name).lastTrigger; }
	protected static AudioSource Zvuk (string name) { return Obj ("AUDIO").transform.Find (name).GetComponent<AudioSource> (); }
	protected static Transform Telo { get { return Obj ("Teddy").transform; } }
	protected static Igra Igra { get { return Get<Igra> ("Main Camera"); } }

	protected static void UMeni ()
	{
		Player.Start ();
		// 3.2 s outlasts the splash, which opens the menu between 2.9 and 3.1 s.
		Do ("wait 3.2");
	}

	protected static void UIgru ()
	{
		UMeni ();
		Do ("click btnPlay", "wait 0.1");
	}

	// Plays on until the teddy hits a wall.
	protected static void DoKraja ()
	{
		// 900 frames of 1/60 s limit the wait to 15 game seconds, so a run that never ends cannot
		// hang a test.
		for (int i = 0; i < 900 && !Igra.bKrajIgre; i++) Frame ();
	}

	// The four obstacle groups, the farthest last.
	protected static Transform[] Prepreke () { return Enumerable.Range (1, 4).Select (i => Obj ("Prepreka" + i).transform).OrderBy (t => t.position.x).ToArray (); }

	// Moves the teddy onto the current obstacle, the second farthest, so that Prepreke places the next one.
	protected static void Prodji ()
	{
		// Only x changes, so the teddy's height and the rope are left as they were.
		Telo.position = new Vector3 (Prepreke ()[2].position.x, Telo.position.y, 0);
		Frame ();
	}
}
