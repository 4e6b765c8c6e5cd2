using UnityEngine;

/// <summary>
/// Station trigger: when the train stops inside it, either completes the level or hands control to
/// the player on foot.
/// </summary>
public class EndCheck : MonoBehaviour {

	private static EndCheck instance;
	public GameObject campos;
	public GameObject start;
	public GameObject companel;
	public GameObject pub;
	public GameObject player;
	public GameObject DoorToOpen;
	public GameObject gunCanvas;
	private bool once=false;
	private Vector3 lastpos;
	private Quaternion lastrot;

	public bool isend;
	public bool hit;
	// Use this for initialization
	void Start () {
	
	}

	public static EndCheck Instance
	{
		get {return instance;}
	}
	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		once = false;
		hit = false;
	}
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerStay(Collider hit)

	{
		if(hit.tag=="train")
		{
			pub.SetActive(true);
			// Stopped means speed under 0.1, and only once the start object is hidden; the train
			// collider must carry a Rigidbody.
			if(hit.GetComponent<Rigidbody>().velocity.magnitude<0.1f&&!once&&!start.activeSelf)
			{
				GetComponent<MeshRenderer>().enabled=false;
				if(LevelManager.Instance.innerLevel)
				{
					levelComplete();
				}
				else
				{
					player.SetActive(true);
					gameplayUI.Instance.gamepanel.SetActive(false);
					gunCanvas.SetActive(true);

					gameplayUI.Instance.targets.text = LevelManager.Instance.enemiesNum +"/"+LevelManager.Instance.totalEnems;
				

					// The door starts opening 2 seconds after arrival.
					Invoke("DoorOpen",2.0f);

				}
				once=true;
			}
		}
	}



	public void DoorOpen()
	{

		DoorToOpen.GetComponent<Animator> ().enabled = true;

	}

	public void levelComplete()
	{
		// Only the trigger marked isend can complete the level.
		if (isend) {
		
			// Stores the next level index unless a higher one is saved. For example, currlevel 2
			// saves 3, and the menu then reads 3 + 1 and unlocks four missions.
			int nextLevel=LevelManager.currlevel + 1;
			if(nextLevel>PlayerPrefs.GetInt("level"))
				PlayerPrefs.SetInt("level",nextLevel);
			gunCanvas.SetActive (false);
			companel.SetActive (true);
			Time.timeScale = 0;
			Adsapi.instance.HeyZapShowInterstitial ();
	
		}
	}




}
