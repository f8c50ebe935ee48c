using UnityEngine;

// The wait prefab's component; state says what the open popups are about.
public class WaitPopup : MonoBehaviour
{
	public enum STATE { None, Gold, MMoney, InGame, Airplane, AddFreeGold, Exit, Share, GoogleUpdate }

	public static STATE state;
}
