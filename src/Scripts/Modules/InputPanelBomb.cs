/*
 * Cut-to-clear panel: a tap while ItemManager reports Nipper selected cuts an uncut button, then
 * CheckAnswer decides whether to clear the panel, keep waiting, or send Bomb to objBomb. Awake
 * links the button scripts. OnEnable loads the cut and cleared flags from Settings.data, redraws
 * them and, on an uncleared panel, sends StartTimer to objBomb if its BombTimer is paused.
 * OnDisable saves the flags.
 */
using UnityEngine;
using System;

[Serializable]
public class InputPanelBomb : MonoBehaviour {

	[SerializeField] private string _name;
	[SerializeField] private ButtonDataBomb[] buttons;

	[SerializeField] private GameObject lampOK;
	[SerializeField] private GameObject lampNG;

	private int isCleared;
	private int[] button_idx;

	[SerializeField] private AudioSource soundSwitch;
	[SerializeField] private AudioSource soundOK;

	[SerializeField] private GameObject objBomb;
	
	public virtual void Awake () {
		button_idx = new int[buttons.Length];
		for(int i=0; i<buttons.Length; i++){
			buttons[i].scr = buttons[i].button.GetComponent(typeof(InputPanelBombButton)) as InputPanelBombButton;
			buttons[i].scr.Init(i);
		}
	}

	public virtual void OnEnable () {
		/* Load Data */
		print("Bomb OnEnabled");
		// Keys are _name plus a suffix: _name "b1" reads b1_isCleared and b1_Num0, b1_Num1 and so
		// on, which match the keys SaveData writes.
		isCleared = Settings.data[_name + "_isCleared"];
		int i;
		for(i=0; i<buttons.Length; i++)
			button_idx[i] = Settings.data[_name + "_Num"+i];
	
		/* Restore State */
		for(i=0; i<buttons.Length; i++)
			buttons[i].scr.SetState(button_idx[i]);

		if(isCleared != 0) SetLampCleared();
		else SetLampNotCleared();

		if(isCleared == 0 && ((BombTimer)objBomb.GetComponent(typeof(BombTimer))).paused)
			objBomb.SendMessage("StartTimer");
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
	
	public virtual void ButtonTapped (int no) {
		if(isCleared == 0 && ItemManager.IsSelect("Nipper")){
			// Only uncut buttons (0) react, so tapping again never undoes a cut.
			if(button_idx[no]==0){
				SoundManager.PlaySound(soundSwitch);
				buttons[no].scr.Cut();
				button_idx[no]=1;
				int result = CheckAnswer();
				if(result == 1){
					Clear();
					objBomb.SendMessage("Clear");
				}else if(result == 0){
					// not yet
				}else if(result == -1){
					objBomb.SendMessage("Bomb");
				}else{
					print("Error");
				}
			}
		}
	}
	
	public virtual int CheckAnswer () {
		int result=1; //cleared
		for(int i=0; i<buttons.Length; i++){
			// A wrong cut returns -1 at once, ahead of any pending cuts. With ans {1,0,1}, cuts
			// {1,0,0} give 0, cuts {1,0,1} give 1, and cutting index 1 gives -1.
			if(buttons[i].ans==0&&button_idx[i]==1) return -1;	// bomb
			if(buttons[i].ans==1&&button_idx[i]==0) result=0;			// not yet
		}
		return result; // cleared
	}
	
	public virtual void Clear () {
		SoundManager.PlaySound(soundOK);
		isCleared=1;	// 解除済み
		SaveData();
		SetLampCleared();
	}

}
