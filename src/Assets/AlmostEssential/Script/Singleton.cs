/*
 * Keeps one persistent object across scene loads and logs once per run on the first Start. It also
 * offers a coroutine that loads a named scene after 0.2 seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Singleton : MonoBehaviour
{
	[NonSerialized] public static GameObject instance;
	[NonSerialized] public static bool isInit, isEnableGameCenter;



	public void Awake() {
		if (instance == null) {
			instance = gameObject;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
		}
	}


	public void Start () {
		if (!isInit) {
			Debug.Log("Singleton START.");
			isInit = true;
		}
	}


	/// <summary>
	/// Being static, it runs only when passed to some MonoBehaviour's StartCoroutine.
	/// </summary>
	public static IEnumerator LoadLevelWithDelay(string lvname) {
		yield return new WaitForSeconds(0.2f);
		Application.LoadLevel(lvname);
	}
}
