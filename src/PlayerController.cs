/*
 * Defines two orientation enums, each choosing between an upright and a horizontal value.
 */
using UnityEngine;

public enum CounterHeadState
{
    Vertical,
    Horizontal
}

public enum FootState
{
    Normal,
    Horizontal
}
