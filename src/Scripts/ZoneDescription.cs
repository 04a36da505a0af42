/*
 * Shows one zone's thumbnail text and lock state and keeps them up to date. setZoneDetails stores
 * the zone's figures, writes its title and registers for "OnUpdateTokenDisplay" and
 * "OnUnlockZone". checkStatus chooses setLocked or setUnlocked from star counts and unlock flags
 * and passes the result to the linked NavigationBlock. setComingSoon clears isPlayable, so later
 * checks do nothing. Much of the wording depends on ScoreData2's scoreMode.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class ZoneDescription : MonoBehaviour
{
    public PadLockController @lock;
	public NavigationBlock navBlockScript;
	public TextDisplay display1;
	public TextDisplay display2;
	public TextDisplay display3;
	public TextDisplay display4;
	public TextDisplay displayLocked1;
	public TextDisplay displayLocked2;
	public TextDisplay lockText;
	public TextDisplay tokenText;
	public UnlockWorldButton unlockButton;
	public RollOverButton getMoreCoinsButton;
	public Transform lockTransform;
	/// <summary>
	/// These five fields are set only by setZoneDetails, so it must run before checkStatus or
	/// either lock method.
	/// </summary>
	private int zone;
	private int zoneStarsAchieved;
	private int zoneStarsTotal;
	private int starsToUnlock;
	private int tokensCost;
	private bool lockStatus = true;
	private string zoneStatus = "beginner";
	/// <summary>
	/// isPlayable becomes false after setComingSoon, and checkStatus then ignores token and unlock
	/// notifications.
	/// </summary>
	private bool isPlayable = true;
    public virtual void Start()
    {
    }

	public virtual void setZoneDetails(int zone, int starsToUnlock , int tokensCost , int zoneStarsAchieved , int zoneStarsTotal) {
		this.zone = zone;
		this.zoneStarsAchieved = zoneStarsAchieved;
		this.zoneStarsTotal = zoneStarsTotal;
		this.starsToUnlock = starsToUnlock;
		this.tokensCost = tokensCost;

		// The zone number is 0-based but the title is 1-based, so zone 0 shows "grade 1".
		display1.DrawText("grade " + (zone + 1));
		if(tokensCost > 0) tokenText.DrawText(tokensCost + "a");
		// In HARDCORE mode the token text is cleared even if a cost was drawn just above.
		if(ScoreData2.GetInstance().scoreMode == ScoreMode.HARDCORE) tokenText.DrawText(String.Empty);
		unlockButton.zoneId = zone;
		unlockButton.zonePrice = tokensCost;
        // Observers are registered only once the details are known, so the notification handlers
        // always have figures to work with.
        NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnUpdateTokenDisplay");
        NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnUnlockZone");
	}

	public virtual void OnUpdateTokenDisplay()
	{
		// A token change rechecks without animation, whereas an unlock notification animates the
		// lock opening.
		checkStatus(false);
	}

	public virtual void OnUnlockZone() {
		Debug.Log("on unlock zone");
		checkStatus(true);
	}

	public virtual void checkStatus() {
		checkStatus(false);
	}

	public virtual void checkStatus(bool animate) {
		if (isPlayable) {
			int allStarsAchieved = ScoreData2.GetInstance().getAllStarsAchieved();
			bool isAllLevelsUnlocked = ScoreData2.GetInstance().areAllLevelsUnlocked();
			Debug.Log("ScoreData2.GetInstance().isZoneUnlocked(" + zone + "):" + ScoreData2.GetInstance().isZoneUnlocked(zone));
			
			// The zone stays locked only while all three hold: too few total stars, not all levels
			// unlocked, and the zone not unlocked on its own. For example, 10 stars against a
			// requirement of 12 with the zone not bought gives locked.
			if (allStarsAchieved < starsToUnlock && !isAllLevelsUnlocked && !ScoreData2.GetInstance().isZoneUnlocked(zone)) {
				setLocked(animate);
				if(navBlockScript != null) navBlockScript.lockNav();
			} else {
				setUnlocked(animate);
				if(navBlockScript != null) navBlockScript.unLockNav(animate);
			}
		}
	}

	public virtual void setComingSoon() {
		isPlayable = false;
		@lock.hideMe();
		lockTransform.eulerAngles = new Vector3(0, 0, 0);
		display2.DrawText("Coming Soon");
        unlockButton.hideButton();
        getMoreCoinsButton.hideButton();
	}

	public virtual void setLocked(bool animate) {
		// When locked, the lock is turned 90 degrees on y; setUnlocked turns it back to 0.
		lockTransform.eulerAngles = new Vector3(0, 90, 0);
		display2.DrawText(String.Empty);
		display3.DrawText(String.Empty);
		display4.DrawText(String.Empty);
		displayLocked1.DrawText("grade " + (zone + 1) + " locked");
		@lock.showMe();
		// The outer else belongs to tokensCost > 0. A priced zone shows the unlock button when the
		// balance covers the price and the get-more-coins button otherwise. A free zone shows the
		// unlock button.
		if(tokensCost > 0) if(CurrencyManager.GetInstance().GetAmount() >= tokensCost) { //have enough tokens to unlock?
			unlockButton.showButton();
			getMoreCoinsButton.hideButton();
		} else { //not enough tokens to unlock
			unlockButton.hideButton();
			getMoreCoinsButton.showButton();
		} else {
			unlockButton.showButton();
			getMoreCoinsButton.hideButton();
		}
		// HARDCORE mode hides both buttons, overriding the choice made above. Because zone is
		// 0-based, zone 2 ("grade 3") asks the player to complete grade 2.
		if(ScoreData2.GetInstance().scoreMode == ScoreMode.STARS){
			lockText.DrawText(starsToUnlock + ">");
			if(tokensCost > 0) displayLocked2.DrawText("earn " + starsToUnlock + " > or use " + tokensCost + " ?");
			else displayLocked2.DrawText("To unlock earn " + starsToUnlock + " >");
				
		} else if (ScoreData2.GetInstance().scoreMode == ScoreMode.HARDCORE) {
			lockText.DrawText(String.Empty);
			getMoreCoinsButton.hideButton();
			unlockButton.hideButton();
			displayLocked2.DrawText("complete grade " + zone + " to unlock");
		}
	}

	public virtual void setUnlocked(bool animate) {
		// Without animation the lock snaps to 0; with animation, iTween rotates it to y 0 over 1.5
		// seconds with bounce easing.
		if(!animate) {
			lockTransform.eulerAngles = new Vector3(0, 0, 0);
		}
		else {
			GameObject lockObject = lockTransform.gameObject;
			Hashtable rotateArgs = new Hashtable();
			rotateArgs.Add( "time", 1.5f);
			rotateArgs.Add( "y", 0);
			rotateArgs.Add("easetype", "bounce");
			
			iTween.RotateTo(lockObject,  rotateArgs);
		}

		// Thresholds use integer division. With 30 total stars they come to 6, 12, 15, 21 and 30,
		// so 16 stars earns "Good Pupil".
		int fourthStars = zoneStarsTotal/5;
		int halfStars = zoneStarsTotal/5*2;
		int fiftyStars = zoneStarsTotal/2;
		int sixtyStars = (zoneStarsTotal/4)*3;
		int allStars = zoneStarsTotal;
		displayLocked1.DrawText(String.Empty);
		displayLocked2.DrawText(String.Empty);
		// STARS mode shows stars achieved out of the total; other modes show levels completed out
		// of the total.
		if(ScoreData2.GetInstance().scoreMode == ScoreMode.STARS) display2.DrawText(">" + zoneStarsAchieved + "/" + zoneStarsTotal);
		else display2.DrawText(ScoreData2.GetInstance().getZoneLevelsAchieved(zone) + "/" + ScoreData2.GetInstance().getZoneLevelsTotal(zone));
		// The checks run in rising order, so the last one passed decides the status. If none
		// passes, the earlier value stays, starting at "beginner". With a total of 0, every
		// threshold is 0 and 0 stars gives "Top of the Class".
		if (zoneStarsAchieved > fourthStars) zoneStatus = "Could try harder";
		if (zoneStarsAchieved > halfStars) zoneStatus = "A Brave Effort";
		if (zoneStarsAchieved > fiftyStars) zoneStatus = "Good Pupil";
		if (zoneStarsAchieved > sixtyStars) zoneStatus = "Star Student";
		if (zoneStarsAchieved >= allStars) zoneStatus = "Top of the Class";
		display3.DrawText(zoneStatus);
		@lock.hideMe();
		getMoreCoinsButton.hideButton();
		unlockButton.hideButton();
	}
	public virtual void Main()
	{
	}
}
