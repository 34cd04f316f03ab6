/*
 * Lists defense and spell kinds; NoType and None share zero.
 */
using System;
[Serializable]
public enum DefensesEnumeration
{
	None = 0,
	NoType = None,
	WallDefense = 1,
	ThornDefense = 2,
	BloodyThornDefense = 3,
	FireSpell = 4,
	IceSpell = 5,
	LightningSpell = 6,
	CharmSpell = 7
}
