using UnityEngine;

// The pause shop list; idx is the item chosen.
public class Pause : MonoBehaviour
{
	public static int idx;
}
