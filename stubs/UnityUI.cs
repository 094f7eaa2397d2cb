// Stand-in for Unity's UI and events (namespaces UnityEngine, UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): graphics keep their colour, text and size; buttons keep their listeners.
using System.Collections.Generic;

namespace UnityEngine {
	public class Sprite : Object {
		public Rect rect = new Rect(0f, 0f, 64f, 64f);
		public Vector2 pivot = new Vector2(32f, 32f);
	}

	public sealed class CanvasGroup : Behaviour {
		public float alpha = 1f;
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }

		public void Invoke() {
			foreach (UnityAction call in listeners.ToArray()) call();
		}
	}
}

namespace UnityEngine.EventSystems {
	/// <summary>Present so that the namespace exists for the scripts that import it.</summary>
	public interface IEventSystemHandler {
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic {
		public Sprite sprite;

		public void SetNativeSize() {
			if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	public class Text : Graphic {
		public string text = string.Empty;
		public int fontSize = 30;

		/// <summary>Measured as if every character were half the font size wide.</summary>
		public float preferredWidth { get { return text.Length * fontSize * 0.5f; } }

		/// <summary>Lines wrapped at the rect's width, each 1.2 font sizes high.</summary>
		public float preferredHeight {
			get {
				float width = rectTransform == null ? 0f : rectTransform.sizeDelta.x;
				int lines = width <= 0f ? 1 : System.Math.Max(1, (int)System.Math.Ceiling(preferredWidth / width));
				return lines * fontSize * 1.2f;
			}
		}
	}

	public class Button : Behaviour {
		public class ButtonClickedEvent : Events.UnityEvent {
		}

		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
