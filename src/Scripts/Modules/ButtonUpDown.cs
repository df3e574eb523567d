/*
 * On click, sends UpDownTapped to the parent with this object's name.
 */
using UnityEngine;
using System;

[Serializable]
public class ButtonUpDown : MonoBehaviour {

	public virtual void OnMouseUp () {
		transform.parent.SendMessage("UpDownTapped", this.name);
	}
}
