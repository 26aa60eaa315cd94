// Stand-in for the Unity engine: the input device. The host puts fingers down, moves and lifts
// them with positions from the top-left of the screen; scripts read touches from the bottom-left,
// as the engine gives them, and the mouse follows the first finger.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
	}

	public enum KeyCode
	{
		None,
		Escape,
		E,
		Q,
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		class Finger
		{
			public int id;
			public Vector2 position, last;
			public bool fresh, lifted;
		}

		static List<Finger> fingers = new List<Finger>();
		static Touch[] touches = new Touch[0];
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static void Down(int id, float x, float y)
		{
			fingers.Add(new Finger { id = id, position = new Vector2(x, Screen.height - y), fresh = true });
		}

		public static void Move(int id, float x, float y)
		{
			foreach(Finger f in fingers.Where(f => f.id == id))
				f.position = new Vector2(x, Screen.height - y);
		}

		public static void Up(int id)
		{
			foreach(Finger f in fingers.Where(f => f.id == id))
				f.lifted = true;
		}

		/// <summary>The key is down for the next frame.</summary>
		public static void Press(KeyCode key) { pressed.Add(key); }

		public static void SetAxis(string name, float value) { axes[name] = value; }

		internal static void BeginFrame()
		{
			touches = fingers.Select(f => new Touch {
				position = f.position,
				phase = f.lifted ? TouchPhase.Ended : f.fresh ? TouchPhase.Began
					: (f.position - f.last).magnitude > 0 ? TouchPhase.Moved : TouchPhase.Stationary
			}).ToArray();
			foreach(Finger f in fingers)
			{
				f.fresh = false;
				f.last = f.position;
			}
			keys = pressed;
			pressed = new HashSet<KeyCode>();
		}

		internal static void EndFrame()
		{
			fingers.RemoveAll(f => f.lifted);
			keys.Clear();
		}

		internal static void Reset()
		{
			fingers.Clear();
			touches = new Touch[0];
			pressed.Clear();
			keys.Clear();
			axes.Clear();
		}

		internal static IEnumerable<Touch> all { get { return touches; } }

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static Vector3 mousePosition { get { return touches.Length > 0 ? touches[0].position : new Vector2(0, 0); } }

		public static bool GetMouseButton(int button)
		{
			return button == 0 && touches.Length > 0 && touches[0].phase != TouchPhase.Ended;
		}

		/// <summary>
		/// GetKey is true only for the frame after Press, like GetKeyDown; in Unity it stays true
		/// for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}
	}
}
