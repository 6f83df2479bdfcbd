/*
 * Builds each enemy, civilian, truck or helper with its player and waypoints, runs Host frames,
 * and checks what follows: clips playing, waypoint indexes in visiting order, bullets and ragdolls
 * counted by name, positions and facing. Timings are checked as windows, such as no bullet by 2.9
 * s and three by 7.9 s. The generic helpers read fields through dynamic, so one check serves
 * several AI types that share those field names.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class EnemyTests : SceneTest
{
	static GameObject Player(float x, float z)
	{
		GameObject player = At("Player", x, z);
		player.tag = "Player";
		return player;
	}

	// The waypoint indexes in the order the walker takes them.
	static List<int> Visits(Component walker, float seconds)
	{
		// dynamic reads currentWayPoint by name at run time; only changes are kept, so a
		// three-point loop walked for 40 s in 0.05 s frames yields 0,1,2,0,1 and more.
		dynamic fields = walker;
		List<int> visits = new List<int> { fields.currentWayPoint };
		for (float t = 0; t < seconds; t += 0.05f)
		{
			Host.Frame(0.05f);
			if (fields.currentWayPoint != visits[visits.Count - 1])
			{
				visits.Add(fields.currentWayPoint);
			}
		}
		return visits;
	}

	[Theory]
	[InlineData(AIType.StationaryIdle, "@-Idle_01")]
	[InlineData(AIType.StationaryTalking, "@-Idle_05")]
	public void StationaryEnemiesPlayTheirIdle(AIType type, string clip)
	{
		// aiTypes is set before the first frame, which runs Start and then Update, so the clip
		// comes from the chosen type.
		EnemyScriptGeneric enemy = Enemy<EnemyScriptGeneric>(0, 0);
		enemy.aiTypes = type;
		Host.Frame(0.05f);
		Assert.True(enemy.GetComponent<Animation>().IsPlaying(clip));
	}

	[Fact]
	public void AWalkingEnemyWalksItsWaypointsInOrderAndWraps()
	{
		EnemyScriptGeneric enemy = Enemy<EnemyScriptGeneric>(0, 0, Waypoints(0, 8, 8, 8, 8, 0));
		enemy.aiTypes = AIType.Walking;
		Assert.Equal(new[] { 0, 1, 2, 0, 1 }, Visits(enemy, 40f).GetRange(0, 5));
		Assert.True(enemy.GetComponent<Animation>().IsPlaying("@-walk_01"));
	}

	[Fact]
	public void AFiringEnemyFacesThePlayerAndShootsEveryOneAndAHalfSeconds()
	{
		// The player is 5 higher, yet the expected forward (1,0,1) normalized has no y, so the
		// enemy turns only about the vertical.
		Player(10, 10).transform.position = new Vector3(10, 5, 10);
		EnemyScriptGeneric enemy = Enemy<EnemyScriptGeneric>(0, 0);
		enemy.aiTypes = AIType.Firing;
		bool lit = false;
		int flashes = 0;
		// 62 frames of 0.05 s make 3.1 s, room for two shots 1.5 s apart; lit holds the previous
		// frame's state, so a flash lasting several frames counts once.
		for (int frame = 0; frame < 62; frame++)
		{
			Host.Frame(0.05f);
			if (enemy.muzzleFlash.activeSelf && !lit)
			{
				flashes++;
			}
			lit = enemy.muzzleFlash.activeSelf;
		}
		Assert.Equal(2, flashes);
		Assert.Equal(2, Count("Bullet(Clone)"));
		Assert.Equal(2, enemy.GetComponent<AudioSource>().oneShotsPlayed);
		Assert.True(GameObject.Find("Bullet(Clone)").transform.position == enemy.bulletPoint.transform.position);
		Animation animation = enemy.GetComponent<Animation>();
		Assert.True(animation.IsPlaying("@-firing_01_standing"));
		Assert.Equal(0.48f, animation["@-firing_01_standing"].speed);
		Assert.True(enemy.transform.forward == new Vector3(1, 0, 1).normalized);
	}

	[Fact]
	public void AWalkingFiringEnemyWaitsFiresRunsThenStartsAgainAtTen()
	{
		Player(0, -20);
		EnemyScriptGeneric enemy = Enemy<EnemyScriptGeneric>(0, 0, Waypoints(0, 40, 0, 80));
		enemy.aiTypes = AIType.WalkingFiring;
		Animation animation = enemy.GetComponent<Animation>();
		// The spans add up: nothing by 2.9 s, three bullets by 7.9 s still at the origin, running
		// past z 5 by 13.9 s, and the firing timer between 9.8 and 10 at 14.1 s.
		Run(2.9f);
		Assert.Equal(0, Count("Bullet(Clone)"));
		Run(5f);
		Assert.Equal(3, Count("Bullet(Clone)"));
		Assert.True(animation.IsPlaying("@-firing_01_standing"));
		Assert.True(enemy.transform.position == new Vector3(0, 0, 0));
		Run(6f);
		Assert.True(animation.IsPlaying("@-run_01"));
		Assert.True(enemy.transform.position.z > 5);
		Run(0.2f);
		Assert.InRange(enemy.totalTimeForFiring, 9.8f, 10f);
	}

	[Theory]
	[InlineData(2, AIType.Firing)]
	[InlineData(3, AIType.WalkingFiring)]
	public void EnemiesChangeStateOnceTheGunHasFired(int scene, AIType state)
	{
		// LoadLevel empties the scene, so it must come before the gun and enemy are built; the
		// index alone decides Firing for 2 or WalkingFiring for 3.
		Application.LoadLevel(scene);
		GameObject m24 = new GameObject("M24");
		m24.tag = "M24Gun";
		Gun gun = m24.AddComponent<Gun>();
		gun.Clip = 10000;
		EnemyScriptGeneric enemy = Enemy<EnemyScriptGeneric>(0, 0);
		enemy.gameObject.AddComponent<StateChanging>();
		Host.Frame(0.05f);
		Assert.Equal(AIType.StationaryIdle, enemy.aiTypes);
		// One round fewer in Clip is the shot; with the clip full the enemy stayed StationaryIdle.
		gun.Clip = 9999;
		Host.Frame(0.05f);
		Assert.Equal(state, enemy.aiTypes);
	}

	// Inside AttackingDistance it chases with its agent, inside FiringDistance it stops and shoots,
	// and at isDead 3 it is gone, leaving the given number of ragdolls.
	static void ChasesThenStopsToShoot<T>(int ragdolls) where T : Component, new()
	{
		// Cleared first because one test runs this for four types. The enemy starts 15 away,
		// inside AttackingDistance 20 but outside FiringDistance 10, so the first frame must start
		// a chase and within 100 frames firing must begin.
		Host.Clear();
		Player(0, 0);
		T enemy = Enemy<T>(0, 15, Waypoints(30, 30, 40, 30, 40, 40));
		dynamic ai = enemy;
		ai.AttackingDistance = 20f;
		ai.FiringDistance = 10f;
		Animation animation = enemy.GetComponent<Animation>();
		Host.Frame(0.05f);
		Assert.True(ai.isFollowing);
		Assert.True(animation.IsPlaying("RunForward"));
		for (int frame = 0; frame < 100 && !ai.isFiring; frame++)
		{
			Host.Frame(0.05f);
		}
		Vector3 stop = enemy.transform.position;
		Run(3.1f);
		Assert.True(animation.IsPlaying("ShootStraight"));
		Assert.Equal(2, Count("Bullet(Clone)"));
		Assert.True(stop == enemy.transform.position);
		ai.isDead = 3;
		Run(0.1f);
		Assert.Null(GameObject.Find("Enemy"));
		Assert.Equal(ragdolls, Count("HumanRagdoll(Clone)"));
	}

	[Fact]
	public void NavMeshEnemiesChaseThenStopToShoot()
	{
		ChasesThenStopsToShoot<EnemyAINavMesh>(1);
		ChasesThenStopsToShoot<EnemyAINavMeshLevel1>(0);
		ChasesThenStopsToShoot<EnemyAINavMeshLevel3>(0);
		ChasesThenStopsToShoot<EnemyAINavMeshStationary>(0);
	}

	// The player comes into chasing range for a frame, then leaves it.
	static List<int> Patrol<T>(params float[] xz) where T : Component, new()
	{
		// The player is 15 away for one frame, inside the chase range of 20, then moves to the
		// origin, 60 away, so the remaining 60 s test patrolling after a chase.
		Host.Clear();
		GameObject player = Player(0, 45);
		T enemy = Enemy<T>(0, 60, Waypoints(xz.Length > 0 ? xz : new float[] { 0, 68, 8, 68, 8, 60, 0, 60 }));
		dynamic ai = enemy;
		ai.AttackingDistance = 20f;
		ai.FiringDistance = 10f;
		Host.Frame(0.05f);
		player.transform.position = new Vector3(0, 0, 0);
		return Visits(enemy, 60f);
	}

	[Fact]
	public void NavMeshEnemiesFarAwayPatrolAllTheirWaypointsAfterAChase()
	{
		foreach (List<int> visits in new[] { Patrol<EnemyAINavMesh>(), Patrol<EnemyAINavMeshLevel1>(), Patrol<EnemyAINavMeshStationary>() })
		{
			// Substring checks: 1,2,3,0,1 proves a full lap wrapping from 3 to 0 whatever the
			// chase did; 0,1,0,1 proves the wrap on a two-point loop.
			Assert.Contains("1,2,3,0,1", string.Join(",", visits));
		}
		foreach (List<int> visits in new[] { Patrol<EnemyAINavMesh>(0, 68, 8, 68), Patrol<EnemyAINavMeshLevel1>(0, 68, 8, 68), Patrol<EnemyAINavMeshStationary>(0, 68, 8, 68) })
		{
			Assert.Contains("0,1,0,1", string.Join(",", visits));
		}
	}

	[Fact]
	public void TheLevel3EnemyRunsItsWaypointsInOrderThenHoldsAndStillChases()
	{
		// Exactly 0 to 4 with four waypoints: the index passes the last once and never wraps, the
		// enemy holds near waypoint 3, and a player 15 away must still start a chase.
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Patrol<EnemyAINavMeshLevel3>());
		EnemyAINavMeshLevel3 enemy = GameObject.Find("Enemy").GetComponent<EnemyAINavMeshLevel3>();
		Assert.True(Vector3.Distance(enemy.transform.position, enemy.waypoints[3].transform.position) < 2);
		GameObject.Find("Player").transform.position = enemy.transform.position + new Vector3(0, 0, 15);
		Host.Frame(0.05f);
		Assert.True(enemy.isFollowing);
	}

	[Fact]
	public void ACivilianWalksItsWaypointsThenStartsOverAtTheFirst()
	{
		HumanMovement human = Enemy<HumanMovement>(0, 0, Waypoints(0, 8, 8, 8, 8, 0));
		Assert.Equal(new[] { 0, 1, 2, 0, 1 }, Visits(human, 60f).GetRange(0, 5));
		human.isDead = 3;
		Run(0.1f);
		Assert.Null(GameObject.Find("Enemy"));
		Assert.Equal(1, Count("HumanRagdoll(Clone)"));
	}

	[Fact]
	public void TheTruckDrivesItsWaypointsAndStopsAtTheLast()
	{
		// After 30 s the truck is within 2 of its last point, and one more second leaves it
		// unmoved within 1e-5.
		TruckMoving truck = Enemy<TruckMoving>(0, 0, Waypoints(0, 10, 10, 10, 10, 20));
		Run(30f);
		Vector3 stop = truck.transform.position;
		Assert.True(Vector3.Distance(stop, truck.waypoints[2].transform.position) < 2);
		Run(1f);
		Assert.True(stop == truck.transform.position);
	}
}

public class SmallScriptTests : SceneTest
{
	[Fact]
	public void AWaypointFollowsItsTransform()
	{
		TPSA_AI_WayPoint point = new GameObject("Waypoint").AddComponent<TPSA_AI_WayPoint>();
		point.transform.position = new Vector3(1, 2, 3);
		Host.Frame(0.05f);
		Assert.True(point.position == new Vector3(1, 2, 3));
	}

	[Fact]
	public void TheRotatorTurnsOnTopOfItsStartingRotation()
	{
		GameObject spinner = new GameObject("Spinner");
		// Forward at yaw θ is (sin θ, 0, cos θ); the expected (0.866, 0, -0.5) is yaw 120, so the
		// turn adds to the starting 30.
		spinner.transform.rotation = Quaternion.Euler(new Vector3(0, 30, 0));
		spinner.AddComponent<SimpleRotatorCS>();
		Host.Frame(0.5f);
		Host.Frame(0.5f);
		Assert.True(spinner.transform.forward == new Vector3(0.8660254f, 0, -0.5f));
	}

	[Fact]
	public void ABulletGoesAfterItsLifetimeOrWhenItHitsSomething()
	{
		new GameObject("Bullet").AddComponent<BulletCS>();
		// The first bullet goes between 4.9 and 5.1 s; the second gets a frame so Start has run
		// before the hit, and is gone one frame after.
		Run(4.9f);
		Assert.Equal(1, Count("Bullet"));
		Run(0.2f);
		Assert.Equal(0, Count("Bullet"));
		GameObject bullet = new GameObject("Bullet");
		bullet.AddComponent<BulletCS>();
		Host.Frame(0.05f);
		bullet.SendMessage("OnTriggerEnter", new GameObject("Wall").AddComponent<Collider>());
		Host.Frame(0.05f);
		Assert.Equal(0, Count("Bullet"));
	}

	[Fact]
	public void TheScrollbarMapsZeroToOneOntoItsAxis()
	{
		InputAxisScrollbar scrollbar = new GameObject("Scrollbar").AddComponent<InputAxisScrollbar>();
		scrollbar.axis = "Horizontal";
		// HandleInput maps v to 2v - 1: 0.5 gives 0, 1 gives 1, 0 gives -1; no frame is needed.
		scrollbar.HandleInput(0.5f);
		Assert.Equal(0f, CrossPlatformInputManager.GetAxis("Horizontal"));
		scrollbar.HandleInput(1f);
		Assert.Equal(1f, CrossPlatformInputManager.GetAxis("Horizontal"));
		scrollbar.HandleInput(0f);
		Assert.Equal(-1f, CrossPlatformInputManager.GetAxis("Horizontal"));
	}
}
