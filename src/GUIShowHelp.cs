/*
 * Shows the help GUI and plays its animation from the inspector references.
 */
using UnityEngine;

public class GUIShowHelp : GUIMenuSet {

    public GameObject HelpGUI;
    public Animation HelpAnimation;
    
    public override void Initialize () {
        HelpGUI.SetActive(true);
        HelpAnimation.Play();
    }
}
