using System;
using UnityEngine;
/**
 * MainPersistent preloads the main scene. This prevents a large about of delay between loads.
 */ 
[Serializable]
public class MainPersistent : MonoBehaviour
{

	// This is misleading. The purpose of this var is to determine if the ball should be used or if gc (gravity gun) should be used
	public static bool usingGC = false;
	public string destination;
	public string rateId;
	public MainPersistent(){
		destination = string.Empty;
		rateId = "YOUR_APP_STORE_ID";
	}
	
	/// <summary>
	/// Start calls this through Invoke by its string name, so renaming it silently stops the load
	/// to the main scene.
	/// </summary>
	public virtual void goMain ()
	{
		SceneNavigator.GetInstance().loadScene(destination);
	}
	public virtual void Start ()
	{
		// Keep main alive
		DontDestroyOnLoad(this);
		
		
		
		// Check antialiasing
		int aa = QualityController.DefaultController().getAntialiasing();
		// Zero or negative antialiasing both fall back to the Fast level with anisotropic
		// filtering off.
		if(aa <= 0){
			QualitySettings.currentLevel = QualityLevel.Fast;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
		}else{
			QualitySettings.currentLevel = QualityLevel.Good;
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.ForceEnable;
		}
		
		/*
		invokes loadLevel (Main) after Preload scene starts. Most of the preloading of main happens here. 
		*/
		Invoke( "goMain", 0.1f) ;
		
		// Set up default environment
		// When editing a level, you can find and store more environment info 
		// this info is used to populat the world when setupEnvironment is called
		EnvironmentCenter.DefaultCenter().setUpEnvironment();
		
		// Do OpenFeint setup here because it seems to get destroyed from main menu. So it dies when main is created and trying to load highscores.
		OpenFeintManager.Instance.Init("A Monster Ate My Homework","YOUR_OPENFEINT_PRODUCT_KEY","YOUR_OPENFEINT_PRODUCT_SECRET","YOUR_OPENFEINT_APP_ID", Screen.orientation == ScreenOrientation.Portrait ? 1:0);
		
		
		// Here we are checking if first run actions should be enabled
		// This will either happen at the very first launch, or after the user's first game finish
		int maxStar = ScoreData2.GetInstance().getAllStarsAchieved();
		int checkActionsEnabled = PlayerPrefs.GetInt("checkActionsEnabled",0);
		// The check-done flag makes this decision once per install; later launches keep the stored
		// areActionsEnabled even after stars are earned.
		if(checkActionsEnabled == 0){
			// I.E the code hasn't run yet
			if(maxStar==0)PlayerPrefs.SetInt("areActionsEnabled",1);
			else PlayerPrefs.SetInt("areActionsEnabled",0);
			PlayerPrefs.SetInt("checkActionsEnabled",1);
			
		}
		
		// The returned instance is discarded; only the call's side effects matter.
		AndroidPurchaseManager.GetInstance();
		
		
	}
	
}
