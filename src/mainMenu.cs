/*
 * Runs the main menu: on first launch it seeds saved progress, unlocks levels up to the saved
 * count, mirrors the saved sound setting in the button and music, and opens panels or loads a
 * level asynchronously while its progress fills a slider.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class mainMenu : MonoBehaviour {
	private static mainMenu instance;		//singleton instance
	public GameObject levelpanel,mainmenu,loadingpanel;
	public GameObject soundbtn,menuMusic;
	public Sprite soundOnimage,soundOffimage;
	public GameObject[] lockpanels;
	public Slider loadingSlider;
	private AsyncOperation loading;
	public Text coinstext;
	public Text costtext;
	
	public static mainMenu Instance {
		get { return instance; }
	}
	
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}	
	
	void Start () {
		// A missing level key marks a first launch, so these defaults are written only then.
		if(!PlayerPrefs.HasKey("level")){
			PlayerPrefs.SetInt("level",0);			
			PlayerPrefs.SetInt ("coins", 100000000);
			PlayerPrefs.SetInt("train0",1);			
			PlayerPrefs.SetString("sound","on");
		}
		// lockpanels needs at least as many entries as the saved level value; e.g. level 2 hides
		// panels 0 and 1.
		for(int i=0;i<PlayerPrefs.GetInt("level");i++){
			lockpanels[i].SetActive(false);
		}
		
		if(PlayerPrefs.GetString("sound")=="on"){
			soundbtn.GetComponent<Image>().sprite=soundOnimage;
			menuMusic.SetActive(true);
		}
		else
		{
			soundbtn.GetComponent<Image>().sprite=soundOffimage;
			menuMusic.SetActive(false);
		}
	}	
	
	
	void Update () {
		// The panel is shown only by loadlevel, which sets loading in the same call.
		if(loadingpanel.activeSelf)
			loadingSlider.value=loading.progress;
	}	
	
	/// <summary>
	/// Flips the stored sound flag, so Start restores this choice on the next launch.
	/// </summary>
	public void sound(){
		if(PlayerPrefs.GetString("sound")=="on"){
			menuMusic.SetActive(false);
			soundbtn.GetComponent<Image>().sprite=soundOffimage;
			PlayerPrefs.SetString("sound","off");
		}
		else
		{
			menuMusic.SetActive(true);
			soundbtn.GetComponent<Image>().sprite=soundOnimage;
			PlayerPrefs.SetString("sound","on");
		}
	}
	
	public void selectLevel(){
		levelpanel.SetActive (true);
	}
	public void loadlevel(int index){
		LevelManager.currlevel = index;
		loadingpanel.SetActive (true);
		// Levels begin at build index 2; e.g. index 0 loads scene 2.
		loading=SceneManager.LoadSceneAsync(index + 2);
	}
	public void Play(){
		mainmenu.SetActive (false);
		levelpanel.SetActive (true);
		GUIManager.Instance.Mission1();
	}
	public void BacktoMenu()
	{
		mainmenu.SetActive (true);
		levelpanel.SetActive (false);
	}
	public void More(){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Game+Studio");
	}
	public void RateUs(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=APP_PACKAGE_ID");
	}
	public void back(){
		if(levelpanel.activeSelf){
			levelpanel.SetActive (false);
			mainmenu.SetActive (true);
		}
	}
	
	public void exit(){
		Application.Quit();
	}
}
