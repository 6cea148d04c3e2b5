/*
 * Buys the next level of the upgrade named after this object, paying from TotalMoney, and
 * refreshes the shop interface whether or not the purchase happens.
 */
using UnityEngine;
using UnityEngine.UI;


public class Upgrade : MonoBehaviour {

	public int[] UpgradeCost;
    public Image ImageActive;
    public GameObject Button;
	public string UpgradeName;
    
    public Text Price;
	// Use this for initialization
	void Start () 
	{
		UpgradeName = this.gameObject.name;
	}
	
	public void Upgrades()
	{
		int total_money = PlayerPrefs.GetInt ("TotalMoney");
		// The saved level indexes the cost array. At level 0, with a cost of 100 and 300 money,
		// the purchase leaves 200 money and level 1.
		if (total_money >= UpgradeCost [PlayerPrefs.GetInt(UpgradeName)])
		{
			PlayerPrefs.SetInt ("TotalMoney", total_money - UpgradeCost [PlayerPrefs.GetInt(UpgradeName)]);
			PlayerPrefs.SetInt (UpgradeName, PlayerPrefs.GetInt(UpgradeName) + 1);
		}
		Customize.customize.RefreshInterFace ();
	}
	
}
