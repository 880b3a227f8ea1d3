// The frame loop of the Unity stand-in, its own small surface for the host: not Unity. It loads
// a level with the host's builders and runs frames in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The scene builders, by level index, that Load and Application.LoadLevel run.</summary>
		public static Action[] levels;
		/// <summary>The scene's objects, in the order they were made.</summary>
		public static readonly List<GameObject> objects = new List<GameObject>();
		/// <summary>Keys down in the next frame.</summary>
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		/// <summary>What OnGUI drew in the last frame.</summary>
		public static readonly List<(Texture texture, Rect rect)> drawn = new List<(Texture, Rect)>();
		public static bool quit;
		internal static int pending = -1;
		internal static readonly List<(MonoBehaviour owner, string name, IEnumerator routine, float due)> routines =
			new List<(MonoBehaviour, string, IEnumerator, float)>();
		static HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();

		public static void Load(int level)
		{
			objects.Clear();
			routines.Clear();
			overlapping.Clear();
			pending = -1;
			levels[level]();
		}

		public static void Step(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => b.enabled && !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}
			Send("FixedUpdate");
			foreach (Rigidbody body in Active<Rigidbody>())
			{
				body.velocity += (Physics.gravity + body.force) * Time.deltaTime;
				body.transform.position += body.velocity * Time.deltaTime;
				body.force = Vector3.zero;
			}
			Collider[] colliders = Active<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders)
				foreach (Collider b in colliders)
					if (a != b && (a.isTrigger || b.isTrigger) && a.bounds.Intersects(b.bounds) && now.Add((a, b)) && !overlapping.Contains((a, b)))
						a.gameObject.SendMessage("OnTriggerEnter", b);
			overlapping = now;
			Send("Update");
			foreach (var due in routines.Where(r => r.due <= Time.time).ToList())
			{
				routines.Remove(due);
				Resume(due.owner, due.name, due.routine);
			}
			Send("LateUpdate");
			drawn.Clear();
			Send("OnGUI");
			keys.Clear();
			if (pending >= 0) Load(pending);
		}

		internal static T[] Active<T>() where T : Component =>
			objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<T>()).ToArray();

		static void Send(string message)
		{
			foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
				if (behaviour.enabled && behaviour.started && behaviour.gameObject.activeSelf) Call(behaviour, message, null);
		}

		/// <summary>Calls a message by name, private ones too; like Unity, an exception is logged and the game goes on.</summary>
		internal static object Call(MonoBehaviour behaviour, string methodName, object value)
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				return method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
				return null;
			}
		}

		internal static void Resume(MonoBehaviour owner, string name, IEnumerator routine)
		{
			try
			{
				if (routine != null && routine.MoveNext())
					routines.Add((owner, name, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
		}
	}
}
