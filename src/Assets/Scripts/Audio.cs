/*
 * Central sound player that survives scene loads: it holds one AudioSource per game sound, starts
 * the background loop, and offers a Play method per effect for other scripts. Muting works by
 * volume rather than by stopping playback. Start records each source's volume in a shared array,
 * the Off methods save the current volumes there and set them to 0, and the On methods copy the
 * saved values back. Music (the loop) and effects are switched separately.
 */
using UnityEngine;

public class Audio : MonoBehaviour {
	public AudioSource Loop01;
	public AudioSource BtnClick;
	public AudioSource item;
	public AudioSource showPopup;
	public AudioSource hidePopup;
	public AudioSource GameOver;
	public AudioSource falling;
	public AudioSource ropeswoosh1;
	public AudioSource ropeswoosh2;
	public AudioSource ropeswoosh3;
	public AudioSource ropeswoosh4;
	public AudioSource ropeswoosh5;
	public AudioSource ropeswoosh6;
	public AudioSource ropeswoosh7;
	public AudioSource destroy;
	public AudioSource newHighScore;

	/// <summary>
	/// Overwritten by PlayRopeswoosh before the switch reads it, so its starting value is never
	/// used.
	/// </summary>
	private int swoosh = 11;

	private bool bSoundOn = true;
	public bool SoundEnabled
	{ get { return bSoundOn; } set { if (value) { SoundOn (); } else { SoundOff (); } } }

	private bool bFXOn = true;
	public bool FXEnabled
	{ get { return bFXOn; } set { if (value) { FXOn (); } else { FXOff (); } } }

	/// <summary>
	/// Saved volumes, one slot per source in field order: 0 is the loop, and 1 to 15 are the
	/// effects from BtnClick to newHighScore. Every slot is 0 until Start fills it, so an On call
	/// before Start restores silence.
	/// </summary>
	float[] jacinaZvuka = new float[16];

	// Use this for initialization
	void Awake() {
		
		DontDestroyOnLoad (gameObject);
	}

	void Start () {
		jacinaZvuka [0] = Loop01.volume;
		jacinaZvuka [1] = BtnClick.volume;
		jacinaZvuka [2] = item.volume;
		jacinaZvuka [3] = showPopup.volume;
		jacinaZvuka [4] = hidePopup.volume;
		jacinaZvuka [5] = GameOver.volume;
		jacinaZvuka [6] = falling.volume;
		jacinaZvuka [7] = ropeswoosh1.volume;
		jacinaZvuka [8] = ropeswoosh2.volume;
		jacinaZvuka [9] = ropeswoosh3.volume;
		jacinaZvuka [10] = ropeswoosh4.volume;
		jacinaZvuka [11] = ropeswoosh5.volume;
		jacinaZvuka [12] = ropeswoosh6.volume;
		jacinaZvuka [13] = ropeswoosh7.volume;
		jacinaZvuka [14] = destroy.volume;
		jacinaZvuka [15] = newHighScore.volume;

		if (!Loop01.isPlaying) Loop01.Play ();
	}

	public void PlayFalling () {
		// Ignored while the sound is still playing, so repeated calls don't restart it.
		if (!falling.isPlaying) falling.Play ();
	}

	public void PlayDestroy () {
		destroy.Play ();
	}

	public void PlayItem () {

		if (item.isPlaying) item.Stop ();

		// The int overload of Random.Range excludes 15, giving a pitch from 0.7 to 1.4 in steps of
		// 0.1; for example, 9 gives 0.9.
		float randPitch = UnityEngine.Random.Range (7, 15) / 10f;
		item.pitch = randPitch;

		item.Play ();
	}

