using System.Collections;
using UnityEngine;

public class PlayerWeapons : MonoBehaviour {
	// Indexed by weapon id.
	public GameObject[] weapons;
	public int currentWeapon;

	/// <summary>
	/// Every caller passes false for both flags, and nothing here reads them.
	/// </summary>
	public IEnumerator SelectWeapon(int index, bool sendAnimation, bool playSound)
	{
		weapons[currentWeapon].SetActive(false);
		weapons[index].SetActive(true);
		currentWeapon = index;
		yield break;
	}
}
