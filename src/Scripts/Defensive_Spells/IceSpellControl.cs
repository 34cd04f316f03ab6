/*
 * Runs a placeable ice seal from drag to removal. The player drags it with the mouse, and
 * releasing it snaps it to the nearest level quadrant. There it is either refused (cooldown reset,
 * block sound, self-destroy) or it claims the quadrant and charges its cost. Once placed, it fades
 * in and every half second checks for monsters near it in its quadrant; each newly arrived monster
 * triggers a hit on the whole quadrant and uses a charge. After SealCharges hits it fades out,
 * frees the quadrant and destroys itself.
 */
using UnityEngine;

public class IceSpellControl : MonoBehaviour
{
	public GameObject SealObject;
	public GameObject SealMask;
	public GameObject SealEffectsActivate;
	public GameObject SealEffects1;
	public GameObject SealEffects2;
	public GameObject SealEffects3;
	public GameObject SealEffects4;
	public GameObject SealEffects5;
	public GameObject EffectParticles;
	
	/// <summary>
	/// Number of attack rounds before the seal fades out; also the starting length of
	/// _affectedMonstersList.
	/// </summary>
	public int SealCharges;
	/// <summary>
	/// The five per-level arrays are read at index _sealLevel (0 to 4). A positive Damage entry
	/// takes precedence, and PercentageDamage is used only when the flat damage at that level is
	/// zero or less.
	/// </summary>
	public int[] Damage = new int[5];
	public float[] PercentageDamage = new float[5];
	public float[] SlowMultiplier = new float[5];
	public float[] SlowDuration = new float[5];
	public float[] StunDuration = new float[5];
	
	/// <summary>
	/// Spawned on each plain monster hit at level index 4 and given CrystalWallHP as its health.
	/// </summary>
	public GameObject CrystalCoffinObject;
	public int CrystalWallHP;
	
	public GameObject MoneyObject;
	public GameObject MoneyText;
	
	public AudioClip BlockSound;
	
	
	/// <summary>
	/// Set on mouse release and consumed by the next non-dragging Update, so ActivateSeal runs
	/// once.
	/// </summary>
	private bool _justActivated;
	/// <summary>
	/// Counts attack rounds that hit at least one monster; reaching SealCharges switches Update
	/// from attacking to fading out.
	/// </summary>
	private float _spellCounter;
	
	private bool _isDragging;
	private GameObject _theMouse;
	
	private float _setCounter;
	
	/// <summary>
	/// Quadrant identity from LevelQuadrants; _thePosition is passed to UsedDefenses minus one,
	/// both when claiming and when releasing.
	/// </summary>
	private string _theOrientation;
	private int _thePosition;
	
	private float _attackCheckTimer;
	
	/// <summary>
	/// Next free slot in _affectedMonstersList, advanced once per newly recorded monster.
	/// </summary>
	private int _lastUsedIndex;
	
	/// <summary>
	/// Seconds spent fading out; at 1 the quadrant is released and the object destroyed.
	/// </summary>
	private float _dissapearTimer;
	
	/// <summary>
	/// Monsters that have already triggered a round, so the same monster never triggers a second
	/// one.
	/// </summary>
	private GameObject[] _affectedMonstersList;
	
	private int _screenWidth;
	private int _screenHeight;
	private float _sceneWidth;
	private float _sceneHeight;
	
	/// <summary>
	/// Quadrant point with z zeroed, the origin for range checks.
	/// </summary>
	private Vector3 _relativePosition;
	
	private int _sealLevel;
	
	private int _theCost;
	
	private SealSpellIcon _theConnection;
	
	/// <summary>
	/// Stores the object whose position FollowMouse copies and tells its mouseControl that
	/// something is now being dragged.
	/// </summary>
	public virtual void SetMouseObject(GameObject newMouse)
	{
		_theMouse = newMouse;
		((mouseControl)(_theMouse.GetComponent(typeof(mouseControl))))
			.setDraggingObject();
	}
    public virtual void SetDragging(bool newValue){ _isDragging = newValue; }
    public virtual void SetCost(int newValue){ _theCost = newValue; }
	/// <summary>
	/// Caches the icon's SealSpellIcon so a refused placement can reset its cooldown.
	/// </summary>
	public virtual void SetConnection(GameObject theConnection)
	{
		_theConnection = ((SealSpellIcon)(theConnection
			.GetComponent(typeof(SealSpellIcon))));
	}
	
