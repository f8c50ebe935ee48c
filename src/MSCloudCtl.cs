using UnityEngine;

// The clouds behind the menu, coloured for the main menu or the store.
public class MSCloudCtl : MonoBehaviour
{
	public UISprite[] clouds;
	public Color mainColor = Color.white;
	public Color storeColor = new Color(1f, 0.85f, 0.6f);

	void Awake()
	{
		TagMgr.MSCloudCtl = this;
	}

	public void SetCloudColor(bool isMain)
	{
		foreach (UISprite cloud in clouds)
			cloud.color = isMain ? mainColor : storeColor;
	}
}
