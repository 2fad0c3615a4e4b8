// Stand-in for the EasyTouch asset: only its swipe-end event. The host feeds a swipe as a start
// and an end screen position, and the direction is worked out from them.
using System;
using UnityEngine;

public class EasyTouch
{
    public enum SwipeDirection
    {
        Left,
        Right,
        Up,
        Down,
    }

    public delegate void SwipeEndHandler(Gesture gesture);

    public static event SwipeEndHandler On_SwipeEnd;

    static EasyTouch()
    {
        EngineHost.resets.Add(() => On_SwipeEnd = null);
    }

    /// <summary>
    /// The longer axis of the move decides the direction; a swipe that does not move raises
    /// nothing.
    /// </summary>
    public static void Swipe(Vector2 start, Vector2 end)
    {
        float dx = end.x - start.x, dy = end.y - start.y;
        if (dx == 0 && dy == 0) return;
        var gesture = new Gesture();
        if (Math.Abs(dx) >= Math.Abs(dy)) gesture.swipe = dx < 0 ? SwipeDirection.Left : SwipeDirection.Right;
        else gesture.swipe = dy > 0 ? SwipeDirection.Up : SwipeDirection.Down;
        On_SwipeEnd?.Invoke(gesture);
    }
}

public class Gesture
{
    public EasyTouch.SwipeDirection swipe;
}
