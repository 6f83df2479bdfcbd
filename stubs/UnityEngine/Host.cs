// Stand-in for the Unity engine: the part the Unity player plays itself. A host (a test) builds
// the scene's objects, presses keys and runs frames.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(GameObject obj, float due)> doomed = new List<(GameObject, float)>();
		// Scaled seconds since Clear, for Destroy's delay.
		internal static float time;

		// One frame: pending Start, then FixedUpdate and Update of the components of active objects,
		// then due Destroys. Key presses last the frame.
		public static void Frame(float step)
		{
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			foreach (Component c in Live())
			{
				if (c.awoken && !c.started)
				{
					c.started = true;
					Call(c, "Start");
				}
			}
			foreach (Component c in Live())
			{
				Call(c, "FixedUpdate");
			}
			foreach (Component c in Live())
			{
				Call(c, "Update");
			}
			foreach ((GameObject obj, float due) in doomed.ToArray())
			{
				if (due <= time)
				{
					objects.Remove(obj);
					doomed.Remove((obj, due));
				}
			}
			Input.pressed.Clear();
		}

		public static void Press(KeyCode key)
		{
			Input.pressed.Add(key);
		}

		// Empties the scene and resets time, keys, prefs and volume.
		public static void Clear()
		{
			Application.LoadLevel(0);
			doomed.Clear();
			Input.pressed.Clear();
			PlayerPrefs.ints.Clear();
			Time.timeScale = 1f;
			time = 0f;
			AudioListener.volume = 1f;
		}

		// The components of the active objects still in the scene, as each is reached.
		static IEnumerable<Component> Live()
		{
			foreach (GameObject o in objects.ToArray())
			{
				if (o.activeSelf && objects.Contains(o))
				{
					foreach (Component c in o.components.ToArray())
					{
						yield return c;
					}
				}
			}
		}

		// Unity callbacks are found by name, private ones too.
		internal static void Call(Component c, string name, object value = null)
		{
			MethodInfo m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
			{
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
		}
	}
}
