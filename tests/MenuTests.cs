/*
 * Covers the start screen, the sound toggle, the menu pages, the exit screen, the level buttons
 * and plane selection, mostly on fresh PlayerPrefs in a new temp folder. Run sends clicks to
 * controller methods by object name and method name, and a screen counts as shown when Find
 * returns its object. Two tests quit and start again on the same folder to show which settings are
 * kept.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
	/// <summary>
	/// The music source used by menus and levels; its clip and playing state show what the sound
	/// toggle did.
	/// </summary>
	static AudioSource Music { get { return SoundController.instance.music; } }

	[Fact]
	public void StartScreenFadesInWithMenuMusic()
	{
		Run("wait 0.5");
		Assert.Equal("Start", game.mode);
		Assert.True(Find("StartScreen").activeInHierarchy);
		Assert.Null(Find("SoundOff"));
		Assert.True(Music.isPlaying);
		Assert.Equal("MenuMusic", Music.clip.name);
		// Half a second after start, the overlay image still has an alpha above 0.2.
		Assert.True(Find("GameOverlay").GetComponent<Image>().color.a > 0.2f);
	}

	[Fact]
	public void SoundToggleHoldsAtTheNextStart()
	{
		Run("click GameController ManageSound");
		Assert.False(Music.isPlaying);
		Assert.NotNull(Find("SoundOff"));
		Run("click GameController Mode Main");
		// Switching menus does not restart music that the sound toggle stopped.
		Assert.False(Music.isPlaying);
		Application.Quit();
		// Starting again on the same folder reloads the sound-off setting, so no music plays until
		// sound is toggled back on.
		Program.Start(folder);
		Assert.NotNull(Find("SoundOff"));
		Assert.False(Music.isPlaying);
		Run("click GameController ManageSound");
		Assert.Null(Find("SoundOff"));
		Assert.Equal("MenuMusic", Music.clip.name);
		Assert.True(Music.isPlaying);
	}

	[Fact]
	public void MenusOpenWorldsLevelsAndCredits()
	{
		Run("click GameController Mode Main", "wait 0.1");
		Assert.NotNull(Find("HomePage"));
		Assert.Null(Find("StartScreen"));
		// SelectWorld replaces the world page with world 1's levels, FromLevelGoBack returns to
		// the world page, and GoHome returns to the home page.
		Run("click SelectScreen GoToWorldPage", "click SelectScreen SelectWorld");
		Assert.NotNull(Find("World1Levels"));
		Assert.Null(Find("WorldPage"));
		Run("click SelectScreen FromLevelGoBack");
		Assert.NotNull(Find("WorldPage"));
		Run("click SelectScreen GoHome");
		Assert.NotNull(Find("HomePage"));
		Assert.Null(Find("WorldPage"));
		Run("click GameController Mode Select", "wait 0.1");
		Assert.Null(Find("SelectScreen"));
		Assert.NotNull(Find("LevelScreen"));
		Assert.Equal(" Total Stars : 0", Text("TotalStars"));
		Run("click GameController OnCreditClick");
		Assert.Equal("A plane game", Text("CreditText"));
		// On fresh data level 2 is locked, so its button opens a message box instead of loading
		// the level, and OkClick closes the box.
		Run("click GameController OnCreditBack", "click Level2Button Click");
		Assert.Null(Find("CreditScreen"));
		Assert.NotNull(Find("MessageBox"));
		Run("click GameController OkClick");
		Assert.Null(Find("MessageBox"));
	}

	[Fact]
	public void EscapeShowsAnAdAndTheExitScreen()
	{
		Assert.Contains("Interstitial ad shown", Printed("wait 0.1", "key Escape", "wait 0.1"));
		Assert.NotNull(Find("ExitScreen"));
		Run("click GameController ExitScreenNo");
		Assert.Null(Find("ExitScreen"));
		PlayerPrefs.SetInt("Sound", 1);
		// Quitting through ExitScreenYes writes PlayerPrefs to PlayerPrefs.txt in the data folder,
		// with each key and value separated by a tab.
		Run("key Escape", "click GameController ExitScreenYes");
		Assert.True(Host.HasQuit);
		Assert.Contains("Sound\t1", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt")));
	}

	[Fact]
	public void LevelButtonsShowRecordsAndLocks()
	{
		PlayerPrefs.SetString("level_1_niceTime", "0:05:00");
		PlayerPrefs.SetInt("level_1_time", 5);
		PlayerPrefs.SetInt("level_1_timeGoal", 20);
		PlayerPrefs.SetInt("level_1_stars", 1);
		PlayerPrefs.SetInt("level_1_starMax", 3);
		PlayerPrefs.SetInt("level_1_crash", 1);
		// A time of 5 beats the goal of 20 and 1 crash is within 2, so both give gold stars; 1
		// star of 3 gives gray. Those two gold stars unlock level 2 but not level 3.
		PlayerPrefs.SetInt("level_1_crashMax", 2);
		Run("click GameController Mode Main", "click GameController Mode Select", "wait 0.1");
		Assert.Equal("0:05:00", Text("Level1Time"));
		Assert.Equal("0:00:00", Text("Level2Time"));
		Assert.Equal("GoldStar", Find("Level1TimeStar").GetComponent<Image>().sprite.name);
		Assert.Equal("GrayStar", Find("Level1StarStar").GetComponent<Image>().sprite.name);
		Assert.Equal("GoldStar", Find("Level1CrashStar").GetComponent<Image>().sprite.name);
		Assert.Null(Find("Level2Lock"));
		Assert.NotNull(Find("Level3Lock"));
		Run("click Level3Button Click");
		// Level 1 gives two stars and level 3 asks for two more, so it needs four in all.
		Assert.Equal(" You need 2 more Stars to unlock 3 Level", Text("MessageText"));
		Run("click GameController OkClick", "click Level2Button Click", "wait 2");
		Assert.Equal("Level_2", Application.loadedLevelName);
		Assert.Equal("Game", game.mode);
		Assert.Equal(new Color(212 / 255f, 236 / 255f, 246 / 255f, 1f), Camera.main.backgroundColor);
	}

	[Fact]
	public void PlaneSelectWrapsBothWays()
	{
		// PrevPlane from the starting choice gives GreenPlane; two NextPlane steps from there give
		// BluePlane, and the player's animator controller changes to match.
		Run("click PlaneSelect PrevPlane");
		Assert.Equal("GreenPlane", Find("PlaneSelect").GetComponent<Image>().sprite.name);
		Run("click PlaneSelect NextPlane", "click PlaneSelect NextPlane");
		Assert.Equal("BluePlane", Find("PlaneSelect").GetComponent<Image>().sprite.name);
		Assert.Equal("BluePlane", IxdalioPSPlayer.instance.GetComponent<Animator>().runtimeAnimatorController.name);
	}
}
