/*
 * Drives the end-of-level results book. Awake records an on-screen target pose, parks the book
 * off-screen and hides the remove-ads button 100 units higher. The scoreboard overrides fill the
 * book's texts from ScoreData2 and LevelManager. endLevelSuccess and endLevelFailure then choose
 * sounds and buttons and call show, which tweens the book onto the target pose and restores the
 * button after one second. successText and successType are set by setScoreString and read by
 * endLevelSuccess, so the success title and sound depend on that call having run first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class InGameBookController : GameScoreBoard {

	public TextDisplay titleDisplay;
	public TextDisplay levelTitleDisplay;
	public TextDisplay startDisplay;
	public TextDisplay totalStarsDisplay;
	public TextDisplay nextStage;
	public string successText = "Complete";
	public string successText1 = "You Passed";
	public string successText2 = "Well done!";
	public string successText3 = "Excellent!";
	public string failText = "You got an F";
	public RollOverButton skipButton;
	public RollOverButton skipWithTokensButton;
	public RollOverButton nextButton;
	public RollOverButton replayButton;
	public RollOverButton gameCenterButton;
	public RollOverButton gameCenterButton2;
	public RollOverButton removeAdsButton;
	public float removeAdsButtonYPos;
	public Renderer newBestDisplay;
	public Renderer newBestDisplayStars;
	public GameObject ohnoDisplay;
	public Renderer ohnoDisplayStars;

	public TextDisplay smallText1;

	// best STARs score
	public TextDisplay smallText2;
	/// <summary>
	/// The resting pose that show tweens toward; it is created in Awake, so show needs Awake to
	/// have run.
	/// </summary>
	Transform targetTransform;

	public AudioSource playSuccess;

	public AudioSource playSuccess1;

	public AudioSource playSuccess2;

	public AudioSource playFail;

	/// <summary>
	/// Values 1, 2 and 3 select playSuccess1, playSuccess2 and playSuccess in endLevelSuccess.
	/// </summary>
	public int successType = 1;
	public virtual void Awake() {
		smallText1.gameObject.active = true;
		smallText2.gameObject.active = true;
		if (startDisplay.gameObject.active != true)
			startDisplay.gameObject.active = true;
		ohnoDisplay.active = false;
		ohnoDisplayStars.enabled = false;

		// repositioning
		var newButtonHolder = new GameObject ("Button Holder");
		// The button's original Y is saved before it is lifted by 100, so showRemoveAdsButton can
		// put it back exactly.
		removeAdsButton.transform.parent = newButtonHolder.transform;
		removeAdsButtonYPos = removeAdsButton.transform.position.y;
		var position = removeAdsButton.transform.position;
		position.y = (removeAdsButton.transform.position.y + 100);
		removeAdsButton.transform.position = position;


		// The resting pose is x -2.25, y -0.5, z 10 with a fixed Euler rotation, set one axis at a
		// time.
		position = transform.position;
		position.x = -2.25F;
		transform.position = position;
		position = transform.position;
		position.y = -0.50F;
		transform.position = position;
		position = transform.position;
		position.z = 10;
		transform.position = position;
		transform.eulerAngles = new Vector3(81,190,0);

		// The resting pose is copied onto a separate object so the book can move away and later
		// return to it.
		var newT = new GameObject("BookTransform");
		targetTransform = newT.transform;
		targetTransform.position = transform.position;
		targetTransform.rotation = transform.rotation;

		// Outside the "AssetPreviewHigh" scene, the book starts offset by (-10,-20,-15) and turned
		// 40° about Y then 30° about X, with both new-best markers hidden. In that scene it stays
		// at the resting pose.
		if (Application.loadedLevelName != "AssetPreviewHigh") {
			transform.position = targetTransform.position + new Vector3 (-10, -20, -15);
			transform.rotation = targetTransform.rotation
				* Quaternion.AngleAxis (40, new Vector3 (0, 1, 0))
				* Quaternion.AngleAxis (30, new Vector3 (1, 0, 0));
			newBestDisplay.enabled = false;
			newBestDisplayStars.enabled = false;
		}
	}
	public override void setShotsTaken(int shots, int best, bool success, bool better) {
		// Only the marker for the active score mode is turned on, and only when the score
		// improved.
		if (better) {
			if (ScoreData2.GetInstance().scoreMode == ScoreMode.HARDCORE)
				newBestDisplay.enabled = true;
			if (ScoreData2.GetInstance().scoreMode == ScoreMode.STARS)
				newBestDisplayStars.enabled = true;
		}
		
		var bestStr = "" + best;
		// A best of zero or less reads as "n/a", so best 0 in HARDCORE mode draws "your best =
		// n/a".
		if (best <= 0)
			bestStr = "n/a";
		var scoreMode = ScoreData2.GetInstance().scoreMode;
		if (scoreMode == ScoreMode.STARS) {
			smallText1.DrawText ("balls fired = " + shots);
			smallText2.DrawText ("best for >>> = " + bestStr);
		} else if (scoreMode == ScoreMode.HARDCORE) {
            smallText1.DrawText ("balls fired = " + shots);
            smallText2.DrawText ("your best = " + bestStr);
        }

		if (shots>=300){
			AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.SHOOT_300);
		}
	}
	public override void setTotalDisplay(string str){

		// currentLevelId is zero-based, so id 4 shows "LEVEL 5".
		levelTitleDisplay.DrawText("LEVEL " + (LevelManager.GetInstance().currentLevelId+1)  );

		if (ScoreData2.GetInstance().scoreMode == ScoreMode.STARS) {
            if (totalStarsDisplay != null)
            	totalStarsDisplay.DrawText(str);
        } else if (ScoreData2.GetInstance().scoreMode == ScoreMode.HARDCORE) {
            totalStarsDisplay.DrawText(string.Empty);
        }

		// Stays empty outside STARS mode, which clears nextStage.
		var nextSet = "";
		if (ScoreData2.GetInstance().scoreMode == ScoreMode.STARS && nextStage != null) {
			var acquired = ScoreData2.GetInstance().getAllStarsAchieved();
			var total = ScoreData2.GetInstance().getAllStarsTotal();

            // The default shows the all-stars total. The loop then replaces it with the threshold
            // of the first locked set after index 0, skipping sets marked -1. For example, with
            // thresholds -1, 10 and 25, where set 1 is unlocked and set 2 is locked, the text
            // becomes "Next Grade 25".
            nextSet = "for perfect " + total;
			var levelManager = LevelManager.GetInstance();
			var len = levelManager.sets.length;
			for (var i = 0; i < len; i++) {
				var levelSet = (LevelSet)levelManager.sets[i];
				var starsToUnlock = levelSet.starsToUnlock;
				var _i = i;
				if (starsToUnlock == -1) {
					continue;
				}
				if (!ScoreData2.GetInstance().isZoneUnlocked(_i) && _i > 0) {
					nextSet = "Next Grade " + starsToUnlock;
					break;
				}
			} 

		}
		nextStage.DrawText(nextSet);
	}
	public override void setScoreString(string str){
		// Any other string leaves successText and successType as the previous call set them. The
		// ">" case draws an empty star string.
		if(str == "><<"){
			successText = successText1;
			successType = 1;
		}
		else if(str == ">><"){
			successText = successText2;
			successType = 2;
		}
		else if(str == ">>>"){
			successText = successText3;
			successType = 3;
			AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_IN_THREE);

		}
		else if(str == ">"){
			successText = "   complete >";
			successType = 3;
			str = string.Empty;
			AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_IN_THREE);
		}
		if(startDisplay != null)
			startDisplay.DrawText(str);
	}
	public override void endLevelSuccess() {
		EnvironmentCenter.DefaultCenter().allowMenuRotate();
		if (SoundControlButton.soundEnabled) {
			if (successType == 1) {
				playSuccess1.Play();
			}
			else if(successType == 2){
				playSuccess2.Play();
			}
			else if(successType==3){
				playSuccess.Play();
			}
		}

		skipButton.hideButton();
		skipWithTokensButton.hideButton();
		// Both branches show the next button.
		if(LevelManager.GetInstance().IsEndOfSet())
			nextButton.showButton();
		else
			nextButton.showButton();
		replayButton.showButton();

		titleDisplay.DrawText(successText);
		show();
		base.endLevelSuccess();
	}
	public override void endLevelFailure() {
		EnvironmentCenter.DefaultCenter().allowMenuRotate();
		if (SoundControlButton.soundEnabled) {
			playFail.Play();
		}
		
		skipButton.hideButton();
		skipWithTokensButton.hideButton();
		replayButton.showButton();
		var next = LevelManager.GetInstance().GetNextLevel();
		var currentLevel = LevelManager.GetInstance().GetCurrentLevel();

		var starsInState = ScoreData2.GetInstance().getStarsForLevel(currentLevel.name);
		// On failure, next is offered only if a next level exists and is either unlocked already
		// or follows a level that already earned stars. Otherwise skip-with-tokens replaces it.
		if (next != null) {
			var nextUnlocked = ScoreData2.GetInstance().isLevelUnlocked(next);
			if (!nextUnlocked && starsInState <= 0) {
				skipWithTokensButton.showButton();
				nextButton.hideButton();
			} else {
				if (ScoreData2.GetInstance().scoreMode == ScoreMode.STARS) {
					ohnoDisplayStars.enabled = false;
				}
				nextButton.showButton();
			}
		}
		else{
			nextButton.hideButton();
		}
		
		titleDisplay.DrawText(failText);
		show();
		// Reset first so the "oh no" display appears only in HARDCORE mode.
		ohnoDisplay.active = false;
		var scoreMode = ScoreData2.GetInstance().scoreMode;
		if (scoreMode == ScoreMode.HARDCORE) {
			ohnoDisplay.active = true;
        } else if (scoreMode == ScoreMode.STARS) {
        }


		base.endLevelFailure();
	}
	public override void show(){
		print("enable show the book");
		var handSprite = GameObject.Find("handSprite_PRE");
		if(handSprite != null){
			handSprite.active = false;
		}
		// Both tweens last 1 second, matching the one-second Invoke of showRemoveAdsButton below.
		iTween.MoveTo(gameObject,new Hashtable { { "position", targetTransform.position }, { "time", 1.0f } });
		iTween.RotateTo(gameObject,new Hashtable { { "rotation", targetTransform }, { "time", 1.0f } });
		base.show();
		Invoke("showRemoveAdsButton",1);
	}

	/// <summary>
	/// Puts the button back at the Y saved in Awake.
	/// </summary>
	public virtual void showRemoveAdsButton(){
		var position = removeAdsButton.transform.position;
		position.y = (removeAdsButtonYPos);
		removeAdsButton.transform.position = position;
	}
	public virtual void checkAd() {
		print("InGameBookController checkAd");
		// Asks the Android advertising center to show an ad.
		AndroidAdvertizingCenter.DefaultCenter().ShowAd();
	}
	public override void hide() {
		base.hide();
		// The lift is relative to the current Y, so each hide without an intervening show raises
		// the button another 100.
		var position = removeAdsButton.transform.position;
		position.y = (removeAdsButton.transform.position.y + 100);
		removeAdsButton.transform.position = position;
	}
}