	/// <summary>
	/// Sizes the affected-monster list to SealCharges and fixes the level once; for example
	/// GUIControl.MaxIceSpell of 3 gives _sealLevel 2, selecting Damage[2] and SealEffects3.
	/// </summary>
	public virtual void SetStartValues()
	{
		_affectedMonstersList = new GameObject[SealCharges];
		
		_screenWidth = Screen.width;
		_screenHeight = Screen.height;
		// Converts the screen's bottom-left and top-right pixel corners to world space; their
		// difference is the visible world width and height.
		Vector3 screenOrigin = Camera.main
			.ScreenToWorldPoint(new Vector3(0f,0f,0f));
		Vector3 worldSize = Camera.main
			.ScreenToWorldPoint(new Vector3(_screenWidth,
											_screenHeight,
											0f));
		_sceneWidth = worldSize.x - screenOrigin.x;
		_sceneHeight = worldSize.y - screenOrigin.y;
		
		_sealLevel = GUIControl.MaxIceSpell-1;
	}
	/// <summary>
	/// Starting state with the seal body and every effect hidden; the effect objects are optional
	/// and skipped when unassigned, SealObject is not.
	/// </summary>
	public virtual void HideAll()
	{
        if (SealObject.activeInHierarchy)
            SealObject.SetActive(false);
		if (SealEffectsActivate != null &&
		    SealEffectsActivate.activeInHierarchy)
			SealEffectsActivate.SetActive(false);
		if (SealEffects1 != null &&
		    SealEffects1.activeInHierarchy)
			SealEffects1.SetActive(false);
		if (SealEffects2 != null &&
		    SealEffects2.activeInHierarchy)
			SealEffects2.SetActive(false);
		if (SealEffects3 != null &&
		    SealEffects3.activeInHierarchy)
			SealEffects3.SetActive(false);
		if (SealEffects4 != null &&
		    SealEffects4.activeInHierarchy)
			SealEffects4.SetActive(false);
		if (SealEffects5 != null &&
		    SealEffects5.activeInHierarchy)
			SealEffects5.SetActive(false);
	}
	/// <summary>
	/// Runs only while dragging. Holding the left button keeps the seal on the mouse; releasing
	/// places it, ends dragging and sets _justActivated so Update moves to the placed branch.
	/// </summary>
	public virtual void ManageClicks()
	{
		if (Input.GetMouseButton(0))
		{
			FollowMouse();
		}
		
		if (Input.GetMouseButtonUp(0))
		{
			GoToClosestQuadrant();
			_isDragging = false;
			_justActivated = true;
		}
	}
	
