/*
 * Sequence lock: each tap lights the button and appends its index to ansBuffer, and the panel
 * clears when the latest presses equal ans in order. ansBuffer holds at most ans.Length entries,
 * so earlier wrong presses never need a reset. OnEnable reloads the cleared flag, resets the
 * buttons and empties the buffer. OnDisable saves only the flag.
 */
using UnityEngine;
using System;

[Serializable]
class ButtonSeqData {
	public GameObject button;
	[HideInInspector]
	public InputPanelSeqButton scr;
}

[Serializable]
public class InputPanelSeq : MonoBehaviour {

	[SerializeField] private string _name;
	[SerializeField] private ButtonSeqData[] buttons;

	[SerializeField] private bool OpenAfterClear;
	[SerializeField] private bool OpenAfterClearAuto;
	[SerializeField] private GameObject nextFrame;

	[SerializeField] private GameObject lampOK;
	[SerializeField] private GameObject lampNG;

	private int isCleared;

	[SerializeField] private AudioSource soundSwitch;
	[SerializeField] private AudioSource soundOK;
	[SerializeField] private AudioSource soundOpen;

	[SerializeField] private int[] ans;
	/// <summary>
	/// Created in Awake, which has to run before OnEnable and ButtonTapped use it.
	/// </summary>
	private UnityScript.Lang.Array ansBuffer;
	
	public virtual void Awake () {
		ansBuffer = new UnityScript.Lang.Array();
		for(int i=0; i<buttons.Length; i++){
			buttons[i].scr = buttons[i].button.GetComponent(typeof(InputPanelSeqButton)) as InputPanelSeqButton;
			buttons[i].scr.Init(i);
		}
	}

	public virtual void OnEnable () {
		/* Load Data */
		isCleared = Settings.data[_name + "_isCleared"];

		for(int i=0; i<buttons.Length; i++)
			buttons[i].scr.InitButton();

		ansBuffer.Clear();
		
		if(isCleared != 0) SetLampCleared();
		else SetLampNotCleared();
	}
	
	public virtual void OnDisable () {
		SaveData();
	}
	
	public virtual void SaveData () {
		Settings.data[_name + "_isCleared"] = isCleared;
		Settings.Save();
	}
	
	public virtual void ButtonTapped (int no) {
		if(isCleared == 0){
			SoundManager.PlaySound(soundSwitch);
			buttons[no].button.SendMessage("ButtonPress");
			// This is a sliding window: with ans {0,2,1}, the presses 1,0,2,1 drop the leading 1
			// on the fourth press, leaving {0,2,1}, which matches.
			if(ansBuffer.length == ans.Length){
				ansBuffer.shift();
			}
			ansBuffer.Add(no);
			if(CheckAnswer())
				Clear();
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
		// The buffer is converted to an int array for comparison, and a buffer shorter than ans
		// fails on length.
		int[] ans_b = ansBuffer.ToBuiltin(typeof(int)) as int[];

		if(ans.Length == ans_b.Length){
			for(int i=0; i<ans.Length; i++){
				if(ans[i]!=ans_b[i]){
					result=false;
					break;
				}
			}
		}else{
			result = false;
		}

		return result;
	}

	public virtual void Clear () {
		SoundManager.PlaySound(soundOK);
		isCleared=1;	// 解除済み
		SaveData();
		SetLampCleared();
		// With OpenAfterClearAuto set, the next frame opens at once instead of waiting for another
		// tap.
		if(OpenAfterClearAuto)	Open();
	}

	public virtual void SetLampCleared () {
		if(lampOK) lampOK.SetActive(true);
		if(lampNG) lampNG.SetActive(false);
	}
	
	public virtual void SetLampNotCleared () {
		if(lampOK) lampOK.SetActive(false);
		if(lampNG) lampNG.SetActive(true);
	}
} 
