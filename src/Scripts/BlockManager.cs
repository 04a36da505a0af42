/// <summary>
/// Tracks every block a level registers, counts monster and homework deaths, and decides when the
/// level is won or lost. Blocks arrive through collectBlock, and monsterDied and homeWorkDied
/// update the counters. updateBlocks then runs the per-block updates and, once checkForWin is set
/// and every block is asleep, calls finishScore followed by winLevel or endGameLose.
/// OnStartGameReady must run before homework deaths or a win, because it finds the camera, the
/// score board and the lose text, and loads starTotal and the starting star total. Star strings
/// come from getHomeWorkString and are drawn on starText, which checkStarText finds or creates on
/// demand.
/// </summary>
[System.Serializable]
public class BlockManager : UnityEngine.MonoBehaviour {
    public TextDisplay starText;
    public GameScoreBoard scoreBoard;
    
    /// <summary>
    /// Every block passed to collectBlock; updateBlocks drops dead or null entries from it, and
    /// createExplosion walks it.
    /// </summary>
    private HashArray blocks= new HashArray();
    /// <summary>
    /// Monster blocks only, kept so isolateMonsters can show them; entries are removed only in
    /// isolateMonsters.
    /// </summary>
    private HashArray monsters = new HashArray();
    private HashArray homeWork = new HashArray();
    
    /// <summary>
    /// Counters read by monsterDied, finishScore, hwDisplay and getHomeWorkString; none of them is
    /// reset in this class once the level starts.
    /// </summary>
    private int killedMonsters = 0;
    private int killedHomeWork= 0;
    private int targetMonsters= 0;
    
    public UnityEngine.Vector3 gunLocation = new UnityEngine.Vector3 (0, 0, 0);
    
    public int totalHomework = 0;
    public bool levelSelected = false;
    public bool levelComplete = false;
    
    /// <summary>
    /// Stars a level can award; the default of 3 is replaced in OnStartGameReady, and finishScore
    /// subtracts one star for each homework block lost.
    /// </summary>
    private int starTotal = 3;
    
    public UnityEngine.GameObject hitSounds;
    public UnityEngine.GameObject voiceSounds;
    public UnityEngine.GameObject chirpSounds;
    
    /// <summary>
    /// Set by monsterDied once all target monsters are dead; updateBlocks then waits for the blocks
    /// to settle before ending the level.
    /// </summary>
    private bool checkForWin = false;
    /// <summary>
    /// Time of the latest monster death that met the target; the 0.8 s delay and the forced-sleep
    /// timeout in updateBlocks are both measured from it.
    /// </summary>
    private float checkForWinTime = 0f;
    
    private int currentZone= 1;
    /// <summary>
    /// Star total captured in OnStartGameReady, so winLevel can compare the new total with the
    /// total before this level.
    /// </summary>
    private int startTotalStars;
    private UnityEngine.Camera viewCamera;
    
    private int levelSetStars= 0;
    
    public UnityEngine.GameObject homeWorkStar;
    
    public UnityEngine.GameObject loseTextDisplay;
    
    /// <summary>
    /// Copied from LevelSettings; when true, updateBlocks waits 20 s instead of 8 s before treating
    /// the blocks as asleep.
    /// </summary>
    public bool forceCheckSleepMovement= true;
    
    /// <summary>
    /// Set by finishScore or submitShots when this run beats the saved stars or shot count, then
    /// passed to the score board.
    /// </summary>
    private bool betterStars = false;
    
    public virtual void Awake()
    {
        // Registers this object for two notifications whose names match the public methods
        // OnStartGameReady and UnSleepAllBlocks below.
        NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnStartGameReady");
        NotificationCenter.DefaultCenter().AddObserver(gameObject, "UnSleepAllBlocks");
    }
    
