/*
 * Runs the main menu: the first time the scene loads it sends the player to the splash scene once,
 * and on later loads Start fills the stats panel from Statistics and sets the sound and FX button
 * sprites from the AUDIO object's flags. The button handlers then load the game scene, slide the
 * stats panel with animator triggers, or flip an audio flag and update its sprite. Static flags
 * keep the splash redirect and the start interstitial action to one run each, even though the menu
 * scene loads many times.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlavniMeni : MonoBehaviour {

	private Audio audioC;
	private Animator meniStatsAnim;

	public Sprite imgSoundOn;
	public Sprite imgSoundOff;
	public Sprite imgFXOn;
	public Sprite imgFXOff;
	/// <summary>
	/// Static, so it keeps its value across scene loads; it is set before the load so the menu does
	/// not redirect again after the splash.
	/// </summary>
	public static bool bSplash = false;
    void Awake()
    {
        if (!bSplash)
        {
            bSplash = true;
            Application.LoadLevel("splashScreen");
        }
    }
	void Start () {
		// Animators in the default update mode run on scaled time, so the menu animations stay
		// still if an earlier scene left the time scale at 0.
		Time.timeScale = 1f;
		Input.multiTouchEnabled = false;
		// Each of the six stats Text objects must exist; a missing one throws here, before the
		// audio and animator lookups.
		PodesiMeniStats();

		// If there is no AUDIO object, audioC stays null and the sound and FX handlers do nothing.
		if(GameObject.Find("AUDIO") != null){
			audioC = GameObject.Find("AUDIO").transform.GetComponent<Audio>();
			SetImgSound();
			SetImgFX();
		}

		if(GameObject.Find("MeniStats") != null){
			meniStatsAnim = GameObject.Find("MeniStats").transform.GetComponent<Animator>();
		}

		// Start runs every time the menu loads, so this static flag keeps the start action to one
		// call per run.
		if(!ZenvirixCMS.startInterstitialShow){
			ZenvirixCMS.Instance.StartCMSAction("startInterstitial");
			ZenvirixCMS.startInterstitialShow = true;
		}
		ZenvirixCMS.Instance.ShowBanner("banner");
	}
	
	// Update is called once per frame
	void Update () {

		//Detect if the Menu button has been pressed
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
	}
	
	//svaki button sadrzi svoju funkciju, koja poziva specifican prozor
	public void btnPlayClick(){
		ZenvirixCMS.Instance.HideBanner();
		Application.LoadLevel ("igra");
	}
	
	public void btnStatsClick(){
		// tStatsDown opens the stats panel and tStatsUp closes it.
		meniStatsAnim.SetTrigger("tStatsDown");
	}
	
	public void btnStatsCloseClick(){
		meniStatsAnim.SetTrigger("tStatsUp");
	}

	public void btnSoundClick(){
		if(audioC != null){
			// The flag is flipped before the sprite is chosen, so the sprite shows the new state:
			// true becomes false, which shows imgSoundOff.
			audioC.SoundEnabled = !audioC.SoundEnabled;
			if(GameObject.Find("btnSound") != null){
				Image img = GameObject.Find("btnSound").transform.GetComponent<Image>();
				img.sprite = audioC.SoundEnabled ? imgSoundOn : imgSoundOff;
			}
			audioC.PlayBtnClick();
		}
	}

	/// <summary>
	/// Shows the current state without changing it. btnSoundClick flips the flag first.
	/// </summary>
	private void SetImgSound(){
		if(audioC != null && GameObject.Find("btnSound") != null){
			Image img = GameObject.Find("btnSound").transform.GetComponent<Image>();
			img.sprite = audioC.SoundEnabled ? imgSoundOn : imgSoundOff;
		}
	}

	public void btnFXClick(){
		if(audioC != null){
			audioC.FXEnabled = !audioC.FXEnabled;
			if(GameObject.Find("btnFX") != null){
				Image img = GameObject.Find("btnFX").transform.GetComponent<Image>();
				img.sprite = audioC.FXEnabled ? imgFXOn : imgFXOff;
			}
			audioC.PlayBtnClick();
		}
	}

	private void SetImgFX(){
		if(audioC != null && GameObject.Find("btnFX") != null){
			Image img = GameObject.Find("btnFX").transform.GetComponent<Image>();
			img.sprite = audioC.FXEnabled ? imgFXOn : imgFXOff;
		}
	}
	
	private void PodesiMeniStats(){
		Text txtTotalTime = GameObject.Find("txtTotalTime").transform.GetComponent<Text>();
		Text txtItemsCollected = GameObject.Find("txtItemsCollected").transform.GetComponent<Text>();
		Text txtTotalGames = GameObject.Find("txtTotalGames").transform.GetComponent<Text>();
		Text txtHS = GameObject.Find("txtHS").transform.GetComponent<Text>();
		Text txtTotalDist = GameObject.Find("txtTotalDist").transform.GetComponent<Text>();
		Text txtLongestPlayTime = GameObject.Find("txtLongestPlayTime").transform.GetComponent<Text>();
		
		txtTotalTime.text = Statistics.GetFormatedTimePlayed();
		txtItemsCollected.text = Statistics.GetItemsCollected().ToString();
		txtTotalGames.text = Statistics.GetGamesPlayed().ToString();
		// The longest distance is shown as the high score, and both distances get a " M" suffix.
		txtHS.text = Statistics.GetMaxDist().ToString() + " M";
		txtTotalDist.text = Statistics.GetTotalDistance() + " M";
		txtLongestPlayTime.text = Statistics.GetFormatedLongestTimePlayed();
	}
}