	public virtual void FollowMouse()
	{
		transform.position = _theMouse.transform.position;
	}
	/// <summary>
	/// Snaps to the nearest quadrant point. The transform gets z -0.2, while _relativePosition
	/// keeps that x and y with z 0 for distance checks; GetLocationData then claims the quadrant or
	/// removes the seal.
	/// </summary>
	public virtual void GoToClosestQuadrant()
	{
		Vector3 movingTo = LevelQuadrants
			.getClosestQuadrant(transform.position);
		transform.position = movingTo;
		transform.position = transform.position = new Vector3(
			transform.position.x,
			transform.position.y,
			-0.2f
			);
		
		_relativePosition = movingTo;
		_relativePosition.z = 0;
        GetLocationData(movingTo);
	}
	public virtual void GetLocationData(Vector3 theLocation)
	{
		_theOrientation = LevelQuadrants.getOrientation(theLocation);
		_thePosition = LevelQuadrants.getPosition(theLocation);
		
		// A false result means the slot could not be claimed: the icon cooldown is set, the block
		// sound plays and the seal is destroyed without spending money. KillFromQuadrant later
		// receives the same orientation, position minus one and 3.
		if (!UsedDefenses.UseQuadrant(_theOrientation, _thePosition-1, 3))
		{
			_theConnection.SetCooldownToOne();
            AudioSource.PlayClipAtPoint(BlockSound, transform.position);
			// Destroy is deferred to the end of the frame, so the caller's remaining steps this
			// frame still run.
			Destroy(this.gameObject);
		}
		else
		{
			MoneyControl.spendMoney(_theCost);
			ShowMoney();
		}
	}
	/// <summary>
	/// Spawns a coin one unit lower in z than the seal, plus a text child 0.95 to its right;
	/// parenting keeps the text with the coin. A cost of 150 shows "-150".
	/// </summary>
	public virtual void ShowMoney()
	{
		GameObject tempObject;
		tempObject = ((GameObject)(Instantiate(MoneyObject,
                                               transform.position, 
                                               MoneyObject.transform.rotation)));
		tempObject.transform.position = new Vector3(
			tempObject.transform.position.x,
			tempObject.transform.position.y, 
			tempObject.transform.position.z - 1);
		GameObject theText = ((GameObject)(Instantiate(MoneyText,
						tempObject.transform.position,
						MoneyText.transform.rotation)));
		theText.transform.position = new Vector3(
			theText.transform.position.x + 0.95f,
			theText.transform.position.y, theText.transform.position.z);
		theText.transform.parent = tempObject.transform;
        ((TextMesh) (theText.GetComponent(typeof(TextMesh)))).text = "-" + _theCost;
	}
	
	/// <summary>
	/// Shows the mask with _Cutoff at 1, the start of the fade-in that ManageAppear runs down to 0,
	/// turns on the activation effect and clears any level effect.
	/// </summary>
	public virtual void ActivateSeal()
	{
        if (SealObject.activeInHierarchy)
            SealObject.SetActive(true);
		if (!SealMask.activeInHierarchy)
			SealMask.SetActive(true);
		SealMask.renderer.material.SetFloat("_Cutoff", 1);
		if (SealEffectsActivate != null &&
		    !SealEffectsActivate.activeInHierarchy)
			SealEffectsActivate.SetActive(true);
		if (SealEffects1 != null &&
		    SealEffects1.activeInHierarchy)
			SealEffects1.SetActive(false);
		if (SealEffects2 != null &&
		    SealEffects2.activeInHierarchy)
			SealEffects2.SetActive(false);
		if (SealEffects3 != null &&
		    SealEffects3.activeInHierarchy)
			SealEffects3.SetActive(false);
		if (SealEffects4 != null &&
		    SealEffects4.activeInHierarchy)
			SealEffects4.SetActive(false);
		if (SealEffects5 != null &&
		    SealEffects5.activeInHierarchy)
			SealEffects5.SetActive(false);
	}
	
