/*
 * Selects one of three rotation axes, X, Y or Z.
 */
using System;
[Serializable]
public enum AnimationStyle
{
	RotateX = 0,
	RotateY = 1,
	RotateZ = 2
}
