/*
 * Pause menu that, each time it is enabled, shows the on or off indicator for music and for sounds
 * to match the audio manager's current settings.
 */
using UnityEngine;

public class GUIPauseMenu : GUIMenuSet
{
    public GameObject MusicOnGameObject;
    public GameObject MusicOffGameObject;
    public GameObject SoundOnGameObject;
    public GameObject SoundOffGameObject;
    
    public void OnEnable()
    {
        MusicOnGameObject.SetActive(MonoSingleton<AudioManager>.Instance.MusicOn);
        MusicOffGameObject.SetActive(!MonoSingleton<AudioManager>.Instance.MusicOn);

        SoundOnGameObject.SetActive(MonoSingleton<AudioManager>.Instance.SoundsOn);
        SoundOffGameObject.SetActive(!MonoSingleton<AudioManager>.Instance.SoundsOn);
    }

}
