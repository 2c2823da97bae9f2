/*
 * Shows five stat bars by setting sprite fill amounts, from values the caller has already scaled
 * to the range 0 to 1.
 */
using UnityEngine;

public class InGameData : MonoBehaviour
{
	[SerializeField]
	private UISprite uiLevel;
	[SerializeField]
	private UISprite uiHP;
	[SerializeField]
	private UISprite uiPower;
	[SerializeField]
	private UISprite uiSkill;
	[SerializeField]
	private UISprite uiShield;

	/// <summary>
	/// fillAmount expects 0 to 1; LevelScreen passes stat / 12, so hp 6 fills half the bar.
	/// </summary>
	public void SetSettings(float lvl, float hp, float pw, float sk, float sh)
	{
		uiLevel.fillAmount = lvl;
		uiHP.fillAmount    = hp;
		uiPower.fillAmount = pw;
		uiSkill.fillAmount = sk;
		uiShield.fillAmount= sh;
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
