/*
 * Walks a character toward a door found by tag, or toward a drop target when one is set, facing it
 * at one unit per second; touching a door destroys it unless a drop target is set.
 */
using UnityEngine;

public class PublicMove : MonoBehaviour {
	public GameObject Door;
	public GameObject drop;
	public bool door1;
	public bool door2;
	
	void OnEnable () {
		if (door1)
			Door = GameObject.FindGameObjectWithTag ("door 1");
		if (door2)
			Door = GameObject.FindGameObjectWithTag ("door 2");
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (drop == null) {
			transform.LookAt (Door.transform.position);
				transform.position = Vector3.MoveTowards (transform.position, Door.transform.position, 1f * Time.deltaTime);
		} else {
			transform.LookAt (drop.transform.position);
			transform.position = Vector3.MoveTowards (transform.position, drop.transform.position, 1f * Time.deltaTime);
			// MoveTowards lands exactly on the target once it is within one frame's step, so this
			// equality can hold and switch the character to idle.
			if(transform.position==drop.transform.position){
				GetComponent<Animator>().Play("idle");
			}
		}
	}

	void OnTriggerEnter(Collider hit){
		if (hit.tag=="door 1" || hit.tag=="door 2" ) {
			if(drop==null){
			Destroy(gameObject);
			}
		}
	}
}
