/// <summary>
/// Lightning spell control.
/// Use this script to manage the Lightning spell instances.
/// </summary>
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Spell instance spawned by the icon. While the button is held it follows the mouse and hits the
/// closest monster in range. It then chains to nearby monsters until its charges run out or
/// SparkDuration passes.
/// </summary>
[System.Serializable]
public class LightningSpellControl : MonoBehaviour
{
	//Publicly editable variables
	
	//The spark effects
	public GameObject SparkEffects;
	
	//The effect composed with an explosion that is shown when the spell is used
	public GameObject ExplosionEffect;
	
	//The stun effect, which is attached to each monster it stuns
	public GameObject StunEffects;
	
	//The chain between the monsters, which will be shown when the spell kills more than one monster at a time
	public GameObject ChainObject;
	
	//The amount of damage the spell causes to monsters
	public int DirectDamage;
	
	//The amount of damage that the chain of the spell causes to the monsters amongst it
	public int ChainDamage;

	//The duration of the spark
	public float SparkDuration;

	//The duration of the stun effect
	public float StunDuration;

	//The distance that the spell will be used on
	public float SparkEffectDistance;
	
	//The distance that the chain can travel
	public float ChainEffectDistance = 2;
	
	//The amount of times the spell can be used
	public int Charges = 1;
	
	//The maximum number of monsters the spell can chain through
	public int MaxChainMonsters = 3;

	//The color of the monsters that are stunned
	public Color StunColor;

	//Amount to multiply direct damage by if on WaterLevel
	public float WaterLevelMultiplier = 2.0f;

	//Amount to multiply direct damage by if monster is flying
	public float FlyingMultiplier = 2.0f;
	
	//Private variables
	//The timer to manage when the sparks should appear
	private float _sparkTimer = 0;
	
	//A check to see if the spell is being used
	private bool _isActive = true;
	
	//The chosen position to use the spell
	GameObject _theMouse;
	
	//A timer to check if any monsters are within range
	private float _checkTimer = 0;
	
	//A variable for the number of times the spell has been used
	private int _usedCharges = 0;
	
	//A variable that holds the number of times the spell has created a chain
	private int _usedChains = 0;
	
	//Screen variables for width and height
	private int _screenWidth;
	private int _screenHeight;
	
	//World scale variables for width and height
	private float _sceneWidth;
	private float _sceneHeight;
	
	//Delay to allow spells to do effect on multiple bosses 
	private float _bossWait = 0;
	private int _refundValue;
	
	/// <summary>
	/// Set the mouse position into mouseVariable
	/// </summary>
	public virtual void SetMouseObject(GameObject newMouse)
	{
		_theMouse = newMouse;
		((mouseControl)_theMouse.GetComponent(typeof(mouseControl))).setDraggingObject();
	}
	
