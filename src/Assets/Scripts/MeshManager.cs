/*
 * Builds a new GameObject holding a MeshGenerator when the scene starts, then hands Unity's
 * update, physics and late-update callbacks to that generator.
 */
using System;

[System.Serializable]
public class MeshManager : UnityEngine.MonoBehaviour
{
	public MeshGenerator meshGenerator;
	
	public MeshManager()
	{
	}
	
	public virtual void Start()
	{
		UnityEngine.GameObject generatorObject = new UnityEngine.GameObject("MeshGenerator");
		meshGenerator = (MeshGenerator)generatorObject.AddComponent("MeshGenerator");
		meshGenerator.start();
	}
	
	/// <summary>
	/// Depends on Start having assigned meshGenerator first.
	/// </summary>
	public virtual void Update() => meshGenerator.update();
	
	public virtual void FixedUpdate() => meshGenerator.fixedUpdate();
	
	public virtual void LateUpdate() => meshGenerator.lateUpdate();
	
	public virtual void Main()
	{
	}
}
