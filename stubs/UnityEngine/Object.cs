// Stand-in for the Unity engine (UnityEngine), not Unity itself: objects, components and the
// transform hierarchy, with only the members that the game's scripts and their host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		internal bool destroyed;

		public virtual string name { get; set; }

		public int GetInstanceID() { return id; }

		// A destroyed object tests false and equals null, as in Unity
		public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, null)) return !(bool)b;
			if (ReferenceEquals(b, null)) return !(bool)a;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return this == other as Object; }
		public override int GetHashCode() { return id; }

		internal Object Copy()
		{
			// MemberwiseClone copies every field, private ones included, whereas Unity's
			// Instantiate copies only serialized fields.
			Object copy = (Object)MemberwiseClone();
			copy.id = ++nextId;
			return copy;
		}

		// Copies a game object with its children and components; references inside it point at the copies
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			// Only a GameObject can be copied here: a component original throws an
			// InvalidCastException, whereas Unity's Instantiate clones the component's object and
			// returns the copied component.
			GameObject copy = CopyTree((GameObject)original, map);
			foreach (Object obj in map.Values) PointAtCopies(obj, map);
			copy.transform.parentTransform = null;
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = (GameObject)original.Copy();
			map[original] = copy;
			Engine.objects.Add(copy);
			copy.components = new List<Component>();
			foreach (Component component in original.components)
			{
				Component copied = (Component)component.Copy();
				if (copied is MonoBehaviour script) script.started = false;
				map[component] = copied;
				copy.components.Add(copied);
			}
			Transform transform = (Transform)map[original.transform];
			transform.children = new List<Transform>();
			foreach (Transform child in original.transform.children)
			{
				CopyTree(child.gameObject, map);
				transform.children.Add((Transform)map[child]);
			}
			return copy;
		}

		static void PointAtCopies(Object obj, Dictionary<Object, Object> map)
		{
			for (Type type = obj.GetType(); type != null; type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(obj);
					if (value is Object reference && map.TryGetValue(reference, out Object copy))
					{
						field.SetValue(obj, copy);
					}
					else if (value is Object[] array)
					{
						Object[] copies = (Object[])array.Clone();
						for (int i = 0; i < copies.Length; i++)
						{
							if (!ReferenceEquals(copies[i], null) && map.TryGetValue(copies[i], out copy)) copies[i] = copy;
						}
						field.SetValue(obj, copies);
					}
				}
			}
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		// Ends the object at the end of the frame, or t seconds later
		public static void Destroy(Object obj, float t)
		{
			Engine.destroys.Add((Time.time + t, obj));
		}

		/// <summary>
		/// Ending a component only flags it: it stays in its GameObject's components list, so
		/// GetComponent can still return it (testing false). Unity removes a destroyed component
		/// from its object.
		/// </summary>
		internal virtual void End()
		{
			destroyed = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();
		Transform ownTransform;

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// Components of this object and of its active children
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>(components.OfType<T>());
			foreach (Transform child in transform.children)
			{
				if (child.gameObject.activeSelf) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws.
			return Engine.objects.FirstOrDefault(obj => obj.tag == tag && obj.activeInHierarchy);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		// Calls the method by name on each script of this object, as Unity's messages do
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
				if (method == null) continue;
				received = true;
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 1 ? new[] { value } : null, null);
			}
			if (!received) Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		internal override void End()
		{
			base.End();
			Engine.objects.Remove(this);
			foreach (Component component in components) component.End();
			foreach (Transform child in transform.children) child.gameObject.End();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((Time.time + time, this, methodName));
		}
	}

	public class Transform : Component
	{
		Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		// Keeps the world position and rotation when the parent changes
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}
}
