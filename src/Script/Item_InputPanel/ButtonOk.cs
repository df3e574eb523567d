/*
 * OK button that, on click, sends "Ok" to its parent once, until InitButton resets it. ButtonPress
 * shows the pressed sprite for 0.1 seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ButtonOk : MonoBehaviour
{
	[SerializeField] Sprite spriteON;
	SpriteRenderer sr;
	bool isPress;


	public void Start () {
		sr = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
	}


	public void OnMouseUp () {
		if (isPress!=true) {
			isPress = true;
			transform.parent.SendMessage("Ok");
		}
	}


	public void InitButton () {
		sr.sprite = null;
		isPress = false;
	}


	/// <summary>
	/// ButtonUp is started by its name string, so renaming that method stops this call from
	/// working; InitButton then clears the sprite and the pressed flag.
	/// </summary>
	public void ButtonPress () {
		isPress = true;
		sr.sprite = spriteON;
		StartCoroutine("ButtonUp");
	}


	public IEnumerator ButtonUp() {
		yield return new WaitForSeconds(0.1f);
		InitButton();
	}
}
