using UnityEngine;

public class InGameHud : MonoBehaviour
{
	[SerializeField]
	private UISprite  uiHpLevel;

	/// <summary>
	/// hp is a fill ratio for the HP bar, with 1 meaning full.
	/// </summary>
	public void SetLevel(float hp)
	{
		uiHpLevel.fillAmount = hp;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
