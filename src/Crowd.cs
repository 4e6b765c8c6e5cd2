/*
 * Drives one crowd character. At start it may pick a random material, then sets the Animator's
 * CrowdState integer from its mode flags. While walking or running, Update steers it around four
 * waypoints in the loop A, B, C, D, A, with the pA to pD flags, checked in that order, selecting
 * the current target. Waypoint B can pause the walk for a booth stop, and arrival at D with
 * TobeDead set plays death and blood without a game over. BulletHit goes through CrowdDead, which
 * plays the same death and then freezes the game on a failure panel after 2.5 seconds.
 */
using UnityEngine;

public class Crowd : MonoBehaviour {


	public GameObject blood;
	public GameObject pointa;
	public GameObject pointb;
	public GameObject pointc;
	public GameObject pointd;
	/// <summary>
	/// Each Awake overwrites this static reference, so with several crowd members in a scene
	/// Instance points at whichever one awoke last.
	/// </summary>
	private static Crowd instance;
	private bool pA = true;
	private bool pB = false;
	private bool pC = false;
	private bool pD = false;
	public bool isCrowd;
	public bool isRally;
	public bool TobeDead;
	public bool iswalking;
	public bool isRunning;
	public bool Isfrightened;
	public bool isTalking;
	public bool OnBooth;
	private Animator anim;
	public float smooth = 2.0f;
	public float speed;
	public Material[] mats;

	public int health = 100;

	public int randAnim;





	public static Crowd Instance
	{

		get{ return instance; }

	}

	void Awake()
	{

		instance = this;

	}

