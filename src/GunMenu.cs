/*
 * Unlocks weapon buttons: on Start, each slot whose saved "Vehicle" flag is 0 gets a white image
 * and an enabled button. Two helpers stop and resume game time.
 */
using UnityEngine;
using UnityEngine.UI;
public class GunMenu : MonoBehaviour {
    public GameObject[] GunMenu1;


    void Start()
    {
        CheckGuns();

    }
    public void StopTime()
    {
        Time.timeScale = 0f;
    }
    public void StartTime()
    {
        Time.timeScale = 1;
    }

    public void CheckGuns() {
        
        // GunMenu1 must hold at least PrefLastIndex entries, because each index in that range is
        // used.
        for(int i=0; i< VehicleSelectionController.PrefLastIndex; i++)
        {
            
            // GetInt returns 0 for a missing key, so slots never saved also count as unlocked.
            // Slots with other values are left as they are.
            if (PlayerPrefs.GetInt("Vehicle"+i) == 0)
            {
                GunMenu1[i].GetComponent<Image>().color = Color.white;
                GunMenu1[i].GetComponent<Button>().enabled = true;
            }
        }
    }
	
}
