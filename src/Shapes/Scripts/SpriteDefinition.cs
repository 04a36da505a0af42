/*
 * Describes one quad sprite: its centre, scale, size and axes, the four vertex slots it takes in a
 * MeshObject mesh, and whether its UVs come from a letter or an id.
 */
using UnityEngine;
[System.Serializable]
 public class SpriteDefinition {
	/// <summary>
	/// Defaults 0 to 3 are replaced by populateMesh with the sprite's slots in the shared vertex
	/// array.
	/// </summary>
	public int A=0;
	public int B=1;
	public int C=2;
	public int D=3;
	public string letter = "a";
	public int id;
	public bool updateById;
	public float scale = 1;
	public Vector3 position = new Vector3(0,0,0);
	public Vector3 upVector = new Vector3(0,0,1);
	public Vector3 xVector = new Vector3(1,0,0);
	public Vector3 yVector = new Vector3(0,1,0);
	public float aWidth ;
	public float aHeight ;
	public bool isInited ;
	public bool useLetterWidth = true ;
	/// <summary>
	/// Each corner lies half the scaled width and height from position along xVector and yVector.
	/// With position at the origin, aWidth 2, aHeight 1 and scale 1, A is (-1,-0.5,0), B
	/// (1,-0.5,0), C (-1,0.5,0) and D (1,0.5,0).
	/// </summary>
	public virtual Vector3 getAPos (){
		return  position - (xVector * aWidth * scale*0.5f) - (yVector * aHeight * scale*0.5f);
	}
	public virtual Vector3 getBPos (){
		return  position + (xVector * aWidth * scale*0.5f) - (yVector * aHeight * scale*0.5f);
	}
	public virtual Vector3 getCPos (){
		return  position - (xVector * aWidth * scale*0.5f) + (yVector * aHeight * scale*0.5f);
	}
	public virtual Vector3 getDPos (){
		return  position + (xVector * aWidth * scale*0.5f) + (yVector * aHeight * scale*0.5f);
	}
public virtual void Main() {
}
}
