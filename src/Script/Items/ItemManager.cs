/*
 * Runs the item bar. The first instance claims the shared statics; any later one destroys itself.
 * Awake gives each child an ItemButton and shows an item only if PlayerPrefsEX holds it true.
 * SaveData writes each shown state back under the same "Item_" keys. The selection is one shared
 * name, cleared when the selected item is hidden.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemManager : MonoBehaviour
{
	[NonSerialized] public static GameObject instance;
	[NonSerialized] static GameObject obj, detail;
	[NonSerialized] static string selectItemName = String.Empty;


	public void Awake() {
		if (instance == null) {
			instance = gameObject;
			DontDestroyOnLoad(gameObject);
			obj = gameObject;
			detail = obj.transform.FindChild("Detail").gameObject;
			selectItemName = String.Empty;
			detail.SetActive(false);
			for (int i=0; i<obj.transform.childCount; i++) {
				GameObject child = obj.transform.GetChild(i).gameObject;
				// Detail gets an ItemButton too, so a tap on it reaches ItemTapped with its name
				// and closes it; Detail's own children get none.
				child.AddComponent(typeof(ItemButton));
				if (child != detail) child.SetActive(PlayerPrefsEX.GetBool("Item_" + child.name, false));
			}
		} else {
			Destroy(gameObject);
		}
	}


	// バーのアイテムをタップで選択、選択中ならば詳細表示、詳細をタップで閉じる
	public void ItemTapped (string itemName) {
		if (itemName == detail.name)
			detail.SetActive(false);
		else if (IsSelect(itemName))
			ShowDetail(itemName);
		else
			selectItemName = itemName;
	}


	public static void ShowItem (string itemName) {
		obj.transform.FindChild(itemName).gameObject.SetActive(true);
	}


	public static void HideItem (string itemName) {
		obj.transform.FindChild(itemName).gameObject.SetActive(false);
		if (IsSelect(itemName))	selectItemName = String.Empty;
	}


	public static void ShowDetail (string itemName) {
		detail.SetActive(true);
		// Only the child named itemName stays active; a name with no close-up leaves Detail shown
		// but empty.
		for (int i=0; i<detail.transform.childCount; i++)
			detail.transform.GetChild(i).gameObject.SetActive(detail.transform.GetChild(i).name == itemName);
	}


	public static string GetSelectItemName () {
		return selectItemName;
	}


	public static bool IsSelect (string itemName) {
		return selectItemName == itemName;
	}


	public static void SaveData () {
		if (!obj) return;
		for (int i=0; i<obj.transform.childCount; i++) {
			GameObject child = obj.transform.GetChild(i).gameObject;
			if (child != detail) PlayerPrefsEX.SetBool("Item_" + child.name, child.activeSelf);
		}
	}
}
