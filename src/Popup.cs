/*
 * Shows a UI table text and, on OK, acts on WaitPopup.state by quitting, sharing or opening the
 * store page. It then closes, which resets the state and destroys the popup.
 */
using UnityEngine;

// The popup prefab: a text, an OK button and a close button.
public class Popup : MonoBehaviour
{
	public void SetPopup(int idx)
	{
		SetText(TableMgr.Text_UIGetText(idx));
	}

	public void SetText(string str)
	{
		GetComponent<UILabel>().text = str;
	}

	public void OK()
	{
		switch (WaitPopup.state)
		{
		case WaitPopup.STATE.Exit:
			Application.Quit();
			break;
		case WaitPopup.STATE.Share:
			WaitPopup.state = WaitPopup.STATE.None;
			TagMgr.MainUIMgr.Share();
			break;
		case WaitPopup.STATE.GoogleUpdate:
			Application.OpenURL(Constant.Instance.playGoogleURL);
			break;
		}
		Close();
	}

	public void Close()
	{
		WaitPopup.state = WaitPopup.STATE.None;
		Destroy(gameObject);
	}
}
