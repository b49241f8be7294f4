/*
 * Phases of game flow; BallTrigger sets Wait when the ball reaches the back.
 */
using UnityEngine;

public enum GameState
{
    MainMenu = 0,
    BallSelect = 1,
    Wait = 2,
    Play = 3,
    Spin = 4,
    Pause = 5,
}
