// Stand-in for the TouchScript library, written from what TouchInput calls: not TouchScript.
// The host feeds the touches through BeginTouch, MoveTouch and EndTouch.
using System;
using System.Collections.Generic;
using TouchScript.Events;
using UnityEngine;

namespace TouchScript
{
	public class TouchPoint
	{
		public TouchPoint(int id, Vector2 position) { Id = id; Position = position; }

		public int Id { get; }
		/// <summary>Screen pixels, y up, like Input.mousePosition.</summary>
		public Vector2 Position { get; internal set; }
	}

	public class TouchManager
	{
		public static TouchManager Instance { get; } = new TouchManager();

		public event EventHandler<TouchEventArgs> TouchesBegan, TouchesEnded;

		/// <summary>The touches now down, in the order they began.</summary>
		public List<TouchPoint> TouchPoints { get; } = new List<TouchPoint>();

		public void BeginTouch(int id, Vector2 position)
		{
			var touch = new TouchPoint(id, position);
			TouchPoints.Add(touch);
			TouchesBegan?.Invoke(this, new TouchEventArgs(touch));
		}

		public void MoveTouch(int id, Vector2 position) => TouchPoints.Find(t => t.Id == id).Position = position;

		public void EndTouch(int id)
		{
			TouchPoint touch = TouchPoints.Find(t => t.Id == id);
			if (TouchPoints.Remove(touch)) TouchesEnded?.Invoke(this, new TouchEventArgs(touch));
		}
	}
}

namespace TouchScript.Events
{
	public class TouchEventArgs : EventArgs
	{
		public TouchEventArgs(TouchPoint touch) { TouchPoints = new List<TouchPoint> { touch }; }

		public IList<TouchPoint> TouchPoints { get; }
	}
}

// TouchInput imports this namespace and uses none of it; a namespace reaches another assembly
// only through a type, so it holds this empty one.
namespace TouchScript.Hit
{
	class Imported { }
}
