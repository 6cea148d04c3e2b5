/*
 * Checks the hangar's purchases: weapons and their damage upgrades, ship parts and skins are each
 * paid from the TotalMoney pref, and the results are saved back to PlayerPrefs and shown on
 * labels, fill bars and buttons. Hangar() builds the Customize screen with its weapon panels and
 * upgrade and buy canvases, plus two Upgrade parts. The tests then call the hangar's handlers and
 * read the saved prefs and UI state. Drag-to-rotate, the orbit camera and the skin shop are tested
 * on their own objects.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HangarTests : Play
{
	/// <summary>
	/// Returns an object with the given number of numbered children, because the hangar code
	/// reaches its widgets by child index.
	/// </summary>
	private static GameObject Panel(string name, int children)
	{
		var panel = Scenes.Make(name);
		for (int i = 0; i < children; i++) Scenes.Make(name + i, panel.transform);
		return panel;
	}

	/// <summary>
	/// Each entry of costs is the price of the next level. The part's bar, button and price label
	/// are created as its children.
	/// </summary>
	private static Upgrade Part(string key, params int[] costs)
	{
		var part = Scenes.Make(key).AddComponent<Upgrade>();
		part.UpgradeCost = costs;
		part.ImageActive = Scenes.Make("Bar", part.transform).AddComponent<Image>();
		part.Button = Scenes.Make("Button", part.transform);
		part.Price = Scenes.Label("Price", part.transform);
		return part;
	}

	/// <summary>The hangar: weapons laser (owned), machine gun 300 and super machine gun 5000, upgrades 100, 200, 300.</summary>
	private static Customize Hangar(int money)
	{
		// The money is saved before Customize is added, so its first frame reads and displays it.
		PlayerPrefs.SetInt("TotalMoney", money);
		// Armor costs 100, 200 and 300 per level. Engine costs 5000 per level, which no test can
		// afford.
		Part("armor", 100, 200, 300);
		Part("engine", 5000, 5000, 5000);
		var go = Scenes.Hidden("Hangar");
		go.AddComponent<AudioSource>();
		var hangar = go.AddComponent<Customize>();
		hangar.ship = Scenes.Make("Ship").transform;
		hangar.Money = Scenes.Label("Money");
		hangar.canvases = new[] { Scenes.Make("Weapons"), Scenes.Make("Parts") };
		hangar.Buttons = new[] { Panel("WeaponsTab", 1), Panel("PartsTab", 1) };
		hangar.ButtonsWeapon = new Weapon[3];
		var names = new[] { "lazer", "machinegun", "supermachinegun" };
		for (int i = 0; i < 3; i++)
		{
			var weapon = Panel(names[i], 2).AddComponent<Weapon>();
			weapon.WeaponCost = new[] { 0, 300, 5000 }[i];
			weapon.WeaponUpgradeCost = new[] { 100, 200, 300 };
			hangar.ButtonsWeapon[i] = weapon;
		}
		// Of the upgrade canvas's children, 2 holds the fill Image, 3 is the button and 4 is the
		// price Text; UpgradePanel reads these three.
		hangar.UpgradeCanvas = Panel("Upgrade", 5);
		hangar.UpgradeCanvas.transform.GetChild(2).gameObject.AddComponent<Image>();
		hangar.UpgradeCanvas.transform.GetChild(4).gameObject.AddComponent<Text>();
		hangar.BuyCanvas = Panel("Buy", 2);
		hangar.BuyCanvas.transform.GetChild(1).gameObject.AddComponent<Text>();
		go.SetActive(true);
		Frame();
		return hangar;
	}

	private static (float fill, string price, bool button) UpgradePanel(Customize hangar)
	{
		var t = hangar.UpgradeCanvas.transform;
		return (t.GetChild(2).GetComponent<Image>().fillAmount, t.GetChild(4).GetComponent<Text>().text, t.GetChild(3).gameObject.activeSelf);
	}

	[Fact]
	public void WeaponsAreBoughtAndUpgradedWhenMoneyAllows()
	{
		// With 1000 money the laser, which costs 0 and is owned, shows an empty bar and its first
		// upgrade price of 100.
		var hangar = Hangar(1000);
		Assert.Equal("1000", hangar.Money.text);
		Assert.Equal((0f, "100", true), UpgradePanel(hangar));

		hangar.ChangeWeapon(2);
		Assert.True(hangar.BuyCanvas.activeSelf && !hangar.UpgradeCanvas.activeSelf);
		Assert.Equal("5000", hangar.BuyCanvas.transform.GetChild(1).GetComponent<Text>().text);
		// The super machine gun costs 5000, which is more than 1000, so buying it changes neither
		// the money, the ownership pref nor the current weapon.
		hangar.BuyWeapon();
		Assert.Equal((1000, 0, 0), (PlayerPrefs.GetInt("TotalMoney"), PlayerPrefs.GetInt("supermachinegun"), PlayerPrefs.GetInt("currentweapon")));

		hangar.ChangeWeapon(1);
		// The machine gun costs 300, so 1000 → 700. It becomes owned and current (index 1), and
		// the panel switches from buy to upgrade.
		hangar.BuyWeapon();
		Assert.Equal((700, 1, 1), (PlayerPrefs.GetInt("TotalMoney"), PlayerPrefs.GetInt("machinegun"), PlayerPrefs.GetInt("currentweapon")));
		Assert.True(hangar.UpgradeCanvas.activeSelf && !hangar.BuyCanvas.activeSelf);
		// Two upgrades cost 100 + 200, leaving 400, and the bar shows 0.65. The third costs 300,
		// leaving 100, and shows MAX with the button hidden at level 3.
		hangar.UpgradeDamage();
		hangar.UpgradeDamage();
		Assert.Equal((0.65f, "300", true), UpgradePanel(hangar));
		hangar.UpgradeDamage();
		Assert.Equal((1f, "MAX", false), UpgradePanel(hangar));
		Assert.Equal(("100", 3), (hangar.Money.text, PlayerPrefs.GetInt("machinegundamage")));
	}

	[Fact]
	public void HangarSeedsItsKeysOnlyOnTheFirstVisit()
	{
		// With FirstCustStart already set, the hangar is expected not to overwrite prefs: the
		// laser stays at damage level 3 (MAX) and the money stays at 50.
		PlayerPrefs.SetInt("FirstCustStart", 1);
		PlayerPrefs.SetInt("lazer", 1);
		PlayerPrefs.SetInt("lazerdamage", 3);
		var hangar = Hangar(50);
		Assert.Equal((1f, "MAX", false), UpgradePanel(hangar));
		Assert.Equal((50, 3), (PlayerPrefs.GetInt("TotalMoney"), PlayerPrefs.GetInt("lazerdamage")));
	}

	[Fact]
	public void ShipPartsUpgradeToMaxWhenMoneyAllows()
	{
		Hangar(700);
		var parts = Object.FindObjectsOfType<Upgrade>();
		var armor = System.Array.Find(parts, p => p.name == "armor");
		var engine = System.Array.Find(parts, p => p.name == "engine");
		// Engine's 5000 price exceeds 700, so nothing is paid and its level stays 0.
		engine.Upgrades();
		Assert.Equal((700, 0, "5000"), (PlayerPrefs.GetInt("TotalMoney"), PlayerPrefs.GetInt("engine"), engine.Price.text));
		// The first armor level costs 100; the bar reads 0.325 and the next price 200. After
		// levels 2 and 3 (200 + 300), 700 − 600 leaves 100 and armor is MAX.
		armor.Upgrades();
		Assert.Equal(("200", 0.325f, true), (armor.Price.text, armor.ImageActive.fillAmount, armor.Button.activeSelf));
		armor.Upgrades();
		armor.Upgrades();
		Assert.Equal((100, 3), (PlayerPrefs.GetInt("TotalMoney"), PlayerPrefs.GetInt("armor")));
		Assert.Equal(("MAX", 1f, false), (armor.Price.text, armor.ImageActive.fillAmount, armor.Button.activeSelf));
	}

	[Fact]
	public void DraggingTurnsTheShipAndTheStickOrbitsTheCamera()
	{
		var hangar = Hangar(0);
		// Mouse movement alone does not turn the ship. With button 0 held, a 0.1-second frame
		// turns it to 320°, which is −40°.
		Engine.SetAxis("Mouse X", 1);
		Engine.Frame(0.1f);
		Assert.Equal(0f, hangar.ship.localEulerAngles.z);
		Engine.SetMouseButton(0, true);
		Engine.Frame(0.1f);
		Assert.Equal(320f, hangar.ship.localEulerAngles.z, 2);

		var orbit = Scenes.Make("Camera").AddComponent<CameraRotation>();
		orbit.lookAt = Scenes.Make("Target").transform;
		// A Horizontal value of 90 is expected to orbit the camera to (−1.5, 0, 0), facing +x
		// toward the target.
		Engine.SetAxis("Horizontal", 90);
		Frame();
		Assert.Equal(new Vector3(-1.5f, 0, 0), orbit.transform.position);
		Assert.Equal(Vector3.right, orbit.transform.forward);
	}

	[Fact]
	public void SkinsAreBoughtOrSelectedAndPaintTheShip()
	{
		// The 450 money is enough for skin 3 (300) and then skin 1 (100), leaving 50. Prices are
		// 100 × index.
		PlayerPrefs.SetInt("TotalMoney", 450);
		var shop = Scenes.Make("Skins").AddComponent<SkinPLayerController>();
		shop.skins = new Texture2D[10];
		shop.skinsView = new Texture2D[10];
		shop.prices = new int[10];
		var slots = Scenes.Make("Slots");
		for (int i = 0; i < 10; i++)
		{
			shop.skins[i] = new Texture2D(4, 4);
			shop.skinsView[i] = new Texture2D(1, 1);
			shop.prices[i] = 100 * i;
			var slot = Scenes.Make("Slot", slots.transform);
			slot.AddComponent<RawImage>();
			Scenes.Label("Price", Scenes.Make("Buy", slot.transform).transform);
		}
		var ship = Scenes.Make("Ship");
		ship.AddComponent<MeshRenderer>();
		Engine.Set(shop, "imageContainer", slots);
		Engine.Set(shop, "player", ship);
		Engine.Set(shop, "money", Scenes.Label("Money").gameObject);
		Frame();
		// Each slot's first child is its buy button, and that button's first child holds the price
		// or state label.
		GameObject Button(int i) => slots.transform.GetChild(i).GetChild(0).gameObject;
		string Label(int i) => Button(i).transform.GetChild(0).GetComponent<Text>().text;
		Assert.Equal("300", Label(3));

		shop.BuySkin(Button(3));
		shop.BuySkin(Button(1));
		// Skin 3 is owned but not selected, so its label reads USE; buying skin 1 made skin 1
		// current.
		Assert.Equal((50, 1, "USE"), (PlayerPrefs.GetInt("TotalMoney"), PlayerPrefs.GetInt("currentskin"), Label(3)));
		shop.BuySkin(Button(5));
		// Skin 5 costs 500, which is more than 50: money and the current skin are unchanged, and
		// the pref named after the index stays 0.
		Assert.Equal((50, 1, 0), (PlayerPrefs.GetInt("TotalMoney"), PlayerPrefs.GetInt("currentskin"), PlayerPrefs.GetInt("5")));
		// Selecting the already-owned skin 3 costs nothing, makes it current and paints skins[3]
		// onto the ship's material.
		shop.BuySkin(Button(3));
		Assert.Equal((50, 3), (PlayerPrefs.GetInt("TotalMoney"), PlayerPrefs.GetInt("currentskin")));
		Assert.Same(shop.skins[3], ship.GetComponent<MeshRenderer>().material.GetTexture("_MainTex"));
	}
}
