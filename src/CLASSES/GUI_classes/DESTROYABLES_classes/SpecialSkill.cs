/*
 * Runs an automatic area attack for a summoned unit, for use only while the tower level is active.
 * Update accumulates two timers. Once the cooldown has passed, it polls about twice a second. On
 * each poll it reads the attack state, direction, orientation and position from the SummonMonster
 * component on the same GameObject. It then damages nearby monsters that MonsterPosition lists for
 * that orientation and position. A hit spawns a directional effect and restarts the cooldown;
 * without a hit, polling continues every half second.
 */
using UnityEngine;
using System;

//MAIN SCRIPT USED
[System.Serializable]
public class SpecialSkill : MonoBehaviour
{
	//VARIABLES used by this
	//objects
	public int			Attack;
	public float		AttackRadius;
	/// <summary>
	/// Seconds after the last spawned effect before polling starts; the timer is reset only when a
	/// monster is actually hit.
	/// </summary>
	public float		AttackCooldown;
	//effects
	public GameObject	AttackEffects;

	//stun time
	public float		StunTime;
	//max number of monsters that can be attacked
	public int			MaxMonstersToAttack;


	//internals
	private string		_attackDirection;
	private bool		_canAttack;

	private int			_attackCounter;

	/// <summary>
	/// Time since the last effect was spawned, compared against AttackCooldown.
	/// </summary>
	private float		_attackTimer;
	/// <summary>
	/// Throttle timer, so that once off cooldown the SummonMonster queries run at most about every
	/// 0.5 s rather than every frame.
	/// </summary>
	private float		_attackChecker;

	private string		_orientation;
	private int			_position;

	//functions
	public void UseAttackAutomatically()
	{
		// Zeroing the checker first means the next poll waits another half second whether or not
		// this one attacks.
		if (_attackChecker > 0.5f)
		{
			_attackChecker = 0;
		
			CheckIfCanAttack();
			if (_canAttack)
			{
				GetAttackDirection();		//se obtiene desde el objetivo
				UpdateLocation();
				AttackCloseMonsters();
			}
		}
	}

	public void CheckIfCanAttack()
	{
		_canAttack = ((SummonMonster)
						this.gameObject.GetComponent(typeof(SummonMonster))).CheckIfAttacking();
	}

	public void GetAttackDirection()
	{
		_attackDirection = ((SummonMonster)
							this.gameObject.GetComponent(typeof(SummonMonster))).GetAttackDirection();
	}

	//position used to the monsters
	public void UpdateLocation()
	{
		_orientation = ((SummonMonster)this.gameObject.GetComponent(typeof(SummonMonster))).GetOrientation();
		_position = ((SummonMonster)this.gameObject.GetComponent(typeof(SummonMonster))).GetPosition();
	}

	public void AttackCloseMonsters()
	{
		// A null orientation or position 0 is treated as having no location, so nothing is
		// attacked. If the current position lists no monsters, positions 1 and 2 also try the next
		// position up; 3 and above do not.
		if (_orientation != null && _position != 0)
		{
			//**only attack if monster is just in front
			UnityScript.Lang.Array theArray = MonsterPosition.getMonstersFrom (_orientation,_position);
			
			//se toma en cuenta las opci√≥nes de los cuadrantes
			if (theArray.length == 0 && _position < 3)
			theArray = MonsterPosition.getMonstersFrom (_orientation,_position + 1);
			
			
			bool monsterAttacked = false;
			
			if (theArray.length > 0)
			{
				//define the numberof monsters to attack
				int intNumberToAttack;
				// Zero means no limit; otherwise the smaller of the limit and the list size is
				// used, e.g. limit 2 with 5 monsters gives 2, limit 0 gives 5, limit 7 gives 5.
				if (MaxMonstersToAttack == 0 || MaxMonstersToAttack > theArray.length)
					intNumberToAttack = theArray.length;
				else intNumberToAttack = MaxMonstersToAttack;
				
				// Only the first N list entries are examined. An entry that is null or out of
				// range still uses up one of the N slots.
				for (int i = 0; i < intNumberToAttack; i++)
				{
					//build the monster
					GameObject attackedMonster = theArray[i] as GameObject;
					if (attackedMonster != null)
					{
						//get the distance between the dragon and the current monster
						float theDistance = 
							Vector3.Distance(this.transform.position,attackedMonster.transform.position);
						// Strictly inside the radius; a monster exactly at AttackRadius is not
						// hit.
						if (theDistance < AttackRadius)
						{
							//tipo de enemigos
							if ((bool)attackedMonster.GetComponent(typeof(monsterControl)))
							{
					//stop the monsters
							((monsterControl)attackedMonster.GetComponent(typeof(monsterControl))).setDamage((float)Attack);
							((monsterControl)attackedMonster.GetComponent(typeof(monsterControl))).MakeStunned(StunTime);
								// Only monsterControl targets are stunned as well; the other three
								// types below only take damage.
								monsterAttacked = true;
							}
							//special monsters
							else if ((bool)attackedMonster.GetComponent(typeof(PumpkingControl)))
							{
								((PumpkingControl)attackedMonster.GetComponent 
						 				(typeof(PumpkingControl))).SetDamage ((float)Attack);
								monsterAttacked = true;
							}
							else if ((bool)attackedMonster.GetComponent(typeof(GrayOgreControl)))
							{
								((GrayOgreControl)attackedMonster.GetComponent 
						 				(typeof(GrayOgreControl))).SetDamage ((float)Attack);
								monsterAttacked = true;
							}
							else if ((bool)attackedMonster.GetComponent(typeof(SandGolemControl)))
							{
								((SandGolemControl)attackedMonster.GetComponent 
						 				(typeof(SandGolemControl))).SetDamage ((float)Attack);
								monsterAttacked = true;
							}
						}
					}
				}
				
				//animation
				if (monsterAttacked) 
				{
					// Because the effect also resets _attackTimer, a poll that hits nothing leaves
					// the cooldown expired.
					AttackToDirection();
				}
			}
		}
	}
	
