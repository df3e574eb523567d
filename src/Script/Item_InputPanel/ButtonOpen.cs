/*
 * On click, sends an "Open" message to the parent object.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonOpen : MonoBehaviour
{
	public void OnMouseUp () {
		transform.parent.SendMessage("Open");
	}
}
