/*
 * Represents one lane as a pin set, a ball spawn point and a mechanism object. Pin queries and
 * commands go to PinManager, while launch state and ball resets go through GameManager's active
 * ball, so resetting any lane also resets that ball. Deactivate hides the pins and shows the
 * mechanism, and MakeMain hides it.
 */
using UnityEngine;

public class LaneManager : ShadowBehaviour
{
    [SerializeField]
    private PinManager _pinManager;
    [SerializeField]
    private Transform _ballPosition;
    [SerializeField]
    private GameObject _mechanism;

    public Vector3 BallPosition
    {
        get
        {
            return _ballPosition.position;
        }
    }

    /// <summary>
    /// Returns the local x of the first standing pin in array order, or 0 when none stand; the
    /// flags refresh only every fifth frame in PinManager.
    /// </summary>
    public float PinPosition()
    {
        for(int i = 0; i < PinIsActive.Length; i++)
        {
            if(PinIsActive[i])
            {
                return _pinManager.Pins[i].localPosition.x;
            }
        }
        return 0f;
    }

    public bool Launched
    {
        get
        {
            return MonoSingleton<GameManager>.Instance.ActiveBall.Launched;
        }
    }
    public int ActivePinsCount
    {
        get
        {
            return _pinManager.ActivePins;
        }
    }

    public bool[] PinIsActive
    {
        get
        {
            return _pinManager.PinIsActive;
        }
    }

    public void Activate()
    {
        _pinManager.Activate();
    }

    public void MakeMain()
    {
        _mechanism.SetActive(false);
    }

    public void Reset(bool full = false)
    {
        _pinManager.Reset(full);
        MonoSingleton<GameManager>.Instance.ActiveBall.Reset();
    }

    public void SwapPinsMeshes()
    {
        _pinManager.SwapPinMeshes();
    }

    public void Deactivate()
    {
        _pinManager.Deactivate();
        _mechanism.SetActive(true);
    }

    /// <summary>
    /// Pins get their rigidbodies set up only if the ball is not yet launched; otherwise the call
    /// does nothing.
    /// </summary>
    public void Launch()
    {
        if(Launched)
        {
            return;
        }
        _pinManager.Launch();
    }
}
