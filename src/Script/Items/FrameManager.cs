/*
 * On Start, treats each child as a group of frames and hides every frame. It then attaches
 * SaveCurrentFrame to frames outside the group named "ed", and shows the frame whose name matches
 * the PlayerPrefs value "CurrentFrame", which defaults to "N".
 */
using System;
using UnityEngine;


[Serializable]
public class FrameManager : MonoBehaviour
{
	// Inspector
	public GameObject[] frames;

	public GameObject[] _frames;

	// Start
	public void Start() {
		string currentFrame = PlayerPrefs.GetString("CurrentFrame", "N");
		Debug.Log("START VIEW : " + currentFrame);


		_frames = new GameObject[transform.childCount];

		for (int i = 0; i < transform.childCount; i++)
			_frames[i] = transform.GetChild(i).gameObject;

		foreach (GameObject frame in _frames) {
			Transform _frame = frame.transform;
			for (int i = 0; i < _frame.childCount; i++)
				_frame.GetChild(i).gameObject.SetActive(false);
		}

		// Runs after all frames are hidden, so only frames named currentFrame end up active; frame
		// names must be unique across groups, or several frames will show.
		foreach (GameObject frame in _frames) {
			Transform _frame = frame.transform;
			for (int i = 0; i < _frame.childCount; i++) {
				if (_frame.gameObject.name != "ed") _frame.GetChild(i).gameObject.AddComponent(typeof(SaveCurrentFrame));
				if (_frame.GetChild(i).gameObject.name == currentFrame) _frame.GetChild(i).gameObject.SetActive(true);
			}
		}
	}


	public void Update() {
	}
}
