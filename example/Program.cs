// The start: does the Unity player's part for one level and nothing of the game's. It builds the
// level's scene in code as Unity would load it, runs frames of 1/30 s and plays the player in the
// plainest way: a shot at 2 s, then an enemy hit every 4 s.
using System;
using System.Linq;
using UnityEngine;

public static class Example
{
	const int framesPerSecond = 30;

	public static int Main(string[] args)
	{
		int scene;
		// The range check runs only after TryParse succeeds, so "0", "8" or "abc" all print the
		// usage and return 1.
		if (args.Length != 1 || !int.TryParse(args[0], out scene) || scene < 1 || scene > 7)
		{
			Console.WriteLine("usage: dotnet run --project example -- <scene 1 to 7>");
			return 1;
		}
		// Loading a level clears every object the host holds, so it must come before any object
		// below is created.
		Application.LoadLevel(scene);

		new GameObject("Player").tag = "Player";
		GameObject m24 = new GameObject("M24");
		m24.tag = "M24Gun";
		Gun gun = m24.AddComponent<Gun>();
		// A large clip leaves room for the drop to 9999 at 2 s, which is how a shot is shown.
		gun.Clip = 10000;

		GameMaster master = new GameObject("GameMaster").AddComponent<GameMaster>();
		// GameMaster flags game over as soon as this is 0 or less, so it must start above zero.
		master.totalHealthBarLength = 300;
		FunctionScript hud = Hud(master);

		EnemyScriptGeneric[] enemies =
		{
			Enemy(AIType.Walking, 10, 60),
			Enemy(AIType.StationaryTalking, -10, 80),
			Enemy(AIType.StationaryIdle, 0, 100),
		};
		// Both objects start inactive so their waypoints are set before SetActive wakes their
		// scripts.
		GameObject civilian = Asleep("Civilian", 5, 30);
		civilian.AddComponent<HumanMovement>().waypoints = Waypoints(5, 30, 15, 30, 15, 40);
		civilian.SetActive(true);
		GameObject truck = Asleep("Truck", -30, 20);
		truck.AddComponent<TruckMoving>().waypoints = Waypoints(-30, 40, -10, 60);
		truck.SetActive(true);

		int hit = 0;
		// The loop stops after at most 60 s (1800 frames), or earlier once either the complete or
		// the fail panel is active.
		for (int frame = 1; frame <= 60 * framesPerSecond && !hud.completePanel.activeSelf && !hud.failPanel.activeSelf; frame++)
		{
			// Frame 60 is 2 s. The hits land on frames 120, 240 and 360 (4, 8 and 12 s), one enemy
			// each in array order, and stop once hit reaches enemies.Length.
			if (frame == 2 * framesPerSecond)
			{
				// The player fired.
				gun.Clip = 9999;
			}
			else if (frame > 2 * framesPerSecond && frame % (4 * framesPerSecond) == 0 && hit < enemies.Length)
			{
				// The sniper kit's bullet hit an enemy.
				enemies[hit++].isDead = true;
			}
			Host.Frame(1f / framesPerSecond);
			// This prints once per simulated second, on frames 30, 60, 90 and so on.
			if (frame % framesPerSecond == 0)
			{
				Console.WriteLine("{0,2} s  time {1,-3} points {2,-3} kills {3}  health {4}  {5}", frame / framesPerSecond, Text(hud.timeLAbel), Text(hud.pointsLabel), Text(hud.enemiesLabel), hud.healthBar.GetComponent<UISprite>().width,
					string.Join(", ", UnityEngine.Object.FindObjectsOfType<EnemyScriptGeneric>().Select(e => e.aiTypes + " " + Playing(e.GetComponent<Animation>()))));
			}
		}
		GameObject[] panels = { hud.gamePanel, hud.pausePanel, hud.completePanel, hud.failPanel };
		// A level key that was never set reads 0.
		Console.WriteLine("open: {0}  L{1} = {2}", string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name)), scene, PlayerPrefs.GetInt("L" + scene));
		return 0;
	}

	/// <summary>
	/// The HUD and GameMaster are linked both ways. Only the game panel and buttons start active,
	/// so the loop sees the complete and fail panels as closed until a script opens them.
	/// </summary>
	static FunctionScript Hud(GameMaster master)
	{
		FunctionScript hud = new GameObject("HUD").AddComponent<FunctionScript>();
		hud.gameMaster = master;
		master.functionScript = hud;
		hud.gamePanel = new GameObject("GamePanel");
		hud.pausePanel = Asleep("PausePanel", 0, 0);
		hud.completePanel = Asleep("CompletePanel", 0, 0);
		hud.failPanel = Asleep("FailPanel", 0, 0);
		hud.InstructionPanel = Asleep("InstructionPanel", 0, 0);
		hud.soundOffButton = new GameObject("SoundOffButton");
		hud.soundOnButton = new GameObject("SoundOnButton");
		hud.next = new GameObject("NextButton");
		hud.timeLAbel = Label("TimeLabel");
		hud.pointsLabel = Label("PointsLabel");
		hud.enemiesLabel = Label("EnemiesLabel");
		hud.healthBar = new GameObject("HealthBar");
		hud.healthBar.AddComponent<UISprite>();
		return hud;
	}

	// An enemy as the scene holds it: its fields are set before it wakes.
	static EnemyScriptGeneric Enemy(AIType aiType, float x, float z)
	{
		GameObject o = Asleep("Enemy", x, z);
		o.AddComponent<Animation>();
		o.AddComponent<AudioSource>();
		o.AddComponent<StateChanging>();
		EnemyScriptGeneric enemy = o.AddComponent<EnemyScriptGeneric>();
		enemy.aiTypes = aiType;
		// The enemy patrols a right triangle from its own spot. At (10, 60) the points are
		// (10,60), (20,60) and (20,70).
		enemy.waypoints = Waypoints(x, z, x + 10, z, x + 10, z + 10);
		enemy.muzzleFlash = new GameObject("MuzzleFlash");
		enemy.bulletPoint = At("BulletPoint", x, z - 1);
		o.SetActive(true);
		return enemy;
	}

	static GameObject[] Waypoints(params float[] xz)
	{
		// The values are read as x,z pairs, and integer division drops an odd last value.
		GameObject[] waypoints = new GameObject[xz.Length / 2];
		for (int i = 0; i < waypoints.Length; i++)
		{
			waypoints[i] = At("Waypoint", xz[2 * i], xz[2 * i + 1]);
			waypoints[i].AddComponent<TPSA_AI_WayPoint>();
		}
		return waypoints;
	}

	static GameObject At(string name, float x, float z)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, 0, z);
		return o;
	}

	// Starts inactive: a hidden panel, or an object whose scripts wake once its scene fields are set.
	static GameObject Asleep(string name, float x, float z)
	{
		GameObject o = At(name, x, z);
		o.SetActive(false);
		return o;
	}

	static GameObject Label(string name)
	{
		GameObject o = new GameObject(name);
		o.AddComponent<UILabel>();
		return o;
	}

	static string Text(GameObject label)
	{
		return label.GetComponent<UILabel>().text;
	}

	static string Playing(Animation animation)
	{
		// This gives the name of the first known state that is playing, or null if none is. States
		// exist only once a clip has been named through the indexer or CrossFade.
		return animation.Cast<AnimationState>().Select(s => s.name).FirstOrDefault(animation.IsPlaying);
	}
}