    public virtual void UnSleepAllBlocks(){
        // Wakes every Rigidbody in the scene, not only the blocks held in the blocks list.
        foreach (UnityEngine.Rigidbody tBlock in (UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.Rigidbody)) as UnityEngine.Rigidbody[])){
            tBlock.WakeUp();
        }               
    }
    
    
    public virtual void OnStartGameReady()
    {
        // Falls back to an empty GameObject, so homeWorkDied can still tween loseTextDisplay even
        // when no text children exist to draw on.
        loseTextDisplay = UnityEngine.GameObject.Find("LoseTextDisplay");
        if (loseTextDisplay == null)
        {
            loseTextDisplay= new UnityEngine.GameObject("LoseTextDisplay");
        }
     
        UnityEngine.GameObject tMainCamera = UnityEngine.GameObject.Find("_MainCamera");
        // homeWorkDied reads viewCamera to turn world positions into viewport positions, so
        // "_MainCamera" must exist when this runs.
        viewCamera = ((UnityEngine.Camera)tMainCamera.GetComponent(typeof(UnityEngine.Camera)));
        
        // A score board assigned in the inspector takes priority; otherwise the one on
        // "GameOverBookDisplay" is used, and winLevel and endGameLose skip the board when both are
        // absent.
        if (scoreBoard == null)
        {
            UnityEngine.GameObject o = UnityEngine.GameObject.Find("GameOverBookDisplay");
            if (o != null)
            {
                scoreBoard = ((GameScoreBoard)o.GetComponent(typeof(GameScoreBoard)));
            }
            else
            {
                print("WARNING : GameScoreBoard not found");
            }
            
        }
        
        
        UnityEngine.GameObject setting = UnityEngine.GameObject.Find("_Settings");
        LevelSettings s = (LevelSettings)setting.GetComponent(typeof(LevelSettings));

        // Settings come from the "_Settings" object, which must carry a LevelSettings component.
        forceCheckSleepMovement= s.forceCheckMovementForComplete;
        
        string tKeyName = "World"+s.levelWorld+"_level";
        
        currentZone= s.levelWorld;
             
        
        // Both values come from ScoreData2 at level start; starTotal drives the star maths and
        // startTotalStars is the baseline for winLevel.
        starTotal= ScoreData2.GetInstance().starsPerLevel;                   
                                                        
        startTotalStars= ScoreData2.GetInstance().getAllStarsAchieved();
    }
    
    public virtual void showFullStars(){
        UnityEngine.Debug.Log("showFullStars - starText:"+starText+", Application.loadedLevelName:"+UnityEngine.Application.loadedLevelName);
        // Only star-mode games draw anything here, and an empty homework string is not drawn at
        // all.
        if(ScoreData2.GetInstance().scoreMode == ScoreMode.STARS){
            
            checkStarText();        
            
            if(starText != null)
            {
                string s = getHomeWorkString();
                UnityEngine.Debug.Log("    displayHomeWorkText:"+s);
                if(s!= string.Empty)
                    starText.DrawText(s);
            }
        }
    }
    
    public virtual void checkStarText() {
        if (starText == null)
        {
            // The display is looked up by name first, and otherwise created from the Resources
            // prefab of the same name.
            UnityEngine.GameObject tobj = UnityEngine.GameObject.Find("_topStarDisplay");
            if (tobj == null)
            {
                
                UnityEngine.GameObject store = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("_topStarDisplay"));
                // Instantiate appends "(Clone)" to the name, so the name is reset to let a later
                // Find("_topStarDisplay") locate this copy.
                store.name= "_topStarDisplay";
                tobj = store;
            }
            starText = ((TextDisplay)tobj.GetComponent(typeof(TextDisplay)));
        }
    }
    
    public virtual void showStars() {
        if(ScoreData2.GetInstance().scoreMode == ScoreMode.STARS){
            
            checkStarText();
            
            int score= 0;
       
            if(starText != null)
            {
                UnityEngine.GameObject setting = UnityEngine.GameObject.Find("_Settings");
                LevelSettings s = (LevelSettings)setting.GetComponent(typeof(LevelSettings));
                string levelName = "World"+s.levelWorld+"_level";

                // Only LEVEL scenes draw the homework string; navigation and select scenes leave
                // starText unchanged.
                switch (s.sceneType) {
                    case SceneType.NAVIGATION:
                        break;

                    case SceneType.SELECT:
                        break;

                    case SceneType.LEVEL:
                        starText.DrawText(getHomeWorkString());
                        break;
                }
            }
        }
    }
    
    public virtual void collectBlock(BlockBase block) {
        // Every block goes into the general list; monsters and homework are also counted and kept
        // in their own lists.
        blocks.Add(block);
        
        switch (block.blockType) {
            case BLOCK.MONSTER:
                // targetMonsters is the number of monsterDied calls needed before monsterDied sets
                // checkForWin.
                targetMonsters++;
                monsters.Add(block);
                break;

            case BLOCK.HOMEWORK:
                // totalHomework sets how many symbols getHomeWorkString draws and the loss
                // threshold that hwDisplay checks in star mode.
                totalHomework++;
                string s= getHomeWorkString();
                homeWork.Add(block);
                break;                
                

            // Plain and level-select blocks fall through to LEVELSELECT and are only kept in the
            // general list.
            case BLOCK.BLOCK:

            case BLOCK.LEVELSELECT:
                break;

        }
    }
    
    public virtual void finishScore(){
        string tLevelName= LevelManager.GetInstance().GetCurrentLevel().name;        
        
        // A saved value of 0 means the level has never stored stars, and that is the only case in
        // which the action below is sent.
        int tval= UnityEngine.PlayerPrefs.GetInt(tLevelName+"_stars",0);
        // Stars earned are starTotal minus homework lost, clamped at zero; for example, starTotal
        // 3 with 1 lost gives 2, and with 4 lost gives 0.
        int tStars= ((starTotal-killedHomeWork)>=0 ? (starTotal-killedHomeWork) : 0);
       
        if(tval == 0){
            
           int idby = LevelManager.GetInstance().GetTotalLevelId();
            // Indices 1 to 85 are filled and every other slot stays null, so the action is sent
            // only when idby + 1 lands in that range.
            string[] actionidlist = new string[200];
            actionidlist[1]= "YOUR_TAPJOY_ACTION_ID_1";
            actionidlist[2]= "YOUR_TAPJOY_ACTION_ID_2";
            actionidlist[3]= "YOUR_TAPJOY_ACTION_ID_3";
            actionidlist[4]= "YOUR_TAPJOY_ACTION_ID_4";
            actionidlist[5]= "YOUR_TAPJOY_ACTION_ID_5";
            actionidlist[6]= "YOUR_TAPJOY_ACTION_ID_6";
            actionidlist[7]= "YOUR_TAPJOY_ACTION_ID_7";
            actionidlist[8]= "YOUR_TAPJOY_ACTION_ID_8";
            actionidlist[9]= "YOUR_TAPJOY_ACTION_ID_9";
            actionidlist[10]= "YOUR_TAPJOY_ACTION_ID_10";
            actionidlist[11]= "YOUR_TAPJOY_ACTION_ID_11";
            actionidlist[12]= "YOUR_TAPJOY_ACTION_ID_12";
            actionidlist[13]= "YOUR_TAPJOY_ACTION_ID_13";
            actionidlist[14]= "YOUR_TAPJOY_ACTION_ID_14";
            actionidlist[15]= "YOUR_TAPJOY_ACTION_ID_15";
            actionidlist[16]= "YOUR_TAPJOY_ACTION_ID_16";
            actionidlist[17]= "YOUR_TAPJOY_ACTION_ID_17";
            actionidlist[18]= "YOUR_TAPJOY_ACTION_ID_18";
            actionidlist[19]= "YOUR_TAPJOY_ACTION_ID_19";
            actionidlist[20]= "YOUR_TAPJOY_ACTION_ID_20";
            actionidlist[21]= "YOUR_TAPJOY_ACTION_ID_21";
            actionidlist[22]= "YOUR_TAPJOY_ACTION_ID_22";
            actionidlist[23]= "YOUR_TAPJOY_ACTION_ID_23";
            actionidlist[24]= "YOUR_TAPJOY_ACTION_ID_24";
            actionidlist[25]= "YOUR_TAPJOY_ACTION_ID_25";
            actionidlist[26]= "YOUR_TAPJOY_ACTION_ID_26";
            actionidlist[27]= "YOUR_TAPJOY_ACTION_ID_27";
            actionidlist[28]= "YOUR_TAPJOY_ACTION_ID_28";
            actionidlist[29]= "YOUR_TAPJOY_ACTION_ID_29";
            actionidlist[30]= "YOUR_TAPJOY_ACTION_ID_30";
            actionidlist[31]= "YOUR_TAPJOY_ACTION_ID_31";
            actionidlist[32]= "YOUR_TAPJOY_ACTION_ID_32";
            actionidlist[33]= "YOUR_TAPJOY_ACTION_ID_33";
            actionidlist[34]= "YOUR_TAPJOY_ACTION_ID_34";
            actionidlist[35]= "YOUR_TAPJOY_ACTION_ID_35";
            actionidlist[36]= "YOUR_TAPJOY_ACTION_ID_36";
            actionidlist[37]= "YOUR_TAPJOY_ACTION_ID_37";
            actionidlist[38]= "YOUR_TAPJOY_ACTION_ID_38";
            actionidlist[39]= "YOUR_TAPJOY_ACTION_ID_39";
            actionidlist[40]= "YOUR_TAPJOY_ACTION_ID_40";
            actionidlist[41]= "YOUR_TAPJOY_ACTION_ID_41";
            actionidlist[42]= "YOUR_TAPJOY_ACTION_ID_42";
            actionidlist[43]= "YOUR_TAPJOY_ACTION_ID_43";
            actionidlist[44]= "YOUR_TAPJOY_ACTION_ID_44";
            actionidlist[45]= "YOUR_TAPJOY_ACTION_ID_45";
            actionidlist[46]= "YOUR_TAPJOY_ACTION_ID_46";
            actionidlist[47]= "YOUR_TAPJOY_ACTION_ID_47";
            actionidlist[48]= "YOUR_TAPJOY_ACTION_ID_48";
            actionidlist[49]= "YOUR_TAPJOY_ACTION_ID_49";
            actionidlist[50]= "YOUR_TAPJOY_ACTION_ID_50";
            actionidlist[51]= "YOUR_TAPJOY_ACTION_ID_51";
            actionidlist[52]= "YOUR_TAPJOY_ACTION_ID_52";
            actionidlist[53]= "YOUR_TAPJOY_ACTION_ID_53";
            actionidlist[54]= "YOUR_TAPJOY_ACTION_ID_54";
            actionidlist[55]= "YOUR_TAPJOY_ACTION_ID_55";
            actionidlist[56]= "YOUR_TAPJOY_ACTION_ID_56";
            actionidlist[57]= "YOUR_TAPJOY_ACTION_ID_57";
            actionidlist[58]= "YOUR_TAPJOY_ACTION_ID_58";
            actionidlist[59]= "YOUR_TAPJOY_ACTION_ID_59";
            actionidlist[60]= "YOUR_TAPJOY_ACTION_ID_60";
            actionidlist[61]= "YOUR_TAPJOY_ACTION_ID_61";
            actionidlist[62]= "YOUR_TAPJOY_ACTION_ID_62";
            actionidlist[63]= "YOUR_TAPJOY_ACTION_ID_63";
            actionidlist[64]= "YOUR_TAPJOY_ACTION_ID_64";
            actionidlist[65]= "YOUR_TAPJOY_ACTION_ID_65";
            actionidlist[66]= "YOUR_TAPJOY_ACTION_ID_66";
            actionidlist[67]= "YOUR_TAPJOY_ACTION_ID_67";
            actionidlist[68]= "YOUR_TAPJOY_ACTION_ID_68";
            actionidlist[69]= "YOUR_TAPJOY_ACTION_ID_69";
            actionidlist[70]= "YOUR_TAPJOY_ACTION_ID_70";
            actionidlist[71]= "YOUR_TAPJOY_ACTION_ID_71";
            actionidlist[72]= "YOUR_TAPJOY_ACTION_ID_72";
            actionidlist[73]= "YOUR_TAPJOY_ACTION_ID_73";
            actionidlist[74]= "YOUR_TAPJOY_ACTION_ID_74";
            actionidlist[75]= "YOUR_TAPJOY_ACTION_ID_75";
            actionidlist[76]= "YOUR_TAPJOY_ACTION_ID_76";
            actionidlist[77]= "YOUR_TAPJOY_ACTION_ID_77";
            actionidlist[78]= "YOUR_TAPJOY_ACTION_ID_78";
            actionidlist[79]= "YOUR_TAPJOY_ACTION_ID_79";
            actionidlist[80]= "YOUR_TAPJOY_ACTION_ID_80";
            actionidlist[81]= "YOUR_TAPJOY_ACTION_ID_81";
            actionidlist[82]= "YOUR_TAPJOY_ACTION_ID_82";
            actionidlist[83]= "YOUR_TAPJOY_ACTION_ID_83";
            actionidlist[84]= "YOUR_TAPJOY_ACTION_ID_84";
            actionidlist[85]= "YOUR_TAPJOY_ACTION_ID_85";
            
            // The TapjoyManager call is made only when the "areActionsEnabled" pref equals 1 and a
            // slot exists for the next level id.
            if(UnityEngine.PlayerPrefs.GetInt("areActionsEnabled",0) == 1 && actionidlist[(idby+1)] != null){
                TapjoyManager.GetInstance().tapjoyConnectInstance.Call("actionComplete", actionidlist[(idby+1)]);
            }
            
        }

        // Only an improvement is saved; for example, a saved 2 with a new 3 stores 3 and sets
        // betterStars, while a new 1 leaves the saved 2 in place.
        if(tStars > tval){
            betterStars= true;
            UnityEngine.PlayerPrefs.SetInt(tLevelName+"_stars",tStars);
        }
    }
    
    public virtual void monsterDied(){
        killedMonsters= killedMonsters+1;
        
        // Using >= means extra monster deaths past the target still reach this branch and push
        // checkForWinTime later.
        if(killedMonsters>= targetMonsters)
        {        
            checkForWinTime= UnityEngine.Time.time;
            // Same clamped star count as finishScore; once every star is gone, the win check is
            // not started here.
            int starsGot = ((starTotal - killedHomeWork) >= 0 ? (starTotal - killedHomeWork) : 0);
            // The flag is set at most once per check; the timestamp above is still refreshed on
            // every qualifying death.
            if(starsGot > 0 && !levelComplete && !checkForWin)
                checkForWin = true;
        }
    }

    
    public virtual void homeWorkDied(UnityEngine.Vector3 pos){
        killedHomeWork = killedHomeWork + 1;                                        
            
        if(ScoreData2.GetInstance().scoreMode == ScoreMode.STARS){

            // Spawns the lost-star effect rotated 90 degrees about the x axis; its position is set
            // below through initialize.
            UnityEngine.GameObject starObject = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(homeWorkStar, new UnityEngine.Vector3(0,0,0), UnityEngine.Quaternion.AngleAxis(90, new UnityEngine.Vector3(1,0,0)));
            BadStarDisplay tStarDiplay= ((BadStarDisplay)starObject.GetComponent(typeof(BadStarDisplay)));
            UnityEngine.Vector3 tMapScreenPos = viewCamera.WorldToViewportPoint(pos);
        
            if(tStarDiplay != null)
            {
                
                // Each of the first three losses sends the star to its own slot, from x 4.17 for
                // the first to -4.8 for the third; a fourth or later loss sets no target.
                switch (killedHomeWork) {
                    case 3:
                        tStarDiplay.targetLoc = new UnityEngine.Vector3(-4.8f, 45, 134);
                        break;

                    case 2:
                        tStarDiplay.targetLoc = new UnityEngine.Vector3(-0.26f, 45, 134);
                        break;

                    case 1:
                        tStarDiplay.targetLoc = new UnityEngine.Vector3(4.17f, 45, 134);
                        break;
                }

                // Viewport coordinates run from 0 to 1, so subtracting 0.5 centres them and
                // multiplying by 70 scales them; for example, x 0.75 becomes 17.5 and the centre
                // becomes 0, and z matches the target depth of 134.
                tStarDiplay.initialize(new UnityEngine.Vector3((tMapScreenPos.x-0.5f)*70,(tMapScreenPos.y-0.5f)*70, 134));

            }
        
        
            if(loseTextDisplay != null){
            
                // Passing true includes inactive children, so a hidden "starloss" text still
                // receives the new count.
                object[] textArray = loseTextDisplay.GetComponentsInChildren(typeof(TextDisplay), true);
                foreach (TextDisplay subObject in textArray)
                {
                    if(subObject.gameObject.name == "starloss"){
                        subObject.DrawText("="+killedHomeWork+"<");
                    }
                }
            
                // Cancelling the pending wipe first means a second loss within 2 s restarts the
                // timer, so an earlier wipe cannot hide the new message early.
                CancelInvoke("wipeLoseTextDisplay");
                // Snaps the text to y 14 before bouncing it down to y 8 over 0.8 s;
                // wipeLoseTextDisplay later moves it back up to 14.
                loseTextDisplay.transform.position =new UnityEngine.Vector3(loseTextDisplay.transform.position.x, 14f, loseTextDisplay.transform.position.z);
                iTween.MoveTo(loseTextDisplay, new Boo.Lang.Hash{
                    {"time", 0.8f},
                    {"y", 8},
                    {"easeType", "bounce"}});        

                Invoke("wipeLoseTextDisplay",2);            
            }
        }            
        
        // hwDisplay runs in every score mode, after the star effects, so the loss check also
        // happens in hardcore mode.
        hwDisplay();
    }

    public virtual void wipeLoseTextDisplay() {
        iTween.MoveTo(loseTextDisplay, new Boo.Lang.Hash{
            {"time", 0.8f},
            {"y", 14},
            {"easeType", "easeInBack"}});
    }

    public virtual void hwDisplay(){
        string tdisplay= getHomeWorkString();
        
            
        if(ScoreData2.GetInstance().scoreMode == ScoreMode.STARS)
            starText.DrawText(tdisplay);
                
        switch (ScoreData2.GetInstance().scoreMode) {
            case ScoreMode.STARS:
                // Star mode ends the level once every homework block is lost; for example, 3 of 3
                // lost triggers the loss, while 2 of 3 does not.
                if (killedHomeWork >= totalHomework && !levelComplete)
                    endGameLose();
                break;

            case ScoreMode.HARDCORE:
                // Hardcore mode ends the level on the first homework loss.
                if (killedHomeWork > 0 && !levelComplete)
                    endGameLose();
                break;

        }
                    
        
    }    
    
    
    public virtual void winLevel(){        
        UnityEngine.Debug.Log("winLevel");
        // Without a score board none of the results, unlocks or achievements below run, but
        // levelComplete is still set at the end.
        if(scoreBoard != null)
        {
            string tdisplay= getHomeWorkString();
            
            // submitShots must come before the board updates, because it passes the shot counts
            // and betterStars to the board.
            submitShots();
            
            scoreBoard.setScoreString(tdisplay);
            
            scoreBoard.endLevelSuccess();
            
            int total= ScoreData2.GetInstance().getAllStarsAchieved();
            
            if(total >= 12)
                UnityEngine.PlayerPrefs.SetString("hasOver12", "yes");
            
            scoreBoard.setTotalDisplay(total+">");
            string baitId;
            int shots;
            // startTotalStars is captured before the level, so this submits whenever the total has
            // not dropped.
            if(total >= startTotalStars){
                
                baitId ="total_stars";

                shots= ScoreData2.GetInstance().getAllLevelsCompleted();
                
                OpenFeintManager.Instance.SubmitScore("753007",shots);
            }
            
            if(total >= 6)
            {
                AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.TRAINING);
            }

            
            if(ScoreData2.GetInstance().scoreMode == ScoreMode.STARS){
                switch (AchievementHandler.gamePlayType) {
                    case GamePlayType.IOS:
                        // Each zone from 1 to 4 is unlocked once the total reaches its lock limit;
                        // otherwise progress toward the next zone is reported as a percentage, for
                        // example a total of 9 against a limit of 12 reports 75.
                        int needed= ScoreData2.GetInstance().getLockLimit(1);
                        if(total>=needed){
                            ScoreData2.GetInstance().unlockZone(1);
                        }else{
                            AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_2, (100f * (total*1f)/((needed)*1f)) );
                        }
                        
                        needed= ScoreData2.GetInstance().getLockLimit(2);
                        if(total>=needed){
                            ScoreData2.GetInstance().unlockZone(2);
                        }else{
                            AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_3, (100f * (total*1f)/((needed)*1f)) );
                        }
                        
                        needed= ScoreData2.GetInstance().getLockLimit(3);
                        if(total>=needed){
                            ScoreData2.GetInstance().unlockZone(3);
                        }else{
                            AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_4, (100f * (total*1f)/((needed)*1f)) );
                        }
                        
                        needed= ScoreData2.GetInstance().getLockLimit(4);
                        if(total>=needed){
                            ScoreData2.GetInstance().unlockZone(4);
                        }else{
                            AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.UNLOCK_ZONE_5, (100f * (total*1f)/((needed)*1f)) );
                        }
                    break;
                }
            }else if(ScoreData2.GetInstance().scoreMode == ScoreMode.HARDCORE){

                // Hardcore unlocks the next zone only after the last level of the current set.
                if(LevelManager.GetInstance().IsEndOfSet())
                    ScoreData2.GetInstance().unlockZone((LevelManager.GetInstance().currentSetId+1));
            }
            
            float readingPercentage = ScoreData2.GetInstance().getZoneCompletionStatus(LevelManager.GetInstance().currentSetId);
            readingPercentage = ScoreData2.GetInstance().getZoneCompletionStatusStars(LevelManager.GetInstance().currentSetId);
            
            // Set ids are zero-based, so adding 1 picks the zone achievement; ids beyond 5 report
            // none.
            int lvlbaitid = (LevelManager.GetInstance().currentSetId+1);
            
            if(lvlbaitid == 1)
                AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_1_FULL, readingPercentage);
            else if(lvlbaitid == 2)
                AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_2_FULL, readingPercentage);
            else if(lvlbaitid == 3)
                AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_3_FULL, readingPercentage);
            else if(lvlbaitid == 4)
                AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_4_FULL, readingPercentage);
            else if(lvlbaitid == 5)
                AchievementHandler.GetInstance().reportAchievement(GCACHIEVEMENTS.COMPLETE_ZONE_5_FULL, readingPercentage);
            
            // Having every star takes priority over the all-levels scene.
            if(ScoreData2.GetInstance().getAllStarsAchieved() == ScoreData2.GetInstance().getAllStarsTotal()){
                
                UnityEngine.Application.LoadLevel("CompletedAllStars");
                
            }
            else if(ScoreData2.GetInstance().getAllZonesCompleted() && UnityEngine.PlayerPrefs.GetInt("SeenCompletedAllLevels_"+LevelManager.GetInstance().sets.length,0)==0){
                UnityEngine.Application.LoadLevel("CompletedAllLevels");
                UnityEngine.PlayerPrefs.SetInt("SeenCompletedAllLevels_"+LevelManager.GetInstance().sets.length,1);
                
            }
        }
        // Set even without a score board, so hwDisplay and updateBlocks do not try to end the
        // level again.
        levelComplete= true;
    }
    
    public virtual void submitShots(){
        UnityEngine.Debug.Log("ca;ll submit shots");
        
        PeaShooter tpea= null;
        UnityEngine.GameObject tLevelShooter = UnityEngine.GameObject.Find("_LevelShooter");
        // If no shooter exists, a fresh PeaShooter is added and its getTotalShots result is used.
        if(tLevelShooter == null)
        {
            tLevelShooter = new UnityEngine.GameObject("_LevelShooter");
            tpea = ((PeaShooter)tLevelShooter.AddComponent("PeaShooter"));
        }
        else
        {
            tpea = ((PeaShooter)tLevelShooter.GetComponent(typeof(PeaShooter)));
        }
        
        int shotsTaken= tpea.getTotalShots();
        
        
        string levelName= LevelManager.GetInstance().GetCurrentLevel().name;
        // A stored 0 means no shot count has been saved for this level yet.
        int tshotssaved= UnityEngine.PlayerPrefs.GetInt(levelName+"_shots",0);    
        
        bool zeroStars= false;
        
        // A shot count is recorded only when no homework was lost, and zeroStars carries that fact
        // to the board.
        if(killedHomeWork == 0){
            
            zeroStars = true;
            
            // A lower shot count replaces the saved one; for example, saved 7 and taken 5 stores
            // 5, while taken 9 leaves 7.
            if(tshotssaved <= 0 || tshotssaved > shotsTaken){
                // save shot count
                UnityEngine.PlayerPrefs.SetInt(levelName+"_shots",shotsTaken);            
                tshotssaved = shotsTaken;
                betterStars= true;
            }
        }
        
        // scoreBoard is used without a null check, so callers must check it first, as winLevel and
        // endGameLose both do.
        scoreBoard.setShotsTaken(shotsTaken, tshotssaved, zeroStars, betterStars);        
    }
    
    public virtual void endGameLose(){
        
        UnityEngine.Debug.Log("loselevel");
        
        string tdisplay= getHomeWorkString();
        
        if(scoreBoard != null)
        {
            submitShots();
            
            scoreBoard.setScoreString(tdisplay);
            
            scoreBoard.endLevelFailure();
            
            int total= ScoreData2.GetInstance().getAllStarsAchieved();
            scoreBoard.setTotalDisplay(total+" >");
            // levelComplete is set on both branches, so the loss path runs only once.
            levelComplete = true;
        }
        else
        {
            levelComplete = true;
        }
    }
    
    
    
    public virtual string getHomeWorkString() {
        string tdisplay= string.Empty;
        
            
        switch (ScoreData2.GetInstance().scoreMode) {
            case ScoreMode.STARS:
                // One symbol per homework block, each prepended to the string: ">" while i exceeds
                // the loss count and "<" otherwise, so losses end up on the right; for example, 3
                // total and 1 lost gives ">><".
                for(int i = 1;i<=totalHomework;i++){
                    if(i > killedHomeWork){
                        tdisplay= ">"+tdisplay;
                    }else{
                        tdisplay= "<"+tdisplay;
                    }                        
                }
                break;

            case ScoreMode.HARDCORE:
                // Hardcore shows a single ">" until the first loss, then an empty string;
                // showFullStars skips drawing that empty string.
                if(killedHomeWork == 0)
                    tdisplay= ">";
                else
                    tdisplay= string.Empty;
                break;

        }
        
        return tdisplay;
    }    
    
    
    public virtual void createExplosion(float radius, UnityEngine.Vector3 position) {
        // The count is read once and blocks is not changed here; dead blocks are skipped.
        int total = blocks.length;
        
        for(int i = 0; i<total;i++){
            BlockBase tBlock= ((BlockBase)blocks.Get(i));        
            if(!tBlock.isDead()){
                tBlock.newExplosion(radius, position);                    
            }
        }   
    }
    
    //checks all blocks for : sleeping, death
    public virtual void updateBlocks()
    {                                       
        // blockCheck stays true only if every non-null block is asleep, and dead blocks are
        // checked before they are removed.
        bool blockCheck= true;
        
        int total = blocks.length;
        
        int trackValue= 0;
        // Stays true only if every non-null block in the list is dead, including the case of an
        // empty list.
        bool homeWorkLost = true;
        
        // The loop runs once per original entry, but it reads at trackValue, which moves forward
        // only when a block is kept.
        for(int i=0; i<total;i++){
            BlockBase tBlock= ((BlockBase)blocks.Get(trackValue));
            
            if(tBlock != null)
            {
                bool tDead= tBlock.isDead();
                if(!tDead)
                    homeWorkLost= false;
                                
                if(!tBlock.isSleeping())
                {
                    blockCheck= false;
                }
                
                if(tDead)
                {
                    // A dead block leaves the list and renderDead is called once, so it is not
                    // visited again on later updates.
                    blocks.RemoveAt(trackValue);
                    tBlock.renderDead();
                }else{
                    if(tBlock.useUpdateRoutine)
                        tBlock.updateBlock();
                    
                    trackValue= trackValue+1;
                }
            }
            else
            {
                blocks.RemoveAt(trackValue);
            }
        }
        
        // The 0.8 s delay after the deciding monster death gives the physics a moment to react
        // before the sleep state is trusted.
        if(checkForWin && UnityEngine.Time.time - checkForWinTime > 0.8f){
            
            /**
             * IMPORTANT : THIS IS A CRUTCH . RB.IsSleeping() is giving false values
             * but the blocks are all obviously sleeping - solutions?
             */
            float tForceSleepTime = 8f;
            
            if(forceCheckSleepMovement)
                tForceSleepTime = 20f;
			
            // After the timeout, measured from the deciding death, the blocks count as settled
            // even if some still report that they are awake.
            if(!blockCheck && (UnityEngine.Time.time - checkForWinTime) > tForceSleepTime)
                blockCheck= true;
            
            
            if(checkForWin){
                
                if(blockCheck && !levelComplete){
                    
                    // finishScore runs before the win or loss result, so the stars are saved
                    // before the board reads them.
                    finishScore();
                    
                    checkForWin= false;
                    
                    // A loss is chosen only when no live block remains in the list at all.
                    if(homeWorkLost)
                        endGameLose();
                    else
                        winLevel();
                }
            }

        }
    }
    
    
    
    
    public virtual void isolateMonsters() {        
        // The array is sized before pruning, so a slot stays null for each entry removed below.
        UnityEngine.GameObject[] showGroup = new UnityEngine.GameObject[monsters.length];
        int trackValue= 0;
        
        for(int i=0; i<showGroup.Length;i++)
        {
            // Entries that are not BlockBase instances are removed; the index is not advanced, so
            // the next entry is read at the same position.
            if(monsters.Get(trackValue) as BlockBase == null)
            {
                monsters.RemoveAt(trackValue);
            }
            else
            {
                BlockBase tBlock = ((BlockBase)monsters.Get(trackValue));
                print("found block "+monsters.Get(trackValue));
                
                if(monsters.Get(trackValue) != null){
                    showGroup[i] = tBlock.gameObject;
                }
                else{
                    print("it was null");
                }
                
                trackValue= trackValue+1;
            }
        }
        
        
        IsolationCamera.IsolateGroup(showGroup);       
    }
    
    public virtual void isolateHomeWork() {
        // Unlike isolateMonsters, this method removes nothing, and a null entry simply leaves its
        // slot empty.
        UnityEngine.GameObject[] showGroup= new UnityEngine.GameObject[homeWork.length];
        
        for(int i=0; i<homeWork.length;i++){
            BlockBase tBlock= ((BlockBase)homeWork.Get(i));
            
            print("found hm block "+tBlock);
            
            if(tBlock != null){
                showGroup[i]= tBlock.gameObject;
            }else{
                print("it was null");
            }
        }
        
        // The groups may contain null slots when passed to IsolationCamera.IsolateGroup.
        IsolationCamera.IsolateGroup(showGroup);
    }
} //class BlockManager
