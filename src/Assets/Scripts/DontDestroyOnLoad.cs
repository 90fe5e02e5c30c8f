/*
 * Runs a timed splash. After delay seconds it shows a loading bar that fills toward full, and
 * after a second delay it sets GlavniMeni.bSplash and loads the "meni" scene.
 */
using UnityEngine;
using System.Collections;

public class DontDestroyOnLoad : MonoBehaviour {
	public GameObject	loadingBar;
	float				fillAmount;

	public GameObject	loadingPanel;
	public float		delay = 3f;

	void Awake()
	{
		loadingBar.SetActive (false);

		loadingPanel.SetActive (false);
	}
	
	IEnumerator Start ()
	{
		yield return new WaitForSeconds (delay);

		loadingBar.SetActive (true);

			loadingPanel.SetActive (true);
		
			fillAmount = 1.0f;

			StartCoroutine (LoadingFilling ());
	}

	IEnumerator LoadingFilling () {
		yield return new WaitForSeconds (delay);
		
		GlavniMeni.bSplash = true;

		Application.LoadLevel ("meni");
	}


	void Update () {
		// Closes 3% of the remaining gap each frame, so the fill speed depends on frame rate.
		// Before Start sets the target to 1, the fill eases toward 0.
		loadingBar.GetComponent<UnityEngine.UI.Image> ().fillAmount = Mathf.Lerp (loadingBar.GetComponent<UnityEngine.UI.Image> ().fillAmount, fillAmount, 0.03f );
	}
}
