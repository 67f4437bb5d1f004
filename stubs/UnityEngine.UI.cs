// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events): only what the scripts in
// src/ and the player use. Click stands for a tap on the control.
using System;

namespace UnityEngine.Events {
	public class UnityEvent {
		Action calls;
		public void AddListener (Action call) { calls += call; }
		public void Invoke () { calls?.Invoke (); }
	}

	public class UnityEvent<T> {
		Action<T> calls;
		public void AddListener (Action<T> call) { calls += call; }
		public void Invoke (T value) { calls?.Invoke (value); }
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Button : Component {
		public bool interactable = true;
		public readonly UnityEvent onClick = new UnityEvent ();
		public void Click () {
			if (interactable) onClick.Invoke ();
		}
	}

	public class Toggle : Component {
		bool on = true;
		public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool> ();
		public bool isOn {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				onValueChanged.Invoke (value);
			}
		}
		public void Click () { isOn = !isOn; }
	}

	public class Text : Component {
		public string text = "";
	}

	public class Slider : Component {
		public float value, maxValue;
	}

	public class Image : Component {
	}
}
