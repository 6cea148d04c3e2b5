/*
 * Applies saved PlayerPrefs upgrades to the player and turret once on Awake, then each frame sets
 * the player's weapon flags and damage.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgratePlayerPrefs : MonoBehaviour {
	[SerializeField]private Player3D player;
    private Turret turret;
	private int Laser;
	private int Machinegun;
	private int Supermachinegun;
	private int Currentweapon;
	private bool invers;
	[SerializeField]private Texture2D[] skins;

	void Awake(){
		// The saved skin index picks the texture applied to the object tagged MODEL.
		GameObject.FindGameObjectWithTag ("MODEL").GetComponent<MeshRenderer> ().material.SetTexture ("_MainTex", skins [PlayerPrefs.GetInt ("currentskin")]);

		player = FindObjectOfType(typeof(Player3D)) as Player3D;
        turret = FindObjectOfType(typeof(Turret)) as Turret;

        Laser = PlayerPrefs.GetInt ("lazerdamage");
		Machinegun = PlayerPrefs.GetInt ("machinegundamage");
		Supermachinegun = PlayerPrefs.GetInt ("supermachinegundamage");
		Currentweapon = PlayerPrefs.GetInt ("currentweapon");

		// Saved levels add on top of the existing values: level 2 gives Engine +3 and SpeedTurn
		// +12.
		player.Engine += PlayerPrefs.GetInt ("engine")+1;
		player.SpeedTurn += (PlayerPrefs.GetInt ("speed") + 1) * 4;

		// Each armor level raises current and maximum health by 50.
		player.m_Health += PlayerPrefs.GetInt ("armor") * 50;
		player.MaxHealth += PlayerPrefs.GetInt ("armor") * 50;
		player.RegenerationHp += PlayerPrefs.GetInt ("armorreg");

        turret.Damage += 5 + PlayerPrefs.GetInt("turretattack") * 2;
        // Each turret speed level shortens the time between shots by 0.06.
        turret.m_TimerBetweenShoot -= PlayerPrefs.GetInt("turretspeed") * 0.06f;
}
void Update(){
		// Only indices 0, 1 and 2 set a weapon; for example laser level 3 gives 20 + 5 * 3 = 35
		// damage.
		if (Currentweapon == 0) {
			player.Laser = true;
			player.Damage = 20 + 5 * Laser;
			player.machinegun = false;
			player.supermachinegun = false;
				}
		if (Currentweapon == 1) {
			player.Laser = false;
			player.Damage = 10 + 4 * Machinegun;
			player.machinegun = true;
			player.supermachinegun = false;
				}
		if (Currentweapon == 2) {
			player.Laser = false;
			player.machinegun = false;
			player.Damage = 10 + 2 * Supermachinegun;
			player.supermachinegun = true;
				}
		}
}
