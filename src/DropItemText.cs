using UnityEngine;

// The text of a dropped item.
public class DropItemText : MonoBehaviour
{
	public void SetText(string s)
	{
		GetComponent<UILabel>().text = s;
	}
}
