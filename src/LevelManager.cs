/*
 * Runs one level. At start it shows the fourth train, records the starting enemy count as the
 * total and gathers every Enemies-tagged object. It then enables the level chosen by the static
 * currlevel, which keeps its value across scene loads. Update counts timeForLevel down, shows it
 * as minutes and seconds, and fails the level once when it reaches zero.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	
	private static LevelManager instance;
	public static int currlevel;
	public int enemiesNum;
	public int totalEnems;
	private string timeString;

	public GameObject[] levels;
	public GameObject[] trains;
	public float timeForLevel;
	public bool End=false;

	public bool innerLevel;
	public GameObject[] zombies;
	public static LevelManager Instance
	{
		get { return instance; }
	}
	void Awake()
	{
		instance = this;
	}


	// Use this for initialization
	void Start () {
	
		trains [3].SetActive (true);


		totalEnems = enemiesNum;
		zombies=GameObject.FindGameObjectsWithTag("Enemies");
		ActivateLevel(currlevel);

		} 

	// Update is called once per frame
	void Update () {

			timeForLevel -= Time.deltaTime;
			gameplayUI.Instance.time.text=GetTimeString((int)timeForLevel);
			// End makes the failure fire only once; with timeScale 0 afterwards, deltaTime is 0
			// and the countdown stops.
			if(timeForLevel<=0.0f&&!End)
	 		{
				End=true;
				Time.timeScale=0;
			gameplayUI.Instance.failedpanel.SetActive(true);
				EndCheck.Instance.gunCanvas.SetActive (false);
		
			gameplayUI.Instance.gamepanel.SetActive(false);
			Adsapi.instance.HeyZapShowInterstitial ();
		}

		}
	
	public string GetTimeString(int timeTkn)
	{
		// Example: 125 seconds gives 2 and 5, formatted 02:05; the int cast in Update truncates
		// toward zero, so -0.4 still shows 00:00.
		int minute = timeTkn / 60;
		int seconds = timeTkn % 60;
		
		if((seconds<10) && (minute <10))
		{
			timeString = "0"+ minute.ToString()+":"+"0"+seconds.ToString();
		}
		else if(seconds >9 && minute <10)
		{
			timeString =  "0"+minute.ToString()+":"+seconds.ToString();
		}
		else if(seconds <10 && minute >9)
		{
			timeString =  minute.ToString()+":"+"0"+seconds.ToString(); 
		}
		else
		{
			timeString = minute.ToString()+":"+seconds.ToString(); 
		}
		
		return timeString;
		
		
	}
	

	void ActivateLevel(int index)
	{
		levels [index].SetActive (true);
	}

}
