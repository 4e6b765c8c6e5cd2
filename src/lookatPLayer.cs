using UnityEngine;

public class lookatPLayer : MonoBehaviour {
	public GameObject target;
	// Use this for initialization
	void Start () {
		// Looked up once at start, so the player must already exist and be tagged.
		target = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
	  transform.LookAt (target.transform.position);
	}
}
