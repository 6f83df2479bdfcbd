/*
 * Drives one enemy each frame according to aiTypes: it plays an idle or talking animation, patrols
 * a loop of waypoints, stands and shoots at the object tagged Player, or switches between firing
 * and running on a timer. Awake loads the bullet prefab and fire sound from Resources and reads
 * the waypoint count, so waypoints must be assigned by then. Once isDead is true, Update only
 * calls Dead, which scores the kill once and removes the object.
 */
using UnityEngine;

public class EnemyScriptGeneric : MonoBehaviour {

	public AIType aiTypes;
	[Header("_________For walking")]
	public GameObject[] waypoints;
	public int totalWaypoints;
	public int currentWayPoint;
	public float currentWaypointDistance;
	public float rotationSpeed ;
	public float accelerate;
	[Header("___________________________")]
	[Header ("_________End of walking")]
	[Header("_________For Firing")]
	public float distance;
	public float AttackingDistance;
	public float FiringDistance;
	public GameObject bullet;
	public GameObject muzzleFlash;
	public float totaltime;
	public int totaltimeInt;
	public GameObject bulletPoint;
	public AudioClip fireSound;
	[Header ("_________End of Firing")]
	[Header("_________For WalkingFiring")]
	[Header("___________________________")]
	public float totalTimeForFiring;
	public int totalTimeForFiringInt;
	[Header ("_________End of WAlkingFiring")]
	public bool isDead;
	public int isDeadInt;
	public GameObject player;



	void Awake () {

		// isDeadInt 1 means Dead has not yet done its one-time bookkeeping, and Dead sets it to 2.
		this.isDeadInt = 1;
		this.player = GameObject.FindGameObjectWithTag ("Player");
		this.bullet = (GameObject)Resources.Load("Bullet", typeof(GameObject));
		this.fireSound = (AudioClip)Resources.Load("FireSound", typeof(AudioClip));
		// The count is read once here, and the patrol index wraps to 0 when it reaches this value.
		this.totalWaypoints = waypoints.Length;
		this.currentWayPoint = 0;
		this.rotationSpeed = 3f;
		this.accelerate = 1f;
		this.totalTimeForFiringInt = 1;
		// WalkingAndFiring counts this down from 14. Nothing happens above 11, the enemy fires
		// from 11 to 6, and it runs from 6 to 0. The first branch wins the 6 to 7 overlap. Below 0
		// the countdown restarts at 10.
		this.totalTimeForFiring = 14f;
	}
	// Use this for initialization
	void Start () 
	{
		this.isDead = false;
		// Shot timer: it counts down from 1.5 s, allows one shot inside (0, 0.1) while
		// totaltimeInt is 1, and resets below 0.
		this.totaltime = 1.5f;
		this.totaltimeInt = 1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!isDead)
		{
			switch(aiTypes) 
			{
			case AIType.StationaryIdle:
			StationaryIdle ();
				break;
			case AIType.StationaryTalking:
				StationaryTalking ();
				break;
			case AIType.Firing:
				Firing ();
				break;
			case AIType.Walking:
				Walking ();
				break;
			case AIType.WalkingFiring:
				WalkingAndFiring ();
				// walk moves at accelerate plus the facing cosine, so running now covers 1 to 3
				// units/s instead of 0 to 2.
				this.accelerate = 2f;
				break;
			}
		}
			
