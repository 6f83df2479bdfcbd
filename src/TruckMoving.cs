using UnityEngine;

/// <summary>
/// Vehicle that drives the waypoints in order once.
/// </summary>
public class TruckMoving : MonoBehaviour {
	
	public GameObject[] waypoints;
	public int totalWaypoints;
	public int currentWayPoint;
	public float currentWaypointDistance;
	public float rotationSpeed;
	public float accelerate;
	// Use this for initialization
	void Awake()
	{
		totalWaypoints = waypoints.Length;
		currentWayPoint = 0;
		rotationSpeed = 3.0f;
		accelerate = 1.0f;
	}
	// Update is called once per frame
	void Update () 
	{
		// Once past the last waypoint the truck stands there.
		if(currentWayPoint != totalWaypoints)
		{
			Walking();
		}
	}
	public void Walking()
	{
		currentWaypointDistance = Vector3.Distance(transform.position, waypoints[currentWayPoint].transform.position);
		
		
		
		// The index is not wrapped: reaching the last waypoint ends the drive.
		if(currentWaypointDistance < 2)
		{
			currentWayPoint = currentWayPoint+1;
		}
		if(currentWayPoint != totalWaypoints)
		{
			walk();
		}
		
	}
	void walk()
	{		
		//Rotation
		Quaternion rotation = Quaternion.LookRotation(waypoints[currentWayPoint].transform.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationSpeed);
		
		//Forward Moment
		Vector3 direction = waypoints[currentWayPoint].transform.position - transform.position;
		float angle = Vector3.Dot(direction.normalized, transform.forward);
		// Speed 0 to 2 units/s depending on facing; it slows in turns and stops if the waypoint is
		// behind.
		float finalAccelerate = accelerate + angle;
		transform.Translate(0, 0, Time.deltaTime * finalAccelerate);
	}
}
