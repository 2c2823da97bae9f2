/*
 * Holds plain data saved as XML through AYXmlHelper: the player, the coins, the sound and music
 * flags and the NPC list. Stats are floats, and the screens divide them by 12 to get bar fill
 * amounts.
 */
using System.Collections.Generic;

[System.Serializable]
public class PlayerBattleConfig
{
	public float level;
	public float hp;
	public float power;
	public float skill;
	public float shield;
}

[System.Serializable]
public class PlayerBattle
{
	public string name;
	public int id;
	public bool locked;
	public string description;
	public PlayerBattleConfig battleConfig;
}

public class BattleSystemData
{
	public PlayerBattle   pcPlayer;
	public int            coins;
	public bool			  soundOn;
	public bool			  musicOn;
	public List<PlayerBattle> npcPlayers;
}
