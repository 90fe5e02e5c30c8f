/*
 * Bridges a Unity scene and the Android activity. Public methods look up
 * UnityPlayer.currentActivity through JNI and call a named Java method on it. Private methods
 * taking one string receive the replies, which arrive later as keywords or '#'-separated fields;
 * each reply is turned into a status text that is logged, and a few outcomes are stored in static
 * flags. Awake gives the GameObject the class name as a fixed name, which name-based messaging
 * such as Unity's UnitySendMessage needs to reach it. Every Java call sits in a catch-all, so a
 * failed call is only logged and the caller gets no error.
 */
using UnityEngine;
using System;
using System.Globalization;

[RequireComponent(typeof(Input))]

public class ZenvirixCMS : MonoBehaviour
{
	//Common
	private string statusText;

	private string optionID;
	private string fieldID;


	/// <summary>
	/// Set by onCMSReady on each "true" or "false" message; any other message leaves it unchanged.
	/// </summary>
	public static bool cmsReady;
	/// <summary>
	/// Set to true by BannerAlert on "Ready"; nothing in this class sets it back to false.
	/// </summary>
	public static bool bannerReady;
	public static bool startInterstitialShow;
	//For passing the object through scenes

	private static ZenvirixCMS instance = null;

	/// <summary>
	/// The first read searches the loaded scenes for a ZenvirixCMS and caches it. Awake never
	/// assigns this field, so it stays null and is searched again on each read until an instance
	/// exists.
	/// </summary>
	public static ZenvirixCMS Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(ZenvirixCMS)) as ZenvirixCMS;
			}
			
			return instance;
		}
	}

	/// <summary>
	/// Read only in Awake, so changing it after Awake has no effect on persistence.
	/// </summary>
	public bool transferObjectsBetweenScenes = true; // if you want object to persist between scenes, set this !

	void Awake()
	{
		this.gameObject.name = this.GetType().Name;
		if (transferObjectsBetweenScenes)
		{
			DontDestroyOnLoad (this.gameObject);
		}	

	}

	void Start ()
	{			
	}

	void Logger( string text )
	{
		Debug.Log (text);
	}
	
	//Callbacks from android

	void onCMSReady (string msg)
	{
		// Only "true" and "false" change state. Any other message relogs the last status text,
		// which is null if no callback has set it yet.
		switch (msg)
		{
		case "true":
			cmsReady = true;
			statusText = "CMS je inicijalizovan :)";
			break;
		case "false":
			statusText = "Doslo je do greske, CMS jos uvek nije inicijalizovan!";
			cmsReady = false;
			break;
		default:
			break;
		}

		Logger (statusText);
	}

	public void TurnOffUserInteraction()
	{
		Logger ("TurnOffUserInteraction");
		Input.TurnOffUserInteraction ();
	}

	public void TurnOnUserInteraction()
	{
		Logger ("TurnOnUserInteraction");
		Input.TurnOnUserInteraction ();
	}


	void ValueFromServer( string msg )
	{
		string[] msgs;

		// Expects "option#field#value": for "shop#dailyReward#5" the option is "shop", the field
		// "dailyReward" and the value "5". Fewer than three parts throws IndexOutOfRangeException;
		// a '#' inside the value splits it, and only the part before it is kept.
		msgs = msg.Split('#');

		string valueSaved = msgs[2];
		string processed_optionID = msgs[0];
		string processed_fieldID =  msgs[1];

		statusText = "Procitana vrednost za option:" + processed_optionID + " i field:" + processed_fieldID + " sa servera je: " + valueSaved;

		switch(processed_fieldID)
		{
		case "dailyReward":
			break;
		case "facebookPostReward":
			break;
		default:
			break;
		}

		Logger (statusText);
	}
		

