/*
 * Menu action that quits the application when it is activated.
 */
using UnityEngine;

public class GUIMainExit : GUIMenuSet
{
    public override void Initialize()
    {
        Application.Quit();
    }
}
