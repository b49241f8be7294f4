/*
 * Singleton holding the two launch pieces: the position element the player drags and the direction
 * arrow. The launch button calls it to show, hide, rotate and move the arrow. Reset forwards to
 * the position element's GUIButton Reset when that element has one.
 */
using UnityEngine;

public class GUIPlayerControls : MonoSingleton<GUIPlayerControls> {

    [SerializeField]
    private GUIElement _positionElement;
    [SerializeField]
    private GUIElement _directionElement;

    public GUIElement DirectionElement
    {
        get { return _directionElement; }
    }

    public float GetAngle
    {
        get
        {
            // Measures the angle between the two world positions taken as vectors from the origin,
            // not the arrow's angle around the button.
            return Vector3.Angle(_positionElement.transform.position, _directionElement.transform.position);
        }
    }



    public void Reset()
    {

        var guiButton = _positionElement.GetComponent<GUIButton>();

        if (guiButton != null)
        {
            guiButton.Reset();
        }


    }

    public void Show(bool value)
    {
        _positionElement.SetActive(value);
        // Hides the arrow for either value.
        _directionElement.SetActive(false);
    }

    public void ShowPosition(bool value)
    {
        _positionElement.SetActive(value);
    }

    public void ShowDirection(bool value)
    {
        _directionElement.SetActive(value);
    }

    public void ResetDirection()
    {
        _directionElement.SetActive(false);
        // Puts the arrow back on its parent's origin.
        _directionElement.transform.localPosition = Vector3.zero;
    }

    public void TranslateDirection(Vector3 newPos)
    {
        var pos = _directionElement.position;
        // Eases x and y toward the target by deltaTime * 10 each call, about a sixth of the gap at
        // 60 fps, while z jumps straight to the target.
        newPos.x = Mathf.Lerp(pos.x, newPos.x, Time.deltaTime * 10);
        newPos.y = Mathf.Lerp(pos.y, newPos.y, Time.deltaTime * 10);

        _directionElement.position = newPos;
    }

    public void RotateDirection(float angle)
    {
        // Sets the arrow's absolute rotation around z.
        _directionElement.transform.rotation = Quaternion.Euler(0, 0, angle);
    }
}
