/*
 * Drives one scene's lifecycle. Awake wires up the camera, scene light, settings, shooter and
 * optional scene ray casting. OnResourceLoaded records which sub-scenes have arrived; once the set
 * that the scene type needs is present, it runs StartPostLoad and arms forceStartGame. Update then
 * rescales the cameras to the screen shape every frame and ticks StartGameReady until its
 * countdown ends, after which it runs GameUpdate, which updates blocks and routes touches. Lock
 * and unlock notifications switch touch handling on and off, and LateUpdate keeps the gun and sky
 * camera following the main camera.
 */
using UnityEngine;

[System.Serializable]
public class MonsterBlocks : MonoBehaviour
{
	public GamePlayState gamePlayState = GamePlayState.INTRO;
	
	public Transform mainCamera;
	public bool syncCameras = true;


	public RayCastManager interfaceRayCastmanager;
	BlockManager blockManager;
	LevelSettings levelSettings;
	PeaShooter peaShooter;
	SkyCamera skyCamera;

	SceneType sceneType;

	RayCastManager mainRayCastManager;
	bool useSceneRayCast;

	public GameObject fingerPop;

	/// <summary>
	/// Set only when StartGameReady finishes its countdown; until then Update skips GameUpdate and
	/// LateUpdate does nothing.
	/// </summary>
	bool GameReady;
	
	bool skyLoaded;
	bool navLoaded;
	bool uiLoaded;
	bool instructionsLoaded;

	bool forceStartGame;
	int gameStartCount;

	bool interactionEnabled =true;

	/// <summary>
	/// These are base values captured once, so Update scales from them each frame instead of
	/// compounding on the current camera values.
	/// </summary>
	float mainCamStartFov = 0;
	float skyCamStartFov = 0;
	Camera skyCam;

	/// <summary>
	/// Each notification names one finished sub-scene, and its flag stays set. Arrival order
	/// therefore does not matter, and a null or unknown name only reruns the readiness check below.
	/// </summary>
	public virtual void OnResourceLoaded(Notification notification)
	{
		if(notification.data != null)
		{
			string pName =  notification.data;
			
			if(pName == "sky")
			{
				skyLoaded = true;
			}else
			if(pName == "interface")
			{
				uiLoaded = true;
			}else
			if(pName == "instructions")
			{
				instructionsLoaded = true;
			}else
			if(pName == "nav")
			{
				navLoaded = true;
			}
		}
		
		// INTRO scenes need only the sky. NAVIGATION scenes, which set isIntro, need sky,
		// interface and nav, and every other type needs sky and interface.
		bool isNavigation = true;
		bool isIntro = false;
		
		//override loaded states
		switch(sceneType)
		{
		case SceneType.INTRO:
			EnvironmentCenter.DefaultCenter().allowMenuRotate();
			isNavigation = false;
			break;
		case SceneType.NAVIGATION:
			isIntro = true;
			break;
		case SceneType.SELECT:
			break;
		case SceneType.LEVEL:
			AndroidAdvertizingCenter.DefaultCenter().ShowAd();
			break;
		case SceneType.COMPLETION:
			EnvironmentCenter.DefaultCenter().stopMenuRotate();
			break;
		default:
			EnvironmentCenter.DefaultCenter().stopMenuRotate();
			break;

		}

		//first level open or restart when everything is loaded
		if(!isNavigation)
		{
			if(skyLoaded)
			{
				StartPostLoad();
				forceStartGame = true;
			}
			
		}else
		if(skyLoaded && uiLoaded)
		{
			if(isIntro)
			{
				if(navLoaded)
				{
					StartPostLoad();
					forceStartGame = true;
				}
			}else
			{
				StartPostLoad();
				forceStartGame = true;
			}
		}
		
	}//EO OIL

	/// <summary>
	/// With gameStartCount starting at 0, calls one to nine raise it to 9, and the tenth call
	/// passes the &gt; 8 test. Readiness and the scene-loading-complete report therefore arrive on
	/// the tenth Update after forceStartGame is set.
	/// </summary>
	public virtual void StartGameReady()
	{
		if(gameStartCount > 8)
		{
			NotificationCenter.DefaultCenter().PostNotification(gameObject, "OnStartGameReady");
			SceneNavigator.GetInstance().sceneLoadingComplete();
			
			GameReady = true;
		}else{
			
			gameStartCount++;
			
		}

	}
	
