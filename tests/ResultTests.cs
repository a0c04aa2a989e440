/*
 * Checks what follows a run: the complete screen and the saved records, star goals worked out from
 * stored records, unlocking the next level, pausing, the rate prompt and ghost playback of crashed
 * attempts. Records live in PlayerPrefs under level_N_ keys, which the tests both seed and read
 * back. Tests that start the game again reuse the same data folder to show what is kept.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultTests : Game
{
	/// <summary>
	/// Gives the sprite name of a UI Image, which tells gold stars from gray ones.
	/// </summary>
	static string Sprite(string image) { return Find(image).GetComponent<Image>().sprite.name; }

	[Fact]
	public void GoalKeepsRecordsAndShowsTheCompleteScreen()
	{
		PlayLevel1();
		FlyTo(59.5f);
		// The goal reuses CheckpointFX, and at least three more bursts follow over 2 s while the
		// engine stops and the body turns kinematic.
		int goalEffects = Particles("CheckpointFX");
		Run("wait 2");
		Assert.True(Particles("CheckpointFX") >= goalEffects + 3);
		Assert.False(IxdalioPSPlayer.instance.engineOn);
		Assert.True(Body.isKinematic);
		Run("wait 1.5");
		Assert.Equal("Complete", game.mode);
		Assert.Equal("Level 1 Complete", Text("CompleteLevelText"));
		// The time reads minutes, seconds and hundredths, so this pattern allows a run of 3 to
		// just under 10 seconds.
		Assert.Matches("^0:0[3-9]:[0-9][0-9]$", Text("CompleteTimeText"));
		Assert.Equal("3 / 4", Text("CompleteStarsText"));
		Assert.Equal("0 / 2", Text("CompleteCrashText"));
		Assert.Equal("3 / 3", Text("CompleteAllText"));
		Assert.Equal("GoldStar", Sprite("CompleteAllStar"));
		Assert.Equal(" Total Stars : 4", Text("TotalStars"));
		Assert.Equal(Text("CompleteTimeText"), PlayerPrefs.GetString("level_1_niceTime"));
		// With three of four stars and no crashes, level 1 earns all three goals and counts 4
		// stars in total, saved as level_1_levelStars.
		Assert.Equal(4, PlayerPrefs.GetInt("level_1_levelStars"));
	}

	[Fact]
	public void StarGoalsFollowTheRecords()
	{
		PlayerPrefs.SetInt("level_5_starMax", 10);
		PlayerPrefs.SetInt("level_5_crashMax", 2);
		// Reading level 5's stars from otherwise empty records gives none and raises MaxLvl to 5.
		Assert.Equal(new[] { false, false, false, false }, game.GetLevelStars(5, false));
		Assert.Equal(5, PlayerPrefs.GetInt("MaxLvl"));
		PlayerPrefs.SetInt("level_5_time", 19);
		PlayerPrefs.SetInt("level_5_timeGoal", 20);
		PlayerPrefs.SetInt("level_5_stars", 7);
		PlayerPrefs.SetInt("level_5_crash", 3);
		// A time of 19 is under the goal of 20, 7 of 10 stars is enough, and 3 crashes with
		// crashMax 2 still passes; the fourth entry is true when the first three are.
		Assert.Equal(new[] { true, true, true, true }, game.GetLevelStars(5, false));
		PlayerPrefs.SetInt("level_5_time", 20);
		PlayerPrefs.SetInt("level_5_stars", 6);
		PlayerPrefs.SetInt("level_5_crash", 4);
		// A time of 20 equals the goal and fails, 6 of 10 stars fails, and 4 crashes fail.
		Assert.Equal(new[] { false, false, false, false }, game.GetLevelStars(5, false));
		PlayerPrefs.SetInt("level_5_all", 1);
		// Setting level_5_all alone turns on the fourth entry.
		Assert.Equal(new[] { false, false, false, true }, game.GetLevelStars(5, false));
	}

	[Fact]
	public void NextLevelNeedsTwoStarsALevelAndRestartStartsAfresh()
	{
		PlayLevel1();
		FinishLevel();
		// Setting level 1's stars to 1 leaves level 2 one short of the two it needs.
		PlayerPrefs.SetInt("level_1_levelStars", 1);
		Run("click GameController NextLevel");
		Assert.Equal("You need 1 more Stars to unlock 2 Level", Text("MessageText"));
		PlayerPrefs.SetInt("level_1_levelStars", 2);
		Assert.Contains("Interstitial ad shown", Printed("click GameController OkClick", "click GameController NextLevel", "wait 2"));
		Assert.Equal("Level_2", Application.loadedLevelName);
		Assert.Equal("Game", game.mode);
		FlyTo(8f);
		// Restarting reloads Level_2 with the timer, the star count and the plane's position
		// reset.
		Run("click GameController RestartLevel", "wait 2");
		Assert.Equal("Level_2", Application.loadedLevelName);
		Assert.Equal("0:00:00", Text("TimeText"));
		Assert.Equal("0 / 4", Text("StarText"));
		Assert.Equal(Vector3.zero, Plane.position);
	}

	[Fact]
	public void EscapePausesTheGame()
	{
		PlayLevel1();
		Run("tap 0.1", "key Escape");
		Assert.Equal("Pause", game.mode);
		// Pausing slows time to 0.001 instead of stopping it and mutes the player's engine sound;
		// resuming and then tapping restore a time scale of 1 and a volume of 0.25.
		Assert.Equal(0.001f, Time.timeScale);
		Assert.Equal(0f, IxdalioPSPlayer.instance.sound.volume);
		Assert.NotNull(Find("PauseTitle"));
		Run("click GameController Mode Game", "tap 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Find("PauseScreen"));
		Assert.Equal(0.25f, IxdalioPSPlayer.instance.sound.volume);
	}

	[Fact]
	public void RatePromptEverySecondCompletionUntilRated()
	{
		PlayLevel1();
		FinishLevel();
		Assert.Null(Find("RateScreen"));
		Run("click GameController RestartLevel", "wait 2");
		FinishLevel();
		// The first completion brings no prompt, but the second one shows it.
		Assert.NotNull(Find("RateScreen"));
		Run("click RateScreen Later");
		Assert.Null(Find("RateScreen"));
		game.Mode("Complete");
		game.Mode("Complete");
		Assert.Contains("market://", Printed("click RateScreen Yes"));
		Assert.True(PlayerData.GetInstance().HasRatedGame);
		Application.Quit();
		// The flag is cleared in memory before the game starts again, yet it reads true
		// afterwards, so it is reloaded from the data folder; once rated, two completions bring no
		// prompt.
		PlayerData.GetInstance().HasRatedGame = false;
		Program.Start(folder);
		game = IxdalioPSGameController.instance;
		Run("click GameController Mode Main");
		Assert.True(PlayerData.GetInstance().HasRatedGame);
		game.Mode("Complete");
		game.Mode("Complete");
		Assert.Null(Find("RateScreen"));
	}

	[Fact]
	public void CrashedAttemptPlaysBackAsAGhost()
	{
		PlayLevel1();
		FlyTo(7f);
		GameObject ghost = Find("Ghosts").transform.GetChild(0).gameObject;
		// Waits up to 10 s of game time for the camera to switch to the first ghost, which replays
		// the attempt that crashed near x = 7.
		for (int i = 0; i < 100 && IxdalioPSCamera.instance.follow != ghost.transform; i++)
		{
			Run("wait 0.1");
		}
		Assert.True(ghost.activeSelf);
		Assert.Equal(1, Particles("GhostStartFX"));
		Vector3 early = ghost.transform.position;
		Run("wait 1");
		// Within a second the ghost moves on more than 2 units, trailing smoke, and its death
		// effect fires 3 seconds later.
		Assert.True(ghost.transform.position.x > early.x + 2f);
		Assert.True(Particles("GhostSmokeFX") > 10);
		Run("wait 3");
		Assert.Equal(1, Particles("GhostDeathFX"));
		// Further crashes add Ghost2, and the camera follows it; restarting the level removes both
		// ghosts.
		Run("tap 0.1", "wait 3", "tap 0.1", "wait 8");
		Assert.NotNull(Find("Ghost2"));
		Assert.Same(Find("Ghost2").transform, IxdalioPSCamera.instance.follow);
		Run("click GameController RestartLevel", "wait 2");
		Assert.Null(Find("Ghost1"));
		Assert.Null(Find("Ghost2"));
	}
}
