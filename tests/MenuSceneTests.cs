/*
 * Runs the menu's scripts in a MenuScene built for each test and checks them through what Show
 * prints, which clicks succeed, the statics of BattleMainMenu and the save file read back with the
 * XML helper. InSaveFolder gives each test a fresh temporary save folder and cleared result flags.
 * A test that starts a scene twice therefore sees the save written by its own first start. Start
 * builds and starts a scene and then makes clicks, each of which must find a shown button.
 */
using UnityEngine;
using Xunit;

// The menu's jobs, run in the scene that the example builds as Unity would.
public class MenuSceneTests : InSaveFolder
{
	private static MenuScene Start(params string[] clicks)
	{
		MenuScene scene = new MenuScene();
		scene.Start();
		return Click(scene, clicks);
	}

	/// <summary>
	/// Fails with the click's message as the assertion text when no shown button matches; the bare
	/// scene.Click calls in the tests ignore a miss instead.
	/// </summary>
	private static MenuScene Click(MenuScene scene, params string[] clicks)
	{
		foreach (string click in clicks)
		{
			Assert.True(scene.Click(click), click);
		}
		return scene;
	}

	/// <summary>
	/// Reads the file the menu writes into the current save folder; a missing file gives null, as
	/// the helper test shows.
	/// </summary>
	private static BattleSystemData Saved()
	{
		return PrisaFen.AYXmlHelper.LoadXmlData<BattleSystemData>("BattleSystemData.dta");
	}

	[Fact]
	public void FirstStartWritesTheSaveDataAndALaterStartLoadsIt()
	{
		// On a first start with no save, these assertions expect 500 coins, player stats of 1 and
		// twelve opponents with only the first unlocked.
		Start();
		BattleSystemData data = Saved();
		Assert.Equal(500, data.coins);
		Assert.Equal(new[] { 1f, 1f, 1f, 1f, 1f }, new[] { data.pcPlayer.battleConfig.level, data.pcPlayer.battleConfig.hp,
			data.pcPlayer.battleConfig.power, data.pcPlayer.battleConfig.skill, data.pcPlayer.battleConfig.shield });
		Assert.Equal(new[] { "Bunny", "Bear", "Kitty", "Bull", "Penguin Girl", "Penguin Boy", "Gorilla", "Ginger", "Puppy", "Polar Bear", "Ronny", "Leo" },
			data.npcPlayers.ConvertAll(npc => npc.name));
		Assert.Equal(new[] { false, true, true, true, true, true, true, true, true, true, true, true }, data.npcPlayers.ConvertAll(npc => npc.locked));
		PlayerBattleConfig puppy = data.npcPlayers[8].battleConfig;
		Assert.Equal(new[] { 9f, 11f, 10f, 11f, 11f }, new[] { puppy.level, puppy.hp, puppy.power, puppy.skill, puppy.shield });

		// Overwriting the save and starting a second scene checks the load path: the 42 coins come
		// back through the static battleData.
		data.coins = 42;
		PrisaFen.AYXmlHelper.SaveXmlData("BattleSystemData.dta", data);
		Start();
		Assert.Equal(42, BattleMainMenu.battleData.coins);
	}

	[Fact]
	public void TheOpponentBrowserMovesThroughTheOpponentsAndStopsAtEachEnd()
	{
		// PreviousZombie on the first opponent is the lower end, so the index stays 0; LoadGame is
		// listed because the locked mark is hidden.
		MenuScene scene = Start("GotoLevelScreen", "PreviousZombie");
		Assert.Contains("name: Bunny\n  shown: zombie 1\n  Level: 0.08\n  HP: 0.17\n  Power: 0.17\n  Skill: 0.08\n  Shield: 0.08\n  locked: hidden\n"
			+ "  buttons: GotoMainFromLevelScreen PreviousZombie NextZombie LoadGame\n", scene.Show());
		Assert.Equal(0, BattleMainMenu.currentNpcPlayerId);

		// Bear is locked, so the locked mark shows and LoadGame drops out of the button list and
		// can no longer be clicked.
		scene.Click("NextZombie");
		Assert.Contains("name: Bear\n  shown: zombie 2\n  Level: 0.17\n  HP: 0.25\n  Power: 0.25\n  Skill: 0.17\n  Shield: 0.17\n  locked: shown\n"
			+ "  buttons: GotoMainFromLevelScreen PreviousZombie NextZombie\n", scene.Show());
		Assert.Equal(1, BattleMainMenu.currentNpcPlayerId);

		// Eleven more clicks from index 1 would pass index 11; the index stops at 11, the upper
		// end.
		for (int i = 0; i < 11; ++i)
		{
			scene.Click("NextZombie");
		}
		Assert.Contains("name: Leo\n  shown: zombie 12\n", scene.Show());
		Assert.Equal(11, BattleMainMenu.currentNpcPlayerId);
		scene.Click("PreviousZombie");
		Assert.Contains("name: Ronny\n", scene.Show());
		Click(scene, "GotoMainFromLevelScreen");
		Assert.StartsWith("== Main ==", scene.Show());
	}

