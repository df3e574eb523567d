/*
 * Forwards a tap to the parent's ItemTapped, with this object's name.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemButton : MonoBehaviour
{
	public void OnMouseUp () {
		transform.parent.SendMessage("ItemTapped", this.name);
	}
}
