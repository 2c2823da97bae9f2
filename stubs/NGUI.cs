// Stand-in for NGUI's widgets, outside code that no registry serves: a label keeps its text, a sprite its fill.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public float fillAmount = 1f;
}
