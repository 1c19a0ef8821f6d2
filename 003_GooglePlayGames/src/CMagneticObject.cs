/*
 * Declares IMagneticListener with a single attraction callback, and ProjShape naming
 * CIRCLE_COLLIDER (0) and BOX (1).
 */
using UnityEngine;

interface IMagneticListener
{
	void IOnAttracted();
}

public enum ProjShape
{
	CIRCLE_COLLIDER = 0,
	BOX,
}
