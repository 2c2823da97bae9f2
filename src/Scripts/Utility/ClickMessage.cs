using UnityEngine;

/// <summary>
/// Simple script that sends the specified message when the object has been clicked.
/// </summary>

public class ClickMessage : MonoBehaviour
{
	public GameObject target;
	public string message = "OnClick";
	
	/// <summary>
	/// Unity calls OnMouseDown only on objects with a Collider. A null target does nothing, and a
	/// target lacking the method is not an error.
	/// </summary>
	public void OnMouseDown ()
	{
		if (target) target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}
}
