/*
 * Checks that each requirement's Settings.data entry equals its v; null passes.
 */
using System;
using UnityEngine;

[Serializable]
public class clsRequirement
{
	public string key;
	public int v;


	public static bool IsSatisfy (clsRequirement[] r) {
		if (r != null) {
			for (int i=0; i<r.Length; i++) {
				if (Settings.data[r[i].key] != r[i].v)	return false;
			}
		}
		return true;
	}
}
