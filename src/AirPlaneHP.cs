/*
 * Sets the HP bar's fill to current HP over the fighter table's HP, for example 50 of 100 gives
 * 0.5.
 */
using UnityEngine;

// The fighter's HP bar.
public class AirPlaneHP : MonoBehaviour
{
	void Awake()
	{
		TagMgr.AirPlaneHP = this;
	}

	public void Init()
	{
		GetComponent<UISprite>().fillAmount = (float)TagMgr.AirplaneCtl.hp / TableMgr.fighter[TagMgr.AirplaneCtl.tableIndex].HP;
	}
}
