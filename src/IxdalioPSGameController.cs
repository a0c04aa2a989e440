/*
 * Central persistent controller: one instance survives scene loads, switches UI screens by a
 * string mode, loads numbered level scenes with a fade, and turns progress saved in PlayerPrefs
 * into goal stars and totals. Mode stores the mode, ModeDisable hides the shared screens, and
 * ModeActivate shows the screens, music and overlay for that mode. LoadLevel runs a timed chain:
 * fade in, load the scene, wait for loading to end, then restart the player and enter Game.
 * GetLevelStars compares run or best values under level_ and currentLevel_0 keys with each level's
 * goals, and GetLevelStarCount sums per-level stars into allStarCounter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IxdalioPSGameController : MonoBehaviour {

	public static IxdalioPSGameController instance;

	/// <summary>
	/// Holds one of Start, Main, Select, Pause, Game or Complete; ModeActivate and ExitScreen
	/// compare it by exact string, so any other value shows no mode screen.
	/// </summary>
	public string mode = "Start";

	public bool useGameOverlay = true;
	public bool playMusic = true;
	public AudioClip gameMusic;
	public AudioClip menuMusic;
	[HideInInspector] public int currentLvl;
	[HideInInspector] public int allStarCounter;
	public Animator fadeUI;

	public IxdalioPSPlayer player;
	public Text UITimeNumbersText;
	public Text UITimeGoalNumbersText;
	public Text UIStarNumberText;
	public IxdalioPSLevel level;
	
	public Transform selectScreen;
	public Transform startScreen;
	public Transform pauseScreen;
	public Transform completeScreen;
	public Transform scoreScreen;
	
	public Transform gameOverlay;
	public Transform pauseButton;
	public Transform creditButton;
	public Transform levelScreen;
	public Transform RateScreen;
	public Transform exitScreen;

	public Transform creditScreen;
	
	public Slider radar;
	public Transform goal;
	public float startPos;

	public Transform MessageBox;

	public Text messageDownText;

	public Text totalStars;

	public SceneControllerScript sceneController;

	public GameObject SoundOff;

	private IxdalioPSCamera cam;

	public Image starTimeGoal;
	public Image starStarGoal;
	public Image starCrashGoal;
	public Image starAllGoal;
	public Sprite goldStar;
	public Sprite grayStar;
	public Text completeScreenTimeText;
	public Text completeScreenStarsText;
	public Text completeScreenCrashText;
	public Text completeScreenAllText;
	public Text completeLevelText;

	/// <summary>
	/// Completions counted while the game is unrated; the rate screen appears on every second one.
	/// </summary>
	private int gameCount;

	public void OnApplicationQuit() {
		instance = null;
	}
	
	public void Awake() {
		// A second copy, such as one in a reloaded scene, destroys itself, so the static instance
		// and its screen references stay with the first object.
		if (instance != null) {
			Destroy(gameObject);
		} else {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}

	public void Start() {
		player = IxdalioPSPlayer.instance;
		// Records the player's x at startup; setRadarValue measures progress from here in every
		// level, so the player instance must already exist and be placed.
		startPos = player.transform.position.x;
		cam = IxdalioPSCamera.instance;
		Mode("Start");
		fadeUI.Play("FadeOut");
		totalStars.text = string.Empty;
	}
	
	public void Mode(string m) {
		mode = m;
		ModeDisable();
		ModeActivate();
	}

	public void ModeDisable() {
		pauseScreen.gameObject.SetActive(false);
		selectScreen.gameObject.SetActive(false);
		pauseButton.gameObject.SetActive(false);
		completeScreen.gameObject.SetActive(false);
		RateScreen.gameObject.SetActive(false);
		scoreScreen.gameObject.SetActive(false);
		startScreen.gameObject.SetActive(false);
		exitScreen.gameObject.SetActive(false);
		MessageBox.gameObject.SetActive(false);
	}

	/// <summary>
	/// Toggles the saved Sound flag, where 0 means music on and 1 means off, and applies it at
	/// once; ModeActivate reads the same flag when entering Start.
	/// </summary>
	public void ManageSound() {
		if (PlayerPrefs.GetInt("Sound") == 0) {
			PlayerPrefs.SetInt("Sound",1);
			playMusic = false;
			SoundController.instance.StopMusic(true);
			SoundController.instance.PlayMusic(null, 0.0f, 1f, true);
			SoundOff.SetActive(true);
		} else {
			PlayerPrefs.SetInt("Sound",0);
			playMusic = true;
			SoundController.instance.PlayMusic(menuMusic, 1f, 1f, true);
			SoundOff.SetActive(false);
		}
	}
	
	public void ModeActivate() {
		pauseButton.gameObject.SetActive(false);
		// Every mode starts at normal time speed; only Pause lowers it afterwards.
		Time.timeScale = 1f;
		if (mode == "Start") {
			totalStars.text = string.Empty;
			startScreen.gameObject.SetActive(true);
			creditButton.gameObject.SetActive(true);
			if (PlayerPrefs.GetInt("Sound") == 0) {
				playMusic = true;
				SoundOff.SetActive(false);
			} else {
				playMusic = false;
				SoundOff.SetActive(true);
			}

			Debug.Log("PlayMusic is " + playMusic);

			if (playMusic) {
				SoundController.instance.PlayMusic(menuMusic, 1f, 1f, true);
			}

			if (useGameOverlay) {
				gameOverlay.gameObject.SetActive(true);
			}
		} else if (mode == "Main") {
			SaveData.LoadProgress();
			creditButton.gameObject.SetActive(true);
			totalStars.text = string.Empty;
			selectScreen.gameObject.SetActive(true);

			if (playMusic) {
				SoundController.instance.PlayMusic(menuMusic, 1f, 1f, true);
			}

			if (useGameOverlay) {
				gameOverlay.gameObject.SetActive(true);
			}

		} else if (mode == "Select") {
			creditButton.gameObject.SetActive(false);
			levelScreen.gameObject.SetActive(true);
			// Recomputed before display because GetLevelStars may have raised MaxLvl since the
			// last sum.
			GetLevelStarCount();
			totalStars.text = " Total Stars : " + allStarCounter;

			if (playMusic) {
				SoundController.instance.PlayMusic(menuMusic, 1f, 1f, true);
			}

			if (useGameOverlay) {
				gameOverlay.gameObject.SetActive(true);
			}
		} else if (mode == "Pause") {
			// Slows the game to a thousandth of normal speed rather than stopping it; scaled
			// Invoke timers, such as the level timer, slow with it.
			Time.timeScale = 0.001f;
			totalStars.text = string.Empty;
			if (useGameOverlay) {
				gameOverlay.gameObject.SetActive(true);
			}
			player.sound.volume = 0f;
			pauseScreen.gameObject.SetActive(true);
			if (playMusic) {
				SoundController.instance.PlayMusic(menuMusic, 1f, 1f, true);
			}
		} else if (mode == "Game") {
			pauseButton.gameObject.SetActive(true);
			player.gameObject.SetActive(true);
			scoreScreen.gameObject.SetActive(true);
			
			// Looks up the goal in the newly loaded level scene by tag, so each level scene needs
			// an object tagged Goal.
			goal = GameObject.FindGameObjectWithTag("Goal").transform;
			totalStars.text = string.Empty;

			if (useGameOverlay) {
				gameOverlay.GetComponent<IxdalioPSGameOverlay>().Disable();
			}
			if (playMusic) {
				SoundController.instance.PlayMusic(gameMusic, 1f, 1f, true);
			}
		} else if (mode == "Complete") {
			goal = null;
			if (playMusic) {
				SoundController.instance.PlayMusic(menuMusic, 1f, 1f, true);
			}
			if (useGameOverlay) {
				gameOverlay.gameObject.SetActive(true);
			}
			completeScreen.gameObject.SetActive(true);
			completeLevelText.text = "Level " + currentLvl + " Complete";

			int goalCount = 0;

			// Passing true reads this run's values from the currentLevel_0 keys but compares them
			// with the goals saved under level_ for currentLvl.
			bool[] levelStars = GetLevelStars(currentLvl, true);
			
			// The currentLevel_0 keys hold only the last finished run, written by
			// IxdalioPSLevel.Goal.
			completeScreenTimeText.text = PlayerPrefs.GetString("currentLevel_" + 0 + "_niceTime");
			if (levelStars[0]) {
				starTimeGoal.sprite = goldStar;
				goalCount++;
			} else {
				starTimeGoal.sprite = grayStar;
			}
			completeScreenStarsText.text = PlayerPrefs.GetInt("currentLevel_" + 0 + "_stars") + " / " + PlayerPrefs.GetInt("level_" + currentLvl + "_starMax");
			if (levelStars[1]) {
				starStarGoal.sprite = goldStar;
				goalCount++;
			} else {
				starStarGoal.sprite = grayStar;
			}
			// The stored crash value starts at 1, so subtracting 1 shows actual crashes; a stored
			// 3 shows as 2.
			completeScreenCrashText.text = (PlayerPrefs.GetInt("currentLevel_" + 0 + "_crash") - 1) + " / " + PlayerPrefs.GetInt("level_" + currentLvl + "_crashMax");
			if (levelStars[2]) {
				starCrashGoal.sprite = goldStar;
				goalCount++;
			} else {
				starCrashGoal.sprite = grayStar;
			}
			// Counts only the first three goals, so the text is out of 3 before the all-goals star
			// is added.
			completeScreenAllText.text = goalCount + " / 3";
			if (levelStars[3]) {
				starAllGoal.sprite = goldStar;
				goalCount++;
			} else {
				starAllGoal.sprite = grayStar;
			}
			GetLevelStarCount();
			totalStars.text = " Total Stars : " + allStarCounter;
			
			if( !PlayerData.GetInstance().HasRatedGame)
			{
				++gameCount;
				// With the counter reset to zero, the rate screen opens on the second, fourth and
				// later even completions.
				if (gameCount > 1) {
					RateScreen.gameObject.SetActive(true);
					gameCount = 0;
				}
			}
		}
	}
	
	private void Update() {
		setRadarValue();
		ExitScreen ();
	}

	private void ExitScreen () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// Escape in a menu mode shows an interstitial ad and the quit dialog; during play it
			// pauses instead.
			if (mode == "Start" || mode == "Main" || mode == "Pause" || mode == "Select" || mode == "Complete") {
				GoogleAdsController.GetInstance.ShowInterstitial();
				exitScreen.gameObject.SetActive(true);
			}
			if (mode == "Game"){
				Mode("Pause");
			}
		}
	}

	public void setRadarValue() {
		if (player != null && goal != null) {
			// Fraction of the way from startPos to the goal: with startPos 0, goal at x 200 and
			// player at x 50 the value is 0.25.
			float range = (player.transform.position.x - startPos) / (goal.position.x - startPos);
			radar.value = range;
		}
	}
	
	public void NextLevel() {

		GetLevelStarCount();
		// The next level needs twice the current level number in total stars; at level 3 that is
		// 6, and with 4 stars the message asks for 2 more.
		int prevYellow = currentLvl * 2;
		if (allStarCounter >= prevYellow) {
			Mode("Game");
			GoogleAdsController.GetInstance.ShowInterstitial();
			LoadLevel(currentLvl + 1);
			// Holds the player body still while the fade and scene load run.
			player.cacheRB.isKinematic = true;
			Time.timeScale = 1f;
		} else {
			messageDownText.text = "You need " + (prevYellow - allStarCounter) + " more Stars to unlock " + (currentLvl + 1) + " Level";
			MessageBox.gameObject.SetActive(true);
		}
	}

	public void OkClick() {
		MessageBox.gameObject.SetActive(false);
	}

	public void ExitScreenYes() {
		Application.Quit();
	}

	public void ExitScreenNo() {
		exitScreen.gameObject.SetActive(false);
	}

	public void OnCreditClick() {
		creditScreen.gameObject.SetActive(true);
	}

	public void OnCreditBack() {
		creditScreen.gameObject.SetActive(false);
	}
	
	public void RestartLevel() {
		LoadLevel(currentLvl);
		player.cacheRB.isKinematic = true;
		Time.timeScale = 1f;
	}
	
	private bool loadingLevel;

	public void LoadLevel(int lvl) {
		// The flag ignores repeated calls until LoadingLevel clears it, so several clicks during
		// the fade start only one load.
		if (loadingLevel == false) {
			loadingLevel = true;
			currentLvl = lvl;
			fadeUI.Play ("FadeIn");
			// The scene loads one second into the fade-in, and readiness checks begin half a
			// second later.
			Invoke("LoadLevelInvoke", 1f);
			Invoke("LoadingLevel", 1.5f);
		}
	}
	
	public void LoadLevelInvoke() {
		SceneManager.LoadScene("Level_" + currentLvl);
	}
	
	public void LoadingLevel() {
		// Polls every 0.1 seconds until the scene has finished loading, because Mode("Game") needs
		// the new scene's Goal object.
		if (Application.isLoadingLevel) {
			Invoke("LoadingLevel", 0.1f);
		} else {
			fadeUI.Play("FadeOut");
			loadingLevel = false;
			player.Restart();
			Mode("Game");
		}
	}

	private int currentLevel;

	/// <summary>
	/// Sums the best star count of each level from 1 to MaxLvl. MaxLvl is raised only by GetLevelStars.
	/// </summary>
	public void GetLevelStarCount() {
		// MaxLvl is the highest level number GetLevelStars has been asked about, so levels above
		// it add nothing; a level with no saved levelStars adds 0.
		int maxLvl = PlayerPrefs.GetInt("MaxLvl");
		int count = 0;
		for (int i = 1; i <= maxLvl; i++) {
			count += PlayerPrefs.GetInt("level_" + i + "_levelStars");
		}
		allStarCounter = count;
	}

	/// <summary>
	/// Returns bool array for time star goal etc. for given level and current level
	/// </summary>
	/// <param name="_lvl">_lvl</param>
	/// <param name="currentLevel">If set to <c>true</c> current level.</param>
	public bool[] GetLevelStars(int _lvl, bool currentLevel) {
		// Any query, even one only for display, raises MaxLvl to this level, which widens the sum
		// in GetLevelStarCount.
		if (PlayerPrefs.GetInt("MaxLvl") < _lvl) {
			PlayerPrefs.SetInt("MaxLvl", _lvl);
		}
		string lvlString = "level_";
		int lvl = _lvl;
		if (currentLevel) {
			lvlString = "currentLevel_";
			lvl = 0;
		}
		bool[] stars = new bool[4];
		// The time goal needs a strictly lower whole-second time; both values were stored
		// truncated to int.
		int playerTime = PlayerPrefs.GetInt(lvlString + lvl + "_time");
		int goalTime = PlayerPrefs.GetInt("level_" + _lvl + "_timeGoal");
		if (playerTime < goalTime) {
			stars[0] = true;
		}
		int countStars = PlayerPrefs.GetInt(lvlString + lvl + "_stars");
			int maxStars = PlayerPrefs.GetInt("level_" + _lvl + "_starMax");
		// The star goal needs at least 70% of the level's stars, for example 7 of 10; with no
		// saved maximum it is never given.
		if (maxStars > 0) {
			if (countStars >= maxStars * 0.7f) {
				stars[1] = true;
			}
		}
		int crashCount = PlayerPrefs.GetInt(lvlString + lvl + "_crash");
		int crashCountGoal = PlayerPrefs.GetInt("level_" + _lvl + "_crashMax");
		// A stored 0 means no run recorded; otherwise the value is crashes plus one, so 3 with
		// crashMax 2 earns the star.
		if (crashCount != 0) {
			if ((crashCount - 1) <= crashCountGoal) {
			 	stars[2] = true;
			}
		}
		if ((stars[0]) && (stars[1]) && (stars[2])) {
			stars[3] = true;
		}
		// A saved all flag of 1 grants the fourth star even when the goals recomputed here fail.
		int star_all = PlayerPrefs.GetInt(lvlString + lvl + "_all");
		if (star_all == 1) {
			stars[3] = true;
		}
		return stars;
	}
}
