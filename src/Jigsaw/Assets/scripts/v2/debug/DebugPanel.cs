/*
 * Draws a debug overlay of buttons that rewrite saved stars, levels, zones, shots, currency and
 * achievements through their singleton managers, plus one button that closes the overlay.
 * GetInstance builds the panel on demand on its own object, which survives scene loads, and OnGUI
 * draws every button on each GUI pass.
 */
using UnityEngine;

[System.Serializable]
public class DebugPanel : MonoBehaviour
{
	/// <summary>
	/// Filled lazily by GetInstance. After the panel destroys itself, Unity's overloaded null check
	/// treats this reference as null, so the next GetInstance call builds a fresh panel.
	/// </summary>
	static    DebugPanel    Instance;
	

	/// <summary>
	/// Buttons sit in two 150 by 50 columns at x 10 and x 160, with row n at y 10 + 50n, so rows 0
	/// to 9 span y 10 to 510. GUI.Button returns true only on the pass that handles the click, so
	/// each action runs once per click.
	/// </summary>
	public virtual void OnGUI() 
	{
		
		int xWidth = 150;
		int yHeight = 50;
		
		//stars
		if (GUI.Button(new Rect(10, 10, xWidth, yHeight), "Wipe Stars")) {

			// One click clears three separate stores: stars, levels and old stars.
			ScoreData2.GetInstance().wipeAllStars(); 
			ScoreData2.GetInstance().wipeAllLevels();
			ScoreData2.GetInstance().wipeAllOldStars();
		}

		//currency
		if (GUI.Button(new Rect(10, 10+yHeight, xWidth, yHeight), "Spend 10 Tokens")) {
			CurrencyManager.GetInstance().SpendCurrency(10);
		}

		//achievements
		if (GUI.Button(new Rect(xWidth+10, 10, xWidth, yHeight), "Wipe Achivements")) {


			AchievementHandler.GetInstance().wipeAchievements();
			
		}
		//currency
		if (GUI.Button(new Rect(xWidth+10, 10+yHeight, xWidth, yHeight), "Add 10 Tokens")) {
			CurrencyManager.GetInstance().AddCurrency(10);
		}


		//zone nearly complete
		if (GUI.Button(new Rect(10, 10+yHeight*2, xWidth, yHeight), "Zone 1 ~complete")) {
			// Zone indices are zero-based, so the button labelled Zone 1 acts on index 0.
			ScoreData2.GetInstance().setZoneNearlyComplete (0,19);
		}
		
		if (GUI.Button(new Rect(10, 10+yHeight*3, xWidth, yHeight), "Zone 2 ~complete")) {
			ScoreData2.GetInstance().setZoneNearlyComplete (1,19);
		}
		
		if (GUI.Button(new Rect(10, 10+yHeight*4, xWidth, yHeight), "Zone 3 ~complete")) {
			ScoreData2.GetInstance().setZoneNearlyComplete (2,19);
		}


		if (GUI.Button(new Rect(10, 10+yHeight*5, xWidth, yHeight), "Zone 4 ~complete")) {
			ScoreData2.GetInstance().setZoneNearlyComplete (3,24);
		}

		if (GUI.Button(new Rect(10, 10+yHeight*6, xWidth, yHeight), "Zone 5 ~complete")) {
			ScoreData2.GetInstance().setZoneNearlyComplete (4,19);
		}

		//zone nearly perfect
		if (GUI.Button(new Rect(xWidth+10, 10+yHeight*2, xWidth, yHeight), "Zone 1 ~perfect")) {
			ScoreData2.GetInstance().setZoneNearlyPerfect (0,19);
		}
		
		if (GUI.Button(new Rect(xWidth+10, 10+yHeight*3, xWidth, yHeight), "Zone 2 ~perfect")) {
			ScoreData2.GetInstance().setZoneNearlyPerfect (1,1);
		}
		
		if (GUI.Button(new Rect(xWidth+10, 10+yHeight*4, xWidth, yHeight), "Zone 3 ~perfect")) {
			ScoreData2.GetInstance().setZoneNearlyPerfect (2,1);
		}
		
		if (GUI.Button(new Rect(xWidth+10, 10+yHeight*5, xWidth, yHeight), "Zone 4 ~perfect")) {
			ScoreData2.GetInstance().setZoneNearlyPerfect (3,1);
		}
		
		if (GUI.Button(new Rect(xWidth+10, 10+yHeight*6, xWidth, yHeight), "Zone 5 ~perfect")) {
			ScoreData2.GetInstance().setZoneNearlyPerfect (4,0);
		}


		if (GUI.Button(new Rect(xWidth+10, 10+yHeight*7, xWidth, yHeight), "Game ~perfect")) {
			ScoreData2.GetInstance().setZonePerfect (0);
			ScoreData2.GetInstance().setZonePerfect (1);
			ScoreData2.GetInstance().setZonePerfect (2);
			ScoreData2.GetInstance().setZonePerfect (3);
			ScoreData2.GetInstance().setZoneNearlyPerfect (4,1);
		}


		if (GUI.Button(new Rect(10, 10+yHeight*7, xWidth, yHeight), "Lock Zones")) {
			ScoreData2.GetInstance().lockZone (0);
			ScoreData2.GetInstance().lockZone (1);
			ScoreData2.GetInstance().lockZone (2);
			ScoreData2.GetInstance().lockZone (3);
			ScoreData2.GetInstance().lockZone (4);
		}


		if (GUI.Button(new Rect(xWidth+10, 10+yHeight*8, xWidth, yHeight), "wipe Seen Screen")) {
			// The key includes the number of level sets LevelManager holds, so only the flag for
			// the current set count is reset to 0.
			PlayerPrefs.SetInt ("SeenCompletedAllLevels_"+LevelManager.GetInstance().sets.length,0);
		}


		if (GUI.Button(new Rect(10, 10+yHeight*8, xWidth, yHeight), "Game ~complete")) {
			ScoreData2.GetInstance().setZonePerfect (0);
			ScoreData2.GetInstance().setZonePerfect (1);
			ScoreData2.GetInstance().setZonePerfect (2);
			ScoreData2.GetInstance().setZonePerfect (3);
			ScoreData2.GetInstance().setZoneNearlyComplete (4,19);
		}

		if (GUI.Button(new Rect(xWidth+10, 10+yHeight*9, xWidth, yHeight), "wipe shots")) {
			ScoreData2.GetInstance().wipeShots();
		}

		if (GUI.Button(new Rect(10, 10+yHeight*9, xWidth, yHeight), "close panel")) {
			// Destroys the whole host object, which also ends the lifetime across scene loads that
			// GetInstance gave it.
			Destroy(gameObject);
		}

	}
	
	public static DebugPanel GetInstance()
	{
		if( Instance == null )
		{
			GameObject go = new GameObject("Debug Panel");
			Instance = (DebugPanel)go.AddComponent(typeof(DebugPanel));
			
			DontDestroyOnLoad(go);	
		}
		
		return Instance;
	}
}
