/*
 * Button of the sequence panel: a click reports its number to the parent once, and ButtonPress
 * shows spriteON. The ButtonUp coroutine clears the sprite and accepts clicks again 0.1 seconds
 * later.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class InputPanelSeqButton : MonoBehaviour {
	// ButtonSprite
	[SerializeField] private Sprite spriteON;
	
	[HideInInspector]
	public int no;

	private SpriteRenderer sr;

	private bool isPress;
	
	public virtual void Init (int _no) {
		no = _no;
		sr = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
	}
	
	public virtual void OnMouseUp () {
		if(isPress==false){
			isPress=true;	// 二重クリック防止
			transform.parent.SendMessage("ButtonTapped", no);
		}
	}

	public virtual void InitButton () {
		sr.sprite = null;
		isPress=false;
	}

	public virtual void ButtonPress () {
		isPress=true;

		// make sprite
		sr.sprite = spriteON;

		// wait then initialize buttons
		StartCoroutine("ButtonUp");
	}
	
	/// <summary>
	/// ButtonPress starts this by name, so renaming it stops the reset without any error.
	/// </summary>
	public virtual IEnumerator ButtonUp () {
		yield return new WaitForSeconds(0.1f);
		InitButton();
	}
} 
