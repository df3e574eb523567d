/*
 * Receives animation events and, by index into inspector arrays, either plays a sound or sends a
 * message to a configured object.
 */
using System;
using UnityEngine;

[Serializable]
public class AnimationSub : MonoBehaviour
{
	[SerializeField] AudioSource[] sound;
	[SerializeField] SendMessageData[] sms;

	public void PlaySound(int idx) {
		SoundManager.PlaySound(sound[idx]);
	}


	/// <summary>
	/// An empty variable sends the message with no argument; otherwise variable is passed as its
	/// string argument.
	/// </summary>
	public void _SendMessage (int idx) {
		if (sms[idx].variable == String.Empty)
			sms[idx].obj.SendMessage(sms[idx].func);
		else
			sms[idx].obj.SendMessage(sms[idx].func, sms[idx].variable);
	}
}


[Serializable]
class SendMessageData {
	public GameObject obj;
	public string func;
	public string variable;
}
