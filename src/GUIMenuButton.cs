/*
 * Touchable button that swaps menus: a release on it hides every menu set through the manager,
 * then activates its target set and runs that set's Initialize. When IsBack is set, the Escape key
 * does the same and also plays a tick. A press scales the button to 0.9 and plays a tick, and a
 * release on it restores full scale.
 */
using UnityEngine;

public class GUIMenuButton : GUIElement {

    [SerializeField] private GUIMenuSet _actionMenu;
    public bool IsBack;

    void OnEnable()
    {
        EasyTouch.On_TouchStart += OnTouchDown;
        EasyTouch.On_TouchUp += OnTouchUp;

        // Clears any leftover pressed scale, because a release off the button never restores it.
        transform.localScale = new Vector3(1, 1);
    }

    public void Update()
    {
        if (IsBack)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (_actionMenu != null)
                {
                    // Hiding every set first leaves the target as the only set made visible here.
                    MonoSingleton<GUIMenuManager>.Instance.DisableAll();
                    MonoSingleton<AudioManager>.Instance.PlayTick();
                    _actionMenu.SetActive(true);
                    _actionMenu.Initialize();
                }
            }
        }
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= OnTouchDown;
        EasyTouch.On_TouchUp -= OnTouchUp;
    }


    void OnTouchDown(Gesture gesture)
	{

        if (gesture.pickObject == gameObject)
        {
            transform.localScale = new Vector3(0.9f, 0.9f);
            MonoSingleton<AudioManager>.Instance.PlayTick();
        }
	}

    void OnTouchUp(Gesture gesture)
    {

        if (gesture.pickObject == gameObject)
        {
            transform.localScale = new Vector3(1, 1);
            if (_actionMenu != null)
            {
                MonoSingleton<GUIMenuManager>.Instance.DisableAll();
                _actionMenu.SetActive(true);
                _actionMenu.Initialize();
            }
        }
    }
}
