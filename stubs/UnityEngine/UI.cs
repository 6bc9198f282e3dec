// Stand-in for Unity's UI, events and pointer events: only what the game calls. A host clicks
// with onClick.Invoke() and changes a value with onValueChanged.Invoke(value).
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;

        public void AddListener(Action call)
        {
            calls += call;
        }

        public void RemoveAllListeners()
        {
            calls = null;
        }

        public void Invoke()
        {
            if (calls != null) calls();
        }
    }

    public class UnityEvent<T0>
    {
        Action<T0> calls;

        public void AddListener(Action<T0> call)
        {
            calls += call;
        }

        public void RemoveAllListeners()
        {
            calls = null;
        }

        public void Invoke(T0 arg0)
        {
            if (calls != null) calls(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Component
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
    }

    public class Slider : Component
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
    }
}
