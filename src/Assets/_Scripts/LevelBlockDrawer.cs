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
		int numRows=(numLevels/numColumns);
		
		int currentLevel=numLevels;
		int yOffset=1;
		float scale=5/numColumns;
		
		for(int i=0;i<numRows;i++) {
			int xOffset=(int)((0-numColumns+1)*scale);
			for (int j=0;j<numColumns;j++) {
				Transform tempBlock=(Transform)Instantiate(block, new Vector3(xOffset, yOffset, 2.44f), Quaternion.identity);
				tempBlock.localScale=tempBlock.localScale*scale;
				LevelSelectBlock tempBlockObject=(LevelSelectBlock)tempBlock.GetComponent("LevelSelectBlock");
				tempBlockObject.setLevelDetails(currentLevel, (Level)currentLevelSet.levels[currentLevel-1]);
				xOffset=(int)(xOffset+2*scale);
				currentLevel--;
			}
			yOffset=(int)(yOffset+2*scale);
		}
	}
}
