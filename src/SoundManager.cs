/*
 * Keeps a scene-wide reference set in Awake, pauses or resumes all audio through
 * AudioListener.pause while swapping which sound button is shown, and plays the first clip on
 * button clicks.
 */
using UnityEngine;
public class SoundManager : MonoBehaviour {
	private static SoundManager instance;					// Instance of SoundManager
	public AudioSource[] s1;
	public GameObject soundOffButton;
	public GameObject soundOnButton;
	public static SoundManager Instance
	{
		get { return instance; }
	}

	public void SoundON(){
		Debug.Log ("IN soundclick button");
		AudioListener.pause=false;
		soundOnButton.SetActive(true);
		soundOffButton.SetActive(false);

	}

	public void SoundOFF(){
		Debug.Log ("IN soundclick OFF button");
		AudioListener.pause=true;
		soundOffButton.SetActive(true);
		soundOnButton.SetActive(false);
	}
	private void Awake()
	{
		instance = this;
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onButtonClick(){
		Debug.Log ("INBUTTONCLICK");
		// Needs at least one entry in s1.
		s1[0].Play ();
	}
}