	[Fact]
	public void UpgradesSpendAndGiveBackCoinsAndAreSavedOnLeaving()
	{
		MenuScene scene = Start("GotoSettingScreen", "DecreaseHp");
		Assert.Contains("coins: 500\n  cost: 100\n  Level: 0.08\n  HP: 0.08\n", scene.Show());

		// Five increases at a cost of 100 spend all 500 coins; the sixth, IncreaseHp, finds no
		// coins, so HP stays at 3 steps, printed 0.25.
		Click(scene, "IncreaseHp", "IncreaseHp", "IncreasePower", "IncreaseSkill", "IncreaseShield", "IncreaseHp");
		Assert.Contains("coins: 0\n  cost: 100\n  Level: 0.08\n  HP: 0.25\n  Power: 0.17\n  Skill: 0.17\n  Shield: 0.17\n", scene.Show());

		// Four decreases refund 100 each; the second DecreasePower starts from 1 and refunds
		// nothing, so leaving saves 400 coins and HP 2.
		Click(scene, "DecreaseHp", "DecreasePower", "DecreasePower", "DecreaseSkill", "DecreaseShield", "GotoMainFromSettingScreen");
		BattleSystemData data = Saved();
		Assert.Equal(400, data.coins);
		Assert.Equal(new[] { 2f, 1f, 1f, 1f }, new[] { data.pcPlayer.battleConfig.hp, data.pcPlayer.battleConfig.power,
			data.pcPlayer.battleConfig.skill, data.pcPlayer.battleConfig.shield });
	}

	[Fact]
	public void TheBattleButtonLoadsTheBattleScene()
	{
		// The first opponent is shown and unlocked, so LoadGame is clickable.
		Start("GotoLevelScreen", "LoadGame");
		Assert.Equal("game2", Application.loadedLevelName);
	}

	[Fact]
	public void AWonBattleGivesItsCoinsAndStarsAndALevelOnceTheStatsAreAboveIt()
	{
		// The result flags are set before the scene starts, as Main does from its arguments.
		BattleMainMenu.isWinner = true;
		BattleMainMenu.nbStars = 2;
		BattleMainMenu.nbWinnerCoins = 150;
		MenuScene scene = Start();
		// 650 is the 500 starting coins plus the 150 won, already saved by the first start.
		Assert.StartsWith("== Winner ==\n  coins: 150\n  star 1: shown\n  star 2: shown\n  star 3: hidden\n", scene.Show());
		Assert.Equal(650, Saved().coins);

		// IncreaseHp costs 100 and raises HP to 2, above level 1; the next start is expected to
		// show LevelUp first with level 2.
		Click(scene, "GotoSettingFromWinnerScreen", "IncreaseHp", "GotoMainFromSettingScreen");
		scene = Start();
		Assert.StartsWith("== LevelUp ==\n  level: 2\n", scene.Show());
		Click(scene, "GotoWinnerFromLevelUpScreen");
		Assert.StartsWith("== Winner ==", scene.Show());
		BattleSystemData data = Saved();
		Assert.Equal(2f, data.pcPlayer.battleConfig.level);
		Assert.False(data.npcPlayers[1].locked);
		// 700 is 650, less 100 for the upgrade, plus 150 won again, because isWinner is still set
		// for the second start.
		Assert.Equal(700, data.coins);
		Click(scene, "GotoMainFromWinnerScreen");
		Assert.StartsWith("== Main ==", scene.Show());
	}

	[Fact]
	public void ALostBattleShowsTheLoserScreenAndLeadsBackToMain()
	{
		BattleMainMenu.isLoser = true;
		MenuScene scene = Start();
		Assert.Equal("== Loser ==\n  buttons: GotoMainFromLoserScreen\n", scene.Show());
		Click(scene, "GotoMainFromLoserScreen");
		Assert.StartsWith("== Main ==", scene.Show());
	}
}
