/*
 * When a train rests inside this trigger, moves the main camera to a set view, starts every child
 * character under pub walking, then restores the camera and game panel and disables its own parent
 * object.
 */
using UnityEngine;


public class StartCheck : MonoBehaviour {
	public GameObject campos;
	public GameObject pub;
	public GameObject gamepanel;
	bool once;
	bool start;
	Vector3 lastpos;
	Quaternion lastrot;
	void Start () {
	}
	void OnEnable(){
		once = false;
	}
	void OnTriggerStay(Collider hit){

		if (hit.tag=="train") {
			// The once flag, cleared in OnEnable, limits this to one run per activation while the
			// trigger keeps reporting the train.
			if (hit.GetComponent<Rigidbody>().velocity.magnitude <0.1f && once==false) {
				gamepanel.SetActive(false);
				lastpos=Camera.main.transform.position;
				lastrot=Camera.main.transform.rotation;
				Camera.main.transform.position=campos.transform.position;
				Camera.main.transform.rotation=campos.transform.rotation;
				movePublic();
				reset();
				once=true;
			}
		}
	}
	void movePublic(){
		for (int a = 0; a < pub.transform.childCount; a++) {
			pub.transform.GetChild(a).GetComponent<PublicMove>().enabled=true;
			pub.transform.GetChild(a).GetComponent<Animator>().Play("walk");
		}
	}
	void reset(){
		gamepanel.SetActive(true);
		Camera.main.transform.position=lastpos;
		Camera.main.transform.rotation=lastrot;
		transform.parent.gameObject.SetActive(false);
	}
}
