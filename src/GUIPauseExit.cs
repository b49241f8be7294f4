using UnityEngine;

/// <summary>
/// Pause menu action that ends the current game through GameOver.
/// </summary>
public class GUIPauseExit : GUIMenuSet {

    public override void Initialize () {
        MonoSingleton<GameManager>.Instance.GameOver();
    }
}
