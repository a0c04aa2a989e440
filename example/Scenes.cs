/*
 * Builds the scenes in code and registers them with Host so that a scene load can find them by
 * name. GameScene gets the camera, player, effects, ghosts, sound, ads and the game controller.
 * The controller's Canvas holds every menu screen, and each screen is wired into the controller's
 * fields. Each Level_N builds the same layout whatever N is and returns N as its index. Make and
 * the smaller helpers create named objects at world coordinates and attach colliders, bodies and
 * behaviours; the larger helpers combine them into pickups, birds, shooters, projectiles and
 * checkpoints.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's scenes: what the Unity editor's scene files hold, built in code. GameScene holds what
/// persists and the menus; Level_N holds one level.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Clearing first keeps a repeated Register from adding duplicate builders. Host asks the
		// builders in order, and the first non-negative index wins.
		Host.SceneBuilders.Clear();
		Host.SceneBuilders.Add(name => name == "GameScene" ? BuildGameScene() : -1);
		// The text after the six characters of Level_ must be a positive integer. Level_2 builds
		// with n 2, while Level_0 or Level_x gives -1, so Host reports that no builder claimed the
		// name.
		Host.SceneBuilders.Add(name => name.StartsWith("Level_") && int.TryParse(name.Substring(6), out int n) && n >= 1 ? BuildLevel(n) : -1);
	}

	static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		// The position is set before the parent, so callers pass world coordinates. For example, a
		// Flag sits at the same x and -2 as its checkpoint.
		go.transform.position = new Vector3(x, y, 0f);
		go.transform.parent = parent;
		return go;
	}

	static T Add<T>(string name, Transform parent) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		Text t = Add<Text>(name, parent);
		t.text = text;
		return t;
	}

	static Image Picture(string name, Transform parent, Sprite sprite)
	{
		Image i = Add<Image>(name, parent);
		i.sprite = sprite;
		return i;
	}

	static BoxCollider2D Box(GameObject go, float w, float h, bool trigger)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
		return box;
	}

	static Rigidbody2D Body(GameObject go, float gravityScale, bool kinematic = false)
	{
		Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
		rb.gravityScale = gravityScale;
		rb.isKinematic = kinematic;
		rb.fixedAngle = true;
		return rb;
	}

	static int BuildGameScene()
	{
		// These two sprites are shared by every level button and by the complete screen's stars.
		Sprite gold = new Sprite("GoldStar"), gray = new Sprite("GrayStar");

		GameObject camera = Make("Main Camera", null, 3f, 0f, "MainCamera");
		// Make always puts z at 0, so the camera is moved back to z -10 afterwards. It starts 3
		// units ahead of the player, matching its offset of 3, 0.
		camera.transform.position = new Vector3(3f, 0f, -10f);
		camera.AddComponent<Camera>().backgroundColor = new Color32(212, 236, 246, 255);
		IxdalioPSCamera cam = camera.AddComponent<IxdalioPSCamera>();
		cam.cameraOffset = new Vector2(3f, 0f);
		cam.cameraSpeed = 10f;

		GameObject playerGO = Make("Player", null, 0f, 0f, "Player");
		// The smoke sits half a unit behind the plane's centre and moves with it as a child.
		GameObject smoke = Make("Smoke", playerGO.transform, -0.5f, 0f);
		smoke.AddComponent<ParticleSystem>();
		Rigidbody2D playerRB = Body(playerGO, 0f);
		playerRB.drag = 3f;
		Box(playerGO, 1f, 0.4f, false);
		playerGO.AddComponent<AudioSource>();
		// The same three controllers go to PlaneSelect below, and the player starts with the first
		// one.
		RuntimeAnimatorController[] planes = { new RuntimeAnimatorController("RedPlane"), new RuntimeAnimatorController("BluePlane"), new RuntimeAnimatorController("GreenPlane") };
		playerGO.AddComponent<Animator>().runtimeAnimatorController = planes[0];
		IxdalioPSPlayer player = playerGO.AddComponent<IxdalioPSPlayer>();
		player.smokeTR = smoke.transform;
		player.steeringAngle = 100f;
		player.gravityOff = 0.4f;
		player.gravityOn = 0.3f;
		player.hitSound = new AudioClip("Hit");
		player.crashSound = new AudioClip("Crash");
		player.engineSound = new AudioClip("Engine");

		GameObject fx = Make("FX");
		fx.AddComponent<IxdalioPSFXController>();
		// Seven particle systems become named children of FX.
		foreach (string effect in new[] { "CrashFX", "HitFX", "PickupFX", "GhostSmokeFX", "CheckpointFX", "GhostDeathFX", "GhostStartFX" })
		{
			Add<ParticleSystem>(effect, fx.transform);
		}

		GameObject ghosts = Make("Ghosts");
		ghosts.AddComponent<IxdalioPSGhostContainer>();
		for (int i = 1; i <= 3; i++)
		{
			// The three ghosts start at y 100, far above the level's ground, whose top is at -4.5.
			GameObject ghost = Make("Ghost" + i, ghosts.transform, 0f, 100f);
			ghost.AddComponent<SpriteRenderer>();
			ghost.AddComponent<IxdalioPSGhost>();
		}
		IxdalioPSRecorder recorder = Make("Recorder").AddComponent<IxdalioPSRecorder>();
		recorder.ghostPlaneContainer = ghosts.transform;
		player.recorder = recorder;

		GameObject sound = Make("SoundController");
		SoundController soundController = sound.AddComponent<SoundController>();
		// Two AudioSources on one object: the first plays effects and the second plays music.
		soundController.effects = sound.AddComponent<AudioSource>();
		soundController.music = sound.AddComponent<AudioSource>();

		// The ads controller is added with no fields set.
		Make("Ads").AddComponent<GoogleAdsController>();

		GameObject controller = Make("GameController");
		IxdalioPSGameController game = controller.AddComponent<IxdalioPSGameController>();
		game.menuMusic = new AudioClip("MenuMusic");
		game.gameMusic = new AudioClip("GameMusic");
		game.goldStar = gold;
		game.grayStar = gray;

		// Every screen is a direct child of Canvas, which is what Program.Show lists. Loose
		// widgets such as SoundOff, TotalStars and FPS are direct children too, so they are listed
		// as screens of their own.
		Transform canvas = Make("Canvas", controller.transform).transform;
		game.gameOverlay = Make("GameOverlay", canvas).transform;
		// The overlay's own Image is the fade image. Its colour is clear, so Show prints it as
		// image alpha 0.00 until something changes the alpha.
		game.gameOverlay.gameObject.AddComponent<IxdalioPSGameOverlay>().fadeImage = game.gameOverlay.gameObject.AddComponent<Image>();
		game.gameOverlay.GetComponent<Image>().color = Color.clear;
		game.fadeUI = Add<Animator>("Fade", canvas);

		game.startScreen = Make("StartScreen", canvas).transform;
		// PlayButton, like the other bare buttons, carries no behaviour, so the click command
		// cannot target it. Show prints it as (PlayButton).
		Make("PlayButton", game.startScreen);
		IxdalioPSPlaneSelect planeSelect = Picture("PlaneSelect", game.startScreen, null).gameObject.AddComponent<IxdalioPSPlaneSelect>();
		planeSelect.planeAnimators = planes;
		planeSelect.planeImages = new[] { new Sprite("RedPlane"), new Sprite("BluePlane"), new Sprite("GreenPlane") };
		// The picture starts on the first plane image, matching the player's first animator.
		planeSelect.GetComponent<Image>().sprite = planeSelect.planeImages[0];
		game.SoundOff = Picture("SoundOff", canvas, new Sprite("SoundOff")).gameObject;
		game.creditButton = Make("CreditButton", canvas).transform;
		game.creditScreen = Make("CreditScreen", canvas).transform;
		Label("CreditText", game.creditScreen, "A plane game");
		// The credit screen starts hidden. The level screen is hidden the same way further down.
		game.creditScreen.gameObject.SetActive(false);

		GameObject select = Make("SelectScreen", canvas);
		game.selectScreen = select.transform;
		WorldSelectScript worlds = select.AddComponent<WorldSelectScript>();
		SelectWorldScript pages = select.AddComponent<SelectWorldScript>();
		// One HomePage object fills three fields across the two select behaviours, and WorldPage
		// fills two.
		worlds.HomeScreen = worlds.startScreen = pages.mainScreen = Make("HomePage", select.transform);
		Label("HomeTitle", pages.mainScreen.transform, "Choose a world");
		worlds.WorldScreen = pages.worldPage = Make("WorldPage", select.transform);
		Label("WorldTitle", worlds.WorldScreen.transform, "Worlds");
		GameObject[] worldLevels = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			worldLevels[i] = Make("World" + (i + 1) + "Levels", select.transform);
			Label("World" + (i + 1) + "Title", worldLevels[i].transform, "World " + (i + 1));
		}
		// The first world's level page starts as the active one.
		worlds.level_Screen1 = worlds.Active_level_Screen = worldLevels[0];
		worlds.level_Screen2 = worldLevels[1];
		worlds.level_Screen3 = worldLevels[2];

		game.levelScreen = Make("LevelScreen", canvas).transform;
		Transform levels = Make("Levels", game.levelScreen).transform;
		for (int lvl = 1; lvl <= 3; lvl++)
		{
			GameObject buttonGO = Make("Level" + lvl + "Button", levels);
			IxdalioPSLevelButton button = buttonGO.AddComponent<IxdalioPSLevelButton>();
			button.levelToLoad = lvl;
			// The stars needed to unlock grow by two per level: level 1 needs 0, level 2 needs 2
			// and level 3 needs 4.
			button.unlockStars = (lvl - 1) * 2;
			button.goldStar = gold;
			// Each button holds its own time label, lock picture, number label and four star
			// pictures that start gray.
			button.timeScore = Label("Level" + lvl + "Time", buttonGO.transform);
			button.lockGO = Picture("Level" + lvl + "Lock", buttonGO.transform, new Sprite("Lock")).gameObject;
			button.levelGO = Label("Level" + lvl + "Number", buttonGO.transform, lvl.ToString()).gameObject;
			button.starTimeGoal = Picture("Level" + lvl + "TimeStar", buttonGO.transform, gray);
			button.starStarGoal = Picture("Level" + lvl + "StarStar", buttonGO.transform, gray);
			button.starCrashGoal = Picture("Level" + lvl + "CrashStar", buttonGO.transform, gray);
			button.starAllGoal = Picture("Level" + lvl + "AllStar", buttonGO.transform, gray);
		}
		game.levelScreen.gameObject.SetActive(false);

		game.scoreScreen = Make("ScoreScreen", canvas).transform;
		game.UITimeNumbersText = Label("TimeText", game.scoreScreen);
		game.UITimeGoalNumbersText = Label("TimeGoalText", game.scoreScreen);
		game.UIStarNumberText = Label("StarText", game.scoreScreen);
		game.radar = Add<Slider>("Radar", game.scoreScreen);
		game.pauseButton = Make("PauseButton", game.scoreScreen).transform;
		Image stick = Picture("Joystick", game.scoreScreen, new Sprite("Joystick"));
		// The joystick behaviour moves its own transform.
		stick.gameObject.AddComponent<JoyStickController>().Joystick = stick.transform;

		game.pauseScreen = Make("PauseScreen", canvas).transform;
		Label("PauseTitle", game.pauseScreen, "Paused");
		Make("ResumeButton", game.pauseScreen);
		Make("RestartButton", game.pauseScreen);

		game.completeScreen = Make("CompleteScreen", canvas).transform;
		game.completeLevelText = Label("CompleteLevelText", game.completeScreen);
		game.completeScreenTimeText = Label("CompleteTimeText", game.completeScreen);
		game.completeScreenStarsText = Label("CompleteStarsText", game.completeScreen);
		game.completeScreenCrashText = Label("CompleteCrashText", game.completeScreen);
		game.completeScreenAllText = Label("CompleteAllText", game.completeScreen);
		game.starTimeGoal = Picture("CompleteTimeStar", game.completeScreen, gray);
		game.starStarGoal = Picture("CompleteStarStar", game.completeScreen, gray);
		game.starCrashGoal = Picture("CompleteCrashStar", game.completeScreen, gray);
		game.starAllGoal = Picture("CompleteAllStar", game.completeScreen, gray);
		Make("NextButton", game.completeScreen);

		game.RateScreen = Make("RateScreen", canvas).transform;
		// The rate behaviour's RateScreen is the transform of the object it sits on.
		game.RateScreen.gameObject.AddComponent<RateScript>().RateScreen = game.RateScreen;
		Label("RateText", game.RateScreen, "Enjoying the game? Rate it!");

		game.exitScreen = Make("ExitScreen", canvas).transform;
		game.exitScreen.gameObject.AddComponent<ExitScreen>();
		Label("ExitText", game.exitScreen, "Quit the game?");

		game.MessageBox = Make("MessageBox", canvas).transform;
		game.messageDownText = Label("MessageText", game.MessageBox);
		game.totalStars = Label("TotalStars", canvas);
		Text fps = Label("FPS", canvas);
		fps.gameObject.AddComponent<fpscounter>().fpsdisplay = fps;
		// GameScene's index is 0.
		return 0;
	}

	static GameObject Pickup(string name, Transform parent, float x, float y, string type, AudioClip sound)
	{
		GameObject go = Make(name, parent, x, y, "Pickup");
		// A pickup is shrunk to 0.6, so its 1 by 1 trigger box covers 0.6 by 0.6 at the scale set
		// here.
		go.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
		Box(go, 1f, 1f, true);
		go.AddComponent<Animator>();
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<PickupVisibleScript>();
		IxdalioPSPickup pickup = go.AddComponent<IxdalioPSPickup>();
		pickup.type = type;
		pickup.goldPickupSound = sound;
		return go;
	}

	static GameObject Bird(string name, Transform parent, float x, float y)
	{
		GameObject bird = Make(name, parent, x, y, "Bird");
		Box(bird, 0.6f, 0.4f, true);
		// A bird has a kinematic body without gravity and only a trigger box.
		Body(bird, 0f, true);
		bird.AddComponent<Animator>();
		bird.AddComponent<IxdalioPSBird>();
		return bird;
	}

	static GameObject Shooter<T>(string name, Transform parent, float x, float y) where T : Component, new()
	{
		GameObject go = Make(name, parent, x, y, "Enemy");
		// A shooter starts inactive. While a scene is being built, Host defers Awake and then
		// wakes only objects that are active in the hierarchy, so the shooter's behaviour stays
		// unwoken until something activates the object.
		go.SetActive(false);
		Body(go, 0f);
		Box(go, 1f, 0.4f, false);
		go.AddComponent<T>();
		return go;
	}

	static GameObject Projectile<T>(string name) where T : Component, new()
	{
		// A projectile starts inactive at y -50, well below the ground. The shooters below receive
		// it as their Missile or TankerShot.
		GameObject go = Make(name, null, 0f, -50f);
		go.SetActive(false);
		Body(go, 0f);
		Box(go, 0.3f, 0.2f, false);
		go.AddComponent<T>();
		return go;
	}

	/// <summary>
	/// A checkpoint or the goal: a tall trigger with a Flag child; the plane comes back 3 above it.
	/// </summary>
	static Transform Checkpoint(string name, string tag, float x)
	{
		GameObject go = Make(name, null, x, -2f, tag);
		// The 12 tall trigger is centred at y -2, so it spans y -8 to 4 and crosses the whole
		// flying height above the ground.
		Box(go, 1f, 12f, true);
		IxdalioPSCheckpoint checkpoint = go.AddComponent<IxdalioPSCheckpoint>();
		checkpoint.resetPosition = new Vector2(0f, 3f);
		checkpoint.activeSprite = new Sprite("FlagActive");
		checkpoint.checkpointSound = new AudioClip("CheckpointSound");
		// The Flag child shares its checkpoint's position.
		Make("Flag", go.transform, x, -2f).AddComponent<SpriteRenderer>().sprite = new Sprite("Flag");
		return go.transform;
	}

	/// <summary>
	/// A level from x 0 to the goal at x 60, the ground's top at y -4.5.
	/// </summary>
	static int BuildLevel(int n)
	{
		AudioClip starSound = new AudioClip("StarSound");
		IxdalioPSLevel level = Make("Level").AddComponent<IxdalioPSLevel>();
		// The level's goals: 20 s for the time and at most 2 crashes.
		level.timeGoal = 20f;
		level.crashMax = 2;

		GameObject ground = Make("Ground", null, 150f, -5.5f, "Ground");
		// The 1 by 1 box is scaled by 400 by 2. Centred at 150, -5.5, the ground spans x -50 to
		// 350 and y -6.5 to -4.5.
		ground.transform.localScale = new Vector3(400f, 2f, 1f);
		Box(ground, 1f, 1f, false);

		Pickup("Star1", null, 6f, -0.55f, "Star", starSound);
		Pickup("Star2", null, 10f, -0.8f, "Star", starSound);
		Pickup("SpeedBoost", null, 14f, -1f, "Speed", starSound);
		// Fuel gets a solid box and its tag but no behaviour.
		GameObject fuel = Make("Fuel", null, 17f, -0.95f, "Fuel");
		Box(fuel, 0.5f, 0.5f, false);
		GameObject wind = Make("Wind", null, 22f, 0f);
		// The wind trigger at x 22 covers x 20.5 to 23.5 and y -4 to 4.
		Box(wind, 3f, 8f, true);
		wind.AddComponent<IxdalioPSWind>().force = 600f;
		GameObject platform = Make("Platform", null, 26f, -4f, "Platform");
		Box(platform, 3f, 1f, false);
		Bird("Bird", null, 31f, 1.1f);

		// The first checkpoint becomes the parent of the enemy plane, fire plane, tanker, tank,
		// Star3, Star4 and Bird2. The tank sits at x 8, before the checkpoint.
		Transform checkpointTR = Checkpoint("Checkpoint", "Checkpoint", 28f);
		Checkpoint("Checkpoint2", "Checkpoint", 51f);
		GameObject enemy = Shooter<EnemyAeroplaneScript>("EnemyPlane", checkpointTR, 44f, -3f);
		enemy.GetComponent<EnemyAeroplaneScript>().speed = 3f;
		GameObject missile = Projectile<MissileScript>("Missile");
		missile.GetComponent<MissileScript>().vel = 6f;
		GameObject firePlane = Shooter<FireEnemyScript>("FirePlane", checkpointTR, 50f, 4f);
		FireEnemyScript fire = firePlane.GetComponent<FireEnemyScript>();
		fire.Missile = missile;
		// The missile point is one unit to the left of the fire plane at x 50.
		fire.missileTransform = Make("MissilePoint", firePlane.transform, 49f, 4f).transform;
		GameObject shot = Projectile<TankerShotScript>("TankerShot");
		shot.GetComponent<TankerShotScript>().vel = 5f;
		GameObject tankerGO = Make("Tanker", checkpointTR, 38f, -4f);
		// The tanker starts inactive like the shooters. The three inactive attackers are handed to
		// the scene controller's lists below.
		tankerGO.SetActive(false);
		TankerScript tanker = tankerGO.AddComponent<TankerScript>();
		tanker.TankerShot = shot;
		// The muzzle is 0.6 above the tanker.
		tanker.TankerShotTransform = Make("Muzzle", tankerGO.transform, 38f, -3.4f).transform;
		GameObject tank = Make("Tank", checkpointTR, 8f, -4.1f);
		Box(tank, 1f, 0.8f, false);
		tank.AddComponent<TankScript>();
		Pickup("Star3", checkpointTR, 34f, 1.2f, "Star", starSound);
		Pickup("Star4", checkpointTR, 45f, 3.5f, "Star", starSound);
		Bird("Bird2", checkpointTR, 41f, 1f);

		GameObject fireGO = Make("Fire", null, 54f, -4f, "Fire");
		fireGO.AddComponent<PolygonCollider2D>();
		fireGO.AddComponent<CameraVisibleScript>();

		SceneControllerScript scene = Make("SceneController").AddComponent<SceneControllerScript>();
		scene.enemyAeroplanes = new List<GameObject> { enemy };
		scene.fireEnemyAeroplane = new List<GameObject> { firePlane };
		scene.Tankers = new List<GameObject> { tankerGO };

		// The goal is a checkpoint tagged Goal at x 60, with GoalScript added on top.
		Checkpoint("Goal", "Goal", 60f).gameObject.AddComponent<GoalScript>();
		// The index returned is n, so Level_3 loads as scene 3.
		return n;
	}
}
