/*
 * Stores this object's name under CurrentFrame each time it is enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveCurrentFrame : MonoBehaviour
{
	// 表示された画面を次回起動時の画面として保存
	public void OnEnable () {
		PlayerPrefs.SetString("CurrentFrame", gameObject.name);
	}
}
