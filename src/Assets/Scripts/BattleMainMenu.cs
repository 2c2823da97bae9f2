/*
 * Runs the battle menu scene by switching which screen GameObject is active. On Start it either
 * loads the saved state in "BattleSystemData.dta" or creates and saves a default one, and
 * publishes it in the static battleData field that LevelScreen and SettingScreen read and change.
 * The static flags isWinner, isLoser, nbStars and nbWinnerCoins, which keep their values across
 * scene loads, decide whether Start opens the level-up, winner or loser screen. Winnings are added
 * to the coins and saved when the winner screen opens.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleMainMenu : MonoBehaviour
{
	[SerializeField]
	private GameObject mainScreen;
	[SerializeField]
	private GameObject levelScreen;
	[SerializeField]
	private GameObject settingScreen;
	[SerializeField]
	private GameObject winnerScreen;
	[SerializeField]
	private GameObject loserScreen;
	[SerializeField]
	private GameObject levelUpScreen;

	[SerializeField]
	private UILabel   uiWinnerCoins;
	[SerializeField]
	private List<UISprite>   uiStars;
	[SerializeField]
	private UILabel   uiLevelUpLevel;

	/// <summary>
	/// Null until Start runs; the other screens dereference it, so Start must have run before they
	/// use it.
	/// </summary>
	public static BattleSystemData battleData = null;
	
	public static bool isWinner = false;
	public static int  nbStars = 0;
	public static int  nbWinnerCoins = 0;

	public static bool isLoser = false;

	/// <summary>
	/// Index of the NPC selected on the level screen; LevelScreen writes it on every move.
	/// </summary>
	public static int currentNpcPlayerId = 0;
	[SerializeField]
	private PlayVideoZoneButton videoZone;	

	public void GotoLevelScreen()
	{
		mainScreen.SetActive(false);
		levelScreen.SetActive(true);
	}

	public void GotoSettingScreen()
	{
		mainScreen.SetActive(false);
		settingScreen.SetActive(true);
	}

	public void GotoMainFromLevelScreen()
	{
		levelScreen.SetActive(false);
		mainScreen.SetActive(true);
	}

	public void GotoMainFromSettingScreen()
	{
		settingScreen.SetActive(false);
		mainScreen.SetActive(true);
	}

	/// <summary>
	/// Star sprite i is shown only when i &lt; nbStars; for example, nbStars 2 with three sprites
	/// shows the first two. Each call adds nbWinnerCoins to the stored coins and saves to disk.
	/// </summary>
	public void GotoWinnerScreen()
	{
		uiWinnerCoins.text = nbWinnerCoins.ToString();
		for (int i = 0; i < uiStars.Count; ++i)
		{
			uiStars[i].gameObject.SetActive(i < nbStars);
		}
		mainScreen.SetActive(false);
		winnerScreen.SetActive(true);

		battleData.coins += nbWinnerCoins;
		PrisaFen.AYXmlHelper.SaveXmlData<BattleSystemData>("BattleSystemData.dta", battleData);
	}

	public void GotoLoserScreen()
	{
		mainScreen.SetActive(false);
		loserScreen.SetActive(true);
	}

	public void GotoLevelUpScreen()
	{
		mainScreen.SetActive(false);
		levelUpScreen.SetActive(true);
	}

	/// <summary>
	/// The level-up path ends on the winner screen, so coins are credited and the raised level is
	/// saved there as well.
	/// </summary>
	public void GotoWinnerFromLevelUpScreen()
	{
		levelUpScreen.SetActive(false);
		GotoWinnerScreen();
	}
	
	public void GotoMainFromWinnerScreen()
	{
		winnerScreen.SetActive(false);
		mainScreen.SetActive(true);
	}

	public void GotoMainFromLoserScreen()
	{
		loserScreen.SetActive(false);
		mainScreen.SetActive(true);
	}

	public void GotoSettingFromWinnerScreen()
	{
		winnerScreen.SetActive(false);
		settingScreen.SetActive(true);
	}

	public void LoadGame()
	{
		Application.LoadLevel("game2");
	}
	
	private void VideoAdsFinish(bool adShown) {
	}

	// Use this for initialization
	void Start () 
	{
		// VideoAdsFinish ignores the ad result, so the ad outcome does not affect the menu.
		videoZone.PerformButtonPressLogic(VideoAdsFinish);
		// The first run has no save file, so a default player and 12 NPCs are built and written.
		if (!PrisaFen.AYXmlHelper.Exists("BattleSystemData.dta"))
		{
			battleData = new BattleSystemData();
			
			// The new player starts with 500 coins and level and all four stats at 1.
			battleData.coins = 500;
			battleData.pcPlayer = new PlayerBattle();
			battleData.pcPlayer.battleConfig = new PlayerBattleConfig();
			battleData.pcPlayer.battleConfig.level = 1;
			battleData.pcPlayer.battleConfig.hp = 1;
			battleData.pcPlayer.battleConfig.power = 1;
			battleData.pcPlayer.battleConfig.skill = 1;
			battleData.pcPlayer.battleConfig.shield = 1;
			battleData.npcPlayers = new List<PlayerBattle>();
			// NPC i gets level and every stat i + 1, all locked; for example, index 3 starts at 4.
			for (int i = 0; i < 12; ++i)
			{
				PlayerBattle playerBattle = new PlayerBattle();
				playerBattle.id = i;
				playerBattle.locked = true;
				playerBattle.battleConfig = new PlayerBattleConfig();
				playerBattle.battleConfig.level = i + 1;
				playerBattle.battleConfig.hp = i + 1;
				playerBattle.battleConfig.power = i + 1;
				playerBattle.battleConfig.skill = i + 1;
				playerBattle.battleConfig.shield = i + 1;
				battleData.npcPlayers.Add(playerBattle);
			}
			// Only the first NPC starts unlocked. The lines below give each NPC small stat bumps,
			// and lines such as skill = skill leave the value unchanged. For example, Gorilla
			// (index 6) ends at level 7, hp 9, power 8, skill 8 and shield 7.
			battleData.npcPlayers[0].locked = false;
			battleData.npcPlayers[0].name = "Bunny";
			battleData.npcPlayers[0].battleConfig.hp++;
			battleData.npcPlayers[0].battleConfig.power++;
			battleData.npcPlayers[0].battleConfig.skill = battleData.npcPlayers[0].battleConfig.skill;
			battleData.npcPlayers[0].battleConfig.shield = battleData.npcPlayers[0].battleConfig.shield;

			battleData.npcPlayers[1].name = "Bear";
			battleData.npcPlayers[1].battleConfig.hp++;
			battleData.npcPlayers[1].battleConfig.power++;
			battleData.npcPlayers[1].battleConfig.skill = battleData.npcPlayers[1].battleConfig.skill;
			battleData.npcPlayers[1].battleConfig.shield = battleData.npcPlayers[1].battleConfig.shield;

			battleData.npcPlayers[2].name = "Kitty";
			battleData.npcPlayers[2].battleConfig.hp++;
			battleData.npcPlayers[2].battleConfig.power++;
			battleData.npcPlayers[2].battleConfig.skill = battleData.npcPlayers[2].battleConfig.skill;
			battleData.npcPlayers[2].battleConfig.shield = battleData.npcPlayers[2].battleConfig.shield;

			battleData.npcPlayers[3].name = "Bull";
			battleData.npcPlayers[3].battleConfig.hp++;
			battleData.npcPlayers[3].battleConfig.power++;
			battleData.npcPlayers[3].battleConfig.skill = battleData.npcPlayers[3].battleConfig.skill;
			battleData.npcPlayers[3].battleConfig.shield++;

			battleData.npcPlayers[4].name = "Penguin Girl";
			battleData.npcPlayers[4].battleConfig.hp++;
			battleData.npcPlayers[4].battleConfig.power++;
			battleData.npcPlayers[4].battleConfig.skill++;
			battleData.npcPlayers[4].battleConfig.shield = battleData.npcPlayers[4].battleConfig.shield;

			battleData.npcPlayers[5].name = "Penguin Boy";
			battleData.npcPlayers[5].battleConfig.hp++;
			battleData.npcPlayers[5].battleConfig.power++;
			battleData.npcPlayers[5].battleConfig.skill++;
			battleData.npcPlayers[5].battleConfig.shield = battleData.npcPlayers[5].battleConfig.shield;

			battleData.npcPlayers[6].name = "Gorilla";
			battleData.npcPlayers[6].battleConfig.hp += 2;
			battleData.npcPlayers[6].battleConfig.power++;
			battleData.npcPlayers[6].battleConfig.skill++;
			battleData.npcPlayers[6].battleConfig.shield = battleData.npcPlayers[6].battleConfig.shield;

			battleData.npcPlayers[7].name = "Ginger";
			battleData.npcPlayers[7].battleConfig.hp += 2;
			battleData.npcPlayers[7].battleConfig.power += 2;
			battleData.npcPlayers[7].battleConfig.skill++;
			battleData.npcPlayers[7].battleConfig.shield = battleData.npcPlayers[7].battleConfig.shield;

			battleData.npcPlayers[8].name = "Puppy";
			battleData.npcPlayers[8].battleConfig.hp += 2;
			battleData.npcPlayers[8].battleConfig.power++;
			battleData.npcPlayers[8].battleConfig.skill += 2;
			battleData.npcPlayers[8].battleConfig.shield += 2;

			battleData.npcPlayers[9].name = "Polar Bear";
			battleData.npcPlayers[9].battleConfig.hp += 2;
			battleData.npcPlayers[9].battleConfig.power++;
			battleData.npcPlayers[9].battleConfig.skill = battleData.npcPlayers[9].battleConfig.skill;
			battleData.npcPlayers[9].battleConfig.shield += 2;

			battleData.npcPlayers[10].name = "Ronny";
			battleData.npcPlayers[10].battleConfig.hp += 2;
			battleData.npcPlayers[10].battleConfig.power += 2;
			battleData.npcPlayers[10].battleConfig.skill = battleData.npcPlayers[10].battleConfig.skill;
			battleData.npcPlayers[10].battleConfig.shield += 2;
			
			// The last NPC keeps its base value of 12 for every stat.
			battleData.npcPlayers[11].name = "Leo";
			// Saving at once means that later runs take the load branch.
			PrisaFen.AYXmlHelper.SaveXmlData<BattleSystemData>("BattleSystemData.dta", battleData);
		}
		else
		{
			battleData = PrisaFen.AYXmlHelper.LoadXmlData<BattleSystemData>("BattleSystemData.dta");
		}

		// The player levels up when the average of the four stats exceeds the level. For example,
		// at level 1 with hp 2 and the others at 1, the sum is 5 and the average 1.25 > 1, so the
		// level becomes 2 and npcPlayers[1] unlocks.
		if (isWinner)
		{
			float sum = 0;
			sum += battleData.pcPlayer.battleConfig.hp;
			sum += battleData.pcPlayer.battleConfig.power;
			sum += battleData.pcPlayer.battleConfig.skill;
			sum += battleData.pcPlayer.battleConfig.shield;
			if (sum / 4 > battleData.pcPlayer.battleConfig.level)
			{
				// The level is capped at 12. Index level - 1 unlocks the NPC whose level equals
				// the new player level. At 12 nothing changes, but the level-up screen is still
				// shown.
				if (battleData.pcPlayer.battleConfig.level < 12)
				{
					battleData.pcPlayer.battleConfig.level++;
					battleData.npcPlayers[(int)battleData.pcPlayer.battleConfig.level - 1].locked = false;
				}
				uiLevelUpLevel.text = ((int)battleData.pcPlayer.battleConfig.level).ToString();
				GotoLevelUpScreen();
			}
			else
			{
				GotoWinnerScreen();
			}
		}
		// This is checked separately from isWinner, so when both flags are set both screens are
		// activated.
		if (isLoser)
		{
			GotoLoserScreen();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