	public void AttackToDirection()
	{
		// This local shadows the int field Attack inside this method. For a direction string not
		// matched below, the effect stays at this object's position and rotation.
		GameObject Attack = (GameObject)Instantiate(AttackEffects,this.transform.position,
		                                            this.transform.rotation);

		//attack to this position
		if (_attackDirection == "N")
		{
			Attack.transform.position += new Vector3(0, -2, 0);
			Attack.transform.eulerAngles = new Vector3(70,180,0);
		}
		else if (_attackDirection == "NE")
		{
			// Diagonals move 1.4 on each axis, about 1.98 in total, close to the 2 units used for
			// straight directions.
			Attack.transform.position += new Vector3(0, -1.4f, 0);
			Attack.transform.position += new Vector3(-1.4f, 0, 0);
			Attack.transform.eulerAngles = new Vector3(55,250,75);
		}
		else if (_attackDirection == "E")
		{
			Attack.transform.position += new Vector3(-2, 0, 0);
			Attack.transform.eulerAngles = new Vector3(0,265,90);
		}
		else if (_attackDirection == "SE")
		{
			Attack.transform.position += new Vector3(0, 1.4f, 0);
			Attack.transform.position += new Vector3(-1.4f, 0, 0);
			Attack.transform.eulerAngles = new Vector3(305,265,95);
		}
		else if (_attackDirection == "S")
		{
			Attack.transform.position += new Vector3(0, 2, 0);
			Attack.transform.eulerAngles = new Vector3(275,180,180);
		}
		else if (_attackDirection == "SW")
		{
			Attack.transform.position += new Vector3(0, 1.4f, 0);
			Attack.transform.position += new Vector3(1.4f, 0, 0);
			Attack.transform.eulerAngles = new Vector3(310,105,255);
		}
		else if (_attackDirection == "W")
		{
			Attack.transform.position += new Vector3(2, 0, 0);
			Attack.transform.eulerAngles = new Vector3(0,100,270);
		}
		else if (_attackDirection == "NW")
		{
			Attack.transform.position += new Vector3(0, -1.4f, 0);
			Attack.transform.position += new Vector3(1.4f, 0, 0);
			Attack.transform.eulerAngles = new Vector3(55,130,325);
		}

		//reset attack timer
		//for next time
		_attackTimer = 0;
	}
	
	//standard functions
	public void Start()
	{
		
	}

	public void Update()
	{
		//Stop the level.
		if (GUIControl.currentState != StateControl.TowerLevel) return;


		_attackTimer += Time.deltaTime;
		_attackChecker += Time.deltaTime;
		
		// After the cooldown expires this runs every frame, but UseAttackAutomatically acts only
		// when the half-second checker allows it.
		if (_attackTimer > AttackCooldown) UseAttackAutomatically();
	}
}
