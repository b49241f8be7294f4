/*
 * Drag control that places and launches the ball. A drag starts in the Position state, where
 * horizontal movement slides the button within 560 local units either side of centre; an upward
 * swipe more than 125 units above the button switches to Direction, where the pull distance sets
 * the force and the direction arrow shows the aim. Releasing in Direction computes the angle,
 * calls GameManager.Launch and enters Launch. While any drag runs, FixedUpdate passes the button's
 * normalised x to the game manager.
 */
using UnityEngine;

public class GUILaunchButton : GUIButton
{

    private enum DragState
    {
        Position,
        Direction,
        Launch,
    }

    /// <summary>
    /// Half of the horizontal travel; the button's local x is clamped to the range -560 to 560.
    /// </summary>
    private const float HorisontalBounds = 560;

    private float _angle;
    private float _force;

    /// <summary>
    /// World x of the aim point the last time the aim stayed within 35 degrees of vertical; steeper
    /// aims slide the button by their offset from it.
    /// </summary>
    private float _lastLaunchX;

    private DragState _swipeState;

    /// <summary>
    /// True from any drag until any drag end, whatever object is dragged; FixedUpdate reads it.
    /// </summary>
    private bool _dragging;

    void OnEnable()
    {
        EasyTouch.On_Drag += OnDrag;
        EasyTouch.On_DragStart += OnDragStart;
        EasyTouch.On_DragEnd += OnDragEnd;

        _swipeState = DragState.Position;
        // Seeds the steep-aim reference with the button's current x.
        _lastLaunchX = position.x;
    }

    void OnDisable()
    {
        EasyTouch.On_Drag -= OnDrag;
        EasyTouch.On_DragStart -= OnDragStart;
        EasyTouch.On_DragEnd -= OnDragEnd;
    }

    /// <summary>
    /// Returns to the Position state, clears force and angle, restores the inspector start position
    /// and hides the direction arrow.
    /// </summary>
    public override void Reset()
    {
        _swipeState = DragState.Position;

        _force = 0;
        _angle = 0;

        localPosition = StartPosition;
        MonoSingleton<GUIPlayerControls>.Instance.ShowDirection(false);
    }

    private void OnDragStart(Gesture gesture)
    {

        if (gesture.pickObject == gameObject)
        {
            // Records the touch offset from the button, measured at the button's own depth.
            SwipeDelta = gesture.GetTouchToWordlPoint(position.z) - position;
        }
    }

    private void OnDrag(Gesture gesture)
    {

        // Set before the object check, so drags on other objects also drive FixedUpdate.
        _dragging = true;

        if (gesture.pickObject != gameObject)
            return;

        var currentTouch = gesture.GetTouchToWordlPoint(position.z);

        // The x of this offset drives the horizontal slide in the Position state.
        SwipeDelta = currentTouch - position;


        // Only an upward swipe more than 125 units above the button starts aiming; dropping below
        // that line at any time returns to positioning, and other drags above it keep the current
        // state.
        if(gesture.swipe == EasyTouch.SwipeType.Up)
        {
            if(currentTouch.y > position.y + 125)
            {
                _swipeState = DragState.Direction;
            }
        }

        if(currentTouch.y < position.y + 125)
        {
            _swipeState = DragState.Position;
        }


        // Launch has no case, so drags that stay above the line after a launch do nothing.
        switch (_swipeState)
        {
            case DragState.Position:
                SetBallPosition();
                break;
            case DragState.Direction:
                SetBallDirection(currentTouch);
                break;
        }




    }

