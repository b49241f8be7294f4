/*
 * Base button holding a start position set in the inspector and a swipe offset, with an
 * overridable Reset that does nothing by default.
 */
using UnityEngine;

public class GUIButton : GUIElement {
    [SerializeField]
    protected Vector3 StartPosition;

    protected Vector3 SwipeDelta;

    public virtual void Reset()
    {
        
    }
}
