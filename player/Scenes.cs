/*
 * Register maps each level name to a builder that prints the name and then builds the level's
 * objects. Host runs that builder when the level named in Application.LoadLevel loads. Host wakes
 * the scripts added during the build only once the builder returns, so the fields set here after
 * AddComponent are in place before any Awake runs. Obj, Kamera, Dugme, Slika, Meni, Pozadina and
 * Grupa are small builders that the three level builders share; Obj parents and places every
 * object they make. Scripts and the player command loop later reach these objects through
 * GameObject.Find, so their names must match what they look up.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The three scenes that the scripts load by name, built as Unity would load them: the objects that the scripts
// find by name, their public fields, buttons and animation events wired. The art is blank.
public static class Scenes
{
	public static void Register ()
	{
		Add ("splashScreen", Splash);
		Add ("meni", Meni);
		Add ("igra", Igra);
	}

	static void Add (string name, Action build)
	{
		// The indexer overwrites an earlier entry, so calling Register twice does not throw.
		Host.scenes[name] = () => {
			Console.WriteLine ("scene " + name);
			build ();
		};
	}

	static void Splash ()
	{
		Kamera ();
		Obj ("SplashScreen").AddComponent<SplashScreen> ();
		var loader = Obj ("Loader").AddComponent<DontDestroyOnLoad> ();
		loader.delay = 1.5f;
		loader.loadingPanel = Obj ("loadingPanel");
		loader.loadingBar = Obj ("loadingBar");
		loader.loadingBar.AddComponent<Image> ().fillAmount = 0;
		var audio = Obj ("AUDIO").AddComponent<Audio> ();
		float volume = 1f;
		// Every public AudioSource field of Audio gets a child object of the same name. The volume
		// is lowered before each assignment, so the sources get 0.95, 0.90, 0.85 and so on, in the
		// order reflection returns the fields.
		foreach (var field in typeof (Audio).GetFields ().Where (f => f.FieldType == typeof (AudioSource))) {
			var source = Obj (field.Name, audio.transform).AddComponent<AudioSource> ();
			source.volume = volume -= 0.05f;
			// Only Loop01 loops. In the AudioSource stub, any other sound stops one second after
			// Play.
			source.loop = field.Name == "Loop01";
			field.SetValue (audio, source);
		}
		Obj ("ZenvirixCMS").AddComponent<ZenvirixCMS> ();
	}

	static void Meni ()
	{
		Kamera ();
		var meni = Obj ("GlavniMeni").AddComponent<GlavniMeni> ();
		meni.imgSoundOn = Slika ("imgSoundOn");
		meni.imgSoundOff = Slika ("imgSoundOff");
		meni.imgFXOn = Slika ("imgFXOn");
		meni.imgFXOff = Slika ("imgFXOff");
		var stats = Obj ("MeniStats");
		stats.AddComponent<Animator> ();
		foreach (string name in new[] { "txtTotalTime", "txtItemsCollected", "txtTotalGames", "txtHS", "txtTotalDist", "txtLongestPlayTime" })
			Obj (name, stats.transform).AddComponent<Text> ();
		// The close button is a child of MeniStats, so while MeniStats is inactive,
		// GameObject.Find and the click command cannot reach it.
		Dugme ("btnStatsClose", meni.btnStatsCloseClick, stats.transform);
		Dugme ("btnPlay", meni.btnPlayClick);
		Dugme ("btnStats", meni.btnStatsClick);
		Dugme ("btnSound", meni.btnSoundClick);
		Dugme ("btnFX", meni.btnFXClick);
		Fps ();
		var star = Obj ("zvezdica");
		// The child has the same name as its parent. The parent is created first and so comes
		// first in Host's object list, which means GameObject.Find("zvezdica") returns the parent.
		Obj ("zvezdica", star.transform).AddComponent<Animator> ();
		// The three points lie at (-3, 2), (0, 3) and (3, 2) relative to the parent.
		Obj ("pos01", star.transform, -3, 2);
		Obj ("pos02", star.transform, 0, 3);
		Obj ("pos03", star.transform, 3, 2);
		star.AddComponent<zvezdica> ();
	}

	static void Igra ()
	{
		var kamera = Kamera ();
		kamera.AddComponent<Igra> ();
		var intf = kamera.AddComponent<Interfejs> ();
		intf.imgSoundOn = Slika ("imgSoundOn");
		intf.imgSoundOff = Slika ("imgSoundOff");
		intf.imgFXOn = Slika ("imgFXOn");
		intf.imgFXOff = Slika ("imgFXOff");
		kamera.AddComponent<Score> ();
		var countDown = kamera.AddComponent<CountDown> ();
		var move = kamera.AddComponent<CameraMove> ();
		move.poz1 = Pozadina ("poz1", 0);
		// The second background starts one ground width (21.48, as in Pozadina) to the right. With
		// each ground centred on its background, poz1's ground spans -10.74 to 10.74 and poz2's
		// continues from 10.74.
		move.poz2 = Pozadina ("poz2", 21.48f);

		// the teddy: its hand hangs on the swinging body, its head and hips carry the body's colliders
		var pet = Obj ("Pet");
		pet.AddComponent<Animator> ();
		foreach (string name in new[] { "Mesh", "zvezdica1", "zvezdica2" }) Obj (name, pet.transform).AddComponent<Renderer> ();
		var root = Obj ("root", pet.transform);
		Obj ("f_index_01_L", root.transform, -0.2f, 0.6f);
		Obj ("f_index_01_R", root.transform, 0.2f, 0.6f);
		Obj ("eye_R", root.transform, 0, 0.3f);
		Obj ("spine", root.transform, 0, -0.2f);
		var body = Obj ("Teddy");
		body.AddComponent<Rigidbody2D> ();
		body.AddComponent<HingeJoint2D> ();
		Obj ("rope", body.transform).AddComponent<SpriteRenderer> ();
		// Each box is 0.5 square, so its extents are 0.25 in each direction.
		Obj ("Col_head", body.transform).AddComponent<BoxCollider2D> ().size = new Vector2 (0.5f, 0.5f);
		Obj ("Col_hips", body.transform).AddComponent<BoxCollider2D> ().size = new Vector2 (0.5f, 0.5f);
		var prepreke = body.AddComponent<Prepreke> ();
		// The targets are kinematic, so the physics step does not move them.
		Obj ("target", null, 0, 5).AddComponent<Rigidbody2D> ().isKinematic = true;
		Obj ("target2", null, 0, 5).AddComponent<Rigidbody2D> ().isKinematic = true;
		var puff = Obj ("Puff");
		puff.AddComponent<ParticleSystem> ();
		puff.AddComponent<Renderer> ();

		// These objects carry nothing; they only need to exist so that Find can locate them by
		// name.
		foreach (string name in new[] { "TUTORIAL", "TUTORIAL_S", "TUTORIAL_F", "MaxDistLine" }) Obj (name);
		var bonus = Obj ("txtBonus");
		bonus.AddComponent<Animator> ();
		bonus.AddComponent<txtBonusEvents> ();
		foreach (string name in new[] { "txtDist", "txtMaxDist", "txtEndScore", "txtHighScore", "txtPGameScore", "txtCountDown" })
			Obj (name).AddComponent<Text> ();
		Fps ();
		Dugme ("btnPause", intf.btnPauseClick);
		Dugme ("btnSound", intf.btnSoundClick);
		Dugme ("btnFX", intf.btnFXClick);
		var kraj = Meni ("MeniEndScore");
		kraj.AddComponent<MeniEndScoreEvents> ();
		Dugme ("btnRestart", intf.btnRestartClick, kraj.transform);
		Dugme ("btnHome", intf.btnHomeClick, kraj.transform);
		var pauza = Meni ("MeniPauza");
		pauza.AddComponent<MeniPauzaEvents> ();
		Dugme ("btnPlay", intf.btnPlayClick, pauza.transform);
		Dugme ("btnHome2", intf.btnHome2Click, pauza.transform);
		var shade = Obj ("Shade");
		shade.AddComponent<RectTransform> ();
		// Clicking Shade stops the countdown.
		shade.AddComponent<Button> ().onClick.AddListener (countDown.StopCountDown);

		// walls of 1x1 tiles on the ground, with item points above them; bonus groups are item points only
		prepreke.preprekeLista = new[] {
			Grupa ("Prepreka1", new[] { 0f, 0 }, new[] { 0f, 3 }),
			Grupa ("Prepreka2", new[] { 0f, 0, 1, 0, 2, 0 }, new[] { 1f, 3 }),
			Grupa ("Prepreka3", new[] { 0f, 0, 3, 0 }, new[] { 1.5f, 3, 1.5f, 4 }),
			Grupa ("Prepreka4", new[] { 0f, 0, 1, 0, 1, 1 }, new[] { 0f, 3, 1, 4 }),
		};
		// Bonus groups pass no tiles, so Grupa makes only item points for them.
		prepreke.bonusLista = new[] {
			Grupa ("Bonus1", new float[0], new[] { 0f, 1, 1.5f, 1.5f, 3, 1.8f, 4.5f, 1.5f, 6, 1 }),
			Grupa ("Bonus2", new float[0], new[] { 0f, 1.5f, 2, 1.5f, 4, 1.5f }),
		};
		// The template item is placed far from play at (100, -100). Its trigger collider makes a
		// body that touches it get OnTriggerEnter2D rather than OnCollisionEnter2D.
		prepreke.prefItem = Obj ("item", null, 100, -100);
		prepreke.prefItem.tag = "item";
		prepreke.prefItem.AddComponent<BoxCollider2D> ().isTrigger = true;
	}

	static GameObject Obj (string name, Transform parent = null, float x = 0, float y = 0)
	{
		var g = new GameObject (name);
		// With a null parent the object stays at the root, which is where levels loaded later find
		// and remove it unless it is kept.
		g.transform.SetParent (parent, false);
		g.transform.localPosition = new Vector3 (x, y, 0);
		return g;
	}

	static GameObject Kamera ()
	{
		var g = Obj ("Main Camera", null, 3.5f, 0);
		// Camera.main finds the camera by this tag.
		g.tag = "MainCamera";
		g.AddComponent<Camera> ();
		return g;
	}

	static Sprite Slika (string name) { return new Sprite { name = name }; }

	static void Dugme (string name, UnityAction click, Transform parent = null)
	{
		var g = Obj (name, parent);
		g.AddComponent<Image> ();
		g.AddComponent<Button> ().onClick.AddListener (click);
	}

	static void Fps () { Obj ("txtFPS").AddComponent<Text> ().gameObject.AddComponent<HUDFPS> (); }

	// A menu whose animator calls UpAnimEnd once "Sakrij" has hidden it and DownAnimEnd once "Prikazi" has shown it.
	static GameObject Meni (string name)
	{
		var g = Obj (name);
		var anim = g.AddComponent<Animator> ();
		// When one of these triggers is set, the Animator sends the named message to the object
		// half a second later.
		anim.events["Sakrij"] = "UpAnimEnd";
		anim.events["Prikazi"] = "DownAnimEnd";
		return g;
	}

	// A background carries its stretch of ground, which ends the game like a wall.
	static Transform Pozadina (string name, float x)
	{
		var g = Obj (name, null, x, 0);
		var ground = Obj ("ground", g.transform, 0, -4);
		ground.tag = "wall";
		// The ground is centred 4 below its background and is one unit tall, so its top is at y =
		// -3.5.
		ground.AddComponent<BoxCollider2D> ().size = new Vector2 (21.48f, 1);
		return g.transform;
	}

	// Out of sight until Prepreke places it; tiles and item points are given as x, y pairs.
	static Transform Grupa (string name, float[] tiles, float[] items)
	{
		// The group sits at y = -3, so a tile at local y 0 spans -3.5 to -2.5 and rests on the
		// ground's top. Tiles use BoxCollider2D's default 1x1 size.
		var g = Obj (name, null, -100, -3);
		// Both arrays must have even length. With an odd count, reading index i + 1 throws.
		for (int i = 0; i < tiles.Length; i += 2) Obj ("zid", g.transform, tiles[i], tiles[i + 1]).AddComponent<BoxCollider2D> ().tag = "wall";
		for (int i = 0; i < items.Length; i += 2) Obj ("itemPos", g.transform, items[i], items[i + 1]).tag = "itemPos";
		return g.transform;
	}
}
