/*
 * Switches the view between the menu camera, the ball-select camera and one of several CameraSets,
 * and each switch first calls DisableAll so that only the chosen view is turned on. Activate picks
 * the current set, and ChangeCamera, Reset and ActiveSet all rely on it, so one of them called
 * before any Activate finds _activeSet null.
 */
using UnityEngine;

public class CameraManager : MonoSingleton<CameraManager> {
	
	public Camera MenuCamera;
	public Camera BallSelectCamera;
	
	[SerializeField]
	private CameraSet[] _cameraSets;

	private CameraSet _activeSet;

	private Camera _activeCamera;
	
	public CameraSet ActiveSet {
		get {
			return _activeSet;
		}
	}

	public override void Initialize() {
		DisableAll();
	}
	
	public void ChangeCamera() {
		DisableAll();
		_activeSet.ChangeCamera();
	}

	public void Activate(int index) {

		DisableAll();

		_activeSet = _cameraSets[index];
		_activeSet.SetMainCamera();
		// Storing the set's camera lets SetMenuCamera and SetBallSelectCamera see that they are
		// not the active view yet.
		_activeCamera = _cameraSets[index].camera;

	}
	
	private void DisableAll() {
		foreach(CameraSet set in _cameraSets) {
			set.DisableAll();
		}

		BallSelectCamera.enabled = false;
		BallSelectCamera.gameObject.SetActive(false);
		
		MenuCamera.enabled = false;
		MenuCamera.gameObject.SetActive(false);
	}

	public void SetMenuCamera() {

		// Returns early when the menu camera is already showing, so the other cameras are not
		// disabled again.
		if(_activeCamera == MenuCamera) {
			return;
		}

		DisableAll();
		MenuCamera.enabled = true;
		MenuCamera.gameObject.SetActive(true);
		_activeCamera = MenuCamera;

	}

	public void SetBallSelectCamera() {

		Debug.Log("BALL SELECT CAMERA");
		
		if(_activeCamera == BallSelectCamera) {
			return;
		}
		
		DisableAll();
		BallSelectCamera.enabled = true;
		BallSelectCamera.gameObject.SetActive(true);
		_activeCamera = BallSelectCamera;
		
	}

	public void Reset() {
		DisableAll();
		_activeSet.Reset();
	}

}
