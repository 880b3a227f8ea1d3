/*
 * Declares three small enums whose signed values put Reverse and DisableAfterReverse at -1 and the
 * forward cases at 1.
 */
using UnityEngine;

namespace AnimationOrTween
{
public enum Direction
{
	Reverse = -1,
	Toggle = 0,
	Forward = 1,
}

public enum EnableCondition
{
	DoNothing = 0,
	EnableThenPlay = 1,
}

public enum DisableCondition
{
	DisableAfterReverse = -1,
	DoNotDisable = 0,
	DisableAfterForward = 1,
}
}
