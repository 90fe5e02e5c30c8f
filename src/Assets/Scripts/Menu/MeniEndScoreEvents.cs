/*
 * Passes the end-score menu's animation events to the Interfejs component on the main camera,
 * which Start looks up.
 */
using UnityEngine;

public class MeniEndScoreEvents : MonoBehaviour {
	
	private Interfejs intf;

	void Start () {
		intf = Camera.main.transform.GetComponent<Interfejs>();
	}

	//poziva animator (modifikovani animator)
	public void UpAnimEnd() {
		intf.MeniScoreUpAnimEnd();
	}

	public void DownAnimEnd() {
		intf.MeniScoreDownAnimEnd();
	}

	public void PaukAnim() {
	}
}
