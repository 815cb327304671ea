// Stand-in for Unity's UI, events and event system: the state of buttons, images, texts, scroll
// rects and canvas scalers, UnityEvent listeners, the selected object and the pointer handler
// interfaces. Host.Click and Host.PointerEnter/Exit drive them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) Runtime.Guard(() => call());
        }

        /// <summary>A copy with each listener passed through map (Instantiate remaps targets).</summary>
        internal UnityEvent Copy(Func<UnityAction, UnityAction> map)
        {
            var copy = (UnityEvent)Activator.CreateInstance(GetType());
            copy.listeners = listeners.ConvertAll(l => map(l));
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        /// <summary>
        /// This single instance always exists. In Unity, EventSystem is a scene component and
        /// current is null until one is enabled.
        /// </summary>
        public static EventSystem current { get; } = new EventSystem();
        public GameObject currentSelectedGameObject;
    }

    public class PointerEventData
    {
        /// <summary>
        /// The event system argument is ignored and no position or button is kept, unlike Unity's
        /// PointerEventData.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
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
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : Events.UnityEvent { }
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
    }

    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight;
    }
}
