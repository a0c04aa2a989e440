using UnityEngine;
using Xunit;

public class EnemyTests : Game
{
	static GameObject Enemy(string name) { return Find("Checkpoint").transform.FindChild(name).gameObject; }

	static Transform[] Pool(string container)
	{
		Transform pool = Find(container).transform;
		Transform[] items = new Transform[pool.childCount];
		for (int i = 0; i < items.Length; i++)
		{
			items[i] = pool.GetChild(i);
		}
		return items;
	}

	/// <summary>The idle plane is put at a place, the camera with it, and the frames run.</summary>
	void PlaceAt(float x, float y, string wait = "wait 0.04")
	{
		Body.position = new Vector2(x, y);
		Body.velocity = Vector2.zero;
		IxdalioPSCamera.instance.StartPosition(Body.position);
		Run(wait);
	}

	/// <summary>Every item of a pool flies, held still a unit apart from x on, below the plane.</summary>
	static void Hold(Transform[] items, float x)
	{
		foreach (Transform item in items)
		{
			item.gameObject.SetActive(true);
			item.position = new Vector3(x++, -1f, 0f);
			item.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		}
	}

	[Fact]
	public void EnemyPlaneWakesAheadAndFliesLeft()
	{
		PlayLevel1();
		FlyTo(35f);
		Assert.False(Enemy("EnemyPlane").activeSelf);
		FlyTo(37f);
		Assert.True(Enemy("EnemyPlane").activeSelf);
		Assert.True(Enemy("EnemyPlane").GetComponent<Rigidbody2D>().velocity.x < -2f);
		FlyTo(47f);
		Assert.False(Enemy("EnemyPlane").activeSelf);
		Assert.True(Enemy("EnemyPlane").transform.position.x < 40f);
		Enemy("EnemyPlane").SetActive(true);
		Enemy("EnemyPlane").GetComponent<Rigidbody2D>().position = new Vector2(46f, -4.4f);
		Run("wait 0.04");
		Assert.False(Enemy("EnemyPlane").activeSelf);
	}

	[Fact]
	public void EnemiesWakeAndHideByTheirDistances()
	{
		PlayLevel1();
		PlaceAt(35.8f, 1f);
		Assert.False(Enemy("EnemyPlane").activeSelf);
		Assert.True(Enemy("Tanker").activeSelf);
		PlaceAt(36.2f, 1f);
		Assert.True(Enemy("EnemyPlane").activeSelf);
		PlaceAt(40.5f, -0.5f);
		Assert.False(Enemy("FirePlane").activeSelf);
		PlaceAt(40.5f, 1f);
		Assert.True(Enemy("FirePlane").activeSelf);
		PlaceAt(44.9f, 1f);
		Assert.True(Enemy("Tanker").activeSelf);
		Assert.Equal(0f, Enemy("FirePlane").GetComponent<Rigidbody2D>().gravityScale);
		PlaceAt(45.1f, 1f);
		Assert.False(Enemy("Tanker").activeSelf);
		Assert.Equal(-1f, Enemy("FirePlane").GetComponent<Rigidbody2D>().gravityScale);
	}

	[Fact]
	public void FirePlaneFollowsFiresMissilesAndClimbsAway()
	{
		PlayLevel1();
		FlyTo(46f);
		GameObject fire = Enemy("FirePlane");
		Assert.InRange(fire.transform.position.y, 1f, 3.5f);
		Transform[] missiles = Pool("MissileContainer");
		Assert.Equal(10, missiles.Length);
		Transform flying = System.Array.Find(missiles, m => m.gameObject.activeSelf);
		Assert.Equal(-6f, flying.GetComponent<Rigidbody2D>().velocity.x);
		FlyTo(56f);
		Assert.False(fire.activeSelf);
		Assert.True(fire.transform.position.y > 10f);
	}

	[Fact]
	public void MissilePoolWaitsForAFreeMissileThatOnlyPlayerOrPickupSpare()
	{
		PlayLevel1();
		PlaceAt(41f, 1f, "wait 0.5");
		Transform[] missiles = Pool("MissileContainer");
		Hold(missiles, 42f);
		Run("wait 1.2");
		Assert.All(missiles, m => Assert.Equal(-1f, m.position.y));
		missiles[3].gameObject.SetActive(false);
		Run("wait 0.04");
		Assert.True(missiles[3].gameObject.activeSelf);
		Assert.Equal(-6f, missiles[3].GetComponent<Rigidbody2D>().velocity.x);
		missiles[0].position = Plane.position;
		missiles[1].position = new Vector3(41f, -4.5f, 0f);
		Run("wait 0.04");
		Assert.True(missiles[0].gameObject.activeSelf);
		Assert.False(missiles[1].gameObject.activeSelf);
	}

	[Fact]
	public void TankerAimsAndFiresShotsAndTheTankSwitchesOff()
	{
		PlayLevel1();
		Assert.True(Enemy("Tank").activeSelf);
		FlyTo(18f);
		Assert.False(Enemy("Tank").activeSelf);
		FlyTo(38f);
		Transform tanker = Enemy("Tanker").transform;
		Vector3 toPlane = Plane.position - tanker.position;
		toPlane.Normalize();
		Assert.InRange(tanker.up.x * toPlane.x + tanker.up.y * toPlane.y, 0.99f, 1.01f);
		Transform shot = System.Array.Find(Pool("TankerMissileContainer"), s => s.gameObject.activeSelf);
		Assert.InRange(shot.GetComponent<Rigidbody2D>().velocity.sqrMagnitude, 24.9f, 25.1f);
	}

	[Fact]
	public void CheckpointResetHidesEnemiesAndClearsMissilesAndShots()
	{
		PlayLevel1();
		FlyTo(46f);
		PlaceAt(53.2f, -4f, "wait 0.5");
		Assert.False(IxdalioPSPlayer.instance.engineOn);
		Transform[] missiles = Pool("MissileContainer"), shots = Pool("TankerMissileContainer");
		for (int i = 0; i < 200 && !Plane.position.Equals(new Vector3(28f, 1f, 0f)); i++)
		{
			Hold(missiles, Camera.main.transform.position.x - 5f);
			Hold(shots, Camera.main.transform.position.x - 5f);
			Run("wait 0.02");
		}
		Assert.Equal(new Vector3(28f, 1f, 0f), Plane.position);
		Assert.False(Enemy("EnemyPlane").activeSelf);
		Assert.False(Enemy("FirePlane").activeSelf);
		Assert.False(Enemy("Tank").activeSelf);
		Assert.DoesNotContain(missiles, m => m.gameObject.activeSelf);
		Assert.DoesNotContain(shots, s => s.gameObject.activeSelf);
	}
}
