/*
 * Lists weapon orb kinds; NoType and None share zero.
 */
using System;
[Serializable]
public enum WeaponsEnumeration
{
	None = 0,
	NoType = None,
	ArrowOrb = 1,
	MageOrb = 2,
	SpearOrb = 3,
	AxeOrb = 4,
	BallistaOrb = 5,
	CatapultOrb = 6
}
