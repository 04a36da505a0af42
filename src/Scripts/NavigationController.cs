/*
 * Builds one zone thumbnail per level set, spaced along negative x, and tracks which zone is in
 * view. Awake creates the thumbnails and registers for notifications. When "OnStartGameReady"
 * arrives, the ThumbSlider is linked, the last viewed zone is read back from PlayerPrefs, and
 * setCurrentView is called. setCurrentView uses the navBlocks list filled during setup to enable
 * the matching zone's block and disable every other block. Zones are 0-based while thumbnails are
 * built, but views are 1-based.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class NavigationController : MonoBehaviour
{
    /// <summary>
    /// Holds one NavigationBlock per zone that has a characterBlock, in zone order; zones without a
    /// character add nothing.
    /// </summary>
    private UnityScript.Lang.Array navBlocks;
    private ThumbSlider viewController;
    public RollOverButton[] buttonsToDisable;
    public int currentZone;
    public GameObject skyMover;
    public GameObject levelSetBlock;
    public int totalZones;
    public RollOverButton moreInfoButton;
    public NavigationController()
    {
        navBlocks = new UnityScript.Lang.Array();
    }

    public virtual void Awake()
    {
        setUpNavigationBlocks();
        NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnStartGameReady");
        NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnUnlockZone");
    }

    public virtual void Start()
    {
    }

    public virtual void OnGUI()
    {
    }

    public virtual void OnUnlockZone()
    {
        Debug.Log("force set current View " + currentZone);
    }

    public virtual void setUpNavigationBlocks()
    {
        //create the zone thumbnails
        LevelManager levelManager = LevelManager.GetInstance();
        ScoreData2 scoreData = ScoreData2.GetInstance();
        int starsAchieved = scoreData.getAllStarsAchieved();
        bool isAllLevelsUnlocked = scoreData.areAllLevelsUnlocked();
        // totalZones is set here and later read as the slider maximum and the sky clamp, so this
        // setup must run before OnStartGameReady.
        totalZones = levelManager.sets.length;
        for (int zone = 0; zone < totalZones; zone++)
        {
            LevelSet thisLevelSet = (LevelSet) levelManager.sets[zone];
            // Zone n's block is placed at x = -16n; for example, zone 2 sits at x -32.
            GameObject newThumbnail = (GameObject) Instantiate(levelSetBlock, new Vector3(((0 - zone) * 16), 0, 0), Quaternion.identity);
            // set the description of this zone
            ZoneDescription desclayer = (ZoneDescription) newThumbnail.GetComponentInChildren(typeof(ZoneDescription));
            int dzone = zone;
            int dstars = thisLevelSet.starsToUnlock;
            int dcost = thisLevelSet.tokensCost;
            int dstarsAchieved = scoreData.getZoneStarsAchieved(dzone);
            int dstarsTotal = scoreData.getZoneStarsTotal(dzone);
            desclayer.setZoneDetails(dzone, dstars, dcost, dstarsAchieved, dstarsTotal);
            if(thisLevelSet.characterBlock != null){ //add character
                GameObject chargraphic = (GameObject) Instantiate(thisLevelSet.characterBlock);
                // A starsToUnlock of -1 marks a coming-soon zone, and its character is made
                // kinematic so physics does not move it.
                if(dstars == -1){
                    chargraphic.rigidbody.isKinematic =true;
                }
                // The character is shifted by the same -16 per zone so it lines up with its block.
                chargraphic.transform.position = new Vector3(chargraphic.transform.position.x-(zone*16),chargraphic.transform.position.y,chargraphic.transform.position.z);
                NavigationBlock twk = (NavigationBlock) chargraphic.AddComponent(typeof(NavigationBlock));
                // targetDestination is 1-based, so zone 0's block answers to view 1.
                twk.targetDestination = zone + 1;
                navBlocks.Add(twk);
                // Linking the block lets the description's checkStatus lock or unlock it.
                desclayer.navBlockScript = twk;
            }
            if (dstars == -1) { // this is the zone coming soon
                desclayer.setComingSoon();
            } else {
                desclayer.checkStatus();
            }
        }
    }

    public virtual void OnStartGameReady()
    {
        Debug.Log("NavigationController.OnStartGameReady");
        TapjoyManager.GetInstance();
        TapjoyManager.GetInstance().setUserId(CurrencyManager.GetInstance().GetUserId());
        // The slider is found by name only while no slider is cached, and the result is kept for
        // later calls.
        if (viewController == null) {
            GameObject sliderObject = GameObject.Find("ThumbSliderObject");
            if (sliderObject != null) viewController = sliderObject.GetComponent(typeof(ThumbSlider)) as ThumbSlider;
        }
        viewController.setNavigationControl(gameObject);
        // Slider items run from 0 to totalZones - 1.
        viewController.slideItemMax = totalZones - 1; 
        // When nothing has been stored yet, the view defaults to 1, the first zone.
        int lastViewZone = PlayerPrefs.GetInt("lastViewZone", 1);
        viewController.forceSlideX(lastViewZone);
        setCurrentView(lastViewZone);
    }

    public virtual void setCurrentView(int zone)
    {
        currentZone = zone;
        if (skyMover != null) {
            int cZone = zone;
            // The clamp to 1..totalZones applies only to the sky; currentZone and the saved value
            // keep the zone as passed in.
            cZone = cZone <= totalZones ? cZone : totalZones;
            cZone = cZone >= 1 ? cZone : 1;
            // Each zone lowers the sky by 70 units. For example, with 4 zones, view 6 clamps to 4
            // and gives y = -210, while view 1 gives y = 0.
            float mv = (0 - (cZone - 1)) * 70;
            Vector3 tmpPos = skyMover.transform.position;
            tmpPos.y = mv;
            skyMover.transform.position = tmpPos;
        }
        PlayerPrefs.SetInt("lastViewZone", zone);
        int len = navBlocks.length;
        // Only blocks whose targetDestination equals the zone are enabled, and if none matches,
        // all blocks are disabled.
        for (int i = 0; i < len; i++)
        {
            NavigationBlock navblock = (NavigationBlock) navBlocks[i];
            if (zone == navblock.targetDestination) {
                navblock.enable();
            } else
            {
                navblock.disable();
            }
        }
    }
    
    public virtual void Main()
    {
    }
}
