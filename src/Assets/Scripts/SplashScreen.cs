/*
 * Waits three seconds after start, sets GlavniMeni.bSplash and loads the scene named meni.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {
	
	void Start () 
	{
		StartCoroutine(WaitToStart());
	}
	
    IEnumerator WaitToStart () 
    {
        yield return new WaitForSeconds(3);
        GlavniMeni.bSplash = true;
        Application.LoadLevel("meni");
    }
	
}
