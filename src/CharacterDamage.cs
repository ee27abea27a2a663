using UnityEngine;

/// <summary>
/// The zombie's hit points. A shot reaches it through ApplyDamage.
/// </summary>
public class CharacterDamage : MonoBehaviour {
	// Kills, coins and pickups of the running game; GameController shows and clears them.
	public static int Kills;
	public static int Coins;
	public static int PickUpCount;

	public float hitPoints = 100;
	public int coinValue = 10;
	public GameObject deadBody;

	public void ApplyDamage(float damage)
	{
		hitPoints -= damage;
		if (hitPoints <= 0)
		{
			Kills++;
			Coins += coinValue;
			Instantiate(deadBody, transform.parent);
			Destroy(gameObject);
		}
	}
}
