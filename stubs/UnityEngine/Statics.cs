// Stand-in for UnityEngine's static services, written from what this project's scripts call:
// not Unity. The host sets Screen, Input and Application.platform, and watches Engine.quit.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Screen
	{
		public static int width, height;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform;

		public static void Quit() => Engine.quit = true;
		public static void LoadLevel(int index) => Engine.pending = index;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>The nearest active collider the ray enters.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider collider in Engine.Active<Collider>())
				if (collider.bounds.IntersectRay(ray, out float distance) && distance < hitInfo.distance)
					hitInfo = new RaycastHit { transform = collider.transform, point = ray.origin + ray.direction * distance, distance = distance };
			return hitInfo.transform != null;
		}
	}

	/// <summary>Records what is drawn as the frame's draw list, Engine.drawn.</summary>
	public static class GUI
	{
		public static void Label(Rect position, Texture image) => Engine.drawn.Add((image, position));
		public static void DrawTexture(Rect position, Texture image) => Engine.drawn.Add((image, position));
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class ExecuteInEditMode : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}
