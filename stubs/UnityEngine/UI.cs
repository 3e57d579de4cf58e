/*
 * Stand-in for Unity's UI: events, Text, Image, Button, ScrollRect and the EventSystem. Nothing is
 * drawn; a button is pressed by invoking its onClick, and the host says when the pointer is over UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEventBase {
		internal List<Delegate> listeners = new List<Delegate>();
		internal void Raise(params object[] args) {
			foreach(Delegate d in listeners.ToArray()) d.DynamicInvoke(args);
		}
	}
	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { Raise(); }
	}
	public class UnityEvent<T0> : UnityEventBase {
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { Raise(arg0); }
	}
}

namespace UnityEngine.EventSystems {
	public sealed class EventSystem : Behaviour {
		public static EventSystem current { get; private set; }

		/* Pointer -1 is the mouse, which a touch screen has none of; a touch's pointer is its fingerId. */
		public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }
		public bool IsPointerOverGameObject(int pointerId) {
			return Host.pointerOverUI && (pointerId < 0 ? Host.touches.Count == 0 : Host.touches.Exists(t => t.fingerId == pointerId));
		}

		void OnEnable() { current = this; }
		void OnDisable() { if(current == this) current = null; }
	}
}

namespace UnityEngine.SceneManagement {
	/* Named by a script's using directive only. */
	public static class SceneManager { }
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Graphic : Behaviour {
		public Color color = Color.white;
	}
	public sealed class Text : Graphic {
		public string text = "";
	}
	public sealed class Image : Graphic {
		public Sprite sprite;
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
	}
	public sealed class Button : Selectable {
		public sealed class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	/* Each frame a velocity moves the content and raises onValueChanged. */
	public sealed class ScrollRect : Behaviour {
		public sealed class ScrollRectEvent : UnityEvent<Vector2> { }
		public RectTransform content;
		[NonSerialized] public Vector2 velocity;
		public ScrollRectEvent onValueChanged = new ScrollRectEvent();

		public void StopMovement() { velocity = Vector2.zero; }

		void LateUpdate() {
			if(content == null || velocity == Vector2.zero) return;
			content.anchoredPosition += velocity * Time.unscaledDeltaTime;
			onValueChanged.Invoke(content.anchoredPosition);
		}
	}
}
