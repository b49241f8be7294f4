// Stand-in for the touch plug-in (EasyTouch and Gesture): the host raises the touch and drag
// events; one screen pixel is one world unit.
using System;
using UnityEngine;

public class Gesture
{
    public GameObject pickObject;
    public Vector3 position;
    public EasyTouch.SwipeType swipe;

    public Vector3 GetTouchToWordlPoint(float z, bool worldZ = false)
    {
        return new Vector3(position.x, position.y, z);
    }
}

public static class EasyTouch
{
    public enum SwipeType
    {
        None,
        Left,
        Right,
        Up,
        Down,
    }

    public static event Action<Gesture> On_TouchStart;
    public static event Action<Gesture> On_TouchDown;
    public static event Action<Gesture> On_TouchUp;
    public static event Action<Gesture> On_DragStart;
    public static event Action<Gesture> On_Drag;
    public static event Action<Gesture> On_DragEnd;

    internal static void Clear()
    {
        On_TouchStart = On_TouchDown = On_TouchUp = On_DragStart = On_Drag = On_DragEnd = null;
    }

    public static void TouchStart(Gesture gesture)
    {
        On_TouchStart?.Invoke(gesture);
        On_TouchDown?.Invoke(gesture);
    }

    public static void TouchUp(Gesture gesture)
    {
        On_TouchUp?.Invoke(gesture);
    }

    public static void DragStart(Gesture gesture)
    {
        On_DragStart?.Invoke(gesture);
    }

    public static void Drag(Gesture gesture)
    {
        On_Drag?.Invoke(gesture);
    }

    public static void DragEnd(Gesture gesture)
    {
        On_DragEnd?.Invoke(gesture);
    }
}
