/*
 * Makes one enemy chase and attack. It heads for the MovePoint-tagged object and switches to the
 * Player-tagged one once that exists, walking with its CharacterController while isActive is set.
 * Within 1 unit it plays the attack and, after each timeStep interval, takes 5 from the shared
 * energy health. Two bullet hits kill it. Two seconds later GameOver lowers the level's enemy
 * count, updates the counter text and, at zero, either clears the inner level's zombies or
 * completes the level through EndCheck.
 */
using UnityEngine;

public class Enemies : MonoBehaviour {
	public bool AddCalled;
	public GameObject blood;
	public GameObject movementPoint;
	public bool isDead;
	public bool attacking;
	
	public float smooth = 2.0f;
	public float timeStep;
	
	private Animator anim;
	public int health=100;
	public float speed;
	public bool isActive=false;
	
	// Use this for initialization
	void Start () {
	
		movementPoint=GameObject.FindGameObjectWithTag("MovePoint");
		anim=this.gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

		// The Player lookup runs every frame, so the target becomes the player as soon as one is
		// found and stays on MovePoint until then.
		if(movementPoint==GameObject.FindGameObjectWithTag("Player"))
		{

		}
		else if(GameObject.FindGameObjectWithTag("Player"))
		{
			movementPoint=GameObject.FindGameObjectWithTag("Player");
		}

		if (isActive && !isDead) {


			anim.SetInteger("EnemyState",1);
			CharacterController controller=this.gameObject.transform.GetComponent<CharacterController>();
			this.gameObject.transform.LookAt(movementPoint.transform);
			if(Vector3.Distance(this.gameObject.transform.position,movementPoint.transform.position)>=1.0f)
			{
			


			Vector3 forward = transform.TransformDirection (Vector3.forward);
			controller.SimpleMove (forward * speed);
			}
			else
			{	timeStep-=Time.deltaTime;
				if(timeStep<=0)
				{
					// Example: energy health 100 drops to 95 and the bar fills to 0.95; the
					// interval then restarts at 1.5 seconds, while Attack runs every frame in
					// range.
					EnergyManager.Instance.health-=5.0f;
					gameplayUI.Instance.health.fillAmount = EnergyManager.Instance.health/100.0f;
				
					timeStep=1.5f;
				}
				Attack();
			
			}
		}	
		Debug.Log ("State" + anim.GetInteger ("EnemyState"));
	}
	

	public void BulletHit()
	{
		Debug.Log ("HITING");
		health -= 50;
		anim.SetInteger ("EnemyState", 3);
		Debug.Log (anim.GetInteger ("EnemyState"));
		Invoke ("Shoot", 1f);
		// Health falls 100, 50, 0, so the second hit kills.
		if (health <= 0) {
			EnemDead ();		
		} 
	}
	

	public void EnemDead()
	{

		// The guard stops later hits on a dead enemy from scheduling GameOver again, which would
		// lower enemiesNum twice.
		if(isDead)
		{
		return;
		}
		CancelInvoke ();
		this.gameObject.GetComponent<AudioSource>().Stop();
		this.gameObject.GetComponent<CharacterController> ().enabled = false;
		anim.SetInteger ("EnemyState", 4);		
		this.gameObject.tag="Untagged";
		blood.SetActive (true);
		isDead=true;
		attacking=false;
		speed=0;
		Invoke ("GameOver", 2);

		transform.GetChild(0).GetChild (3).GetComponent<BoxCollider>().enabled=false;
				
	}
	
	public void Attack()
	{
		if (!isDead) {
			this.gameObject.GetComponent<AudioSource>().Play();
			attacking=true;
			anim.SetInteger ("EnemyState", 2);	

		}
	}

	public void GameOver()
	{
		LevelManager.Instance.enemiesNum-=1;		
		gameplayUI.Instance.targets.text = LevelManager.Instance.enemiesNum +"/"+LevelManager.Instance.totalEnems;

		if(LevelManager.Instance.enemiesNum==0)
		{
		if(LevelManager.Instance.innerLevel)
		{
			for(int a=0;a<LevelManager.Instance.zombies.Length;a++)
			{
				Destroy(LevelManager.Instance.zombies[a]);
			}
			gameplayUI.Instance.gamepanel.SetActive(true);
			EndCheck.Instance.player.SetActive(false);
			EndCheck.Instance.gunCanvas.SetActive (false);
		}
				
		else
		{
				EndCheck.Instance.levelComplete();
		}
			CancelInvoke ();
		}
		GetComponent<Enemies> ().enabled = false;
	}
	 
}
