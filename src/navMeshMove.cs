using UnityEngine;
using System.Collections;

public class navMeshMove : MonoBehaviour {
	public GameObject[] points;
	public GameObject currentTarget;
	public int i;
	NavMeshAgent agent;
	public GameObject player;


	public bool OverrideRotation = false;
	public float OrientationSpeed = 10.0f;
	
	Vector3 lastPosition;
	Vector3 position;
	Vector3 direction;

	void Awake()
	{
		agent = GetComponent<NavMeshAgent>();
		// OverrideRotation is read only here in Awake; changing it later has no effect.
		if(OverrideRotation)
		{
			agent.updateRotation = false;
			lastPosition = gameObject.transform.position;
			StartCoroutine(updateRotation());
		}			
	}
	
	IEnumerator updateRotation()
	{
		while(true)
		{
			Vector3 position = gameObject.transform.position;

			// This gives the direction the agent is going in the 3D pace but ignores the y axis rotation
			direction = (position - lastPosition).normalized;
			
			// This rotate the gameobject to look at the point ahead on the agent path
			gameObject.transform.LookAt(position + Vector3.Lerp(gameObject.transform.forward, direction, Time.deltaTime * OrientationSpeed), Vector3.up);
			
			lastPosition = position;
			
			// Yielding resumes next frame, so the rotation is updated once per frame.
			yield return 0;
		}
	}






	// Use this for initialization
	void Start () {
		i = 0;
		currentTarget = points [0];

		agent.destination = currentTarget.transform.position;
		player = GameObject.FindGameObjectWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {

		agent.destination = currentTarget.transform.position;

		// Within 5 units the next waypoint is taken; past the last one i keeps growing and the
		// agent stays on the final point.
		if (Vector3.Distance (gameObject.transform.position, currentTarget.transform.position) < 5) {
			i++;
			if(i<points.Length){
			currentTarget = points[i];
			agent.destination = currentTarget.transform.position;
			}
		}
	}
}
