/*
 * Sets up the ray-cast managers for the scene and, after a short frame delay, feeds each frame's
 * touches through them. Awake finds or creates the interface manager and, when useSceneRayCast is
 * set and a main camera exists, adds a scene manager. It then sets forceStartGame, so Update
 * counts frames in StartGameReady until OnStartGameReady is posted and GameReady is set. From then
 * on GameUpdate passes the touches through the interface manager and then the scene manager, each
 * taking the previous one's output.
 */
using UnityEngine;
[System.Serializable]
 public class InteractiveScene : MonoBehaviour {
	public Transform mainCamera;
	public bool syncCameras = true;
	public RayCastManager interfaceRayCastmanager;
	public RayCastManager mainRayCastManager;
	public bool useSceneRayCast ;
	private bool GameReady;
	private bool forceStartGame;
	private int gameStartCount;
	private int framewait = 1;
	public virtual void OnResourceLoaded (Notification notification){
		StartPostLoad();
		forceStartGame = true;
		//loading complete
	}
	public virtual void StartGameReady (){
		// With framewait 1, gameStartCount goes 0, 1, 2, so the notification is posted on the
		// third call.
		if(gameStartCount > framewait){
			Debug.Log("start everything");
			NotificationCenter.DefaultCenter().PostNotification(gameObject,"OnStartGameReady");
			GameReady = true;
		}else{
			gameStartCount ++;
		}
	}
	public virtual void Awake (){
		var externalCameraGO = GameObject.Find("_MainCamera");
		if(externalCameraGO != null){mainCamera = externalCameraGO.transform;}
		if(mainCamera != null && useSceneRayCast){
			mainRayCastManager = mainCamera.gameObject.AddComponent(typeof(RayCastManager)) as RayCastManager;
			// Mask 1 limits the scene manager's ray casts to layer 0.
			mainRayCastManager.layerMask = 1;
			useSceneRayCast = true;
		}
		StartPostLoad();
		forceStartGame = true;
	}
	public virtual void StartPostLoad (){
		var ic = GameObject.Find("InterfaceCamera");
		// A newly made InterfaceCamera object gets a fresh manager; an existing one must already
		// carry a RayCastManager.
		if(ic == null){
			ic = new GameObject("InterfaceCamera");
			interfaceRayCastmanager = ic.AddComponent(typeof(RayCastManager)) as RayCastManager;
		}else{
			interfaceRayCastmanager = ic.GetComponent(typeof(RayCastManager)) as RayCastManager;
		}
		interfaceRayCastmanager.layerMask = 5120;
	}
	public virtual void Update (){
		if(GameReady){
			GameUpdate();
		}else if(forceStartGame){
			StartGameReady();
		}
	}
	public virtual void GameUpdate (){

		bool useInterfaceRayCast = true;
		var pTouches = ProxyTouchManager.DefaultManager().touches();
		if(useInterfaceRayCast){pTouches = interfaceRayCastmanager.updateTouch(pTouches);}
		if(useSceneRayCast){pTouches = mainRayCastManager.updateTouch(pTouches);}
	}
	public virtual void FixedUpdate (){
	}
	public virtual void LateUpdate (){
	}
public InteractiveScene() {
	syncCameras = true;
	framewait = 1;
}
public virtual void Main() {
}
}
