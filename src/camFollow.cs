/*
 * Places the camera each frame at an orbit point behind the target, then eases it toward a fixed
 * offset two units up and six back from the target and turns it to face the target.
 */
using UnityEngine;

public class camFollow : MonoBehaviour {

	public Transform cameraTarget;

	public float MaxViewDistance = 25;
	public float MinViewDistance = 10;
	
	private int HorizontalSpeed = 5;
	
	private int VerticalSpeed = 2;
	
	public  int ZoomRate = 20;

	private float x = 0.0f;
	
	private float y = 0.0f;
	private float DesiredDistance;
	private float CorrectedDistance;
	private float CamDistance=3;
	bool once=true;

	// Use this for initialization
	void Start () {
		Vector3 angles = transform.localEulerAngles;
		x = angles.x;
		y = angles.y;
	}		
	// Update is called once per frame
	void Update () {
			Quaternion rotation = Quaternion.Euler(y,x,0);
			
			// Scroll zoom scales with the current distance, so steps grow when far out; the clamp
			// below keeps the distance between MinViewDistance and MaxViewDistance.
			DesiredDistance -= Input.GetAxis ("Mouse ScrollWheel") * Time.deltaTime * ZoomRate * Mathf.Abs (DesiredDistance); 
			
			DesiredDistance = Mathf.Clamp (DesiredDistance, MinViewDistance, MaxViewDistance);
			
			CorrectedDistance = DesiredDistance;

			Vector3 position = cameraTarget.localPosition-(rotation * Vector3.forward*DesiredDistance);


			transform.rotation = rotation;

			transform.position = position;

		defaultpos=new Vector3 (cameraTarget.localPosition.x, cameraTarget.localPosition.y + 2, cameraTarget.localPosition.z - 6);
		transform.localPosition = Vector3.Lerp (transform.localPosition, defaultpos, 2 * Time.deltaTime);
			transform.LookAt (cameraTarget.position);
	}
	
	/// <summary>
	/// Wraps an angle by one turn when past plus or minus 360 and then clamps it, e.g. 370 becomes
	/// 10 before clamping.
	/// </summary>
	static float ClampAngle(float angle,float min,float max){
		if (angle<-360) {
			angle+=360;
		}
		if (angle > 360) {
			angle-=360;
		}
		return Mathf.Clamp (angle,min,max);
	}
	private Vector3 defaultpos;
}
