using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

/// <summary>
/// The layout of the scenes the example plays, as code: the main menu with the mission map, the
/// loading screen and mission 1. The tests build their scenes from these parts too.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.AddScene(0, "MainMenu", MainMenu);
		Engine.AddScene(1, "Mission1", Mission1);
		Engine.AddScene(24, "Loading", Loading);
	}

	public static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.SetParent(parent);
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	public static Text Label(string name, Transform parent = null) => Make(name, parent).AddComponent<Text>();

	/// <summary>An inactive object, so that Awake sees the fields set before SetActive(true).</summary>
	public static GameObject Hidden(string name, Transform parent = null, string tag = "Untagged")
	{
		var go = Make(name, parent, tag);
		go.SetActive(false);
		return go;
	}

	public static GameController Settings() => Make("GameController").AddComponent<GameController>();

	public static void MainMenu()
	{
		Settings();
		var map = Hidden("MissionMap");
		var mc = map.AddComponent<MapController>();
		mc.MissionID = Label("MissionID", map.transform);
		mc.MissionName = Label("MissionName", map.transform);
		mc.MissionDescription = Label("MissionDescription", map.transform);
		mc.MissionReward = Label("MissionReward", map.transform);
		mc.MissionMapTitle = Label("MissionMapTitle", map.transform);
		Mission(map.transform, 1, "Training", "Обучение", 100);
		Mission(map.transform, 2, "First blood", "Первая кровь", 200);
		Mission(map.transform, 3, "Escort", "Сопровождение", 300);
		map.SetActive(true);
	}

	public static Level Mission(Transform map, int id, string engName, string rusName, int reward)
	{
		var level = Make("Level" + id, map).AddComponent<Level>();
		level.ID = id;
		level.engName = engName;
		level.rusName = rusName;
		level.engDescription = engName + " briefing";
		level.rusDescription = rusName + ": брифинг";
		level.Reward = reward;
		foreach (var marker in new[] { "Passed", "Current", "Locked" }) Make(marker, level.transform);
		return level;
	}

	public static void Loading()
	{
		var screen = Make("LoadScreen").AddComponent<LoadScreenManager>();
		screen.progressBar = Make("ProgressBar", screen.transform).AddComponent<Image>();
		screen.fadeOvellay = Make("Fade", screen.transform).AddComponent<Image>();
		screen.fadeOvellay.gameObject.SetActive(false);
		screen.audioList = screen.gameObject.AddComponent<AudioListener>();
	}

	public static void Mission1()
	{
		var ui = Flight().UIController;
		var tutorial = Make("LevelController").AddComponent<LevelController1>();
		var main = ui.mainCanvas.transform;
		tutorial.SpeedTraining = Make("SpeedHint", main);
		tutorial.ShootTraining = Make("ShootHint", main);
		tutorial.UltraSpeedTraining = Make("UltraSpeedHint", main);
		tutorial.GPTraining = Make("StickHint", main);
		tutorial.TrainingPanel = Make("TrainingPanel", main);
		Enemy(new Vector3(70, 0, 0));
	}

	public static GameObject Prefab(string name, float lifetime = 0f)
	{
		var prefab = Engine.Prefab(name);
		if (lifetime > 0) prefab.AddComponent<ParticleSystem>().startLifetime = lifetime;
		return prefab;
	}

	/// <summary>A machine-gun bullet: a small trigger that flies on its own.</summary>
	public static GameObject BulletPrefab<T>() where T : Component
	{
		var prefab = Prefab("Bullet");
		prefab.AddComponent<Rigidbody>();
		var collider = prefab.AddComponent<Collider>();
		collider.isTrigger = true;
		collider.radius = 0.2f;
		Engine.Set(prefab.AddComponent<T>(), "impactEffect", Prefab("Impact", 1));
		return prefab;
	}

	/// <summary>The main camera, starfield, in-mission UI and the player's ship, which flies along its +x.</summary>
	public static Player3D Flight()
	{
		var cam = Make("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<HandHeldCam>();
		Make("Starfield").AddComponent<SgtWrappedStarfield>();
		var ui = Ui();
		var ship = Hidden("Player", null, "Player");
		ship.AddComponent<Rigidbody>();
		ship.AddComponent<Collider>().radius = 1f;
		ship.AddComponent<AudioSource>();
		var player = ship.AddComponent<Player3D>();
		Engine.Set(player, "thruster", Make("Thruster", ship.transform).AddComponent<Thruster>());
		Make("Model", ship.transform, "MODEL").AddComponent<MeshRenderer>();
		player.ShootSpawn = Spawn(ship.transform, 0);
		player.ShootSpawn1 = Spawn(ship.transform, 0.5f);
		player.ShootSpawn2 = Spawn(ship.transform, -0.5f);
		player.afterBurner = Make("AfterBurner", ship.transform);
		player.afterBurner.AddComponent<ParticleSystem>();
		player.BurnInAtmosphere = Make("Burn", ship.transform);
		player.BurnInAtmosphere.SetActive(false);
		player.Ultraspeed = Make("UltraSpeedButton", ui.mainCanvas.transform).AddComponent<Image>();
		player.MaxHealth = 100;
		player.Damage = 20;
		player.Engine = 5;
		player.explosion = Prefab("Explosion", 3);
		player.impactEffect = Prefab("Impact", 1);
		player.muzzleEffect = Prefab("Muzzle", 1);
		player.bullet = BulletPrefab<bullet>();
		player.BuRn = new AudioClip();
		ship.SetActive(true);
		cam.transform.SetParent(ship.transform);
		cam.transform.localPosition = new Vector3(-4, 1.5f, 0);
		cam.transform.localRotation = Quaternion.Euler(0, 90, 0);
		return player;
	}

	private static Transform Spawn(Transform ship, float side)
	{
		var spawn = Make("ShootSpawn", ship).transform;
		spawn.localPosition = new Vector3(2, 0, side);
		spawn.localRotation = Quaternion.Euler(0, 90, 0);
		return spawn;
	}

	/// <summary>The object tagged "UICONTROL" with UiController, ADS and their canvases.</summary>
	public static UiController Ui()
	{
		var root = Make("UI", null, "UICONTROL");
		root.AddComponent<AudioSource>();
		root.AddComponent<ADS>();
		var ui = root.AddComponent<UiController>();
		ui.pauseCanvas = Make("PauseCanvas", root.transform);
		ui.mainCanvas = Make("MainCanvas", root.transform);
		ui.FailCanvas = Make("FailCanvas", root.transform);
		ui.WinCanvas = Make("WinCanvas", root.transform);
		ui.HpBarEnemy = Make("HpBarEnemy", root.transform);
		ui.Panel = Make("Panel", root.transform);
		foreach (var canvas in new[] { ui.pauseCanvas, ui.FailCanvas, ui.WinCanvas, ui.HpBarEnemy }) canvas.SetActive(false);
		ui.Healthbar = Make("HealthBar", ui.mainCanvas.transform).AddComponent<Image>();
		ui.hptext = Label("HealthText", ui.mainCanvas.transform);
		Make("Throttle", ui.mainCanvas.transform).AddComponent<Slider>();
		Engine.Set(ui, "SaveButton", Make("SaveButton", ui.mainCanvas.transform));
		Engine.Set(ui, "TimerText", Label("Timer", ui.mainCanvas.transform));
		ui.click = new AudioClip();
		return ui;
	}

	/// <summary>An enemy ship facing the origin, with its marker under child 0, child 3.</summary>
	public static Enemy3D Enemy(Vector3 position)
	{
		var ship = Make("Enemy", null, "enemy");
		ship.transform.position = position;
		ship.transform.rotation = Quaternion.LookRotation(Vector3.zero - position);
		ship.AddComponent<Rigidbody>();
		ship.AddComponent<Collider>().radius = 2f;
		var enemy = ship.AddComponent<Enemy3D>();
		var body = Make("Body", ship.transform);
		for (int i = 0; i < 3; i++) Make("Part" + i, body.transform);
		var marker = Make("Marker", body.transform);
		marker.AddComponent<MeshRenderer>();
		var indicator = Prefab("Indicator");
		Label("Distance", indicator.transform);
		marker.AddComponent<indicator>().Indicator = indicator;
		enemy.ShootSpawn = Make("ShootSpawn", ship.transform).transform;
		enemy.ShootSpawn.localPosition = new Vector3(0, 0, 2.5f);
		enemy.StartingTimerbetweenShoot = 1f;
		enemy.Money = 50;
		enemy.explosion = enemy.explosion1 = Prefab("Explosion", 3);
		enemy.impactEffect = Prefab("Impact", 1);
		enemy.muzzleEffect = Prefab("Muzzle", 1);
		return enemy;
	}
}
