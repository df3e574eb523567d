/*
 * Item slots: tapping an empty slot takes the item ItemManager has selected, calls HideItem for it
 * and stores its 1-based index into items. Tapping a filled slot gives the item back with ShowItem
 * and empties the slot. After either tap the slots are compared with ans, and a full match clears
 * the panel. OnEnable loads the indices and cleared flag from Settings.data, and OnDisable saves
 * them. After clearing, taps call Open.
 */
using UnityEngine;
using System;

/// <summary>
/// ans uses the same scheme as button_idx: 0 means empty and k means the kth entry of _items.
/// </summary>
[Serializable]
class ButtonDataItem {
	public GameObject button;
	public int ans;
	[HideInInspector]
	public InputPanelItemButton scr;
}

[Serializable]
public class InputPanelItem : MonoBehaviour {

	[SerializeField] private string _name;
	[SerializeField] private ButtonDataItem[] buttons;

	[SerializeField] private GameObject[] _items;
	private string[] items;

	[SerializeField] private bool OpenAfterClear;
	[SerializeField] private GameObject nextFrame;

	[SerializeField] private GameObject lampOK;
	[SerializeField] private GameObject lampNG;

	private int isCleared;
	private int[] button_idx;

	[SerializeField] private AudioSource soundSwitch;
	[SerializeField] private AudioSource soundOK;
	[SerializeField] private AudioSource soundOpen;
	
	public virtual void Awake () {
		button_idx = new int[buttons.Length];

		int i;
		for(i=0; i<buttons.Length; i++){
			buttons[i].scr = buttons[i].button.GetComponent(typeof(InputPanelItemButton)) as InputPanelItemButton;
			buttons[i].scr.Init(i);
		}

		// Only the object names are kept, because items are matched against the name ItemManager
		// returns.
		items = new string[_items.Length];
		for(i=0; i<_items.Length; i++){
			items[i] = _items[i].name;
		}
	}

	public virtual void OnEnable () {
		/* Load Data */
		isCleared = Settings.data[_name + "_isCleared"];
		int i;
		for(i=0; i<buttons.Length; i++)
			button_idx[i] = Settings.data[_name + "_Num"+i];
	
		/* Restore State */
		for(i=0; i<buttons.Length; i++){
			// ItemIdx
			buttons[i].scr.SetPanelIndex(button_idx[i]);
		}

		if(isCleared != 0) SetLampCleared();
		else SetLampNotCleared();
	}

	public virtual void SetLampCleared () {
		lampOK.SetActive(true);
		lampNG.SetActive(false);
	}
	
	public virtual void SetLampNotCleared () {
		lampOK.SetActive(false);
		lampNG.SetActive(true);
	}

	public virtual void OnDisable () {
		SaveData();
	}
	
	public virtual void SaveData () {
		Settings.data[_name + "_isCleared"] = isCleared;
		for(int i=0; i<buttons.Length; i++)
			Settings.data[_name + "_Num"+i] = button_idx[i];
		Settings.Save();
	}
	
	public virtual int GetItemIndex (string itemName) {
		// Results are shifted by one so that 0 can mean "not found". With items {"Key","Coin"},
		// "Coin" gives 2 and an unknown name gives 0.
		int result=0;

		for(int i=0; i<items.Length; i++){
			if(itemName==items[i]){
				result = i+1;
				break;
			}
		}

		return result;
	}
	
	public virtual string GetItemName (int idx) {
		return items[idx];
	}

	public virtual void ButtonTapped (int no) {
		string itemName;
		if(isCleared == 0){
			if(button_idx[no] > 0){
				SoundManager.PlaySound(soundSwitch);
				ItemManager.ShowItem(GetItemName(button_idx[no] - 1));	// ItemIndex to ItemName
				button_idx[no] = 0;	// empty
				// Index 0 also selects sprite 0, so the first sprite is the one shown for an empty
				// slot.
				buttons[no].scr.SetPanelIndex(button_idx[no]);
			}else{
				itemName = ItemManager.GetSelectItemName();
				// If the selection is not in items, this stores 0 and the slot stays empty with no
				// sound.
				button_idx[no] = GetItemIndex(itemName);
				if(button_idx[no]>0){
					SoundManager.PlaySound(soundSwitch);
					buttons[no].scr.SetPanelIndex(button_idx[no]);
					ItemManager.HideItem(itemName);
				}
			}
			if(CheckAnswer())	Clear();
		}else{
			Open();
		}
	}
	
	public virtual void Open () {
		if(OpenAfterClear == true && isCleared != 0) {
			gameObject.transform.parent.gameObject.SetActive(false);
			SoundManager.PlaySound(soundOpen);
			nextFrame.SetActive(true);
		}
	}
	
	public virtual bool CheckAnswer () {
		bool result = true;
		for(int i=0; i<buttons.Length; i++){
			if(buttons[i].ans!=button_idx[i]){
				result=false;
				break;
			}
		}
		return result;
	}

	public virtual void Clear () {
		SoundManager.PlaySound(soundOK);
		isCleared=1;
		SaveData();
		SetLampCleared();
	}
} 
