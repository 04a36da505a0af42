// Stand-in for Unity's Input and Screen: the host sets touches, mouse, keys, acceleration and the screen's size;
// GetMouseButtonDown/Up are worked out per frame from what the host held the frame before.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public enum KeyCode { None, A, D, LeftArrow, RightArrow, Escape }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>The touches of this frame, set by the host.</summary>
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
		/// <summary>The mouse buttons and keys the host holds down now.</summary>
		public static readonly HashSet<int> mouseButtons = new HashSet<int>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<int> lastButtons = new HashSet<int>();
		static HashSet<int> frameButtons = new HashSet<int>();

		public static int touchCount { get { return touches.Length; } }

		public static bool GetMouseButton(int button) { return frameButtons.Contains(button); }

		public static bool GetMouseButtonDown(int button) { return frameButtons.Contains(button) && !lastButtons.Contains(button); }

		public static bool GetMouseButtonUp(int button) { return !frameButtons.Contains(button) && lastButtons.Contains(button); }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		internal static void BeginFrame()
		{
			frameButtons = new HashSet<int>(mouseButtons);
		}

		internal static void EndFrame()
		{
			lastButtons = frameButtons;
		}

		internal static void Reset()
		{
			touches = new Touch[0];
			mouseButtons.Clear();
			keys.Clear();
			lastButtons.Clear();
			frameButtons.Clear();
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 320;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool showCursor = true;
	}
}
