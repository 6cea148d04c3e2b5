/*
 * Holds a weapon's purchase cost and a list of upgrade costs.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
	
	public int WeaponCost;

	public int[] WeaponUpgradeCost;

	
}
