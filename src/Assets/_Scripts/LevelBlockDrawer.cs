/*
 * Builds the level-select grid on Awake by cloning the block prefab once per grid cell and handing
 * each clone its level number and Level entry from the current level set.
 */
using UnityEngine;

[System.Serializable]
public class LevelBlockDrawer : MonoBehaviour {
	public Transform	block;
	
	public virtual void Awake() {
		
		Debug.Log("LevelBlockDrawer.Start");
		LevelManager levelManager=LevelManager.GetInstance();
		LevelSet currentLevelSet=levelManager.GetCurrentLevelSet();
		
		int numLevels=currentLevelSet.levels.length;
		int numColumns=currentLevelSet.displayColumns;
		// Integer division: 10 levels in 3 columns gives 3 rows, so 9 blocks are drawn.
		int numRows=(numLevels/numColumns);
		
		// Numbering counts down, so the lowest row holds the highest levels.
		int currentLevel=numLevels;
		float yOffset=1;
		float scale=5.0f/numColumns;
		
		for(int i=0;i<numRows;i++) {
			// Rows start at (1-numColumns)*scale and step 2*scale, so 5 columns give x of -4, -2,
			// 0, 2, 4.
			float xOffset=(0-numColumns+1)*scale;
			for (int j=0;j<numColumns;j++) {
				Transform tempBlock=(Transform)Instantiate(block, new Vector3(xOffset, yOffset, 2.44f), Quaternion.identity);
				tempBlock.localScale=tempBlock.localScale*scale;
				LevelSelectBlock tempBlockObject=(LevelSelectBlock)tempBlock.GetComponent("LevelSelectBlock");
				tempBlockObject.setLevelDetails(currentLevel, (Level)currentLevelSet.levels[currentLevel-1]);
				xOffset=xOffset+2*scale;
				currentLevel--;
			}
			yOffset=yOffset+2*scale;
		}
	}
}
