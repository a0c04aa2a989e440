/*
 * Runs one level scene: counts its star pickups, times the run, counts crashes, and on reaching
 * the goal saves best results and this run's results to PlayerPrefs before asking the game
 * controller to show the Complete screen. Start links it to the persistent IxdalioPSGameController
 * and fills the UI; StartTimer, StopTimer, Crash and Goal are called from outside as the run
 * proceeds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class IxdalioPSLevel : MonoBehaviour {
	
	// Loose references
	private IxdalioPSCamera cam;
	private IxdalioPSFXController FX;
	private IxdalioPSGameController game;

	public float timeGoal = 20f;
	private float levelTimer;
	private float lastTimerTime;
	public string niceTimeGoal;
	
	public int starCounter;
	private int starMax;
	private int crashCounter;
	public int crashMax;

	private float timerUpdate = 0.01f; // How fast we update the timer
	
	private bool recordTime;
	private bool recordStars;
	private bool recordCrash;

	private string niceTime;

	public void GetReferencesToSingletons () {
		cam = IxdalioPSCamera.instance;
		game = IxdalioPSGameController.instance;
		FX = IxdalioPSFXController.instance;
	}

	public void Start () {
		GetReferencesToSingletons();
		if (game == null) { // For editor when playing directly in scene
			this.enabled = false;
			return;
		}
		niceTimeGoal = NiceTime(timeGoal);
		game.UITimeGoalNumbersText.text = "/ " + niceTimeGoal;
		CountStarsInLevel();
		game.UITimeNumbersText.text = "0:00:00";
		IxdalioPSPlayer.instance.Restart();
		UpdateStars();
		game.level = this;
		// Crash counts start at 1, so saved crash values are crashes plus one and a saved 0 can
		// mean no record.
		crashCounter = 1;
	}

	public void CountStarsInLevel() {
		// Counts only the active Star pickups present when Start runs.
		IxdalioPSPickup[] pickups = (IxdalioPSPickup[])FindObjectsOfType(typeof(IxdalioPSPickup));
		for (int i = 0; i < pickups.Length; i++) {
			if (pickups[i].type == "Star") {
				starMax++;
			}
		}
	}

	public void UpdateStars() {
		game.UIStarNumberText.text = starCounter + " / " + starMax;
	}

	public void TimeLevel() {	
		// Adds the time since the last call and reschedules itself until StopTimer cancels it.
		levelTimer += Time.time - lastTimerTime;
		lastTimerTime = Time.time;
		niceTime = NiceTime(levelTimer);
		game.UITimeNumbersText.text = niceTime;
		Invoke("TimeLevel", timerUpdate);
	}

	/// <summary>
	/// Formats seconds as minutes:seconds:hundredths; 75.5 gives minutes 1, seconds 15 and
	/// hundredths 7550 % 100 = 50, so 1:15:50.
	/// </summary>
	public string NiceTime(float f) {
		int minutes = Mathf.FloorToInt(f / 60);
		int seconds = Mathf.FloorToInt (f - minutes * 60);
		int milliSeconds = Mathf.FloorToInt((f * 100) % 100);
		return string.Format("{0:0}:{1:00}:{2:00}", minutes, seconds, milliSeconds);
	}

	public void StopTimer() {
		CancelInvoke ("TimeLevel");
	}

	public void StartTimer() {
		// Resets the reference time so time spent stopped, such as after a crash, is not added to
		// levelTimer.
		lastTimerTime = Time.time;
		Invoke("TimeLevel", timerUpdate);
	}

	public void Crash() {
		StopTimer();
		crashCounter++;
	}

	public void Goal() {
		StopTimer();

		// Best time is kept in whole seconds, lower wins and 0 means no record; the time goal and
		// display string are saved only with a new best.
		float recordTimePlayer = PlayerPrefs.GetInt("level_" + game.currentLvl + "_time");
		if (recordTimePlayer > levelTimer || recordTimePlayer == 0) {
			PlayerPrefs.SetInt("level_" + game.currentLvl + "_time", (int)levelTimer);
			PlayerPrefs.SetInt("level_" + game.currentLvl + "_timeGoal", (int)timeGoal);
			PlayerPrefs.SetString("level_" + game.currentLvl + "_niceTime", niceTime);
			recordTime = true;
		}
		
		float recordStarPlayer = PlayerPrefs.GetInt("level_" + game.currentLvl + "_stars");
		// A higher star count wins, and the level's star maximum is saved with it.
		if (recordStarPlayer < starCounter) {
			PlayerPrefs.SetInt("level_" + game.currentLvl + "_stars", starCounter);
			PlayerPrefs.SetInt("level_" + game.currentLvl + "_starMax", starMax);
			recordStars = true;
		}
		
		int recordCrashPlayer = PlayerPrefs.GetInt("level_" + game.currentLvl + "_crash");
		// A lower crash value wins, with 0 again meaning none.
		if (recordCrashPlayer > crashCounter || recordCrashPlayer == 0) {
			PlayerPrefs.SetInt("level_" + game.currentLvl + "_crash", crashCounter);
			PlayerPrefs.SetInt("level_" + game.currentLvl + "_crashMax", crashMax);
			recordCrash = true;
		}
		
		int allStats = 0;
		// These checks judge this run alone, independent of the records above.
		if (timeGoal >= levelTimer) {
			allStats+=1;
		}
		if (starMax*0.7f <= starCounter) {
			allStats+=1;
		}
		if (crashMax >= crashCounter-1) {
			allStats+=1;
		}

		PlayerPrefs.SetInt("currentLevel_" + 0 + "_time", (int)levelTimer);
		PlayerPrefs.SetString("currentLevel_" + 0 + "_niceTime", niceTime);
		PlayerPrefs.SetInt("currentLevel_" + 0 + "_stars", starCounter);
		PlayerPrefs.SetInt("currentLevel_" + 0 + "_crash", crashCounter);

		// Meeting all three goals is worth 4, counting the all-goals star, so levelStars ranges
		// from 0 to 4 and only ever rises here.
		if (allStats == 3) {
			allStats = 4;
			PlayerPrefs.SetInt("level_" + game.currentLvl + "_all",1);
			PlayerPrefs.SetInt("currentLevel_" + 0 + "_all", 1);
		} else {
			PlayerPrefs.SetInt("currentLevel_" + 0 + "_all", 0);
		}
		
		if (PlayerPrefs.GetInt("level_" + game.currentLvl + "_levelStars") < allStats) {
			PlayerPrefs.SetInt("level_" + game.currentLvl + "_levelStars", allStats);
		}
		
		// The Complete screen opens three seconds after the goal.
		Invoke("GoalAfter", 3f);		
	}
	
	public void GoalAfter() {
		game.Mode("Complete");
	}
}
