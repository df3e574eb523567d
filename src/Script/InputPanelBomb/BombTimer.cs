/*
 * Counts a bomb's time down on screen once StartTimer is called. Clear stops it; reaching zero
 * calls Bomb, which records the explosion in Settings, saves, plays the sound and shows the
 * explosion.
 */
using System;
using UnityEngine;

[Serializable]
public class BombTimer : MonoBehaviour
{
	[SerializeField] float time;
	[SerializeField] TextMesh text;
	[SerializeField] AudioSource soundBomb;
	[SerializeField] GameObject objExplosion;

	public bool paused = true;


	public void StartTimer () {
		paused = false;
	}


	public void Update () {
		if (!paused) {
			time -= Time.deltaTime;
			if (time <= 0) {
				time = 0;
				Bomb();
			}
			// Ceiling shows 0.1 seconds left as 1.
			text.text = ((int)Math.Ceiling(time)).ToString();
		}
	}


	// 正しく線を切った
	public void Clear () {
		paused = true;
	}


	public void Bomb () {
		paused = true;
		Settings.bombNum++;
		Settings.Save();
		SoundManager.PlaySound(soundBomb);
		objExplosion.SetActive(true);
	}
}
