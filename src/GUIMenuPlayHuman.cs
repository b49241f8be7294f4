/*
 * Starts a human game sized by the inspector count: a count above one goes to the multiplayer
 * start with that count, and a count of one or less starts a solo game.
 */
using UnityEngine;

public class GUIMenuPlayHuman : GUIMenuSet
{
    [SerializeField] private int _count;

    public override void Initialize()
    {
        if(_count > 2) { 
            MonoSingleton<GameManager>.Instance.NewGameMulti(_count);
        }
        else if (_count > 1)
        {
            MonoSingleton<GameManager>.Instance.NewGameMulti(_count);
        }
        else
        {
            MonoSingleton<GameManager>.Instance.NewGameSolo();
        }
    }
}
