// Stand-in for Unity's engine (UnityEngine), which is not rebuilt here: only the members that the game's
// scripts and the host's part call, each doing what the engine does for them in its plainest form.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// Seconds after which Destroy takes the object: -1 while nobody asked, 0 once it is gone.
		public float destroyAfter = -1f;

		public static void Destroy(Object obj, float t = 0f)
		{
			// The object is gone at once in this stub; Unity destroys it only after the current
			// frame.
			obj.destroyAfter = t;
		}

		public static implicit operator bool(Object obj)
		{
			return obj != null && obj.destroyAfter != 0f;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		public string tag
		{
			get { return gameObject.tag; }
		}
	}

	public class Transform : Component
	{
	}

	public class MonoBehaviour : Component
	{
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		private List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// Unlike Unity, adding a component runs no Awake, OnEnable or Start here, even on an
			// active object.
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		// Turning an object on runs OnEnable of its components, and Start the first time; turning it off, OnDisable.
		public void SetActive(bool value)
		{
			if (activeSelf == value)
			{
				return;
			}
			activeSelf = value;
			foreach (Component component in components)
			{
				Call(component, value ? "OnEnable" : "OnDisable");
				if (value && !component.started)
				{
					component.started = true;
					Call(component, "Start");
				}
			}
		}

		// Calls the method of that name, private ones too, on the components of an active object; none is no error.
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			if (!activeSelf)
			{
				return;
			}
			foreach (Component component in components)
			{
				Call(component, methodName);
			}
		}

		private static void Call(Component component, string methodName)
		{
			MethodInfo method = component.GetType().GetMethod(methodName,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(component, null);
			}
		}
	}

	public enum SendMessageOptions
	{
		DontRequireReceiver
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class SerializeField : System.Attribute
	{
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.Error.WriteLine(message);
		}
	}

	public static class Application
	{
		// The save folder, set by whoever hosts the scripts.
		public static string persistentDataPath = ".";
		public static string loadedLevelName;

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Debug.Log("LoadLevel " + name);
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		// Draws from min to max - 1, as Unity's Range on ints does.
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
		public bool isPlaying;

		public void Stop(bool withChildren)
		{
			isPlaying = false;
		}

		public void Play(bool withChildren)
		{
			isPlaying = true;
		}
	}

	public class Collision
	{
		public Transform transform;
	}
}
