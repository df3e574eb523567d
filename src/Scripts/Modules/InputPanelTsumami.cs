/*
 * Pairs a button object with its InputPanelTsumamiButton script, hidden from the Inspector.
 */
using UnityEngine;
using System;

[Serializable]
class ButtonTsumamiData {
	public GameObject button;
	[HideInInspector]
	public InputPanelTsumamiButton scr;
}
