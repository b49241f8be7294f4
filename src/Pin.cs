/*
 * Tracks whether a pin has fallen. Every tenth frame a standing pin counts as down once it tilts
 * over 30 degrees or drifts over 0.3 from where it started, and it stays down until a full Reset.
 * Reset puts it back kinematic at the start point with a fresh random yaw and the low-detail mesh.
 */
using UnityEngine;

public class Pin : PhysicsBehaviour 
{
	public int ID;

	public Transform CoM;

	private	const float MaxAngle = 30;	
	private	const float MaxDistance = 0.3f;
	
	private bool _feltDown = false;
	public bool FeltDown {
		get { return _feltDown; }
	}
	
	public GameObject HiPoly;
	public GameObject LowPoly;
	
	private bool _hitted;
	
	private Vector3 _startPosition;
	
	public void Awake () {
		
		HiPoly.SetActive(false);
		LowPoly.SetActive(true);
		
		rigidbody.isKinematic = true;
		
		_startPosition = position;
		transform.rotation = Quaternion.Euler(0,Random.Range(0,360),0);
	}
	
	private bool _isPhysicsActive = false;
	public void Reset ( bool fullReset = false ) { 
		
		HiPoly.SetActive(false);
		LowPoly.SetActive(true);
		
		rigidbody.isKinematic = true;		
		
		position = _startPosition;
		transform.rotation = Quaternion.Euler(0,Random.Range(0,360),0);

		// A full reset stands every pin up; otherwise pins already down stay hidden for the next
		// roll.
		if( fullReset ) {
			SetActive(true);
			_feltDown = false;
		}
		else {
			SetActive(!_feltDown);
		}

		_isPhysicsActive = false;
	}

	public void SwapMeshes() {
		LowPoly.SetActive(false);
		HiPoly.SetActive(true);
	}
	
	public void SetFeltDown() {
		_feltDown = true;
	}
	
	public void InitializeRigidBody() {
		_isPhysicsActive = true;
		
		rigidbody.isKinematic = false;
	}
	
	public void Update () {

		// Checks run every tenth frame, so a fall can be noticed up to nine frames late.
		if( ( Time.frameCount % 10 ) == 0  ) {
			if( !_feltDown ) {
				float currentAngle = Mathf.Abs(Vector3.Angle( transform.up,Vector3.up ) );
				
				if( currentAngle > MaxAngle ) {
					Debug.DrawRay(position,Vector3.up,Color.red);
					_feltDown = true;
					return;
				}
				
				if( Vector3.Distance( position , _startPosition ) > MaxDistance ) {
					_feltDown = true;
				}
				
				Debug.DrawRay(position,Vector3.up,Color.green);
			}
			
		}
		
		if( _isPhysicsActive ) {
			Debug.DrawRay(position,transform.up,Color.green);
		}
		else {
	   	    Debug.DrawRay(position,transform.up,Color.yellow);
		}
	}
}
