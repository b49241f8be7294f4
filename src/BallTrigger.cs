/*
 * Handles the ball crossing lane colliders, with the Type field choosing which Unity callback
 * reacts. It switches the physics fixed step between three values: 0.02 normally, 0.015 once the
 * ball leaves the spin zone, and 0.005 when it reaches the mechanism. It restores 0.02 at the back
 * trigger, on enable, or through Reset.
 */
using UnityEngine;

public enum TriggerType
{
    Mechanism = 0,
    SetSpin = 1,
    BackTrigger = 2,
    Gutter = 3,
}

public class BallTrigger : ShadowBehaviour
{
    /// <summary>
    /// A smaller fixedDeltaTime runs more physics steps per second of game time, so the ball and
    /// pin contacts are resolved more finely.
    /// </summary>
    private const float ExitTimeStep = 0.015f;
    private const float HitTimeStep = 0.005f;
    private const float TimeStep = 0.02f;

    public TriggerType Type;

    /// <summary>
    /// Static, so game code can restore normal speed and step without holding a trigger instance.
    /// </summary>
    public static void Reset()
    {
        Time.timeScale = 1.0f;

        Time.fixedDeltaTime = TimeStep;
    }

    public void OnEnable()
    {
        Time.timeScale = 1.0f;
        Time.fixedDeltaTime = TimeStep;
    }

    /// <summary>
    /// Only a collider named "Ball" counts; the camera switch and the finest step (0.005) happen
    /// together as the ball nears the pins.
    /// </summary>
    private static void TriggerMechanism(Collider coll)
    {
        if (coll.name != "Ball")
        {
            return;
        }

        MonoSingleton<GameManager>.Instance.ChangeCamera();

        Time.fixedDeltaTime = HitTimeStep;
    }

    /// <summary>
    /// The ball branch does not return, so the parent check below runs for every collider, the ball
    /// included.
    /// </summary>
    private static void TriggerBack(Collider coll)
    {
        if (coll.name == "Ball")
        {
            MonoSingleton<GameManager>.Instance.State = GameState.Wait;
            coll.gameObject.SetActive(false);
            Time.timeScale = 1f;
            Time.fixedDeltaTime = TimeStep;
        }

        // A pin's collider sits on a child object, so its Pin component is looked up on the parent
        // and marked as felled before being hidden.
        Transform parent = coll.transform.parent;

        if (parent != null)
        {
            Pin pin = parent.GetComponent<Pin>();

            if (pin != null)
            {
                pin.SetFeltDown();
                pin.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only Gutter uses solid collisions; the other types react through trigger callbacks.
    /// </summary>
    public void OnCollisionEnter(Collision collision)
    {
        switch (Type)
        {
            case TriggerType.Gutter:
                {
                    if (collision.gameObject.name != "Ball")
                    {
                        return;
                    }

                    // Sets the flag only for the ball; nothing here clears it.
                    MonoSingleton<GameManager>.Instance.WasGutter = true;
                    Debug.Log("TRIGGER GUTTER");

                    break;
                }
        }
    }
    /// <summary>
    /// Mechanism and BackTrigger act on entry, while SetSpin and Gutter are ignored here.
    /// </summary>
    public void OnTriggerEnter(Collider coll)
    {
        switch (Type)
        {
            case TriggerType.Mechanism:
                {
                    TriggerMechanism(coll);

                    break;
                }

            case TriggerType.BackTrigger:
                {
                    TriggerBack(coll);

                    break;
                }
        }
    }

    /// <summary>
    /// The name check runs before the switch, so non-ball exits never reach any case.
    /// </summary>
    public void OnTriggerExit(Collider coll)
    {
        if (coll.name != "Ball")
        {
            return;
        }

        switch (Type)
        {
            case TriggerType.SetSpin:
                {
                    // The step is changed before BeginBallSpin, so the spin starts under the 0.015
                    // step.
                    Time.fixedDeltaTime = ExitTimeStep;

                    MonoSingleton<GameManager>.Instance.BeginBallSpin();

                    break;
                }
        }
    }
}
