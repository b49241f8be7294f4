/*
 * Drives the ball from aiming to rolling: Translate slides it sideways before launch, Launch fires
 * one impulse and frees the rigidbody, and after OrbitalSpin sets the Spin state FixedUpdate
 * pushes it every physics step. Reset restores the pose Awake recorded and clears the launch flag,
 * so Launch works once per reset.
 */
using UnityEngine;

public class Ball : PhysicsBehaviour 
{
	public Transform Shadow;
	
	public AudioClip RollSound;
	
	private Vector3 _shadowPosition;
	
	private BallState _state = BallState.Idle;
	
	private Vector3 _startPosition;
	
	private Quaternion _startRotation;
	
	private Vector3 _force = Vector3.zero;
	
	private float _angle;
	
	private float _spinAngle = 0;
	
	private float _strength = 0;
	
	private const float LaneBound = 0.45f;
	
	private TrailRenderer _trailRenderer;

	public TrailRenderer TrailRenderer {
		get {
			if( _trailRenderer == null ) {
				_trailRenderer = GetComponent<TrailRenderer>();
			}
			return _trailRenderer; 
		}
	}

	public void Awake() {
		_startPosition = position;
		_startRotation = transform.rotation;
	}
	
	public void Reset() {
		rigidbody.isKinematic = true;

		position = _startPosition;
		transform.rotation = _startRotation;

		TrailRenderer.enabled = false;

		_state = BallState.Idle;
		_launched = false;

		_force = Vector3.zero;
		_strength = 0;
		_angle = 0;
		_spinAngle = 0;

		_rollSource.Stop();

		SetActive(true);
	}
	
	public void OnEnable() {
		rigidbody.mass = Mass;
		rigidbody.isKinematic = true;

		TrailRenderer.enabled = false;		
		_state = BallState.Idle;		
	}
	
	private enum BallState {
		Idle,
		Launch,
		Spin,
		Spinned
	}
	
    [SerializeField]
    private AudioSource _rollSource;

	private bool _launched = false;
	public bool Launched { get { return _launched; } }
	
	public void Translate( float delta ) {
		if( _launched ) {
			return;
		}
		
		// Vector3.left is (-1,0,0), so this adds delta to x; the local x is then clamped to plus
		// or minus LaneBound.
		position -= Vector3.left * delta;
		
		if( localPosition.x < -LaneBound ) {
			Vector3 toSet = localPosition;
			toSet.x = -LaneBound;
			
			localPosition = toSet;
		}
		else if( localPosition.x > LaneBound ) {
			Vector3 toSet = localPosition;
			toSet.x = LaneBound;
			
			localPosition = toSet;	
		}				
	}
	
	public void SetPosition( float x ) {
		localPosition = new Vector3( x , localPosition.y, localPosition.z ) ;
	}

	public void Launch( float forceStr , float angle ) {
		if( _launched ) {
			return;
		}
		
		_launched = true;

		// Strength is capped at 1 and also scales the spin push in FixedUpdate.
		forceStr = System.Math.Min(forceStr,1);

        _trailRenderer.enabled = true;

		_strength = forceStr;

		_state = BallState.Launch;		
		rigidbody.isKinematic = false;
		
		_force = Vector3.forward;
		// The aim angle in degrees sets sideways x and a fixed 10-degree downward tilt sets y;
		// angle 0 gives about (0, -0.17, 0.98) after normalizing.
		_force.x =  Mathf.Sin(-angle * Mathf.Deg2Rad);
		_force.y = Mathf.Sin(-10 * Mathf.Deg2Rad);
		_force.Normalize();
		
		// Heavier balls push harder: mass 7.26 gives 25 + 50 = 75, the impulse at full strength.
		float moveStr = 25 + ( (Mass/7.26f) * 50);
		rigidbody.AddForce(_force * _strength * moveStr,ForceMode.Impulse);

		// The roll sound loops only when sounds are on; the launch itself is already done by this
		// point.
		if( !AudioManager.Instance.SoundsOn ) {
			return;
		}
		
		_rollSource.clip = RollSound;
		_rollSource.loop = true;
		_rollSource.volume = 1f;
    	_rollSource.Play();
	}
			
	public void OrbitalSpin( float angle ) {
		_spinAngle = angle;
		_state = BallState.Spin;
		
		// Zeroed so nothing pushes sideways until SpinStart sets the force.
		_force = Vector3.zero;
	}
	
	public void SpinStart() {
		
		_force = Vector3.zero;
		// Only x is set, so the push is purely sideways: 30 degrees gives x = 0.5.
		_force.x =  Mathf.Sin(_spinAngle * Mathf.Deg2Rad);
		
		Debug.Log("FORCE " + _force);
	}
		
	public void FixedUpdate() {
		if( _state != BallState.Spin ) {
			return;
		}
		
   		rigidbody.AddTorque(Vector3.up * _angle * 15000 * Time.fixedDeltaTime);		
		rigidbody.AddForce(_force * 550 * _strength * Time.fixedDeltaTime);
		
	}
	
	public void Update() {
        Shadow.position = position + new Vector3(0,0.1f,0);
		
		if( (Time.frameCount % 5) == 0 ) {
			Debug.DrawLine(position,position + (_force * 0.1f),Color.green,5);
			
		}		
	}

	public void SetActive(bool value) {
		Shadow.gameObject.SetActive(value);
		base.SetActive(value);
	}


}
