// Stand-in for the Unity engine: the screen. GUI calls are recorded for the host to show, buttons
// answer the finger lifted inside them; GUITexture, GUIText, Camera, Light and Renderer hold only
// what the scripts read and set. Textures are blank placeholders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUISkin : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public static class GUI
	{
		/// <summary>One thing the frame drew; rects count from the top-left of the screen.</summary>
		public class Drawn
		{
			public string kind, skin, text;
			public Rect rect;
			public float angle;

			public override string ToString()
			{
				return kind + " [" + skin + "] " + rect + (text != "" ? " \"" + text + "\"" : "") + (angle != 0 ? " angle " + angle : "");
			}
		}

		public static GUISkin skin;
		public static Color color;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		/// <summary>What the last frame drew.</summary>
		public static List<Drawn> drawn = new List<Drawn>();

		static void Record(string kind, Rect rect, string text)
		{
			drawn.Add(new Drawn { kind = kind, skin = skin ? skin.name : "default", rect = rect, text = text, angle = matrix.angle });
		}

		// Touch positions count from the bottom-left, GUI rects from the top-left.
		static IEnumerable<Touch> Inside(Rect rect)
		{
			return Input.all.Where(t => rect.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
		}

		public static void Box(Rect position, string text) { Record("Box", position, text); }

		public static void Label(Rect position, string text) { Record("Label", position, text); }

		/// <summary>True in the frame a finger is lifted inside it.</summary>
		public static bool Button(Rect position, string text)
		{
			Record("Button", position, text);
			return Inside(position).Any(t => t.phase == TouchPhase.Ended);
		}

		/// <summary>The value under a finger held inside it.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			foreach(Touch t in Inside(position).Where(t => t.phase != TouchPhase.Ended))
				value = leftValue + (t.position.x - position.x) / position.width * (rightValue - leftValue);
			Record("Slider", position, value.ToString("F0"));
			return value;
		}

		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, image ? image.name : ""); }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			float a = angle * Mathf.Deg2Rad;
			float cos = (float)System.Math.Cos(a), sin = (float)System.Math.Sin(a);
			Matrix4x4 turn = new Matrix4x4 { a = cos, b = sin, c = -sin, d = cos,
				tx = pivot.x - cos * pivot.x + sin * pivot.y, ty = pivot.y - sin * pivot.x - cos * pivot.y };
			GUI.matrix = turn * GUI.matrix;
		}
	}

	/// <summary>A picture on the screen: transform.position is its anchor (0..1 of the screen), pixelInset its rect.</summary>
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		/// <summary>The rect on the screen in pixels, counted from the bottom-left.</summary>
		public Rect screenRect
		{
			get
			{
				return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			}
		}

		public bool HitTest(Vector3 screenPosition) { return screenRect.Contains(screenPosition); }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class Camera : Behaviour
	{
		public float fov = 60;

		/// <summary>The first camera of the scene tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				return Engine.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
			}
		}
	}

	public class Light : Behaviour { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}
}
