using UnityEngine;
using UnityEngine.SceneManagement;

public class VehicleSelectionController : MonoBehaviour {
	// The number of guns in the gun bar.
	public static int PrefLastIndex = 4;

	public void OnSelect(int index)
	{
		SoundManager.Instance.ButtonSound();
		// GameController adds 2 to this for the weapon id.
		PlayerPrefs.SetInt("VehicleNumber", index);
		SceneManager.LoadScene("GamePlay");
	}
}
