/*
 * Shows a 3-2-1 countdown over a shade panel, then resumes the game through the Igra component on
 * the same object. The shade is hidden by moving it off screen. StopCountDown ends a running count
 * early and resumes at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CountDown : MonoBehaviour {
	Text txtCountDown;
	GameObject Shade;
	
	bool bCount;

	void Start() {
		Shade = GameObject.Find("Shade");
		Shade.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(-1000f, -1000f, 0f);

		txtCountDown = GameObject.Find ("txtCountDown").GetComponent <Text> ();
		txtCountDown.text = string.Empty;
	}

	public void StartCountDown()
	{
		StartCoroutine (Count ());
	}

	public void StopCountDown () {
		// Acts only while Igra reports bZaustavi and a count is running. StopAllCoroutines also
		// ends Count, so Nastavi is not called again.
		if (transform.GetComponent<Igra> ().bZaustavi && bCount) {

			StopAllCoroutines ();

			Shade.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(-1000f, -1000f, 0f);
			txtCountDown.text = string.Empty;

			transform.GetComponent<Igra> ().Nastavi ();

			bCount = false;
		}
	}

	IEnumerator Count() // igra treba da radi normalno, bez da je usporena
	{
		bCount = true;
		txtCountDown.text = string.Empty;

		Shade.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 0, 0);

		txtCountDown.text = "3";
		// WaitForSeconds counts scaled time, so waiting timeScale seconds lasts about one real
		// second; at timeScale 0.5 it waits 0.5 game seconds.
		yield return new WaitForSeconds(Time.timeScale);
		
		txtCountDown.text = "2";
		yield return new WaitForSeconds(Time.timeScale);

		txtCountDown.text = "1";
		yield return new WaitForSeconds(Time.timeScale);

		Shade.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(-1000f, -1000f, 0f);
		transform.GetComponent<Igra> ().Nastavi ();
		txtCountDown.text = string.Empty;

		bCount = false;
	}

	void Update (){}
}
