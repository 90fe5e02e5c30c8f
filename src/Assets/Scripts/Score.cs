/*
 * Measures how far the object named root has moved from its start and keeps the run's best
 * distance in static GameMaxDist. It also stores the record distance and position in PlayerPrefs
 * under MD and MDP. Start resets the static counters, and UpisKraj, called when a run ends, adds
 * the bonus items to the record and updates lifetime Statistics.
 */
using UnityEngine;

public class Score : MonoBehaviour 
{
	private Transform pet;
	private float startPos;
	private float currentPos;
	private int CurrDist;
	public  static  int GameMaxDist;
	public  static  int MaxDist;
	public  static  int LastMaxDist;
	private float MaxDistPos;
	public  static int bonusScore;
	public float distScale = 0.5f;
	public static int bonusScoreVal = 5;

	private Igra igra;
	
	void Start()
	{
        igra = Camera.main.transform.GetComponent<Igra>();
		pet = GameObject.Find("root").transform;
		startPos = pet.position.x;
		bonusScore = 0;
		GameMaxDist = 0;
		MaxDist = GetMaxDist();
		LastMaxDist = MaxDist;
	}

	void Update () 
	{
		if(!igra.bZaustavi)
		{
			currentPos = pet.position.x;
			// Example: 37 units from the start at a scale of 0.5 gives a floor of 18.
			CurrDist = Mathf.FloorToInt((currentPos - startPos) * distScale);
			
			
            if (GameMaxDist < CurrDist)  GameMaxDist = CurrDist;
          }
	}
	
	public void SetMaxDist (int _MaxDist, float _maxDistPos)
	{
		LastMaxDist = PlayerPrefs.GetInt("MD",0);
		// Writes only when the new distance beats the stored one, so a shorter run leaves the
		// record unchanged.
		if(LastMaxDist < _MaxDist)
			{
				PlayerPrefs.SetInt("MD", _MaxDist);
			   PlayerPrefs.SetFloat("MDP", _maxDistPos); //sačuvana pozicija na kojoj je pao russ
				MaxDistPos = _maxDistPos;
				MaxDist = _MaxDist;
		    }
	}

	public int GetMaxDist()
	{
		MaxDist = PlayerPrefs.GetInt("MD",0);
		return MaxDist;
	}
	
	public float GetMaxDistPos()
	{
		MaxDistPos = PlayerPrefs.GetFloat("MDP",0);
		return MaxDistPos;
	}
	
	public float GetMaxDistPosCorrection()
	{
      MaxDistPos = GetMaxDistPos(); // Sačuvana pozicija na kojoj je pao russ
      // Example: 2 items give 2 * 5 / 0.5 = 20 units subtracted from the stored position.
      float _MaxDistPos = MaxDistPos - bonusScore * bonusScoreVal/ distScale; // Svaki bonus item = 5m
		
	  return _MaxDistPos;
	}
	
	public void UpisKraj()
    {   //setuje max rezultate pozicija 
		// Example: a GameMaxDist of 120 with 3 items records 135, at currentPos plus 30 units.
		SetMaxDist(GameMaxDist + bonusScore * bonusScoreVal  , currentPos + bonusScore * bonusScoreVal /distScale);

        Statistics.AddPlayTime(Mathf.FloorToInt(igra.vreme));
		Statistics.AddItemsCollected(bonusScore);
		Statistics.AddGamesPlayed();
		Statistics.AddDistance(GameMaxDist);
	}
	
}
