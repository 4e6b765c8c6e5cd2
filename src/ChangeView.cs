using UnityEngine;


public class ChangeView : MonoBehaviour{

	public GameObject[] pos;
	public GameObject cambtn;
	public GameObject cam;

	private int i;
	
	// Use this for initialization
	void Start(){
		cambtn.SetActive (true);
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void changeView(){

		// Cycles 1, 2, 0, so pos needs at least three entries; the first press shows pos[1].
		if (i < 2) {
			i++;
		}
		else
			i=0;
		cam.transform.localPosition = pos [i].transform.localPosition;
		cam.transform.localRotation = pos [i].transform.localRotation;

	}
}
