/*
 * Checks the ad calls, the FPS label, the joystick tint and the Total Stars label, reading the ad
 * output from the console through Printed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : Game
{
	[Fact]
	public void InterstitialIsRequestedAgainAfterEachShow()
	{
		Assert.Contains("Interstitial ad shown: ca-app-pub-0000000000000000/0000000001", Printed("key Escape", "wait 0.1"));
		// The ad is shown again after ExitScreenNo closes the exit screen, so a new one must be
		// loaded after the first show.
		Assert.Contains("Interstitial ad shown", Printed("click GameController ExitScreenNo", "key Escape", "wait 0.1"));
	}

	[Fact]
	public void BannerShowsAndHides()
	{
		Run("wait 0.1");
		Assert.Contains("Banner ad hidden", Printed("click Ads HideBanner"));
		Assert.Contains("Banner ad shown", Printed("click Ads ShowBanner"));
	}

	[Fact]
	public void FpsTextAndJoystickFollowFramesAndTouch()
	{
		PlayLevel1();
		Run("wait 1");
		// The label is parsed with the invariant culture and compared after rounding to one
		// decimal, so after a second it must read close to 50.
		Assert.Equal(50f, float.Parse(Text("FPS"), System.Globalization.CultureInfo.InvariantCulture), 1);
		Run("tap 0.02");
		// The joystick image is gray while a touch is held and turns white again once the touch
		// ends.
		Assert.Equal(Color.gray, Find("Joystick").GetComponent<Image>().color);
		Run("wait 0.02");
		Assert.Equal(Color.white, Find("Joystick").GetComponent<Image>().color);
	}

	[Fact]
	public void TotalStarsCountTheHighestListedLevel()
	{
		// These level 1 records are seeded so that level 3 opens directly, without playing levels
		// 1 and 2.
		foreach (var record in new[] { ("time", 5), ("timeGoal", 20), ("stars", 3), ("starMax", 4), ("crash", 1), ("crashMax", 2) })
		{
			PlayerPrefs.SetInt("level_1_" + record.Item1, record.Item2);
		}
		Run("click GameController Mode Main", "click GameController Mode Select", "wait 0.1");
		Run("click Level3Button Click", "wait 2");
		Assert.Equal("Level_3", Application.loadedLevelName);
		FinishLevel();
		Assert.Equal("Level 3 Complete", Text("CompleteLevelText"));
		Assert.Equal(" Total Stars : 8", Text("TotalStars"));
	}
}
