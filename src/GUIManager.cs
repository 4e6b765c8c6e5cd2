/*
 * Handles menu and in-game buttons. Mission selection steps CurrentLevel through six missions,
 * indices 0 to 5, showing each one's picture and instructions and enabling Start only for unlocked
 * ones. Other handlers play a click sound, set GameManager.mainstate, adjust Time.timeScale or
 * reload scenes. The unlock count comes from the PlayerPrefs key level, which MissionComplete
 * raises, and PlayGame loads the selected mission through mainMenu. GameOver picks the result
 * message from the enemRan and Killedpublic flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIManager : MonoBehaviour {
	
	
	
	public Text Instructiontext;
	
   public bool meKilled = false;
    public bool enemRan = false;
	public bool Killedpublic = false;

	private int unlocking=0;
	private int k =0;
	public bool Isplaying=false;
	public bool StopScene=false;
	public bool Inoptions=false;
	public int unlockedLevels;
	public int CurrentLevel;
	public GameObject[] Levelsimages;
	public GameObject LoadingImg;
	public GameObject zoomManager;
	public GameObject Zoomimg;
	public GameObject comingSoon;
	public GameObject HeadShotmsg;
	
	public GameObject mainMenuObj;
	public GameObject gameHUDObj;
	public GameObject pauseObj;
	public GameObject missionselectionObj;
	public GameObject gameOverObj;
	public GameObject OptionsObj;
	public GameObject quitObj;
	public GameObject MissioncompleteObj;
	public GameObject zoomBtn;
	public GameObject LoadObj;
	public GameObject ShotCrowd;
	public GameObject GotKilled;
	public GameObject TargetRan;
	public GameObject EnemTaskCompleted;
	public GameObject NextBtn;
	public GameObject PrevBtn;
	public GameObject StartBtn;
	public GameObject unlockText;
	
	private static GUIManager instance;
	
	public static GUIManager Instance
	{
		get {return instance;}
	}
	
	void Awake()
	{
		instance = this;
		Time.timeScale = 1;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	
	// Use this for initialization
	void Start () {

		// The saved value is the highest unlocked index, so adding 1 gives a count: a fresh
		// install reads 0 and unlocks only index 0, while a saved 3 unlocks indices 0 to 3.
		unlockedLevels = PlayerPrefs.GetInt ("level", 0)+1;
        CurrentLevel = LevelManager.currlevel;

      
	}


	public void PlayGame()
	{
		mainMenu.Instance.loadlevel (CurrentLevel);
	}

	public void rightArrowCLick() {



		// Each branch calls the next mission's setter, which updates CurrentLevel; moving from
		// index 4 to the last mission hides Next, and at 5 the click does nothing.
		if (CurrentLevel == 0) {
		
			PrevBtn.SetActive (true);
			NextBtn.SetActive (true);
			Mission2 ();
		}

		else if (CurrentLevel == 1) {
			Mission3 ();

		}

		else if (CurrentLevel == 2) {
			Mission4 ();
		}

		else if (CurrentLevel == 3) {
			Mission5 ();
		}

		else if (CurrentLevel == 4) {
			Mission6 ();
			NextBtn.SetActive(false);
		}
		
	}
	
	public void leftArrowCLick() {

		// Mirrors rightArrowCLick: at index 1 it returns to the first mission and hides Prev, and
		// at 0 nothing happens.
		if (CurrentLevel == 5) {
		NextBtn.SetActive(true);
		PrevBtn.SetActive(true);
			Mission5 ();
		}

		else if (CurrentLevel == 4) {
			Mission4 ();
		}

		else if (CurrentLevel == 3) {
			Mission3 ();
		}

		else if (CurrentLevel == 2) {
			Mission2 ();
		}

		else if (CurrentLevel == 1) {
			Mission1 ();
		PrevBtn.SetActive(false);
		}

	}




    public void Mission1()
	{

		NextBtn.SetActive(true);
		PrevBtn.SetActive(false);
		CurrentLevel = 0;
		
		// A mission is playable when its index is below the unlock count; with unlockedLevels 2,
		// index 1 shows Start and index 2 shows the locked text.
		if (unlockedLevels > CurrentLevel) {
			
			StartBtn.SetActive (true);
			unlockText.SetActive (false);
		} else {
			
			StartBtn.SetActive(false);
			unlockText.SetActive (true);
		}
		
		// All pictures are hidden before the selected one is shown, so Levelsimages needs at least
		// six entries for index 5 to be valid.
		for (int i = 0; i<Levelsimages.Length; i++) {
			Levelsimages [i].SetActive (false);
			
		}
		
		Levelsimages [CurrentLevel].SetActive (true);
		Instructiontext.text = ("Zombies have attacked the city station, drive the train and kill them in the tunnel").ToUpper ();
		
	}
	
	public void Mission2()
	{
		
		
		CurrentLevel = 1;
		
		if (unlockedLevels > CurrentLevel) {
			
			StartBtn.SetActive (true);
			unlockText.SetActive (false);
		} else {
			
			StartBtn.SetActive(false);
			unlockText.SetActive (true);
		}
		
		for (int i = 0; i<Levelsimages.Length; i++) {
			Levelsimages [i].SetActive (false);
			
		}
		
		Levelsimages [CurrentLevel].SetActive (true);
		Instructiontext.text = ("Go to the abandoned station within time and kill the Zombies to clear the mission and to go for your next destination").ToUpper ();
		
	}
	
	public void Mission3()
	{
		
		CurrentLevel = 2;
		
		if (unlockedLevels > CurrentLevel) {
			
			StartBtn.SetActive (true);
			unlockText.SetActive (false);
		} else {
			
			StartBtn.SetActive(false);
			unlockText.SetActive (true);
		}
		
		for (int i = 0; i<Levelsimages.Length; i++) {
			Levelsimages [i].SetActive (false);
			
		}
		
		Levelsimages [CurrentLevel].SetActive (true);
		Instructiontext.text = ("Beware of Zombies and there Dogs, fight back and kill them all to clear the area").ToUpper ();
		
	}
	
	public void Mission4()
	{
		
		CurrentLevel = 3;
		
		if (unlockedLevels > CurrentLevel) {
			
			StartBtn.SetActive (true);
			unlockText.SetActive (false);
		} else {
			
			StartBtn.SetActive(false);
			unlockText.SetActive (true);
		}
		
		for (int i = 0; i<Levelsimages.Length; i++) {
			Levelsimages [i].SetActive (false);
			
		}
		
		Levelsimages [CurrentLevel].SetActive (true);
		Instructiontext.text = ("Oh No ! they have got inside the train! the train is on autopilot kill the terrorists within time and get back the control of train").ToUpper();
		
	}
	
	public void Mission5()
	{
		
		CurrentLevel = 4;
		
		if (unlockedLevels > CurrentLevel) {
			
			StartBtn.SetActive (true);
			unlockText.SetActive (false);
		} else {
			
			StartBtn.SetActive(false);
			unlockText.SetActive (true);
		}
		
		for (int i = 0; i<Levelsimages.Length; i++) {
			Levelsimages [i].SetActive (false);
			
		}
		
		Levelsimages [CurrentLevel].SetActive (true);
		Instructiontext.text = ("Zombies have attacked the station of a winter sports hill station get your train to the station within the time and kill them to clear the area").ToUpper();
		
	}
	public void Mission6()
	{
		
		CurrentLevel = 5;
		
		if (unlockedLevels > CurrentLevel) {
			
			StartBtn.SetActive (true);
			unlockText.SetActive (false);
		} else {
			
			StartBtn.SetActive(false);
			unlockText.SetActive (true);
		}
		
		for (int i = 0; i<Levelsimages.Length; i++) {
			Levelsimages [i].SetActive (false);
			
		}
		
		Levelsimages [CurrentLevel].SetActive (true);
		Instructiontext.text = ("Zombies are in the train in a huge number... kill them and drive the train safely").ToUpper ();
		
	}


	public void GameState()
	{
		GameManager.Instance.mainstate = GameManager.MainStates.GAME;
	}

	public void ZoomManagerOn()
	{
		zoomManager.SetActive (true);
		// GetZoom reaches zoommanager.Instance half a second of scaled time after the object is
		// activated, not in this same call.
		Invoke ("GetZoom", 0.5f);
	
	}
	public void GetZoom()
	{
		zoommanager.Instance.GetPlayer ();
	}
	public void OnOptions()
	{
		SoundManager.Instance.onButtonClick();
		Inoptions=true;
		StopScene=true;
		SoundManager.Instance.onButtonClick();
        GameManager.Instance.mainstate = GameManager.MainStates.OPTIONS;
	}
	
	public void BackinGame()
	{
		Inoptions=false;
		StopScene=false;
		GameManager.Instance.mainstate = GameManager.MainStates.GAME;
	}
	
	public void MoreApps()
	{
		SoundManager.Instance.onButtonClick();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	
	public void RateUs()
	{
		SoundManager.Instance.onButtonClick ();
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplestudio.zombie.train.assault");
	}

	public void share()
	{
		SoundManager.Instance.onButtonClick ();
			
	
	}

	public void onShoot()
	{
		GunHanddle.instance.Shoot ();
	}

	public void OnQuit()
	{
		SoundManager.Instance.onButtonClick();
        GameManager.Instance.mainstate = GameManager.MainStates.QUIT;
        
	}
	public void QuitYes()
	{
		Application.Quit ();
	}
	public void QuitNo()
	{
        SoundManager.Instance.onButtonClick();
		quitObj.SetActive (false);
		GameManager.Instance.mainstate = GameManager.MainStates.MENU;
        Time.timeScale = 1;
	}
	
	public void OnQuitInGame()
	{
		SoundManager.Instance.onButtonClick();
		// timeScale is global and outlasts scene loads, so it is reset before loading scene 1,
		// since result panels elsewhere set it to 0.
		Time.timeScale = 1;
        GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		LoadingImg.SetActive (true);
		Application.LoadLevel (1);
		
	}




	public void OnRestart()
	{
		SoundManager.Instance.onButtonClick();
		StopScene = true;
		Time.timeScale=1;
		// The reload completes after this method returns, so the state change and slider reset
		// below still act on the current scene's objects.
		Application.LoadLevel (Application.loadedLevel);
		
		GameManager.Instance.mainstate = GameManager.MainStates.GAME;
		if (zoommanager.Instance.Slider != null) {
			zoommanager.Instance.Slider.GetComponent<Scrollbar>().value=0;
		}
	}
	public void OnResume()
	{
		SoundManager.Instance.onButtonClick();
		GameManager.Instance.mainstate = GameManager.MainStates.GAME;
		Time.timeScale = 1;
		StopScene=false;
	}
	
	public void OnPause()
	{
		SoundManager.Instance.onButtonClick();
		// Pausing only sets StopScene and the PAUSE state; timeScale is not touched here, while
		// OnResume sets it to 1.
		StopScene=true;
 		Debug.Log ("IN PAUSE");
		GameManager.Instance.mainstate = GameManager.MainStates.PAUSE;
}
	
	public void GameOver()
	{
		SoundManager.Instance.s1[3].Stop ();
		Debug.Log("GAmeOverCalling");
		StopScene = true;
		GameManager.Instance.mainstate = GameManager.MainStates.GAMEOVER;
        // enemRan takes precedence over Killedpublic; when neither is set, the task-completed
        // message is shown instead.
        if (enemRan)
        {
            TargetRan.SetActive(true);
            ShotCrowd.SetActive(false);
        }
        else if (Killedpublic)
        {
			TargetRan.SetActive(false);
            ShotCrowd.SetActive(true);
        }
        else
        {

            TargetRan.SetActive(false);
            ShotCrowd.SetActive(false);
			EnemTaskCompleted.SetActive(true);
        }


		if(zoommanager.Instance.Slider!=null)
		{
			zoommanager.Instance.Slider.GetComponent<Scrollbar>().value=0;
		}

	}
	
	public void GunSwitch()
	{
		GunHanddle.instance.SwitchGun ();
	}
	
   

	
	public void MissionComplete()
	{
		
				// Progress is saved only when finishing the highest unlocked mission: with
				// unlockedLevels 3 and CurrentLevel 2, the count becomes 4 and 3 is stored, which
				// Start turns back into 4. Replaying index 1 changes nothing.
				if (CurrentLevel == unlockedLevels-1) {
			unlockedLevels=unlockedLevels+1;
			PlayerPrefs.SetInt ("level", unlockedLevels-1);
		}

	}
	
	public void NextMission()
	{
		SoundManager.Instance.onButtonClick();
		Time.timeScale = 1;
		GameManager.Instance.mainstate = GameManager.MainStates.MISSIONSELECTION;

		// Works like rightArrowCLick, but also switches to the mission selection state and sets
		// both arrow buttons for each target mission.
		if (CurrentLevel == 0) {
		
			NextBtn.SetActive(true);
			PrevBtn.SetActive(true);
			Mission2 ();
		}
		
		else if (CurrentLevel == 1) {

			NextBtn.SetActive(true);
			PrevBtn.SetActive(true);
			Mission3 ();
			
		}
		
		else if (CurrentLevel == 2) {

			NextBtn.SetActive(true);
			PrevBtn.SetActive(true);
			Mission4 ();
		}
		
		else if (CurrentLevel == 3) {

			NextBtn.SetActive(true);
			PrevBtn.SetActive(true);
			Mission5 ();
		}
		
		else if (CurrentLevel == 4) {

			NextBtn.SetActive(false);
			PrevBtn.SetActive(true);
			Mission6 ();
		}

		else if (CurrentLevel == 5) {
			// After the last mission there is no next one, so it loads scene 1 and shows the
			// loading image.
			Application.LoadLevel (1);
			GameManager.Instance.mainstate = GameManager.MainStates.MENU;
			LoadingImg.SetActive (true);
			
		}
		
	
	}
	
	
	public void OnPlayInMenu()
	{
		SoundManager.Instance.onButtonClick();
		GameManager.Instance.mainstate = GameManager.MainStates.MISSIONSELECTION;
		// Mission1 already sets both arrows, so the two lines after it repeat the same state.
		Mission1 ();
		PrevBtn.SetActive (false);
		NextBtn.SetActive (true);

	}
	
	public void StartLevel()
	{
        
               SoundManager.Instance.onButtonClick();
               GameManager.Instance.mainstate = GameManager.MainStates.GAME;
         
	}
	
	public void BackTOMenu()
	{
        SoundManager.Instance.onButtonClick();
		GameManager.Instance.mainstate = GameManager.MainStates.MENU;
		quitObj.SetActive (false);
	}

	public void MsgDeactive()
	{
	}
	
	// Update is called once per frame
	void Update () {

	
	}
}
