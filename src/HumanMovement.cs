/*
 * Walks a figure around its waypoints forever. On reaching the last one it teleports to the first
 * waypoint's position and starts over. It steers and translates like the enemy scripts, but with
 * accelerate 0 the speed is the facing dot product alone. Once isDead reaches 3, which nothing
 * here sets, it spawns the loaded ragdoll once and destroys itself.
 */
using UnityEngine;

public class HumanMovement : MonoBehaviour {
	
	public GameObject[] waypoints;
	public int totalWaypoints;
	public int currentWayPoint;
	public float currentWaypointDistance;
	public float rotationSpeed;
	public float accelerate;
	public int isDead;
	public GameObject deadRagdoll;
	public int ragdollInt;
	// Use this for initialization
	void Awake()
	{
		deadRagdoll = Resources.Load("HumanRagdoll",typeof(GameObject))as GameObject;
		totalWaypoints = waypoints.Length;
		currentWayPoint = 0;
		rotationSpeed = 3.0f;
		// The speed equals the dot alone, from -1 to 1. That is 1 unit per second when facing the
		// waypoint, and backward motion while facing away.
		accelerate = 0.0f;
		isDead = 0;
		ragdollInt = 1;
	}
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Values of 3 or more switch to the single ragdoll spawn guarded by ragdollInt.
		if(isDead < 3)
		{
			currentWaypointDistance = Vector3.Distance(transform.position, waypoints[currentWayPoint].transform.position);
			
			

				if(currentWaypointDistance < 2)
				{
					currentWayPoint = currentWayPoint+1;
					if(currentWayPoint == totalWaypoints)
					{
						// A jump instead of a walk back. The figure then sits on waypoint 0,
						// counts it reached on the next frame and heads for waypoint 1.
						transform.position = waypoints[0].transform.position;
						currentWayPoint = 0;
					}
				}
				if(currentWayPoint != totalWaypoints)
				{
					walk();
				}
			
		}
		else if(ragdollInt == 1)
		{
			
			ragdollInt = 2;
			Instantiate(deadRagdoll,gameObject.transform.position,gameObject.transform.rotation);
			Destroy(gameObject);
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
		// Example: at a 90-degree angle to the waypoint the dot is 0, so the figure stands and
		// turns until it faces the waypoint.
		float finalAccelerate = accelerate + angle;
		transform.Translate(0, 0, Time.deltaTime * finalAccelerate);
	}
}
