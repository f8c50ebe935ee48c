/*
 * Copies the effect prefab at an index to a given position; an index past the array, for example 3
 * with three effects, returns null.
 */
using UnityEngine;

// Makes copies of the effect prefabs.
public class EffectMgr : MonoBehaviour
{
	public GameObject[] effects;

	void Awake()
	{
		TagMgr.EffectMgr = this;
	}

	public GameObject Create(int idx, Vector3 pos)
	{
		if (idx >= effects.Length)
			return null;
		GameObject effect = (GameObject)Instantiate(effects[idx]);
		effect.transform.localPosition = pos;
		return effect;
	}
}