		else
		Dead ();
	}

	public void StationaryIdle()
	{
		
		GetComponent<Animation>().CrossFade ("@-Idle_01");
	}
	
	public void StationaryTalking ()
	{
		GetComponent<Animation>().CrossFade ("@-Idle_05");
	}
	
	public void Walking()
	{
		this.currentWaypointDistance = Vector3.Distance (transform.position, waypoints [currentWayPoint].transform.position);
		// A waypoint counts as reached within 2 units. With 3 waypoints the order is 0, 1, 2, 0,
		// and so on.
		if (currentWaypointDistance < 2f) {
			currentWayPoint = currentWayPoint + 1;
			if (currentWayPoint >= totalWaypoints)
				currentWayPoint = 0;
		}
		walk ();
		GetComponent<Animation>().CrossFade ("@-walk_01");
	}
	
	public void Firing ()
	{
		// The target keeps the enemy's own height, so it turns only about the vertical axis.
		this.transform.LookAt (new Vector3 (this.player.transform.position.x, this.gameObject.transform.position.y, this.player.transform.position.z));
		GetComponent<Animation>() ["@-firing_01_standing"].speed=0.48f;
		GetComponent<Animation>().CrossFade ("@-firing_01_standing");
		BulletSpawning();

	}

	private void BulletSpawning()
	{
		
		this.totaltime = this.totaltime - Time.deltaTime;
		// If one frame's deltaTime jumps past the 0.1 s window, that cycle fires no shot.
		if (this.totaltime < 0.1f && this.totaltime > 0f) {
			if (this.totaltimeInt == 1) {
				this.totaltimeInt = 2;
				Instantiate(bullet,bulletPoint.transform.position,bulletPoint.transform.rotation);
				// The flash stays on until the timer leaves the window, then the else branch hides
				// it.
				this.muzzleFlash.SetActive(true);
				GetComponent<AudioSource>().PlayOneShot(fireSound);
				
			}


		} else
			this.muzzleFlash.SetActive(false);
		if (this.totaltime < 0.0f) {
			this.totaltime = 1.5f;
			this.totaltimeInt = 1;
		}
	}



	public void Dead()
	{
		// Update calls Dead every frame until destruction, so this guard scores the kill only
		// once.
		if (this.isDeadInt == 1) {
			this.isDeadInt = 2;
			GameObject.Find ("GameMaster").GetComponent<GameMaster> ().EnemiesToShow = GameObject.Find ("GameMaster").GetComponent<GameMaster> ().EnemiesToShow + 1;
			GameObject.Find ("GameMaster").GetComponent<GameMaster> ().PointsToShow = GameObject.Find ("GameMaster").GetComponent<GameMaster> ().PointsToShow + 10;
			GetComponent<Animation>().CrossFade ("@-death_01");
			// The 1.2 s delay lets the death animation play.
			Destroy(this.gameObject,1.2f);

		}


	}

	void walk ()
	{
		Quaternion rotation = Quaternion.LookRotation (waypoints [currentWayPoint].transform.position - transform.position);
		// Each frame moves a deltaTime*rotationSpeed fraction of the way toward the waypoint
		// direction.
		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * rotationSpeed);
		Vector3 direction = waypoints [currentWayPoint].transform.position - transform.position;
		// angle is the cosine between facing and the waypoint direction, from -1 to 1. With
		// accelerate 1, speed is 2 units/s facing the waypoint and 0 facing away.
		float angle = Vector3.Dot (direction.normalized, transform.forward);
		float accelerateFactor = accelerate + angle;
		// Translate is in local space, so the enemy moves where it faces, not straight at the
		// waypoint.
		transform.Translate (0, 0, Time.deltaTime * accelerateFactor);
	}
	
	public void WalkingAndFiring()
	{
		// Distance is checked in every phase, so the waypoint index can advance even while firing.
		this.currentWaypointDistance = Vector3.Distance (transform.position, waypoints [currentWayPoint].transform.position);
		this.totalTimeForFiring = this.totalTimeForFiring - Time.deltaTime;

		if (this.totalTimeForFiring > 6f && this.totalTimeForFiring < 11f) {
			Firing ();
			this.totalTimeForFiringInt = 1;
		} else if (this.totalTimeForFiring < 7f && this.totalTimeForFiring > 0f) {
			walk ();
			GetComponent<Animation>().CrossFade ("@-run_01");
		} else if (this.totalTimeForFiring < 0f && this.totalTimeForFiringInt == 1)
		{
			// Setting the flag to 2 makes the restart happen once. The firing branch sets it back
			// to 1.
			this.totalTimeForFiringInt = 2;
			this.totalTimeForFiring = 10f;
		}
		if (currentWaypointDistance < 2f) {
			currentWayPoint = currentWayPoint + 1;
			if (currentWayPoint >= totalWaypoints)
				currentWayPoint = 0;
		}
	}


}
