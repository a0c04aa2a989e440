/*
 * Drives one button on the level select screen: when enabled it fills in the level's best time and
 * goal stars, saves that level's star count, and locks or unlocks itself from the player's total
 * stars. Clicking an unlocked button hides the list, tints the camera by level range and loads the
 * level, while a locked one shows how many stars are missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class IxdalioPSLevelButton : MonoBehaviour {

	public int unlockStars = 0;
	
	[Tooltip("Reference to the time score")]
	public Text timeScore;

	[Tooltip("Level this button loads")]
	public int levelToLoad;
	
	public GameObject lockGO;
	public GameObject levelGO;

	 // Loose references
	private IxdalioPSCamera cam;
	
	[Tooltip("Reference to time goal star")]
	public Image starTimeGoal;
	
	[Tooltip("Reference to star goal star")]
	public Image starStarGoal;
	
	[Tooltip("Reference to crash goal star")]
	public Image starCrashGoal;
	
	[Tooltip("Reference to all goal star")]
	public Image starAllGoal;
	
	[Tooltip("Reference to gold star prefab")]
	public Sprite goldStar;
	
	private IxdalioPSGameController game;
	
	public void UpdateScore() {
		timeScore.text = PlayerPrefs.GetString("level_" + levelToLoad + "_niceTime", "0:00:00");

		bool[] stars = IxdalioPSGameController.instance.GetLevelStars (levelToLoad, false);

		int counter = 0;
		
		if (stars[0]) {
			starTimeGoal.sprite = goldStar;
			counter++;
		}
		if (stars[1]) {
			starStarGoal.sprite = goldStar;
			counter++;
		}
		if (stars[2]) {
			starCrashGoal.sprite = goldStar;
			counter++;
		}
		if (stars[3]) {
			starAllGoal.enabled = true;
			starAllGoal.sprite = goldStar;
			counter++;
		}
				
		// Rewrites the level's saved star count from the recomputed stars, then refreshes the
		// controller's total.
		PlayerPrefs.SetInt("level_"+ levelToLoad + "_levelStars", counter);

		IxdalioPSGameController.instance.GetLevelStarCount();
	}
	
	public void Start() {
		starAllGoal.enabled = false;
	}

	public void Click() {
		// lockGO is active exactly when CheckIfUnlocked found too few stars.
		if (!lockGO.activeInHierarchy) {
			// Hides the grandparent, which holds the list of level buttons.
			gameObject.transform.parent.parent.gameObject.SetActive(false);
			if (levelToLoad > 0 && levelToLoad < 11)
			{
				IxdalioPSCamera.instance.GetComponent<Camera>().backgroundColor = new Color32(212, 236, 246, 255);
			}
			else if (levelToLoad > 10 && levelToLoad < 21)
			{
				IxdalioPSCamera.instance.GetComponent<Camera>().backgroundColor = new Color32(32, 52, 152, 255);
			}
			IxdalioPSGameController.instance.LoadLevel(levelToLoad);
		} else
		{
			game.messageDownText.text = " You need " + (unlockStars - game.allStarCounter) + " more Stars to unlock " + levelToLoad + " Level";
			game.MessageBox.gameObject.SetActive(true);
		}
	}

	public void OnEnable() {
		game = IxdalioPSGameController.instance;
		// The 0.01 and 0.02 second delays run UpdateScore before CheckIfUnlocked, so the unlock
		// check sees the total UpdateScore just recomputed.
		Invoke ("UpdateScore", 0.01f);
		Invoke ("CheckIfUnlocked", 0.02f);
	}

	public void CheckIfUnlocked() {
		if (IxdalioPSGameController.instance.allStarCounter >= unlockStars) {
			lockGO.SetActive(false);
			levelGO.SetActive(true);
		} else {
			lockGO.SetActive(true);
			levelGO.SetActive(false);
		}
	}
}
