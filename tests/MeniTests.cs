/*
 * Checks the splash and loading scenes, the menu with its saved statistics, the sound and effect
 * switches, Escape, the FPS counter and the star. It also checks the traffic with the Android
 * side. Calls to Android are read from the captured console, where the stub activity prints each
 * one as android: followed by the method and its arguments; answers from Android come in through
 * the send command. Most tests start with UMeni, which waits 3.2 s so that the menu is loaded
 * before any click.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The splash, the menu, sound and effects, and the Android side.
public class MeniTests : Igranje
{
	/// <summary>
	/// The six statistics texts, in the order the expected arrays use: the two times, items, games,
	/// best and total distance.
	/// </summary>
	static string[] Stats ()
	{
		return new[] { "txtTotalTime", "txtLongestPlayTime", "txtItemsCollected", "txtTotalGames", "txtHS", "txtTotalDist" }.Select (Txt).ToArray ();
	}

	[Fact]
	public void Splash_opens_the_menu_after_three_seconds ()
	{
		Player.Start ();
		// The loader is switched off, so only the splash's own timer can change the scene.
		Obj ("Loader").SetActive (false);
		Do ("wait 2.9");
		Assert.Equal ("splashScreen", Application.loadedLevelName);
		Do ("wait 0.2");
		Assert.Equal ("meni", Application.loadedLevelName);
	}

	[Theory, InlineData ("meni"), InlineData ("igra")]
	public void A_scene_opened_before_the_splash_goes_to_the_splash (string scene)
	{
		Scenes.Register ();
		Application.LoadLevel (scene);
		Frame ();
		// Opened without the splash, either scene is sent there within one frame, since Host.Step
		// builds requested levels before anything else.
		Assert.Equal ("splashScreen", Application.loadedLevelName);
	}

	[Fact]
	public void Loading_screen_shows_its_bar_after_the_delay_then_opens_the_menu ()
	{
		Player.Start ();
		Obj ("SplashScreen").SetActive (false);
		var loader = (DontDestroyOnLoad)UnityEngine.Object.FindObjectOfType (typeof (DontDestroyOnLoad));
		Do ("wait 1.45");
		Assert.False (loader.loadingBar.activeInHierarchy || loader.loadingPanel.activeInHierarchy);
		Do ("wait 0.1");
		// The bar and its panel appear between 1.45 and 1.55 s, and the bar then fills by at least
		// half within a second.
		Assert.True (loader.loadingBar.activeInHierarchy && loader.loadingPanel.activeInHierarchy);
		var bar = loader.loadingBar.GetComponent<Image> ();
		float fill = bar.fillAmount;
		Do ("wait 1");
		Assert.InRange (bar.fillAmount, fill + 0.5f, 1f);
		Do ("wait 0.5");
		Assert.Equal ("meni", Application.loadedLevelName);
	}

	[Fact]
	public void Statistics_add_up_the_games_and_keep_the_longest ()
	{
		Statistics.AddPlayTime (3000);
		Statistics.AddPlayTime (725);
		Statistics.AddPlayTime (10);
		Statistics.AddItemsCollected (2);
		Statistics.AddItemsCollected (3);
		Statistics.AddGamesPlayed ();
		Statistics.AddGamesPlayed ();
		Statistics.AddDistance (7);
		Statistics.AddDistance (8);
		// 3000 + 725 + 10 = 3735 s, which is 1 h 2 min 15 s; the longest single time stays at 3000
		// s, or 50 minutes, while items, games and distances simply add up.
		Assert.Equal ("01:02:15", Statistics.GetFormatedTimePlayed ());
		Assert.Equal ("00:50:00", Statistics.GetFormatedLongestTimePlayed ());
		Assert.Equal (new[] { 5, 2, 15 }, new[] { Statistics.GetItemsCollected (), Statistics.GetGamesPlayed (), Statistics.GetTotalDistance () });
	}

	[Fact]
	public void Menu_shows_the_saved_statistics ()
	{
		foreach (var saved in new[] { Tuple.Create ("PT", 3725), Tuple.Create ("LPT", 125), Tuple.Create ("IC", 7), Tuple.Create ("GP", 3), Tuple.Create ("MD", 42), Tuple.Create ("TD", 120) })
			PlayerPrefs.SetInt (saved.Item1, saved.Item2);
		UMeni ();
		// PT of 3725 s reads 01:02:05 and LPT of 125 s reads 00:02:05; the best and total
		// distances are shown with an M.
		Assert.Equal (new[] { "01:02:05", "00:02:05", "7", "3", "42 M", "120 M" }, Stats ());
	}

	[Fact]
	public void Reset_clears_every_saved_result ()
	{
		PlayerPrefs.SetInt ("PT", 80);
		PlayerPrefs.SetInt ("GP", 2);
		PlayerPrefs.SetInt ("MD", 12);
		// The reset runs before the menu is loaded, so every text reads zero.
		Statistics.ResetPlayerPrefs ();
		UMeni ();
		Assert.Equal (new[] { "00:00:00", "00:00:00", "0", "0", "0 M", "0 M" }, Stats ());
	}

	[Fact]
	public void Statistics_panel_opens_and_closes ()
	{
		UMeni ();
		Do ("click btnStats");
		Assert.Equal ("tStatsDown", Trigger ("MeniStats"));
		Do ("click btnStatsClose");
		Assert.Equal ("tStatsUp", Trigger ("MeniStats"));
	}

	[Fact]
	public void Play_hides_the_banner_and_opens_the_game ()
	{
		UMeni ();
		Do ("click btnPlay");
		Assert.True (Logged ("android: hideBanner"));
		Assert.Equal ("igra", Application.loadedLevelName);
	}

	[Fact]
	public void Sound_switches_the_music_off_and_back_in_the_menu_and_the_game ()
	{
		UMeni ();
		var muzika = Zvuk ("Loop01");
		float jacina = muzika.volume;
		Do ("click btnSound");
		Assert.Equal (0, muzika.volume);
		Assert.Equal ("imgSoundOff", Get<Image> ("btnSound").sprite.name);
		Assert.True (Zvuk ("BtnClick").isPlaying);
		Do ("click btnPlay", "wait 1.1");
		// The sound setting carries over to the game scene's button.
		Assert.Equal ("imgSoundOff", Get<Image> ("btnSound").sprite.name);
		Do ("click btnSound");
		Assert.Equal (jacina, muzika.volume);
		Assert.Equal ("imgSoundOn", Get<Image> ("btnSound").sprite.name);
		Assert.True (Zvuk ("BtnClick").isPlaying);
	}

	[Fact]
	public void Effects_go_silent_and_get_back_each_its_own_volume ()
	{
		UMeni ();
		// Every clip under AUDIO except the music counts as an effect.
		var efekti = Obj ("AUDIO").transform.Cast<Transform> ().Where (t => t.name != "Loop01").Select (t => t.GetComponent<AudioSource> ()).ToList ();
		var jacine = efekti.Select (s => s.volume).ToList ();
		Do ("click btnFX");
		Assert.All (efekti, s => Assert.Equal (0, s.volume));
		Assert.NotEqual (0, Zvuk ("Loop01").volume);
		Assert.Equal ("imgFXOff", Get<Image> ("btnFX").sprite.name);
		Do ("click btnPlay", "wait 0.1", "click btnFX");
		// Each effect gets back its own volume, not one shared level.
		Assert.Equal (jacine, efekti.Select (s => s.volume));
		Assert.Equal ("imgFXOn", Get<Image> ("btnFX").sprite.name);
	}

	[Fact]
	public void Escape_in_the_menu_quits ()
	{
		UMeni ();
		Do ("key Escape");
		Assert.True (Host.quit);
	}

	[Fact]
	public void Ads_start_once_a_run_show_in_every_menu_and_calls_reach_android ()
	{
		UMeni ();
		Do ("click btnPlay", "wait 0.1", "press", "release", "wait 3");
		Assert.True (Logged ("android: startAction goInterstitial"));
		Do ("click btnHome", "wait 0.6");
		// The interstitial starts once in a run, while the banner is shown each time the menu
		// opens, here twice.
		Assert.Equal (1, Count ("android: startAction startInterstitial"));
		Assert.Equal (2, Count ("android: showBanner banner"));
		var cms = ZenvirixCMS.Instance;
		cms.IsActionLoaded ("goInterstitial");
		cms.GetValueFromServer ("10", "83");
		cms.GetCurrentTimeFromServer ();
		cms.ShowBanner (1);
		cms.IsVideoReady (2);
		cms.IsInterstitialReady (3);
		cms.GetValueFromServerWithValues (10, 83);
		cms.SetOptionID (12);
		cms.SetFieldID (100);
		cms.GetValueFromServer ();
		cms.ShowZenvirixCMSInterstial (4);
		// A call's printed name can differ from the method's name: GetValueFromServerWithValues
		// and the GetValueFromServer with no arguments both print getValueFromServer, and
		// ShowBanner prints no argument.
		foreach (string call in new[] { "isActionLoaded goInterstitial", "getValue 10 83", "getCurrentTimeFromServer", "showBanner", "isVideoReady 2",
				"IsInterstitialReady 3", "getValueFromServer 10 83", "getValueFromServer 12 100", "ShowZenvirixCMSInterstitial 4" })
			Assert.True (Logged ("android: " + call), call);
	}

	[Theory]
	[InlineData ("onCMSReady", "true", "CMS je inicijalizovan :)")]
	[InlineData ("BannerAlert", "Unavailable", "Banner unavailable!")]
	[InlineData ("ValueFromServer", "3#dailyReward#25", "Procitana vrednost za option:3 i field:dailyReward sa servera je: 25")]
	[InlineData ("RewardFinished", "40", "Reward finnished Nagrade : 40")]
	[InlineData ("isActionLoadedResult", "NotReady#goInterstitial", "Action sa imenom: goInterstitial nije dostupan")]
	[InlineData ("CurrentTime", "24.12.2026 18:05:09", "Trenutno vreme na serveru je: {0}")]
	[InlineData ("VideoADAlert", "Ended", "VIDEO AD ENDED")]
	[InlineData ("InterstitialStatus", "Ready#7", "Interstitial sa ID-jem: 7 je dostupan")]
	[InlineData ("ReturnedValueFromServer", "5#10#102", "Procitana vrednost 2 sa servera je: 5 , za optionID: 10 , za fieldID: 102")]
	public void Android_answers_are_taken_apart_and_logged (string method, string message, string status)
	{
		Player.Start ();
		Do ("send ZenvirixCMS " + method + " " + message);
		// Only the CurrentTime status has a placeholder, filled with the DateTime the test builds,
		// in the current culture's format; the other statuses pass through Format unchanged.
		Assert.True (Logged (string.Format (status, new DateTime (2026, 12, 24, 18, 5, 9))));
	}

	[Fact]
	public void Taps_and_keys_are_held_while_an_ad_is_up ()
	{
		UMeni ();
		Do ("send ZenvirixCMS TurnOffUserInteraction", "key Escape", "click btnPlay", "wait 0.1", "press", "release");
		// With interaction off, Escape does not quit and a tap does not start the game; once it is
		// turned back on, the next tap starts it.
		Assert.False (Host.quit);
		Assert.True (Igra.bZaustavi);
		Do ("send ZenvirixCMS TurnOnUserInteraction", "press");
		Assert.False (Igra.bZaustavi);
	}

	[Theory, InlineData (5, "red"), InlineData (20, "yellow"), InlineData (60, "white")]
	public void Fps_counter_shows_the_rate_in_its_colour (int fps, string colour)
	{
		UMeni ();
		// About a second and a half at a fixed rate; the text shows that rate with two decimals,
		// such as 20.00 FPS.
		for (int i = 0; i < fps * 1.5f; i++) Host.Step (1f / fps);
		var txt = Get<Text> ("txtFPS");
		Assert.Equal (string.Format ("{0:F2} FPS", (float)fps), txt.text);
		// 5 FPS shows red, 20 shows yellow and 60 shows white; the expected colour is read from
		// Color's static property of that name.
		Assert.Equal (typeof (Color).GetProperty (colour).GetValue (null), txt.color);
	}

	[Fact]
	public void Star_glints_at_one_of_its_places_within_seven_seconds ()
	{
		UMeni ();
		var zvezda = Obj ("zvezdica").transform;
		var sjaj = zvezda.Find ("zvezdica");
		Do ("wait 0.9");
		// No glint within 0.9 s, and one within 7.1 s.
		Assert.Null (sjaj.GetComponent<Animator> ().lastTrigger);
		Do ("wait 6.2");
		Assert.Equal ("tZvezdica", sjaj.GetComponent<Animator> ().lastTrigger);
		// The glint sits at one of the star's points pos01 to pos03.
		Assert.Contains (sjaj.position, new[] { "pos01", "pos02", "pos03" }.Select (p => zvezda.Find (p).position));
	}
}
