// Stand-in for Unity's UI (UnityEngine.UI) and events (UnityEngine.Events): values only, nothing
// is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events {

	public delegate void UnityAction ();

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener (UnityAction call) { listeners.Add(call); }

		public void RemoveAllListeners () { listeners.Clear(); }

		public void Invoke () {
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		[SerializeField]
		float fill = 1f;
		public Sprite sprite;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class RawImage : Behaviour {
		public Texture texture;
		public Color color = Color.white;
	}

	public class Slider : Behaviour {
		[SerializeField]
		float current;
		public float minValue;
		public float maxValue = 1f;
		/// <summary>
		/// The value is clamped but no event is sent; Unity's Slider also fires onValueChanged on
		/// change.
		/// </summary>
		public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
	}

	public class Button : Behaviour {
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter { internal class Empty {} }
