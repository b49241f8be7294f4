/*
 * Moves the camera after the ball once launched: z eases toward the ball plus the offset taken
 * when Ball is first set, y sinks slowly to a floor, and reaching the z limit stops it. Awake
 * records the start position, which Reset and OnDisable restore.
 */
using UnityEngine;



public class CameraController : ShadowBehaviour
{
    private Transform _ball;
    private bool _idle;
    private Vector3 _distance;
    private Vector3 _startPosition;
    private bool _activated;

    public float Damping = 10;

    public Transform Ball
    {
        set
        {
            // Only the first assignment counts, so the offset is measured once and later
            // assignments are ignored.
            if (_ball != null)
            {
                return;
            }

            _ball = value;

            _distance = position - _ball.position;
        }
    }

    public void Awake()
    {
        if (_activated)
        {
            return;
        }

        _idle = true;
        _startPosition = position;
        _activated = true;
    }

    public void OnDisable()
    {
        Reset();
    }

	public void Reset()
	{
	    _idle = true;
        position = _startPosition;
	}

    public void Launch()
    {
        _idle = false;
    }

    public void FixedUpdate()
    {
        if (_idle)
        {
            return;
        }

        var target = _ball.position + _distance;

        // With Damping 10 and a 0.02 step, t is 0.2, so the new z is 0.8 of the target plus 0.2 of
        // the current z.
        var newZ = Mathf.Lerp(target.z, position.z, Damping * Time.fixedDeltaTime);

        var newY = position.y - Time.fixedDeltaTime * 0.25f;
        if (newY < 0.36f)
        {
            newY = 0.36f;
        }

        if (newZ > -7.15f)
        {
            newZ = -7.15f;
            _idle = true;
        }

        position = new Vector3(position.x, newY, newZ);
    }
}
