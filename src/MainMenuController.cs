/*
 * Drives the main menu. Start restores the sound state, may show the rate-us dialog, and shows the
 * cross-promotion panel. The button handlers each play a click, then toggle a dialog, open an
 * external store page, change the sound setting, or load the weapon selection scene. The sound
 * setting is saved as the "sound" string, which gameplay reads too. The rate-us check saves a
 * launch counter in PlayerPrefs so the prompt appears on every other visit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MainMenuController : MonoBehaviour{
	
	public GameObject ExitDialouge;
	public GameObject CreditDialouge;
	public GameObject Loading;
	public GameObject sound_off;
	public GameObject sound_on;
	public GameObject rateUs_dialog;
    public GameObject crossPromotion;
	
	
	void Start () {
		SetGamePlaySound();
        // The default of 1 is odd, so the first visit never shows the rate-us dialog.
        CheckRateUsDialog(PlayerPrefs.GetInt("RateValue", 1));
        crossPromotion.SetActive(true);
	}
	
	void Update () {
		

	}
    public void  OnCancelCrossPromotion()
    {
        SoundManager.Instance.ButtonSound();
        crossPromotion.SetActive(false);
        
    }
    public void OnClickCrossPromotion()
    {
        SoundManager.Instance.ButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promo.crosspromotion");
    }

    public void OnClickCPBanner()
    {
        SoundManager.Instance.ButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promo.bannergame");
    }

    /// <summary>
    /// The two icons always show opposite states, matching the saved setting; a missing key counts
    /// as "on".
    /// </summary>
    public void SetGamePlaySound()
    {
        if (PlayerPrefs.GetString("sound", "on") == "on")
        {
            SoundManager.Instance.StartFirstGamePlaySound();
            sound_off.SetActive(false);
            sound_on.SetActive(true);
        }
        else
        {
            sound_off.SetActive(true);
            sound_on.SetActive(false);
        }
    }



    /// <summary>
    /// Stops the music and saves "off", so both this menu and gameplay stay silent on later loads.
    /// </summary>
    public void soundoff()
	{

        SoundManager.Instance.ButtonSound();
        sound_off.SetActive(true);
		sound_on.SetActive(false);
        SoundManager.Instance.StopGameplaySound();
        PlayerPrefs.SetString("sound", "off");
	}
	public void soundon()
	{
        SoundManager.Instance.ButtonSound();
        sound_off.SetActive(false);
		sound_on.SetActive(true);
        // Persisting "on" lets GameController.SetGamePlaySound start its own music track in the
        // gameplay scene.
        SoundManager.Instance.StartFirstGamePlaySound();
        PlayerPrefs.SetString("sound", "on");
    }
	

	public void OnPlay()
	{
        SoundManager.Instance.ButtonSound();
      
        // The ad call comes before the scene load, which happens at once, in the same frame.
        AdsManager.Instance.showAdOnMainMenuPlayButton(2);
        // The loading overlay is turned on just before the synchronous load.
        Loading.SetActive(true);
		SceneManager.LoadScene("GunSelection");
	}
    public void onRate()
    {
        SoundManager.Instance.ButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promo.thisgame");
        rateUs_dialog.SetActive(false);
    }

    public void onLater()
    {
        SoundManager.Instance.ButtonSound();
        rateUs_dialog.SetActive(false);
    }



    
	public void OnCredit()
	{
        SoundManager.Instance.ButtonSound();
        CreditDialouge.SetActive(true);
		
	}
	public void OnBack()
	{
        SoundManager.Instance.ButtonSound();
        CreditDialouge.SetActive(false);
		
	}
	public void OnExit()
	{
        SoundManager.Instance.ButtonSound();
        // The interstitial is requested before the exit dialog is shown; leaving only happens
        // after OnYes.
        AdsManager.Instance.showInterstatial();
        ExitDialouge.SetActive(true);
		
	}
	public void OnYes()
	{
        SoundManager.Instance.ButtonSound();
        Application.Quit();
		
	}
	public void OnNo()
	{
        SoundManager.Instance.ButtonSound();
        ExitDialouge.SetActive(false);
		
	}
    

    public void OnSniperGame()
    {
        SoundManager.Instance.ButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promo.racinggame");
        
    }
    public void OnOffRoadrGame()
    {
        SoundManager.Instance.ButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promo.chasegame");
    }

    public void OnAmbulanceGame()
    {
        SoundManager.Instance.ButtonSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promo.formulagame");
    }

    /// <summary>
    /// Shows the dialog when Value is even, then saves Value + 1. For example, a first launch reads
    /// 1 and saves 2, the second shows the dialog and saves 3, so the prompt comes up on alternate
    /// visits.
    /// </summary>
    public void CheckRateUsDialog(int Value)
    {
        if (Value % 2 == 0)
        {
            rateUs_dialog.SetActive(true);
        }
        PlayerPrefs.SetInt("RateValue", Value + 1);
    }
}
