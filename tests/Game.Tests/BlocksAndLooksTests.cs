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
			Make("_Settings", typeof(LevelSettings)).GetComponent<LevelSettings>().sceneType = type;
			GameObject cam = Make("_MainCamera", typeof(Camera));
			cam.transform.position = new Vector3(0, 0, -20);
			Make("_LevelShooter", typeof(PeaShooter));
			GameObject voices = Make("voices", typeof(AudioSource), typeof(SoundDescription));
			SoundDescription s = voices.GetComponent<SoundDescription>();
			s.hitSound = s.openSound = s.spitSound = s.scareSound = voices.GetComponent<AudioSource>();
			s.hitSound.clip = new AudioClip();
			BlockManager bm = Make("_GameEngine", typeof(BlockManager)).GetComponent<BlockManager>();
			bm.hitSounds = Make("hits", typeof(AudioSource));
			bm.voiceSounds = bm.chirpSounds = voices;
			bm.gunLocation = cam.transform.position;
			return bm;
		}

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
			ContactPoint contact = new ContactPoint { thisCollider = ball.collider, otherCollider = target.collider };
			ball.SendMessage("OnCollisionEnter", new Collision { collider = target.collider, contacts = new[] { contact } });
		}

		// A touch on an object, as the ray cast manager hands it on.
		static InteractionObject Touch(GameObject target, float x)
		{
			InteractionObject io = new InteractionObject();
			io.createIO(0, target);
			io.beginTouch(new ProxyTouch { position = new Vector2(x, 100) });
			return io;
		}

		static void Tap(GameObject target) { Touch(target, 0).endTouch(new ProxyTouch()); }

		static GameObject Switch<T>(bool activated) where T : MonsterSwitch
		{
			GameObject g = Make(typeof(T).Name, typeof(BoxCollider), typeof(T));
			T s = g.GetComponent<T>();
			s.onState = Make("on", typeof(MeshRenderer)).GetComponent<Renderer>();
			s.offState = Make("off", typeof(MeshRenderer)).GetComponent<Renderer>();
			s.activated = activated;
			return g;
		}

		static float MouthV(MonsterBlock block) { return block.transform.Find("face").GetComponent<MeshFilter>().mesh.uv[8].y; }

		[Fact]
		public void BombBlock_HitExplodesPushesLiveBlocksAndSpawnsBombAndExplosion()
		{
			Level();
			BombBlock bomb = Block<BombBlock>("bomb", Vector3.zero);
			bomb.bomb = Make("bombArt");
			bomb.explosion = Make("explosion", typeof(AudioSource), typeof(ExplosionSound));
			Rigidbody near = Block<DefaultBlock>("near", new Vector3(2, 0, 0)).rigidbody;
			Rigidbody far = Block<DefaultBlock>("far", new Vector3(20, 0, 0)).rigidbody;
			Engine.Step(0.1f);

			Hit(bomb.gameObject);
			Assert.True(near.velocity.x > 0);
			Assert.Equal(Vector3.zero, far.velocity);
			Assert.NotNull(GameObject.Find("bombArt(Clone)"));
			Assert.Equal(new Vector3(1.5f, 0.15f, 1.5f), GameObject.Find("explosion(Clone)").transform.localScale);
			Assert.True(bomb.isDead());
			Assert.Null(bomb.rigidbody);
		}

		[Fact]
		public void SpecialBlocks_GhostGrowingStickyAndHomework()
		{
			BlockManager bm = Level();
			GhostMonsterBlock ghost = Block<GhostMonsterBlock>("ghost", Vector3.zero);
			ghost.ghostMaterial = new Material();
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
			Engine.Run(0.9f);
			Assert.Same(ghost.ghostMaterial, ghost.renderer.sharedMaterial);
			Engine.Run(0.2f);
			Assert.Same(normal, ghost.renderer.sharedMaterial);

			grower.SendMessage("OnCollisionEnter", new Collision { collider = ball.collider, relativeVelocity = Vector3.one * 10 });
			Engine.Run(3);
			Assert.True(grower.transform.localScale.x > 1.05f);

			AudioSource[] stickySounds = sticky.GetComponentsInChildren<AudioSource>();
			sticky.SendMessage("OnCollisionEnter", new Collision { collider = ball.collider, relativeVelocity = Vector3.one * 10 });
			Assert.DoesNotContain(stickySounds, a => a.isPlaying);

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
			Vector3 g = Physics.gravity;

			Hit(gravity);
			Assert.Equal(Vector3.zero, Physics.gravity);
			Hit(gravity);
			Assert.Equal(g, Physics.gravity);

			Hit(travel);
			AudioSource sound = GameObject.Find("travelatorSound(Clone)").audio;
			Assert.True(sound.isPlaying);
			Engine.Run(1);
			Assert.True(belt.transform.Find("belt").renderer.sharedMaterial.mainTextureOffset.y > 5);
			belt.SendMessage("OnCollisionEnter", new Collision { collider = crate.collider, contacts = new ContactPoint[1] });
			Assert.True(crate.velocity.z > 0);
			Hit(travel);
			Assert.False(sound.isPlaying);

			Hit(vis);
			Assert.False(door.activeInHierarchy);
			Hit(vis);
			Assert.True(door.activeInHierarchy);

			Hit(hidden);
			Assert.True(anim.IsPlaying("up"));
			Assert.Equal(100f, PlayerPrefs.GetFloat("local_" + AchievementHandler.GetInstance().GetAchievementName(GCACHIEVEMENTS.HIDDEN_SWITCH)));
		}

		[Fact]
		public void MonsterSwitch_OneShotAndTimedResetBranches()
		{
			Level();
			MonsterSwitch once = Switch<MonsterSwitch>(false).GetComponent<MonsterSwitch>();
			once.isToggle = false;
			MonsterSwitch timed = Switch<MonsterSwitch>(false).GetComponent<MonsterSwitch>();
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
			UnityEngine.Random.InitState(7);
			BlockManager bm = Level();
			MonsterBlock monster = Block<MonsterBlock>("monster", Vector3.zero);
			Engine.Step(0.1f);
			Assert.Equal(12, monster.transform.Find("face").GetComponent<MeshFilter>().mesh.vertices.Length);

			var seen = new System.Collections.Generic.HashSet<float>();
			for (int i = 0; i < 300; i++) { Engine.Step(0.05f); seen.Add(MouthV(monster)); }
			Assert.True(seen.Count > 1);
			Assert.Equal(180f, monster.transform.Find("face").localEulerAngles.y, 1);

			Hit(monster.gameObject);
			Assert.Contains(MouthV(monster), new[] { 0.875f, 0.375f });
		}

		[Fact]
		public void Help_RunsTheIsolationSequenceAndGivesTheShooterBack()
		{
			Level();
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
		public void LookAround_ThumbSliderDragAndArrowKeysTurnTheViewWithinItsLimit()
		{
			LevelSettings settings = Make("_Settings", typeof(LevelSettings)).GetComponent<LevelSettings>();
			settings.limitRotation = true;
			settings.limitAngle = 10;
			GameObject view = Make("view");
			view.transform.position = new Vector3(0, 0, -20);
			settings.interactiveViewTransform = view.transform;
			ThumbSlider slider = Make("ThumbSliderObject", typeof(BoxCollider), typeof(ThumbSlider)).GetComponent<ThumbSlider>();
			Engine.Step(0.1f);

			InteractionObject drag = Touch(slider.gameObject, 100);
			drag.moveTouch(new ProxyTouch { position = new Vector2(148, 100) });
			Assert.Equal(2f, slider.viewRotation, 3);
			Assert.Equal(2f, view.transform.eulerAngles.y, 2);
			drag.moveTouch(new ProxyTouch { position = new Vector2(900, 100) });
			Assert.Equal(10f, slider.viewRotation, 3);
			Assert.Equal(20f, Vector3.Distance(view.transform.position, Vector3.zero), 3);
			drag.endTouch(new ProxyTouch { position = new Vector2(900, 100) });

			Input.keys.Add(KeyCode.RightArrow);
			Engine.Run(0.1f, 0.05f);
			Assert.Equal(2f, slider.viewRotation, 2);
			Engine.Run(1);
			Assert.Equal(-10f, slider.viewRotation, 3);
		}
	}
}
