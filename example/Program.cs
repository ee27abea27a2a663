// The Unity player's part: builds the scenes in code, then turns typed lines into button clicks and waits.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Drives the game from standard input until input ends or Application.Quit sets the quitting
	/// flag. After each line it runs one zero-length frame and prints the screen.
	/// </summary>
	public static void Main()
	{
		BuildScenes();
		SceneManager.LoadScene("MainMenu");
		// LoadScene only builds the objects, and AddComponent runs Awake. This frame runs Start
		// for them, so the first screen shows what Start set up.
		PlayerLoop.Frame(0);
		Console.WriteLine(Screen());
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null)
		{
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			// Each tenth of a second becomes one frame, so "wait 2.5" runs 25 frames of 0.1 s.
			// Coroutine waits and Update both see that many steps.
			if (words[0] == "wait")
				for (int i = 0; i < float.Parse(words[1]) * 10; i++) PlayerLoop.Frame(0.1f);
			else
				Click(words);
			// Lets Start run for anything the click created, such as a newly loaded scene, before
			// the screen is printed.
			PlayerLoop.Frame(0);
			Console.WriteLine(Screen());
		}
	}

	/// <summary>
	/// Creates the SoundManager and fills the scene table, with every public field wired as the editor holds it.
	/// </summary>
	public static void BuildScenes()
	{
		var sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
		sound.buttonClip = new AudioClip { name = "Click" };
		sound.firstGamePlayClip = new AudioClip { name = "Track1" };
		sound.secondGamePlayClip = new AudioClip { name = "Track2" };

		// Each entry is a builder that SceneManager.LoadScene runs after dropping the old objects,
		// so every load makes fresh objects and fresh components.
		SceneManager.scenes["MainMenu"] = () =>
		{
			var menu = Obj("MainMenu").AddComponent<MainMenuController>();
			menu.ExitDialouge = Obj("ExitDialouge", false);
			menu.CreditDialouge = Obj("CreditDialouge", false);
			menu.Loading = Obj("Loading", false);
			menu.sound_off = Obj("sound_off");
			menu.sound_on = Obj("sound_on");
			menu.rateUs_dialog = Obj("rateUs_dialog", false);
			menu.crossPromotion = Obj("crossPromotion", false);
		};
		SceneManager.scenes["GunSelection"] = () =>
		{
			var selection = Obj("GunSelection");
			selection.AddComponent<VehicleSelectionController>();
			selection.AddComponent<GunSelectionController>();
		};
		SceneManager.scenes["GamePlay"] = () =>
		{
			// The object is active, so GameController's Awake runs inside AddComponent, before any
			// field below is set. Only Start, on the next frame, sees them wired.
			var game = Obj("GamePlay").AddComponent<GameController>();
			game.DlgCloseImage = Obj("DlgCloseImage", false);
			game.DlgOpenImage = Obj("DlgOpenImage").AddComponent<Image>();
			game.PauseDlg = Obj("PauseDlg", false);
			game.KillCount = Obj("KillCount").AddComponent<Text>();
			game.Coins = Obj("Coins").AddComponent<Text>();
			game.anim = Obj("GunBar").AddComponent<Animator>();
			game.Points = new[] { Obj("Point1").transform, Obj("Point2").transform };
			// DeadBody and Zombie are inactive templates that are cloned later. Being inactive,
			// they get no Awake, Start or Update, and Active() skips them.
			var body = Obj("DeadBody", false);
			body.AddComponent<RemoveZombies>();
			game.Zombies = Obj("Zombie", false);
			game.Zombies.AddComponent<NavMeshAgent>();
			game.Zombies.AddComponent<CharacterDamage>().deadBody = body;
			game.obj = Obj("Player").AddComponent<PlayerWeapons>();
			// With the default of 4, the player gets Weapon0 to Weapon5 and the gun menu gets Gun0
			// to Gun3. Two extra weapons are built because the weapon id is the stored index plus
			// 2.
			int guns = VehicleSelectionController.PrefLastIndex;
			game.obj.weapons = Enumerable.Range(0, guns + 2).Select(i => Obj("Weapon" + i, false)).ToArray();
			// Locked guns start disabled, as GunMenu.CheckGuns only enables them.
			Obj("GunMenu").AddComponent<GunMenu>().GunMenu1 = Enumerable.Range(0, guns).Select(i =>
			{
				var gun = Obj("Gun" + i);
				gun.AddComponent<Image>();
				gun.AddComponent<Button>().enabled = false;
				return gun;
			}).ToArray();
		};
	}

	/// <summary>
	/// The GameObject constructor registers the object in PlayerLoop.Objects, so it belongs to the
	/// current scene until the next load.
	/// </summary>
	static GameObject Obj(string name, bool active = true)
	{
		var obj = new GameObject(name);
		obj.SetActive(active);
		return obj;
	}

	/// <summary>
	/// The first word names a public method and the rest are its arguments. For example, "OnSelect
	/// 1" calls OnSelect with the int 1, with Convert.ChangeType turning each word into its
	/// parameter's type.
	/// </summary>
	static void Click(string[] words)
	{
		// Only active, enabled MonoBehaviours are searched, in object order and then component
		// order. If two share a method name, the earlier one wins.
		var button = PlayerLoop.Active().FirstOrDefault(b => b.GetType().GetMethod(words[0]) != null);
		if (button == null)
		{
			Console.WriteLine("There is no button " + words[0]);
			return;
		}
		var method = button.GetType().GetMethod(words[0]);
		method.Invoke(button, method.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType)).ToArray());
	}

	/// <summary>
	/// The scene's name, then each active object with a Text's text, the music playing and any disabled component.
	/// </summary>
	static string Screen() => SceneManager.activeScene + ": " + string.Join(", ", PlayerLoop.Objects.Where(o => o.activeSelf).Select(o =>
		o.name + string.Concat(o.components.Select(c =>
			c is Text t ? $" \"{t.text}\"" : c is AudioSource { isPlaying: true } a ? " playing " + a.clip.name :
			c is Behaviour { enabled: false } ? $" ({c.GetType().Name} off)" : ""))));
}
