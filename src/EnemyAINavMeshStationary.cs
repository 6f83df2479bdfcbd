/*
 * Gives an enemy that patrols a looping waypoint list from a random start until the player comes
 * within AttackingDistance. It then chases through the NavMeshAgent, and inside FiringDistance it
 * stops, faces the player and shoots on a 1.5 second timer. Every decision is taken in Update from
 * the player distance. On death it destroys itself without spawning the ragdoll that Awake loads.
 */
using UnityEngine;

public class EnemyAINavMeshStationary : MonoBehaviour {
	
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
	public int isDead;
	public GameObject deadRagdoll;
	public int ragdollInt;
	void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		bullet = Resources.Load("Bullet",typeof(GameObject)) as GameObject;
		deadRagdoll = Resources.Load("HumanRagdoll",typeof(GameObject))as GameObject;
		fireSound = Resources.Load("FireSound",typeof(AudioClip)) as AudioClip;
		totalWaypoints = waypoints.Length;
		// The first waypoint is picked from 0 to totalWaypoints - 1, because the int overload of
		// Random.Range excludes its maximum.
		currentWayPoint = Random.Range(0,totalWaypoints);
		rotationSpeed = 3.0f;
		// Base speed for walk(); adding the facing dot gives 0 to 2 units per second.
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
		// The death branch takes over at 3 or more; nothing in this class sets the value above 0.
		if(isDead < 3)
		{
			
			distance = Vector3.Distance(transform.position, player.transform.position);
			
			
			if(distance > AttackingDistance)
			{
				// Halts any chase path left from a closer frame, so patrol movement alone drives
				// the body.
				GetComponent<NavMeshAgent>().Stop();
				isFollowing = false;
				isFiring = false;
			}
			else if(distance < AttackingDistance && distance > FiringDistance)
			{
				// The follow and fire flags are never both set; the branches below rely on this to
				// pick one behaviour.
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
				
				// Looks at the player at this enemy's own height, so only the yaw changes.
				transform.LookAt(new Vector3(player.transform.position.x,gameObject.transform.position.y,player.transform.position.z));
				
				GetComponent<NavMeshAgent>().SetDestination(player.transform.position);
				
				GetComponent<Animation>().CrossFade("RunForward");
				
				
				
			}
			else if(isFiring == true)
			{
				transform.LookAt(new Vector3(player.transform.position.x,gameObject.transform.position.y,player.transform.position.z));
				
				// Stops the agent so the enemy holds its spot while shooting.
				GetComponent<NavMeshAgent>().Stop();
				
				// The animation speed is reapplied every frame before the crossfade, keeping the
				// shooting clip at 0.48 speed.
				GetComponent<Animation>()["ShootStraight"].speed = 0.48f;
				
				GetComponent<Animation>().CrossFade("ShootStraight");
				
				BulletSpawning();
			}
			else if(isFollowing == false && isFiring == false)
			{
				currentWaypointDistance = Vector3.Distance(transform.position, waypoints[currentWayPoint].transform.position);
				
				
				
				// The enemy counts as arrived within 2 units of the waypoint.
				if(currentWaypointDistance < 2)
				{
					currentWayPoint = currentWayPoint+1;
					// Wraps after the last waypoint.
					if(currentWayPoint == totalWaypoints)
					{
						// Wrapping keeps the index valid, since walk() indexes waypoints straight
						// after this.
						currentWayPoint = 0;
					}
				}
				walk();
				GetComponent<Animation>().CrossFade("@-walk_01");
				
			}
		}
		else if(ragdollInt == 1)
		{
			
			ragdollInt = 2;
			Destroy(gameObject);
		}
	}
	void BulletSpawning()
	{
		totaltime = totaltime-Time.deltaTime;
		// Example: a frame that moves the timer from 0.11 to 0.09 fires. Frames that end at 0.09
		// to 0 keep the flash on, and the first frame below 0 hides it and resets the timer.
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
		// Re-arms totaltimeInt only together with the reset, so each 1.5 second cycle produces at
		// most one bullet.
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
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationSpeed);
		
		//Forward Moment
		Vector3 direction = waypoints[currentWayPoint].transform.position - transform.position;
		// Facing the waypoint gives a dot of 1 and full speed; facing directly away gives -1, and
		// the enemy stands while it turns.
		float angle = Vector3.Dot(direction.normalized, transform.forward);
		float finalAccelerate = accelerate + angle;
		transform.Translate(0, 0, Time.deltaTime * finalAccelerate);
	}
}
