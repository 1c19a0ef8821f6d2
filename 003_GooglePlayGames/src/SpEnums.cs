/*
 * Two enums numbered from 0: SpFlag for None, JustCreated and MarkedForDestruction, and SpPadStyle
 * for Transparent, Clamp and Repeat.
 */
using UnityEngine;

public enum SpFlag
{
	None = 0,
	JustCreated,
	MarkedForDestruction,
}

public enum SpPadStyle
{
	Transparent = 0,
	Clamp,
	Repeat,
}
