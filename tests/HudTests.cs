using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : Game
{
	[Fact]
	public void InterstitialIsRequestedAgainAfterEachShow()
	{
		Assert.Contains("Interstitial ad shown: ca-app-pub-0000000000000000/0000000001", Printed("key Escape", "wait 0.1"));
		Assert.Contains("Interstitial ad shown", Printed("click GameController ExitScreenNo", "key Escape", "wait 0.1"));
	}

	[Fact]
	public void FpsTextAndJoystickFollowFramesAndTouch()
	{
		PlayLevel1();
		Run("wait 1");
		Assert.Equal(50f, float.Parse(Text("FPS"), System.Globalization.CultureInfo.InvariantCulture), 1);
		Run("tap 0.02");
		Assert.Equal(Color.gray, Find("Joystick").GetComponent<Image>().color);
		Run("wait 0.02");
		Assert.Equal(Color.white, Find("Joystick").GetComponent<Image>().color);
	}
}
