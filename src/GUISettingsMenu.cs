/*
 * On each enable shows exactly one object of each on/off pair, for music and for sound, to match
 * the current AudioManager flags.
 */
using UnityEngine;

public class GUISettingsMenu : GUIMenuSet {

	public GameObject MusicOnGameObject;
	public GameObject MusicOffGameObject;
	public GameObject SoundOnGameObject;
	public GameObject SoundOffGameObject;

	public void OnEnable () {
		MusicOnGameObject.SetActive(AudioManager.Instance.MusicOn);
		MusicOffGameObject.SetActive(!AudioManager.Instance.MusicOn);

		SoundOnGameObject.SetActive(AudioManager.Instance.SoundsOn);
		SoundOffGameObject.SetActive(!AudioManager.Instance.SoundsOn);
	}
}
