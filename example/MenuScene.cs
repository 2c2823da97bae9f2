// Plays Unity's part for the menu scene, and no more: builds the scene's objects, fills the scripts'
// [SerializeField] fields by name as the scene file does, starts the menu, then clicks the buttons
// that a user names and prints the screen that shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Holds one Screen per panel in the order they were added; Click and Show look only at screens
/// whose object is active, so which panel shows is decided by the scripts switching those objects.
/// </summary>
public class MenuScene
{
	/// <summary>
	/// Pairs a panel's object with what Show prints for it: each shows entry is a label and a
	/// function read afresh on every Show, and buttons holds the ClickMessage components Click can
	/// press.
	/// </summary>
	private class Screen
	{
		public GameObject gameObject;
		public List<KeyValuePair<string, Func<string>>> shows = new List<KeyValuePair<string, Func<string>>>();
		public List<ClickMessage> buttons = new List<ClickMessage>();
	}

	/// <summary>
	/// Suffixes joined into field names such as uiHP on InGameData and uiHPSpr on SettingScreen,
	/// and also the labels Show prints for the bars, in this order.
	/// </summary>
	private static readonly string[] stats = { "Level", "HP", "Power", "Skill", "Shield" };
	/// <summary>
	/// Holds BattleMainMenu and the video button, and is the target of the panel-switching and
	/// LoadGame buttons.
	/// </summary>
	private readonly GameObject menu = new GameObject("Menu");
	private readonly BattleMainMenu battleMainMenu;
	private readonly List<Screen> screens = new List<Screen>();

	public MenuScene()
	{
		// Kept inactive while the scene is built, so its components get OnEnable and Start only
		// when Start turns it on, after every field below is filled.
		menu.SetActive(false);
		battleMainMenu = menu.AddComponent<BattleMainMenu>();
		Set(battleMainMenu, "videoZone", menu.AddComponent<PlayVideoZoneButton>());
		AddScreen("Main", "mainScreen", "GotoLevelScreen", "GotoSettingScreen");

		Screen levels = AddScreen("Levels", "levelScreen", "GotoMainFromLevelScreen");
		LevelScreen levelScreen = levels.gameObject.AddComponent<LevelScreen>();
		Set(levelScreen, "zombieName", Widget<UILabel>(levels, "name", label => label.text));
		List<GameObject> zombies = new List<GameObject>();
		// Twelve inactive opponent models; the shown entry prints the name of the first active
		// one, which the tests expect to follow the browsed index, e.g. index 1 shows zombie 2.
		for (int i = 1; i <= 12; ++i)
		{
			zombies.Add(new GameObject("zombie " + i));
			zombies[i - 1].SetActive(false);
		}
		Set(levelScreen, "zombies", zombies);
		levels.shows.Add(new KeyValuePair<string, Func<string>>("shown", () => zombies.Find(zombie => zombie.activeSelf).name));
		InGameData inGameData = levels.gameObject.AddComponent<InGameData>();
		Set(levelScreen, "inGameData", inGameData);
		foreach (string stat in stats)
		{
			// Fills InGameData's bars, uiLevel through uiShield, printed as fill amounts.
			Set(inGameData, "ui" + stat, Widget<UISprite>(levels, stat, Bar));
		}
		// Printed shown or hidden by the sprite object's own active flag, not the screen's.
		Set(levelScreen, "lockedSpr", Widget<UISprite>(levels, "locked", Mark));
		// These two target the level screen's own object, so LevelScreen receives them rather than
		// BattleMainMenu.
		Button(levels, levels.gameObject, "PreviousZombie");
		Button(levels, levels.gameObject, "NextZombie");
		// LoadGame goes to the menu, but LevelScreen holds the button's object as buttonBattle;
		// the tests expect it hidden for a locked opponent, which removes it from Click and Show.
		Set(levelScreen, "buttonBattle", Button(levels, menu, "LoadGame").gameObject);

		Screen settings = AddScreen("Settings", "settingScreen", "GotoMainFromSettingScreen");
		SettingScreen settingScreen = settings.gameObject.AddComponent<SettingScreen>();
		Set(settingScreen, "uiCoins", Widget<UILabel>(settings, "coins", label => label.text));
		Set(settingScreen, "uiUpgradeCost", Widget<UILabel>(settings, "cost", label => label.text));
		foreach (string stat in stats)
		{
			Set(settingScreen, "ui" + stat + "Spr", Widget<UISprite>(settings, stat, Bar));
		}
		// Spelled Hp rather than HP and with no Level button, so the messages are IncreaseHp,
		// DecreaseHp and so on, sent to the settings object and so to SettingScreen.
		foreach (string stat in new[] { "Hp", "Power", "Skill", "Shield" })
		{
			Button(settings, settings.gameObject, "Increase" + stat);
			Button(settings, settings.gameObject, "Decrease" + stat);
		}

		Screen winner = AddScreen("Winner", "winnerScreen", "GotoMainFromWinnerScreen", "GotoSettingFromWinnerScreen");
		Set(battleMainMenu, "uiWinnerCoins", Widget<UILabel>(winner, "coins", label => label.text));
		// With 2 stars the tests expect the first two shown and the third hidden.
		Set(battleMainMenu, "uiStars", new List<UISprite> { Widget<UISprite>(winner, "star 1", Mark),
			Widget<UISprite>(winner, "star 2", Mark), Widget<UISprite>(winner, "star 3", Mark) });
		AddScreen("Loser", "loserScreen", "GotoMainFromLoserScreen");
		Screen levelUp = AddScreen("LevelUp", "levelUpScreen", "GotoWinnerFromLevelUpScreen");
		Set(battleMainMenu, "uiLevelUpLevel", Widget<UILabel>(levelUp, "level", label => label.text));
	}

