/*
 * Names the easing curves, from an instant step to quintic.
 */
using UnityEngine;

public enum EasingType
{
    Step,
    Linear,
    Sine,
    Quadratic,
    Cubic,
    Quartic,
    Quintic
}
