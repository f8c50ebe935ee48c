using UnityEngine;

// The store list; selectidx is the row chosen.
public class StoreCtl : MonoBehaviour
{
	public static int selectidx;
}
