/*
 * A touchable ball on the selection screen: pressing it plays a tick and shrinks it, and releasing
 * on it reports it to the ball selector and restores its scale.
 */
using UnityEngine;

public class GUIBall : GUIElement {

    void OnEnable()
    {
        EasyTouch.On_TouchStart += OnTouchDown;
        EasyTouch.On_TouchUp += OnTouchUp;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= OnTouchDown;
        EasyTouch.On_TouchUp -= OnTouchUp;
    }

    private void OnTouchDown(Gesture gesture)
    {
        if (gesture.pickObject == gameObject)
        {
            MonoSingleton<AudioManager>.Instance.PlayTick();
            
            // A scale of 900 against the resting 1000 gives the pressed look; only a release on
            // this same object restores it.
            transform.localScale = new Vector3(900, 900, 900);
        }
    }

    private void OnTouchUp(Gesture gesture)
    {
        if (gesture.pickObject == gameObject)
        {
            MonoSingleton<GUIBallSelect>.Instance.SelectBall(this);
            transform.localScale = new Vector3(1000, 1000, 1000);
        }
    }

}
