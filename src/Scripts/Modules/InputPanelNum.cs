/*
 * Code lock fed one character at a time by ButtonTapped: each value fills the next TextMesh, and
 * "ok" compares the joined text with ans. A match clears the panel; a mismatch plays soundNG and
 * wipes the entry. Only the cleared flag goes to Settings.data, so a partial entry is lost on
 * every enable. A cleared panel shows ans in its slots and passes taps to Open.
 */
using UnityEngine;
using System;

[Serializable]
public class InputPanelNum : MonoBehaviour {
	[SerializeField] private string _name;
	[SerializeField] private string ans;
	[SerializeField] private TextMesh[] _text;

	private int idx;
	private int isCleared;

	[SerializeField] private bool OpenAfterClear;

	[SerializeField] private GameObject lampOK;
	[SerializeField] private GameObject lampNG;
	[SerializeField] private GameObject nextFrame;

	[SerializeField] private AudioSource soundSwitch;
	[SerializeField] private AudioSource soundNG;
	[SerializeField] private AudioSource soundOK;
	[SerializeField] private AudioSource soundOpen;
	
	public virtual void Awake () {
	}

	public virtual void OnEnable () {
		isCleared = Settings.data[_name + "_isCleared"];
		ResetText();
		if(isCleared != 0) {
			for(int i=0; i<_text.Length; i++){
				// Slot i shows character i of ans, so ans "4721" puts 4, 7, 2 and 1 into four
				// slots.
				_text[i].text = ans.Substring(i, 1);
			}
			SetLampCleared();
		}else{
			SetLampNotCleared();
		}
	}

	public virtual void SetLampCleared () {
		lampOK.SetActive(true);
		lampNG.SetActive(false);
	}
	
	public virtual void SetLampNotCleared () {
		lampOK.SetActive(false);
		lampNG.SetActive(true);
	}

	public virtual void ResetText () {
		idx=0;
		for(int i=0; i<_text.Length; i++){
			_text[i].text = String.Empty;
		}
	}

	public virtual void SetClearedText () {
		_text[_text.Length-2].text = "O";
		_text[_text.Length-1].text = "K";
	}

	public virtual void OnDisable () {
		SaveData();
	}
	
	public virtual void SaveData () {
		Settings.data[_name + "_isCleared"] = isCleared;
		Settings.Save();
	}
	
	public virtual void ButtonTapped (string v) {
		if(isCleared == 0){
			if(v=="ok"){
				if(CheckAnswer())	Clear();
				else {
					PlaySound(soundNG);
					ResetText();
				}
			}else{
				// Input past the last slot is ignored until the entry is reset.
				if(idx < _text.Length) {
					PlaySound(soundSwitch);
					_text[idx].text = v;
					idx++;
				}
			}
		}else{
			Open();
		}
	}
	
	public virtual void Open () {
		// Requires isCleared to be exactly 1, the value that Clear stores.
		if(OpenAfterClear == true && isCleared == 1) {
			gameObject.transform.parent.gameObject.SetActive(false);
			PlaySound(soundOpen);
			nextFrame.SetActive(true);
		}
	}
	
	public virtual bool CheckAnswer () {
		string v = String.Empty;
		for(int i=0; i<_text.Length; i++){
			v += _text[i].text;
		}
		return v==ans;
	}

	public virtual void Clear () {
		PlaySound(soundOK);
		isCleared=1;	// 解除済み
		SetLampCleared();
		SaveData();
	}
	
	/// <summary>
	/// Unassigned sources are skipped, so every sound here is optional.
	/// </summary>
	public virtual void PlaySound (AudioSource s) {
		if(s) s.Play();
	}
} 
