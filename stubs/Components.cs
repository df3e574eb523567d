// A stand-in for Unity: sound, sprites and text as named placeholders (no sound device, no renderer, no art), and the inspector's attributes.
using System;

namespace UnityEngine {
	public class AudioSource : Component {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
			Debug.Log("Sound " + name);
		}
		public void Stop () { isPlaying = false; }
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class SerializeField : Attribute {
	}

	public class HideInInspector : Attribute {
	}
}
