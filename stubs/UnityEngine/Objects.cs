// Stand-in for UnityEngine's scene objects and components, written from what this project's
// scripts call: not Unity. No renderer, no parenting, no contact physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public Transform transform => GetComponent<Transform>();
		public Collider collider => GetComponent<Collider>();

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component => GetComponents<T>().FirstOrDefault();
		public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

		/// <summary>Calls the method of that name, private ones too, on each behaviour of an active object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (activeSelf)
				foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) Engine.Call(behaviour, methodName, value);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the named method to its first yield now; the engine resumes it when its wait is over.</summary>
		public void StartCoroutine(string methodName) => Engine.Resume(this, methodName, (IEnumerator)Engine.Call(this, methodName, null));

		/// <summary>Stops every waiting coroutine of this behaviour started under that name.</summary>
		public void StopCoroutine(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		public Vector3 position;
		Quaternion turn = Quaternion.identity;

		public Quaternion rotation
		{
			get => turn;
			set
			{
				float length = MathF.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
				turn = new Quaternion(value.x / length, value.y / length, value.z / length, value.w / length);
			}
		}

		public Vector3 localPosition { get => position; set => position = value; }
		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public void Translate(Vector3 translation, Space relativeTo) =>
			position += relativeTo == Space.World ? translation : rotation * translation;

		public void Rotate(Vector3 eulers, Space relativeTo) =>
			rotation = relativeTo == Space.World ? Quaternion.Euler(eulers) * rotation : rotation * Quaternion.Euler(eulers);

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}

	/// <summary>A box of size around its object.</summary>
	public class Collider : Component
	{
		public Vector3 size = Vector3.one;
		public bool isTrigger;

		/// <summary>The world-aligned box around the collider as its object is turned.</summary>
		public Bounds bounds
		{
			get
			{
				Quaternion q = transform.rotation;
				Vector3 Abs(Vector3 v) => new Vector3(MathF.Abs(v.x), MathF.Abs(v.y), MathF.Abs(v.z));
				return new Bounds(transform.position, Abs(q * new Vector3(size.x, 0, 0)) + Abs(q * new Vector3(0, size.y, 0)) + Abs(q * new Vector3(0, 0, size.z)));
			}
		}
	}

	/// <summary>Mass 1; the engine moves it under gravity and the forces of the step, with no torque.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		internal Vector3 force;

		public void AddForceAtPosition(Vector3 force, Vector3 position) => this.force += force;
	}

	/// <summary>Orthographic, looking along its object's forward.</summary>
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		float UnitsPerPixel => orthographicSize * 2 / Screen.height;

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, 0) * UnitsPerPixel;
			return new Ray(transform.position + transform.rotation * local, transform.rotation * Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width / 2f + local.x / UnitsPerPixel, Screen.height / 2f + local.y / UnitsPerPixel, local.z);
		}
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, float> parameters = new Dictionary<string, float>();

		public void SetFloat(string name, float value) => parameters[name] = value;
	}

	/// <summary>Blank art: a name only.</summary>
	public class Texture
	{
		public string name;
	}

	public class Texture2D : Texture { }
}
