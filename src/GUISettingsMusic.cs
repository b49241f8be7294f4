/*
 * Flips the music setting, then activates the menu set given in ActionMenu.
 */
using UnityEngine;

public class GUISettingsMusic : GUIMenuSet
{
    public GUIMenuSet ActionMenu;
    
	public override void Initialize ()
	{
	    MonoSingleton<AudioManager>.Instance.MusicOn = !MonoSingleton<AudioManager>.Instance.MusicOn;
        ActionMenu.SetActive(true);
	}
}
