/*
 * Shows the intro GUI elements one after another as a frame animation, then loads scene 1.
 */
using UnityEngine;
using System.Collections;

public class SplashLoader : ShadowBehaviour
{
    [SerializeField]
    private GUIElement[] _intro;

    [SerializeField]
    private float _speed = 0.15f;

    public void OnEnable()
    {
        // Everything starts hidden, so only the coroutine reveals frames.
        foreach (GUIElement o in _intro)
        {
            o.SetActive(false);
        }
    }

    /// <summary>
    /// Each frame is shown for _speed while the previous one is hidden, and the last stays up. For
    /// example, four frames at 0.15 give 0.35 + 0.6 + 1.55 = 2.5 seconds before the load.
    /// </summary>
    IEnumerator WaitAndLoad()
    {
        yield return new WaitForSeconds(0.35f);

        for (int i = 0; i < _intro.Length; i++)
        {
            _intro[i].SetActive(true);
            if (i > 0)
            {
                _intro[i - 1].SetActive(false);
            }
            yield return new WaitForSeconds(_speed);
        }

        yield return new WaitForSeconds(1.55f);

        Application.LoadLevel(1);
    }

	public void Start ()
	{
        StartCoroutine(WaitAndLoad());
	}
}
