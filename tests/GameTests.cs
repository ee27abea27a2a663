/*
 * Tests the game through the engine stub. The constructor resets all static engine state, rebuilds
 * the scene table and captures console output. Load loads a scene, runs one frame so Start has
 * run, and returns the first component of the asked type. Time moves only through explicit
 * PlayerLoop.Frame calls, so spawn and removal timings are checked in exact seconds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class: the engine's state is static.
public class GameTests
{
	/// <summary>
	/// Replaces Console.Out, so Debug.Log, Application and LoadScene messages can be compared as
	/// text.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Application.quitting = false;
		// This also drops the kept SoundManager. BuildScenes then makes a new one, whose Awake
		// points SoundManager.Instance at it.
		PlayerLoop.Objects.Clear();
		Program.BuildScenes();
		Console.SetOut(output);
	}

	static AudioSource Music => SoundManager.Instance.audioSource;
	static GameObject[] Zombies() => PlayerLoop.Objects.Where(o => o.name == "Zombie(Clone)").ToArray();
	static string[] Shown(GameObject[] objects) => objects.Where(o => o.activeSelf).Select(o => o.name).ToArray();
	static MainMenuController Menu() => Load<MainMenuController>("MainMenu");
	/// <summary>
	/// First throws if no object carries a T. The zero-second frame runs Start and also resumes
	/// coroutines that wait no time.
	/// </summary>
	static T Load<T>(string scene)
	{
		SceneManager.LoadScene(scene);
		PlayerLoop.Frame(0);
		return PlayerLoop.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);
	}

	[Fact]
	public void MainMenuStartSetsMusicAndDialogs()
	{
		var menu = Menu();
		Assert.True(Music.isPlaying && menu.sound_on.activeSelf && menu.crossPromotion.activeSelf);
		Assert.False(menu.sound_off.activeSelf || menu.rateUs_dialog.activeSelf);
		// The rate dialog alternates across loads: hidden on the first, shown on the second,
		// hidden on the third.
		Assert.True(Menu().rateUs_dialog.activeSelf);
		Assert.False(Menu().rateUs_dialog.activeSelf);
		// The music is stopped by hand and the pref is set to off, so the next load shows whether
		// Start restarts it.
		Music.Stop();
		PlayerPrefs.SetString("sound", "off");
		menu = Menu();
		Assert.False(Music.isPlaying || menu.sound_on.activeSelf);
	}

	[Fact]
	public void SoundOffHoldsInGamePlayUntilSoundOn()
	{
		var menu = Menu();
		menu.soundoff();
		Assert.False(Music.isPlaying || menu.sound_on.activeSelf);
		// The "sound" pref written by soundoff survives into GamePlay and keeps the music off
		// there.
		Load<GameController>("GamePlay");
		Assert.False(Music.isPlaying);
		menu = Menu();
		Assert.True(menu.sound_off.activeSelf);
		menu.soundon();
		Assert.True(Music.isPlaying && menu.sound_on.activeSelf);
		Assert.Equal("on", PlayerPrefs.GetString("sound"));
	}

	[Fact]
	public void MenuButtons()
	{
		var menu = Menu();
		menu.rateUs_dialog.SetActive(true);
		menu.onLater();
		Assert.False(menu.rateUs_dialog.activeSelf);
		menu.rateUs_dialog.SetActive(true);
		menu.onRate();
		menu.OnCredit();
		Assert.True(menu.CreditDialouge.activeSelf && !menu.rateUs_dialog.activeSelf);
		menu.OnBack();
		menu.OnCancelCrossPromotion();
		Assert.False(menu.CreditDialouge.activeSelf || menu.crossPromotion.activeSelf);
		menu.OnExit();
		Assert.True(menu.ExitDialouge.activeSelf);
		menu.OnNo();
		Assert.False(menu.ExitDialouge.activeSelf);
		menu.OnYes();
		menu.OnPlay();
		Assert.True(menu.Loading.activeSelf);
		Assert.Equal("GunSelection", SceneManager.activeScene);
		// The one expected string fixes the exact order of every console side effect, starting
		// with Menu's load. Application.Quit only sets a flag, so the test goes on after OnYes.
		Assert.Equal("Loading MainMenu\nOpening https://play.google.com/store/apps/details?id=com.example.promo.thisgame\nAd: interstitial\n" +
			"The game quits.\nAd: main menu play button 2\nLoading GunSelection\n", output.ToString());
	}

	[Fact]
	public void PromoButtonsOpenTheirStorePages()
	{
		var menu = Menu();
		menu.OnClickCrossPromotion();
		menu.OnClickCPBanner();
		menu.OnSniperGame();
		menu.OnOffRoadrGame();
		menu.OnAmbulanceGame();
		Load<GameController>("GamePlay").onCPBannerClick();
		// Keeps only the text after the last dot of each opened address, so just the final page
		// name is compared.
		var pages = output.ToString().Split('\n').Where(l => l.StartsWith("Opening ")).Select(l => l.Split('.').Last());
		Assert.Equal(new[] { "crosspromotion", "bannergame", "racinggame", "chasegame", "formulagame", "bannergame" }, pages);
	}

	[Fact]
	public void ChosenGunIsShownInGamePlay()
	{
		// The expected weapon id is the stored index plus 2. Index 1 gives Weapon3, and with prefs
		// cleared the default 0 gives Weapon2.
		Load<VehicleSelectionController>("GunSelection").OnSelect(1);
		Assert.Equal(new[] { "Weapon3" }, Shown(Load<PlayerWeapons>("GamePlay").weapons));
		PlayerPrefs.DeleteAll();
		Assert.Equal(new[] { "Weapon2" }, Shown(Load<PlayerWeapons>("GamePlay").weapons));
		Assert.Equal(SoundManager.Instance.secondGamePlayClip, Music.clip);
	}

	[Fact]
	public void WavesSpawnEveryFiveSecondsAndSpeedUpOnTheTenth()
	{
		var game = Load<GameController>("GamePlay");
		// After 4.9 s the spawn wait still has 0.1 s left. The next 0.1 s brings it under the
		// 0.001 tolerance, which absorbs float rounding.
		PlayerLoop.Frame(4.9f);
		Assert.Empty(Zombies());
		PlayerLoop.Frame(0.1f);
		Assert.Contains(Assert.Single(Zombies()).transform.parent, game.Points);
		game.OnPause();
		Assert.True(game.PauseDlg.activeSelf);
		// A 20-second frame while paused must spawn nothing.
		PlayerLoop.Frame(20);
		Assert.Single(Zombies());
		game.OnResume();
		Assert.False(game.PauseDlg.activeSelf);
		// Nine more 5-second frames bring the total to ten spawns. The tenth also raises the
		// template agent's speed to 13.5.
		for (int i = 0; i < 9; i++) PlayerLoop.Frame(5);
		Assert.Equal(10, Zombies().Length);
		Assert.Equal(13.5f, game.Zombies.GetComponent<NavMeshAgent>().speed);
	}

	[Fact]
	public void KillCountsAndLeavesABodyForTwoSeconds()
	{
		var game = Load<GameController>("GamePlay");
		PlayerLoop.Frame(5);
		var zombie = Zombies()[0].GetComponent<CharacterDamage>();
		// 60 damage leaves 40 of 100 hit points. The next 40 reaches exactly 0, which counts as a
		// kill because the check is at most zero.
		zombie.ApplyDamage(60);
		Assert.Single(Zombies());
		zombie.ApplyDamage(40);
		Assert.Empty(Zombies());
		// One frame lets the game copy the static totals into its texts.
		PlayerLoop.Frame(0);
		Assert.Equal(("1", "10"), (game.KillCount.text, game.Coins.text));
		var body = PlayerLoop.Objects.Single(o => o.name == "DeadBody(Clone)");
		Assert.Equal(zombie.transform.parent, body.transform.parent);
		// The body must outlast 1.9 s and be gone once the total reaches 2 s.
		PlayerLoop.Frame(1.9f);
		Assert.Contains(body, PlayerLoop.Objects);
		PlayerLoop.Frame(0.1f);
		Assert.DoesNotContain(body, PlayerLoop.Objects);
	}

	[Fact]
	public void GunBarOpensClosesAndSelects()
	{
		var game = Load<GameController>("GamePlay");
		game.OpenCloseBar();
		Assert.True(game.DlgCloseImage.activeSelf && game.anim.GetBool("Isopen") && !game.DlgOpenImage.enabled);
		game.select_weapon_bar(4);
		Assert.Equal(2, PlayerPrefs.GetInt("VehicleNumber"));
		Assert.Equal(new[] { "Weapon4" }, Shown(game.obj.weapons));
		// Time is set to 0 before closing, to check that closing the bar restores a time scale of
		// 1.
		Time.timeScale = 0;
		game.OpenCloseBar();
		Assert.False(game.DlgCloseImage.activeSelf || game.anim.GetBool("Isopen") || !game.DlgOpenImage.enabled);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GunMenuEnablesUnlockedGunsAndStopsTime()
	{
		// With Vehicle1 stored as 1, the test expects Gun1 to stay disabled and the other three
		// guns to be enabled.
		PlayerPrefs.SetInt("Vehicle1", 1);
		var menu = Load<GunMenu>("GamePlay");
		Assert.Equal(new[] { true, false, true, true }, menu.GunMenu1.Select(g => g.GetComponent<Button>().enabled));
		Assert.Equal(Color.white, menu.GunMenu1[0].GetComponent<Image>().color);
		menu.StopTime();
		Assert.Equal(0, Time.timeScale);
		menu.StartTime();
		Assert.Equal(1, Time.timeScale);
	}

	/// <summary>
	/// Every leave button must land in its scene and clear all three totals. Only OnRestart1 is
	/// expected to show no interstitial.
	/// </summary>
	[Theory]
	[InlineData("OnMainMenu", "MainMenu", true)]
	[InlineData("OnRestart", "GamePlay", true)]
	[InlineData("OnRestart1", "GamePlay", false)]
	public void LeavingClearsTotalsAndLoadsTheScene(string button, string scene, bool ad)
	{
		var game = Load<GameController>("GamePlay");
		CharacterDamage.Kills = CharacterDamage.Coins = CharacterDamage.PickUpCount = 5;
		typeof(GameController).GetMethod(button).Invoke(game, null);
		Assert.Equal(scene, SceneManager.activeScene);
		Assert.Equal(ad, output.ToString().Contains("Ad: interstitial"));
		Assert.Equal(0, CharacterDamage.Kills + CharacterDamage.Coins + CharacterDamage.PickUpCount);
	}

	[Fact]
	public void StartPlaysTypedLines()
	{
		// Plays, picks gun 1 and waits 11 s, which is long enough for the spawns at 5 s and 10 s.
		// "Nope" matches no method, and the end of input ends Main.
		Console.SetIn(new StringReader("OnPlay\nOnSelect 1\nwait 11\nNope\n"));
		Program.Main();
		Assert.Contains("Zombie(Clone), Zombie(Clone)", output.ToString());
		Assert.Contains("There is no button Nope", output.ToString());
	}
}
