/*
 * Holds a defense's gold price and cooldown as serializable data.
 */
using System;
using UnityEngine;

[Serializable]
public class DefensesCostContents
{
	public int GoldCost;
	public float Cooldown;
}
