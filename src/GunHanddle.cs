using UnityEngine;

/// <summary>
/// The player's guns: shoots along the main camera's aim, switches guns and sets the scope's zoom.
/// </summary>
public class GunHanddle : MonoBehaviour {
	public static GunHanddle instance;
	public GameObject[] guns;
	// Field of view for zoom levels 0 to 3, and without the scope.
	public float[] zoomViews={40.0f,30.0f,20.0f,10.0f};
	public float normalView=60.0f;
	private int currentGun;

	void Awake()
	{
		instance = this;
	}

	public void Shoot()
	{
		Transform cam=Camera.main.transform;
		RaycastHit hit;
		if(Physics.Raycast(cam.position,cam.forward,out hit))
		{
			// The hit box is a child of the zombie or civilian, so the message goes up the parents.
			hit.collider.SendMessageUpwards("BulletHit");
			if(BloodActive.Instance!=null&&hit.collider.gameObject==BloodActive.Instance.Head)
			{
				BloodActive.Instance.OnDeath();
			}
		}
	}

	public void SwitchGun()
	{
		guns[currentGun].SetActive(false);
		currentGun=(currentGun+1)%guns.Length;
		guns[currentGun].SetActive(true);
	}

	public void Zoom()
	{
		GUIManager.Instance.Zoomimg.SetActive(true);
	}

	public void ZoomAdjust(int level)
	{
		Camera.main.fieldOfView=zoomViews[level];
	}

	public void Zoomminus()
	{
		Camera.main.fieldOfView=normalView;
	}
}
