/*
 * Plays sounds held by child objects of one persistent object, looked up by child name, plus a
 * child named "BGM". Awake stores that object and the BGM child in static fields, so the static
 * methods work only after it has run.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundManager : MonoBehaviour
{
	[NonSerialized] public static GameObject instance;
	[NonSerialized] static GameObject obj, bgm;



	public void Awake() {
		if (instance == null) {
			instance = gameObject;
			DontDestroyOnLoad(gameObject);
			obj = gameObject;
			bgm = obj.transform.FindChild("BGM").gameObject;
		} else {
			Destroy(gameObject);
		}
	}


	/// <summary>
	/// mySound must name a direct child that has an AudioSource.
	/// </summary>
	public static void PlaySound(string mySound) {
		GameObject soundObject = obj.transform.FindChild(mySound).gameObject;
		((AudioSource)soundObject.GetComponent(typeof(AudioSource))).Play();
	}


	public static void StopSound(string mySound) {
		GameObject soundObject = obj.transform.FindChild(mySound).gameObject;
		((AudioSource)soundObject.GetComponent(typeof(AudioSource))).Stop();
	}


	/// <summary>
	/// An unassigned AudioSource is ignored, so callers may pass an empty inspector slot.
	/// </summary>
	public static void PlaySound(AudioSource s) {
		if (s)	s.Play();
	}


	/// <summary>
	/// Does nothing while the BGM is already playing, so repeated calls don't restart it.
	/// </summary>
	public static void PlayBGM() {
		AudioSource s = (AudioSource)bgm.GetComponent(typeof(AudioSource));
		if (!s.isPlaying)	s.Play();
	}


	public static void StopBGM() {
		((AudioSource)bgm.GetComponent(typeof(AudioSource))).Stop();
	}
}
