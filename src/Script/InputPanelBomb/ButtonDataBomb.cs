/*
 * Inspector record that pairs a button object with an integer answer and a hidden script
 * reference.
 */
using System;
using UnityEngine;


[Serializable]
class ButtonDataBomb {
	public GameObject button;
	public int ans;
	[HideInInspector] public InputPanelBombButton scr;
}
