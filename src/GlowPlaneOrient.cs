using UnityEngine;



public class GlowPlaneOrient : MonoBehaviour
{
	// m_Camera should be assigned explicitly from the Main Camera when cameras switch
	public Camera m_Camera;

	// Use this for initialization
	void Start ()
	{
		if (!m_Camera)
			m_Camera = Camera.main;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Orient the glow plane towards the camera
		transform.rotation = Quaternion.LookRotation(-m_Camera.transform.forward, m_Camera.transform.up);

		float dist2 = (m_Camera.transform.position - transform.position).sqrMagnitude;
		// The distance term is multiplied by zero, so alpha is always 0.
		transform.GetChild(0).renderer.material.color = new Color(0, 0, 0, dist2 * 0);
	}
}
