// Stand-in for Unity's camera, rendering, audio, animation and settings types: plain state, no rendering
// (AudioSource.Play sets isPlaying, Animation.Play marks the clip playing). The camera computes real rays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Plain state only: nothing here changes as frames pass unless a script or the host sets it.
	/// </summary>
	public enum LightType { Spot, Directional, Point }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public float depth;
		public Rect rect = new Rect(0, 0, 1, 1);

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
			set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
		}

		public float aspect { get { Rect p = pixelRect; return p.height == 0 ? 1 : p.width / p.height; } }

		/// <summary>The ray from the camera through a screen point (pixels, origin bottom left).</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			// The ray starts at the camera's own position (orthographic: in its local z = 0
			// plane), whereas Unity starts it on the near clip plane.
			Rect p = pixelRect;
			float vx = (position.x - p.x) / p.width * 2 - 1, vy = (position.y - p.y) / p.height * 2 - 1;
			if (orthographic)
			{
				Vector3 origin = transform.TransformPoint(new Vector3(vx * orthographicSize * aspect, vy * orthographicSize, 0));
				return new Ray(origin, transform.forward);
			}
			float tan = (float) Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			Vector3 local = new Vector3(vx * tan * aspect, vy * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		/// <summary>Viewport position of a world point: x, y from 0 to 1 across the view, z the depth.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (orthographic)
				return new Vector3(local.x / (orthographicSize * aspect) / 2 + 0.5f, local.y / orthographicSize / 2 + 0.5f, local.z);
			float tan = (float) Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float z = local.z == 0 ? 1e-6f : local.z;
			return new Vector3(local.x / (z * tan * aspect) / 2 + 0.5f, local.y / (z * tan) / 2 + 0.5f, local.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect p = pixelRect;
			return new Vector3(p.x + v.x * p.width, p.y + v.y * p.height, v.z);
		}
	}

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1;
		public float range = 10;
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Color color = Color.white;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			color = source.color;
		}

	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool ownMaterial;

		/// <summary>The renderer's own material: the shared one is copied the first time it is asked for, as Unity does.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); ownMaterial = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}

		public Material[] materials { get { return new[] { material }; } set { material = value.FirstOrDefault(); } }

		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public Bounds bounds;

		public void Clear()
		{
			vertices = new Vector3[0];
			normals = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			triangles = new int[0];
		}

		public void RecalculateBounds()
		{
			bounds = new Bounds(vertices.Length > 0 ? vertices[0] : Vector3.zero, Vector3.zero);
			foreach (Vector3 v in vertices) bounds.Encapsulate(v);
		}

		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 face = Vector3.Cross(vertices[triangles[i + 1]] - vertices[triangles[i]], vertices[triangles[i + 2]] - vertices[triangles[i]]);
				for (int k = 0; k < 3; k++) n[triangles[i + k]] += face;
			}
			normals = n.Select(v => v.normalized).ToArray();
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		public Mesh mesh
		{
			// This returns the shared mesh itself, making an empty one if none is set; Unity
			// instead gives the filter its own copy of a shared mesh the first time mesh is read.
			get { return sharedMesh ?? (sharedMesh = new Mesh()); }
			set { sharedMesh = value; }
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public float minDistance = 1;
		public float maxDistance = 500;
		/// <summary>Runtime state: an instance is silent until Play.</summary>
		[System.NonSerialized] public bool isPlaying;
		public float time;

		/// <summary>
		/// isPlaying stays true until Stop or Pause, while Unity clears it when a clip that does
		/// not loop reaches its end.
		/// </summary>
		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }

		public void Pause() { isPlaying = false; }

	}

	public class AnimationState
	{
		public float speed = 1;
		public bool enabled;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public string[] clips = new string[0];
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				// An unknown name gets a new state here; Unity's indexer gives null for it.
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }

		/// <summary>Plays the first clip.</summary>
		public bool Play()
		{
			if (clips.Length == 0) return false;
			foreach (AnimationState s in states.Values) s.enabled = false;
			this[clips[0]].enabled = true;
			return true;
		}

		public IEnumerator GetEnumerator() { return clips.Select(c => this[c]).ToList().GetEnumerator(); }
	}

	public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
		public static AnisotropicFiltering anisotropicFiltering = AnisotropicFiltering.Enable;
	}

	public static class iPhoneSettings
	{
		public static string model = "stand-in";
	}

	/// <summary>A Java object on Android: here it records the calls made on it.</summary>
	public class AndroidJavaObject
	{
		public readonly List<(string method, object[] args)> calls = new List<(string, object[])>();

		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args) { calls.Add((methodName, args)); }
	}

	public static class GUI
	{
		/// <summary>True when the host's mouse button went down this frame inside the rectangle (GUI y grows downwards).</summary>
		public static bool Button(Rect position, string text)
		{
			// True on the frame the button goes down, and nothing is drawn; Unity's GUI.Button
			// draws itself and reports the click when the mouse is released over it.
			Vector3 p = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0);
			return Input.GetMouseButtonDown(0) && position.Contains(p);
		}

		public static void Label(Rect position, Texture image) { }
	}
}
