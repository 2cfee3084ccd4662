// Stand-in for the FingerGestures library's SwipeGesture: the result of one recognised swipe.
public class SwipeGesture
{
    public FingerGestures.SwipeDirection Direction;
}
