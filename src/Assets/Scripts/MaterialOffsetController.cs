/*
 * Scrolls each material's main texture offset by its displace rate per second and keeps each
 * component wrapped between 0 and 1. Start turns this on only when all three arrays have the same
 * length.
 */
using UnityEngine;

[System.Serializable]
public class MaterialOffsetController : MonoBehaviour {
	public Material[] materials;
	public Vector2[] displace;
	public Vector2[] offset;
	private bool isActive = false;
	// Use this for initialization
	public virtual void Start () {
		if(materials.Length == displace.Length && materials.Length == offset.Length)
		{
			isActive = true;
		}else print("OFFSET CONTROLLER NOT CONFIGURED PROPERLY");
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(isActive)
		{
			for(int i=0;i<materials.Length;i++){
				offset[i] = offset[i] + displace[i]*Time.deltaTime;
				// A value just past a bound is wrapped back by one. For example, 1.02 becomes 0.02
				// and -0.03 becomes 0.97.
				offset[i].x = offset[i].x<=1?offset[i].x:offset[i].x-1;
				offset[i].x = offset[i].x>=0?offset[i].x:offset[i].x+1;
				
				offset[i].y = offset[i].y<=1?offset[i].y:offset[i].y-1;
				offset[i].y = offset[i].y>=0?offset[i].y:offset[i].y+1;
				
				materials[i].mainTextureOffset = offset[i];
			}
		}
	}
}
