/*
 * Each test builds its scene by hand with Make and the local helpers, moves time on with
 * Engine.Step for one interval or Engine.Run over a span of seconds, and then checks component
 * state. Level and Driven set up the objects a level needs. Block and Switch make objects that can
 * be hit, and Hit stages a ball collision by sending OnCollisionEnter to a new ball. Most tests
 * take one step before acting, so the scene's scripts have run once by then. Several tests seed
 * UnityEngine.Random first, so that random choices repeat from run to run.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Special blocks, switches, faces, help, the view, the sky, animations, the screen fit and the other scenes.</summary>
	public class BlocksAndLooksTests : Scene
	{
		// What a level scene holds for its blocks: settings, main camera, shooter, the engine with its sound prefabs.
		static BlockManager Level(SceneType type = SceneType.LEVEL)
		{
			// The scene type is a parameter because Driven passes INTRO for the menu scenes, while
			// the block tests keep LEVEL.
			Make("_Settings", typeof(LevelSettings)).GetComponent<LevelSettings>().sceneType = type;
			GameObject cam = Make("_MainCamera", typeof(Camera));
			cam.transform.position = new Vector3(0, 0, -20);
			Make("_LevelShooter", typeof(PeaShooter));
			GameObject voices = Make("voices", typeof(AudioSource), typeof(SoundDescription));
			SoundDescription s = voices.GetComponent<SoundDescription>();
			// One AudioSource stands for all four voice sounds and also for the engine's voice and
			// chirp sounds below, so any of those sounds shows up as this single source playing.
			s.hitSound = s.openSound = s.spitSound = s.scareSound = voices.GetComponent<AudioSource>();
			s.hitSound.clip = new AudioClip();
			BlockManager bm = Make("_GameEngine", typeof(BlockManager)).GetComponent<BlockManager>();
			bm.hitSounds = Make("hits", typeof(AudioSource));
			bm.voiceSounds = bm.chirpSounds = voices;
			// The gun location copies the camera at (0, 0, -20). The faces test therefore expects
			// a monster at the origin to turn its face 180 degrees about y.
			bm.gunLocation = cam.transform.position;
			return bm;
		}

		/// <summary>
		/// The caller gives the position. T is attached after the body, collider and renderer, so
		/// those already exist when it is added. Each block gets its own Material, so a material
		/// swap on one block can be told apart, as the ghost test does.
		/// </summary>
		static T Block<T>(string name, Vector3 position) where T : Component
		{
			GameObject g = new GameObject(name);
			g.transform.position = position;
			g.AddComponent<Rigidbody>();
			g.AddComponent<BoxCollider>();
			g.AddComponent<MeshRenderer>().sharedMaterial = new Material();
			return g.AddComponent<T>();
		}

		static GameObject Ball()
		{
			GameObject ball = Make("ball", typeof(SphereCollider), typeof(Rigidbody), typeof(Projectile));
			ball.tag = "Ball";
			return ball;
		}

		// The engine reports a new ball hitting the target; the ball's Projectile passes the hit on.
		static void Hit(GameObject target)
		{
			GameObject ball = Ball();
			// Seen from the ball that receives the message, thisCollider is the ball and
			// otherCollider is the target. The contact list holds just this one point.
			ContactPoint contact = new ContactPoint { thisCollider = ball.collider, otherCollider = target.collider };
			ball.SendMessage("OnCollisionEnter", new Collision { collider = target.collider, contacts = new[] { contact } });
		}

		static GameObject Switch<T>(bool activated) where T : MonsterSwitch
		{
			// The switch object is named after its type. Its on and off renderers are separate
			// objects, not children of it.
			GameObject g = Make(typeof(T).Name, typeof(BoxCollider), typeof(T));
			T s = g.GetComponent<T>();
			s.onState = Make("on", typeof(MeshRenderer)).GetComponent<Renderer>();
			s.offState = Make("off", typeof(MeshRenderer)).GetComponent<Renderer>();
			// The initial state is set before any step. The gravity switch starts activated, and
			// in the test below its first hit gives zero gravity.
			s.activated = activated;
			return g;
		}

		/// <summary>
		/// Reads the v texture coordinate of UV 8 on the face child's mesh. The tests compare it
		/// with fixed values: 0.625 while a ball is inside a ghost's trigger, and 0.875 or 0.375
		/// after a hit on a monster.
		/// </summary>
		static float MouthV(MonsterBlock block) { return block.transform.Find("face").GetComponent<MeshFilter>().mesh.uv[8].y; }

		[Fact]
		public void BombBlock_HitExplodesPushesLiveBlocksAndSpawnsBombAndExplosion()
		{
			Level();
			// The bomb sits at the origin, one block 2 units away along x and the other 20 units
			// away.
			BombBlock bomb = Block<BombBlock>("bomb", Vector3.zero);
			bomb.bomb = Make("bombArt");
			bomb.explosion = Make("explosion", typeof(AudioSource), typeof(ExplosionSound));
			Rigidbody near = Block<DefaultBlock>("near", new Vector3(2, 0, 0)).rigidbody;
			Rigidbody far = Block<DefaultBlock>("far", new Vector3(20, 0, 0)).rigidbody;
			Engine.Step(0.1f);

			Hit(bomb.gameObject);
			// The near block is pushed away from the bomb, so its x velocity turns positive. The
			// far block at x = 20 is out of reach and keeps zero velocity.
			Assert.True(near.velocity.x > 0);
			Assert.Equal(Vector3.zero, far.velocity);
			Assert.NotNull(GameObject.Find("bombArt(Clone)"));
			// Copies are found by their name, the original name followed by (Clone).
			Assert.Equal(new Vector3(1.5f, 0.15f, 1.5f), GameObject.Find("explosion(Clone)").transform.localScale);
			Assert.True(GameObject.Find("explosion(Clone)").audio.isPlaying);
			Assert.True(bomb.isDead());
			Assert.Null(bomb.rigidbody);
		}

		[Fact]
		public void SpecialBlocks_GhostGrowingStickyAndHomework()
		{
			BlockManager bm = Level();
			GhostMonsterBlock ghost = Block<GhostMonsterBlock>("ghost", Vector3.zero);
			ghost.ghostMaterial = new Material();
			// The trigger sphere is a child of the ghost, and the trigger messages go to the
			// trigger object, not to the ghost.
			GameObject trigger = Make("trigger", typeof(SphereCollider), typeof(GhostMonsterBlockTrigger));
			trigger.transform.parent = ghost.transform;
			GrowingBlock grower = Block<GrowingBlock>("grower", new Vector3(5, 0, 0));
			StickyMonsterBlock sticky = Block<StickyMonsterBlock>("sticky", new Vector3(-5, 0, 0));
			HomeWorkBlock homework = Block<HomeWorkBlock>("homework", new Vector3(0, 5, 0));
			Rigidbody plain = Block<DefaultBlock>("plain", new Vector3(0, -5, 0)).rigidbody;
			Engine.Step(0.1f);
			Material normal = ghost.renderer.sharedMaterial;

			GameObject ball = Ball();
			trigger.SendMessage("OnTriggerEnter", ball.collider);
			Assert.Same(ghost.ghostMaterial, ghost.renderer.sharedMaterial);
			Assert.Equal(0.625f, MouthV(ghost), 3);
			trigger.SendMessage("OnTriggerExit", ball.collider);
			// After the ball leaves, the ghost material is still on at 0.9 seconds and gone at 1.1
			// seconds, so the switch back falls between those two times.
			Engine.Run(0.9f);
			Assert.Same(ghost.ghostMaterial, ghost.renderer.sharedMaterial);
			Engine.Run(0.2f);
			Assert.Same(normal, ghost.renderer.sharedMaterial);

			// The collision carries a relative velocity of (10, 10, 10). Three seconds later the
			// grower's x scale must exceed 1.05.
			grower.SendMessage("OnCollisionEnter", new Collision { collider = ball.collider, relativeVelocity = Vector3.one * 10 });
			Engine.Run(3);
			Assert.True(grower.transform.localScale.x > 1.05f);

			// The sticky block's child audio sources are collected before the hit, and none of
			// them may be playing right after it.
			AudioSource[] stickySounds = sticky.GetComponentsInChildren<AudioSource>();
			sticky.SendMessage("OnCollisionEnter", new Collision { collider = ball.collider, relativeVelocity = Vector3.one * 10 });
			Assert.DoesNotContain(stickySounds, a => a.isPlaying);

			// At 0.1 along x the plain block already counts as sleeping but the homework block
			// does not. At 0.01 the homework block sleeps too, so its sleep speed lies between
			// 0.01 and 0.1 and the plain block's lies higher.
			homework.rigidbody.velocity = plain.velocity = new Vector3(0.1f, 0, 0);
			Assert.True(plain.GetComponent<DefaultBlock>().isSleeping());
			Assert.False(homework.isSleeping());
			homework.rigidbody.velocity = new Vector3(0.01f, 0, 0);
			Assert.True(homework.isSleeping());
			Assert.Equal(1, bm.totalHomework);
		}

		[Fact]
		public void Switches_GravityTravelatorVisibilityAndAnimationsToggleWhenHit()
		{
			Level();
			Make("DisplayAchievement", typeof(DisplayAchievement));
			GameObject gravity = Switch<ToggleGravitySwitch>(true);
			Rigidbody crate = Block<DefaultBlock>("crate", new Vector3(0, 3, 0)).rigidbody;
			GameObject belt = Make("travelator", typeof(BoxCollider), typeof(Travelator));
			Make("belt", typeof(MeshFilter), typeof(MeshRenderer)).transform.parent = belt.transform;
			belt.transform.Find("belt").renderer.sharedMaterial = new Material();
			GameObject travel = Switch<ToggleTravelatorSwitch>(false);
			travel.GetComponent<ToggleTravelatorSwitch>().travelators = new[] { belt };
			GameObject door = Make("door");
			GameObject vis = Switch<ToggleObjectVisSwitch>(false);
			vis.GetComponent<ToggleObjectVisSwitch>().targetObject = door;
			Animation anim = Make("lift", typeof(Animation)).GetComponent<Animation>();
			anim.clips = new[] { "up" };
			GameObject hidden = Switch<ToggleAnimationSwitch>(false);
			hidden.GetComponent<ToggleAnimationSwitch>().animations = new[] { anim };
			hidden.GetComponent<ToggleAnimationSwitch>().shootAchievement = true;
			Engine.Step(0.1f);
			// Gravity is saved after the first step, so the second hit on the gravity switch must
			// bring back exactly this value.
			Vector3 g = Physics.gravity;

			Hit(gravity);
			Assert.Equal(Vector3.zero, Physics.gravity);
			Hit(gravity);
			Assert.Equal(g, Physics.gravity);

			// Hitting the travelator switch spawns a travelatorSound copy whose source plays.
			// After one second the belt's texture offset in y has passed 5, and the belt pushes a
			// colliding crate towards +z.
			Hit(travel);
			AudioSource sound = GameObject.Find("travelatorSound(Clone)").audio;
			Assert.True(sound.isPlaying);
			Engine.Run(1);
			Assert.True(belt.transform.Find("belt").renderer.sharedMaterial.mainTextureOffset.y > 5);
			// The collision carries one default contact point.
			belt.SendMessage("OnCollisionEnter", new Collision { collider = crate.collider, contacts = new ContactPoint[1] });
			Assert.True(crate.velocity.z > 0);
			// The second hit on the same switch must stop that sound source.
			Hit(travel);
			Assert.False(sound.isPlaying);

			Hit(vis);
			Assert.False(door.activeInHierarchy);
			Hit(vis);
			Assert.True(door.activeInHierarchy);

			Hit(hidden);
			Assert.True(anim.isPlaying);
			// The key is local_ followed by the name AchievementHandler gives for HIDDEN_SWITCH.
			Assert.Equal(100f, PlayerPrefs.GetFloat("local_" + AchievementHandler.GetInstance().GetAchievementName(GCACHIEVEMENTS.HIDDEN_SWITCH)));
		}

		[Fact]
		public void MonsterSwitch_OneShotAndTimedResetBranches()
		{
			Level();
			MonsterSwitch once = Switch<MonsterSwitch>(false).GetComponent<MonsterSwitch>();
			// With isToggle off the switch acts once. The second hit must leave it on, with the on
			// renderer shown and the off renderer hidden.
			once.isToggle = false;
			MonsterSwitch timed = Switch<MonsterSwitch>(false).GetComponent<MonsterSwitch>();
			// The timed switch is still activated after a second hit. It turns itself back off,
			// showing the off renderer, within 2.1 seconds, just past its reset time of 2.
			timed.resetTime = 2;
			Engine.Step(0.1f);
			Assert.True(once.offState.enabled);

			Hit(once.gameObject);
			Hit(once.gameObject);
			Assert.True(once.activated && once.onState.enabled && !once.offState.enabled);

			Hit(timed.gameObject);
			Hit(timed.gameObject);
			Assert.True(timed.activated);
			Engine.Run(2.1f);
			Assert.False(timed.activated);
			Assert.True(timed.offState.enabled);
		}

		[Fact]
		public void MonsterFaces_ChangeOverTimeTurnToTheGunAndReactToHits()
		{
			// A fixed seed makes the face changes repeat from run to run.
			UnityEngine.Random.InitState(7);
			BlockManager bm = Level();
			MonsterBlock monster = Block<MonsterBlock>("monster", Vector3.zero);
			Engine.Step(0.1f);
			// After the first step the monster has a face child whose mesh has 12 vertices.
			Assert.Equal(12, monster.transform.Find("face").GetComponent<MeshFilter>().mesh.vertices.Length);

			var seen = new System.Collections.Generic.HashSet<float>();
			// 300 steps of 0.05 seconds cover 15 seconds, and the face UV must take more than one
			// value in that time.
			for (int i = 0; i < 300; i++) { Engine.Step(0.05f); seen.Add(MouthV(monster)); }
			Assert.True(seen.Count > 1);
			// The gun is at (0, 0, -20) and the monster at the origin, so facing the gun means a
			// yaw of 180 degrees.
			Assert.Equal(180f, monster.transform.Find("face").localEulerAngles.y, 1);

			Hit(monster.gameObject);
			Assert.Contains(MouthV(monster), new[] { 0.875f, 0.375f });
		}

		[Fact]
		public void Help_RunsTheIsolationSequenceAndGivesTheShooterBack()
		{
			Level();
			// With forceShowInstructions set, the help starts on its own. After the first step the
			// TutorialCameraSwitch already exists, without any tap.
			GameObject.Find("_Settings").GetComponent<LevelSettings>().forceShowInstructions = true;
			Make("help", typeof(BoxCollider), typeof(HelpButton));
			PeaShooter shooter = GameObject.Find("_LevelShooter").GetComponent<PeaShooter>();
			Engine.Step(0.1f);
			Assert.NotNull(GameObject.Find("TutorialCameraSwitch"));
			Engine.Run(0.3f);

			IsolationCamera iso = GameObject.Find("_IsolationCamera").GetComponent<IsolationCamera>();
			Assert.True(shooter.forceInActive);
			Assert.True(iso.isolationCamera.enabled);
			Assert.True(iso.GetComponentsInChildren<Renderer>().All(r => r.enabled));
			Engine.Run(1.1f);
			GameObject button = GameObject.Find("TutorialCameraSwitch");
			Assert.NotNull(button);

			Tap(button);
			Assert.False(shooter.forceInActive);
			Assert.False(iso.isolationCamera.enabled);
		}

		[Fact]
		public void Help_IsolationMadeOnDemandTakesEveryLiveMonsterAndPutsEachLayerBack()
		{
			BlockManager bm = Level();
			MonsterBlock[] monsters = { Block<MonsterBlock>("m0", Vector3.zero), Block<MonsterBlock>("m1", Vector3.right), Block<MonsterBlock>("m2", -Vector3.right) };
			// All three monsters start on layer 8. Their face children keep their own layer, which
			// the test reads back as 0.
			foreach (MonsterBlock m in monsters) m.gameObject.layer = 8;
			Engine.Step(0.1f);
			GameObject face = monsters[2].transform.Find("face").gameObject;
			// m1 is destroyed and a step runs before isolating, so only m0 and m2 are live
			// monsters.
			UnityEngine.Object.Destroy(monsters[1].gameObject);
			Engine.Step(0.1f);

			bm.isolateMonsters();
			Engine.Step(0.1f);
			IsolationCamera iso = GameObject.Find("_IsolationCamera").GetComponent<IsolationCamera>();
			Assert.True(iso.isolationCamera.enabled);
			// Isolation moves both live monsters and the face child to layer 12.
			Assert.Equal(new[] { 12, 12, 12 }, new[] { monsters[0].gameObject.layer, monsters[2].gameObject.layer, face.layer });

			IsolationCamera.ResetIsolation();
			Assert.False(iso.isolationCamera.enabled);
			// Resetting puts each object back on the layer it had itself: 8 for the monsters, and
			// 0 for the face rather than its parent's 8.
			Assert.Equal(new[] { 8, 8, 0 }, new[] { monsters[0].gameObject.layer, monsters[2].gameObject.layer, face.layer });
		}

		[Fact]
		public void LookAround_ThumbSliderDragAndArrowKeysTurnTheViewWithinItsLimit()
		{
			LevelSettings settings = Make("_Settings", typeof(LevelSettings)).GetComponent<LevelSettings>();
			settings.limitRotation = true;
			// The view may turn at most 10 degrees either way.
			settings.limitAngle = 10;
			GameObject view = Make("view");
			view.transform.position = new Vector3(0, 0, -20);
			settings.interactiveViewTransform = view.transform;
			ThumbSlider slider = Make("ThumbSliderObject", typeof(BoxCollider), typeof(ThumbSlider)).GetComponent<ThumbSlider>();
			Engine.Step(0.1f);

			// The touch starts at x = 100 on the slider. Moving to x = 148 turns the view by 2
			// degrees, so 48 pixels give 2 degrees. A move to x = 900 would go far past the limit
			// and is held at 10.
			InteractionObject drag = Touch(slider.gameObject, 100);
			drag.moveTouch(new ProxyTouch { position = new Vector2(148, 100) });
			Assert.Equal(2f, slider.viewRotation, 3);
			Assert.Equal(2f, view.transform.eulerAngles.y, 2);
			drag.moveTouch(new ProxyTouch { position = new Vector2(900, 100) });
			Assert.Equal(10f, slider.viewRotation, 3);
			// The view turns about the origin, keeping the 20 units it started at from (0, 0,
			// -20).
			Assert.Equal(20f, Vector3.Distance(view.transform.position, Vector3.zero), 3);
			drag.endTouch(new ProxyTouch { position = new Vector2(900, 100) });

			Input.keys.Add(KeyCode.RightArrow);
			// Holding the right arrow for 0.1 seconds, in 0.05 second steps, takes the rotation
			// from 10 to 2. One more second takes it to the far limit of -10.
			Engine.Run(0.1f, 0.05f);
			Assert.Equal(2f, slider.viewRotation, 2);
			Engine.Run(1);
			Assert.Equal(-10f, slider.viewRotation, 3);

			Input.keys.Clear();
			// Once the pointer helper takes over, by 2.9 seconds the shooter is held inactive and
			// the rotation reads -90, beyond the 10 degree limit kept for touches and keys. After
			// 2.5 seconds more the helper is inactive and the shooter is free again.
			PointerHelper hand = Make("hand", typeof(PointerHelper)).GetComponent<PointerHelper>();
			hand.handTransform = hand.transform;
			hand.viewController = slider;
			Engine.Run(2.9f);
			Assert.True(hand.peaShooter.forceInActive);
			Assert.Equal(-90f, slider.viewRotation, 0);
			Engine.Run(2.5f);
			Assert.False(hand.gameObject.activeInHierarchy);
			Assert.False(hand.peaShooter.forceInActive);

			// The swipe hint shows after 2.6 seconds with no touch, and a single default touch
			// hides it within 0.5 seconds.
			Renderer hint = Make("swipeHint", typeof(MeshRenderer), typeof(SwipeHelper)).renderer;
			Engine.Run(2.6f);
			Assert.True(hint.enabled);
			Input.touches = new Touch[1];
			Engine.Run(0.5f);
			Assert.False(hint.enabled);
		}

		// The level's driver (MonsterBlocks) beside its engine, with the scene's light and star display.
		static MonsterBlocks Driven(SceneType type)
		{
			BlockManager bm = Level(type);
			Make("Point light", typeof(Light));
			Make("_topStarDisplay");
			return bm.gameObject.AddComponent<MonsterBlocks>();
		}

		/// <summary>
		/// Vertex 4 repeats the position of vertex 0. The mesh therefore has five vertices but four
		/// distinct points, and its four triangles share six distinct edges: 0-1, 0-2, 0-3, 1-2,
		/// 1-3 and 2-3. The soft body test expects exactly that, four balls and six hinge joints.
		/// </summary>
		static Mesh Tetrahedron()
		{
			return new Mesh
			{
				vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, 0, 1), new Vector3(0, 0, 0) },
				triangles = new[] { 0, 1, 2, 0, 3, 1, 4, 2, 3, 1, 3, 2 }
			};
		}

		static void Click(float x, float guiY)
		{
			// x and guiY are GUI coordinates measured from the top, so y is flipped into Input's
			// bottom-up screen space. The button is held for one 0.05 second step and released on
			// the next.
			Input.mousePosition = new Vector3(x, Screen.height - guiY, 0);
			Input.mouseButtons.Add(0);
			Engine.Step(0.05f);
			Input.mouseButtons.Clear();
			Engine.Step(0.05f);
		}

		// The menu's sky and a material scaler, loaded for the screen's quality.
		static (SkyCamera, MaterialScaler) SkyScene()
		{
			Driven(SceneType.INTRO);
			Make("sky", typeof(GameSkyProxy)).GetComponent<GameSkyProxy>().display = DISPLAY.MENU;
			MaterialScaler scaler = Make("scaler", typeof(MeshRenderer), typeof(MaterialScaler)).GetComponent<MaterialScaler>();
			scaler.materials = new[] { new Material() };
			scaler.lightTextures = new[] { new Texture() };
			scaler.heavyTextures = new[] { new Texture() };
			Engine.Run(0.5f);
			return (GameObject.Find("_GameSkyTube").GetComponent<SkyCamera>(), scaler);
		}

		[Fact]
		public void Sky_LoadsAndTurnsWithTheWind()
		{
			MaterialOffsetController flow = Make("water", typeof(MaterialOffsetController)).GetComponent<MaterialOffsetController>();
			flow.materials = new[] { new Material() };
			// The water's displacement is 0.5 in x. Over the 1.5 seconds run in total (0.5 inside
			// SkyScene, then 1) this matches the expected offset of 0.75.
			flow.displace = new[] { new Vector2(0.5f, 0) };
			flow.offset = new[] { Vector2.zero };
			BannerScroller banner = Make("banner", typeof(BannerScroller)).GetComponent<BannerScroller>();
			banner.scrollA = Make("a").transform;
			banner.scrollB = Make("b").transform;
			var (sky, scaler) = SkyScene();
			// a 480x320 screen: the low sky and light textures
			Assert.Equal("sky_low", sky.materials[0].name);
			Assert.Same(scaler.lightTextures[0], scaler.materials[0].mainTexture);
			Assert.False(scaler.renderer.enabled);
			Assert.Equal(-2.5f, banner.scrollA.position.x, 2);
			// Strip B trails strip A by 48.93 units along x.
			Assert.Equal(-2.5f - 48.93f, banner.scrollB.position.x, 2);
			MeshRenderer[] planes = UnityEngine.Object.FindObjectsOfType(typeof(MeshRenderer)).Cast<MeshRenderer>().Where(r => r.name.StartsWith("bgPlane")).ToArray();
			Assert.Equal(3, planes.Length);
			Assert.All(planes, p => Assert.Same(sky.materials[0], p.sharedMaterial));
			ParalaxObject layer = (ParalaxObject) sky.GetComponentInChildren(typeof(ParalaxObject));
			// The parallax layer under the sky has two mesh renderers, and one second later it has
			// moved left past x = -0.4.
			Assert.Equal(2, layer.GetComponentsInChildren(typeof(MeshRenderer)).Length);
			float before = sky.materials[0].mainTextureOffset.x;
			Engine.Run(1);
			Assert.True(sky.materials[0].mainTextureOffset.x > before + 0.01f);
			Assert.True(layer.transform.position.x < -0.4f);
			Assert.Equal(0.75f, flow.materials[0].mainTextureOffset.x, 2);

			// a 1280x800 screen: the high quality sky and heavy textures
			Engine.Reset();
			Screen.width = 1280;
			Screen.height = 800;
			(sky, scaler) = SkyScene();
			Assert.Equal("sky", sky.materials[0].name);
			Assert.Same(scaler.heavyTextures[0], scaler.materials[0].mainTexture);
		}

		[Fact]
		public void SmallAnimations_RotateTweenSwapFacesAndBurst()
		{
			UnityEngine.Random.InitState(3);
			GameObject spinner = Make("spinner", typeof(IntervalRotation));
			GameObject turner = Make("turner", typeof(RotateModel));
			// The turner spins at 90 degrees a second. After 6.05 seconds (the first 0.05 step
			// plus 6) it must be within a degree of a 544.5 degree yaw.
			turner.GetComponent<RotateModel>().speedFactor = 90;
			GameObject delayed = Make("delayed", typeof(AnimationDelay));
			Animation anim = Make("wave", typeof(Animation)).GetComponent<Animation>();
			anim.clips = new[] { "wave" };
			// The wave animation is a child of the AnimationDelay object. It first runs at speed
			// 0.001 and is playing at speed 1 six seconds later.
			anim.transform.parent = delayed.transform;
			GameObject holder = Make("holder");
			LoaderFace loader = Make("loader", typeof(LoaderFace)).GetComponent<LoaderFace>();
			loader.parentGo = holder;
			loader.faces = Enumerable.Range(0, 3).Select(i => Make("face" + i, typeof(MeshRenderer)).GetComponent<Renderer>()).ToArray();
			GameObject camera = Make("camera", typeof(TweenCamera));
			TweenController message = Make("message", typeof(TweenController)).GetComponent<TweenController>();
			// setup leaves the message inactive. After TweenInOut and the run it is active again
			// at the origin.
			message.setup();
			Assert.False(message.gameObject.activeInHierarchy);
			message.TweenInOut();
			GameObject burst = Make("burst", typeof(GameOverStarBurst));
			burst.GetComponent<GameOverStarBurst>().sparkle = Make("sparkle");
			Engine.Step(0.05f);
			Assert.Equal(0.001f, anim["wave"].speed);

			Engine.Run(6);
			Assert.Equal(180f, spinner.transform.eulerAngles.y, 1);
			Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90f * 6.05f, 0), turner.transform.rotation) < 1);
			Assert.True(anim.isPlaying && anim["wave"].speed == 1);
			Assert.Single(loader.faces, f => f.enabled);
			Assert.Equal(new Vector3(0.03f, 13f, -0.05f), camera.transform.position);
			Assert.True(message.gameObject.activeInHierarchy);
			Assert.Equal(Vector3.zero, message.transform.position);
			Assert.Equal(2, GameObject.FindObjectsOfType(typeof(Transform)).Count(t => t.name == "sparkle(Clone)"));

			// the second spin turns on from the first: a full turn
			Engine.Run(1);
			Assert.True(Quaternion.Angle(Quaternion.identity, spinner.transform.rotation) < 1);
		}

		[Fact]
		public void ScreenFit_CameraScalerFieldOfViewByAspectAndOrientation()
		{
			Screen.width = 320;
			Screen.height = 480;
			// Screen and input settings are shared static values, so the orientation is set back
			// to landscape in finally, even when an assertion fails.
			Input.deviceOrientation = DeviceOrientation.Portrait;
			try
			{
				GameObject scaled = Make("scaled", typeof(Camera), typeof(CameraScaler));
				Driven(SceneType.INTRO);
				Engine.Step(0.05f);
				Assert.Equal(60f, scaled.camera.fieldOfView, 2);
				Assert.Equal(60f, GameObject.Find("_MainCamera").camera.fieldOfView, 2);
				Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);

				Screen.width = 480;
				Screen.height = 320;
				Engine.Step(0.05f);
				// At 320 by 480 in portrait both cameras get a field of view of 60. At 480 by 320
				// the main camera gets 60 × 0.87 = 52.2.
				Assert.Equal(60f * 0.87f, GameObject.Find("_MainCamera").camera.fieldOfView, 2);
			}
			finally
			{
				Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
		}

		[Fact]
		public void DropGame_TiltsFallsFollowsTheBallAndEndsOnTheTopTrigger()
		{
			UnityEngine.Random.InitState(1);
			GameObject cam = Make("_MainCamera", typeof(Camera));
			cam.transform.position = new Vector3(0, 0, -20);
			// The device tilt starts straight along -z, with no sideways part.
			Input.acceleration = new Vector3(0, 0, -1);
			GameObject ball = Make("ball", typeof(SphereCollider), typeof(Rigidbody));
			GameObject shelf = Make("shelf", typeof(Shelf));
			shelf.GetComponent<Shelf>().block = Make("plank", typeof(BoxCollider));
			ShelfMaker maker = Make("shelves", typeof(ShelfMaker)).GetComponent<ShelfMaker>();
			maker.shelfPrefab = shelf;
			GameObject game = new GameObject("drop");
			// The drop engine's object stays inactive while its fields are set and is switched on
			// afterwards, so the fields are in place when it starts.
			game.SetActive(false);
			DropEngine drop = game.AddComponent<DropEngine>();
			drop.shelfMaker = maker;
			drop.holder = Make("holder").transform;
			drop.ball = ball.transform;
			drop.rb = ball.rigidbody;
			game.SetActive(true);
			GameObject top = Make("top", typeof(BoxCollider), typeof(TopTrigger));

			Input.acceleration = new Vector3(0.3f, 0, -1);
			ball.transform.position = new Vector3(10, 0, 0);
			Engine.Run(16);
			Assert.True(ball.rigidbody.velocity.x < 0);
			Assert.Equal(-32f, drop.holder.position.y, 0);
			Assert.True(cam.transform.forward.x > 0);
			// Only copies named shelf(Clone) count. The shelf prefab made above is also a Shelf in
			// the scene and is left out.
			Transform[] shelves = GameObject.FindObjectsOfType(typeof(Shelf)).Select(s => ((Shelf) s).transform).Where(t => t.name == "shelf(Clone)").ToArray();
			Assert.Equal(20, shelves.Length);
			Assert.Equal(-40f, shelves.Min(t => t.position.y));
			Assert.All(shelves.SelectMany(s => s.GetComponentsInChildren<BoxCollider>()), plank => Assert.True(plank.transform.localScale.x > 0));

			top.SendMessage("OnCollisionEnter", new Collision { collider = ball.collider });
			Assert.Equal("GeekClassicsGameOver", Application.loadedLevelName);
		}

		[Fact]
		public void SoftBodies_ABallPerVertexJoinedAlongTrianglesAndTheMeshFollows()
		{
			GameObject soft = Make("soft", typeof(MeshFilter), typeof(MeshRenderer));
			soft.transform.position = new Vector3(5, 0, 0);
			soft.GetComponent<MeshFilter>().mesh = Tetrahedron();
			// The script is added after the mesh is set, so the filter already holds the
			// tetrahedron.
			soft.AddComponent<SoftBodyScript>();
			GameObject blob = Make("blob", typeof(MeshFilter), typeof(MeshRenderer));
			blob.transform.position = new Vector3(0, 0, 5);
			blob.GetComponent<MeshFilter>().mesh = Tetrahedron();
			BlobController controller = blob.AddComponent<BlobController>();
			controller.ballObject = Make("blobBall", typeof(SphereCollider), typeof(Rigidbody), typeof(ConstantForce));
			controller.sideguard = Make("guard").transform;
			createInstance spawner = Make("spawner", typeof(createInstance)).GetComponent<createInstance>();
			spawner.pref = Make("thing");
			spawner.pref2 = Make("other");
			GameObject shape = Make("shape", typeof(forceSphereCollisionOn));
			MeshCollider meshCollider = Make("part", typeof(MeshCollider)).GetComponent<MeshCollider>();
			meshCollider.smoothSphereCollisions = true;
			meshCollider.transform.parent = shape.transform;
			Engine.Step(0.05f);

			// Soft body balls are the copies named ballObject(Clone). The blob's balls are copies
			// of blobBall.
			Rigidbody[] softBalls = GameObject.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().Where(r => r.name == "ballObject(Clone)").ToArray();
			Assert.Equal(4, softBalls.Length);
			Assert.Equal(6, softBalls.Sum(b => b.GetComponents(typeof(HingeJoint)).Length));
			Rigidbody[] blobBalls = GameObject.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>().Where(r => r.name == "blobBall(Clone)").ToArray();
			Assert.Equal(4, blobBalls.Length);
			Assert.Equal(6, blobBalls.Sum(b => b.GetComponents(typeof(HingeJoint)).Length));
			Assert.False(meshCollider.smoothSphereCollisions);

			// Moving one ball of each body and stepping once must move the matching mesh vertex.
			// The blob's vertex 1 ends at its ball's position minus the sideguard position.
			softBalls[3].position += new Vector3(0, 0, 2);
			blobBalls[1].position += new Vector3(0, 3, 0);
			Engine.Step(0.05f);
			Assert.Equal(new Vector3(-1, 0, 3), soft.GetComponent<MeshFilter>().mesh.vertices[3]);
			Vector3 center = controller.sideguard.position;
			Assert.Equal(blobBalls[1].position - center, blob.GetComponent<MeshFilter>().mesh.vertices[1]);
			Assert.Equal(-30f, blobBalls[0].GetComponent<ConstantForce>().force.y);

			// Pressing mouse button 0 for one step makes the spawner create a copy of each of its
			// two prefabs.
			Input.mouseButtons.Add(0);
			Engine.Step(0.05f);
			Assert.NotNull(GameObject.Find("thing(Clone)"));
			Assert.NotNull(GameObject.Find("other(Clone)"));
		}

		[Fact]
		public void MeshObjects_MeshManagerCreatesAndDrivesMeshObjects()
		{
			Make("meshes", typeof(MeshManager));
			Engine.Run(0.2f);
			MeshObject[] objects = GameObject.FindObjectsOfType(typeof(MeshObject)).Cast<MeshObject>().ToArray();
			Assert.Equal(100, objects.Length);
			Assert.All(objects, o => Assert.NotNull(o.GetComponent<MeshFilter>()));
		}

		[Fact]
		public void DebugPanel_ButtonsChangeStarsTokensAndZones()
		{
			GameObject launcher = Make("debug", typeof(BoxCollider), typeof(DebugLaunchButton));
			Engine.Step(0.05f);
			// Tapping the launcher opens the panel and hides the launcher, which is back within
			// 1.1 seconds.
			Tap(launcher);
			Assert.NotNull(GameObject.Find("Debug Panel"));
			Assert.False(launcher.activeInHierarchy);
			Engine.Run(1.1f);
			Assert.True(launcher.activeInHierarchy);

			ScoreData2 score = ScoreData2.GetInstance();
			Assert.Equal(6, CurrencyManager.GetInstance().GetAmount());
			int levels = score.getZoneLevelsTotal(0);
			// The clicks use GUI coordinates of the panel's buttons. (20, 120) leaves zone 0 one
			// star short of its level count, and (20, 20) clears its stars. (200, 70) adds 10
			// tokens and (20, 70) takes them back to 6. (20, 370) locks zone 2 again and (20, 470)
			// closes the panel.
			Click(20, 120);
			Assert.Equal(levels - 1, score.getZoneStarsAchieved(0));
			Click(20, 20);
			Assert.Equal(0, score.getZoneStarsAchieved(0));
			Click(200, 70);
			Assert.Equal(16, CurrencyManager.GetInstance().GetAmount());
			Click(20, 70);
			Assert.Equal(6, CurrencyManager.GetInstance().GetAmount());
			score.unlockZoneSilent(2);
			Click(20, 370);
			Assert.False(score.isZoneUnlocked(2));
			Click(20, 470);
			Assert.Null(GameObject.Find("Debug Panel"));
		}

		[Fact]
		public void HashArray_RemovalClosesTheGapAndKeepsTheOrder()
		{
			HashArray list = new HashArray();
			foreach (string item in new[] { "a", "b", "c", "d" }) list.Add(item);
			// Removing b by index and d by value leaves a, c, and removing an absent item changes
			// nothing. Adding e then gives a, c, e, and Get on the fourth slot returns null.
			list.RemoveAt(1);
			list.Remove("d");
			list.Remove("none");
			list.Add("e");
			Assert.Equal(new object[] { "a", "c", "e", null }, Enumerable.Range(0, 4).Select(list.Get));
			Assert.False(list.Contains("b"));
			// Shuffling keeps the count at 3 and all three items.
			list.ShuffleArray();
			Assert.Equal(3, list.length);
			Assert.True(list.Contains("a") && list.Contains("c") && list.Contains("e"));
		}
	}
}
