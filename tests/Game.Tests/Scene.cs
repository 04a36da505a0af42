using System;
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

		public void Dispose() { Engine.Reset(); }

		/// <summary>A GameObject with the given scripts, as a scene would hold it.</summary>
		protected static GameObject Make(string name, params Type[] components)
		{
			return new GameObject(name, components);
		}
	}
}
