/*
 * Pick-up spot for the item named by _item: its first child sprite shows while isv<name> in
 * Settings.data is 1. Clicking plays "Get", hides the sprite, shows the item through ItemManager,
 * and saves the key as 0 so the item stays collected.
 */
using System;
using UnityEngine;

[Serializable]
public class GetItem : MonoBehaviour
{
	[SerializeField] GameObject _item;
	string _name, _key;
	public GameObject sp;

	public void Awake() {
		_name = _item.name;
		_key = "isv" + _name;
		sp = transform.GetChild(0).gameObject;
	}


	public void OnEnable() {
		if (Settings.data[_key] == 1)
			sp.SetActive(true);
		else
			sp.SetActive(false);
	}


	// クリックでItemGET
	public void OnMouseUp () {
		if (Settings.data[_key] == 1) {
			SoundManager.PlaySound("Get");
			sp.SetActive(false);
			ItemManager.ShowItem(_name);
			ItemManager.ShowDetail(_name);

			Settings.data[_key] = 0;
			Settings.Save();
		}
	}


	public void ShowSprite() {
	}
}
