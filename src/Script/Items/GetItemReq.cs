/*
 * Pick-up spot whose inspector-set sprite shows only when every requirement holds and isv<name> is
 * still 1.
 */
using System;
using UnityEngine;

[Serializable]
public class GetItemReq : MonoBehaviour
{
	[SerializeField] clsRequirement[] requirement;

	[SerializeField] GameObject _item;
	string _name, _key;
	public GameObject sp;


	public void Awake() {
		_name = _item.name;
		_key = "isv" + _name;
	}

	public void OnEnable() {
		// Requirements are checked only when the object is enabled; a change while it stays
		// enabled takes effect on the next enable.
		if (IsSatisfyRequirement()) {
			if (Settings.data[_key] == 1)
				sp.SetActive(true);
			else
				sp.SetActive(false);
		} else {
			sp.SetActive(false);
		}
	}


	// クリックでItemGET
	public void OnMouseUp () {
		// Checking activeInHierarchy blocks pickup while unmet requirements keep the sprite
		// hidden.
		if (sp.activeInHierarchy && Settings.data[_key] == 1) {
			SoundManager.PlaySound("Get");
			sp.SetActive(false);
			ItemManager.ShowItem(_name);
			ItemManager.ShowDetail(_name);

			Settings.data[_key] = 0;
			Settings.Save();
		}
	}


	/// <summary>
	/// Returns true when requirement is null or empty; otherwise each listed key in Settings.data
	/// must equal its v, so a key holding 0 against v = 1 fails.
	/// </summary>
	public bool IsSatisfyRequirement () {
		if (requirement != null) {
			for (int i=0; i<requirement.Length; i++) {
				if (Settings.data[requirement[i].key] != requirement[i].v)	return false;
			}
		}
		return true;
	}
}
