/*
 * A ground defense that claims a lane slot, slides its thorns into place, damages the non-flying
 * monsters in its lane on a fixed interval, and sinks away after being killed. Start claims a
 * quadrant through UsedDefenses and registers with ThornsInLevel, both using Position - 1; if the
 * claim fails, the object destroys itself. Update drives everything else: the entry slide while
 * _firstMove is set, timed attacks while alive, and DeadAnimation each frame once MakeDie has set
 * _isDead. Start reads _orientation, so SetOrientation has to run before it.
 */
using UnityEngine;
using System;

[Serializable]
public class ThornsOfNature : MonoBehaviour
{
	public bool IsPercentageDamage;
	public GameObject AnimatedThorns;
	public int Position;
	public float AttackDamage;
	public float AttackEverySeconds;
	public GameObject[] ToAnimate;
	public GameObject[] DirtParticles;
	/// <summary>
	/// Filled in MakeDie and written back every frame in DeadAnimation, so the dirt stays where
	/// death began while the object sinks.
	/// </summary>
	private Vector3[] DirtParticlesPosition;
	private string _orientation;
	private float _timer;
	private float _sinceLastAttack;
	private bool _firstMove;
	private MonsterPosition monsterPosition;
	private UsedDefenses _usedDefenses;
	private bool _firstPlayDone;
	private SoundControl _soundControl;
	/// <summary>
	/// Set in Start only when IsPercentageDamage is on, as AttackDamage / 100; for example,
	/// AttackDamage 10 gives 0.1.
	/// </summary>
	private float _realPercentageDamage;
	private bool _isDead;
	private float _animationTimer;
	public ThornsOfNature()
	{
		// Makes the first Update frames run MoveToFront and play the entry sound.
		_firstMove = true;
	}
	public virtual void MakeDie()
	{
		_isDead = true;
		// The array is only allocated here, and DeadAnimation reads it. That is fine because
		// _isDead is also only set here.
		DirtParticlesPosition = new Vector3[DirtParticles.Length];
		for (var particleCounter = 0; particleCounter < DirtParticles.Length; particleCounter++)
		{
			if (DirtParticles[particleCounter] != null)
			{
				// Turning an already active particle object off and back on restarts it instead of
				// leaving it mid-play.
				if (DirtParticles[particleCounter].activeInHierarchy)
				{
					DirtParticles[particleCounter].SetActive(false);
				}
				DirtParticles[particleCounter].SetActive(true);
				DirtParticlesPosition[particleCounter] = DirtParticles[particleCounter].transform.position;
			}
		}
		_soundControl.PlaySound(0);
		// Stops the entry slide if the defense dies before its thorns reach z 0.
		_firstMove = false;
	}
	public virtual void AddToList()
	{
		// Position is 1-based, while the registries take a zero-based slot.
		ThornsInLevel.AddThorns(gameObject, _orientation, Position - 1);
	}
	public virtual void SetStartPosition()
	{
		// Entry starts at z 2. MoveToFront then advances at 2 units per second toward z 0.
		var theZPosition = 2;
		var thePosition = AnimatedThorns.transform.position;
		thePosition.z = theZPosition;
		AnimatedThorns.transform.position = thePosition;
	}
	public virtual void SetOrientation(string newOrientation)
	{
		_orientation = newOrientation;
	}
	public virtual void MoveToFront()
	{
		// Only the z of the step toward the origin is kept, so x and y never change. _firstMove
		// clears only when z lands exactly on 0.
		var zCoordinate = Vector3.MoveTowards(AnimatedThorns.transform.position, new Vector3(0, 0, 0), Time.deltaTime * 2).z;
		if (zCoordinate == 0)
		{
			_firstMove = false;
		}
		var thePosition = AnimatedThorns.transform.position;
		thePosition.z = zCoordinate;
		AnimatedThorns.transform.position = thePosition;
	}
	public virtual bool AttackMonsterList()
	{
		var result = false;
		var arrayHolder = MonsterPosition.getMonstersFrom(_orientation, Position);
		// Entries that are not GameObjects become null after the cast and are skipped below.
		if (arrayHolder != null && arrayHolder.length != 0)
		{
			var theMonsterArray = new GameObject[arrayHolder.length];
			for (var c = 0; c < arrayHolder.length; c++)
			{
				theMonsterArray[c] = arrayHolder[c] as GameObject;
			}
			var theMonster = default(GameObject);
			var effectiveDamage = default(int);
			for (var i = 0; i < theMonsterArray.Length; i++)
			{
				theMonster = theMonsterArray[i];
				if (theMonster != null)
				{
					var theMonsterControl = (monsterControl)(theMonster.GetComponent(typeof(monsterControl)));
					// A flying monster with monsterControl is not hit here; it falls through to
					// the other component checks.
					if (theMonsterControl && !theMonsterControl.monsterData.IsFlying)
					{
						if (IsPercentageDamage)
						{
							effectiveDamage = (int)(theMonsterControl.monsterData.monsterHP);
							// Percentage of the monster's HP, rounded up. For example, 255 HP at
							// 0.1 gives ceil(25.5) = 26.
							effectiveDamage = (int)(Mathf.Ceil(effectiveDamage * _realPercentageDamage));
							theMonsterControl.setDamage(effectiveDamage);
							result = true;
						}
						else
						{
							theMonsterControl.setDamage(AttackDamage);
							result = true;
						}
					}
					else
					{
						// These monster types take half the percentage of their current max HP.
						// For example, 400 at 0.1 gives ceil(400 * 0.05) = 20.
						var thePumpking = (PumpkingControl)(theMonster.GetComponent(typeof(PumpkingControl)));
						if (thePumpking)
						{
							if (IsPercentageDamage)
							{
								effectiveDamage = thePumpking.GetCurrentMaxHP();
								effectiveDamage = (int)(Mathf.Ceil(effectiveDamage * (_realPercentageDamage / 2)));
								thePumpking.SetDamage(effectiveDamage);
								result = true;
							}
							else
							{
								thePumpking.SetDamage(AttackDamage);
								result = true;
							}
						}
						else
						{
							var theGrayOgre = (GrayOgreControl)(theMonster.GetComponent(typeof(GrayOgreControl)));
							if (theGrayOgre)
							{
								if (IsPercentageDamage)
								{
									effectiveDamage = theGrayOgre.GetCurrentMaxHP();
									effectiveDamage = (int)(Mathf.Ceil(effectiveDamage * (_realPercentageDamage / 2)));
									theGrayOgre.SetDamage(effectiveDamage);
									result = true;
								}
								else
								{
									theGrayOgre.SetDamage(AttackDamage);
									result = true;
								}
							}
							else
							{
								var theHornedTurtle = (HornedTurtleControl)(theMonster.GetComponent(typeof(HornedTurtleControl)));
								if (theHornedTurtle)
								{
									if (IsPercentageDamage)
									{
										effectiveDamage = theHornedTurtle.GetCurrentMaxHP();
										effectiveDamage = (int)(Mathf.Ceil(effectiveDamage * (_realPercentageDamage / 2)));
										theHornedTurtle.SetDamage(effectiveDamage);
										result = true;
									}
									else
									{
										theHornedTurtle.SetDamage(AttackDamage);
										result = true;
									}
								}
								else
								{
									var theSandGolem = (SandGolemControl)(theMonster.GetComponent(typeof(SandGolemControl)));
									if (theSandGolem)
									{
										if (IsPercentageDamage)
										{
											effectiveDamage = theSandGolem.GetCurrentMaxHP();
											effectiveDamage = (int)(Mathf.Ceil(effectiveDamage * (_realPercentageDamage / 2)));
											theSandGolem.SetDamage(effectiveDamage);
											result = true;
										}
										else
										{
											theSandGolem.SetDamage(AttackDamage);
											result = true;
										}
									}
									else
									{
										var theIceBear = (IceBearControl)(theMonster.GetComponent(typeof(IceBearControl)));
										if (theIceBear)
										{
											if (IsPercentageDamage)
											{
												effectiveDamage = theIceBear.GetCurrentMaxHP();
												effectiveDamage = (int)(Mathf.Ceil(effectiveDamage * (_realPercentageDamage / 2)));
												theIceBear.SetDamage(effectiveDamage);
												result = true;
											}
											else
											{
												theIceBear.SetDamage(AttackDamage);
												result = true;
											}
										}
										else
										{
											var theBanshee = (BansheeHealthControl)(theMonster.GetComponent(typeof(BansheeHealthControl)));
											if (theBanshee)
											{
												if (IsPercentageDamage)
												{
													effectiveDamage = theBanshee.GetCurrentMaxHP();
													effectiveDamage = (int)(Mathf.Ceil(effectiveDamage * (_realPercentageDamage / 2)));
													theBanshee.SetDamage(effectiveDamage);
													result = true;
												}
												else
												{
													theBanshee.SetDamage(AttackDamage);
													result = true;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// The attack animation plays only when at least one monster was damaged.
			if (result)
			{
				AttackAnimation();
			}
		}
		return result;
	}
	public virtual void AttackAnimation()
	{
		// Every ToAnimate entry must carry an AnimationIndex; each one plays its animation number
		// 1.
		var theSize = ToAnimate.Length;
		for (var i = 0; i < theSize; i++)
		{
			((AnimationIndex)(ToAnimate[i].GetComponent(typeof(AnimationIndex)))).PlayAnimationNumber(1);
		}
	}
	public virtual void DeadAnimation()
	{
		var objectivePosition = transform.position;
		// Sinks the object to z 5 at 2 units per second. Cleanup happens only on the frame it
		// arrives exactly.
		objectivePosition.z = 5;
		for (var index = 0; index < DirtParticles.Length; index++)
		{
			if (DirtParticles[index] != null)
			{
				DirtParticles[index].transform.position = DirtParticlesPosition[index];
			}
		}
		if (transform.position != objectivePosition)
		{
			transform.position = Vector3.MoveTowards(transform.position, objectivePosition, Time.deltaTime * 2);
		}
		else
		{
			// Releases the same size-2 quadrant claimed in Start, then unregisters and destroys
			// the object.
			UsedDefenses.KillFromQuadrant(_orientation, Position - 1, 2);
			ThornsInLevel.DropThorns(gameObject, _orientation, Position - 1);
			UnityEngine.Object.Destroy(gameObject);
		}
	}
	public virtual void Start()
	{
		SetStartPosition();
		// Destroy takes effect at the end of the frame. Disabling the component keeps Update from
		// running on the rejected object.
		if (!UsedDefenses.UseQuadrant(_orientation, Position - 1, 2))
		{
			UnityEngine.Object.Destroy(gameObject);
			enabled = false;
			return;
		}
		// Fetched only after the claim succeeds; Update and MakeDie both play its sound 0.
		_soundControl = (SoundControl)(transform.GetComponent(typeof(SoundControl)));
		if (IsPercentageDamage)
		{
			_realPercentageDamage = AttackDamage / 100;
		}
		AddToList();
	}
	public virtual void Update()
	{
		if (_firstMove)
		{
			MoveToFront();
			if (!_firstPlayDone)
			{
				_soundControl.PlaySound(0);
				_firstPlayDone = true;
			}
		}
		if (!_isDead)
		{
			// The check is strict, and the timer skips the attack frame's delta, so attacks come
			// slightly later than every AttackEverySeconds.
			if (_sinceLastAttack > AttackEverySeconds)
			{
				AttackMonsterList();
				_sinceLastAttack = 0;
			}
			else
			{
				_sinceLastAttack += Time.deltaTime;
			}
		}
		else
		{
			// Runs every frame after death until the object reaches its sink target.
			DeadAnimation();
		}
	}
	public virtual void Main()
	{
	}
}