	public void PlayRopeswoosh () {

		if (item.isPlaying) item.Stop ();

		// The int overload returns 1 to 7, matching the seven cases, so one swoosh always plays.
		swoosh = Mathf.FloorToInt(UnityEngine.Random.Range (1, 8)); //1-7

		switch (swoosh ) {
		case 1:
			if (ropeswoosh1.isPlaying) ropeswoosh1.Stop ();
			ropeswoosh1.Play ();
			break;
		case 2:
			if (ropeswoosh2.isPlaying) ropeswoosh2.Stop ();
			ropeswoosh2.Play ();
			break;
		case 3:
			if (ropeswoosh3.isPlaying) ropeswoosh3.Stop ();
			ropeswoosh3.Play ();
			break;
		case 4:
			if (ropeswoosh4.isPlaying) ropeswoosh4.Stop ();
			ropeswoosh4.Play ();
			break;
		case 5:
			if (ropeswoosh5.isPlaying) ropeswoosh5.Stop ();
			ropeswoosh5.Play ();
			break;
		case 6:
			if (ropeswoosh6.isPlaying) ropeswoosh6.Stop ();
			ropeswoosh6.Play ();
			break;
		case 7:
			if (ropeswoosh7.isPlaying) ropeswoosh7.Stop ();
			ropeswoosh7.Play ();
			break;
		}
		
	}

	public void PlayGameOver () {
		if (!GameOver.isPlaying) GameOver.Play ();
	}

	public void PlayNewHighScore () {
		if (!newHighScore.isPlaying) newHighScore.Play ();
	}

	public void PlayShowPopup () {
		if (!showPopup.isPlaying) showPopup.Play ();
	}

	public void PlayHidePopup () {
		if (!hidePopup.isPlaying) hidePopup.Play ();
	}

	public void PlayBtnClick () {
		// Stopping first makes every press restart the click from its beginning.
		if (BtnClick.isPlaying) BtnClick.Stop (); 
		BtnClick.Play ();
	}

	// SOUND
	public void SoundOn () {
		bSoundOn = true;
		Loop01.volume = jacinaZvuka[0];
	}

	public void SoundOff () {
		bSoundOn = false;
		// The current volume is saved before zeroing so that SoundOn restores it, including any
		// change made since Start.
		jacinaZvuka [0] = Loop01.volume;
		Loop01.volume = 0;
	}

	// FX
	public void FXOn () {
		bFXOn = true;
		BtnClick.volume = jacinaZvuka[1];
		item.volume = jacinaZvuka[2];
		showPopup.volume = jacinaZvuka[3];
		hidePopup.volume = jacinaZvuka[4];
		GameOver.volume = jacinaZvuka[5];
		falling.volume = jacinaZvuka[6];
		ropeswoosh1.volume = jacinaZvuka[7];
		ropeswoosh2.volume = jacinaZvuka[8];
		ropeswoosh3.volume = jacinaZvuka[9];
		ropeswoosh4.volume = jacinaZvuka[10];
		ropeswoosh5.volume = jacinaZvuka[11];
		ropeswoosh6.volume = jacinaZvuka[12];
		ropeswoosh7.volume = jacinaZvuka[13];
		destroy.volume = jacinaZvuka[14];
		newHighScore.volume = jacinaZvuka[15];
	}

	public void FXOff () {
		bFXOn = false;
		// Every effect volume is saved before zeroing so that FXOn can restore each one. The
		// effects still play while off, only at volume 0.
		jacinaZvuka [1] = BtnClick.volume;
		jacinaZvuka [2] = item.volume;
		jacinaZvuka [3] = showPopup.volume;
		jacinaZvuka [4] = hidePopup.volume;
		jacinaZvuka [5] = GameOver.volume;
		jacinaZvuka [6] = falling.volume;
		jacinaZvuka [7] = ropeswoosh1.volume;
		jacinaZvuka [8] = ropeswoosh2.volume;
		jacinaZvuka [9] = ropeswoosh3.volume;
		jacinaZvuka [10] = ropeswoosh4.volume;
		jacinaZvuka [11] = ropeswoosh5.volume;
		jacinaZvuka [12] = ropeswoosh6.volume;
		jacinaZvuka [13] = ropeswoosh7.volume;
		jacinaZvuka [14] = destroy.volume;
		jacinaZvuka [15] = newHighScore.volume;
		
		BtnClick.volume = 0;
		item.volume = 0;
		showPopup.volume = 0;
		hidePopup.volume = 0;
		GameOver.volume = 0;
		falling.volume = 0;
		ropeswoosh1.volume = 0;
		ropeswoosh2.volume = 0;
		ropeswoosh3.volume = 0;
		ropeswoosh4.volume = 0;
		ropeswoosh5.volume = 0;
		ropeswoosh6.volume = 0;
		ropeswoosh7.volume = 0;
		destroy.volume = 0;
		newHighScore.volume = 0;
	}

	}
