/*
 * Text field for the player name stored on the game manager. Touching it opens the on-screen
 * keyboard seeded with the current name, unless a keyboard is already open. While the keyboard is
 * open, Update copies its text into the name and the label each frame and stops after the keyboard
 * reports done. Enabling shows the stored name.
 */
using UnityEngine;

public class GUINameField : GUIElement
{

    public TextMesh TextMesh;

    private TouchScreenKeyboard _keyboard;

    private bool _open;

    private string _name;

    /// <summary>
    /// Writing the name updates both the game manager and the label.
    /// </summary>
    private string Name
    {
        get { return MonoSingleton<GameManager>.Instance.PlayerName;  }
        set
        {
            MonoSingleton<GameManager>.Instance.PlayerName = value;
            TextMesh.text = value;
        }
    }

    void OnEnable()
    {
        EasyTouch.On_TouchStart += OnTouchDown;
        EasyTouch.On_TouchUp += OnTouchUp;
        // Clears the open flag so that a touch can reopen the keyboard after the field is
        // re-enabled.
        _open = false;
        transform.localScale = new Vector3(1, 1);

        TextMesh.text = MonoSingleton<GameManager>.Instance.PlayerName;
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
            if (_open)
                return;

            Debug.Log("NAME TOUCH");
            transform.localScale = new Vector3(0.9f, 0.9f);
            MonoSingleton<AudioManager>.Instance.PlayTick();
            // Opens an ASCII keyboard with autocorrection, multiline, secure and alert all off.
            _keyboard = TouchScreenKeyboard.Open(Name, TouchScreenKeyboardType.ASCIICapable, false, false, false, false);
            _open = true;
        }
    }

    void OnTouchUp(Gesture gesture)
    {
        if (gesture.pickObject == gameObject)
        {
            Debug.Log("TOUCH UP");
            transform.localScale = new Vector3(1, 1);
        }
    }

    //check if keyboard is closed and set the name with keyboard.text
    void Update()
    {
        if (_open)
        {
            if (_keyboard.done)
            {
                Debug.Log(_keyboard.text);
                _open = false;
            }
            // Runs on the done frame too, so the final text is stored before polling stops.
            Name = _keyboard.text;
        }
    }
}
