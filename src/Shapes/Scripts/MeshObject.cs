/*
 * Builds one mesh from a list of sprite quads, taking texture coordinates from quadManager. init
 * makes sure the game object has a MeshRenderer and a MeshFilter and creates the mesh, so it must
 * run before setMaterial or populateMesh. populateMesh gives each SpriteDefinition in letters four
 * consecutive vertex slots, fills positions, UVs and normals, and adds two triangles per quad
 * before handing the mesh to the filter. The update methods then rewrite one sprite's UVs or
 * corners in the shared arrays and, by default, push the whole array to the mesh.
 */
using UnityEngine;
[System.Serializable]
 public class MeshObject : MonoBehaviour {
	private MeshRenderer meshRenderer ;
	
	private Mesh mesh;
	
	private MeshFilter meshFilter; 


	protected Vector3 upVect;
	protected Vector3 xVect;
	protected Vector3 yVect;

	public SpriteDefinition[] letters;
	
	public QuadManager quadManager;
	

	protected Vector3[] displayVertices;
	
	protected Vector2[] displayUV;
	
	protected int[] displaytriangles;
	
public MeshObject(){
	upVect = new Vector3(0,0,1);
	xVect = new Vector3(1,0,0);
	yVect = new Vector3(0,1,0);
}
public virtual void init (){
		// Existing components are reused, so calling init again does not add duplicates, though it
		// always makes a new Mesh.
		if(gameObject.GetComponent("MeshRenderer") == null){
			meshRenderer = gameObject.AddComponent("MeshRenderer") as MeshRenderer;
		}else{
			meshRenderer = gameObject.GetComponent("MeshRenderer") as MeshRenderer;
		}
		if(gameObject.GetComponent("MeshFilter") == null){
			meshFilter = gameObject.AddComponent("MeshFilter") as MeshFilter;
		}else{
			meshFilter = gameObject.GetComponent("MeshFilter") as MeshFilter;
		}
		mesh = new Mesh();
}
	
	public virtual void setMaterial(Material material){
		meshRenderer.material = material;
	}

	//recompile the mesh - allowed to exceed verticy limit!

	public virtual void populateMesh(){ 
		var maxLetters = letters.Length;
		// Four vertices and six triangle indices per sprite: three sprites give 12 vertices and 18
		// indices.
		var maxVertices = maxLetters*4;

		displayVertices  = new Vector3[maxVertices];
		var start = 0;
		var displayLoc = 0;
		displayUV = new Vector2[maxVertices];
		var maxTriangles = maxLetters*2*3;
		// Triangles are held in this local rather than in the displaytriangles field.
		var displaytriangles  = new int[maxTriangles];
		var displayNormals = new Vector3[maxVertices];
		for(int i = 0; i < maxLetters;++i){
			var thisLetter = letters[i];
			// Letter sprites take their size from quadManager each time the mesh is rebuilt,
			// replacing any size set before.
			if(thisLetter.useLetterWidth){
				thisLetter.aWidth = quadManager.getWidth();
				thisLetter.aHeight = quadManager.getHeight();
			}
			

			// Sprite i owns vertices 4i to 4i+3, so the second sprite gets 4, 5, 6 and 7.
			thisLetter.A = start;
			thisLetter.B = start+1;
			thisLetter.C = start+2;
			thisLetter.D = start+3;
			// isInited must be set before the update calls, which skip sprites that are not
			// inited. They pass false because the arrays are assigned to the mesh in full below.
			thisLetter.isInited =true;
			if(!thisLetter.updateById){updateSpriteLetter(thisLetter,false);}
			else{updateSpriteID(thisLetter,false);}
			updateSpritePosition(thisLetter,false);
			displayNormals[start] = thisLetter.upVector;
			displayNormals[start+1] = thisLetter.upVector;
			displayNormals[start+2] = thisLetter.upVector;
			displayNormals[start+3] = thisLetter.upVector;
			start += 4;

			// With A bottom-left, B bottom-right, C top-left and D top-right, as SpriteDefinition
			// places them, the quad is split into A,B,C and C,B,D along the B–C diagonal.
			displaytriangles[displayLoc] = thisLetter.A;
			displayLoc++;
			displaytriangles[displayLoc] = thisLetter.B;
			displayLoc++;
			displaytriangles[displayLoc] = thisLetter.C;
			displayLoc++;	

			displaytriangles[displayLoc] = thisLetter.C;
			displayLoc++;
			displaytriangles[displayLoc] = thisLetter.B;
			displayLoc++;
			displaytriangles[displayLoc] = thisLetter.D;
			displayLoc++;	

			thisLetter.isInited = true;	
		}
		var displayColours = new Color[maxVertices];
		for(int j = 0; j <maxVertices;++j){
			displayColours[j] = Color.white;
		}
		
		if(mesh == null){mesh = new Mesh();}
		// Clear runs before the new arrays are set, so old triangles never index past a shorter
		// vertex array.
		mesh.Clear();
		mesh.vertices = displayVertices;
		mesh.uv = displayUV;
		mesh.triangles = displaytriangles;
		mesh.normals = displayNormals;
		mesh.colors = displayColours;
		
		// Bounds are recomputed because every vertex may have moved.
		mesh.RecalculateBounds();
		meshFilter.mesh = mesh; //build mesh now!
	}
	
	public virtual void updateSpriteLetter(SpriteDefinition letter){
		updateSpriteLetter(letter,true);
	}

	public virtual void updateSpriteLetter(SpriteDefinition letter, bool forceMeshUpdate) {
		// Nothing changes for a sprite that populateMesh has not placed, or when quadManager has
		// no quad for the letter, so the old UVs stay.
		if(letter.isInited){
			var letterUV = quadManager.getLetterQuad(letter.letter);
			if(letterUV != null){
				displayUV[letter.A] = letterUV.A;
				displayUV[letter.B] = letterUV.B;
				displayUV[letter.C] = letterUV.C;
				displayUV[letter.D] = letterUV.D;
				// Assigning mesh.uv sends the whole array. Pass false when changing many sprites
				// and assign once afterwards.
				if(forceMeshUpdate){mesh.uv = displayUV;}
			}
		}
	}
	public virtual void updateSpriteID(SpriteDefinition letter){
		updateSpriteID(letter,true);
	}
	public virtual void updateSpriteID(SpriteDefinition letter, bool forceMeshUpdate) {
		if(letter.isInited){
			// Same as updateSpriteLetter, but the quad is looked up by the numeric id.
			var letterUV = quadManager.getIDQuad(letter.id);
			if(letterUV != null){
				displayUV[letter.A] = letterUV.A;
				displayUV[letter.B] = letterUV.B;
				displayUV[letter.C] = letterUV.C;
				displayUV[letter.D] = letterUV.D;
				if(forceMeshUpdate){mesh.uv = displayUV;}
			}
		}
	}
	public virtual void updateSpritePosition(SpriteDefinition letter){
		updateSpritePosition(letter,true);
	}
	public virtual void updateSpritePosition(SpriteDefinition letter,bool forceMeshUpdate) {
		if(letter.isInited){
			// Corners are computed from the sprite's current position, size, scale and axes, so
			// change those first and then call this.
			var newA = letter.getAPos();
			var newB = letter.getBPos();
			var newC = letter.getCPos();
			var newD = letter.getDPos();
			
			displayVertices[letter.A] = newA;
			displayVertices[letter.B] = newB;
			displayVertices[letter.C] = newC;
			displayVertices[letter.D] = newD;
			
			if(forceMeshUpdate){mesh.vertices = displayVertices;}
		}
	}

	/// <summary>
	/// Shape sprites take their UVs by id and keep the given width and height, since useLetterWidth
	/// is off. The sprite is only returned; it shows in the mesh once it is in letters and
	/// populateMesh runs.
	/// </summary>
	public virtual SpriteDefinition createShapeSprite(int id, Vector3 pos, float scale, float tWidth, float tHeight) {
		var newSprite = new SpriteDefinition();
		newSprite.id = id;
		newSprite.scale = scale;
		newSprite.position = pos;
		newSprite.aWidth = tWidth;
		newSprite.aHeight = tHeight;
		newSprite.updateById = true;
		newSprite.useLetterWidth = false;
		return newSprite;
	}
	
	/// <summary>
	/// Letter sprites keep the defaults: UVs by letter, and a size from quadManager when the mesh
	/// is populated.
	/// </summary>
	public virtual SpriteDefinition createLetterSprite(string letter, Vector3 pos, float scale){
			var newSprite = new SpriteDefinition();
			newSprite.letter = letter;
			newSprite.scale = scale;
			newSprite.position = pos;
			return newSprite;
	}
public virtual void Main() {
}
}
