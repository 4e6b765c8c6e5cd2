/*
 * Drives the in-level UI: pause stops the train sound, hides the play and gun panels, freezes time
 * and shows an interstitial ad; resume reverses this; the navigation methods reset timeScale
 * before loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class gameplayUI : MonoBehaviour {
	private static gameplayUI instance;		//singleton instance
	public GameObject gamepanel,pausepanel,companel,failedpanel;
	public Text speed,time,targets;
	public Image health;
	soundmanager1 sound;
	public static gameplayUI Instance {
		get { return instance; }
	}
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		sound=FindObjectOfType<soundmanager1>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void pause(){
		if(sound.trainsound1.activeSelf || sound.trainsound2.activeSelf){
			sound.deactivateTrainsound();
		}
		gamepanel.SetActive (false);
		EndCheck.Instance.gunCanvas.SetActive(false);
		pausepanel.SetActive (true);
		// timeScale 0 halts deltaTime-driven motion and stays global across scene loads, so every
		// scene change below sets it back to 1 first.
		Time.timeScale=0;
		Adsapi.instance.HeyZapShowInterstitial();
	}
	public void resume(){
		if(EndCheck.Instance.player.activeSelf){
			EndCheck.Instance.gunCanvas.SetActive(true);
		}
		else
		gamepanel.SetActive (true);
		sound.activateTrainsound();
		pausepanel.SetActive (false);
		Time.timeScale=1;
	}
	public void mainmenu(){
		Time.timeScale=1;
		SceneManager.LoadScene ("menu");
	}
	public void next(){
		Time.timeScale = 1;
		LevelManager.currlevel++;
		print (LevelManager.currlevel);
		// Build index is level plus 2, matching loadlevel in the menu; e.g. leaving level 0 makes
		// currlevel 1 and loads index 3.
		SceneManager.LoadScene (LevelManager.currlevel + 2);
	}
	public void restart(){
		Time.timeScale=1;
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
	}

}
