using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class weaponControl : UnityEngine.MonoBehaviour
{
	public WeaponData weaponData;

	public MonsterPosition monsterPosition;

	public WeaponOrbs weaponOrbs;

	public UnityEngine.GameObject TrailParticles;

	public UnityEngine.GameObject ImpactParticles;

	public UnityEngine.AudioClip ImpactSound;

	public UnityEngine.GameObject WaterImpactParticles;

	public UnityEngine.GameObject IceImpactParticles;

	public UnityEngine.Material FireObjectMaterial;

	public UnityEngine.Material IceObjectMaterial;

	public UnityEngine.GameObject FireEffectParticles;

	public UnityEngine.GameObject IceEffectParticles;

	private float startTime;

	private UnityEngine.GameObject effectParticles;

	private UnityEngine.GameObject monsterEffectParticles;

	private bool _activatedEffects;

	public UnityEngine.Transform theObject;

	private UnityEngine.GameObject object1;

	private UnityEngine.GameObject object2;

	private UnityEngine.GameObject object3;

	private UnityEngine.GameObject object4;

	private UnityEngine.Transform shadow;

	private UnityEngine.GameObject shadow1;

	private UnityEngine.GameObject shadow2;

	private UnityEngine.GameObject shadow3;

	private UnityEngine.GameObject shadow4;

	private int _effectKind;

	private int _damageOverTime;

	private float _slowEffect;

	private float _damageDuration;

	private UnityEngine.Vector3 _definedLocation;

	private UnityEngine.GameObject _definedMonster;

	private bool _moveToDefined;

	private bool _destroyNow;

	private int _attackRange;

	private UnityEngine.Color _stunColor;

	private float _effectCriticalMultiplier = 1f;

	public virtual bool CheckForUnpassableMountains()
	{
		bool result = false;
		if (GUIControl.levelToLoad != 40 && GUIControl.levelToLoad != 51)
		{
			return result;
		}
		UnityEngine.Vector3 vector = LevelQuadrants.getClosestQuadrant(base.transform.position);
		int position = LevelQuadrants.getPosition(vector);
		string orientation = LevelQuadrants.getOrientation(vector);
		if (UsedDefenses.GetFromQuadrant(orientation, position - 1) == 4)
		{
			UnityEngine.GameObject[] allObjectsFrom = ObjectsInLevel.GetAllObjectsFrom(orientation, position);
			for (int i = 0; i < allObjectsFrom.Length; i++)
			{
				if (!(allObjectsFrom[i] == (UnityEngine.Object)null) && allObjectsFrom[i].GetComponent(typeof(MountainControl)) as MountainControl && !(allObjectsFrom[i].GetComponent(typeof(MountainControl)) as MountainControl).WeaponsCanPass)
				{
					if (ImpactParticles != (UnityEngine.Object)null)
					{
						ImpactParticles.transform.parent = null;
						ImpactParticles.SetActive(true);
					}
					_destroyNow = true;
					result = true;
				}
			}
		}
		return result;
	}

	public virtual void ManageAttackMultiplier()
	{
		if (!weaponData.HasCriticalChance)
		{
			weaponData.CriticalMultiplier = 1f;
			return;
		}
		int num = UnityEngine.Random.Range(0, 100);
		if (!((float)num >= weaponData.CriticalChance))
		{
			return;
		}
		weaponData.CriticalMultiplier = 1f;
	}

	public virtual UnityEngine.GameObject CheckFlyingAvailability(UnityScript.Lang.Array theMonsters)
	{
		UnityEngine.GameObject gameObject = null;
		UnityEngine.GameObject result = null;
		for (int i = 0; i < theMonsters.length; i++)
		{
			gameObject = (theMonsters[i] as UnityEngine.GameObject);
			if (!(gameObject.GetComponent(typeof(monsterControl)) as monsterControl))
			{
				continue;
			}
			if (!(gameObject.GetComponent(typeof(monsterControl)) as monsterControl).monsterData.IsFlying)
			{
				result = gameObject;
				break;
			}
		}
		return result;
	}

	public virtual void GoToMonster()
	{
		UnityScript.Lang.Array monstersFrom = MonsterPosition.getMonstersFrom(weaponData.orientation, weaponData.position);
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object)monstersFrom, (object)null) || monstersFrom.length == 0)
		{
			_destroyNow = true;
			return;
		}
		UnityEngine.GameObject gameObject = monstersFrom[0] as UnityEngine.GameObject;
		if (gameObject == (UnityEngine.Object)null)
		{
			_destroyNow = true;
			return;
		}
		if (!weaponData.CanAttackFlying)
		{
			gameObject = CheckFlyingAvailability(monstersFrom);
			if (gameObject == (UnityEngine.Object)null)
			{
				_destroyNow = true;
				return;
			}
		}
		_definedMonster = gameObject;
		_definedLocation = gameObject.transform.position;
		weaponData.distance = UnityEngine.Vector3.Distance(base.transform.position, _definedLocation);
		weaponData.isActive = true;
		_moveToDefined = true;
	}

	public virtual void SetEffectParticlesFire(UnityEngine.GameObject newEffect, UnityEngine.GameObject monsterEffect, int theDOT, float theDuration, int newEffectKind)
	{
		effectParticles = newEffect;
		monsterEffectParticles = monsterEffect;
		_damageOverTime = theDOT;
		_damageDuration = theDuration;
		_effectKind = newEffectKind;
	}

	public virtual void SetEffectParticlesIce(UnityEngine.GameObject newEffect, UnityEngine.GameObject monsterEffect, float theSlow, float theDuration, int newEffectKind)
	{
		effectParticles = newEffect;
		monsterEffectParticles = monsterEffect;
		_slowEffect = theSlow;
		_damageDuration = theDuration;
		_effectKind = newEffectKind;
	}

	public virtual void SetEffectParticlesEarth(UnityEngine.GameObject newEffect, UnityEngine.GameObject monsterEffect, float theCritical, float theCriticalChance, float theStunDuration, UnityEngine.Color theColor, int newEffectKind)
	{
		effectParticles = newEffect;
		monsterEffectParticles = monsterEffect;
		_effectCriticalMultiplier = 1f;
		_damageDuration = theStunDuration;
		_effectKind = newEffectKind;
		_stunColor = theColor;
		int num = UnityEngine.Random.Range(0, 100);
		if (!((float)num >= theCriticalChance * 100f))
		{
			_effectCriticalMultiplier = theCritical;
		}
	}

	public virtual void setWeaponData(string orientation, int position)
	{
		weaponData.orientation = orientation;
		weaponData.position = position;
		weaponData.distance = WeaponOrbs.getDistanceFromPosition(position);
		if (weaponData.AttacksAllQuadrants)
		{
			weaponData.distance += 10f;
		}
		startTime = UnityEngine.Time.time;
		weaponData.isActive = true;
	}

	public virtual void MoveToDefinedDirection()
	{
		if (_definedMonster != (UnityEngine.Object)null)
		{
			_definedLocation = _definedMonster.transform.position;
		}
		base.transform.position = UnityEngine.Vector3.MoveTowards(base.transform.position, _definedLocation, UnityEngine.Time.deltaTime * weaponData.speed);
		if (CheckForUnpassableMountains())
		{
			return;
		}
		if (!weaponData.AttacksCloseMonsters)
		{
			if (base.transform.position == _definedLocation)
			{
				attackMonsterList();
			}
			return;
		}
		float num = UnityEngine.Vector3.Distance(weaponData.startingPoint, base.transform.position);
		float num2 = UnityEngine.Vector3.Distance(weaponData.startingPoint, _definedLocation);
		float num3 = num / num2;
		float num4 = 1f;
		if (weaponData.ScalesWithDistance)
		{
			if (!(num3 >= 0.5f))
			{
				num4 = theObject.transform.localScale.x;
				num4 += UnityEngine.Time.deltaTime;
			}
			else if (!(num3 >= 1f))
			{
				num4 = theObject.transform.localScale.x;
				num4 -= UnityEngine.Time.deltaTime;
			}
			theObject.transform.localScale = new UnityEngine.Vector3(num4, num4, num4);
		}
		if (num3 == 1f)
		{
			attackMonsterList();
		}
	}

	public virtual void moveForward()
	{
		float num = UnityEngine.Vector3.Distance(weaponData.startingPoint, base.transform.position);
		if (CheckForUnpassableMountains())
		{
			return;
		}
		if (num < weaponData.distance)
		{
			base.transform.Translate(0f, UnityEngine.Time.deltaTime * weaponData.speed, 0f);
			if (object1 != (UnityEngine.Object)null)
			{
				object1.transform.position = UnityEngine.Vector3.MoveTowards(object1.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
				object2.transform.position = UnityEngine.Vector3.MoveTowards(object2.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
				object3.transform.position = UnityEngine.Vector3.MoveTowards(object3.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
				object4.transform.position = UnityEngine.Vector3.MoveTowards(object4.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
				shadow1.transform.position = UnityEngine.Vector3.MoveTowards(shadow1.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
				shadow2.transform.position = UnityEngine.Vector3.MoveTowards(shadow2.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
				shadow3.transform.position = UnityEngine.Vector3.MoveTowards(shadow3.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
				shadow4.transform.position = UnityEngine.Vector3.MoveTowards(shadow4.transform.position, theObject.position, UnityEngine.Time.deltaTime * -5f);
			}
			return;
		}
		if (object1 != (UnityEngine.Object)null)
		{
			object1.transform.parent = null;
		}
		if (!weaponData.AttacksAllQuadrants)
		{
			attackMonsterList();
			return;
		}
		int num2 = (int)weaponData.damage;
		bool flag = false;
		float num3 = 1f;
		weaponData.position = 1;
		flag = attackMonsterList();
		if (flag)
		{
			num3 = weaponData.SecondQuadrantReduction;
		}
		weaponData.damage = (float)num2 * num3;
		weaponData.position = 2;
		flag = attackMonsterList();
		if (flag)
		{
			num3 = ((!((double)num3 == (double)weaponData.SecondQuadrantReduction)) ? weaponData.SecondQuadrantReduction : weaponData.ThirdQuadrantReduction);
		}
		weaponData.damage = (float)num2 * num3;
		weaponData.position = 3;
		attackMonsterList();
		_destroyNow = true;
	}

	public virtual bool attackMonsterList()
	{
		bool result = false;
		weaponData.damage = weaponData.damage * (weaponData.CriticalMultiplier + _effectCriticalMultiplier - 1f);
		UnityScript.Lang.Array array = null;
		if (_moveToDefined && (weaponData.attackQuantity > 1f || weaponData.attackQuantity == 0f) && !weaponData.AttacksCloseMonsters)
		{
			UnityEngine.Vector3 closestQuadrant = LevelQuadrants.getClosestQuadrant(base.transform.position);
			weaponData.position = LevelQuadrants.getPosition(closestQuadrant);
			array = MonsterPosition.getMonstersFrom(weaponData.orientation, weaponData.position);
		}
		else if ((_moveToDefined && weaponData.attackQuantity == 1f) || weaponData.AttacksCloseMonsters)
		{
			array = MonsterPosition.GetAllMonstersFromOrientation(weaponData.orientation);
		}
		else
		{
			array = MonsterPosition.getMonstersFrom(weaponData.orientation, weaponData.position);
		}
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object)array, (object)null))
		{
			_destroyNow = true;
			return result;
		}
		UnityEngine.GameObject[] array2 = new UnityEngine.GameObject[array.length];
		for (int i = 0; i < array.length; i++)
		{
			array2[i] = (array[i] as UnityEngine.GameObject);
		}
		UnityEngine.GameObject gameObject = null;
		int num = array2.Length;
		if (weaponData.attackQuantity < num && weaponData.attackQuantity > 0f)
		{
			num = (int)weaponData.attackQuantity;
		}
		float num2 = 0f;
		for (int j = 0; j < num; j++)
		{
			gameObject = array2[j];
			if (!(gameObject != (UnityEngine.Object)null))
			{
				continue;
			}
			num2 = UnityEngine.Vector3.Distance(gameObject.transform.position, base.transform.position);
			if (weaponData.AttacksCloseMonsters && !(num2 <= weaponData.MaxDistanceOfDamage))
			{
				continue;
			}
			if (gameObject.GetComponent(typeof(DarkInfernoEffectControl)) as DarkInfernoEffectControl)
			{
				(gameObject.GetComponent(typeof(DarkInfernoEffectControl)) as DarkInfernoEffectControl).SetDamage((int)weaponData.damage, _effectKind);
				result = true;
			}
			else if (gameObject.GetComponent(typeof(monsterControl)) as monsterControl)
			{
				if (weaponData.CanAttackFlying || (!weaponData.CanAttackFlying && !(gameObject.GetComponent(typeof(monsterControl)) as monsterControl).monsterData.IsFlying))
				{
					(gameObject.GetComponent(typeof(monsterControl)) as monsterControl).setDamage(weaponData.damage);
					result = true;
					if (!((double)weaponData.effectTime <= 0.0))
					{
						(gameObject.GetComponent(typeof(monsterControl)) as monsterControl).setMonsterEffectTime(weaponData.effectTime);
						(gameObject.GetComponent(typeof(monsterControl)) as monsterControl).AddParticleEffect(monsterEffectParticles);
						AddToEffectList(gameObject);
					}
				}
			}
			else if (gameObject.GetComponent(typeof(CageControl)) as CageControl)
			{
				(gameObject.GetComponent(typeof(CageControl)) as CageControl).SetDamage((int)weaponData.damage, _effectKind);
				result = true;
				if (!((double)weaponData.effectTime <= 0.0))
				{
					(gameObject.GetComponent(typeof(CageControl)) as CageControl).SetEffectTime(weaponData.effectTime);
					(gameObject.GetComponent(typeof(CageControl)) as CageControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(gameObject);
				}
			}
			else if (gameObject.GetComponent(typeof(EggControl)) as EggControl)
			{
				(gameObject.GetComponent(typeof(EggControl)) as EggControl).SetDamage((int)weaponData.damage, _effectKind);
				result = true;
				if (!((double)weaponData.effectTime <= 0.0) && _effectKind == 1)
				{
					(gameObject.GetComponent(typeof(EggControl)) as EggControl).SetEffectTime(weaponData.effectTime);
					(gameObject.GetComponent(typeof(EggControl)) as EggControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(gameObject);
				}
			}
			else if (gameObject.GetComponent(typeof(PumpkingControl)) as PumpkingControl)
			{
				(gameObject.GetComponent(typeof(PumpkingControl)) as PumpkingControl).SetDamage(weaponData.damage);
				result = true;
				if (!((double)weaponData.effectTime <= 0.0))
				{
					(gameObject.GetComponent(typeof(PumpkingControl)) as PumpkingControl).SetMonsterEffectTime(weaponData.effectTime);
					(gameObject.GetComponent(typeof(PumpkingControl)) as PumpkingControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(gameObject);
				}
			}
			else if (gameObject.GetComponent(typeof(GrayOgreControl)) as GrayOgreControl)
			{
				(gameObject.GetComponent(typeof(GrayOgreControl)) as GrayOgreControl).SetDamage(weaponData.damage);
				result = true;
				if (!((double)weaponData.effectTime <= 0.0))
				{
					(gameObject.GetComponent(typeof(GrayOgreControl)) as GrayOgreControl).SetMonsterEffectTime(weaponData.effectTime);
					(gameObject.GetComponent(typeof(GrayOgreControl)) as GrayOgreControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(gameObject);
				}
			}
			else if (gameObject.GetComponent(typeof(HornedTurtleControl)) as HornedTurtleControl)
			{
				(gameObject.GetComponent(typeof(HornedTurtleControl)) as HornedTurtleControl).SetDamage(weaponData.damage);
				result = true;
				if (!((double)weaponData.effectTime <= 0.0))
				{
					(gameObject.GetComponent(typeof(HornedTurtleControl)) as HornedTurtleControl).SetMonsterEffectTime(weaponData.effectTime);
					(gameObject.GetComponent(typeof(HornedTurtleControl)) as HornedTurtleControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(gameObject);
				}
			}
			else if (gameObject.GetComponent(typeof(SandGolemControl)) as SandGolemControl)
			{
				(gameObject.GetComponent(typeof(SandGolemControl)) as SandGolemControl).SetDamage(weaponData.damage);
				result = true;
				if (!((double)weaponData.effectTime <= 0.0))
				{
					(gameObject.GetComponent(typeof(SandGolemControl)) as SandGolemControl).SetMonsterEffectTime(weaponData.effectTime);
					(gameObject.GetComponent(typeof(SandGolemControl)) as SandGolemControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(gameObject);
				}
			}
			else if (gameObject.GetComponent(typeof(IceBearControl)) as IceBearControl)
			{
				(gameObject.GetComponent(typeof(IceBearControl)) as IceBearControl).SetDamage(weaponData.damage);
				result = true;
				if (!((double)weaponData.effectTime <= 0.0))
				{
					(gameObject.GetComponent(typeof(IceBearControl)) as IceBearControl).SetMonsterEffectTime(weaponData.effectTime);
					(gameObject.GetComponent(typeof(IceBearControl)) as IceBearControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(gameObject);
				}
			}
			else if (gameObject.GetComponent(typeof(BansheeHealthControl)) as BansheeHealthControl)
			{
				(gameObject.GetComponent(typeof(BansheeHealthControl)) as BansheeHealthControl).SetDamage(weaponData.damage);
				result = true;
				if (!((double)weaponData.effectTime <= 0.0))
				{
					(gameObject.GetComponent(typeof(BansheeHealthControl)) as BansheeHealthControl).SetMonsterEffectTime(weaponData.effectTime);
					(gameObject.GetComponent(typeof(BansheeHealthControl)) as BansheeHealthControl).AddParticleEffect(monsterEffectParticles);
					AddToEffectList(gameObject);
				}
			}
		}
		if (ImpactParticles != (UnityEngine.Object)null)
		{
			ImpactParticles.transform.parent = null;
			ImpactParticles.SetActive(true);
			if (ImpactSound != (UnityEngine.Object)null)
			{
				UnityEngine.AudioSource.PlayClipAtPoint(ImpactSound, base.transform.position);
			}
		}
		if (!weaponData.AttacksAllQuadrants)
		{
			_destroyNow = true;
		}
		return result;
	}

	public virtual void CreateCurrentEffects()
	{
		UnityEngine.GameObject gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(effectParticles, base.transform.position, effectParticles.transform.rotation);
		float z = gameObject.transform.position.z - 0.2f;
		UnityEngine.Vector3 position = gameObject.transform.position;
		position.z = z;
		gameObject.transform.position = position;
		gameObject.transform.parent = base.transform;
	}

	public virtual void AddToEffectList(UnityEngine.GameObject theMonster)
	{
		if (_effectKind == 1)
		{
			FireEffectMonsterControl.AddMonster(theMonster, _damageOverTime, _damageDuration);
		}
		if (_effectKind == 2)
		{
			IceEffectMonsterControl.AddMonster(theMonster, _slowEffect, _damageDuration);
		}
		if (_effectKind == 4 && theMonster.GetComponent(typeof(monsterControl)) as monsterControl)
		{
			(theMonster.GetComponent(typeof(monsterControl)) as monsterControl).MakeStunned(_damageDuration);
			(theMonster.GetComponent(typeof(monsterControl)) as monsterControl).setMonsterEffectTime(_damageDuration);
			(theMonster.GetComponent(typeof(monsterControl)) as monsterControl).MakeChangeColorStun(_stunColor);
		}
	}

	public virtual void AddTrail()
	{
		UnityEngine.GameObject gameObject = null;
		if (_effectKind == 1)
		{
			if (FireEffectParticles != (UnityEngine.Object)null)
			{
				gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(FireEffectParticles, base.transform.position, FireEffectParticles.transform.rotation);
				float z = gameObject.transform.position.z - 0.1f;
				UnityEngine.Vector3 position = gameObject.transform.position;
				position.z = z;
				gameObject.transform.position = position;
				gameObject.transform.parent = base.transform;
			}
			else if (TrailParticles != (UnityEngine.Object)null)
			{
				gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(TrailParticles, base.transform.position, TrailParticles.transform.rotation);
				float z2 = gameObject.transform.position.z - 0.1f;
				UnityEngine.Vector3 position2 = gameObject.transform.position;
				position2.z = z2;
				gameObject.transform.position = position2;
				gameObject.transform.parent = base.transform;
			}
		}
		else if (_effectKind == 2)
		{
			if (IceEffectParticles != (UnityEngine.Object)null)
			{
				gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(IceEffectParticles, base.transform.position, IceEffectParticles.transform.rotation);
				float z3 = gameObject.transform.position.z - 0.1f;
				UnityEngine.Vector3 position3 = gameObject.transform.position;
				position3.z = z3;
				gameObject.transform.position = position3;
				gameObject.transform.parent = base.transform;
			}
			else if (TrailParticles != (UnityEngine.Object)null)
			{
				gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(TrailParticles, base.transform.position, TrailParticles.transform.rotation);
				float z4 = gameObject.transform.position.z - 0.1f;
				UnityEngine.Vector3 position4 = gameObject.transform.position;
				position4.z = z4;
				gameObject.transform.position = position4;
				gameObject.transform.parent = base.transform;
			}
		}
		else if (TrailParticles != (UnityEngine.Object)null)
		{
			gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(TrailParticles, base.transform.position, TrailParticles.transform.rotation);
			float z5 = gameObject.transform.position.z - 0.1f;
			UnityEngine.Vector3 position5 = gameObject.transform.position;
			position5.z = z5;
			gameObject.transform.position = position5;
			gameObject.transform.parent = base.transform;
		}
	}

	public virtual void SetImpactParticles()
	{
		UnityEngine.GameObject gameObject = null;
		if (WaterImpactParticles != (UnityEngine.Object)null && GUIControl.sceneToLoad.Contains("Kingdom3"))
		{
			gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(WaterImpactParticles, base.transform.position, WaterImpactParticles.transform.rotation);
			float z = gameObject.transform.position.z - 0.1f;
			UnityEngine.Vector3 position = gameObject.transform.position;
			position.z = z;
			gameObject.transform.position = position;
			gameObject.transform.parent = base.transform;
			ImpactParticles = gameObject;
			ImpactParticles.SetActive(false);
		}
		else if (IceImpactParticles != (UnityEngine.Object)null && GUIControl.sceneToLoad.Contains("Kingdom5"))
		{
			gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(IceImpactParticles, base.transform.position, IceImpactParticles.transform.rotation);
			float z2 = gameObject.transform.position.z - 0.1f;
			UnityEngine.Vector3 position2 = gameObject.transform.position;
			position2.z = z2;
			gameObject.transform.position = position2;
			gameObject.transform.parent = base.transform;
			ImpactParticles = gameObject;
			ImpactParticles.SetActive(false);
		}
		else if (ImpactParticles != (UnityEngine.Object)null)
		{
			gameObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(ImpactParticles, base.transform.position, ImpactParticles.transform.rotation);
			float z3 = gameObject.transform.position.z - 0.1f;
			UnityEngine.Vector3 position3 = gameObject.transform.position;
			position3.z = z3;
			gameObject.transform.position = position3;
			gameObject.transform.parent = base.transform;
			ImpactParticles = gameObject;
			ImpactParticles.SetActive(false);
		}
	}

	public virtual void Start()
	{
		AddTrail();
		SetImpactParticles();
		ManageAttackMultiplier();
		weaponData.startingPoint = base.transform.position;
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(base.transform);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			UnityEngine.Transform transform = current as UnityEngine.Transform;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, current);
			if (transform.name.Contains("Shadow"))
			{
				shadow = transform;
			}
			else if (theObject == (UnityEngine.Object)null && (bool)transform.renderer)
			{
				theObject = transform;
			}
		}
		if (theObject != (UnityEngine.Object)null)
		{
			if (_effectKind == 1)
			{
				if (FireObjectMaterial != (UnityEngine.Object)null)
				{
					UnityEngine.Component component = theObject.GetComponentInChildren(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer;
					component.renderer.material = FireObjectMaterial;
				}
			}
			else if (_effectKind == 2 && IceObjectMaterial != (UnityEngine.Object)null)
			{
				UnityEngine.Component component2 = theObject.GetComponentInChildren(typeof(UnityEngine.Renderer)) as UnityEngine.Renderer;
				component2.renderer.material = IceObjectMaterial;
			}
		}
		if (!(theObject != (UnityEngine.Object)null) || !(shadow != (UnityEngine.Object)null))
		{
			return;
		}
		if (!weaponData.usesMany)
		{
			return;
		}
		UnityEngine.Vector2 vector = UnityEngine.Random.insideUnitCircle * 2f;
		float x = base.transform.position.x + vector.x;
		float y = base.transform.position.y + vector.y;
		UnityEngine.Vector3 position = base.transform.position;
		UnityEngine.Vector3 position2 = new UnityEngine.Vector3(x, y, position.z);
		object1 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(theObject.gameObject, position2, base.transform.rotation);
		shadow1 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(shadow.gameObject, position2, base.transform.rotation);
		object1.transform.parent = base.transform;
		shadow1.transform.parent = base.transform;
		vector = UnityEngine.Random.insideUnitCircle * 2f;
		float x2 = base.transform.position.x + vector.x;
		float y2 = base.transform.position.y + vector.y;
		UnityEngine.Vector3 position3 = base.transform.position;
		position2 = new UnityEngine.Vector3(x2, y2, position3.z);
		object2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(theObject.gameObject, position2, base.transform.rotation);
		shadow2 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(shadow.gameObject, position2, base.transform.rotation);
		object2.transform.parent = base.transform;
		shadow2.transform.parent = base.transform;
		vector = UnityEngine.Random.insideUnitCircle * 2f;
		float x3 = base.transform.position.x + vector.x;
		float y3 = base.transform.position.y + vector.y;
		UnityEngine.Vector3 position4 = base.transform.position;
		position2 = new UnityEngine.Vector3(x3, y3, position4.z);
		object3 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(theObject.gameObject, position2, base.transform.rotation);
		shadow3 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(shadow.gameObject, position2, base.transform.rotation);
		object3.transform.parent = base.transform;
		shadow3.transform.parent = base.transform;
		vector = UnityEngine.Random.insideUnitCircle * 2f;
		float x4 = base.transform.position.x + vector.x;
		float y4 = base.transform.position.y + vector.y;
		UnityEngine.Vector3 position5 = base.transform.position;
		position2 = new UnityEngine.Vector3(x4, y4, position5.z);
		object4 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(theObject.gameObject, position2, base.transform.rotation);
		shadow4 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(shadow.gameObject, position2, base.transform.rotation);
		object4.transform.parent = base.transform;
		shadow4.transform.parent = base.transform;
	}

	public virtual void Update()
	{
		if (weaponData.isActive && !_moveToDefined)
		{
			moveForward();
		}
		else if (weaponData.isActive && _moveToDefined)
		{
			MoveToDefinedDirection();
		}
		if (!((double)weaponData.effectTime <= 0.0) && !_activatedEffects && effectParticles != (UnityEngine.Object)null)
		{
			CreateCurrentEffects();
			_activatedEffects = true;
		}
		if (_destroyNow)
		{
			if (ImpactParticles != (UnityEngine.Object)null)
			{
				ImpactParticles.transform.parent = null;
				ImpactParticles.SetActive(true);
			}
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}
}
