// Stand-in for Unity's UnityEngine.Events, UnityEngine.UI and UnityEngine.EventSystems: the widgets keep their
// state, and the host's press and drag send the pointer events (see UnityStandIn.Host). Not Unity's code.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityStandIn;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // A listener that throws is logged; the others still run.
    public class UnityEvent : ICopyable
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var l in listeners.ToArray()) Engine.Guard(() => l()); }
        object ICopyable.Copy() { var e = new UnityEvent(); e.listeners.AddRange(listeners); return e; }
    }

    public class UnityEvent<T0> : ICopyable
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg) { foreach (var l in listeners.ToArray()) Engine.Guard(() => l(arg)); }
        object ICopyable.Copy() { var e = new UnityEvent<T0>(); e.listeners.AddRange(listeners); return e; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
    }

    public class Mask : MonoBehaviour
    {
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts { get; set; } = true;
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public bool interactable { get; set; } = true;
        public UnityEvent onClick { get; private set; } = new UnityEvent();
        /// <summary>
        /// The stub ignores eventData, so a click by any pointer button presses while interactable
        /// is true. Unity's Button also requires the left button and an active, enabled component.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) { if (interactable) onClick.Invoke(); }
    }

    public class Toggle : MonoBehaviour, IPointerClickHandler
    {
        bool on;
        public UnityEvent<bool> onValueChanged { get; private set; } = new UnityEvent<bool>();
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
        public void OnPointerClick(PointerEventData eventData) => isOn = !isOn;
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public UnityEvent<float> onValueChanged { get; private set; } = new UnityEvent<float>();
        public float value
        {
            get => current;
            set
            {
                float v = Math.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class PointerEventData
    {
        /// <summary>
        /// The event system argument is dropped here. In Unity, the event data keeps it.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
    }

    // One event system in every scene. The host's touch lies on the game view (its presses on UI objects
    // are pointer events, not touches), so a touch is never over a UI object.
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}
