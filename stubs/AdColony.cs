// Stand-in for AdColony's video button, an ad service that is not rebuilt: no ad plays, and the callback is told so.
using UnityEngine;

public class PlayVideoZoneButton : MonoBehaviour
{
	public void PerformButtonPressLogic(System.Action<bool> callback)
	{
		callback(false);
	}
}
