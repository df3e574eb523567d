/*
 * Combination panel of image dials: each tap steps one dial's sprite index up or down and stores
 * it in button_idx, and the panel clears when every index equals its ans. With okButton set, the
 * check waits for Ok, which plays soundNG on a mismatch; otherwise it runs after every tap.
 * OnEnable restores the indices and cleared flag from Settings.data, and OnDisable saves them.
 * Once cleared, taps and Ok call Open instead.
 */
using UnityEngine;
using System;

/// <summary>
/// Per-dial setup: the object carrying an InputPanelImageButton, the index that counts as correct,
/// and the script that Awake looks up.
/// </summary>
[Serializable]
class ButtonData {
	public GameObject button;
	public int ans;
	[HideInInspector]
	public InputPanelImageButton scr;
}

[Serializable]
public class InputPanelImage : MonoBehaviour {

	[SerializeField] private string _name;
	[SerializeField] private bool okButton;
	[SerializeField] private GameObject buttonOk;

	[SerializeField] private ButtonData[] buttons;

	[SerializeField] private bool OpenAfterClear;
	[SerializeField] private GameObject nextFrame;

	[SerializeField] private GameObject lampOK;
	[SerializeField] private GameObject lampNG;

	private int isCleared;
	private int[] button_idx;

	[SerializeField] private AudioSource soundSwitch;
	[SerializeField] private AudioSource soundOK;
	[SerializeField] private AudioSource soundNG;
	[SerializeField] private AudioSource soundOpen;

	[SerializeField] private clsRequirement[] preRequestment;

	public virtual void Awake () {
		button_idx = new int[buttons.Length];
		for(int i=0; i<buttons.Length; i++){
			buttons[i].scr = buttons[i].button.GetComponent(typeof(InputPanelImageButton)) as InputPanelImageButton;
			buttons[i].scr.Init(i);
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
			buttons[i].scr.SetPanelIndex(button_idx[i]);
		}
		if(isCleared != 0) SetLampCleared();
		else SetLampNotCleared();
	}

	public virtual void SetLampCleared () {
		if(lampOK) lampOK.SetActive(true);
		if(lampNG) lampNG.SetActive(false);
	}
	
	public virtual void SetLampNotCleared () {
		if(lampOK) lampOK.SetActive(false);
		if(lampNG) lampNG.SetActive(true);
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
	
	public virtual void ButtonTapped (string info) {
		// The message format is "index,direction", so "2,up" selects dial 2 and steps it forward.
		string[] r = info.Split(',');
		int i = int.Parse(r[0]);
		string dir = r[1];
		if(isCleared == 0){
			SoundManager.PlaySound(soundSwitch);
			buttons[i].scr.SetNextPanel(dir);
			// The dial wraps its own index, so the stored value is read back from it rather than
			// computed here.
			button_idx[i] = buttons[i].scr.GetSelectedIndex();
			if(okButton==false){
				if(CheckAnswer())	Clear();
			}
		}else{
			Open();
		}
	}
	
	public virtual void Ok () {
		if(isCleared==0){
			buttonOk.SendMessage("ButtonPress");
			if(CheckAnswer())	Clear();
			else SoundManager.PlaySound(soundNG);
		}else{
			Open();
		}
	}
	
	public virtual void Open () {
		// The parent is hidden and nextFrame shown only when OpenAfterClear is set; otherwise a
		// cleared panel ignores taps.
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
		// When preRequestment is not satisfied nothing changes: no sound plays, and the panel
		// stays uncleared and keeps taking taps.
		if (clsRequirement.IsSatisfy (preRequestment)) {
			SoundManager.PlaySound(soundOK);
			isCleared=1;
			SaveData();
			SetLampCleared();
		}
	}
} 
