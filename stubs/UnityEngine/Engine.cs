// Stand-in for the Unity engine (UnityEngine), not Unity itself: the scene and the frame loop
// that Unity runs. The host (the example, the tests) builds the objects and calls Step.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(float time, MonoBehaviour script, string method)> invokes = new List<(float, MonoBehaviour, string)>();
		internal static List<(float time, Object obj)> destroys = new List<(float, Object)>();

		// Empties the scene, the pending calls, the saved prefs and the clock
		public static void Reset()
		{
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			PlayerPrefs.values.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
		}

		// Takes the object and its children out of the scene: their scripts don't run, Instantiate copies them
		public static GameObject Prefab(GameObject obj)
		{
			objects.Remove(obj);
			foreach (Transform child in obj.transform.children) Prefab(child.gameObject);
			return obj;
		}

		// One frame: Start, physics, Update, due Invokes, LateUpdate, due Destroys
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<GameObject> scene = objects.Where(obj => obj.activeInHierarchy).ToList();
			List<MonoBehaviour> scripts = scene.SelectMany(obj => obj.components.OfType<MonoBehaviour>()).Where(script => script.enabled).ToList();
			foreach (MonoBehaviour script in scripts)
			{
				if (!script.started)
				{
					script.started = true;
					Call(script, "Start");
				}
			}
			foreach (GameObject obj in scene)
			{
				Rigidbody body = obj.rigidbody;
				if (body && !body.isKinematic) obj.transform.position += body.velocity * deltaTime;
			}
			foreach (MonoBehaviour script in scripts) Call(script, "Update");
			foreach (var due in invokes.Where(invoke => invoke.time <= Time.time).ToList())
			{
				invokes.Remove(due);
				if (due.script) Call(due.script, due.method, true);
			}
			foreach (MonoBehaviour script in scripts) Call(script, "LateUpdate");
			foreach (var due in destroys.Where(destroy => destroy.time <= Time.time).ToList())
			{
				destroys.Remove(due);
				due.obj.End();
			}
		}

		// Invokes run even on a disabled script or an inactive object, as in Unity
		static void Call(MonoBehaviour script, string methodName, bool invoked = false)
		{
			if (!invoked && (!script || !script.enabled || !script.gameObject.activeInHierarchy)) return;
			MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (method != null) method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
