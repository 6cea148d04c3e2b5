/*
 * Checks the player ship's flight, weapons, health and collisions by building small scenes,
 * advancing simulated frames or seconds and asserting on the resulting component state. Most tests
 * start from Ship() and drive input through Engine (axes, keys) or call ship methods directly,
 * such as ChangeSpeed, Shoot, EndShoot, ultraspeed and TakeDamage. The static Turret helper is
 * also used by MissionTests to place a turret in a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

public class FlightTests : Play
{
	/// <summary>A turret (Turret or TurretEnemy) with a trigger of the given range, firing bullets of TBullet.</summary>
	public static T Turret<T, TBullet>(float range) where T : MonoBehaviour where TBullet : Component
	{
		// The turret object comes from Scenes.Hidden and is activated only by the last step, so
		// the component starts up with every named field below already assigned.
		var turret = Scenes.Hidden(typeof(T).Name);
		turret.AddComponent<Collider>().isTrigger = true;
		turret.GetComponent<Collider>().radius = range;
		var t = turret.AddComponent<T>();
		var guns = Scenes.Make("Guns", turret.transform);
		// Engine.Set assigns a field of the component by its name, which lets the helper fill
		// fields the test cannot reach directly.
		Engine.Set(t, "turret_base", Scenes.Make("Base", turret.transform));
		Engine.Set(t, "turret_guns", guns);
		Engine.Set(t, "ShootSpawnTurret1", Scenes.Make("Spawn1", guns.transform).transform);
		Engine.Set(t, "ShootSpawnTurret2", Scenes.Make("Spawn2", guns.transform).transform);
		Engine.Set(t, "bullet", Scenes.BulletPrefab<TBullet>());
		turret.SetActive(true);
		return t;
	}

	[Fact]
	public void SavedUpgradesReachTheShipAndTurret()
	{
		// All upgrade and skin levels are written to PlayerPrefs before the ship, turret and
		// UpgratePlayerPrefs exist, so the single Frame below applies them in one pass. A
		// currentskin of 1 selects skins[1], which the last assert expects on the MODEL-tagged
		// renderer.
		var keys = new[] { ("engine", 2), ("speed", 1), ("armor", 2), ("armorreg", 3), ("turretattack", 2), ("turretspeed", 1), ("lazerdamage", 2), ("currentskin", 1) };
		foreach (var (key, level) in keys) PlayerPrefs.SetInt(key, level);
		var player = Ship();
		var turret = Turret<Turret, bullet>(1);
		var prefs = Scenes.Hidden("Upgrades").AddComponent<UpgratePlayerPrefs>();
		var skins = new[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		Engine.Set(prefs, "skins", skins);
		prefs.gameObject.SetActive(true);
		Frame();
		Assert.Equal((8f, 8f, 200, 200, 3), (player.Engine, player.SpeedTurn, player.MaxHealth, player.m_Health, player.RegenerationHp));
		Assert.Equal((9, 0.34f), (turret.Damage, turret.m_TimerBetweenShoot));
		Assert.True(player.Laser && !player.machinegun);
		Assert.Equal(30, player.Damage);
		Assert.Same(skins[1], GameObject.FindGameObjectWithTag("MODEL").GetComponent<MeshRenderer>().material.GetTexture("_MainTex"));
	}

	[Fact]
	public void StickTurnsCubedBelowNineTenthsAndLinearAbove()
	{
		var player = Ship();
		// Vertical 0.5 should roll the ship by −0.125 degrees, which is 0.5 cubed; Unity reports
		// Euler angles in 0–360, so the roll reads back as 359.875.
		Engine.SetAxis("Vertical", 0.5f);
		Frame();
		Assert.Equal(360f - 0.125f, player.transform.localEulerAngles.z, 3);
		// The rotation is reset so the yaw check below starts from identity. Horizontal 0.9 is
		// expected to give 0.72 degrees, which is 0.9 × 0.8.
		player.transform.rotation = Quaternion.identity;
		Engine.SetAxis("Vertical", 0f);
		Engine.SetAxis("Horizontal", 0.9f);
		Frame();
		Assert.Equal(0.72f, player.transform.localEulerAngles.y, 3);
	}

	[Fact]
	public void ThrottleBurnsToTheCapAndIdleDrifts()
	{
		var player = Ship();
		var slider = Scenes.Make("Throttle").AddComponent<Slider>();
		// A slider value of 50 is expected to set MaxSpeed to 10, with speed within ±0.3 of it
		// after 3 seconds.
		slider.value = 50;
		player.ChangeSpeed(slider);
		Seconds(3);
		Assert.Equal(10f, player.MaxSpeed);
		Assert.InRange(player.m_Speed, 9.7f, 10.3f);
		// Engine volume and afterburner lifetime both scale with speed: at speed 10 they are 0.5
		// and 0.1.
		Assert.Equal(player.m_Speed / 20, player.GetComponent<AudioSource>().volume, 3);
		Assert.Equal(player.m_Speed / 100, player.afterBurner.GetComponent<ParticleSystem>().startLifetime, 3);

		slider.value = 0;
		player.ChangeSpeed(slider);
		Assert.False(player.isBurn);
		Seconds(2);
		// X is sampled after 2 idle seconds, so the last second measures only the remaining drift,
		// which must be 0.4–0.7 units.
		float x = player.transform.position.x;
		Seconds(1);
		Assert.InRange(player.m_Speed, 0f, 1f);
		Assert.InRange(player.transform.position.x - x, 0.4f, 0.7f);
	}

	[Fact]
	public void UltraSpeedBoostsThenRechargesForSeventeenSeconds()
	{
		var player = Ship();
		var starfield = Object.FindObjectOfType<SgtWrappedStarfield>();
		Frame();
		// One frame passes first so the ship and the starfield have started before the boost.
		player.ultraspeed();
		Seconds(1);
		Assert.Equal(35f, player.m_Speed);
		Assert.True(starfield.StretchToObservers);
		Seconds(2.1f);
		// The boost is over 3.1 seconds after it starts, and a second call during the recharge
		// leaves UltraSpeed false.
		Assert.False(player.UltraSpeed);
		player.ultraspeed();
		Assert.False(player.UltraSpeed);
		Seconds(3);
		Assert.False(starfield.StretchToObservers);
		// Three seconds into a seventeen-second recharge the fill is about 3/17 ≈ 0.176, inside
		// 0.15–0.2. The gauge stays at alpha 0.3 until it is full.
		Assert.InRange(player.Ultraspeed.fillAmount, 0.15f, 0.2f);
		Assert.Equal(0.3f, player.Ultraspeed.color.a);
		Seconds(14.1f);
		// Another 14.1 seconds makes 17.1 seconds of recharge, so the gauge is full and opaque and
		// the boost can be used again.
		Assert.Equal((1f, 1f), (player.Ultraspeed.fillAmount, player.Ultraspeed.color.a));
		player.ultraspeed();
		Assert.True(player.UltraSpeed);

		var burn = Scenes.Make("BurnSound");
		var audio = burn.AddComponent<AudioSource>();
		var sound = burn.AddComponent<SoundBurn>();
		sound.BuRn = new AudioClip();
		Frame();
		// Ultra() is expected to play the BuRn clip on the same object's AudioSource.
		sound.Ultra();
		Assert.Contains(sound.BuRn, audio.Played);
	}

	[Fact]
	public void HealthRegeneratesToTheMaximumAndHitsShakeTheCamera()
	{
		var player = Ship();
		// With 10 HP regeneration, health rises from 50 to 60 in 3.1 seconds, and the bar shows
		// 60/100 = 0.6.
		player.RegenerationHp = 10;
		Frame();
		player.m_Health = 50;
		Seconds(3.1f);
		var ui = UiController.UIInstance;
		Assert.Equal((60, 0.6f, "60"), (player.m_Health, ui.Healthbar.fillAmount, ui.hptext.text));
		// Starting from 95, regeneration stops at the maximum of 100 rather than reaching 105.
		player.m_Health = 95;
		Seconds(3.1f);
		Assert.Equal((100, "100"), (player.m_Health, ui.hptext.text));

		var cam = Camera.main.GetComponent<HandHeldCam>();
		player.TakeDamage(5);
		Frame();
		// A hit sets the camera sway to 5, 4 and 4. After 0.6 seconds the sway speed returns to
		// ship speed / 30.
		Assert.Equal((5f, 4f, 4f), (cam.m_SwaySpeed, cam.m_BaseSwayAmount, cam.m_TrackingSwayAmount));
		Seconds(0.6f);
		Assert.Equal(player.m_Speed / 30, cam.m_SwaySpeed, 3);
	}

	[Fact]
	public void LaserHitsTheEnemyUnderTheCrosshairAndEffectsGoAfterASecond()
	{
		var player = Ship();
		// The enemy is disabled so that its Update does not run, while its health can still drop
		// from hits.
		var enemy = Scenes.Enemy(new Vector3(40, -1, 0));
		enemy.enabled = false;
		enemy.m_Health = 100;
		Frame();
		Assert.True(player.ShootSpawn.forward.y > 0.01f);
		// Holding E for a single 5 ms frame is enough to start shooting.
		Engine.SetKey(KeyCode.E, true);
		Engine.Frame(0.005f);
		Engine.SetKey(KeyCode.E, false);
		Assert.True(player.shooting);
		Seconds(0.25f);
		// One laser hit takes 20 health here. Each hit leaves one impact effect and one muzzle
		// effect, and the muzzle effect is parented under ShootSpawn.
		Assert.Equal(80, enemy.m_Health);
		Assert.Equal((1, 1), (Count("Impact(Clone)"), Count("Muzzle(Clone)")));
		Assert.Equal("Muzzle(Clone)", player.ShootSpawn.GetChild(0).name);
		player.EndShoot();
		Seconds(1.1f);
		Assert.Equal((0, 0), (Count("Impact(Clone)"), Count("Muzzle(Clone)")));

		// Once the target is destroyed, a shot produces a muzzle effect but no impact effect.
		Object.Destroy(enemy.gameObject);
		player.Shoot();
		Seconds(0.5f);
		Assert.Equal((0, 1), (Count("Impact(Clone)"), Count("Muzzle(Clone)")));
	}

	[Fact]
	public void MachineGunsFireAtShipSpeedAndBulletsHitOrExpire()
	{
		var player = Ship();
		player.Laser = false;
		player.machinegun = true;
		var enemy = Scenes.Enemy(new Vector3(20, 0, 0));
		enemy.enabled = false;
		enemy.m_Health = 100;
		Frame();
		player.Shoot();
		while (Object.FindObjectOfType<bullet>() == null) Frame();
		player.EndShoot();
		// Bullet speed is 15 plus the ship's current speed.
		Assert.Equal(15 + player.m_Speed, Object.FindObjectOfType<bullet>().speed);
		Seconds(1.5f);
		// The bullet hits the enemy for 20 damage and is removed within 1.5 seconds.
		Assert.Equal((80, 0), (enemy.m_Health, Count("Bullet(Clone)")));

		player.machinegun = false;
		player.supermachinegun = true;
		// The ship is rolled 90° about z before the super machine gun fires. Two bullets are
		// expected within 0.3 seconds, and all are gone 2 seconds after EndShoot.
		player.transform.rotation = Quaternion.Euler(0, 0, 90);
		player.Shoot();
		Seconds(0.3f);
		Assert.Equal(2, Count("Bullet(Clone)"));
		player.EndShoot();
		Seconds(2);
		Assert.Equal(0, Count("Bullet(Clone)"));
	}

	[Fact]
	public void CrosshairSpreadsWhileShootingAndNarrowsAfter()
	{
		var player = Ship();
		var crosshair = Scenes.Make("Crosshair").AddComponent<Crosshair>();
		crosshair.tx_up = new Texture2D(8, 8);
		Frame();
		player.Shoot();
		Seconds(0.5f);
		float wide = crosshair.tempRange;
		// While shooting, the spread reaches 0.7 × 25 = 17.5, and the upper texture is drawn at y
		// = (1080 − 50 − 17.5) / 2 = 506.25.
		Assert.Equal(0.7f * 25, wide, 2);
		Assert.InRange(player.distanceScatter, 2f, 2.3f);
		// Engine.Drawn records each texture drawn during the frame; four entries are expected.
		Assert.Equal(4, Engine.Drawn.Count);
		var up = Engine.Drawn.Find(d => d.texture == crosshair.tx_up);
		Assert.Equal((1080 - 50 - wide) / 2, up.rect.y, 2);
		player.EndShoot();
		Seconds(0.2f);
		Assert.True(crosshair.tempRange < wide);
	}

	[Fact]
	public void RammingAsteroidsPlanetsAndDeathHurtTheShip()
	{
		var player = Ship();
		Scenes.Make("Rules").AddComponent<LevelController5>();
		// The enemy starts 2.5 units from the ship. After two frames both have lost 15 health from
		// the ram.
		var enemy = Scenes.Enemy(new Vector3(2.5f, 0, 0));
		Frame();
		Frame();
		Assert.Equal((85, 85), (player.m_Health, enemy.m_Health));

		// The asteroid costs the ship 50 health (85 → 35) and is destroyed. Unity's == null is
		// true for a destroyed object, which the assert relies on.
		var rock = Scenes.Make("Asteroid", null, "asteroid");
		rock.AddComponent<Collider>();
		rock.transform.position = player.transform.position;
		Frame();
		Assert.Equal(35, player.m_Health);
		Assert.True(rock == null);

		// Another 35 damage brings health to 0, and the fail screen is up after the next frame.
		player.TakeDamage(35);
		Frame();
		Assert.True(UiController.UIInstance.FailCanvas.activeSelf);
	}

	[Fact]
	public void PlanetCrashShowsTheFailScreenWithoutDamage()
	{
		var player = Ship();
		var planet = Scenes.Make("Planet", null, "planet");
		planet.AddComponent<Collider>().radius = 10;
		// A planet collider of radius 10 centred at y 10.5 is placed to reach the ship.
		planet.transform.position = new Vector3(0, 10.5f, 0);
		Frame();
		Frame();
		// The crash hides the ship's second child and leaves health at 100. The fail screen is
		// shown and Time.timeScale is set to 0.
		Assert.False(player.transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(100, player.m_Health);
		Assert.True(UiController.UIInstance.FailCanvas.activeSelf);
		Assert.Equal(0f, Time.timeScale);
	}
}
