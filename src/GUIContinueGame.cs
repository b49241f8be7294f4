/*
 * Menu action that calls the game manager's Break when it is activated.
 */
using UnityEngine;

public class GUIContinueGame : GUIMenuSet {

    public override void Initialize () {
        MonoSingleton<GameManager>.Instance.Break();
    }
}
