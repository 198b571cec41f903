// Stand-in for the game engine's UI (not the engine itself): labels, images, buttons, sliders
// and the event system keep their values; the host passes clicks and drags on to them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (Action a in listeners.ToArray())
                try { a(); } catch (Exception e) { Engine.Report(e); }
        }
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) => listeners.Add(call);
        public void Invoke(T value)
        {
            foreach (Action<T> a in listeners.ToArray())
                try { a(value); } catch (Exception e) { Engine.Report(e); }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();

        // A click reaches onClick only on an interactable button of an active object while the
        // event system is enabled.
        public bool Press()
        {
            EventSystem system = EventSystem.current;
            if (!interactable || !enabled || !gameObject.activeInHierarchy || (system != null && !system.enabled)) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class Slider : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => current;
            // Takes any value as given in this stub, while Unity's Slider clamps it to its min and
            // max (0 to 1 by default) before comparing and notifying.
            set { if (current == value) return; current = value; onValueChanged.Invoke(value); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current
        {
            get
            {
                foreach (GameObject go in Engine.AllObjects())
                    if (go.activeInHierarchy && go.GetComponent<EventSystem>() is EventSystem e) return e;
                return null;
            }
        }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public Vector2 delta;
        /// <summary>
        /// The event system argument is ignored here; Unity keeps it on the event data.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}
