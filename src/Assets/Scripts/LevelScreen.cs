/*
 * Lets the player browse NPC opponents one at a time. An index into the zombies GameObjects also
 * picks the matching stats from BattleMainMenu.battleData.npcPlayers, which set the bars, the name
 * and the locked sprite. When moving between NPCs, the battle button is enabled only for unlocked
 * ones. Each move writes the index to currentNpcPlayerId for the battle scene to use. The two
 * lists must share the same order, and npcPlayers must be at least as long as zombies.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelScreen : MonoBehaviour
{
	[SerializeField]
	private List<GameObject> zombies;

	[SerializeField]
	private List<PlayerBattle> zombiesConfig;
	/// <summary>
	/// Returns the live shared list, so unlocks made by BattleMainMenu show here without copying;
	/// battleData must already be loaded.
	/// </summary>
	public List<PlayerBattle> ZombiesConfig
	{
		get
		{
			return BattleMainMenu.battleData.npcPlayers;
		}
	}
	private int zombieIndex = 0;

	[SerializeField]
	private GameObject  buttonBattle;
	[SerializeField]
	private InGameData  inGameData;
	[SerializeField]
	private UISprite    lockedSpr;
	[SerializeField]
	private UILabel     zombieName;

	/// <summary>
	/// Stops at the last model; with 12 models, a call at index 11 does nothing.
	/// </summary>
	public void NextZombie()
	{
		if (zombieIndex < zombies.Count - 1)
		{
			zombies[zombieIndex].SetActive(false);
			++zombieIndex;
			BattleMainMenu.currentNpcPlayerId = zombieIndex;
			PlayerBattle zombieConfig = this.ZombiesConfig[zombieIndex];
			// Stats are divided by 12 to turn them into bar fills; for example, level 3 becomes
			// 0.25.
			float lvl = zombieConfig.battleConfig.level / 12.0f;
			float hp  = zombieConfig.battleConfig.hp / 12.0f;
			float pw  = zombieConfig.battleConfig.power / 12.0f;
			float sk  = zombieConfig.battleConfig.skill / 12.0f;
			float sh  = zombieConfig.battleConfig.shield / 12.0f;
			inGameData.SetSettings(lvl, hp, pw, sk, sh);
			buttonBattle.SetActive(!zombieConfig.locked);
			lockedSpr.gameObject.SetActive(zombieConfig.locked);
			zombieName.text = zombieConfig.name;

			zombies[zombieIndex].SetActive(true);
		}
		else
		{
		}
	}
	
	public void PreviousZombie()
	{
		// Stops at index 0, so the list does not wrap around.
		if (zombieIndex > 0)
		{
			zombies[zombieIndex].SetActive(false);
			--zombieIndex;
			BattleMainMenu.currentNpcPlayerId = zombieIndex;
			PlayerBattle zombieConfig = this.ZombiesConfig[zombieIndex];
			float lvl = zombieConfig.battleConfig.level / 12.0f;
			float hp = zombieConfig.battleConfig.hp / 12.0f;
			float pw = zombieConfig.battleConfig.power / 12.0f;
			float sk = zombieConfig.battleConfig.skill / 12.0f;
			float sh = zombieConfig.battleConfig.shield / 12.0f;
			inGameData.SetSettings(lvl, hp, pw, sk, sh);
			buttonBattle.SetActive(!zombieConfig.locked);
			lockedSpr.gameObject.SetActive(zombieConfig.locked);
			zombieName.text = zombieConfig.name;

			zombies[zombieIndex].SetActive(true);
		}
		else
		{
		}
	}

	// Use this for initialization
	void Start () 
	{
		// Start shows NPC 0 and its stats and records it as the current opponent.
		zombies[zombieIndex].SetActive(true);
		PlayerBattle zombieConfig = this.ZombiesConfig[zombieIndex];
		float lvl = zombieConfig.battleConfig.level / 12.0f;
		float hp = zombieConfig.battleConfig.hp / 12.0f;
		float pw = zombieConfig.battleConfig.power / 12.0f;
		float sk = zombieConfig.battleConfig.skill / 12.0f;
		float sh = zombieConfig.battleConfig.shield / 12.0f;
		inGameData.SetSettings(lvl, hp, pw, sk, sh);
		zombieName.text = zombieConfig.name;
		lockedSpr.gameObject.SetActive(zombieConfig.locked);
		BattleMainMenu.currentNpcPlayerId = zombieIndex;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
