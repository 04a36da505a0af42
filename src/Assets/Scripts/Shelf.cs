using UnityEngine;
[System.Serializable]
public class Shelf : MonoBehaviour
{
	public GameObject block;
	private float drawWidth = 30;
	private float minHoleWidth = 2;
	private float maxHoleWidth = 10;
	private float minPlat = 3;
	private Transform[] bits;//the pieces that made up this shelf

	/*
	 * create my bits that make this shelf (the blocks)
	 * 
	 * 2 randoms - one for block 1 for gap
	 */
	public virtual void makeBits ()
	{		
		bool complete = false;
		float tempBlock;
		int tempGap;
		
		float filledSpace = 0;
		while (!complete) {
			GameObject blocky = ( GameObject) (GameObject.Instantiate( block));
			blocky.transform.parent = transform;
			
			tempBlock = Random.Range(minPlat,Mathf.Max(minPlat,drawWidth - filledSpace - minPlat - minHoleWidth));
			if((filledSpace+tempBlock) > drawWidth)
			{
				tempBlock +=  (drawWidth - (filledSpace+tempBlock));
				complete = true;
			}
			
			
			Vector3 blockScale = blocky.transform.localScale;
			blockScale.x = tempBlock;
			blocky.transform.localScale = blockScale;
			float xpos = (filledSpace + ( tempBlock / 2));//start point + half of the front.
			Vector3 blockPosition = blocky.transform.position;
			blockPosition.x = xpos;
			blocky.transform.position = blockPosition;
			filledSpace += tempBlock;
			
			
			//create next gap
			tempGap = (int)Random.Range(minHoleWidth,maxHoleWidth);
			if((filledSpace+tempGap)> drawWidth)
			{
				//we are too large so finish now
				complete = true;
			}else                                                     {
			
				filledSpace += tempGap;
			}
		}
	}
	
	// arrange the bits across the width
	public virtual void arrange (float awidth)
	{		
		
	}

}
