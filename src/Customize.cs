/*
 * Runs the customization screen, keeping weapon ownership, damage-upgrade levels, ship upgrade
 * levels and money in PlayerPrefs and redrawing the UI from those keys. Awake seeds default keys
 * once per device, then shows canvas 0 and marks the stored weapon. Each button handler plays the
 * click sound, changes PlayerPrefs, then calls RefreshInterFace, which rebuilds the money text,
 * the equipped weapon's damage bar and price, and every Upgrade's bar, price and button. A
 * weapon's ownership key is its GameObject name, and its upgrade level is that name followed by
 * "damage".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Customize : MonoBehaviour {
	public static Customize customize;
	public Transform ship;
	private float rotate;
	private int indexOfActiveWeapon;
	public Text Money;
	public GameObject[] canvases;
	public Weapon[] ButtonsWeapon;
	public GameObject[] Buttons;
	public GameObject UpgradeCanvas;
	public GameObject BuyCanvas;
	private Upgrade[] upgrades;
	public AudioClip click;
	private AudioSource Audio;

	void Awake () {
		// Update scales rotation by Time.deltaTime, so a time scale of 0 would freeze the ship
		// preview.
		Time.timeScale = 1;
		customize = this;
		// Collected once here, so RefreshInterFace only updates Upgrade objects that are active
		// when Awake runs.
		upgrades = FindObjectsOfType<Upgrade>();
		// Must come before SetPressedButton and ChangeCanvas, because both play the click through
		// Audio.
		Audio = GetComponent<AudioSource>();
		SetPressedButton (0);
		// On the first run the keys below are still unset, so GetInt returns 0 and
		// RefreshInterFace reads weapon index 0.
		ChangeCanvas(0);
		// The FirstCustStart flag makes this block run only once. It leaves "lazer" owned at 1 and
		// every other weapon and upgrade at level or ownership 0.
		if(PlayerPrefs.GetInt("FirstCustStart") == 0){
			PlayerPrefs.SetInt ("lazer", 1);
			PlayerPrefs.SetInt ("machinegun", 0);
			PlayerPrefs.SetInt ("supermachinegun", 0);
			PlayerPrefs.SetInt ("lazerdamage", 0);
			PlayerPrefs.SetInt ("machinegundamage", 0);
			PlayerPrefs.SetInt ("supermachinegundamage", 0);
			PlayerPrefs.SetInt ("weaponDamage", 0);
			PlayerPrefs.SetInt ("speed", 0);
			PlayerPrefs.SetInt ("engine", 0);
			PlayerPrefs.SetInt ("armor", 0);
			PlayerPrefs.SetInt ("armorreg", 0);
			PlayerPrefs.SetInt ("weapon", 0);
			PlayerPrefs.SetInt ("turret", 0);
			PlayerPrefs.SetInt ("turretspeed", 0);
			PlayerPrefs.SetInt ("turretattack", 0);
			PlayerPrefs.SetInt ("ship", 0);
			PlayerPrefs.SetInt ("premium", 0);
			PlayerPrefs.SetInt ("FirstCustStart",1);
			PlayerPrefs.SetInt ("currentweapon", 0);
			PlayerPrefs.Save();
			}
		BuyCanvas.SetActive(false);
		UpgradeCanvas.SetActive(true);
		RefreshInterFace();
		// Restores the weapon last equipped, so BuyWeapon and UpgradeDamage act on it until
		// ChangeWeapon picks another.
		indexOfActiveWeapon = PlayerPrefs.GetInt ("currentweapon");
		SetActiveWeapon(PlayerPrefs.GetInt("currentweapon"));
	}

	void Start () {
		RefreshInterFace();
	}
	
	void Update () {
		if (Input.GetMouseButton (0)) {
			// While the left button is held, horizontal mouse movement spins the ship about its
			// local Z axis, scaled by 400 per second.
			ship.Rotate(Input.GetAxis("Mouse X") * Vector3.back * Time.deltaTime * 400, Space.Self);
		}
	}
	//визуальное отображение отмеченный кнопок
	void SetPressedButton(int _index){
		// Child 0 of each button is its highlight. Only the one at _index is switched on, and an
		// out-of-range index switches all of them off.
		Audio.PlayOneShot(click);
		for (int i = 0;i < Buttons.Length;i++){
			if (_index == i){
				Buttons[i].transform.GetChild(0).gameObject.SetActive(true);
			}else{
				Buttons[i].transform.GetChild(0).gameObject.SetActive(false);
			}
		}
	}
	
	//переключения холста во внутриигровом меню
	public void ChangeCanvas(int choice){
		// SetPressedButton and RefreshInterFace each play the click, so one tap here plays it
		// twice.
		SetPressedButton (choice);
		RefreshInterFace ();
		for (int i = 0;i < canvases.Length;i++){
			// Every canvas is hidden and only the chosen one is reshown, so at most one stays
			// visible.
			canvases[i].SetActive(false);
			
			if (i == choice){
				canvases[i].SetActive (true);
			}
		}
	}
	// отображение на интерфейсе иконки и картинки выбранной пушки
	void SetActiveWeapon (int _indexWeapon){
		// The bar and price come from the equipped weapon in "currentweapon", not from
		// _indexWeapon. Only the icons follow _indexWeapon, which is why ChangeWeapon calls this
		// again after equipping.
		string currentWeaponName = ButtonsWeapon[PlayerPrefs.GetInt("currentweapon")].name;
		for(int i=0; i < ButtonsWeapon.Length;i++){
			if(i==_indexWeapon){
				// Child 1 is the selected icon and child 0 the unselected one.
				ButtonsWeapon[i].gameObject.transform.GetChild(1).gameObject.SetActive(true);
				ButtonsWeapon[i].gameObject.transform.GetChild(0).gameObject.SetActive(false);
				// The fill is 0.325 per level. For example, level 2 gives 0.65.
				UpgradeCanvas.transform.GetChild(2).GetComponent<Image>().fillAmount = 0.325f * PlayerPrefs.GetInt(currentWeaponName + "damage");
				}else{
						ButtonsWeapon[i].gameObject.transform.GetChild(1).gameObject.SetActive(false);
						ButtonsWeapon[i].gameObject.transform.GetChild(0).gameObject.SetActive(true);
				}
		}
		// Level 3 is the cap: the upgrade button (child 3) is hidden, the label becomes MAX, and
		// the bar is forced to 1 rather than 3 × 0.325 = 0.975.
		if(PlayerPrefs.GetInt(currentWeaponName + "damage") == 3){
			UpgradeCanvas.transform.GetChild(3).gameObject.SetActive(false);
			UpgradeCanvas.transform.GetChild(4).GetComponent<Text>().text = "MAX";
			UpgradeCanvas.transform.GetChild(2).GetComponent<Image>().fillAmount = 1;
			}else{
				// The next upgrade's price is indexed by the current level. For example, level 1
				// reads WeaponUpgradeCost[1].
				int price = ButtonsWeapon[PlayerPrefs.GetInt("currentweapon")].WeaponUpgradeCost[PlayerPrefs.GetInt(currentWeaponName + "damage")];
				UpgradeCanvas.transform.GetChild(4).GetComponent<Text>().text = price.ToString();
				UpgradeCanvas.transform.GetChild(3).gameObject.SetActive(true);
			}
	}
	//покупка пушки
	public void BuyWeapon(){
		Audio.PlayOneShot(click);
		// Uses the weapon being viewed, which may not be owned yet.
		int price = ButtonsWeapon[indexOfActiveWeapon].WeaponCost;
		int total = PlayerPrefs.GetInt("TotalMoney");
		// If money is short, nothing is written and the screen is only refreshed. For example,
		// with 500 money and a cost of 300, 200 is left and the weapon is marked owned and
		// equipped.
		if (PlayerPrefs.GetInt("TotalMoney") >= price){
			PlayerPrefs.SetInt("TotalMoney",total - price);
			PlayerPrefs.SetInt(ButtonsWeapon[indexOfActiveWeapon].name,1);
			PlayerPrefs.SetInt("currentweapon",indexOfActiveWeapon);
			SetActiveWeapon(PlayerPrefs.GetInt("currentweapon"));
			UpgradeCanvas.SetActive(true);
			BuyCanvas.SetActive(false);
		}
		RefreshInterFace();
	}
	//апгрейд пушки
	public void UpgradeDamage(){
		Audio.PlayOneShot(click);
		string name = ButtonsWeapon[indexOfActiveWeapon].name;
		// The price is read from the level the weapon has now, before that level is increased.
		int price = ButtonsWeapon[indexOfActiveWeapon].WeaponUpgradeCost[PlayerPrefs.GetInt(name + "damage")];
		int total = PlayerPrefs.GetInt("TotalMoney");
		// The level rises by one and the price is taken off together, only when the money covers
		// it.
		if(total >= price){
			PlayerPrefs.SetInt(name +  "damage" ,PlayerPrefs.GetInt(name + "damage") + 1);
			PlayerPrefs.SetInt("TotalMoney",total - price);
		}
		RefreshInterFace();
	}
	//смена пушки
	public void ChangeWeapon(int _indexWeapon){
		Audio.PlayOneShot(click);
		// Remembered so that BuyWeapon and UpgradeDamage act on the weapon shown.
		indexOfActiveWeapon = _indexWeapon;
		SetActiveWeapon (_indexWeapon);
		// An ownership key of 0 (or unset) shows the buy canvas, with the weapon's cost in child
		// 1.
		if(PlayerPrefs.GetInt(ButtonsWeapon[_indexWeapon].name) == 0){
			UpgradeCanvas.SetActive(false);
			BuyCanvas.SetActive(true);
			BuyCanvas.transform.GetChild(1).GetComponent<Text>().text = ButtonsWeapon[_indexWeapon].WeaponCost.ToString();
		}else{
				UpgradeCanvas.SetActive(true);
				BuyCanvas.SetActive(false);
		}
		// Owning a weapon equips it as soon as it is viewed, and the redraw picks up its own
		// damage bar.
		if(PlayerPrefs.GetInt(ButtonsWeapon[_indexWeapon].name) == 1){
			PlayerPrefs.SetInt ("currentweapon", _indexWeapon);
			SetActiveWeapon(PlayerPrefs.GetInt("currentweapon"));
		}
	}
	//обновление интерфейса
	public void RefreshInterFace(){
		// This plays the click too, so every handler that refreshes plays a second click.
		Audio.PlayOneShot(click);
		//load current money amount
		Money.text = PlayerPrefs.GetInt("TotalMoney").ToString();
	
		//show active current weapon upgrade level
		string name = ButtonsWeapon[PlayerPrefs.GetInt("currentweapon")].name;
		// Same bar and MAX logic as SetActiveWeapon, applied to the equipped weapon.
		UpgradeCanvas.transform.GetChild(2).GetComponent<Image>().fillAmount = 0.325f * PlayerPrefs.GetInt(name + "damage");
		if(PlayerPrefs.GetInt(name + "damage") == 3){
			UpgradeCanvas.transform.GetChild(3).gameObject.SetActive(false);
			UpgradeCanvas.transform.GetChild(2).GetComponent<Image>().fillAmount = 1;
			UpgradeCanvas.transform.GetChild(4).GetComponent<Text>().text = "MAX";
		}else{
				int price = ButtonsWeapon[PlayerPrefs.GetInt("currentweapon")].WeaponUpgradeCost[PlayerPrefs.GetInt(name + "damage")];
				UpgradeCanvas.transform.GetChild(4).GetComponent<Text>().text = price.ToString();
				UpgradeCanvas.transform.GetChild(3).gameObject.SetActive(true);
			}
		// show ship upgrade levels and cost and active flag
		for( int i = 0;i < upgrades.Length; i++){
			string current = upgrades[i].name;
			if(PlayerPrefs.GetInt(current) < 3){
				upgrades[i].ImageActive.fillAmount = 0.325f * PlayerPrefs.GetInt(current);
				upgrades[i].Button.SetActive(true);
				// Price text is optional on an Upgrade, so it is only written when assigned.
				if(upgrades[i].Price != null){
					upgrades[i].Price.text = upgrades[i].UpgradeCost[PlayerPrefs.GetInt(current)].ToString();
				}
			}else{
				if(upgrades[i].Price != null){
					upgrades[i].Price.text = "MAX";
				}
				upgrades[i].ImageActive.fillAmount = 1;
				upgrades[i].Button.SetActive(false);
			}
		}
	}

	// переход в меню
	public void BackToMainMenu(){
		Audio.PlayOneShot(click);
		// The scene is loaded by name, so "MainMenu" must be in the build's scene list.
		SceneManager.LoadScene("MainMenu");
	}
}
