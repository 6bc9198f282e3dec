using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Fires onLongPress once when the pointer is held down past the threshold, not when it is let go before.
/// </summary>
public class ButtonLongPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public float durationThreshold = 1.0f;
    public UnityEvent onLongPress = new UnityEvent();

    bool isPointerDown;
    bool longPressTriggered;
    float timePressStarted;

    void Update() {
        if (isPointerDown && !longPressTriggered && Time.time - timePressStarted > durationThreshold) {
            longPressTriggered = true;
            onLongPress.Invoke();
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        timePressStarted = Time.time;
        isPointerDown = true;
        longPressTriggered = false;
    }

    public void OnPointerUp(PointerEventData eventData) {
        isPointerDown = false;
    }
}