	/// <summary>
	/// Polls every 0.5 seconds instead of every frame. A quadrant monster counts as in range at x-y
	/// distance up to 3: one at (2, 2) from a seal at (0, 0) is about 2.83 away and triggers, one
	/// at (3, 1) is about 3.16 and does not. Each in-range monster not yet recorded starts a round,
	/// so two new monsters in one poll give two rounds.
	/// </summary>
	public virtual void ManageAttacks()
	{
		_attackCheckTimer += Time.deltaTime;
		
		if (_attackCheckTimer >= 0.5f)
		{
			_attackCheckTimer = 0;
			
			var allMonsters = MonsterPosition
				.getMonstersFrom(_theOrientation, _thePosition);
			
			if (allMonsters == null || allMonsters.length == 0)
				return;
			
			GameObject tempObject = null;
			float distance = 0f;
			float neededDistance = 3;
			
			Vector3 objectPosition = Vector3.zero;
			
			for (int i = 0; i < allMonsters.length; i++)
			{
				tempObject = (allMonsters[i] as GameObject);
				if(tempObject == null)
				{
					continue;
				}
				objectPosition = tempObject.transform.position;
				// Zeroing z keeps depth out of the distance.
				objectPosition.z = 0;
				distance = Vector3.Distance(objectPosition, _relativePosition);
				
				if (distance <= neededDistance &&
                    AddToMonsterListIfAvailable(tempObject))
				{
					AttackAllMonstersInQuadrant();
				}
			}
		}
	}
	/// <summary>
	/// Linear search by reference; records the monster and returns true only when it is not already
	/// there. A full array grows by one slot, so with SealCharges 3 a fourth new monster resizes it
	/// to length 4.
	/// </summary>
	public virtual bool AddToMonsterListIfAvailable(GameObject theMonster)
	{
		bool returnValue = true;
		
		for (int i = 0; i < _affectedMonstersList.Length; i++)
		{
			if (_affectedMonstersList[i] == theMonster)
			{
				returnValue = false;
				break;
			}
		}
		
		if (returnValue)
		{
			if (_lastUsedIndex >= _affectedMonstersList.Length)
				System.Array.Resize(ref _affectedMonstersList, _lastUsedIndex + 1);
			_affectedMonstersList[_lastUsedIndex] = theMonster;
			_lastUsedIndex++;
			return true;
		}
		else
			return false;
	}
	/// <summary>
	/// Hits every monster in the quadrant, not just the one in range. The first matching component
	/// type decides the branch. Plain monsters lose the flat Damage or ceil(monsterHP ×
	/// percentage); the other types take a quarter of the percentage of GetCurrentMaxHP. With 0.3
	/// and 200 HP that is 60 versus 15. Stun and the coffin apply only to plain monsters; a round
	/// that hits anything uses one charge and replays the level effect.
	/// </summary>
	public virtual void AttackAllMonstersInQuadrant()
	{
		bool hasAttacked = false;
		
		var allMonsters = MonsterPosition
			.getMonstersFrom(_theOrientation, _thePosition);
		
		if (allMonsters == null || allMonsters.length == 0)
			return;
		
		GameObject tempObject = null;
		int amountHealth;
		for (int i = 0; i < allMonsters.length; i++)
		{
			tempObject = (allMonsters[i] as GameObject);
			if(tempObject.GetComponent(typeof(monsterControl)))
			{
				if (Damage[_sealLevel] > 0)
					((monsterControl) (tempObject.GetComponent(
								typeof(monsterControl))))
							.setDamage(Damage[_sealLevel]);
				else if (PercentageDamage[_sealLevel] > 0)
				{
					// The (int) cast drops any fraction before the percentage is applied.
					amountHealth = (int) 
						((monsterControl) (tempObject.GetComponent(
							typeof(monsterControl))))
								.monsterData.monsterHP;
					amountHealth = (int)Mathf.Ceil(
						amountHealth*PercentageDamage[_sealLevel] );
					((monsterControl) (tempObject.GetComponent(
								typeof(monsterControl))))
							.setDamage(amountHealth);
				}
				((monsterControl) (tempObject.GetComponent(
							typeof(monsterControl))))
						.AddParticleEffect(EffectParticles);
				hasAttacked = true;
				// A stun also sets the effect time to the same duration and tints the monster dark
				// blue.
				if (StunDuration[_sealLevel] > 0)
				{
					((monsterControl) (tempObject.GetComponent(
								typeof(monsterControl))))
							.MakeStunned(StunDuration[_sealLevel]);
					((monsterControl) (tempObject.GetComponent(
								typeof(monsterControl))))
							.setMonsterEffectTime(StunDuration[_sealLevel]);
					((monsterControl) (tempObject.GetComponent(
								typeof(monsterControl))))
							.MakeChangeColorStun(new Color(0.2f, 0.2f, 0.5f, 1));
				}
				// Only level index 4 entombs: the coffin is placed on the monster, given the
				// seal's quadrant and CrystalWallHP, and linked to the monster.
				if (_sealLevel >= 4)
				{
                    GameObject wallInstance = ((GameObject)(Instantiate(CrystalCoffinObject,
                                                                        tempObject.transform.position,
					CrystalCoffinObject.transform.rotation)));
				
					((BarricadeControl) (wallInstance
						.GetComponent(typeof(BarricadeControl))))
							.SetOrientation(_theOrientation);
					((BarricadeControl) (wallInstance
						.GetComponent(typeof(BarricadeControl))))
							.Position = _thePosition;
					((healthControl) (wallInstance
						.GetComponent(typeof(healthControl))))
							.healthPoints = CrystalWallHP;
					((IceTombControl) (wallInstance
						.GetComponent(typeof(IceTombControl))))
							.SetMonster(tempObject);
				}
			// Monsters that have special defenses
			}
			else if(tempObject.GetComponent(typeof(PumpkingControl)))
			{
				if (Damage[_sealLevel] > 0)
					((PumpkingControl) (tempObject
							.GetComponent(typeof(PumpkingControl))))
						.SetDamage(Damage[_sealLevel]);
				else if (PercentageDamage[_sealLevel] > 0)
				{
					amountHealth = ((PumpkingControl) (tempObject
							.GetComponent(typeof(PumpkingControl))))
						.GetCurrentMaxHP();
					amountHealth = (int)Mathf.Ceil(
						amountHealth*(PercentageDamage[_sealLevel] / 4) );
					((PumpkingControl) (tempObject
							.GetComponent(typeof(PumpkingControl))))
						.SetDamage(amountHealth);
				}
				((PumpkingControl) (tempObject
						.GetComponent(typeof(PumpkingControl))))
					.AddParticleEffect(EffectParticles);
				hasAttacked = true;
			}
			else if(tempObject.GetComponent(typeof(GrayOgreControl)))
			{
				if (Damage[_sealLevel] > 0)
					((GrayOgreControl) (tempObject
							.GetComponent(typeof(GrayOgreControl))))
						.SetDamage(Damage[_sealLevel]);
				else if (PercentageDamage[_sealLevel] > 0)
				{
					amountHealth = ((GrayOgreControl) (tempObject
							.GetComponent(typeof(GrayOgreControl))))
						.GetCurrentMaxHP();
					amountHealth = (int)Mathf.Ceil(
						amountHealth*(PercentageDamage[_sealLevel] / 4) );
					((GrayOgreControl) (tempObject
							.GetComponent(typeof(GrayOgreControl))))
						.SetDamage(amountHealth);
				}
				((GrayOgreControl) (tempObject
						.GetComponent(typeof(GrayOgreControl))))
					.AddParticleEffect(EffectParticles);
				hasAttacked = true;
			}
			else if(tempObject.GetComponent(typeof(HornedTurtleControl)))
			{
				// This branch and the three that follow add no particle effect.
				if (Damage[_sealLevel] > 0)
					((HornedTurtleControl) (tempObject
							.GetComponent(typeof(HornedTurtleControl))))
						.SetDamage(Damage[_sealLevel]);
				else if (PercentageDamage[_sealLevel] > 0)
				{
					amountHealth = ((HornedTurtleControl) (tempObject
							.GetComponent(typeof(HornedTurtleControl))))
						.GetCurrentMaxHP();
					amountHealth = (int)Mathf.Ceil(
						amountHealth*(PercentageDamage[_sealLevel] / 4) );
					((HornedTurtleControl) (tempObject
							.GetComponent(typeof(HornedTurtleControl))))
						.SetDamage(amountHealth);
				}
				hasAttacked = true;
			}
			else if(tempObject.GetComponent(typeof(SandGolemControl)))
			{
				if (Damage[_sealLevel] > 0)
					((SandGolemControl) (tempObject
							.GetComponent(typeof(SandGolemControl))))
						.SetDamage(Damage[_sealLevel]);
				else if (PercentageDamage[_sealLevel] > 0)
				{
					amountHealth = ((SandGolemControl) (tempObject
							.GetComponent(typeof(SandGolemControl))))
						.GetCurrentMaxHP();
					amountHealth = (int)Mathf.Ceil(
						amountHealth*(PercentageDamage[_sealLevel] / 4) );
					((SandGolemControl) (tempObject
							.GetComponent(typeof(SandGolemControl))))
						.SetDamage(amountHealth);
				}
				hasAttacked = true;
			}
			else if(tempObject.GetComponent(typeof(IceBearControl)))
			{
				if (Damage[_sealLevel] > 0)
					((IceBearControl) (tempObject
							.GetComponent(typeof(IceBearControl))))
						.SetDamage(Damage[_sealLevel]);
				else if (PercentageDamage[_sealLevel] > 0)
				{
					amountHealth = ((IceBearControl) (tempObject
							.GetComponent(typeof(IceBearControl))))
						.GetCurrentMaxHP();
					amountHealth = (int)Mathf.Ceil(
						amountHealth*(PercentageDamage[_sealLevel] / 4) );
					((IceBearControl) (tempObject
							.GetComponent(typeof(IceBearControl))))
						.SetDamage(amountHealth);
				}
				hasAttacked = true;
			}
			else if(tempObject.GetComponent(typeof(BansheeHealthControl)))
			{
				if (Damage[_sealLevel] > 0)
					((BansheeHealthControl) (tempObject
							.GetComponent(typeof(BansheeHealthControl))))
						.SetDamage(Damage[_sealLevel]);
				else if (PercentageDamage[_sealLevel] > 0)
				{
					amountHealth = ((BansheeHealthControl) (tempObject
							.GetComponent(typeof(BansheeHealthControl))))
						.GetCurrentMaxHP();
					amountHealth = (int)Mathf.Ceil(
						amountHealth*(PercentageDamage[_sealLevel] / 4) );
					((BansheeHealthControl) (tempObject
							.GetComponent(typeof(BansheeHealthControl))))
						.SetDamage(amountHealth);
				}
				hasAttacked = true;
			}
			
			// The slow goes through IceEffectMonsterControl with this level's multiplier and
			// duration, only when that duration is positive.
			if (hasAttacked)
				if (SlowDuration[_sealLevel] > 0)
					IceEffectMonsterControl.AddMonster(tempObject,
						SlowMultiplier[_sealLevel], SlowDuration[_sealLevel]);
		}
		
		if (hasAttacked)
		{
			_spellCounter += 1;
			
			ActivateCurrentEffects();
		}
	}
	/// <summary>
	/// Restarts the effect for the current level (index 0 uses SealEffects1, index 4 uses
	/// SealEffects5) by turning it off and on again, so components that react to being enabled run
	/// again each round.
	/// </summary>
	public virtual void ActivateCurrentEffects()
	{
		if (_sealLevel == 0)
		{
			if (SealEffects1 != null &&
		    	SealEffects1.activeInHierarchy)
				SealEffects1.SetActive(false);
			
			if (SealEffects1 != null)
				SealEffects1.SetActive(true);
		}
		else if (_sealLevel == 1)
		{
			if (SealEffects2 != null &&
		    	SealEffects2.activeInHierarchy)
				SealEffects2.SetActive(false);
			
			if (SealEffects2 != null)
				SealEffects2.SetActive(true);
		}
		else if (_sealLevel == 2)
		{
			if (SealEffects3 != null &&
		    	SealEffects3.activeInHierarchy)
				SealEffects3.SetActive(false);
			
			if (SealEffects3 != null)
				SealEffects3.SetActive(true);
		}
		else if (_sealLevel == 3)
		{
			if (SealEffects4 != null &&
		    	SealEffects4.activeInHierarchy)
				SealEffects4.SetActive(false);
			
			if (SealEffects4 != null)
				SealEffects4.SetActive(true);
		}
		else if (_sealLevel == 4)
		{
			if (SealEffects5 != null &&
		    	SealEffects5.activeInHierarchy)
				SealEffects5.SetActive(false);
			
			if (SealEffects5 != null)
				SealEffects5.SetActive(true);
		}
	}
	
