// Stand-in for the FingerGestures library's SwipeRecognizer: watches the pointer (mouse or first touch
// through the engine's Input) and, when a press ends in a quick straight move, sends OnSwipe with a
// SwipeGesture to its own GameObject. Distances are in centimetres of screen (Screen.dpi, 160 if unknown).
using UnityEngine;

public class SwipeRecognizer : MonoBehaviour
{
    /// <summary>Shortest swipe, in cm.</summary>
    public float MinDistance = 1.0f;
    /// <summary>Longest swipe, in cm; 0 for no limit.</summary>
    public float MaxDistance = 0;
    /// <summary>Slowest swipe, in cm per second.</summary>
    public float MinVelocity = 8.0f;
    /// <summary>Largest angle, in degrees, between the swipe and the direction it is taken for.</summary>
    public float MaxDeviation = 25.0f;

    private bool pressed;
    private Vector2 startPosition;
    private float startTime;

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            pressed = true;
            startPosition = Input.mousePosition;
            startTime = Time.time;
        }
        else if (pressed && Input.GetMouseButtonUp(0))
        {
            pressed = false;
            Recognize((Vector2)Input.mousePosition - startPosition, Time.time - startTime);
        }
    }

    private void Recognize(Vector2 move, float duration)
    {
        float dpi = Screen.dpi > 0 ? Screen.dpi : 160f;
        float distance = move.magnitude / dpi * 2.54f;
        if (distance < MinDistance || (MaxDistance > 0 && distance > MaxDistance))
        {
            return;
        }
        float velocity = duration > 0 ? distance / duration : float.MaxValue;
        if (velocity < MinVelocity)
        {
            return;
        }
        FingerGestures.SwipeDirection direction = FingerGestures.GetSwipeDirection(move, MaxDeviation);
        if (direction == FingerGestures.SwipeDirection.None)
        {
            return;
        }
        SwipeGesture gesture = new SwipeGesture();
        gesture.Direction = direction;
        gameObject.SendMessage("OnSwipe", gesture);
    }
}
