/*
 * Hides the system cursor and draws a chosen texture at the mouse each GUI pass, kept alive across
 * scene loads.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CursorDisplay : MonoBehaviour
{
	public Texture2D cursor;
	public Texture2D link;
	public Texture2D normal;
	private float xloc;
	private float yloc;

	public virtual void  Start ()
	{
		DontDestroyOnLoad(this);
		showArrow();
	}

	public virtual void  showHand ()
	{
		Screen.showCursor = false;
		cursor = link;
		xloc = 30;
		yloc = 10;
	}

	public virtual void  showArrow ()
	{
		Screen.showCursor = false;
		cursor =  normal;
		xloc =  32;
		yloc = 32;
	}

	public virtual void  OnGUI ()
	{
		// Mouse y counts up from the bottom and GUI y counts down, hence Screen.height minus it;
		// xloc and yloc shift the texture left and up by the offset set in showHand or showArrow.
		GUI.Label(new Rect(Input.mousePosition.x -  xloc, Screen.height - Input.mousePosition.y - yloc, 100, 100), cursor);
	}

	public virtual void  Main ()
	{
	}
}
