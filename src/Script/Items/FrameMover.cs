/*
 * Clicking plays the move sound, hides parent, which defaults to the object's own parent, and
 * shows nextFrame.
 */
using System;
using UnityEngine;

[Serializable]
public class FrameMover : MonoBehaviour
{
	[SerializeField] public GameObject nextFrame;

	[SerializeField] AudioSource soundMove;

	// パネルは親で非表示にして、それら全てを非表示にする場合
	[HideInInspector] public GameObject parent;


	public void Awake() {
		if (!parent) parent = transform.parent.gameObject;
	}

	// マウスでクリックすると移動するだけ
	public void OnMouseUp() {
		SoundManager.PlaySound(soundMove);
		parent.SetActive(false);
		nextFrame.SetActive(true);
	}
}
