/*
 * Drives an enemy each frame by its distance to the Player-tagged object. Beyond AttackingDistance
 * it patrols a looping waypoint list by moving its own transform. Between the two ranges it chases
 * through the NavMeshAgent. Inside FiringDistance it stops, faces the player and fires on a timer.
 * Awake loads the bullet, ragdoll and sound from Resources and picks a random first waypoint, and
 * Start resets the timer and flags. Once isDead reaches 3, which nothing in this class does, it
 * spawns a ragdoll and destroys itself.
 */
using UnityEngine;

public class EnemyAINavMesh : MonoBehaviour {
	
	public GameObject player;
	public GameObject[] waypoints;
	public int totalWaypoints;
	public int currentWayPoint;
	public float currentWaypointDistance;
	public float rotationSpeed;
	public float accelerate;
	public bool isFollowing;
	public bool isFiring;
	public float distance;
	public float AttackingDistance;
	public float FiringDistance;
	public GameObject bullet;
	public GameObject muzzleFlash;
	public float totaltime;
	public int totaltimeInt;
	public GameObject bulletPoint;
	public AudioClip fireSound;
	/// <summary>
	/// The enemy stays alive while this is below 3; any value of 3 or more switches Update to the
	/// death branch.
	/// </summary>
	public int isDead;
	public GameObject deadRagdoll;
	/// <summary>
	/// Guards the death branch so the ragdoll spawn and Destroy run once; 1 means they have not run
	/// yet.
	/// </summary>
	public int ragdollInt;
	void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		bullet = Resources.Load("Bullet",typeof(GameObject)) as GameObject;
		deadRagdoll = Resources.Load("HumanRagdoll",typeof(GameObject))as GameObject;
		fireSound = Resources.Load("FireSound",typeof(AudioClip)) as AudioClip;
		totalWaypoints = waypoints.Length;
		// Random.Range with int bounds excludes the upper bound, so the index falls in 0 to
		// totalWaypoints - 1.
		currentWayPoint = Random.Range(0,totalWaypoints);
		rotationSpeed = 3.0f;
		accelerate = 1.0f;
		isDead = 0;
		ragdollInt = 1;
	}
	// Use this for initialization
	void Start () 
	{
		totaltime = 1.5f;
		totaltimeInt = 1;
		isFollowing = false;
		isFiring = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isDead < 3)
		{

			distance = Vector3.Distance(transform.position, player.transform.position);
		

			// A distance exactly equal to either threshold matches no branch, so the flags keep
			// last frame's values.
			if(distance > AttackingDistance)
			{
				GetComponent<NavMeshAgent>().Stop();
				isFollowing = false;
				isFiring = false;
			}
			else if(distance < AttackingDistance && distance > FiringDistance)
			{
				isFollowing = true;
				isFiring = false;
			}
			else if(distance < FiringDistance)
			{
				isFiring = true;
				isFollowing = false;
			}
			if(isFollowing == true)
			{
					GetComponent<NavMeshAgent>().Resume();

					transform.LookAt(new Vector3(player.transform.position.x,gameObject.transform.position.y,player.transform.position.z));
					
					GetComponent<NavMeshAgent>().SetDestination(player.transform.position);
							
					GetComponent<Animation>().CrossFade("RunForward");



			}
			else if(isFiring == true)
			{
					transform.LookAt(new Vector3(player.transform.position.x,gameObject.transform.position.y,player.transform.position.z));

					GetComponent<NavMeshAgent>().Stop();
					
					GetComponent<Animation>()["ShootStraight"].speed = 0.48f;
					
					GetComponent<Animation>().CrossFade("ShootStraight");
					
					BulletSpawning();
			}
			else if(isFollowing == false && isFiring == false)
			{
					// Reached only when both flags are clear. The out-of-range branch has already
					// stopped the agent, so walk() alone moves the body here.
					currentWaypointDistance = Vector3.Distance(transform.position, waypoints[currentWayPoint].transform.position);
					
					

						// A waypoint counts as reached within 2 units, and the index then steps to
						// the next one.
						if(currentWaypointDistance < 2)
						{
							currentWayPoint = currentWayPoint+1;
							// Wraps after the last waypoint.
							if(currentWayPoint == totalWaypoints)
							{
								currentWayPoint = 0;
							}
						}
						walk();
						GetComponent<Animation>().CrossFade("WalkForward");
				
			}
		}
		else if(ragdollInt == 1)
		{

			ragdollInt = 2;
			Instantiate(deadRagdoll,gameObject.transform.position,gameObject.transform.rotation);
			Destroy(gameObject);
		}
	}
	void BulletSpawning()
	{
		// The countdown only runs on frames spent in firing range, so leaving range pauses it
		// where it is.
		totaltime = totaltime-Time.deltaTime;
		// Example at 60 fps: from 1.5 the timer drops about 0.0167 per frame and enters the window
		// near 0.09. It fires once, with totaltimeInt going to 2, and the flash stays on until the
		// timer reaches 0 or below. The timer then resets, which gives one shot roughly every 1.5
		// seconds of firing.
		if(totaltime < 0.1f && totaltime > 0)
		{
			if(totaltimeInt == 1)
			{
				totaltimeInt = 2;
				Instantiate(bullet,bulletPoint.transform.position,bulletPoint.transform.rotation);
				muzzleFlash.SetActive(true);
				GetComponent<AudioSource>().PlayOneShot(fireSound);
			}
		}
		else
		{
			muzzleFlash.SetActive(false);
		}
		if(totaltime < 0)
		{
			totaltime = 1.5f;
			totaltimeInt = 1;
		}
	}

	void walk()
	{		
		//Rotation
		Quaternion rotation = Quaternion.LookRotation(waypoints[currentWayPoint].transform.position - transform.position);
		// Slerp by deltaTime * 3 covers a fraction of the remaining angle each frame, easing the
		// turn instead of snapping.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationSpeed);
			
		//Forward Moment
		Vector3 direction = waypoints[currentWayPoint].transform.position - transform.position;
		// The dot of the facing and the waypoint direction runs from -1 to 1. With accelerate 1,
		// the speed is 2 units per second when facing the waypoint and 0 when facing directly
		// away.
		float angle = Vector3.Dot(direction.normalized, transform.forward);
		float finalAccelerate = accelerate + angle;
		transform.Translate(0, 0, Time.deltaTime * finalAccelerate);
	}
}
