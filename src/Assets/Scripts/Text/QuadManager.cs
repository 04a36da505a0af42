/*
 * Maps letters of a square glyph texture to UV rectangles. UVQuad turns a pixel rectangle into
 * four UV corners, and QuadManager holds the grid settings and a lazily built quad table whose
 * lookups are virtual.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class UVQuad
{
	public Vector2 A = new Vector2(0, 0);
	public Vector2 B = new Vector2(0, 0);
	public Vector2 C = new Vector2(0, 0);
	public Vector2 D = new Vector2(0, 0);
	public float width;
	public float height;
	public virtual void updateQuadFromRect(Rect rt, float textureSize)
	{
		// Pixel y counts down from the top and UV y counts up from the bottom, hence size minus y.
		// A and B are the lower right and left corners, and C and D the upper ones. For example,
		// rect (0,0,50,73) on 512 gives A (0.098, 0.857) and height 0.143.
		this.A.x = (rt.x + rt.width) / textureSize;
		this.A.y = (textureSize - (rt.y + rt.height)) / textureSize;
		this.B.x = rt.x / textureSize;
		this.B.y = (textureSize - (rt.y + rt.height)) / textureSize;
		this.C.x = (rt.x + rt.width) / textureSize;
		this.C.y = (textureSize - rt.y) / textureSize;
		this.D.x = rt.x / textureSize;
		this.D.y = (textureSize - rt.y) / textureSize;
		this.width = this.A.x - this.B.x;
		this.height = this.C.y - this.A.y;
		return;
	}
}
[Serializable]
public class QuadManager : MonoBehaviour
{
	public float textureSize = 512f;
	public float letterWidth = 50f;
	public float letterHeight = 73f;
	public int cols = 10;
	public int rows = 7;
	protected bool madeRects;
	protected UVQuad[] uvQuads;
	public virtual void Start()
	{
		return;
	}
	public virtual float getWidth()
	{
		return this.letterWidth;
	}
	public virtual float getHeight()
	{
		return this.letterHeight;
	}
	public virtual UVQuad getLetterQuad(string str)
	{
		return null;
	}
	public virtual UVQuad getIDQuad(int i)
	{
		this.forceUVRects();
		// Indices past the end of the table fall back to quad 0.
		if (i >= this.uvQuads.Length)
		{
			i = 0;
		}
		return this.uvQuads[i];
	}
	public virtual void forceUVRects()
	{
		if (!this.madeRects)
		{
			this.MakeUVRects();
		}
		return;
	}
	public virtual void MakeUVRects()
	{
		return;
	}
	public virtual float getLetterPercent(string str)
	{
		return 0;
	}
	public virtual float getSpacePercent()
	{
		return 0;
	}
	public virtual void Main()
	{
		return;
	}
}
