/*
 * An empty serializable MonoBehaviour with no fields or behavior.
 */
using UnityEngine;
using System;

[Serializable]
public class InputPanelTsumamiButton : MonoBehaviour {
}
