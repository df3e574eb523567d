// A stand-in for the UnityScript runtime's Array, as InputPanelSeq uses it.
using System;
using System.Collections.Generic;

namespace UnityScript.Lang {
	public class Array {
		List<object> items = new List<object>();

		public int length { get { return items.Count; } }
		public void Add (object value) { items.Add(value); }
		public void Clear () { items.Clear(); }

		public object shift () {
			var first = items[0];
			items.RemoveAt(0);
			return first;
		}

		public System.Array ToBuiltin (Type type) {
			var a = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
			return a;
		}
	}
}
