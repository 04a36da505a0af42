using System;
using System.Linq;
using UnityEngine;

/// <summary>What the scene Level1_Training1 holds, built in code as Unity would load it, and the engine's part
/// while it plays: touches, collisions reported, bodies moved.</summary>
public class LevelScene
{
	public Camera mainCamera, interfaceCamera;
	public GameObject[] monsters;
	public GameObject homework;

	/// <summary>Loads the level as the game does (Application.LoadLevel, the host building the scene) and steps
	/// frames until the game is ready to play.</summary>
	public static LevelScene Load()
	{
		LevelScene scene = null;
		Engine.LevelLoader = name => { if (name == "Level1_Training1") scene = Build(); };
		Application.LoadLevel("Level1_Training1");
		Engine.Run(1);
		return scene;
	}

	public static LevelScene Build()
	{
		LevelScene s = new LevelScene();
		LevelManager.GetInstance().currentSetId = 0;
		LevelManager.GetInstance().currentLevelId = 0;
		s.mainCamera = Make("_MainCamera", new Vector3(0, 5, -20), typeof(Camera)).camera;
		s.mainCamera.tag = "MainCamera";
		Make("Point light", new Vector3(0, 10, -5), typeof(Light));
		LevelSettings settings = Make("_Settings", Vector3.zero, typeof(LevelSettings)).GetComponent<LevelSettings>();
		settings.defaultBall = Make("Ball", new Vector3(0, 100, 0), typeof(Rigidbody), typeof(SphereCollider), typeof(AudioSource));
		settings.defaultBall.tag = "Ball";
		s.interfaceCamera = Make("InterfaceCamera", Vector3.zero, typeof(Camera), typeof(RayCastManager)).camera;
		settings.interactiveViewTransform = s.mainCamera.transform;
		s.interfaceCamera.GetComponent<RayCastManager>().swipeController = Make("ThumbSliderObject", Vector3.zero, typeof(ThumbSlider));
		GameObject loseText = Make("LoseTextDisplay", new Vector3(0, 14, 134));
		Make("starloss", Vector3.zero, typeof(TextDisplay)).transform.parent = loseText.transform;

		GameObject voice = Make("VoiceSounds", new Vector3(0, 100, 0), typeof(SoundDescription));
		SoundDescription sd = voice.GetComponent<SoundDescription>();
		sd.hitSound = Sound(voice, "hit"); sd.openSound = Sound(voice, "open"); sd.spitSound = Sound(voice, "spit"); sd.scareSound = Sound(voice, "scare");
		GameObject hits = Make("HitSounds", new Vector3(0, 100, 0));
		Sound(hits, "hit1"); Sound(hits, "hit2");
		GameObject engine = new GameObject("_GameEngine");
		BlockManager blocks = engine.AddComponent<BlockManager>();
		blocks.hitSounds = hits;
		blocks.voiceSounds = blocks.chirpSounds = voice;
		blocks.homeWorkStar = Make("BadStar", new Vector3(0, 100, 0), typeof(BadStarDisplay));
		engine.AddComponent<MonsterBlocks>();
		s.monsters = new[] { Block("MonsterBlock1", new Vector3(-2, 1, 0), typeof(MonsterBlock)), Block("MonsterBlock2", new Vector3(2, 1, 0), typeof(MonsterBlock)) };
		s.homework = Block("HomeWorkBlock", new Vector3(0, 0.5f, 2), typeof(HomeWorkBlock));
		Make("_GameInterface", Vector3.zero, typeof(GameInterfaceProxy));
		Make("_GameSky", Vector3.zero, typeof(GameSkyProxy));
		return s;
	}

	static GameObject Make(string name, Vector3 position, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.transform.position = position;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	static AudioSource Sound(GameObject holder, string name)
	{
		GameObject go = Make(name, holder.transform.position, typeof(AudioSource));
		go.transform.parent = holder.transform;
		go.audio.clip = new AudioClip { name = name, length = 0.5f };
		return go.audio;
	}

	static GameObject Block(string name, Vector3 position, Type script)
	{
		GameObject go = Make(name, position, typeof(Rigidbody), typeof(BoxCollider), typeof(MeshRenderer), script);
		go.renderer.sharedMaterial = new Material { name = name };
		return go;
	}

	public InGameBookController Book
	{
		get { return GameObject.Find("GameOverBookDisplay").GetComponent<InGameBookController>(); }
	}

	/// <summary>A finger put down at the screen point and lifted one frame later.</summary>
	public void Tap(Vector2 point)
	{
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Ended })
		{
			Input.touches = new[] { new Touch { fingerId = 1, position = point, phase = phase, tapCount = 1 } };
			Engine.Step(1f / 30);
		}
		Input.touches = new Touch[0];
	}

	/// <summary>The engine reports a ball hitting a block, to both of them.</summary>
	public void Hit(GameObject ball, GameObject block)
	{
		ContactPoint contact = new ContactPoint { point = block.transform.position, thisCollider = ball.collider, otherCollider = block.collider };
		ball.SendMessage("OnCollisionEnter", new Collision { collider = block.collider, contacts = new[] { contact }, relativeVelocity = new Vector3(0, 0, 10) }, SendMessageOptions.DontRequireReceiver);
		block.SendMessage("OnCollisionEnter", new Collision { collider = ball.collider, relativeVelocity = new Vector3(0, 0, -10) }, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Physics pushes the block off the level.</summary>
	public void Knock(GameObject block)
	{
		block.transform.position = new Vector3(block.transform.position.x, -11, block.transform.position.z);
	}

	public static GameObject[] Balls()
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(Projectile)).Select(p => ((Projectile) p).gameObject).ToArray();
	}

	/// <summary>A tap in the middle of the screen; the ball it fires hits the block, which falls off the level.</summary>
	public void Shoot(GameObject block)
	{
		Tap(new Vector2(Screen.width / 2, Screen.height / 2));
		Hit(Balls().Last(), block);
		Knock(block);
	}
}
