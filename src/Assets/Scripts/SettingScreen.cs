/*
 * Lets the player spend coins on stat upgrades while this screen is active. OnEnable copies the
 * coins and stats from battleData. The buttons change pending counters and a local coin count.
 * OnDisable writes base plus pending back and saves to disk. The decrease buttons refund only
 * points bought during this visit, so stats never fall below their loaded values.
 */
using UnityEngine;

public class SettingScreen : MonoBehaviour
{
	[SerializeField]
	private UILabel   uiCoins;
	[SerializeField]
	private UILabel   uiUpgradeCost;
	[SerializeField]
	private UISprite  uiLevelSpr;
	[SerializeField]
	private UISprite  uiHPSpr;
	[SerializeField]
	private UISprite  uiPowerSpr;
	[SerializeField]
	private UISprite  uiSkillSpr;
	[SerializeField]
	private UISprite  uiShieldSpr;

	/// <summary>
	/// Price of one point, 100 times the player level, fixed for the whole visit.
	/// </summary>
	private int  upgradeCost;
	private int  coins;
	private float hp;
	private float power;
	private float skill;
	private float shield;

	/// <summary>
	/// Points bought during this visit; the decrease buttons keep them at zero or above.
	/// </summary>
	private float uhp;
	private float upower;
	private float uskill;
	private float ushield;

	/// <summary>
	/// With level 2 the cost is 200, so from 500 coins two buys leave 100 and a third is refused.
	/// </summary>
	public void  IncreaseHp()
	{
		if (coins < upgradeCost)
		{
			return;
		}
		uhp+= 1;
		coins -= upgradeCost;
		uiCoins.text = coins.ToString();
		UpdateAllLevel();
	}
	
	/// <summary>
	/// Returns exactly the upgradeCost paid, so buying and then refunding leaves the coins
	/// unchanged.
	/// </summary>
	public void DecreaseHp()
	{
		if (uhp > 0)
		{
			uhp -= 1;
			coins += upgradeCost;
			uiCoins.text = coins.ToString();
			UpdateAllLevel();
		}
	}

	public void IncreasePower()
	{
		if (coins < upgradeCost)
		{
			return;
		}
		upower+= 1;
		coins -= upgradeCost;
		uiCoins.text = coins.ToString();
		UpdateAllLevel();
	}

	public void DecreasePower()
	{
		if (upower > 0)
		{
			upower -= 1;
			coins += upgradeCost;
			uiCoins.text = coins.ToString();
			UpdateAllLevel();
		}
	}

	public void IncreaseSkill()
	{
		if (coins < upgradeCost)
		{
			return;
		}
		uskill+= 1;
		coins -= upgradeCost;
		uiCoins.text = coins.ToString();
		UpdateAllLevel();
	}

	public void DecreaseSkill()
	{
		if (uskill > 0)
		{
			uskill -= 1;
			coins += upgradeCost;
			uiCoins.text = coins.ToString();
			UpdateAllLevel();
		}
	}

	public void IncreaseShield()
	{
		if (coins < upgradeCost)
		{
			return;
		}
		ushield += 1;
		coins -= upgradeCost;
		uiCoins.text = coins.ToString();
		UpdateAllLevel();
	}
	
	public void DecreaseShield()
	{
		if (ushield > 0)
		{
			ushield -= 1;
			coins += upgradeCost;
			uiCoins.text = coins.ToString();
			UpdateAllLevel();
		}
	}

	/// <summary>
	/// Each bar shows (base + pending) / 12. The level bar is set only in OnEnable because the
	/// level does not change on this screen.
	/// </summary>
	private void UpdateAllLevel()
	{
		uiHPSpr.fillAmount    = (hp + uhp) / 12;
		uiPowerSpr.fillAmount = (power + upower) / 12;
		uiSkillSpr.fillAmount = (skill + uskill) / 12;
		uiShieldSpr.fillAmount= (shield + ushield) / 12;
	}

	void OnEnable()
	{
		// The level is cast to int before pricing, so a level of 3 gives a cost of 300.
		upgradeCost = 100 * (int)BattleMainMenu.battleData.pcPlayer.battleConfig.level;
		coins    = BattleMainMenu.battleData.coins;
		hp       = BattleMainMenu.battleData.pcPlayer.battleConfig.hp;
		power    = BattleMainMenu.battleData.pcPlayer.battleConfig.power;
		skill    = BattleMainMenu.battleData.pcPlayer.battleConfig.skill;
		shield   = BattleMainMenu.battleData.pcPlayer.battleConfig.shield;

		uhp = 0;
		upower = 0;
		uskill = 0;
		ushield = 0;

		uiCoins.text = coins.ToString();
		uiUpgradeCost.text = upgradeCost.ToString();
		uiLevelSpr.fillAmount = BattleMainMenu.battleData.pcPlayer.battleConfig.level / 12;
		UpdateAllLevel();
	}

	/// <summary>
	/// Unity calls this when the screen is deactivated, for example by GotoMainFromSettingScreen,
	/// so leaving the screen commits and saves the purchases.
	/// </summary>
	void OnDisable()
	{
		BattleMainMenu.battleData.coins  = coins;
		BattleMainMenu.battleData.pcPlayer.battleConfig.hp = hp + uhp;
		BattleMainMenu.battleData.pcPlayer.battleConfig.power    = power + upower;
		BattleMainMenu.battleData.pcPlayer.battleConfig.skill    = skill + uskill;
		BattleMainMenu.battleData.pcPlayer.battleConfig.shield   = shield + ushield;
		
		PrisaFen.AYXmlHelper.SaveXmlData<BattleSystemData>("BattleSystemData.dta", BattleMainMenu.battleData);
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
