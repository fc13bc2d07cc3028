// Stand-in for the Unity engine's Screen and Input (not the real engine): the screen size and orientation and
// every input reading (touches, mouse, keys, accelerometer, device orientation) are fed by the host between
// frames; Engine.Step calls Input.EndFrame last, which ends the one-frame edges (key and button downs/ups,
// touch Began/Ended).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }

	public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, End = 279, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
	}

	public static class Screen
	{
		static int s_Width = 1024, s_Height = 768;
		static float s_Dpi = 160f;
		static ScreenOrientation s_Orientation = ScreenOrientation.LandscapeLeft;

		public static int width => s_Width;
		public static int height => s_Height;
		public static float dpi => s_Dpi;

		/// <summary>Host: the device's screen in pixels and its dpi; the orientation follows the shape.</summary>
		public static void Set(int width, int height, float dpi)
		{
			s_Width = width; s_Height = height; s_Dpi = dpi;
			if ((width < height) != IsPortrait(s_Orientation))
				s_Orientation = width < height ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
		}

		/// <summary>Setting a portrait orientation on a landscape screen (or the reverse) turns the screen.</summary>
		public static ScreenOrientation orientation
		{
			get => s_Orientation;
			set
			{
				s_Orientation = value;
				if (value == ScreenOrientation.AutoRotation || value == ScreenOrientation.Unknown) return;
				if (IsPortrait(value) != (s_Width < s_Height)) { int w = s_Width; s_Width = s_Height; s_Height = w; }
			}
		}

		static bool IsPortrait(ScreenOrientation o) => o == ScreenOrientation.Portrait || o == ScreenOrientation.PortraitUpsideDown;
	}

	public struct Touch
	{
		public Touch(Vector2 position, Vector2 deltaPosition, TouchPhase phase)
		{
			this.position = position; this.deltaPosition = deltaPosition; this.phase = phase;
			fingerId = 0;
		}
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
		public int fingerId { get; set; }
	}

	public static class Input
	{
		static Touch[] s_Touches = new Touch[0];
		static Vector3 s_MousePos;
		static readonly bool[] s_Held = new bool[3], s_Down = new bool[3], s_Up = new bool[3];
		static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		static Vector3 s_Acceleration;
		static DeviceOrientation s_DeviceOrientation = DeviceOrientation.Unknown;

		public static int touchCount => s_Touches.Length;
		public static Touch[] touches => (Touch[])s_Touches.Clone();
		public static Touch GetTouch(int index) => s_Touches[index];
		public static Vector3 mousePosition => s_MousePos;
		public static bool GetMouseButton(int button) => button >= 0 && button < 3 && s_Held[button];
		public static bool GetMouseButtonDown(int button) => button >= 0 && button < 3 && s_Down[button];
		public static bool GetMouseButtonUp(int button) => button >= 0 && button < 3 && s_Up[button];
		public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);
		public static Vector3 acceleration => s_Acceleration;
		public static DeviceOrientation deviceOrientation => s_DeviceOrientation;

		/// <summary>Host: the touches of the next frame (fingerIds are numbered by position in the list).</summary>
		public static void SetTouches(params Touch[] touches)
		{
			s_Touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
			for (int i = 0; i < s_Touches.Length; i++) s_Touches[i].fingerId = i;
		}

		/// <summary>Host: the mouse position and left button; the down/up edges come from the change.</summary>
		public static void SetMouse(Vector2 position, bool button0)
		{
			s_MousePos = new Vector3(position.x, position.y, 0f);
			if (button0 && !s_Held[0]) s_Down[0] = true;
			if (!button0 && s_Held[0]) s_Up[0] = true;
			s_Held[0] = button0;
		}

		/// <summary>Host: GetKeyDown(key) is true during the next frame.</summary>
		public static void PressKey(KeyCode key) => s_KeysDown.Add(key);
		public static void SetAcceleration(Vector3 acceleration) => s_Acceleration = acceleration;
		public static void SetDeviceOrientation(DeviceOrientation orientation) => s_DeviceOrientation = orientation;

		/// <summary>Called by Engine.Reset: no touch, no button, no key, the device still and upright.</summary>
		internal static void Clear()
		{
			s_Touches = new Touch[0]; s_MousePos = Vector3.zero; s_KeysDown.Clear();
			for (int i = 0; i < 3; i++) { s_Held[i] = s_Down[i] = s_Up[i] = false; }
			s_Acceleration = Vector3.zero; s_DeviceOrientation = DeviceOrientation.Unknown;
		}

		/// <summary>Called by Engine.Step last: one-frame edges end; ended touches leave, the others stay still.</summary>
		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++) { s_Down[i] = false; s_Up[i] = false; }
			s_KeysDown.Clear();
			var kept = new List<Touch>();
			foreach (var t in s_Touches)
			{
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
				var s = t; s.phase = TouchPhase.Stationary; s.deltaPosition = Vector2.zero;
				kept.Add(s);
			}
			s_Touches = kept.ToArray();
		}
	}
}
