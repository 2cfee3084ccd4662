/*
 * Forwards each swipe's direction into FingerGesturesManager.SwipeDirection.
 */
using UnityEngine;

public class Gestures : MonoBehaviour 
{
    void OnSwipe(SwipeGesture gesture)
    {
        FingerGesturesManager.Instance.SwipeDirection = gesture.Direction;
    }
}
