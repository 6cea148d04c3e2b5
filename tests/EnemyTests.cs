/*
 * Builds small scenes with the Scenes helpers, advances time with Frame or Seconds, then checks
 * enemy, chase, turret, marker, radar and planet behaviour through positions, health, saved money,
 * recorded drawings and clone counts. Chase, Body and Target give objects a Rigidbody and
 * Collider, which Physics.Step needs on one side of a pair before it sends trigger or collision
 * messages.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests : Play
{
	/// <summary>A chase: the leader (Pogonya) flies its checkpoints and the chaser (EnemyPogonya) follows it.</summary>
	public static EnemyPogonya Chase(string chaserTag, params Vector3[] checkpoints)
	{
		var leader = Scenes.Make("Leader");
		leader.AddComponent<Rigidbody>();
		leader.AddComponent<Collider>();
		var pogonya = leader.AddComponent<Pogonya>();
		pogonya.StartingSpeed = 10;
		pogonya.chekpoints = new Transform[checkpoints.Length];
		for (int i = 0; i < checkpoints.Length; i++)
		{
			// Checkpoints are triggers: the leader's default 0.5 collider gets OnTriggerEnter once
			// it is within 0.5 + 0.5 = 1 unit of one.
			var point = Scenes.Make("Checkpoint", null, "checkpoint");
			point.AddComponent<Collider>().isTrigger = true;
			point.transform.position = checkpoints[i];
			pogonya.chekpoints[i] = point.transform;
		}
		var chaser = Scenes.Make("Chaser", null, chaserTag);
		chaser.transform.position = new Vector3(0, 0, -10);
		chaser.AddComponent<Rigidbody>();
		chaser.AddComponent<Collider>();
		var enemy = chaser.AddComponent<EnemyPogonya>();
		enemy.Ed = leader.transform;
		enemy.explosion = enemy.explosion1 = Scenes.Prefab("Explosion", 3);
		return enemy;
	}

	[Fact]
	public void EnemyClosesInFiresWhenItsRayMeetsThePlayerAndDodgesWhenClose()
	{
		var player = Ship();
		var far = Scenes.Enemy(new Vector3(50, 0, 0));
		Seconds(1);
		Assert.True(far.transform.position.x < 45);
		Object.Destroy(far.gameObject);

		var shooter = Scenes.Enemy(new Vector3(-25, 0, 0));
		Seconds(1.5f);
		Assert.Equal(97, player.m_Health);
		Assert.True(shooter.transform.up.y > 0.99f);

		// The solid rock spans x from -9 to -3, between the shooter's start at -25 and the origin,
		// so a Physics.Raycast along x meets it first; health reset to 100 must then last three
		// seconds.
		var rock = Scenes.Make("Rock");
		rock.AddComponent<Collider>().radius = 3;
		rock.transform.position = new Vector3(-6, 0, 0);
		player.m_Health = 100;
		Seconds(3);
		Assert.Equal(100, player.m_Health);

		var close = Scenes.Enemy(new Vector3(0, 0, 12));
		Seconds(0.2f);
		Assert.True(close.transform.up.y < 0.95f);
	}

	[Fact]
	public void EnemyInFriendModeHuntsTheFriend()
	{
		Ship();
		var friend = Chase("Friend", new Vector3(0, 0, 100));
		var enemy = Scenes.Enemy(new Vector3(0, 0, -30));
		enemy.ToFriend = false;
		enemy.Friend = friend.gameObject;
		// Identity rotation points the enemy along +z, toward the friend chaser that starts at
		// z=-10.
		enemy.transform.rotation = Quaternion.identity;
		Seconds(3);
		Assert.True(friend.m_Health < 100);
		Object.Destroy(friend.gameObject);
		Seconds(0.1f);
		Assert.True(enemy.ToFriend);
	}

	[Fact]
	public void DeadEnemyPaysOnceExplodesAndRemovesItsMarker()
	{
		var player = Ship();
		var enemy = Scenes.Enemy(new Vector3(40, 0, 0));
		var bar = Scenes.Make("EnemyBar").AddComponent<HpBarEnemy>();
		bar.Healthbar = Scenes.Make("Fill").AddComponent<Image>();
		bar.hptext = Scenes.Label("Hp");
		Frame();
		enemy.TakeDamage(30);
		Frame();
		// 30 damage on 100 gives fill 70/100 = 0.7 and the label "70".
		Assert.Equal((0.7f, "70"), (bar.Healthbar.fillAmount, bar.hptext.text));
		var marker = enemy.transform.GetChild(0).GetChild(3).GetComponent<indicator>().ind;
		enemy.TakeDamage(70);
		Frame();
		// Both references are still held; == null passes through Object's operator, which treats
		// destroyed objects as null.
		Assert.True(enemy == null && marker == null);
		Assert.Equal((50, 1), (PlayerPrefs.GetInt("TotalMoney"), Count("Explosion(Clone)")));
		player.Shoot();
		Seconds(1);
		Assert.Equal(50, PlayerPrefs.GetInt("TotalMoney"));
	}

	[Fact]
	public void MarkerShowsDistanceOnScreenAndHidesWhenNearOffScreenOrPaused()
	{
		Ship();
		var enemy = Scenes.Enemy(new Vector3(40, 2, 0));
		enemy.enabled = false;
		Frame();
		Frame();
		var ind = enemy.transform.GetChild(0).GetChild(3).GetComponent<indicator>().ind;
		Assert.True(ind.activeSelf);
		Assert.Equal(Camera.main.WorldToScreenPoint(enemy.transform.position), ind.transform.position);
		Assert.Equal("4000", ind.transform.GetChild(0).GetComponent<Text>().text);

		// x=15 tests too near, x=-30 off screen, (40,2,0) shown again, and timeScale 0 paused.
		enemy.transform.position = new Vector3(15, 0, 0);
		Frame();
		Assert.False(ind.activeSelf);
		enemy.transform.position = new Vector3(-30, 0, 0);
		Frame();
		Assert.False(ind.activeSelf);
		enemy.transform.position = new Vector3(40, 2, 0);
		Frame();
		Assert.True(ind.activeSelf);
		Time.timeScale = 0;
		Frame();
		Assert.False(ind.activeSelf);
	}

	[Fact]
	public void RadarDrawsEdgeArrowsOffScreenAndHoverArrowsOnScreen()
	{
		var cam = Scenes.Make("RadarCamera");
		cam.AddComponent<Camera>();
		var radar = cam.AddComponent<LegacyRadarArrows>();
		radar.arrows = new Texture[] { new Texture2D(8, 8) };
		radar.tagsToFind = new[] { "enemy" };
		radar.projectFromHoverPoint = false;
		var target = Scenes.Make("Target", null, "enemy");
		target.transform.position = new Vector3(0, 0, 10);
		Frame();
		var hover = Assert.Single(Engine.Drawn);
		// A target straight ahead projects to viewport x 0.5, so screen x is 0.5 × 1920 = 960; the
		// rotation is the sum built by RotateAroundPivot.
		Assert.Equal((90f, 960f), (hover.rotation, hover.rect.x));
		Assert.True(hover.rect.y < 540);

		// Viewport x is 0.5 + 100 / (1 × tan 30° × 16/9) / 2 ≈ 49, far off the right side, so the
		// arrow is pinned 30 pixels in from the right edge.
		target.transform.position = new Vector3(100, 0, 1);
		Frame();
		var edge = Assert.Single(Engine.Drawn);
		Assert.Equal(1920 - 30, edge.rect.x);
		Assert.NotEqual(90f, edge.rotation);
		radar.projectFromHoverPoint = true;
		Frame();
		Assert.Equal(1920 - 30, Assert.Single(Engine.Drawn).rect.x);
	}

	[Fact]
	public void ChaseFliesCheckpointsInOrderAndRaisesCheckAfterTheLast()
	{
		// Times add up: index 1 by 2.2 s, then check by 4.7 s in all, after the second checkpoint
		// 20 units further along x.
		var chaser = Chase("EnemyPogonya", new Vector3(0, 0, 20), new Vector3(20, 0, 20));
		var leader = Object.FindObjectOfType<Pogonya>();
		Seconds(2.2f);
		Assert.Equal(1, leader.checkpointindex);
		Assert.True(leader.medvedko && !leader.check);
		Assert.True(Vector3.Distance(chaser.transform.position, leader.transform.position) < 15);
		Seconds(2.5f);
		Assert.True(leader.check);
	}

	[Fact]
	public void TurretsLockTheFirstTargetFirePairsAndEnemyBulletsHurtTheFriendAndThePlayer()
	{
		var turret = FlightTests.Turret<Turret, bullet>(15);
		var first = Target("enemy", new Vector3(10, 0, 0));
		Seconds(0.5f);
		Assert.True(turret.Shooting);
		Assert.Equal(0, Count("Bullet(Clone)") % 2);
		Assert.True(Count("Bullet(Clone)") >= 4);
		var second = Target("enemy", new Vector3(0, 0, 10));
		Frame();
		second.transform.position = new Vector3(0, 0, 40);
		Frame();
		Assert.False(turret.Shooting);

		var t = FlightTests.Turret<TurretEnemy, BulletEnemy>(15);
		t.transform.position = new Vector3(100, 0, 0);
		t.Damage = 5;
		// With Damage 5, the friend's health can only fall from 100 in steps of 5.
		var friend = Target("Friend", new Vector3(110, 0, 0)).GetComponent<Enemy3D>();
		Seconds(2);
		Assert.Equal(15f, Object.FindObjectOfType<BulletEnemy>().speed);
		Assert.True(friend.m_Health < 100 && friend.m_Health % 5 == 0);
		var player = Ship();
		// The player stands nearer the turret than the friend, yet the friend must stay the target
		// until it is destroyed.
		player.transform.position = new Vector3(100, 0, 5);
		Frame();
		Assert.Same(friend.gameObject, t.turrettarget);
		Object.Destroy(friend.gameObject);
		Seconds(1);
		Assert.True(player.m_Health < player.MaxHealth && player.m_Health % 5 == 0);
	}

	/// <summary>
	/// Nothing here applies gravity, so the body stays put unless its velocity is set.
	/// </summary>
	private static GameObject Body(string tag, Vector3 position)
	{
		var body = Scenes.Make("Body", null, tag);
		body.AddComponent<Rigidbody>();
		body.AddComponent<Collider>();
		body.transform.position = position;
		return body;
	}

	/// <summary>A body to shoot at, with a sleeping Enemy3D holding its health.</summary>
	private static GameObject Target(string tag, Vector3 position)
	{
		var target = Body(tag, position);
		var health = target.AddComponent<Enemy3D>();
		health.enabled = false;
		health.m_Health = 100;
		return target;
	}

	[Fact]
	public void PlanetsPullAtmosphereBurnsSatellitesOrbitAndAstronautsGo()
	{
		var player = Ship();
		var planet = Scenes.Make("Planet");
		planet.transform.position = new Vector3(0, 0, 50);
		planet.AddComponent<Collider>().isTrigger = true;
		planet.GetComponent<Collider>().radius = 30;
		planet.AddComponent<Planet>();
		// Body and satellite are both 20 units from the planet's center, inside its radius-30
		// trigger, so only the "Satellite" tag keeps one at rest.
		var body = Body("Untagged", new Vector3(0, 0, 30));
		var satellite = Body("Satellite", new Vector3(0, 0, 70));
		Seconds(1);
		Assert.True(body.GetComponent<Rigidbody>().velocity.z > 1.5f);
		Assert.Equal(Vector3.zero, satellite.GetComponent<Rigidbody>().velocity);

		var air = Scenes.Make("Atmosphere");
		air.AddComponent<Collider>().isTrigger = true;
		air.GetComponent<Collider>().radius = 5;
		air.AddComponent<atmosphere>();
		Frame();
		Frame();
		Assert.True(player.BurnInAtmosphere.activeSelf);
		// Moving to (-20,0,0) takes the player out of the radius-5 atmosphere trigger, so the burn
		// effect must turn off.
		player.transform.position = new Vector3(-20, 0, 0);
		Frame();
		Assert.False(player.BurnInAtmosphere.activeSelf);

		var moon = Scenes.Make("Moon").AddComponent<satellite>();
		moon.center = planet.transform;
		moon.rotationSpeed = 90;
		// 10 units along +x from the center, at 90 per second for one second, is a quarter turn to
		// (0,10,50).
		moon.transform.position = new Vector3(10, 0, 50);
		Seconds(1);
		Assert.Equal(new Vector3(0, 10, 50), moon.transform.position);

		// Placed on the player; two frames later it must be gone.
		var astronaut = Body("Astronaut", player.transform.position).AddComponent<Austronaut>();
		Frame();
		Frame();
		Assert.True(astronaut == null);
	}
}