    private void OnDragEnd(Gesture gesture)
    {
        _dragging = false;

        if (gesture.pickObject != gameObject)
            return;

        // Releasing while still positioning, or after a launch, does nothing.
        if (_swipeState != DragState.Direction)
            return;

        var playerControls = MonoSingleton<GUIPlayerControls>.Instance;
        var childPosition = playerControls.DirectionElement.transform.position;

        var directionVector = (childPosition - position).normalized;
        // Vector3.Angle to the left is 90 for a straight-up aim, so this is 0 straight up,
        // positive toward the left and negative toward the right, then divided by 4; for example,
        // an aim 20 degrees left of up sends 5.
        _angle = (90 - Vector3.Angle(Vector3.left, directionVector)) / 4;

        // Uses the force from the last SetBallDirection call during this drag.
        MonoSingleton<GameManager>.Instance.Launch(_force, _angle);
        MonoSingleton<GUIPlayerControls>.Instance.ResetDirection();
        // Reset or a drag back below the line leaves this state.
        _swipeState = DragState.Launch;
    }


    /// <summary>
    /// Hides and recentres the direction arrow, then slides the button by the drag's x offset.
    /// </summary>
    private void SetBallPosition()
    {
        var playerControls = MonoSingleton<GUIPlayerControls>.Instance;

        playerControls.ShowDirection(false);
        playerControls.DirectionElement.transform.localPosition = Vector3.zero;
        playerControls.DirectionElement.transform.rotation = Quaternion.identity;

        Translate(SwipeDelta.x);
    }

    private void Translate(float delta)
    {
        
        var newPos = position;

        // Moves only part of the offset each call, because Lerp uses t = deltaTime * 10; at 60 fps
        // t is about 0.17, so an offset of 120 moves about 20 units, and at 10 fps or less t
        // reaches 1 and the whole offset is applied.
        newPos.x = Mathf.Lerp(newPos.x, newPos.x + delta, Time.deltaTime * 10);

        position = newPos;

        var localPos = transform.localPosition;
        // The clamp runs in local space after the world move, so the stored position ends within
        // bounds.
        localPos.x = Mathf.Max(localPos.x, -HorisontalBounds);
        localPos.x = Mathf.Min(localPos.x, HorisontalBounds);
        transform.localPosition = localPos;

    }

    private void SetBallDirection(Vector3 gestureWorldPosition)
    {
        MonoSingleton<GUIPlayerControls>.Instance.ShowDirection(true);
        
        // Force is the pull distance divided by 700 and clamped to 0.55 through 1; a 350-unit pull
        // gives 0.5, which is raised to 0.55, and a 900-unit pull gives 1.
        _force = Vector3.Distance(gestureWorldPosition, position) / 700;
        _force = Mathf.Min(_force, 1);
        _force = Mathf.Max(_force, 0.55f);

        var newPos = (gestureWorldPosition - position).normalized;

        // The arrow sits 385 to 700 units from the button, according to the force.
        newPos *= (_force) * 700;

        var childPosition = position + newPos;
        // Keeps the arrow's world x between 328 and 1672.
        childPosition.x = Mathf.Min(1672, childPosition.x);
        childPosition.x = Mathf.Max(328, childPosition.x);

        var directionVector = (childPosition - position).normalized;

        // Same angle from vertical as at release, but not divided by 4.
        _angle = 90 - Vector3.Angle(Vector3.left, directionVector);

        // Aims steeper than 35 degrees either way leave the arrow in place and slide the button
        // toward the aim x instead, measured from the last accepted x.
        if (Mathf.Abs(_angle) > 35)
        {
            var delta = childPosition.x - _lastLaunchX;
            Translate(delta);
        }
        else
        {
            // Records the accepted x, which steeper aims are measured against.
            _lastLaunchX = childPosition.x;
            MonoSingleton<GUIPlayerControls>.Instance.RotateDirection(_angle);
            MonoSingleton<GUIPlayerControls>.Instance.TranslateDirection(childPosition);
        }
    }

    void FixedUpdate()
    {
        // Divides local x by 1120, so the clamped range maps to -0.5 through 0.5.
        if(_dragging)
            MonoSingleton<GameManager>.Instance.SetBallPosition((transform.localPosition.x / (HorisontalBounds * 2)));
    }
}
