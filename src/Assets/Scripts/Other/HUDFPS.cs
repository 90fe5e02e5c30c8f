using UnityEngine;
using UnityEngine.UI;

public class HUDFPS : MonoBehaviour
{
	public float updateInterval = 0.5f;
	private float accum; // FPS accumulated over the interval
	private int frames; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private Text txtFPS;

	void Start ()
	{
		txtFPS = GameObject.Find("txtFPS").GetComponent<Text>();
		if(!txtFPS){
			Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		
		timeleft = updateInterval;  
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			txtFPS.text = format;
			
			if(fps < 10)
				txtFPS.color = Color.red;
			else
				if(fps < 30)
					txtFPS.color = Color.yellow;
			else
				txtFPS.color = Color.white;
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
