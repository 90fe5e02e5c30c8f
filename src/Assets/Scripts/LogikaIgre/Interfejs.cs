/*
 * Runs the in-game HUD and the pause and end-of-game menus on top of the Igra game object. Start
 * looks up the labels, the pause button, the optional menu animators and the optional Audio
 * component, and takes Igra from the main camera. While the game runs, Update redraws the distance
 * labels each frame. Each button handler records its name in btnClicked, swaps the
 * "Prikazi"/"Sakrij" triggers and starts WaitPPM for the popup sound. A scene is loaded only
 * later, when MeniScoreUpAnimEnd (run from a menu animation, per its comment) passes btnClicked to
 * UcitajScenu, so the name must be set before that animation ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Interfejs : MonoBehaviour
{
	private Text txtEndScore;
	private Text txtHighScore;
	private Text txtPGameScore;
	private Text txtMaxDist;
	private Text txtDist;
	private GameObject btnPause;
	private Animator animMeni;
	private Animator animPauza;
	private Igra igra;
	public Sprite imgSoundOn;
	public Sprite imgSoundOff;
	public Sprite imgFXOn;
	public Sprite imgFXOff;
	private Audio audioC;
	/// <summary>
	/// Holds "restart", "home", "pause" or "play"; UcitajScenu loads a scene only for the first
	/// two, and WaitPPM plays the show sound only for "pause".
	/// </summary>
	private string btnClicked = string.Empty;
	private GameObject Shade;


	// Use this for initialization
	void Start () {
		txtDist = GameObject.Find("txtDist").GetComponent<Text>();
		txtMaxDist = GameObject.Find("txtMaxDist").GetComponent<Text>();
		txtEndScore = GameObject.Find("txtEndScore").GetComponent<Text>();
		txtHighScore = GameObject.Find("txtHighScore").GetComponent<Text>();
		txtPGameScore = GameObject.Find("txtPGameScore").GetComponent<Text>();
		btnPause = GameObject.Find("btnPause");
		
		if(GameObject.Find("MeniEndScore") != null){
			animMeni = GameObject.Find("MeniEndScore").GetComponent<Animator>();
		}
		if(GameObject.Find("MeniPauza") != null){
			animPauza = GameObject.Find("MeniPauza").GetComponent<Animator>();
		}

		if(GameObject.Find("AUDIO") != null){
			audioC = GameObject.Find("AUDIO").transform.GetComponent<Audio>();
		}

		Shade = GameObject.Find("Shade");
		// Update and the handlers use igra without a null check, so the main camera must carry an
		// Igra component.
		igra = Camera.main.transform.GetComponent<Igra>();
		SetImgSound();
		SetImgFX();

	}
	
	// Update is called once per frame
	void Update () {
		//detect if the Escape key has been pressed and is in a level to go to the pause menu
		if (Input.GetKeyDown (KeyCode.Escape) && !Input.GetMouseButton(0))
			btnPauseClick();


		// Shown score is GameMaxDist plus bonusScore times bonusScoreVal; e.g. 300 + 2×25 = 350 M.
		if (!igra.bZaustavi) {
			txtDist.text = (Score.GameMaxDist + Score.bonusScore*Score.bonusScoreVal).ToString() + " M";				// stalno update-ovati score u igri na interfejsu.
			// Shows the distance left to the record: with MaxDist 500 and a score of 350 it reads
			// 150 M, and it turns empty once the score reaches or passes MaxDist.
			if(Score.MaxDist -  Score.GameMaxDist - Score.bonusScore*Score.bonusScoreVal >0){
				txtMaxDist.text = (Score.MaxDist - Score.GameMaxDist - Score.bonusScore*Score.bonusScoreVal).ToString () + " M";	// mora ovako radi bonusa
			}
			else {
				txtMaxDist.text = string.Empty;
			}
		}
	}

	//svaki button sadrzi svoju funkciju, koja poziva specifican prozor
	public void btnRestartClick(){
		btnClicked = "restart";
		// Clearing a pending "Prikazi" first keeps a queued show trigger from firing after the
		// hide.
		animMeni.ResetTrigger("Prikazi");
		animMeni.SetTrigger("Sakrij");
		StartCoroutine(WaitPPM());

		if(audioC != null){
			audioC.PlayBtnClick();
		}
	}
	public void btnHomeClick(){
		btnClicked = "home";
		animMeni.ResetTrigger("Prikazi");
		animMeni.SetTrigger("Sakrij");
		StartCoroutine(WaitPPM());

		if(audioC != null){
			audioC.PlayBtnClick();
		}
	}
	public void btnPauseClick(){
		// Ignored while the game is already stopped, including after HitWall, which pauses through
		// Pauziraj.
		if (!igra.bZaustavi) {

		txtPGameScore.text = Score.LastMaxDist.ToString () + " M";
		
		btnClicked = "pause";
		animPauza.ResetTrigger("Sakrij");
		animPauza.SetTrigger("Prikazi");
		Shade.transform.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, 0, 0);

		if(audioC != null && !igra.bZaustavi){
				StartCoroutine(WaitPPM());
		}
		if(audioC != null){
			audioC.PlayBtnClick();
		}
		// The game is paused after btnClicked is set to "pause", so the WaitPPM started above
		// plays the show-popup sound.
		igra.Pauziraj();
		}
	}

	public void btnSoundClick(){
		if(audioC != null){
			audioC.SoundEnabled = !audioC.SoundEnabled;
			if(GameObject.Find("btnSound") != null){
				Image img = GameObject.Find("btnSound").transform.GetComponent<Image>();
				img.sprite = audioC.SoundEnabled ? imgSoundOn : imgSoundOff;
			}
			audioC.PlayBtnClick();
		}
	}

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

	public void btnPlayClick(){
		btnClicked = "play";
		animPauza.ResetTrigger("Prikazi");
		animPauza.SetTrigger("Sakrij");
		
		// Resuming play is handed to the CountDown component on this object; the pause button is
		// made usable again.
		transform.GetComponent<CountDown>().StartCountDown();
		btnPause.GetComponent<Button>().interactable = true; 

		StartCoroutine(WaitPPM());
		
		if(audioC != null){
			audioC.PlayBtnClick();
		}
	}
	public void btnHome2Click(){
		btnClicked = "home";
		animPauza.ResetTrigger("Prikazi");
		animPauza.SetTrigger("Sakrij");
		StartCoroutine(WaitPPM());
		
		if(audioC != null){
			audioC.PlayBtnClick();
		}
	}

	/// <summary>
	/// btnClicked is read only after the 0.15 s wait, so a button pressed during the wait decides
	/// which sound plays.
	/// </summary>
	IEnumerator WaitPPM(){
		yield return new WaitForSeconds(0.15f);
		if(audioC != null){
			if(btnClicked == "pause"){
				audioC.PlayShowPopup();
			}
			else{
				audioC.PlayHidePopup();
			}
		}
	}
	
	//igra je gotova. ona poziva prikazivanje menija na kraju gde se vidi score, bestscore itd.
	public void PrikaziMeniKraj(int gameScore, float pauza){
		ZenvirixCMS.Instance.StartCMSAction("goInterstitial");

		// The pause button is disabled at once, so it cannot be pressed during the delay before
		// the end menu; Igra.HitWall passes 0.5 s.
		btnPause.GetComponent<Button>().interactable = false; 
		StartCoroutine(WaitPrikaziMeniKraj(pauza));
	}
	IEnumerator WaitPrikaziMeniKraj(float pauza){
		yield return new WaitForSeconds(pauza);
		Shade.transform.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (0, 0, 0);	
		btnPause.SetActive(false);
		
		txtDist.text = (Score.GameMaxDist + Score.bonusScore*Score.bonusScoreVal).ToString() + " M";
		txtEndScore.text = (Score.GameMaxDist + Score.bonusScore*Score.bonusScoreVal).ToString() + " M";
		// The high-score label shows Score.LastMaxDist, not the current run's score.
		txtHighScore.text = Score.LastMaxDist.ToString() + " M";
		
		if(animMeni != null){
			animMeni.SetTrigger("Prikazi");
		}
		if(audioC != null){
			audioC.PlayGameOver();
			// Starts only when audioC exists, because WaitHighScore uses audioC without a check.
			StartCoroutine(WaitHighScore());
		}
	}

	IEnumerator WaitHighScore(){
		yield return new WaitForSeconds(1.2f);
		audioC.PlayNewHighScore();
	}

	//funkcija koja se pokrece sa animacije prepoznavanja
	public void MeniScoreDownAnimEnd(){
		btnPause.GetComponent<Button>().interactable = false; 
	}
	
	//funkcija koja se pokrece sa animacije prepoznavanja
	public void MeniScoreUpAnimEnd(){
		// After game over, any finished hide animation loads a scene; during play only "home"
		// does.
		if(igra.bKrajIgre){
			UcitajScenu();
			return;
		}

			if(btnClicked == "home")
			UcitajScenu();
	}



	public void UcitajScenu(){
		switch (btnClicked){
		case "restart": //restart desava level gde se nalazimo.
			int br = Mathf.CeilToInt(Random.Range (0, 10));
			if (br > 5) {
				Application.LoadLevel ("igra");
			} else {
				Application.LoadLevel ("igra");
			}
			break;
		// Any other btnClicked value matches no case, so no scene is loaded.
		case "home":Application.LoadLevel("meni");break;
		}
	}
}
