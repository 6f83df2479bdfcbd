using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The Unity stand-in keeps one scene, clock and set of prefs for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
	protected SceneTest()
	{
		Host.Clear();
	}

	// Runs frames of the given step until that much unscaled time has passed.
	protected static void Run(float seconds, float step = 0.05f)
	{
		for (float t = 0; t < seconds - step / 2; t += step)
		{
			Host.Frame(step);
		}
	}

	protected static int Count(string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.gameObject.name == name);
	}

	protected static GameObject At(string name, float x, float z)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, 0, z);
		return o;
	}

	protected static GameObject[] Waypoints(params float[] xz)
	{
		return Enumerable.Range(0, xz.Length / 2).Select(i => At("Waypoint" + i, xz[2 * i], xz[2 * i + 1])).ToArray();
	}

	// An enemy as a scene holds it: its fields are set before it wakes.
	protected static T Enemy<T>(float x, float z, params GameObject[] waypoints) where T : Component, new()
	{
		GameObject o = At("Enemy", x, z);
		o.SetActive(false);
		o.AddComponent<Animation>();
		o.AddComponent<AudioSource>();
		o.AddComponent<NavMeshAgent>();
		T enemy = o.AddComponent<T>();
		typeof(T).GetField("waypoints").SetValue(enemy, waypoints);
		typeof(T).GetField("muzzleFlash")?.SetValue(enemy, new GameObject("MuzzleFlash"));
		typeof(T).GetField("bulletPoint")?.SetValue(enemy, At("BulletPoint", x, z + 1));
		o.SetActive(true);
		return enemy;
	}

	protected static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}
}
