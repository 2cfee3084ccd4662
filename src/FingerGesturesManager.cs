/*
 * Builds and holds two persistent objects for swipe input: an instance of the UI/FingerGestures
 * resource, and a swipeRecognizer object that carries SwipeRecognizer, Gestures and
 * ScreenRaycaster. Setup must run before ActiveFingerGesture or DeactiveFingerGesture, because
 * both use the objects it creates, and it ends with both objects inactive. Gestures writes each
 * recognized direction into SwipeDirection.
 */
using UnityEngine;

public class FingerGesturesManager : SingletonInstance<FingerGesturesManager> 
{
    private GameObject fingerGestures;
    private GameObject swipeRecognizerGo;
    /// <summary>
    /// Holds the last direction reported through Gestures. Both activation calls reset it to None,
    /// so callers only read swipes made after the switch.
    /// </summary>
    private FingerGestures.SwipeDirection swipeDirection = FingerGestures.SwipeDirection.None;

    public FingerGestures.SwipeDirection SwipeDirection
    {
        get
        {
            return swipeDirection;
        }
        set
        {
            swipeDirection = value;
        }
    }

    public void Setup()
    {
        fingerGestures = Object.Instantiate(Resources.Load("UI/FingerGestures", typeof(GameObject))) as GameObject;
        fingerGestures.name = "FingerGestures";
        Object.DontDestroyOnLoad(fingerGestures);

        swipeRecognizerGo = new GameObject();
        swipeRecognizerGo.name = "swipeRecognizer";
        SwipeRecognizer swipeRecognizer = swipeRecognizerGo.AddComponent<SwipeRecognizer>() as SwipeRecognizer;
        swipeRecognizerGo.AddComponent<Gestures>();
        swipeRecognizerGo.AddComponent<ScreenRaycaster>();
        Object.DontDestroyOnLoad(swipeRecognizerGo);

        //配置滑动参数
        swipeRecognizer.MinDistance = 0.1f;
        swipeRecognizer.MaxDistance = 0;
        swipeRecognizer.MinVelocity = 1.0f;
        swipeRecognizer.MaxDeviation = 25.0f;

        this.DeactiveFingerGesture();
    }

    public void ActiveFingerGesture()
    {
        fingerGestures.SetActive(true);
        swipeRecognizerGo.SetActive(true);
        this.SwipeDirection = FingerGestures.SwipeDirection.None;
    }

    public void DeactiveFingerGesture()
    {
        fingerGestures.SetActive(false);
        swipeRecognizerGo.SetActive(false);
        this.SwipeDirection = FingerGestures.SwipeDirection.None;
    }

}
