/*
 * Tracks the pins of one lane through a per-pin standing flag and a standing count. Both are
 * recomputed from each pin's FeltDown every fifth frame in Update and right away in Reset. Start
 * sizes the flag array and fully resets and hides every pin, so Reset and Update depend on Start
 * having run.
 */
using UnityEngine;

public class PinManager : ShadowBehaviour
{
    public Pin[] Pins;
    /// <summary>
    /// Starts at 10 until the first recount replaces it with Pins.Length minus fallen pins.
    /// </summary>
    private int _activePins = 10;

    public int ActivePins
    {
        get
        {
            return _activePins;
        }
    }

    private bool[] _pinIsActive;

    public bool[] PinIsActive
    {
        get
        {
            return _pinIsActive;
        }
    }

    public void Start()
    {
        _pinIsActive = new bool[Pins.Length];
        Deactivate();
    }

    public void Update()
    {
        if (Time.frameCount % 5 == 0)
        {
            // Counts down from the total; e.g. 10 pins with 3 down gives 7.
            _activePins = Pins.Length;
            for (int i = 0; i < Pins.Length; i++)
            {
                bool isActive = !Pins[i].FeltDown;
                _pinIsActive[i] = isActive;
                if (!isActive)
                {
                    _activePins--;
                }
            }
        }
    }

    public void Reset(bool full = false)
    {
        _activePins = Pins.Length;
        for (int i = 0; i < Pins.Length; i++ )
        {
            Pins[i].Reset(full);
            bool isActive = !Pins[i].FeltDown;
            _pinIsActive[i] = isActive;
            if (!isActive)
            {
                _activePins--;
            }
        }
    }

    public void SwapPinMeshes()
    {
        foreach (var pin in Pins)
        {
            pin.SwapMeshes();
        }
    }

    public void Activate()
    {
        foreach (var pin in Pins)
        {
            pin.SetActive(true);
        }
    }

    /// <summary>
    /// Each pin is fully reset before it is hidden, so it reappears standing when activated.
    /// </summary>
    public void Deactivate()
    {
        foreach (var pin in Pins)
        {
            pin.Reset(true);
            pin.SetActive(false);
        }
    }

    public void Launch()
    {
        foreach (var pin in Pins)
        {
            pin.InitializeRigidBody();
        }
    }
}
