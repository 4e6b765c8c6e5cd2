/*
 * Runs a timed death sequence: OnDeath shows the blood projectile, BloodSpot follows 2.5 seconds
 * later and spawns a spot at the head, and gameover reports mission completion 2 seconds after
 * that.
 */
using UnityEngine;

public class BloodActive : MonoBehaviour {
	private static BloodActive instance;
	public static BloodActive Instance
	{
		get{
			return instance;
		}
	}
	
	public float T;
	public bool blood;
	public Animator anim ;
	public GameObject bloodPrefab;
	public GameObject bloodProj;
	public GameObject bloodSpot;
	public GameObject Head;
	public GameObject gun;
	
	
	private int currentKills;
	
	
	// Use this for initialization
	void Awake(){
		instance = this;
	}
	
	
	
	void Start () {
		anim = gameObject.GetComponent<Animator> ();


		
		
	}

	public void OnDeath(){

		bloodProj.SetActive (true);
		Invoke ("BloodSpot", 2.5f);

		Debug.Log ("IN FUNC");

	}
	

	public void BloodSpot(){

			bloodPrefab = Instantiate (bloodSpot, Head.transform.position, Quaternion.identity);
		Invoke ("gameover", 2f);

	}

	public void gameover(){
		GUIManager.Instance.MissionComplete ();

	}

	void Update () {

		// The spot grows 0.5% per frame until x scale passes 0.15; from 0.1 that takes 82 frames.
		if (bloodPrefab.transform.localScale.x <= 0.15) {
			bloodPrefab.transform.localScale *=  1.005f ;
		}

	}
}