	/// <summary>
	/// Set the screen and scene variables, then start the explosion burst
	/// </summary>
	public virtual void SetStartValues()
	{
		_screenWidth = Screen.width;
		_screenHeight = Screen.height;

		Vector3 botLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0));
		Vector3 topRight = Camera.main.ScreenToWorldPoint(new Vector3(_screenWidth, _screenHeight, 0));

		_sceneWidth = topRight.x - botLeft.x;
		_sceneHeight = topRight.y - botLeft.y;
		
		//start the burst
		if(ExplosionEffect.activeInHierarchy) ExplosionEffect.SetActive(false);
	}

	/// <summary>
	/// Display sparks around the spell
	/// </summary>
	public virtual void ShowSparks()
	{
		if(SparkEffects != null && !SparkEffects.activeInHierarchy)
		{
			SparkEffects.SetActive(true);
		}
	}
	
	/// <summary>
	/// show explosion burst
	/// </summary>
	public virtual void MakeExplosion()
	{
		// Turning the effect off first means a repeat call restarts the burst instead of leaving
		// an already active effect untouched.
		if(ExplosionEffect.activeInHierarchy) {
			ExplosionEffect.SetActive(false);
		}
		ExplosionEffect.SetActive(true);
	}
	
	/// <summary>
	/// while the spell is being dragged, move it to the mouse object value
	/// </summary>
	public virtual void FollowMouse()
	{
		this.transform.position = _theMouse.transform.position;
	}
	
	/// <summary>
	/// After a set time, check nearby monsters inside a quadrant
	/// </summary>
	public virtual void CheckNearbyMonsters()
	{
		// Once charges are used up, Update stops following the mouse and only hides the sparks.
		if(_usedCharges >= Charges) {
			_isActive = false;
		} else {
			_checkTimer += Time.deltaTime;
			// Checks run every 0.2 s. After a boss hit _bossWait is 2, so the next check waits 2.2
			// s; both counters reset when a check fires.
			if(_checkTimer >= 0.2f + _bossWait)
			{
				_checkTimer = 0; //reset the timer
				_bossWait = 0; // reset the boss wait timer

				//Get the appropriate quadrant from the spell position
				Vector3 qFound = LevelQuadrants.getClosestQuadrant(this.transform.position);
				string orient = LevelQuadrants.getOrientation(qFound);
				int pos = LevelQuadrants.getPosition(qFound);

				//Get all the objects inside the quadrant
				Array monstersStore = MonsterPosition.getMonstersFrom(orient, pos);
				int listCount;
				if(monstersStore != null)
				{
					listCount = monstersStore.length;
				} else {
					// Nothing is tracked for this quadrant; the timer has already been reset, so
					// the next try comes 0.2 s later.
					return;
				}
					
				//Variables to calculate the closest object
				GameObject smallestDistanceObject = null;
				// Starting value for the search, so monsters 1000 or more units away are never
				// picked. With <= below, the later of two equally close monsters wins.
				float smallestDistanceValue = 1000;
				float holdDistance;
				GameObject entryData;
				Vector3 holdPos;

				//Get the spell position
				Vector3 spellPos = this.transform.position;
				//and zero it's z
				spellPos.z = 0;

				for(int i = 0; i < listCount; i++)
				{
					//apply the game object to a variable
					entryData = monstersStore[i] as GameObject;

					//if gameObject is null, skip check
					if(entryData == null) {
						continue;
					}

					//get the posiiton of the monster
					holdPos = entryData.transform.position;
					//and zero it's z
					holdPos.z = 0;

					//calculate the distance between the monster and the spell
					holdDistance = Vector3.Distance(holdPos, spellPos);

					//if the distance is less than the smallest recorder one, then make it the recorded one
					if(holdDistance <= smallestDistanceValue)
					{
						smallestDistanceValue = holdDistance;
						smallestDistanceObject = entryData;
					}
				}

				//if there is no object selected, then don't show the spell
				if(smallestDistanceObject == null) return;
				
				//Tweak the effect if the spark distance is right near the monster
				if(smallestDistanceObject.GetComponent(typeof(monsterControl)))
				{
					// Regular monsters that are already stunned are skipped. Bosses below have no
					// stun check and can be hit on every check.
					if(smallestDistanceValue <= SparkEffectDistance && !((monsterControl)smallestDistanceObject.GetComponent(typeof(monsterControl))).IsMonsterStunned())
					{
						AffectSelectedMonster(smallestDistanceObject, orient, pos);
						_usedCharges++; //increment the spell charge
						_usedChains = 0; //reset the value that holds the number of chains 
						MakeExplosion();
					}
				} else if(smallestDistanceObject.GetComponent(typeof(PumpkingControl))) {
					if(smallestDistanceValue <= SparkEffectDistance)
					{
						// Only set when zero, so repeated boss hits do not stack the delay; it is
						// cleared when the next check fires.
						if(_bossWait == 0) _bossWait = 2;
						AffectSelectedMonster(smallestDistanceObject, orient, pos);
						_usedCharges++; //increment the spell charge
						_usedChains = 0; //reset the value that holds the number of chains
						MakeExplosion();
					}
				} else if(smallestDistanceObject.GetComponent(typeof(GrayOgreControl))) {
					if(smallestDistanceValue <= SparkEffectDistance)
					{
						if(_bossWait == 0) _bossWait = 2;
						AffectSelectedMonster(smallestDistanceObject, orient, pos);
						_usedCharges++; //increment the spell charge
						_usedChains = 0; //reset the value that holds the number of chains
						MakeExplosion();
					}
				} else if(smallestDistanceObject.GetComponent(typeof(HornedTurtleControl))) {
					if(smallestDistanceValue <= SparkEffectDistance)
					{
						if(_bossWait == 0) _bossWait = 2;
						AffectSelectedMonster(smallestDistanceObject, orient, pos);
						_usedCharges++; //increment the spell charge
						_usedChains = 0; //reset the value that holds the number of chains
						MakeExplosion();
					}
				} else if(smallestDistanceObject.GetComponent(typeof(SandGolemControl))) {
					if(smallestDistanceValue <= SparkEffectDistance)
					{
						if(_bossWait == 0) _bossWait = 2;
						AffectSelectedMonster(smallestDistanceObject, orient, pos);
						_usedCharges++; //increment the spell charge
						_usedChains = 0; //reset the value that holds the number of chains
						MakeExplosion();
					}
				} else if(smallestDistanceObject.GetComponent(typeof(IceBearControl))) {
					if(smallestDistanceValue <= SparkEffectDistance)
					{
						if(_bossWait == 0) _bossWait = 2;
						AffectSelectedMonster(smallestDistanceObject, orient, pos);
						_usedCharges++; //increment the spell charge
						_usedChains = 0; //reset the value that holds the number of chains
						MakeExplosion();
					}
				} else if(smallestDistanceObject.GetComponent(typeof(BansheeHealthControl))) {
					if(smallestDistanceValue <= SparkEffectDistance)
					{
						if(_bossWait == 0) _bossWait = 2;
						AffectSelectedMonster(smallestDistanceObject, orient, pos);
						_usedCharges++; //increment the spell charge
						_usedChains = 0; //reset the value that holds the number of chains
						MakeExplosion();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// after appying the effect, then proceed with the chect nearly monster one
	/// </summary>
	public virtual void AffectSelectedMonster(GameObject theMonster, string orientation, int position)
	{
		Array monstersStore;
		// Chain targets come from the whole orientation, not just the quadrant used to find the
		// first target.
		monstersStore = MonsterPosition.GetAllMonstersFromOrientation(orientation);
		if(monstersStore == null) return;
		
		// Slot 0 is the direct target. The counter stops growing at MaxChainMonsters, so at most
		// MaxChainMonsters monsters are hit, e.g. 3 means the target plus two chained.
		GameObject[] chainPath = new GameObject[MaxChainMonsters + 1];
		
		//store the original object
		chainPath[0] = theMonster;
		
		//Counter for amount of chained monsters found
		int counter = 1;
		
		//Temp variables
		GameObject entryData;
		float holdChainDistance;
		// localCounter is never reset between links, so the candidates found from all links share
		// these MaxChainMonsters slots.
		GameObject[] closestMonsters = new GameObject[MaxChainMonsters];
		int localCounter = 0;
		bool isNew;
		int queueValue;
		
		int listLength = (MaxChainMonsters + 1);
		int directDamage;
		int chainDamage;
		
		// Each pass first tries to extend the path from chainPath[i], then damages chainPath[i]
		// and draws its link to the next one.
		for(int i = 0; i<listLength; i++)
		{
			//if we don't have enough monsters in the queue
			if(counter < MaxChainMonsters)
			{
				//get the monsters in range
				for(int scan = 0; scan < monstersStore.length; scan++)
				{
					//apply the game object to a variable
					entryData = monstersStore[scan] as GameObject;
					
					//if the function is being called on the current monsters, skip
					if(entryData == null || entryData == chainPath[i] || chainPath[i] == null) {
						// A null chainPath[i] means the path ended early, so there is nothing to
						// measure from.
						continue;
					}
					
					//get the distance to the monster, etc
					holdChainDistance = Vector3.Distance(entryData.transform.position, chainPath[i].transform.position);
					
					//add it to the array
					if(holdChainDistance <= ChainEffectDistance && localCounter < MaxChainMonsters)
					{
						closestMonsters[localCounter] = entryData;
						localCounter++;
						
						//if the counter reaches max chain monster, we have enough monsters
						if(localCounter == MaxChainMonsters) {
							break;
						}
					}
				}
				
				//now fill the path with available monsters
				for(int addPath = 0; addPath < MaxChainMonsters; addPath++)
				{
					isNew = true;
					
					//scan the previous queue for duplicates
					for(queueValue = 0; queueValue < counter; queueValue++)
					{
						//if duplicate is flagged, break out of the loop
						if(closestMonsters[addPath] == chainPath[queueValue] || closestMonsters[addPath] == null)
						{
							isNew = false;
							break;
						}
					}
					
					//if there's not any duplicate occurances, we add the monster to the queue
					if(isNew)
					{
						chainPath[counter] = closestMonsters[addPath];
						counter++;
						
						//if the counter reaches max chain monster, we have enough monsters
						if(counter == MaxChainMonsters) {
							break;
						}
					}
				}
			}
			
			//process the damage value
			if(chainPath[i] == null)
			{
				// Unfilled slots take no damage and draw no effect.
				continue;
			} else {
				
				//if the damage dealt is in water level multiply base damage
				directDamage = DirectDamage;
				chainDamage = ChainDamage;
				
				// Water level doubles both damages by default. The int cast truncates, e.g. 7 *
				// 1.5 = 10.5 becomes 10.
				if(GUIControl.sceneToLoad == "Kingdom3")
				{
					directDamage = (int)(directDamage * WaterLevelMultiplier);
					chainDamage = (int)(chainDamage * WaterLevelMultiplier);
				}
				
				// Only the first target takes DirectDamage; every chained monster takes
				// ChainDamage.
				if(i == 0)
				{
					if(chainPath[i].GetComponent(typeof(monsterControl)))
					{
						// The flying multiplier applies only to regular monsters and stacks with
						// the water one. DirectDamage 10 on water against a flyer gives 10 * 2 * 2
						// = 40.
						if(((monsterControl)chainPath[i].GetComponent(typeof(monsterControl))).monsterData.IsFlying)
						{
							((monsterControl)chainPath[i].GetComponent(typeof(monsterControl))).setDamage(directDamage * FlyingMultiplier);
						} else {
							((monsterControl)chainPath[i].GetComponent(typeof(monsterControl))).setDamage(directDamage);
						}
					} else if(chainPath[i].GetComponent(typeof(PumpkingControl)))
					{
						((PumpkingControl)chainPath[i].GetComponent(typeof(PumpkingControl))).SetDamage(directDamage);
					} else if(chainPath[i].GetComponent(typeof(GrayOgreControl)))
					{
						((GrayOgreControl)chainPath[i].GetComponent(typeof(GrayOgreControl))).SetDamage(directDamage);
					} else if(chainPath[i].GetComponent(typeof(HornedTurtleControl)))
					{
						((HornedTurtleControl)chainPath[i].GetComponent(typeof(HornedTurtleControl))).SetDamage(directDamage);
					} else if(chainPath[i].GetComponent(typeof(SandGolemControl)))
					{
						((SandGolemControl)chainPath[i].GetComponent(typeof(SandGolemControl))).SetDamage(directDamage);
					} else if(chainPath[i].GetComponent(typeof(IceBearControl)))
					{
						((IceBearControl)chainPath[i].GetComponent(typeof(IceBearControl))).SetDamage(directDamage);
					} else if(chainPath[i].GetComponent(typeof(BansheeHealthControl)))
					{
						((BansheeHealthControl)chainPath[i].GetComponent(typeof(BansheeHealthControl))).SetDamage(directDamage);
					}
				} else {
					if(chainPath[i].GetComponent(typeof(monsterControl)))
					{
						if(((monsterControl)chainPath[i].GetComponent(typeof(monsterControl))).monsterData.IsFlying)
						{
							((monsterControl)chainPath[i].GetComponent(typeof(monsterControl))).setDamage(chainDamage * FlyingMultiplier);
						} else {
							((monsterControl)chainPath[i].GetComponent(typeof(monsterControl))).setDamage(chainDamage);
						}
					} else if(chainPath[i].GetComponent(typeof(PumpkingControl)))
					{
						((PumpkingControl)chainPath[i].GetComponent(typeof(PumpkingControl))).SetDamage(chainDamage);
					} else if(chainPath[i].GetComponent(typeof(GrayOgreControl)))
					{
						((GrayOgreControl)chainPath[i].GetComponent(typeof(GrayOgreControl))).SetDamage(chainDamage);
					} else if(chainPath[i].GetComponent(typeof(HornedTurtleControl)))
					{
						((HornedTurtleControl)chainPath[i].GetComponent(typeof(HornedTurtleControl))).SetDamage(chainDamage);
					} else if(chainPath[i].GetComponent(typeof(SandGolemControl)))
					{
						((SandGolemControl)chainPath[i].GetComponent(typeof(SandGolemControl))).SetDamage(chainDamage);
					} else if(chainPath[i].GetComponent(typeof(IceBearControl)))
					{
						((IceBearControl)chainPath[i].GetComponent(typeof(IceBearControl))).SetDamage(chainDamage);
					} else if(chainPath[i].GetComponent(typeof(BansheeHealthControl)))
					{
						((BansheeHealthControl)chainPath[i].GetComponent(typeof(BansheeHealthControl))).SetDamage(chainDamage);
					}
				}
				
				//process the stun point and animation
				if(chainPath[i].GetComponent(typeof(monsterControl)))
				{
					((monsterControl)chainPath[i].GetComponent(typeof(monsterControl))).MakeStunned(StunDuration);
					((monsterControl)chainPath[i].GetComponent(typeof(monsterControl))).AddParticleEffect(StunEffects);
					((monsterControl)chainPath[i].GetComponent(typeof(monsterControl))).setMonsterEffectTime(StunDuration);
					((monsterControl)chainPath[i].GetComponent(typeof(monsterControl))).MakeChangeColorStun(StunColor);
				}
				
				//process the effect
				GameObject newEffect = (GameObject)Object.Instantiate(ExplosionEffect, chainPath[i].transform.position, ExplosionEffect.transform.rotation);
				if(!newEffect.activeInHierarchy)newEffect.SetActive(true);
				
				// Each copy removes itself after 3 seconds, so repeated hits do not pile up
				// objects.
				newEffect.AddComponent(typeof(DestroyAfterTime));
				((DestroyAfterTime)newEffect.GetComponent(typeof(DestroyAfterTime))).SecondsToDestroy = 3.0f;
				newEffect.transform.position = new Vector3(newEffect.transform.position.x, newEffect.transform.position.y, newEffect.transform.position.z - 0.2f);
				
				//process the chain
				if(i < (MaxChainMonsters - 1) && chainPath[i + 1] != null)
				{
					GameObject newObj = (GameObject)Object.Instantiate(ChainObject, chainPath[i].transform.position, ChainObject.transform.rotation);
					GameObject resizeFrom = null;
					
					//Get the middle point between the two monsters
					float hypotenuzeDistance = 0;
					// The chain sits at the midpoint of the two monsters. The z scale set below
					// equals their distance, so it spans them end to end.
					newObj.transform.position = Vector3.Lerp(chainPath[i].transform.position, chainPath[i + 1].transform.position, 0.5f);
					hypotenuzeDistance = Vector3.Distance(chainPath[i].transform.position, chainPath[i + 1].transform.position);
					
					//check if current object is more left
					if(chainPath[i].transform.position.x < newObj.transform.position.x)
					{
						resizeFrom = chainPath[i];
					} else {
						resizeFrom = chainPath[i + 1];
					}
					
					//look at the target monster
					newObj.transform.LookAt(resizeFrom.transform);
					
					newObj.transform.localScale = new Vector3(newObj.transform.localScale.x, newObj.transform.localScale.y, hypotenuzeDistance);
					newObj.transform.position = new Vector3(newObj.transform.position.x, newObj.transform.position.y, -0.2f);
				}
			}
		}
	}
	
	/// <summary>
	/// Hide the sparks based off of an example of the function ShowSparks
	/// </summary>
	public virtual void HideSparks()
	{
		if(SparkEffects != null && SparkEffects.activeInHierarchy)
		{
			SparkEffects.SetActive(false);
		}
	}

	/// <summary>
	/// start function
	/// </summary>
	public virtual void Start()
	{
		SetStartValues();
		ShowSparks();
	}
	
	/// <summary>
	/// for every frame, follow the mouse, check nearby monsters and when it's relased, hide the spark
	/// </summary>
	public virtual void Update()
	{
		// This timer is never reset, so a spell instance works for at most SparkDuration seconds
		// after it is created.
		_sparkTimer += Time.deltaTime;
		if(_isActive && _sparkTimer < SparkDuration)
		{
			if(Input.GetMouseButton(0))
			{
				FollowMouse();
				CheckNearbyMonsters();
			}
			if(Input.GetMouseButtonUp(0))
			{
				HideSparks();
				_isActive = false;
			}
		} else {
			HideSparks();
		}
	}
}
