/*
 * Loading spinner that turns its object by -1 degree about the z axis every frame, so its speed
 * follows the frame rate, and loads the "title" scene five seconds after Start.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RotationLoading : MonoBehaviour {
	
	public void Start() {
		StartCoroutine(WaitLoading());
	}
	
	public void Update () {
		this.gameObject.transform.Rotate(0,0,-1);
	}
	
	public IEnumerator WaitLoading () {
		yield return new WaitForSeconds(5f);
		Application.LoadLevel("title");
	}
}