	/// <summary>
	/// Fade-in: _Cutoff drops by 2 per second, so going from 1 takes about 0.5 seconds. At 0 the
	/// mask gives way to the seal body, the activation effect is turned on and the level effects
	/// are cleared. This happens once, since the mask is then inactive.
	/// </summary>
	public virtual void ManageAppear()
	{
		if (SealMask.activeInHierarchy)
		{
			float tempCounter = SealMask.renderer.material.GetFloat("_Cutoff");
			tempCounter -= Time.deltaTime*2;
			
			if (tempCounter <= 0)
			{
				tempCounter = 0;
				SealMask.SetActive(false);
				SealObject.SetActive(true);
				
				if (SealEffectsActivate != null &&
			        !SealEffectsActivate.activeInHierarchy)
					SealEffectsActivate.SetActive(true);
				if (SealEffects1 != null &&
			        SealEffects1.activeInHierarchy)
					SealEffects1.SetActive(false);
				if (SealEffects2 != null &&
			        SealEffects2.activeInHierarchy)
					SealEffects2.SetActive(false);
				if (SealEffects3 != null &&
			        SealEffects3.activeInHierarchy)
					SealEffects3.SetActive(false);
				if (SealEffects4 != null &&
			        SealEffects4.activeInHierarchy)
					SealEffects4.SetActive(false);
				if (SealEffects5 != null &&
			        SealEffects5.activeInHierarchy)
					SealEffects5.SetActive(false);
			}
			
			SealMask.renderer.material.SetFloat("_Cutoff", tempCounter);
		}
	}
	/// <summary>
	/// Fade-out after the last charge: _Cutoff rises by 2 per second and is clamped at 1, at which
	/// point the mask and all effects turn off. Meanwhile the body's alpha is 1 minus the elapsed
	/// seconds, for example 0.7 after 0.3 s.
	/// </summary>
	public virtual void ManageDissapear()
	{
		_dissapearTimer += Time.deltaTime;
		
		if (!SealMask.activeInHierarchy)
			SealMask.SetActive(true);
        if (SealObject.activeInHierarchy)
            SealObject.SetActive(false);
		
		float tempCounter = SealMask.renderer.material.GetFloat("_Cutoff");
		tempCounter += Time.deltaTime*2;
		
		if (tempCounter > 1)
		{
			tempCounter = 1;
			
			if (SealMask.activeInHierarchy)
				SealMask.SetActive(false);
			
			if (SealEffectsActivate != null &&
			    SealEffectsActivate.activeInHierarchy)
				SealEffectsActivate.SetActive(false);
			if (SealEffects1 != null &&
			    SealEffects1.activeInHierarchy)
				SealEffects1.SetActive(false);
			if (SealEffects2 != null &&
			    SealEffects2.activeInHierarchy)
				SealEffects2.SetActive(false);
			if (SealEffects3 != null &&
			    SealEffects3.activeInHierarchy)
				SealEffects3.SetActive(false);
			if (SealEffects4 != null &&
			    SealEffects4.activeInHierarchy)
				SealEffects4.SetActive(false);
			if (SealEffects5 != null &&
			    SealEffects5.activeInHierarchy)
				SealEffects5.SetActive(false);
		}
		
		SealMask.renderer.material.SetFloat("_Cutoff", tempCounter);
		if (_dissapearTimer < 1)
		{
			float tempValue = 1-_dissapearTimer;
			Color tempColor = SealObject.renderer.material.color;
			tempColor.a = tempValue;
			SealObject.renderer.material.color = tempColor;
		}
		else
		{
			// After one second the quadrant is released with the arguments used to claim it, then
			// the seal is destroyed.
			UsedDefenses.KillFromQuadrant(_theOrientation, _thePosition-1, 3);
			Destroy(this.gameObject);
		}
	}
	
	public virtual void Start ()
	{
		SetStartValues();
		HideAll();
	}
	
	/// <summary>
	/// Order of states: dragging, a one-time activation, attacking while charges remain, then
	/// fading out until destroyed.
	/// </summary>
	public virtual void Update ()
	{
		if (_isDragging)
		{
			ManageClicks();
		}
		else
		{
			if (_justActivated)
			{
				ActivateSeal();
				_justActivated = false;
			}
			if (_spellCounter < SealCharges)
			{
				ManageAppear();
				ManageAttacks();
			}
			else
			{
				ManageDissapear();
			}
		}
	}
}
