/*
 * Starts the game with the chosen ball material, then refreshes the shown menu sets.
 */
using UnityEngine;

public class ConfirmBall : GUIMenuSet {

    public override void Initialize () {
        MonoSingleton<GUIBallSelect>.Instance.StartGame();

        MonoSingleton<GUIMenuManager>.Instance.UpdateManager();
    }
}
