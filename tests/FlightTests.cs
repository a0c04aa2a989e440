/*
 * Drives level 1 with scripted taps, waits and teleports, then checks flight, pickups, crashes,
 * checkpoints, the bird and wind against the plane's transform, its Rigidbody2D and the HUD text.
 * Each test starts with PlayLevel1 and moves game time forward only through Run commands, so each
 * assertion sees the state after a fixed stretch of simulated time. FlyTo keeps tapping until the
 * plane passes a given x, so most tests wait on positions rather than on times.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlightTests : Game
{
	[Fact]
	public void TapsStartTheEngineAndTheCameraFollows()
	{
		PlayLevel1();
		Assert.Equal("0:00:00", Text("TimeText"));
		Run("tap 0.1");
		// One 0.1 s tap turns the engine on and lifts the nose; eulerAngles.z wraps to 0–360, so
		// 5–90 means pointing upward.
		Assert.True(IxdalioPSPlayer.instance.engineOn);
		Assert.InRange(Plane.eulerAngles.z, 5f, 90f);
		FlyTo(10f);
		// Eight pairs of taps take 2.4 s of game time.
		Assert.Matches("^0:02:[2-4][0-9]$", Text("TimeText"));
		// Once the plane is moving, the camera sits 1 to 3 units ahead of it along x.
		Assert.InRange(Camera.main.transform.position.x - Plane.position.x, 1f, 3f);
		Assert.InRange(Find("Radar").GetComponent<Slider>().value, 0.15f, 0.25f);
		Run("wait 0.6");
		// After 0.6 s with no taps the nose has dropped; 270–340 degrees is the same as −90 to
		// −20.
		Assert.InRange(Plane.eulerAngles.z, 270f, 340f);
	}

	[Fact]
	public void MoveButtonStartsTheEngineToo()
	{
		PlayLevel1();
		Run("click Player OnMoveButtonPressed", "wait 0.1", "click Player OnMoveButtonUnPressed");
		Assert.True(IxdalioPSPlayer.instance.engineOn);
		Assert.InRange(Plane.eulerAngles.z, 5f, 90f);
		Assert.NotEqual("0:00:00", Text("TimeText"));
	}

	[Fact]
	public void PickupsCountStarsBoostAndDisappear()
	{
		PlayLevel1();
		// Star3's animation stays off until the plane comes near it, and by x = 30 it is on.
		Assert.False(Find("Star3").GetComponent<Animator>().enabled);
		FlyTo(12f);
		Assert.Null(Find("Star1"));
		Assert.Null(Find("Star2"));
		Assert.Equal("2 / 4", Text("StarText"));
		Assert.Equal("StarSound", SoundController.instance.effects.oneShot.name);
		Assert.Equal(2, Particles("PickupFX"));
		float speed = Body.velocity.x;
		FlyTo(18f);
		Assert.Null(Find("SpeedBoost"));
		Assert.Null(Find("Fuel"));
		// The boost picked up between x = 12 and 18 must add more than 1 unit/s to the horizontal
		// velocity.
		Assert.True(Body.velocity.x > speed + 1f);
		FlyTo(30f);
		Assert.True(Find("Star3").GetComponent<Animator>().enabled);
	}

	[Fact]
	public void GroundCrashTakesOffStarsAndRespawnsAtTheStart()
	{
		PlayLevel1();
		FlyTo(7f);
		Assert.Equal("1 / 4", Text("StarText"));
		// Without taps the plane reaches the ground within 2 s, and the one star gathered since
		// the start is taken off, so 1 / 4 becomes 0 / 4.
		Run("wait 2");
		Assert.False(IxdalioPSPlayer.instance.engineOn);
		Assert.Equal("0 / 4", Text("StarText"));
		Assert.Equal(1, Particles("CrashFX"));
		Assert.True(Particles("HitFX") > 0);
		Assert.Equal("Crash", SoundController.instance.effects.oneShot.name);
		// Six more seconds covers the respawn, which puts the plane back at the origin with its
		// nose level.
		Run("wait 6");
		Assert.Equal(Vector3.zero, Plane.position);
		Assert.Equal(0f, Plane.eulerAngles.z);
	}

	[Fact]
	public void FireCrashesAtOnceAndGoes()
	{
		PlayLevel1();
		FlyTo(2f);
		// Moving the body straight onto the fire at (52.5, −4) with rightward speed skips the
		// flight there; the crash within 0.2 s shows that fire ends the run at once, and the fire
		// object is removed.
		Body.position = new Vector2(52.5f, -4f);
		Body.velocity = new Vector2(5f, 0f);
		Run("wait 0.2");
		Assert.False(IxdalioPSPlayer.instance.engineOn);
		Assert.Null(Find("Fire"));
		Assert.Equal(1, Particles("CrashFX"));
	}

	[Fact]
	public void CheckpointsKeepStarsAndDisableThePreviousOne()
	{
		PlayLevel1();
		FlyTo(29f);
		Assert.Equal("FlagActive", Find("Checkpoint").transform.FindChild("Flag").GetComponent<SpriteRenderer>().sprite.name);
		// The checkpoint's collider is switched off once it is reached, so it can only trigger
		// once.
		Assert.False(Find("Checkpoint").GetComponent<Collider2D>().enabled);
		Assert.Equal(1, Particles("CheckpointFX"));
		Assert.Equal("CheckpointSound", SoundController.instance.effects.oneShot.name);
		FlyTo(48.5f);
		Assert.Equal("3 / 4", Text("StarText"));
		Assert.NotNull(Find("Star4"));
		// Between x = 48.5 and 52 the plane takes Star4 and reaches the second checkpoint.
		FlyTo(52f);
		Assert.Null(Find("Star4"));
		Assert.Equal("FlagActive", Find("Checkpoint2").transform.FindChild("Flag").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void BirdFliesOffAndComesBackWithTheCheckpoint()
	{
		PlayLevel1();
		FlyTo(41f);
		GameObject bird = Find("Bird"), bird2 = Find("Bird2");
		Assert.Equal("Flap", bird.GetComponent<Animator>().state);
		Assert.Equal("Flap", bird2.GetComponent<Animator>().state);
		Assert.False(bird2.GetComponent<Collider2D>().enabled);
		// By x = 41 Bird has flown off past x = 32, tilted by up to 75 degrees, and Bird2's
		// collider is off.
		Assert.True(bird.transform.position.x > 32f);
		Assert.InRange(bird.transform.eulerAngles.z, 1f, 75.01f);
		// Eight seconds without taps crash the plane and respawn it at the first checkpoint (28,
		// 1); stars taken after that checkpoint return, so the count drops to 2 / 4 and Star3 is
		// back.
		Run("wait 8");
		Assert.Equal("2 / 4", Text("StarText"));
		Assert.NotNull(Find("Star3"));
		Assert.Equal(new Vector3(28f, 1f, 0f), Plane.position);
		Assert.False(bird.activeSelf);
		Assert.True(bird2.activeInHierarchy);
		// Bird2 is put back at (41, 1) with its collider on again.
		Assert.Equal(new Vector3(41f, 1f, 0f), bird2.transform.position);
		Assert.True(bird2.GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void WindPushesThePlaneUp()
	{
		PlayLevel1();
		// At x = 22 the wind lifts a plane that starts at rest above y = 0.5 within a second.
		Body.position = new Vector2(22f, 0f);
		Run("wait 1");
		Assert.True(Plane.position.y > 0.5f);
		// At x = 30, with the velocity cleared, the plane stays within 0.2 of its start height, so
		// no wind acts there.
		Body.position = new Vector2(30f, 0f);
		Body.velocity = Vector2.zero;
		Run("wait 1");
		Assert.InRange(Plane.position.y, 0f, 0.2f);
	}
}