	public virtual void Awake()
	{		

		
		NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnResourceLoaded");
		
		NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnUnLockInteraction");
		NotificationCenter.DefaultCenter().AddObserver(gameObject, "OnLockInteraction");
		
		GameObject cameraGO = GameObject.Find("_MainCamera");
		if(cameraGO != null)
		{
			mainCamera = cameraGO.transform;
			mainCamStartFov = cameraGO.camera.fieldOfView;
		}
		
		blockManager = GetComponent(typeof(BlockManager)) as BlockManager;
		
		GameObject levelGO= GameObject.Find("_Settings");
		
		// A scene without _Settings gets a new LevelSettings with its field defaults, so sceneType
		// is LEVEL and levelWorld is 1.
		if(levelGO == null)
		{
			levelGO = new GameObject("_Settings");
			levelSettings = levelGO.AddComponent("LevelSettings") as LevelSettings;
		}else{
			
			levelSettings = levelGO.GetComponent(typeof(LevelSettings)) as LevelSettings;
		}
		
		//gather settings
		sceneType = levelSettings.sceneType;
		

		//add cameras to render
		if(sceneType != SceneType.LEVEL && cameraGO != null)
		{
			ScreenSplitter.GetInstance().addCamera(cameraGO.camera);
		}			
		
		int levelWorld = levelSettings.levelWorld;
		
		GameObject lightGo = GameObject.Find ("Point light");
		
		Light mainLight1 = lightGo.GetComponent(typeof(Light)) as Light;
		
		if(mainLight1 != null)
		{
			// Each listed world number applies a fixed light setup, and any other value leaves the
			// light as it was authored.
			switch(levelWorld)
			{
			case 1:
				
				mainLight1.type = LightType.Point;
				mainLight1.color = new Color(.9019608f,.9372549f,1,1);
				mainLight1.intensity = 2;
				mainLight1.range = 70;
				
				break;
			case 2:
				
				mainLight1.type = LightType.Point;
				mainLight1.color = new Color(.011764706f,.627451f,.03137255f,1);
				mainLight1.intensity = 2;
				mainLight1.range = 70;
				
				break;
			case 3:
				
				mainLight1.type = LightType.Point;
				mainLight1.color = new Color(.019607844f,.21960784f,.61960787f,1);
				mainLight1.intensity = 8;
				mainLight1.range = 70;	
				
				break;  
			case 4:
				
				mainLight1.type = LightType.Directional;
				mainLight1.color = new Color(.7921569f,.4f,.5886076f,1);
				// Parenting the light to the camera makes it turn with the view.
				mainLight1.transform.parent = mainCamera;
				mainLight1.intensity = 1;
				mainLight1.range = 70;	
				
				break; 
			case 10://instructions
				mainLight1.type = LightType.Directional;
				
				break;    
			}//eo switch levelWorld
			
		}//eo if MainLight1
		
		
		GameObject peaShooterGO = GameObject.Find("_LevelShooter");
		
		if(peaShooterGO == null)
		{
			peaShooterGO = new GameObject("_LevelShooter");
			peaShooter = peaShooterGO.AddComponent("PeaShooter") as PeaShooter;
		}else{
			
			peaShooter = peaShooterGO.GetComponent(typeof(PeaShooter)) as PeaShooter;
		}
		
		
		if(mainCamera !=null)
		{
			blockManager.gunLocation = mainCamera.position;
			
			if(fingerPop != null)
			peaShooter.setFingerPop(fingerPop);
			
			// When enabled, scene touches get a second ray caster on the camera object, and
			// GameUpdate runs it after the interface ray caster.
			if(levelSettings.useMainSceneRayCast)
			{
				
				mainRayCastManager = cameraGO.AddComponent("RayCastManager") as RayCastManager;
				
				mainRayCastManager.layerMask =1;//only main layer
				
				useSceneRayCast = true;
			}
		}

	}//EO Awake

	/// <summary>
	/// Assigns interfaceRayCastmanager and skyCamera, which GameUpdate and LateUpdate rely on after
	/// GameReady. An existing InterfaceCamera supplies its own RayCastManager, otherwise one is
	/// added to a new object, and the background camera's orthographic size becomes the sky scaling
	/// base.
	/// </summary>
	public virtual void StartPostLoad()
	{
		
		GameObject interfaceCameraGO = GameObject.Find("InterfaceCamera");
		
		if(interfaceCameraGO == null)
		{
			
			interfaceCameraGO = new GameObject("InterfaceCamera");
			
			interfaceRayCastmanager = interfaceCameraGO.AddComponent("RayCastManager") as RayCastManager;
			
		}else{
			
			interfaceRayCastmanager = interfaceCameraGO.GetComponent(typeof(RayCastManager)) as RayCastManager;

			
		}
		
		interfaceRayCastmanager.layerMask = 5120;
		ScreenSplitter.GetInstance().addCamera(interfaceCameraGO.camera);
		
		GameObject inbetweenCameraGO = GameObject.Find("inbetweenCamera");
		
		if(inbetweenCameraGO)
		{
			ScreenSplitter.GetInstance().addCamera(inbetweenCameraGO.camera);
		}
		
		GameObject levelSkyTube = GameObject.Find("_GameSkyTube");
		
		if(levelSkyTube == null)
		{
			levelSkyTube = new GameObject("_GameSkyTube");
			skyCamera = levelSkyTube.AddComponent(typeof(SkyCamera)) as SkyCamera;
		}else{
			
			skyCamera = levelSkyTube.GetComponentInChildren(typeof(SkyCamera)) as SkyCamera;
		}
		
		skyCamera.setMainCamera(mainCamera);
		
		GameObject backgroundCameraGO = GameObject.Find("BackgroundCamera");
		if(backgroundCameraGO!=null)
		{
			skyCamStartFov = backgroundCameraGO.camera.orthographicSize;
			skyCam= backgroundCameraGO.camera;
		}
		
		blockManager.showStars ();
		AndroidAdvertizingCenter.DefaultCenter().UpdateScreenSplitter();
	}

