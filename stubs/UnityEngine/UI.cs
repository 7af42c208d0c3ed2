// Stand-in for Unity 4.6's uGUI, UnityEvents and pointer events (not Unity's code): the controls
// hold their values and fire their events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		protected List<Delegate> listeners = new List<Delegate>();

		/// <summary>A copy whose listeners' targets are passed through map (Instantiate's copy).</summary>
		internal UnityEventBase Remapped(Func<object, object> map)
		{
			var copy = (UnityEventBase)MemberwiseClone();
			copy.listeners = listeners.Select(d => d.Target is Object ? Delegate.CreateDelegate(d.GetType(), map(d.Target), d.Method) : d).ToList();
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToList()) call(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public class EventSystem : Behaviour { }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Image image;
	}

	public class Button : Selectable, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		public void OnPointerClick(PointerEventData eventData)
		{
			// Unlike Unity's Button, which reacts only to the left pointer button, this one
			// ignores eventData.
			if (interactable && enabled && gameObject.activeInHierarchy) onClick.Invoke();
		}
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on = true;

		public bool isOn
		{
			get { return on; }
			set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
		}
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }

		public SliderEvent onValueChanged = new SliderEvent();
		float current;

		public float value
		{
			get { return current; }
			// The range is fixed at 0 to 1 here, whereas Unity's Slider clamps to its minValue and
			// maxValue.
			set { value = Mathf.Clamp01(value); if (current == value) return; current = value; onValueChanged.Invoke(value); }
		}
	}
}
