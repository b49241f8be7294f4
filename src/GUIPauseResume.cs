/*
 * Toggles between pause and play: Pause becomes Play and Play becomes Pause, while any other state
 * is left unchanged.
 */
using UnityEngine;

public class GUIPauseResume : GUIMenuSet {

    public override void Initialize () {
        if (MonoSingleton<GameManager>.Instance.State == GameState.Pause)
        {
            MonoSingleton<GameManager>.Instance.State = GameState.Play;
        }
        else if (MonoSingleton<GameManager>.Instance.State == GameState.Play)
        {
            MonoSingleton<GameManager>.Instance.State = GameState.Pause;
        }
    }
}
