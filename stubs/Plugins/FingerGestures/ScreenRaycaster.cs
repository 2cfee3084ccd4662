// Stand-in for the FingerGestures library's ScreenRaycaster: the component that lets gestures find the
// object under the finger. The swipes recognised here are screen-wide, so it holds nothing.
using UnityEngine;

public class ScreenRaycaster : MonoBehaviour
{
}
