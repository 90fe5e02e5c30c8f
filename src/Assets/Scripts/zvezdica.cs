using UnityEngine;
using System.Collections;

public class zvezdica : MonoBehaviour 
{
	
	private Transform zv;
	private Animator anim;
	private Transform[] pos = new Transform[3];

	void Start () 
	{
		zv = this.transform.Find ("zvezdica");//kačimo za objekat po imenu
		anim = zv.GetComponent <Animator>();

		pos[0] = this.transform.Find("pos01");
		pos[1] = this.transform.Find("pos02");
		pos[2] = this.transform.Find("pos03");

		//slaje 3 pozicije u niz
		StartCoroutine(Glow(Random.Range(1,8))); // vreme sa kog pozivamo Glow metodu van runde
	}
	
	
    /// <summary>
    /// vreme is a whole number of seconds from 1 to 7, because integer Random.Range excludes its
    /// max.
    /// </summary>
    IEnumerator Glow(float vreme)
	{
       yield return new WaitForSeconds(vreme);// vreme starta od 1-7 sek
		anim.SetTrigger("tZvezdica");//setuje triger da se pokrene animacija
		// Flooring a value in 0–2.99 gives an index of 0, 1 or 2, never 3.
		zv.position = pos[Mathf.FloorToInt(Random.Range(0f,2.99f))].position;
		// Each run starts the next one, so one loop runs for the object's lifetime.
		StartCoroutine(Glow(Random.Range(1,8)));//opet poziva funkciju za pojavljivanje nakon 1-7sek
	}
}
