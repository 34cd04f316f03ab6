/*
 * Tracks hit points for a unit or castle: setDamage lowers them and reports survival, while a
 * castle reaching zero starts a scene reload that Update fires after timeToRestart seconds.
 */
using System;
using UnityEngine;
[Serializable]
public class healthControl : MonoBehaviour
{
	public string castleTag;
	public float healthPoints;
	public bool isCastle;
	public float timeToRestart;
	private float startTime;
	private bool toRestart;
	public healthControl()
	{
		castleTag = "castle";
		timeToRestart = (float)5;
	}
	public virtual void setHP(float newHP)
	{
		healthPoints = newHP;
	}
	public virtual bool setDamage(float damageValue)
	{
		healthPoints -= damageValue;
		// A castle at zero still returns true, and toRestart lets only its first lethal hit set
		// the start time; for example, 5 HP minus 7 starts the countdown.
		if (healthPoints <= 0 && isCastle && !toRestart)
		{
			startTime = Time.time;
			toRestart = true;
		}
		else
		{
			if (healthPoints <= 0)
			{
				// False reports a dead non-castle; removing it is left to setKill.
				return false;
			}
		}
		return true;
	}
	public virtual void setKill()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
	public virtual void Start()
	{
		if (base.transform.tag == castleTag)
		{
			isCastle = true;
		}
		else
		{
			isCastle = false;
		}
	}
	public virtual void Update()
	{
		if (toRestart)
		{
			if (Time.time - startTime > timeToRestart)
			{
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}
}
