using UnityEngine;
using System;

[Serializable]
// scripts for buttons of InputPanelNum
public class InputPanelNumButton : MonoBehaviour {
	// "0" or "1" or "2" ... "8" or "9" or "ok"
	[SerializeField] private string v;
	
	/// <summary>
	/// "ok" triggers the check; any other value is entered as typed.
	/// </summary>
	public virtual void OnMouseUp () {
		transform.parent.SendMessage("ButtonTapped", v);
	}
} 
