/*
 * Unity component whose only visible effect is writing a debug log when the application resumes
 * from pause.
 */
using System;
using UnityEngine;

[Serializable]
public class AdInterstitial : MonoBehaviour
{
	public void Start () {
		if (Settings.isSaved) {
		}
	}

	public void OnApplicationPause (bool pause) {
		if (!pause) {
			Debug.Log("OnApplicationPause!");
		}
	}
}
