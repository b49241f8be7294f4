/*
 * Labels for the result of a frame.
 */
using UnityEngine;

public enum TitleType
{
    Strike = 0,
    Spare = 1,
    Gutter = 2,
    Open = 3,
}
