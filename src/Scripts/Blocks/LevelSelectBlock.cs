/*
 * A level-select tile: on the game-start notification it decides whether its level is locked and
 * how many stars it earned, draws the number and a star string, and picks a locked, open or
 * complete skin. A ball hit or a touch activates it and loads the level's scene. setLevelDetails
 * must run before OnStartGameReady, so that levelNumber and levelScene point at the right level.
 */
using UnityEngine;
[ System.Serializable]
public class LevelSelectBlock : BlockBase {
    // linking variables
    public Renderer onSkin;
    public Renderer offSkin;
    public Renderer lockedSkin;
    public Renderer completeSkin;
    public TextDisplay levelDisplayNumber;
    public TextDisplay levelDisplayStatus;
    // local variables
    private Renderer defaultSkin;
    private int levelNumber = 10;
    private string levelScene = "scene002";
    private string nextLevelScene = "scene001";
    private int starTotal = 3;
    private int worldId = 1;
    private int grade = 1;
    private bool activated;
    /// <summary>
    /// Holds -1 when locked, 0 when playable but unfinished, and 1 with three stars; the skin
    /// choice and every load path read it.
    /// </summary>
    private int isComplete;
    private Level level;
    private bool isOn;
    
    public override void Awake() {
        base.Awake();
        if (blockType == BLOCK.BLOCK) blockType = BLOCK.LEVELSELECT;
        // Listen for game start
        NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnStartGameReady");
    }
    
    public virtual void setLevelDetails(int levelNumber, Level level) {
        this.levelNumber = levelNumber;
        levelScene = level.name;
        this.level = level;
    }
    
    public virtual void OnStartGameReady() {
        ScoreData2 data = ScoreData2.GetInstance();
        int worldID = LevelManager.GetInstance().currentSetId;
        LevelSet curSet = LevelManager.GetInstance().GetCurrentLevelSet();
        // levelNumber is one-based while LevelManager indexes from zero, so level 1 reads index 0.
        Level curLevel = LevelManager.GetInstance().GetLevel(levelNumber - 1);
        Level prevLevel = LevelManager.GetInstance().GetPreviousLevel(levelNumber - 1);
        // An empty name stands for no previous level, which leaves the tile unlocked.
        string prevLevelName = (prevLevel != null) ? prevLevel.name : string.Empty;
        rigidbody.mass = 5;
        var levelDisplayString = string.Empty + levelNumber;
        levelDisplayNumber.DrawText(levelDisplayString);
        var previousLevelStars = 0;
        var locked = false;
        // A stored 1 under the per-world key unlocks all levels, but only star mode consults it.
        var splurgePurchase = PlayerPrefs.GetInt("zone" + worldID + "_unlockalllevels", 0) == 1;
        if (ScoreData2.GetInstance().scoreMode != ScoreMode.STARS) {
            if (prevLevelName != string.Empty) {
                previousLevelStars = data.getStarsForLevel(prevLevelName);
                // Locked only when neither this level nor the previous one has stars, it is not
                // level 1, and it was not unlocked on its own.
                locked = (((previousLevelStars == 0) && (data.getStarsForLevel(curLevel.name) == 0)) && (levelNumber != 1)) && (!data.isLevelUnlocked(curLevel));
            }
        } else if (prevLevelName != string.Empty) {
            previousLevelStars = data.getStarsForLevel(prevLevelName);
            locked = (((((previousLevelStars == 0) && (data.getStarsForLevel(curLevel.name) == 0)) && (levelNumber != 1)) && (!data.isLevelUnlocked(curLevel))) && (!splurgePurchase));
        }
        if (data.areAllLevelsUnlocked()) locked = false;
        var curLevelStars = 0;
        if (locked) {
            isComplete = - 1;
            levelDisplayStatus.DrawText("?");
        } else {
            curLevelStars = data.getStarsForLevel(curLevel.name);
            string displayStatus = ",,,";
            isComplete = 0;
            // Star mode maps 0 to 3 stars onto a three-character string, e.g. 2 stars draws ">><";
            // only 3 stars mark the level complete.
            if (ScoreData2.GetInstance().scoreMode == ScoreMode.STARS) switch (curLevelStars) {
                case 0:
                    displayStatus = ",,,";
                    isComplete = 0;
                    break;
                case 1:
                    displayStatus = "><<";
                    isComplete = 0;
                    break;
                case 2:
                    displayStatus = ">><";
                    isComplete = 0;
                    break;
                case 3:
                    isComplete = 1;
                    displayStatus = ">>>";
                    break;
            } else if (ScoreData2.GetInstance().scoreMode == ScoreMode.HARDCORE) {
                if (curLevelStars == 3) {
                    isComplete = 1;
                    displayStatus = ">";
                } else displayStatus = ",";
            }
            levelDisplayStatus.DrawText(displayStatus);
        }
        setActivationDisplay();
    }
    
