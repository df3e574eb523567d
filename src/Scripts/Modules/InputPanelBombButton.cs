/*
 * Clicking sends this button's slot number to the parent as ButtonTapped. Cut and SetState(1)
 * activate sr, and any other state deactivates it.
 */
using UnityEngine;
using System;

[Serializable]
public class InputPanelBombButton : MonoBehaviour {
	private int no;

	[SerializeField] private GameObject sr;
	
	public virtual void Init (int _no) {
		no = _no;
	}

	public virtual void Cut () {
		sr.SetActive(true);
	}

	public virtual void SetState (int num) {
		if(num==1)	Cut();
		else	sr.SetActive(false);
	}

	public virtual void OnMouseUp () {
		transform.parent.SendMessage("ButtonTapped", no);
	}
}
