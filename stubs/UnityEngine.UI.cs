// Stand-in for Unity's UI (UnityEngine.UI): the members the scripts set, and a button the host presses.
using System;

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public Action onClick;

		// As in Unity, a click reaches onClick only while the button is interactable and shown.
		public void Press () {
			if (interactable && gameObject.activeInHierarchy && onClick != null)
				onClick ();
		}
	}
}