    public virtual void setActivationDisplay() {
        // The locked, complete and off skins are hidden first, so only the one chosen below can
        // show.
        lockedSkin.enabled = false;
        completeSkin.enabled = false;
        offSkin.enabled = false;
        switch (isComplete) {
        case - 1:
            defaultSkin = lockedSkin;
            // Locked tiles become kinematic one second later through Rigidize, so physics stops
            // moving them.
            Invoke("Rigidize", 1);
            break;
        case 0:
            defaultSkin = offSkin;
            break;
        case 1:
            defaultSkin = completeSkin;
            break;
        }
        // Activation swaps between onSkin and the default skin, toggling both the renderer and its
        // GameObject.
        switch (activated) {
            case true:
                onSkin.enabled = true;
                onSkin.gameObject.active = true;
                defaultSkin.enabled = false;
                defaultSkin.gameObject.active = false;
                break;
            case false:
                onSkin.enabled = false;
                onSkin.gameObject.active = false;
                defaultSkin.gameObject.active = true;
                defaultSkin.enabled = true;
                break;
        }
    }
    
    public virtual void Rigidize() {
        rigidbody.isKinematic = true;
    }
    
    public override void renderDead() {
        Destroy(gameObject, 0.1f);
    }
    
    public virtual void loadMyLevel() {
        // Stores the zero-based index before the scene loads, e.g. tile 5 sets currentLevelId to
        // 4.
        LevelManager.GetInstance().currentLevelId = levelNumber - 1;
        SceneNavigator.GetInstance().loadScene(levelScene);
    }
    public override void hitByBall(ContactPoint contact) {
        var isActiveItem = true;
        // Only unlocked tiles respond, and only while the block manager's levelSelected flag is
        // not already set by another tile.
        if (isComplete >= 0 && blockManager.levelSelected != isActiveItem) {
            activated = true;
            setActivationDisplay();
            blockManager.levelSelected = true;
            Invoke("loadMyLevel", 1);
        }
        base.hitByBall(contact);
    }
    //touch specific commands 
    public virtual void setOn() {
        activated = true;
        setActivationDisplay();
    }
    
    public virtual void setOff() {
        activated = false;
        setActivationDisplay();
    }
    
    public virtual void grabThisObject(GameObject rayCastManager) {
        print("hello");
        rayCastManager.SendMessage("performPickUp", gameObject);
    }
    public virtual void onBeginTouch(InteractionObject io) {
        // A touch on an inactive tile turns it on and loads an unlocked level at once; locked
        // tiles only light up.
        if (!activated) {
            print("set him on");
            setOn();
            if (isComplete >= 0) loadMyLevel();
        }
    }
    public virtual void onMoveTouch(InteractionObject io) {
        Debug.Log("moved touch");
    }
    public virtual void onLostTouch(InteractionObject io) {
        print("lost touch");
        // Losing or cancelling the touch always switches the tile off.
        setOff();
    }
    public virtual void onStationaryTouch(InteractionObject io) {}
    public virtual void onEndTouch(InteractionObject io) {
        if (activated) {
            Debug.Log("end touch here");
            // Releasing an activated tile loads its level if unlocked, otherwise turns it back
            // off.
            if (isComplete >= 0) loadMyLevel(); else setOff();
        }
    }
    public virtual void onCancelTouch(InteractionObject io) {
        setOff();
    }
}
