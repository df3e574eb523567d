using UnityEngine;
using System.Collections;

[System.Serializable]
public class RotationLoading : MonoBehaviour {
	
	new public void Start() {
		StartCoroutine(WaitLoading());
	}
	
	new public void Update () {
		this.gameObject.transform.Rotate(0,0,-1);
	}
	
	new public IEnumerator WaitLoading () {
		yield return new WaitForSeconds(5f);
		Application.LoadLevel("title");
	}
}
