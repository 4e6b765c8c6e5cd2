using UnityEngine;

/// <summary>
/// Switches the mission's sound objects: the two train sounds and the explosion.
/// </summary>
public class soundmanager1 : MonoBehaviour {
	public GameObject trainsound1;
	public GameObject trainsound2;
	public GameObject explosionsound;

	public void activateTrainsound(){
		trainsound1.SetActive(true);
		trainsound2.SetActive(true);
	}
	public void deactivateTrainsound(){
		trainsound1.SetActive(false);
		trainsound2.SetActive(false);
	}
	public void deactivateAllsound(){
		deactivateTrainsound();
		explosionsound.SetActive(false);
	}
	public void activateExplosionsound(){
		explosionsound.SetActive(true);
	}
}
