// Stand-in for the Unity engine (UnityEngine), not Unity itself: the built-in components and
// engine services that the game's scripts call. There is no renderer, sound device or physics
// detection: animations and sounds write one line to the console, and a host delivers collisions
// and triggers by SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision(GameObject other) { gameObject = other; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Animation : Behaviour
	{
		string playing;

		// A clip that is already playing goes on
		public void Play(string animation)
		{
			if (playing == animation) return;
			playing = animation;
			Console.WriteLine("animation " + animation + " plays on " + name);
		}

		public bool IsPlaying(string animation) { return playing == animation; }
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound " + clip.name + " plays on " + name);
		}
	}

	// An orthographic camera that looks along +z
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 5f;

		public static Camera main { get { GameObject obj = GameObject.FindWithTag("MainCamera"); return obj ? obj.GetComponent<Camera>() : null; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = position - transform.position;
			float pixels = rect.height * Screen.height / (2f * orthographicSize);
			return new Vector3((rect.x + rect.width / 2f) * Screen.width + local.x * pixels,
				(rect.y + rect.height / 2f) * Screen.height + local.y * pixels, local.z);
		}
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}

	public class ExecuteInEditMode : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	// Kept in memory
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}
}
