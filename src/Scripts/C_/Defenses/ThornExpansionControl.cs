/*
 * Serializable per-level thorn stats: damage mode, damage, attack interval.
 */
using System;

[Serializable]
public class ThornContents
{
	public bool IsPercentageDamage;
	public float AttackDamage;
	public float AttackEverySeconds;
	public ThornContents()
	{
	}
}
