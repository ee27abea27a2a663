/*
 * Runs a gameplay scene: it spawns zombies, mirrors score counters into the HUD, and handles the
 * pause, side-bar, weapon and scene buttons. Start sets things up in order: it caches the spawn
 * point count and the zombie NavMeshAgent, selects the saved weapon, plays music, and starts a
 * spawn loop that never ends on its own. Update copies the static CharacterDamage counters into
 * the text fields every frame. Those statics outlive scene loads, so each button that leaves or
 * reloads the scene zeroes them first. Pausing sets Time.timeScale to 0, which also stops spawning
 * because the spawn wait runs on scaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;
public class GameController : MonoBehaviour
{
	public GameObject DlgCloseImage;
	public Image DlgOpenImage;
    public GameObject PauseDlg;
	public GameObject Zombies;
	public static int temp;
	bool isBarOpen=false;
	public Text KillCount;
	public Text Coins;

	public Animator anim;


	/// <summary>
	/// Spawn locations; each zombie becomes a child of one of these transforms, picked at random.
	/// </summary>
	public Transform[] Points; 

	/// <summary>
	/// Taken from the Zombies object that every spawn clones, so speed changes here carry into
	/// later clones.
	/// </summary>
	private NavMeshAgent agent;
	/// <summary>
	/// Spawns since the last speed increase; it wraps back to 0 after every tenth spawn.
	/// </summary>
	private int count;
    private int size;
	public PlayerWeapons obj;
	void Start()
	{
        Coins.text = "0";
        // Cached once, so points added to the array after Start are never picked.
        size = Points.Length;
		agent = Zombies.GetComponent<NavMeshAgent>();
		
		count= 0;
        GunSelectByDefault();
        PlayerPrefs.SetInt("CoinsUI", 0);
        SetGamePlaySound();
        StartCoroutine(GenerateZombies(5));
       }

	void Update()
	{   
		// Read every frame rather than on change, so the display can lag a kill by at most one
		// frame.
		Coins.text =CharacterDamage.Coins.ToString();
		KillCount.text = CharacterDamage.Kills.ToString();
	}

    public void onCPBannerClick() {
        SoundManager.Instance.ButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promo.bannergame");
    }

	public void Spawner()
	{
		// The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
		// size - 1.
		Instantiate(Zombies, Points[Random.Range(0, size)]);
        count++;
        // On every tenth spawn count is exactly 10, so the speed rises by 10: for example 3.5
        // becomes 13.5, and the next rise makes it 23.5.
        if (count == 10)
        {
           agent.speed= agent.speed + count;
           count = 0;
        }

	}
	/// <summary>
	/// Waits, spawns one zombie, then starts a fresh copy of itself, so spawns keep coming every 5
	/// seconds until the scene unloads. Only the first wait uses waitTime.
	/// </summary>
	IEnumerator GenerateZombies(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Spawner();
		StartCoroutine(GenerateZombies(5));
	}

//---> Aditional Menu Func <----
	public void OpenCloseBar()
	{
		if(!isBarOpen)
		{
			isBarOpen=true;
			DlgOpenImage.enabled = false;
			DlgCloseImage.SetActive (true);
		}
		else
		{
			isBarOpen=false;
			DlgOpenImage.enabled = true;
			DlgCloseImage.SetActive (false);
			// Closing the bar also resumes time, in case the game was paused while the bar was
			// open.
			Time.timeScale=1f;
		}
        SoundManager.Instance.ButtonSound();
        anim.SetBool ("Isopen", isBarOpen);
	}
	public void select_weapon_bar(int id)
	{
        SoundManager.Instance.ButtonSound();
        // Stores the id minus 2; GunSelectByDefault adds the 2 back, so choosing id 3 saves 1 and
        // the next Start reselects 3.
        PlayerPrefs.SetInt("VehicleNumber", id - 2);
		StartCoroutine (obj.SelectWeapon(id, false, false));
	}
    public void OnResume()
    {
        SoundManager.Instance.ButtonSound();
        Time.timeScale = 1;
        PauseDlg.SetActive(false);
    }

    public void OnPause()
    {
        SoundManager.Instance.ButtonSound();
        Time.timeScale = 0f;
        PauseDlg.SetActive(true);
    }

    public void OnMainMenu()
    {
        SoundManager.Instance.ButtonSound();
        AdsManager.Instance.showInterstatial();
        // These counters are static, so without this reset the next scene would start with the old
        // score.
        CharacterDamage.PickUpCount = 0;
        CharacterDamage.Kills = 0;
        CharacterDamage.Coins = 0;
        SceneManager.LoadScene("MainMenu");
    }

    public void OnRestart()
    {
        SoundManager.Instance.ButtonSound();
        AdsManager.Instance.showInterstatial();
        CharacterDamage.PickUpCount = 0;
        CharacterDamage.Kills = 0;
        CharacterDamage.Coins = 0;
        SceneManager.LoadScene("GamePlay");
    }
     /// <summary>
     /// Same reset and reload as OnRestart, but with no interstitial ad.
     /// </summary>
     public void OnRestart1()
    {
        SoundManager.Instance.ButtonSound();
        
        CharacterDamage.PickUpCount = 0;
        CharacterDamage.Kills = 0;
        CharacterDamage.Coins = 0;
        SceneManager.LoadScene("GamePlay");
    }
	void GunSelectByDefault()
	{
		// With no saved value, GetInt returns 0, so the default selection is weapon id 2.
		StartCoroutine(obj.SelectWeapon(PlayerPrefs.GetInt("VehicleNumber")+2, false,false));
	}


    public void SetGamePlaySound()
    {
        // A missing "sound" key counts as "on", so music plays on a first launch.
        if (PlayerPrefs.GetString("sound", "on") == "on")
        {
            SoundManager.Instance.StartSecondGamePlaySound();
        }
        else
        {

        }
    }

}
