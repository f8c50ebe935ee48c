/*
 * Registers the gun button and swaps its sprite between the pressed and the normal look.
 */
using UnityEngine;

// The gun button.
public class BtnGun : MonoBehaviour
{
	void Awake()
	{
		TagMgr.BtnGun = this;
	}

	public void SetGunAction(bool on)
	{
		GetComponent<UISprite>().spriteName = on ? "btn_gun_press" : "btn_gun";
	}
}