	// Use this for initialization
	void Start () {


		if (isCrowd) 
		{
			// Random.Range with int arguments excludes the upper bound, so any index from 0 to
			// mats.Length - 1 can be picked; mats needs at least one entry when isCrowd is set.
			transform.GetComponentInChildren<SkinnedMeshRenderer> ().material = mats [Random.Range (0, mats.Length)];
		}


		anim = gameObject.GetComponent<Animator> ();

		// These blocks run in order and each writes CrowdState, so when several flags are set the
		// last write wins; for example isRally with isTalking ends at 1, and isRunning overrides
		// iswalking's 3 with 4 through Running.
		if(isRally)
		{
			anim.SetInteger("CrowdState",randAnim);
		}
		if(iswalking)
		{
			anim.SetInteger("CrowdState",3);
			pA=true;
			walking();
		}
		if (isRunning) 
		{
			pA=true;
			Running();
		}

		if(Isfrightened)
		{
			anim.SetInteger("CrowdState",6);
		}

		if(isTalking)
		{
			anim.SetInteger("CrowdState",1);
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (iswalking || isRunning) {
		
			if(pA)
			{
			
				// Each branch turns toward its waypoint by Time.deltaTime * smooth of the
				// remaining angle (about 0.032 per frame at 60 frames per second with smooth 2)
				// and moves up to speed units per second without overshooting the point.
				Vector3 target = pointa.transform.position;
				
				// Determine which direction to rotate towards
				Quaternion rotation = Quaternion.LookRotation (target - this.transform.position, Vector3.up);
				
				// Slerp the rotation between the enemies current rotation and the target
				this.transform.rotation = Quaternion.Slerp (this.transform.rotation, rotation, Time.deltaTime * smooth);
				this.transform.position = Vector3.MoveTowards (this.transform.position, pointa.transform.position, Time.deltaTime * speed);

			}
			else if(pB)
			{
			
				Vector3 target = pointb.transform.position;

				// Determine which direction to rotate towards
				Quaternion rotation = Quaternion.LookRotation (target - this.transform.position, Vector3.up);
			
				// Slerp the rotation between the enemies current rotation and the target
				this.transform.rotation = Quaternion.Slerp (this.transform.rotation, rotation, Time.deltaTime * smooth);
				this.transform.position = Vector3.MoveTowards (this.transform.position, pointb.transform.position, Time.deltaTime * speed);
			}
			else if(pC)
			{
				Vector3 target = pointc.transform.position;
				
				// Determine which direction to rotate towards
				Quaternion rotation = Quaternion.LookRotation (target - this.transform.position, Vector3.up);
				
				// Slerp the rotation between the enemies current rotation and the target
				this.transform.rotation = Quaternion.Slerp (this.transform.rotation, rotation, Time.deltaTime * smooth);
				this.transform.position = Vector3.MoveTowards (this.transform.position, pointc.transform.position, Time.deltaTime * speed);
			}
			else if(pD)
			{
				Vector3 target = pointd.transform.position;
				
				// Determine which direction to rotate towards
				Quaternion rotation = Quaternion.LookRotation (target - this.transform.position, Vector3.up);
				
				// Slerp the rotation between the enemies current rotation and the target
				this.transform.rotation = Quaternion.Slerp (this.transform.rotation, rotation, Time.deltaTime * smooth);
				this.transform.position = Vector3.MoveTowards (this.transform.position, pointd.transform.position, Time.deltaTime * speed);
			}
			// Arrival means being within 1 unit on both x and z, with height ignored; for a point
			// at x 10, z 5, a position at x 10.8, z 4.3 counts. The checks run in sequence in one
			// frame, so a newly selected waypoint is tested at once.
			if(pA){
				if(this.transform.position.x<=pointa.transform.position.x+1.0f)
				{
					if(this.transform.position.x>=pointa.transform.position.x-1.0f)
					{
						if(this.transform.position.z<=pointa.transform.position.z+1.0f)
						{
							if(this.transform.position.z>=pointa.transform.position.z-1.0f)
							{
								pB=true;
								pA=false;
								pC=false;
								pD=false;
							}
						}
					}
				}
			}
			
			if(pB)
			{
				if(this.transform.position.x<=pointb.transform.position.x+1.0f)
				{
					if(this.transform.position.x>=pointb.transform.position.x-1.0f)
					{
						if(this.transform.position.z<=pointb.transform.position.z+1.0f)
						{
							if(this.transform.position.z>=pointb.transform.position.z-1.0f)
							{
								// With OnBooth set, B becomes a stop: all flags clear so Update
								// stops moving it, CrowdState 0 plays, and ResumeMove heads for C
								// three seconds later.
								if(OnBooth)
								{
									pB=false;
									pA=false;
									pC=false;
									pD=false;
									anim.SetInteger("CrowdState",0);
									Invoke("ResumeMove",3.0f);
								}
								else{

									pB=false;
									pA=false;
									pC=true;
									pD=false;
								}
							}
						}
					}
				}
			}
			if(pC)
			{
				if(this.transform.position.x<=pointc.transform.position.x+1.0f)
				{
					if(this.transform.position.x>=pointc.transform.position.x-1.0f)
					{
						if(this.transform.position.z<=pointc.transform.position.z+1.0f)
						{
							if(this.transform.position.z>=pointc.transform.position.z-1.0f)
							{
								pB=false;
								pA=false;
								pC=false;
								pD=true;
							}
						}
					}
				}
			}
			if(pD)
			{
				if(this.transform.position.x<=pointd.transform.position.x+1.0f)
				{
					if(this.transform.position.x>=pointd.transform.position.x-1.0f)
					{
						if(this.transform.position.z<=pointd.transform.position.z+1.0f)
						{
							if(this.transform.position.z>=pointd.transform.position.z-1.0f)
							{
								// Clearing isRunning and iswalking here means the reset to pA
								// below does not restart movement.
								if(TobeDead)
								{
									pB=false;
									pA=false;
									pC=false;
									pD=false;
									isRunning=false;
									iswalking=false;
									blood.SetActive(true);
									anim.SetInteger("CrowdState",5);
								}
								pB=false;
								pA=true;
								pC=false;
								pD=false;
							}
						}
					}
				}
			}
		}
	
	}
	


	public void BulletHit()
	{
		CrowdDead ();
	}

	public void IsFrightened()
	{
		anim.SetInteger("CrowdState",6);
		// After six seconds Running sets isRunning, speed 2.5 and CrowdState 4, which makes Update
		// start moving this character even if it was idle.
		Invoke ("Running", 6.0f);
	}

	public void ResumeMove()
	{
		// Continues from the booth stop at B toward C, with speed unchanged.
		pC = true;
		walking ();
	}

	public void CrowdDead()
	{
		iswalking = false;
		isRunning = false;
		speed = 0;
		blood.SetActive (true);
		anim.SetInteger ("CrowdState", 5);
		// Speed and both move flags drop first, so Update stops moving the body while the death
		// animation and the 2.5 second delay run.
		Invoke ("gameover", 2.5f);
	}

	public void walking()
	{
		anim.SetInteger ("CrowdState", 3);
	}

	public void Running()
	{
		if(!pA||!pB||!pC||!pD)
		{
			pA=true;
		}
		isRunning = true;
		speed = 2.5f;
		anim.SetInteger ("CrowdState", 4);
	}

	public void gameover()
	{
		// With timeScale at 0, scaled time stops, halting Update movement and pending Invoke calls
		// until something restores it.
		Time.timeScale = 0;
		gameplayUI.Instance.failedpanel.SetActive (true);
		EndCheck.Instance.gunCanvas.SetActive (false);
		gameplayUI.Instance.gamepanel.SetActive (false);

		Adsapi.instance.HeyZapShowInterstitial ();
	}
}
