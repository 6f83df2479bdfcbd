// Stand-in for the Unity engine: time, input, prefs, sound, animation, navigation, resources and
// the application, with only the members the scripts call. There is no renderer, no audio output
// and no navmesh.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		// The frame's step times timeScale, fixed when the frame starts.
		public static float deltaTime { get; internal set; }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	// Kept in memory; a missing key reads 0.
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return pressed.Contains(key);
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		// No audio output: counts the clips played, so a host can see a shot's sound.
		public int oneShotsPlayed;

		public void PlayOneShot(AudioClip clip)
		{
			oneShotsPlayed++;
		}
	}

	public class Collider : Component
	{
	}

	// No renderer: draws nothing.
	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class HideInInspector : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	// Keeps the clip playing and each clip's state; no poses. Enumerating it gives the states.
	public class Animation : Component, IEnumerable
	{
		string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState state))
				{
					states[name] = state = new AnimationState { name = name };
				}
				return state;
			}
		}

		public void CrossFade(string animation)
		{
			playing = this[animation].name;
		}

		public bool IsPlaying(string name)
		{
			return playing == name;
		}

		public IEnumerator GetEnumerator()
		{
			return states.Values.GetEnumerator();
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	// No navmesh: while not stopped it moves straight toward its destination at speed.
	public class NavMeshAgent : Component
	{
		public float speed = 3.5f;
		Vector3 destination;
		bool hasDestination;
		bool stopped;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasDestination = true;
			return true;
		}

		public void Stop()
		{
			stopped = true;
		}

		public void Resume()
		{
			stopped = false;
		}

		void Update()
		{
			if (hasDestination && !stopped)
			{
				float step = speed * Time.deltaTime;
				Vector3 way = destination - transform.position;
				transform.position = Vector3.Distance(destination, transform.position) <= step ? destination : transform.position + way.normalized * step;
			}
		}
	}

	// The game's prefabs and sounds are missing art: each path gives one blank placeholder of the
	// type asked for, named after the path.
	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!loaded.TryGetValue(path, out Object asset))
			{
				asset = systemTypeInstance == typeof(GameObject) ? new GameObject(path, false) : (Object)Activator.CreateInstance(systemTypeInstance);
				asset.name = path;
				loaded[path] = asset;
			}
			return asset;
		}
	}

	// Scenes are not written: loading one records which was asked for and clears the objects.
	public static class Application
	{
		public static int loadedLevel { get; private set; }
		public static string loadedLevelName { get; private set; }

		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			loadedLevelName = null;
			Host.objects.Clear();
		}

		public static void LoadLevel(string name)
		{
			loadedLevel = -1;
			loadedLevelName = name;
			Host.objects.Clear();
		}

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Application.OpenURL " + url);
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
	}
}
