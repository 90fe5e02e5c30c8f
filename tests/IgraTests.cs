/*
 * Plays the game scene through the Igranje helpers and reads what the scripts leave behind:
 * animator triggers, texts, positions, sounds, Time.timeScale and PlayerPrefs. Each test starts
 * with UIgru, which passes the splash and menu and clicks btnPlay. It then drives play with Do
 * commands or single 1/60 s frames, and sets the teddy's transform directly wherever it needs a
 * given place. Because the base class empties PlayerPrefs, what a test saves before UIgru is all
 * the saved state it starts with.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The game: the rope, the camera, obstacles and items, the score, and the pause and end menus.
public class IgraTests : Igranje
{
	/// <summary>
	/// Where items that were picked up or freed are expected to be parked.
	/// </summary>
	static readonly Vector3 sakriven = new Vector3 (100, -100, 0);

	/// <summary>
	/// How far a group reaches past its own x: children at 0, 2 and 4.5 give 4.5, and a group with
	/// no children makes Max throw.
	/// </summary>
	static float Sirina (Transform grupa) { return grupa.Cast<Transform> ().Max (t => t.localPosition.x); }
	static Transform[] Predmeti () { return UnityEngine.Object.FindObjectsOfType (typeof (BoxCollider2D)).Where (c => c.name.StartsWith ("IT_")).Select (c => ((Component)c).transform).ToArray (); }

	[Fact]
	public void First_tap_ends_the_tutorial_and_shoots_the_rope_at_the_top_of_the_screen ()
	{
		UIgru ();
		Assert.NotNull (Obj ("TUTORIAL"));
		Do ("press");
		Assert.False (Igra.bZaustavi);
		Assert.Null (Obj ("TUTORIAL") ?? Obj ("TUTORIAL_S") ?? Obj ("TUTORIAL_F"));
		Assert.Equal ("tStart", Trigger ("Pet"));
		var kamera = Obj ("Main Camera").transform.position;
		var cilj = Obj ("target2").transform.position;
		// The target is the viewport point (0.55, 1) in world space. With the stub camera's size 5
		// and 16:9 aspect, the screen is 10 high and about 17.78 wide, so x is the camera's x plus
		// 0.05 × 17.78 ≈ 0.89 and y is the camera's y plus 5.
		Assert.Equal (kamera.x + 0.05f * 10 * 16 / 9, cilj.x, 3);
		Assert.Equal (kamera.y + 5, cilj.y, 3);
		Do ("wait 0.3");
		// The rope lands only within the 0.3 s wait; after it the teddy's hinge hangs from
		// target2.
		Assert.Same (Get<Rigidbody2D> ("target2"), Get<HingeJoint2D> ("Teddy").connectedBody);
	}

	[Fact]
	public void Holding_shortens_the_rope_letting_go_drops_the_teddy_and_taps_alternate ()
	{
		UIgru ();
		Do ("press");
		Assert.Contains (Obj ("AUDIO").transform.Cast<Transform> (), t => t.name.StartsWith ("ropeswoosh") && t.GetComponent<AudioSource> ().isPlaying);
		Do ("wait 0.3");
		var sarka = Get<HingeJoint2D> ("Teddy");
		float duzina = sarka.anchor.magnitude;
		// The anchor's length is the rope's length: the teddy's distance to target2 in the plane,
		// since the Vector2 cast drops z.
		Assert.Equal (duzina, ((Vector2)(Telo.position - Obj ("target2").transform.position)).magnitude, 3);
		Do ("wait 0.3");
		Assert.True (sarka.anchor.magnitude < duzina);
		Do ("release", "wait 0.1");
		Assert.False (sarka.enabled);
		// The hinge goes off at once, but tFalling comes only between 0.1 and 0.25 s after letting
		// go.
		Assert.Equal ("tStart", Trigger ("Pet"));
		Do ("wait 0.15");
		Assert.Equal ("tFalling", Trigger ("Pet"));
		Do ("press", "wait 0.3");
		Assert.Equal ("tGrabRight", Trigger ("Pet"));
		Assert.Same (Get<Rigidbody2D> ("target"), sarka.connectedBody);
		Do ("release", "wait 0.1", "press");
		Assert.Equal ("tGrabLeft", Trigger ("Pet"));
	}

	[Fact]
	public void Hud_shows_the_distance_and_what_is_left_to_the_best_and_the_game_speeds_up ()
	{
		PlayerPrefs.SetInt ("MD", 100);
		UIgru ();
		Do ("press", "wait 1", "release", "wait 0.2");
		int m = int.Parse (Txt ("txtDist").Split (' ')[0]);
		Assert.InRange (m, 1, Score.GameMaxDist);
		Assert.Equal (100 - m + " M", Txt ("txtMaxDist"));
		// The speed-up is 1 + GameMaxDist / 2500; after one frame at 1000, which would give 1.4,
		// the test expects it held at 1.3.
		Assert.Equal (1 + Score.GameMaxDist / 2500f, Time.timeScale, 5);
		Score.GameMaxDist = 1000;
		Frame ();
		Assert.Equal (1.3f, Time.timeScale);
	}

	[Fact]
	public void Camera_follows_the_rope_and_the_backgrounds_follow_slower_and_leapfrog ()
	{
		UIgru ();
		Transform kamera = Obj ("Main Camera").transform, poz1 = Obj ("poz1").transform, poz2 = Obj ("poz2").transform;
		float x1 = poz1.position.x, x2 = poz2.position.x;
		Telo.position += new Vector3 (10, 0, 0);
		Frame ();
		// The camera keeps 3.5 ahead of the rope, and for the teddy's move of 10 the backgrounds
		// move 9.
		Assert.Equal (Obj ("rope").transform.position.x + 3.5f, kamera.position.x, 3);
		Assert.Equal (x1 + 9, poz1.position.x, 3);
		Assert.Equal (x2 + 9, poz2.position.x, 3);
		Telo.position += new Vector3 (200, 0, 0);
		Frame ();
		// A background left far behind jumps 21.48 past the other one, so the two swap again on
		// the next long move.
		Assert.Equal (poz2.position.x + 21.48f, poz1.position.x, 3);
		Telo.position += new Vector3 (200, 0, 0);
		Frame ();
		Assert.Equal (poz1.position.x + 21.48f, poz2.position.x, 3);
	}

	[Fact]
	public void Passing_an_obstacle_places_the_next_with_a_bonus_group_every_few_and_narrower_spacing_later ()
	{
		UIgru ();
		var prva = Prepreke ()[2];
		var druga = Prepreke ()[3];
		// Prepreke sorts by x, so [2] is the obstacle under the teddy and [3] the farthest; the
		// next group starts 10 to 12 past where the first one ends.
		Assert.Equal (10, prva.position.x);
		Assert.InRange (druga.position.x - 10 - Sirina (prva), 10, 12);
		Prodji ();
		var treca = Prepreke ()[3];
		Assert.NotSame (druga, treca);
		Assert.NotSame (prva, treca);
		Assert.InRange (treca.position.x - druga.position.x - Sirina (druga), 10, 12);
		Prodji ();
		Prodji ();
		// Bonus groups stay parked at x -100 through three passes, and the fourth pass places one
		// of them.
		Assert.All (new[] { "Bonus1", "Bonus2" }, b => Assert.Equal (-100, Obj (b).transform.position.x));
		Prodji ();
		Assert.Contains (new[] { Obj ("Bonus1"), Obj ("Bonus2") }, b => b.transform.position.x > -100);
		Score.GameMaxDist = 1500;
		Frame ();
		var poslednja = Prepreke ()[3];
		Prodji ();
		// At 1500 the random part of the gap is gone, and the next group starts exactly 10 past
		// the end of the last.
		Assert.Equal (poslednja.position.x + Sirina (poslednja) + 10, Prepreke ()[3].position.x);
	}

	[Fact]
	public void Items_come_from_the_pool_at_bonus_points_and_touching_one_scores_five_more ()
	{
		PlayerPrefs.SetInt ("MD", 50);
		PlayerPrefs.SetFloat ("MDP", 200);
		UIgru ();
		for (int i = 0; i < 4; i++) Prodji ();
		var bonus = new[] { Obj ("Bonus1"), Obj ("Bonus2") }.Single (b => b.transform.position.x > -100).transform;
		var tacke = bonus.Cast<Transform> ().Select (t => t.position).ToList ();
		// Each child point of the placed bonus group must hold a pool item.
		Assert.All (tacke, t => Assert.Contains (t, Predmeti ().Select (p => p.position)));
		var predmet = Predmeti ().First (p => p.position.Equals (tacke[0]));
		Telo.position = predmet.position + new Vector3 (0, 0.3f, 0);
		Do ("press", "release", "wait 0.1");
		Assert.Equal (1, Score.bonusScore);
		Assert.Equal ("tBonus", Trigger ("txtBonus"));
		Assert.True (Zvuk ("item").isPlaying);
		Assert.InRange (Zvuk ("item").pitch, 0.7f, 1.4f);
		// Touching the item adds 5 to the distance shown.
		Assert.Equal (Score.GameMaxDist + 5 + " M", Txt ("txtDist"));
		// The best line stands 10 short of the saved MDP of 200.
		Assert.Equal (190, Obj ("MaxDistLine").transform.position.x);
		Assert.Equal (sakriven, predmet.position);
		Prodji ();
		Prodji ();
		Prodji ();
		Assert.DoesNotContain (Predmeti (), p => tacke.Contains (p.position));
	}

	[Fact]
	public void Pool_hands_out_a_freed_item_before_it_makes_a_new_one ()
	{
		UIgru ();
		var prepreke = Get<Prepreke> ("Teddy");
		for (int x = -30; x < 0; x += 10) prepreke.KreirajItem (x, 0);
		Prodji ();
		var slobodan = Predmeti ().First (p => p.position.Equals (sakriven));
		prepreke.KreirajItem (5, 5);
		Assert.Equal (3, Predmeti ().Length);
		// The count staying at three, and the parked item moving to (5, 5), show that the pool
		// reused it.
		Assert.Equal (new Vector3 (5, 5, 0), slobodan.position);
	}

	[Fact]
	public void Best_distance_line_stands_where_the_best_game_ended ()
	{
		UIgru ();
		Assert.Equal (new Vector3 (-100, -100, 0), Obj ("MaxDistLine").transform.position);
		Do ("press", "wait 1", "release");
		DoKraja ();
		float kraj = Obj ("root").transform.position.x;
		Do ("wait 0.6", "click btnRestart", "wait 0.6");
		// The line stands within 0.5 of the root's x at the point where the game ended.
		Assert.InRange (Obj ("MaxDistLine").transform.position.x, kraj - 0.5f, kraj + 0.5f);
	}

	[Fact]
	public void Hitting_a_wall_ends_the_game_shows_the_score_and_saves_the_statistics ()
	{
		PlayerPrefs.SetInt ("MD", 1);
		UIgru ();
		Do ("press", "wait 1", "release");
		DoKraja ();
		Assert.Equal ("tEnd", Trigger ("Pet"));
		Assert.True (Get<Animator> ("Pet").GetBool ("bEnd"));
		Assert.True (Get<ParticleSystem> ("Puff").isPlaying);
		Assert.False (Get<Renderer> ("Mesh").enabled || Get<Renderer> ("zvezdica1").enabled);
		Assert.True (Zvuk ("destroy").isPlaying);
		int rezultat = Score.GameMaxDist;
		Assert.True (rezultat > 1);
		Assert.Equal (rezultat, PlayerPrefs.GetInt ("MD", 0));
		Assert.Equal (new[] { 1, rezultat, 0 }, new[] { Statistics.GetGamesPlayed (), Statistics.GetTotalDistance (), Statistics.GetItemsCollected () });
		Assert.True (Statistics.GetPlayTime () >= 1);
		Do ("wait 0.4");
		// The end menu shows between 0.4 and 0.6 s after the crash.
		Assert.Null (Trigger ("MeniEndScore"));
		Do ("wait 0.2");
		Assert.Equal ("Prikazi", Trigger ("MeniEndScore"));
		Assert.Equal (rezultat + " M", Txt ("txtEndScore"));
		// txtHighScore shows the best saved before this game, though MD now holds the new one.
		Assert.Equal ("1 M", Txt ("txtHighScore"));
		Assert.True (Zvuk ("GameOver").isPlaying);
		Do ("wait 1.2");
		Assert.True (Zvuk ("newHighScore").isPlaying);
	}

	[Fact]
	public void A_best_that_is_not_beaten_stays ()
	{
		PlayerPrefs.SetInt ("MD", 1000);
		PlayerPrefs.SetFloat ("MDP", 2000);
		UIgru ();
		Do ("press", "wait 1", "release");
		DoKraja ();
		Do ("wait 0.6");
		Assert.Equal (1000, PlayerPrefs.GetInt ("MD", 0));
		Assert.Equal (2000, PlayerPrefs.GetFloat ("MDP", 0));
		Assert.Equal ("1000 M", Txt ("txtHighScore"));
	}

	[Fact]
	public void Pause_freezes_the_teddy_and_play_resumes_it_after_three_two_one ()
	{
		PlayerPrefs.SetInt ("MD", 30);
		UIgru ();
		Do ("press", "wait 0.5", "release");
		var telo = Get<Rigidbody2D> ("Teddy");
		float brzina = telo.velocity.x;
		Do ("key Escape");
		Assert.Equal ("Prikazi", Trigger ("MeniPauza"));
		Assert.Equal ("30 M", Txt ("txtPGameScore"));
		Assert.Equal (0, Get<Animator> ("Pet").speed);
		var mesto = Telo.position;
		Do ("wait 1");
		Assert.Equal (mesto, Telo.position);
		Do ("click btnPlay", "wait 0.5");
		Assert.Equal ("Sakrij", Trigger ("MeniPauza"));
		// The count starts 0.5 s after Play and ticks once each second; play then resumes with the
		// speed the teddy had before the pause.
		Assert.Equal ("3", Txt ("txtCountDown"));
		Do ("wait 1");
		Assert.Equal ("2", Txt ("txtCountDown"));
		Do ("wait 1");
		Assert.Equal ("1", Txt ("txtCountDown"));
		Do ("wait 0.6");
		Assert.False (Igra.bZaustavi);
		Assert.Equal (1, Get<Animator> ("Pet").speed);
		Assert.Equal (brzina, telo.velocity.x, 3);
		Do ("click btnPause", "click btnHome2", "wait 0.6");
		Assert.Equal ("meni", Application.loadedLevelName);
	}

	[Fact]
	public void Shade_skips_the_count_only_while_it_runs ()
	{
		UIgru ();
		Do ("press", "wait 0.5", "release", "click btnPause", "click Shade");
		// Shade is ignored while the pause menu is up, but during the count it resumes play at
		// once.
		Assert.True (Igra.bZaustavi);
		Do ("click btnPlay", "click Shade");
		Assert.False (Igra.bZaustavi);
		Assert.Equal ("", Txt ("txtCountDown"));
	}

	[Fact]
	public void End_menu_restarts_or_goes_home_once_it_is_hidden ()
	{
		UIgru ();
		Do ("press", "release");
		DoKraja ();
		Do ("wait 0.6", "click btnRestart");
		Assert.Equal ("Sakrij", Trigger ("MeniEndScore"));
		// The log holds scene igra only once until the 0.6 s wait ends, because the scene is
		// rebuilt only after the menu hides.
		Assert.Equal (1, Count ("scene igra"));
		Do ("wait 0.6");
		Assert.Equal (2, Count ("scene igra"));
		Do ("press", "release");
		DoKraja ();
		Do ("wait 0.6", "click btnHome", "wait 0.6");
		Assert.Equal ("meni", Application.loadedLevelName);
		Assert.Equal ("2", Txt ("txtTotalGames"));
	}
}
