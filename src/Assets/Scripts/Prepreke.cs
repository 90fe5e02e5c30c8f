/*
 * Builds an endless track ahead of the object it is attached to by reusing a fixed set of obstacle
 * transforms and bonus groups, and places collectible items from a pool. Start places the first
 * two obstacles. Each frame, Update checks whether this object has passed the current obstacle. If
 * it has, Update either places the next obstacle ahead or, every few obstacles, puts a bonus group
 * in front of it. The indices prethodna, trenutna and sledeca rotate so the same obstacle is not
 * picked again too soon. A wall collision ends the run through Igra and Score, and an item trigger
 * raises the bonus count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Prepreke : MonoBehaviour 
{
	private float sirinaTrenutne;
	public Transform[] preprekeLista;
	public Transform[] bonusLista;
	/// <summary>
	/// Indices into preprekeLista for the obstacle behind, the one in play and the one already
	/// placed ahead; they stay -1 until Start picks them.
	/// </summary>
	private int prethodna = -1,trenutna = -1,sledeca = -1;
	
	private int trenutnaB;
	private float maxRazmak = 13;
	private float minRazmak = 10;
	/// <summary>
	/// Counts obstacles placed since the last bonus group; when it reaches sledeciBonus, the next
	/// advance inserts a bonus group.
	/// </summary>
	private int brojacPrepreka = 1;
	private int sledeciBonus = 4;

	private Audio audioC;

	public GameObject prefItem;
	private List<poolItem> poolItemsList = new List<poolItem>();
	/// <summary>
	/// Off-screen spot where inactive items are parked.
	/// </summary>
	Vector3 hidePos = new Vector3(100,-100,0);

	private Animator animTxtBonus;
	private Igra igra;
	private Score score;
	private Transform MaxDistLine;
	
	void Start()
	{
		igra = Camera.main.GetComponent<Igra>();
		score = Camera.main.GetComponent<Score>();

		trenutna = Mathf.FloorToInt(Random.Range(0, preprekeLista.Length));
		// The int overload of Random.Range excludes the upper bound, so this needs at least two
		// obstacles or the loop never ends.
		do
          {
             sledeca = Mathf.FloorToInt(Random.Range(0, preprekeLista.Length));
         }while(sledeca == trenutna);

		foreach(Transform x in preprekeLista[trenutna])
		{   //računa širinu tiles sa svim dečijim objektima
            if(x.localPosition.x > sirinaTrenutne)
            {   //širina prepreke = duzina njenog najduzeg tile-a
                sirinaTrenutne = x.localPosition.x;
            }
		}

        //jedna je trenutna a sledeća iza nje 
		preprekeLista[trenutna].transform.position = new Vector3(10  , -3, 0);
		// Example: a width of 4 and a gap floored from the range 10 to 13 put the next obstacle at
		// x 24, 25 or 26.
		preprekeLista[sledeca].transform.position = new Vector3(preprekeLista[trenutna].transform.position.x + sirinaTrenutne + 
                                                                 Mathf.FloorToInt(Random.Range(minRazmak,maxRazmak)), -3, 0);
		MaxDistLine = GameObject.Find("MaxDistLine").transform;
		// With no stored record, the line is parked at (-100,-100) off screen.
		if(score.GetMaxDist() > 0)
		{
			MaxDistLine.position = new Vector3 (score.GetMaxDistPosCorrection(),0,0);
		}
		else
		{
			MaxDistLine.position = new Vector3 (-100,-100,0);
		}
		animTxtBonus = GameObject.Find ("txtBonus").GetComponent<Animator>();
		if(GameObject.Find ("AUDIO") != null)
		{
		  audioC = GameObject.Find("AUDIO").transform.GetComponent <Audio>();
		  
		}
       
	}

	void PodesiSledecuPrepreku()
	{
		sirinaTrenutne = 0;
		prethodna = trenutna;
		trenutna = sledeca;

		// This excludes both the current and the previous obstacle, so the loop only finishes when
		// at least three obstacles exist.
		do
        {
		 sledeca = Mathf.FloorToInt(Random.Range(0, preprekeLista.Length));
		}while(sledeca == trenutna || sledeca == prethodna);

		foreach(Transform x in preprekeLista[trenutna])
		{//računa širinu tiles sa svim dečijim objektima
            if(x.localPosition.x > sirinaTrenutne)
            {//širina prepreke = duzina njenog najduzeg tile-a
                sirinaTrenutne = x.localPosition.x;
            }
		}
		preprekeLista[sledeca].transform.position = new Vector3(preprekeLista[trenutna].transform.position.x + sirinaTrenutne + 
                                                                Mathf.FloorToInt(Random.Range(minRazmak,maxRazmak)), -3, 0);

        PodesiBonusItem(true);
		
	}

	/// <summary>
	/// First parks every active item more than 12 units behind this object. Then, when bItem is
	/// true, it has a 3 in 10 chance of spawning an item at each child tagged itemPos of the
	/// obstacle just placed ahead.
	/// </summary>
	void PodesiBonusItem(bool bItem)
	{
		foreach(poolItem p in poolItemsList)
		{
			if(p.IsActive)
			{
				if(p.item != null)
				{
					if(p.item.transform.position.x < this.transform.position.x - 12)
					{
						p.item.collider2D.enabled = false;
						p.IsActive = false;
						p.item.transform.position = hidePos;
					}
				}
			}
		}

		if(bItem)
		{
			if(Random.Range(0,10) < 3)
			{
				foreach(Transform x in preprekeLista[sledeca])
				{
					if(x.tag== "itemPos")
					{
						KreirajItem(x.position.x, x.position.y);
				
					}
				}
			}
		}
	}

	void PodesiBonusItem2(int _trenutnaB)// ubacuje item na pozicije bonus grupe
	{
		foreach(Transform x in bonusLista[_trenutnaB])
		{
			if(x.tag== "itemPos")
			{
				KreirajItem(x.position.x, x.position.y);
				
			}
		}
	}
	
	/// <summary>
	/// Places a random bonus group right after the current obstacle at y 0, fills it with items,
	/// and then puts the next obstacle after that group.
	/// </summary>
	void PodesiSledecuBonusGrupu()
	{

		prethodna = trenutna;
		trenutna = sledeca;
		sirinaTrenutne = 0;

		foreach(Transform x in preprekeLista[trenutna])
		{   //računa širinu trenutne prepreke
			if(x.localPosition.x > sirinaTrenutne)
			{
				sirinaTrenutne = x.localPosition.x;
			}
		}

		trenutnaB = Mathf.FloorToInt(Random.Range(0,bonusLista.Length));
            //BONUS
			bonusLista[trenutnaB].transform.position = new Vector3((preprekeLista[trenutna].transform.position.x 
                                       + sirinaTrenutne + Random.Range(minRazmak, maxRazmak)), 0, 0);

			PodesiBonusItem2(trenutnaB);
		
		do{
		   sledeca = Mathf.FloorToInt(Random.Range(0, preprekeLista.Length));
		}while(sledeca == trenutna || sledeca == prethodna);

		sirinaTrenutne = 0;
        //tražimo najdužu od svih tile-a
		foreach(Transform x in bonusLista[trenutnaB])
		{   
			if(x.localPosition.x > sirinaTrenutne)
            {
                // The stored value is half of a child's local x, and the next obstacle's offset
                // uses that halved value.
                sirinaTrenutne = x.localPosition.x/2;
			}
		} // DODAJEMO ostatak trenutnog bonusa i duzinu sledece prepreke da bi odredili njenu poziciju
		preprekeLista[sledeca].transform.position = new Vector3(bonusLista[trenutnaB].transform.position.x + sirinaTrenutne +
                                                                Random.Range(minRazmak,maxRazmak), -3, 0);
		// Passing false only recycles items already passed, because the bonus group got its items
		// from PodesiBonusItem2.
		PodesiBonusItem(false);
	}

	/// <summary>
	/// Reuses the first inactive pool entry that still has an object. If there is none, it
	/// instantiates prefItem and names it IT_ plus its pool index, so with 3 entries the new one is
	/// IT_3. OnTriggerEnter2D finds entries by that name.
	/// </summary>
	public void KreirajItem(float pozX,float pozY)
	{
		poolItem p = null;
		foreach(poolItem pi in poolItemsList)
		{
			if(!pi.IsActive && pi.item !=null)
			{
				p = pi;
				break;
			}
		}
		if(p == null)
		{
			int brojacUpool = poolItemsList.Count;
			GameObject item = Instantiate(prefItem) as GameObject;
			item.name = "IT_"+brojacUpool.ToString();
			p = new poolItem{item = item, IsActive = true};
			poolItemsList.Add(p);
		}

		if(p.item.transform.tag != "item")
		{
			p.item.transform.tag = "item";
		}

		p.item.transform.position = new Vector3(pozX, pozY,0);
		p.item.collider2D.enabled = true;
		p.IsActive = true;

	}

	void Update () 
	{// kada je udaljenost između objekata manja od 0 stavljamo novu prepreku
		// The counter starts at 1 and sledeciBonus at 4, so the first three advances place
		// ordinary obstacles and the fourth inserts a bonus group.
		if(brojacPrepreka < sledeciBonus)
          {
			if(this.transform.position.x >= preprekeLista[trenutna].transform.position.x)
			 {
				PodesiSledecuPrepreku();
				brojacPrepreka ++;
			}
		}
		else
          {
			if(this.transform.position.x >= preprekeLista[trenutna].transform.position.x)
			 {
				PodesiSledecuBonusGrupu();
				brojacPrepreka = 0;
				// The int overload gives 2 to 5 obstacles before the next bonus group.
				sledeciBonus = Mathf.FloorToInt(Random.Range(2,6));
			}
		}
        //INKREMENTALNO TEŽINA SE POVEĆAVA U ZAVISNOSTI OD REZULTATA
        maxRazmak = 13 - (Score.GameMaxDist/500f);
        // Example: a GameMaxDist of 1000 gives 13 - 2 = 11, and from 1500 on the clamp holds it at
        // 10.
        if (maxRazmak < minRazmak) maxRazmak = minRazmak;
	}

	void OnCollisionEnter2D(Collision2D other)
	 {
		if(other.transform.tag == "wall")
		 {
			igra.HitWall();
			score.UpisKraj();
		 }
	}

    //KADA DOĐE DO ITEMA
	void OnTriggerEnter2D(Collider2D other)
    {
		if(other.transform.tag == "item")
		{
			audioC.PlayItem();
			foreach(poolItem p in poolItemsList)
			{
				if(p.item.name == other.name)
				{
					StartCoroutine(UgasiItem(p));
					p.item.collider2D.enabled = false;
					animTxtBonus.SetTrigger("tBonus");
					p.IsActive = false;
					Score.bonusScore++;
					
					// Each collected item moves the record line back by 5 / 0.5 = 10 units, so the
					// line is redrawn after bonusScore changes.
					if(score.GetMaxDistPosCorrection() > 0)
					{
						MaxDistLine.position = new Vector3 (score.GetMaxDistPosCorrection(),0,0);
					}
					else
					{
						MaxDistLine.position = new Vector3 (-100,-100,0);
					}
					break;
				}
			}
			
		}
	}

	/// <summary>
	/// Waits one frame before parking the item at hidePos.
	/// </summary>
	IEnumerator UgasiItem(poolItem pIt)
	{
		yield return  null;
		pIt.item.transform.position = hidePos;
		pIt.IsActive = false;
	}
}