	//hydrate items after loading if needed	
	public virtual void Update()
	{
		EnvironmentCenter.DefaultCenter().checkOrientateDevice();
		// fovMod compares a 4:6 reference with the screen's width over height. At 768 by 1024 the
		// ratio is 0.75, so fovMod is about 0.889 and both cameras use it. At 1024 by 768 fovMod
		// is 0.5, so the main camera clamps to 0.87 and the sky camera to 0.6.
		float inverseResize = ((Screen.width*1.0f)/(1.00f*Screen.height));
		float backRatio = (4/6f);
		float fovMod = (backRatio/inverseResize);
		if(mainCamera != null)
			mainCamera.camera.fieldOfView = mainCamStartFov * ((fovMod <= 1.15f)?((fovMod >= .87f)?fovMod:.87f):1.15f);

		
		if(skyCam != null)
			skyCam.orthographicSize = skyCamStartFov * ((fovMod <= 1f)?((fovMod >= .6f)?fovMod:.6f):1f);

			
		
		if(GameReady)
			GameUpdate();
		else
		if(forceStartGame)
		{
			StartGameReady();
		}
			
	}//eo update
	

	/// <summary>
	/// Touches pass first through the interface ray caster and then through the optional scene ray
	/// caster, and each returns the touches it left unused. The shooter receives only what remains.
	/// Shooting is off on completed levels and in intro scenes, while blocks update even when
	/// interaction is locked.
	/// </summary>
	public virtual void GameUpdate()
	{
		bool collectInput = true;
		bool mainCollidersInput = true;
		bool peaShooterInput = true;
		
		if(blockManager.levelComplete)
		{
			peaShooterInput = false;
		}
		
		if(sceneType == SceneType.INTRO)
		{
			peaShooterInput = false;
		}
		
		if(collectInput)
		{
			blockManager.updateBlocks();
		}

		if(interactionEnabled)
		{
			//inmost touches	
			ProxyTouch[] topTouches  = ProxyTouchManager.DefaultManager().touches();

			//interface raycasts and clear out touches
			if(mainCollidersInput)
			topTouches = interfaceRayCastmanager.updateTouch (topTouches);
			
			
			//main scene raycasts and clear out touches that have hit
			if(useSceneRayCast)
			topTouches = mainRayCastManager.updateTouch (topTouches);		
			
			
			//look for remaining touches to shoot at
			if(peaShooterInput && topTouches.Length > 0 )
			peaShooter.updateShooter (topTouches);
			
			// Escape steps back along LevelSelector, LevelSetNavigation and FirstScreenMainGame,
			// and any other scene returns to LevelSelector. On FirstScreenMainGame level stays
			// empty, so nothing loads.
			if(Application.platform == RuntimePlatform.Android)
			{
				if (Input.GetKey(KeyCode.Escape)) 
				{
					string level = string.Empty;
					switch(Application.loadedLevelName)
					{					
					case "FirstScreenMainGame":
						break;
					case "LevelSetNavigation":
						level = "FirstScreenMainGame";
						break;
					case "LevelSelector":
						level = "LevelSetNavigation";
						break;
						
					default:
						level = "LevelSelector";
						break;
					}
					
					if(level != string.Empty)
						SceneNavigator.GetInstance().loadScene (level);
				}

			}
		}
		
	}//eo gameHeluper

	public virtual void  OnLockInteraction()
	{
		interactionEnabled = false;
	}
	
	public virtual void  OnUnLockInteraction()
	{
		interactionEnabled = true;
	}
	
	public virtual void checkShakeRestart()
	{
		// Input.acceleration is measured in g, so a shake stronger than 2.5 g reloads the current
		// scene.
		if(Input.acceleration.magnitude > 2.5f )
		{
			//restart race level
			string levelName = Application.loadedLevelName;
			SceneNavigator.GetInstance().loadScene (levelName);
		}
	}
	
	/// <summary>
	/// Runs after Update, so the gun follows where the camera ended up this frame. skyCamera is
	/// assigned by then, because GameReady only follows forceStartGame, which is set right after
	/// StartPostLoad.
	/// </summary>
	public virtual void LateUpdate()
	{
		if(GameReady && mainCamera != null)
		{
			blockManager.gunLocation = mainCamera.position;
			
			skyCamera.updateSkyCamera();
		}

	}
}
