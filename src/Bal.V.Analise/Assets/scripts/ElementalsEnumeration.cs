/*
 * Lists elemental orb kinds; NoType and None share zero.
 */
using System;
[Serializable]
public enum ElementalsEnumeration
{
	None = 0,
	NoType = None,
	FireOrb = 1,
	IceOrb = 2,
	AirOrb = 3,
	EarthOrb = 4,
	ShadowOrb = 5,
	LightOrb = 6
}