//Banner ads
	void BannerAlert(string message)
	{
		// "Unavailable" only changes the text; bannerReady keeps whatever value it had.
		switch (message)
		{
		case "Ready":
			statusText = "Banner ready!";
			bannerReady = true;
			break;
		case "Unavailable":
			statusText = "Banner unavailable!";
			break;
		default:
			break;
		}

		Logger (statusText);
	}
	//End of banner ads


	void RewardFinished(string amount)
	{
		string rewardAmount = string.Empty;

		// An empty amount logs just "Reward finnished ", while "50" appends "Nagrade : 50". A null
		// amount passes this check, and the concatenation treats null as empty, giving "Nagrade :
		// ".
		if (amount != string.Empty)
		{
			rewardAmount = "Nagrade : " + amount;
		}

		statusText = "Reward finnished " + rewardAmount;

		Logger (statusText );
	}
	
	void isActionLoadedResult (string fullMessage)
	{

		string[] messageParts;
		
		// Expects "status#name", for example "Ready#bonus"; a message without '#' throws
		// IndexOutOfRangeException on the second part.
		messageParts = fullMessage.Split('#');
		
		string isReadyVar = messageParts[0];

		string adID = messageParts[1];

		switch (isReadyVar)
		{
		case "Ready":
			statusText = "Action sa imenom: " + adID + " je dostupan";
			break;
		case "NotReady":
			statusText = "Action sa imenom: " + adID + " nije dostupan";
			break;
		default:
			break;
		}

		Logger (statusText);
	}

	void CurrentTime(string date)
	{
		// The text must match this pattern exactly or FormatException is thrown, and nothing here
		// catches it. The parsed value is printed with the current culture's default format.
		DateTime parsedDate = DateTime.ParseExact( date, "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture );

		statusText = "Trenutno vreme na serveru je: " + parsedDate.ToString ();

		Logger (statusText );

	}

	
	//Unity clicked button handlers

	public void ShowBanner(string actionName)
	{
		statusText = "Kliknut je ShowBanner";

		Logger( statusText );
		
		// The using blocks dispose the JNI references to the class and the activity. The catch
		// takes every exception, so where the Java class is unavailable the handler just logs and
		// returns.
		try
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) 
				{
					// The Java call returns nothing here; any answer has to come back as a
					// separate message.
					obj_Activity.Call ("showBanner", actionName);
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}

	public void HideBanner()
	{
		statusText = "Kliknut je HideBanner";
		
		Logger( statusText );
		
		try
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) 
				{
					obj_Activity.Call ("hideBanner");
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}
	
	public void GetCurrentTimeFromServer()
	{
		statusText = "Kliknuto je GetCurrentTimeFromServer";
		
		Logger( statusText );
		
		try
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) 
				{
					obj_Activity.Call ("getCurrentTimeFromServer");
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}

	public void StartCMSAction(string actionName)
	{
		statusText = "Kliknut je StartCMSAction za " + actionName;
		
		Logger( statusText);
		
		try
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) 
				{
					obj_Activity.Call ("startAction", actionName);
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}
	
	
	public void IsActionLoaded(string actionName)
	{
		// A null actionName throws NullReferenceException here, before the try, so that error is
		// not caught.
		statusText = "Kliknut je isActionLoaded za ID " + actionName.ToString() ;
		
		Logger( statusText );
		
		try
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) 
				{
					obj_Activity.Call ("isActionLoaded", actionName.ToString());
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}

	public void GetValueFromServer (string optionName, string valueName)
	{
		// Both names are dereferenced outside the try, so a null argument throws instead of being
		// logged.
		statusText = "Kliknut je GetValueFromServer sa optionName-om: : " + optionName.ToString()  + " valueName-om: "  + valueName.ToString();
		
		Logger( statusText );
		
		try
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) 
				{
					// The Java method "getValue" takes the two names in this order as strings.
					obj_Activity.Call ("getValue", optionName, valueName);
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}

	//app specific GUI

	public void  RemoveADs()
	{
	}
	
//Depprecated methods beging here

	[System.Obsolete]
	void VideoADAlert(string message)
	{
		// Maps the five known events to texts; any other message relogs the previous status text.
		switch (message)
		{
		case "Ready":
			statusText = "VIDEO IS READY";
			break;
		case "NotReady":
			statusText = "VIDEO IS NOT READY";
			statusText = "Video nije dostupan";
			break;
		case "Started":
			statusText = "VIDEO AD STARTED";
			break;
		case "Ended":
			statusText = "VIDEO AD ENDED";
			break;
		case "Reward":
			statusText = "Dobio si nagradu od XXX coin-a";
			break;
		default:
			break;
		}
		
		Logger(statusText);
	}

	[System.Obsolete]
	void InterstitialStatus (string fullMessage)
	{
		
		string[] messageParts;
		
		// Same "status#ID" layout and index errors as isActionLoadedResult.
		messageParts = fullMessage.Split('#');
		
		string isReadyVar = messageParts[0];
		string interstitialID = messageParts[1];
		
		switch (isReadyVar)
		{
		case "Ready":
			statusText = "Interstitial sa ID-jem: " + interstitialID + " je dostupan";
			break;
		case "NotReady":
			statusText = "Interstitial sa ID-jem: " + interstitialID + " nije dostupan";
			break;
		default:
			break;
		}
		
		Logger (statusText);
	}
	
	[System.Obsolete]
	void ReturnedValueFromServer( string msg )
	{
		string[] msgs;
		
		// Field order is "value#option#field", the reverse of ValueFromServer. Only option "10"
		// with field "83" or "102", and option "12" with field "100", produce a new text. For
		// example, "7#10#83" gives "Procitana vrednost 1 sa servera je: 7 ...". Any other
		// combination relogs the previous text.
		msgs = msg.Split('#');
		
		string valueSaved = msgs[0];
		string processed_optionID = msgs[1];
		string processed_fieldID =  msgs[2];
		
		switch(processed_optionID)
		{

		case "10":

			switch (processed_fieldID) 
			{
			case "83":
				statusText = "Procitana vrednost 1 sa servera je: " + valueSaved + " , za optionID: " + processed_optionID + " , za fieldID: " + processed_fieldID;
				break;

			case "102":
				statusText = "Procitana vrednost 2 sa servera je: " + valueSaved + " , za optionID: " + processed_optionID + " , za fieldID: " + processed_fieldID;
				break;
			default:
				break;
			}

			break;

		case "12":

			switch (processed_fieldID) 
			{
			case "100":
				statusText = valueSaved + " , optionID: " + processed_optionID + " , fieldID: " + processed_fieldID;
				break;
			default:
				break;
			}

			break;

		default:
			break;
			
		}

		Logger (statusText);
	}

	[System.Obsolete]
	public void ShowBanner(int ID)
	{
		// The ID is ignored and Java showBanner is called with no argument, unlike the string
		// overload. The click text is also never logged.
		statusText = "Kliknut je ShowBanner";
		
		try
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) 
				{
					obj_Activity.Call ("showBanner");
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}

	[System.Obsolete]
	public void SetOptionID(int option_ID)
	{
		// Stored as a decimal string and read by the parameterless GetValueFromServer, so this
		// must be called first.
		optionID = option_ID.ToString ();
	}
	
	
	[System.Obsolete]
	public void SetFieldID(int field_ID)
	{
		// Pairs with SetOptionID; both must be set before the parameterless GetValueFromServer
		// runs.
		fieldID = field_ID.ToString ();
	}
	
	
	[System.Obsolete]
	public void ShowVideoAd( int ID )
	{
	}
	
	[System.Obsolete]
	public void IsVideoReady(int ID)
	{
		// The integer ID is sent to Java as its decimal string.
		statusText = "Kliknut je isVideoReady za ID " + ID.ToString() ;
		
		try
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) 
				{
					obj_Activity.Call ("isVideoReady", ID.ToString());
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}
	
	[System.Obsolete]
	public void IsInterstitialReady (int ID)
	{
		statusText = "Kliknut je IsInterstitialReady za ID " + ID.ToString() ;
		
		try
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) 
				{
					// The Java method name is matched exactly, including the capital I, which
					// differs from the lower-case names used elsewhere.
					obj_Activity.Call ("IsInterstitialReady", ID.ToString());
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}
	
	[System.Obsolete]
	public void GetValueFromServerWithValues (int option_ID , int field_ID )
	{
		statusText = "Kliknut je GetValueFromServer sa optionID-jem: " + option_ID.ToString()  + " , i fieldID-jem: "  + field_ID.ToString();
		
		try
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) 
				{
					// IDs go to Java as decimal strings, so 10 and 83 become "10" and "83".
					obj_Activity.Call ("getValueFromServer", option_ID.ToString(), field_ID.ToString());
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}
	
	[System.Obsolete]
	public void GetValueFromServer ()
	{
		// If SetOptionID or SetFieldID was never called, the field is null and ToString throws
		// here, outside the try.
		statusText = "Kliknut je GetValueFromServer sa optionID-jem: " + optionID.ToString()  + " , i fieldID-jem: "  + fieldID.ToString();
		
		try
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) 
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) 
				{
					obj_Activity.Call ("getValueFromServer", optionID.ToString(), fieldID.ToString());
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}
	[System.Obsolete]
	public void ShowZenvirixCMSInterstial(int ID) 
	{
		statusText = "Kliknut je ShowInterstial/VideoAd sa ID-jem: " + ID.ToString();
		
		try 
		{
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer" ))
			{
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) 
				{
					// The ID is passed as a string to a Java method named
					// ShowZenvirixCMSInterstitial.
					obj_Activity.Call ("ShowZenvirixCMSInterstitial", ID.ToString());
				}
			}
		}
		catch
		{
			Logger("Error Contacting Android!");
		}
	}


	//End of depprecated methods 
}
