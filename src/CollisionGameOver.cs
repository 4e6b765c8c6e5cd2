/*
 * Ends the run when an object tagged "train" enters this trigger. It flags the hit on EndCheck,
 * places the main camera at an offset looking at the train, switches the sound to the explosion,
 * hides the player and spawns an explosion. Four seconds later panelActive pauses time and shows
 * the game-over panel.
 */
using UnityEngine;
public class CollisionGameOver : MonoBehaviour {
	private static CollisionGameOver instance;
	public static CollisionGameOver Instance
	{
		get{
			return instance;
		}
	}


	public GameObject gameover;

	public GameObject explosion;
	public bool once;
	// Use this for initialization
	void Awake(){
		instance = this;
	}



	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider hit)
	{

		if (hit.tag == "train" && !once) {

			EndCheck.Instance.hit = true;

			Transform train = GameObject.FindGameObjectWithTag ("train").transform;

			Camera.main.transform.position = new Vector3 (train.position.x - 5f, train.position.y + 7f, train.position.z - 5f);
			Camera.main.transform.LookAt (train.position);

			GameObject.FindObjectOfType<soundmanager1> ().deactivateAllsound ();
			GameObject.FindObjectOfType<soundmanager1> ().activateExplosionsound ();
			Camera.main.transform.parent = null;
			Invoke ("panelActive",4f);
		    EndCheck.Instance.player.SetActive(false);




			Instantiate (explosion, hit.transform.position, hit.transform.rotation);
			// Setting once stops later train contacts from repeating the sequence.
			once = true;

		}
	}

	void panelActive(){
		Time.timeScale = 0;
		EndCheck.Instance.gunCanvas.SetActive (false);
		gameover.SetActive (true);
		Adsapi.instance.HeyZapShowInterstitial ();

}
}
