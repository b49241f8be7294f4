/*
 * Starts a game against the AI at a level chosen by the difficulty.
 */
using UnityEngine;

public class GUIMenuPlayAI : GUIMenuSet
{

    [SerializeField] private int _difficulty;

    private readonly float[] _difficultyLevel = {0.75f, 0.35f, 0.01f};

    public override void Initialize()
    {
        // The difficulty is 1-based, so 2 selects 0.35.
        MonoSingleton<GameManager>.Instance.NewGameAI(_difficultyLevel[_difficulty-1]);
    }
}
