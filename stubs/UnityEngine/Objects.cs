// Stand-in for the Unity engine, the host that loads the scripts: its object model (objects, game objects,
// components and behaviours), plain, so that the scripts run. Coroutines and the frames are in PlayerLoop.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Destroys the object at once: a game object with all its components, each behaviour
		/// getting its OnDestroy.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject go) {
				foreach (var component in go.components.ToArray()) {
					Destroy(component);
				}
			} else if (obj is Component component) {
				component.gameObject.components.Remove(component);
				if (component is MonoBehaviour behaviour) {
					PlayerLoop.Send(behaviour, "OnDestroy");
				}
			}
			obj.destroyed = true;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();

		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { name = name, gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour) {
				PlayerLoop.Add(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>() {
			return gameObject.GetComponents<T>();
		}
	}

	public class Transform : Component {
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) {
			PlayerLoop.StartCoroutine(this, routine, null);
		}

		/// <summary>
		/// Starts the method of that name, public or not, as a coroutine that StopCoroutine can
		/// stop by the same name.
		/// </summary>
		public void StartCoroutine(string methodName) {
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			PlayerLoop.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName) {
			PlayerLoop.StopCoroutines(this, methodName);
		}
	}
}
