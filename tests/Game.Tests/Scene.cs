using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>A fresh player for each test: no objects, empty PlayerPrefs, time at zero.</summary>
	public abstract class Scene : IDisposable
	{
		protected Scene()
		{
			Debug.Output = null;
			Engine.Reset();
		}

		/// <summary>Drops the test's objects and gives the next test the 480x320 screen.</summary>
		public void Dispose()
		{
			Engine.Reset();
			Screen.width = 480;
			Screen.height = 320;
		}

		/// <summary>A GameObject with the given scripts, as a scene would hold it.</summary>
		protected static GameObject Make(string name, params Type[] components)
		{
			return new GameObject(name, components);
		}

		/// <summary>A finger put down on the object where the camera shows it, and lifted a frame later.</summary>
		protected static void Tap(Camera camera, GameObject target)
		{
			Vector3 p = camera.WorldToScreenPoint(target.transform.position);
			foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended })
			{
				Input.touches = new[] { new Touch { position = new Vector2(p.x, p.y), phase = phase } };
				Engine.Step(0.1f);
			}
			Input.touches = new Touch[0];
		}

		/// <summary>A touch begun on the object, as RayCastManager hands on a touch to what it hits.</summary>
		protected static InteractionObject Touch(GameObject target, float x = 0)
		{
			InteractionObject io = new InteractionObject();
			io.createIO(0, target);
			io.beginTouch(new ProxyTouch { position = new Vector2(x, 100) });
			return io;
		}

		/// <summary>A finger down and up on the object, as RayCastManager hands them on.</summary>
		protected static void Tap(GameObject target) { Touch(target).endTouch(new ProxyTouch()); }

		/// <summary>The open window's message as its lines show it; null when no window is open.</summary>
		protected static string Message()
		{
			GameObject window = WindowSystem.GetInstance().currentWindow;
			if (window == null) return null;
			Component[] lines = window.GetComponentInChildren(typeof(DynamicText)).GetComponentsInChildren(typeof(TextDisplay));
			return string.Join(" ", lines.Select(line => ((TextDisplay) line).displayText).Where(text => text != ""));
		}
	}
}
