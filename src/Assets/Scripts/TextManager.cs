/*
 * Maps characters of a bitmap font to cells of a texture grid. MakeUVRects cuts rows by cols cells
 * of letterWidth by letterHeight into rectangles and UVQuads in row order. A character's position
 * in letters picks both its cell and its width factor from the pipe-separated factors string.
 * Characters not in letters give null quads, a width factor of 0 or an index of -1.
 */
using UnityEngine;
using System.Globalization;

[System.Serializable]
public class TextManager : QuadManager {

	private Rect[] uvRects;
	/// <summary>
	/// letters and factors are parallel: the character at position n uses cell n and the nth
	/// factor, so editing one means editing the other.
	/// </summary>
	public string letters="abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789!@%?+=',.";
	public string spaceWidth="n";
	public string factors="0.58|0.62|0.58|0.68|0.62|0.56|0.7|0.62|0.32|0.62|0.58|0.3|0.88|0.68|0.64|0.68|0.68|0.54|0.64|0.6|0.68|0.68|0.88|0.6|0.68|0.66|0.66|0.58|0.62|0.64|0.58|0.58|0.7|0.64|0.58|0.62|0.58|0.58|0.88|0.72|0.72|0.6|0.7|0.6|0.58|0.68|0.68|0.7|0.9|0.62|0.66|0.64|0.7|0.3|0.62|0.6|0.74|0.62|0.72|0.64|0.64|0.66|0.3|0.58|0.64|0.66|0.68|0.54|0.3|0.46|0.38";
	private string[] numbers;
	private float[] widthPer;

	// Use this for initialization
	public virtual void Awake () {
		// If the space character is not in letters, the first letter's width is used instead.
		int i = letters.IndexOf(spaceWidth);
		if(i<0)
			spaceWidth = letters[0]+"";
	}
	 public override void Start () {
	 	base.Start();
		 
	 }

	public override void MakeUVRects()
	{
		// numbers is filled only here, so letterSpace needs MakeUVRects to have run first;
		// getLetterPercent ensures this through forceUVRects.
		numbers = factors.Split("|"[0]);
		int i = letters.Length;
		// The loop below fills rows × cols entries, so the grid must not have more cells than
		// letters has characters.
		uvRects = new Rect[i];
		uvQuads = new UVQuad[i];
		
		widthPer = new float[i];
		
		int index = 0;
		int sx = 0;
		int sy = 0;
		for(int ty = 0; ty < rows; ty ++)
		{
			for(int tx = 0; tx < cols; tx ++)
			{
				// Example: with 32-pixel cells, column 3 of row 1 starts at pixel (96, 32).
				sx = (int)(tx*letterWidth);
				sy = (int)(ty*letterHeight);
				
				
				uvRects[index]= new Rect(sx,sy, letterWidth, letterHeight);
				uvQuads[index]= new UVQuad();
				uvQuads[index].updateQuadFromRect(uvRects[index], textureSize);
				index++;
			}
		}
		madeRects = true;
	}
	
	public virtual float letterSpace(int id){
		// The first letter "a" has factor 0.58, so with letterWidth 32 its advance is 18.56.
		float percent = float.Parse(numbers[id], CultureInfo.InvariantCulture);
		return (letterWidth*percent);
	}
	
	public override float getSpacePercent(){
		return getLetterPercent(spaceWidth);
	}
	public override float getLetterPercent(string str){
		forceUVRects();
		int i=0;
		// Only the first character of str is looked up.
		int ind = letters.IndexOf(str[i]);
		return (ind>-1)?float.Parse(numbers[ind], CultureInfo.InvariantCulture):0;
	}
	
	public virtual float[] getRectUV(int id){
		float[] rectUV = new float[4];
		Rect rect = uvRects[id];
		rectUV[0] = rect.x;
		rectUV[1] = rect.y;
		rectUV[2] = rect.width;
		rectUV[3] = rect.height;
		
		return rectUV;
	}

	public virtual int[] getUVArray(string str)
	{
		int st = str.Length;
		int[] ret=new int[st];
		for(int t=0; t<st;t++)
		{
			// Characters not in letters give -1 here; isValid reports -1 as false.
			int id = letters.IndexOf(str[t]);
			ret[t]=id;
		}
		return ret;
	}

	public override UVQuad getLetterQuad(string str){
		int st = str.Length;
		UVQuad q=null;
		int i=0;
		
		// Unlike getQuad, this does not call forceUVRects, so uvQuads must already be built.
		int id = letters.IndexOf(str[i]);
		if(id>-1)
		{
			q = uvQuads[id];
			return q;
		}
		else return null;
	}
	
	public virtual UVQuad[] getLetterQuads(string str){
		int st = str.Length;
		UVQuad[] ret=new UVQuad[st];
		for(int t=0; t<st;t++)
		{
			int id = letters.IndexOf(str[t]);
			ret[t]=(id>-1)?uvQuads[id]:null;
		}
		return ret;
	}
	
	public virtual UVQuad getQuad(int id)
	{
		forceUVRects();
		return uvQuads[id];
	}
	
	public virtual bool isValid(int i){
		return (i>=0 && i<letters.Length);
	}
}
