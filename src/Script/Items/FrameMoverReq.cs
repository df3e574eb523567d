/*
 * Clicking moves to nextFrame when clsRequirement.IsSatisfy accepts the requirements, and
 * otherwise to nextFrame_NC with its own sound. Both moves hide parent, which defaults to the
 * object's own parent.
 */
using System;
using UnityEngine;

[Serializable]
public class FrameMoverReq : MonoBehaviour
{
	[SerializeField] public GameObject nextFrame_NC;

	[SerializeField] AudioSource soundMove_NC;
	[SerializeField] clsRequirement[] requirement;
	[SerializeField] public GameObject nextFrame;
	[SerializeField] AudioSource soundMove;


	// パネルは親で非表示にして、それら全てを非表示にする場合
	[HideInInspector] public GameObject parent;


	public void Awake() {
		if (!parent) parent = transform.parent.gameObject;
	}

	// マウスでクリックすると移動するだけ
	public void OnMouseUp() {
		if (!clsRequirement.IsSatisfy(requirement)) {
			// If no nextFrame_NC is assigned, a click while the requirements fail does nothing.
			if (nextFrame_NC) {
				SoundManager.PlaySound(soundMove_NC);
				parent.SetActive(false);
				nextFrame_NC.SetActive(true);
			}
		} else {
			SoundManager.PlaySound(soundMove);
			parent.SetActive(false);
			nextFrame.SetActive(true);
		}
	}
}
