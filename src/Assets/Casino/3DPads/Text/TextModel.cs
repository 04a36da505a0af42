/*
 * Finds or creates the shared text-display object and computes letter and space sizes from it. On
 * init, it looks for a scene object named by resource, or else instantiates the prefab of that
 * name from Resources, and caches its TextManager as quadManager. The measuring methods scale the
 * manager's per-letter and space percentages by its cell width or height, so init must run before
 * any of them.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class TextModel : MeshObject
{
	public string resource = "_textDisplay";
	public override void init()
	{
		base.init();
		if (this.quadManager == null)
		{
			GameObject txtMng = GameObject.Find(this.resource);
			if (txtMng == null)
			{
				// Naming the instance after the resource lets later Find calls reuse it instead of
				// loading another copy.
				txtMng = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(this.resource));
				txtMng.name = this.resource;
			}
			this.quadManager = txtMng.GetComponent(typeof(TextManager)) as TextManager;
		}
		return;
	}
	public virtual float getSpaceWidth()
	{
		float percent = this.quadManager.getSpacePercent();
		return percent * this.quadManager.getWidth();
	}
	public new virtual void populateMesh()
	{
		base.populateMesh();
		return;
	}
	public virtual float getLetterShift(string l)
	{
		float letPerc = this.quadManager.getLetterPercent(l);
		float width = this.quadManager.getWidth();
		// This centres a narrow glyph in its cell: with letPerc 0.6 and width 10, the shift is
		// -(0.4)*10*0.5 = -2.
		return -(1 - letPerc) * width * 0.5f;
	}
	public virtual float getWidth(string l)
	{
		float prc = this.quadManager.getLetterPercent(l);
		return prc * this.quadManager.getWidth();
	}
	public virtual float getHeight(string l)
	{
		return this.quadManager.getHeight();
	}
	public virtual void Main()
	{
		return;
	}
}
