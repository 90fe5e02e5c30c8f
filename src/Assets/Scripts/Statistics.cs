/*
 * Keeps lifetime statistics in PlayerPrefs under short keys. Each Add method reads the stored
 * value, adds to it and writes it back, and each static field keeps the last value read or
 * written. The two format methods turn stored seconds into hh:mm:ss text.
 */
using UnityEngine;

 
 
public class Statistics : MonoBehaviour {
	//Varijable PlayTime,ItemsCollected,GamesPlayed se svaki put nanovo učitavaju, a Longest se skoro nikad
	public static int PlayTime = 0;
	public static int ItemsCollected;
	public static int GamesPlayed;
	public static int LongestPlayTime;
	public static int TotalDistance;
	

//resetuje sve sačuvane rezultate
public static void ResetPlayerPrefs()
	{
		// This also erases the MD and MDP record keys that Score uses.
		PlayerPrefs.DeleteAll();
	}

    //VREME
	public static void AddPlayTime(int PTime)
	{
        PlayTime = PlayerPrefs.GetInt("PT", 0);
        PlayTime += PTime;

        PlayerPrefs.SetInt("PT", PlayTime);

        // LPT changes only when this single session is longer than the stored longest one, while
        // PT keeps the running total.
        if (PTime > GetLongestPlayTime())
        {
            PlayerPrefs.SetInt("LPT", PTime);
        }
	}
	
	public static int GetPlayTime()
	{
		PlayTime = PlayerPrefs.GetInt("PT", 0);
		return PlayTime;
	}
	public static int GetLongestPlayTime()
	{
		return PlayerPrefs.GetInt("LPT",0);
	}
	
	
	//formatiran prikaz string
	public static string GetFormatedLongestTimePlayed()
	{
		int totalSeconds = GetLongestPlayTime();
		int seconds = totalSeconds % 60;
		// Example: 3725 seconds gives 5 seconds, 3720 / 60 = 62 % 60 = 2 minutes and 1 hour, so
		// the text is 01:02:05.
		int minutes = Mathf.FloorToInt((totalSeconds - seconds)/60) %60;
		int hours = Mathf.FloorToInt((totalSeconds - (minutes*60) - seconds)/3600);
		string niceTime = hours.ToString().PadLeft(2,'0') + ":" + minutes.ToString().PadLeft(2,'0') + ":"+ seconds.ToString().PadLeft(2,'0');
		return niceTime;
	}
	
	public static string GetFormatedTimePlayed()
	{
		int totalSeconds = GetPlayTime();
		int seconds = totalSeconds % 60;
		int minutes = Mathf.FloorToInt((totalSeconds - seconds)/60) %60;
		// Hours are not wrapped, so more than 99 hours simply gives a wider first field.
		int hours = Mathf.FloorToInt((totalSeconds - (minutes*60) - seconds)/3600);
		
		string niceTime = hours.ToString().PadLeft(2,'0') + ":" + minutes.ToString().PadLeft(2,'0') + ":"+ seconds.ToString().PadLeft(2,'0');
		return niceTime;
	}

    //Kovanice
	public static void AddItemsCollected(int itemsCollected)
	{
        ItemsCollected = PlayerPrefs.GetInt("IC", 0);
        ItemsCollected += itemsCollected;
        PlayerPrefs.SetInt("IC", ItemsCollected);
	}
	
	public static int GetItemsCollected()
	{
		ItemsCollected = PlayerPrefs.GetInt("IC",0);
		return ItemsCollected;
	}

    //distanca
	public static void AddDistance(int distance)
	{
		TotalDistance = PlayerPrefs.GetInt("TD",0);
		TotalDistance += distance;
		PlayerPrefs.SetInt("TD", TotalDistance);
	}
	
	public static int GetTotalDistance()
	{
		TotalDistance = PlayerPrefs.GetInt("TD",0);
		return TotalDistance;
	}
	
	public static int GetMaxDist()
	{
		// Reads the same MD key that Score.SetMaxDist writes.
		return PlayerPrefs.GetInt("MD",0);
	}
	
	public static void AddGamesPlayed()
	{
		GamesPlayed = PlayerPrefs.GetInt("GP", 0);
		GamesPlayed++;
		PlayerPrefs.SetInt("GP", GamesPlayed);
	}
	

	public static int GetGamesPlayed()
	{
		GamesPlayed = PlayerPrefs.GetInt("GP", 0);
		return GamesPlayed;
	}
	
} // Klasa