	// Sets a script's field by its name, private ones too, as Unity does from the scene file.
	public static void Set(object script, string field, object value)
	{
		// GetField gives null for a misspelt name, and SetValue on null then throws, so a wrong
		// field name fails while the scene is built.
		script.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
			| System.Reflection.BindingFlags.NonPublic).SetValue(script, value);
	}

	/// <summary>
	/// Only the panel named Main starts active; the object is stored in the BattleMainMenu field
	/// named by field, and the order of calls is the order Show prints active panels.
	/// </summary>
	private Screen AddScreen(string name, string field, params string[] menuButtons)
	{
		Screen screen = new Screen { gameObject = new GameObject(name) };
		screen.gameObject.SetActive(name == "Main");
		Set(battleMainMenu, field, screen.gameObject);
		foreach (string message in menuButtons)
		{
			Button(screen, menu, message);
		}
		screens.Add(screen);
		return screen;
	}

	/// <summary>
	/// The widget gets an object of its own, and its display entry calls show at print time, so
	/// Show reflects the widget's state then, not at build time.
	/// </summary>
	private static T Widget<T>(Screen screen, string name, Func<T, string> show) where T : Component, new()
	{
		T widget = new GameObject(name).AddComponent<T>();
		screen.shows.Add(new KeyValuePair<string, Func<string>>(name, () => show(widget)));
		return widget;
	}

	private static string Bar(UISprite bar)
	{
		// Two decimals and the invariant culture make a fill of 1/12 print 0.08 on any locale.
		return bar.fillAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
	}

	private static string Mark(UISprite mark)
	{
		return mark.gameObject.activeSelf ? "shown" : "hidden";
	}

	private static ClickMessage Button(Screen screen, GameObject target, string message)
	{
		// The button's object is named after its message; the returned component lets a script be
		// handed that object, as with buttonBattle.
		ClickMessage button = new GameObject(message).AddComponent<ClickMessage>();
		button.target = target;
		button.message = message;
		screen.buttons.Add(button);
		return button;
	}

	// Unity starts the scene's active objects once it has loaded them.
	public void Start()
	{
		// Only the menu object's components start here; a panel's scripts get OnEnable and their
		// first Start when something first activates that panel.
		menu.SetActive(true);
	}

	// Clicks the button of that message on the screen that shows; false when none shows there.
	public bool Click(string message)
	{
		// Presses at most one button, the first active match on the first active screen; inactive
		// buttons cannot be clicked.
		foreach (Screen screen in screens.Where(screen => screen.gameObject.activeSelf))
		{
			foreach (ClickMessage button in screen.buttons.Where(button => button.gameObject.activeSelf && button.message == message))
			{
				// The press runs before Click returns, so any panel switch it causes shows on the
				// next Show.
				button.OnMouseDown();
				return true;
			}
		}
		return false;
	}

	public string Show()
	{
		StringBuilder text = new StringBuilder();
		// One block per active screen: its name, each display entry in the order added, then its
		// active buttons' messages joined by spaces; nothing is printed when no screen is active.
		foreach (Screen screen in screens.Where(screen => screen.gameObject.activeSelf))
		{
			text.AppendLine("== " + screen.gameObject.name + " ==");
			foreach (KeyValuePair<string, Func<string>> show in screen.shows)
			{
				text.AppendLine("  " + show.Key + ": " + show.Value());
			}
			text.AppendLine("  buttons: " + string.Join(" ", screen.buttons.Where(button => button.gameObject.activeSelf).Select(button => button.message)));
		}
		return text.ToString();
	}

	// Arguments: what the battle scene "game2", not among these files, hands back: "won STARS COINS" or "lost".
	public static void Main(string[] args)
	{
		Application.persistentDataPath = System.IO.Directory.GetCurrentDirectory();
		// Accepts exactly three arguments starting with won, or exactly one equal to lost; no
		// arguments is a plain start, and anything else, e.g. won 2, prints the usage.
		BattleMainMenu.isWinner = args.Length == 3 && args[0] == "won";
		BattleMainMenu.isLoser = args.Length == 1 && args[0] == "lost";
		if (args.Length > 0 && !BattleMainMenu.isWinner && !BattleMainMenu.isLoser)
		{
			Console.WriteLine("usage: [won STARS COINS | lost]");
			return;
		}
		if (BattleMainMenu.isWinner)
		{
			// int.Parse throws FormatException for non-numbers such as won two 150.
			BattleMainMenu.nbStars = int.Parse(args[1]);
			BattleMainMenu.nbWinnerCoins = int.Parse(args[2]);
		}
		// The flags are set before the scene starts, when the menu's scripts first run.
		MenuScene scene = new MenuScene();
		scene.Start();
		Console.WriteLine("Type the message of a button shown to click it, one a line; end the input to stop.");
		Console.Write(scene.Show());
		// The loop ends when ReadLine returns null at end of input; trimming ignores surrounding
		// spaces.
		for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
		{
			if (!scene.Click(line.Trim()))
			{
				Console.WriteLine("No button " + line.Trim() + " shows here.");
			}
			// LoadLevel only records the name, so the program stops here; the check runs after
			// every line, even a failed click.
			if (Application.loadedLevelName != null)
			{
				Console.WriteLine("Unity now loads the battle scene " + Application.loadedLevelName + ", which is not among these files.");
				return;
			}
			Console.Write(scene.Show());
		}
	}
}
