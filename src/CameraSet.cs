/*
 * Switches between a main camera and several action cameras, turning each Camera and its
 * GameObject on or off together. ChangeCamera hides all of them and shows one action camera at
 * random. Reset also hides the main camera, so SetMainCamera is needed to show it again. Ball and
 * Launch pass through to the main camera's controller.
 */
using UnityEngine;

public class CameraSet : ShadowBehaviour
{
	[SerializeField] private Camera[] _actionCameras;
    [SerializeField] private Camera _mainCamera;

    private CameraController _cameraController;

    public Transform Ball
    {
        set { _cameraController.Ball = value; }
    }

    public void OnEnable()
    {
        _cameraController = _mainCamera.GetComponent<CameraController>();
    }

    public void DisableAll()
	{
	    foreach (var cam in _actionCameras)
	    {
	        cam.enabled = false;
            cam.gameObject.SetActive(false);
	    }

        _mainCamera.enabled = false;
        _mainCamera.gameObject.SetActive(false);
	}

    private void EnableCamera(int index)
    {
        _actionCameras[index].enabled = true;
        _actionCameras[index].gameObject.SetActive(true);
    }

    public void ChangeCamera()
    {
        DisableAll();
        // Integer Random.Range excludes the upper bound, so any index from 0 to Length minus 1 can
        // come up, including the camera already shown.
        int camindex = Random.Range(0, _actionCameras.Length);
        EnableCamera(camindex);
    }

    public void SetMainCamera()
    {
        _mainCamera.enabled = true;
        _mainCamera.gameObject.SetActive(true);
    }

    public void Reset()
    {
        _cameraController.Reset();
        DisableAll();
    }

    public void Launch()
    {
        _cameraController.Launch();
    }
}
