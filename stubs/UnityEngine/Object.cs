// Stand-in for the Unity engine: Object, GameObject, Component, MonoBehaviour and Transform, with
// only the members the scripts call. The scene is Host's list of GameObjects.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Object, GameObject, Component and Transform keep the scene as Host's list and find, copy,
	/// wake and remove objects there; Instantiate and Destroy accept only GameObjects here and
	/// throw on any other Object, unlike Unity.
	/// </summary>
	public class Object
	{
		public string name;

		// Copies the GameObject and its components' field values, then wakes the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Component c in source.components)
			{
				if (!(c is Transform))
				{
					// MemberwiseClone copies fields shallowly, so a copied reference to one of the
					// original's own objects still points at the original, where Unity remaps it
					// to the clone's.
					clone.components.Add(c.CopyTo(clone));
				}
			}
			clone.SetActive(source.activeSelf);
			return clone;
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Host.doomed.Add(((GameObject)obj, Host.time + t));
		}

		public static T[] FindObjectsOfType<T>()
		{
			List<T> found = new List<T>();
			foreach (GameObject o in Host.objects)
			{
				if (o.activeSelf)
				{
					foreach (Component c in o.components)
					{
						if (c is T t)
						{
							found.Add(t);
						}
					}
				}
			}
			return found.ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name) : this(name, true)
		{
		}

		// A GameObject outside the scene, such as a prefab, is never found or updated.
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene)
			{
				Host.objects.Add(this);
			}
		}

		public bool activeSelf
		{
			get { return active; }
		}

		// Components added while inactive wake when the object is first activated, as in Unity.
		public void SetActive(bool value)
		{
			active = value;
			if (value)
			{
				foreach (Component c in components.ToArray())
				{
					c.Wake();
				}
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (active)
			{
				c.Wake();
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
			{
				Host.Call(c, methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			return Host.objects.Find(o => o.active && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Host.objects.Find(o => o.active && o.tag == tag);
		}
	}

	public class Component : Object
	{
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Host.Call(this, "Awake");
			}
		}

		internal Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.awoken = false;
			copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
	}

	// No parenting: local rotation is the rotation.
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Quaternion localRotation
		{
			get { return rotation; }
			set { rotation = value; }
		}

		public Vector3 forward
		{
			get { return rotation * new Vector3(0, 0, 1); }
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position);
		}

		public void Translate(float x, float y, float z)
		{
			position = position + rotation * new Vector3(x, y, z);
		}
	}
}
