/*
 * Passes the pause menu's animation-end events to the main camera's Interfejs, using the
 * score-menu callbacks.
 */
using UnityEngine;

public class MeniPauzaEvents : MonoBehaviour {

	private Interfejs intf;
	
	void Start () {
		intf = Camera.main.transform.GetComponent<Interfejs>();
	}
	
	public void UpAnimEnd() {
		intf.MeniScoreUpAnimEnd();
	}
	
	public void DownAnimEnd() {
		intf.MeniScoreDownAnimEnd();
	}

	public void PaukAnim() {
	}
}
