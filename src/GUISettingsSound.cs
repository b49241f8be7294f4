/*
 * Flips the sound setting, then activates the menu set given in ActionMenu.
 */
using UnityEngine;

public class GUISettingsSound : GUIMenuSet
{
    public GUIMenuSet ActionMenu;

    public override void Initialize()
    {
        MonoSingleton<AudioManager>.Instance.SoundsOn = !MonoSingleton<AudioManager>.Instance.SoundsOn;
        ActionMenu.SetActive(true);
    }
}
