/*
 * Drives one enemy through an integer state machine kept in monsterData.monsterState: state 0
 * shows a single frame, 1 walks toward the centre, 2 attacks, 3 plays out death and 4 side-steps
 * into a neighbouring quadrant. Unity's Update calls ControledUpdate, which runs that state's
 * handlers only while GUIControl.currentState is 1, and every half second calls UpdateQuadrant to
 * update the shared MonsterPosition registry and look for a target. Damage arrives through
 * setDamage or SetDarkInfernoDamage, which update the HP bar and floating numbers; a lethal hit
 * sets state 3, which monsterDying finishes. The monster reads and writes static counters in
 * ManageLevel and GUIControl, so each spawn, kill or removal must keep ManageLevel.monstersInLevel
 * balanced. Start has to run before the other methods, because it looks up the mesh, the HP bar
 * and the animation component that they use without null checks.
 */
using UnityEngine;

[System.Serializable]
public class monsterControl : UnityEngine.MonoBehaviour {
	public MonsterData monsterData;
	public MonsterPosition monsterPosition;
	public MonsterEffect monsterEffect;
	public MonsterSound monsterSound;
	public LevelQuadrants levelQuadrants;
	public GUIControl guiControl;
	/// <summary>
	/// Tag that getMonsterHPBar looks for among the direct children when Start sets monsterHPBar.
	/// </summary>
	public string monsterHPBarTagName = "hpBar";
	public GameObject monsterHPBar;
	/// <summary>
	/// Must be assigned in the inspector, because Start, changeSizeBarHP and setDamage call
	/// SetActive on it without checking for null.
	/// </summary>
	public GameObject monsterHPBarRed;
	/// <summary>
	/// Start sets this to MonsterPosition.centerPoint; moveMonsterToCenter steps toward it with z
	/// replaced by the end depth of the current orientation.
	/// </summary>
	public Vector3 monsterDestination;
	public GameObject monsterShadow;
	public GameObject monsterTarget;
	/// <summary>
	/// Movement multiplier used by every movement formula; UpdateQuadrant resets it to 1 whenever
	/// the monster changes orientation or ring.
	/// </summary>
	public float speedModifier = 1f;
	/// <summary>
	/// Chance from 0 to 1 of ignoring a hit; DodgeAttack turns it into a whole percentage, so 0.25
	/// makes a quarter of hits miss. UpdateQuadrant resets it to 0 on each orientation or ring
	/// change.
	/// </summary>
	public float dodgeChance = 0f;
	public GameObject DamageNumbers;
	/// <summary>
	/// Time.time of the last non-explosive attack; the next one fires once Time.time is past this
	/// value plus monsterAttackDelay.
	/// </summary>
	private float sinceLastAttack = 0f;
	/// <summary>
	/// changeMonsterAnimation rebuilds the animation only when monsterState differs from this
	/// value. ControledUpdate writes 1 or 4 here while walking, so a later switch to attack or
	/// death still counts as a change.
	/// </summary>
	private int lastMonsterState = 0;						
	
	/// <summary>
	/// Fetched in Start with GetComponentInChildren, so it is null until Start has run.
	/// </summary>
	private animationControl monsterAnimation; 
	
	/// <summary>
	/// Time.time when death began; monsterDying measures both timeToDisappear and the 10-second
	/// destroy from it.
	/// </summary>
	private float startTime;
	/// <summary>
	/// Seconds after death before monsterDying hides the sprite and bar parts and removes the
	/// shadow and particles. The GameObject itself is destroyed 10 seconds after death, so a value
	/// above 10 means the hiding never happens.
	/// </summary>
	public float timeToDisappear = 3f;
	
	public MoneyControl moneyControl;
	
	/// <summary>
	/// Optional prefab that monsterDying spawns once, half a second into dying, raised 2 units and
	/// parented to the monster.
	/// </summary>
	public GameObject WaterFallSplash;
	/// <summary>
	/// Set to -100 after the splash spawns, so it cannot climb past 0.5 again within the monster's
	/// remaining lifetime of at most 10 seconds.
	/// </summary>
	private float _waterSplashTimer = 0f;
	
	/// <summary>
	/// Time.time when the current timed effect started; ControledUpdate keeps the effect while
	/// monsterEffect.getTime() is still larger than the time elapsed since then.
	/// </summary>
	private float effectTimer = 0f;
	private float returner = 0f;
	/// <summary>
	/// The single effect instance attached to this monster; AddParticleEffect destroys any previous
	/// one before it creates a new one.
	/// </summary>
	private GameObject effectParticles;
	
	/// <summary>
	/// Seconds left of the damage tint, counted down each frame. -1 marks that the normal colour
	/// has already been restored, so ControledUpdate does not call changeColor(1) every frame.
	/// </summary>
	private float colorChanged = 0f;
	
	private SoundControl _soundControl;
	
	/// <summary>
	/// Cached by setDamage from the child "particles_Blood_Floor"; FadeBloodColor reads its
	/// material, so a hit through setDamage must come before any fade.
	/// </summary>
	private Transform _bloodFloor;
	/// <summary>
	/// Counts up to 8 seconds; FadeBloodColor sets the floor blood alpha to 1 minus this value
	/// divided by 8.
	/// </summary>
	private float _bloodTimer = 0f;
	/// <summary>
	/// Set by SpecialControledUpdate while dying, so ControledUpdate keeps fading the blood;
	/// FadeBloodColor clears it when the fade reaches 8 seconds.
	/// </summary>
	private bool _specialDeath = false;
	
	/// <summary>
	/// First child whose name contains "Gold"; HideGold hides it in Start, and setDamage shows it
	/// with the gold amount on death.
	/// </summary>
	private GameObject _theGold;
	
	/// <summary>
	/// Becomes true in moveMonsterToCenter once the monster is within 25.5 units of the origin;
	/// while it is false, attackTarget sends the monster back to walking.
	/// </summary>
	private bool _canAttack = false;
	
	/// <summary>
	/// Point that ObjectsInLevel returns for the chosen target; every projectile receives it
	/// through SetTargetCollider.
	/// </summary>
	private Vector3 _attackedCollider;
	private float _attackDistance = 0f;
	
	/// <summary>
	/// Seconds since the last grunt roll; when it is exactly 0, MakeRandomNoise draws a new
	/// interval into _nextRandomGrunt.
	/// </summary>
	private float _randomNoiseTimer = 0f;
	private float _nextRandomGrunt = 0f;
	
	/// <summary>
	/// Makes WalkToDirection choose the walk frames only once per leg. The attack state resets it,
	/// and so does arrival in MoveToNextQuadrant.
	/// </summary>
	private bool _animationChanged = false;
	
	/// <summary>
	/// Limits UpdateQuadrant and the HP check to one run every half second.
	/// </summary>
	private float _checkCounter = 0f;
	
	/// <summary>
	/// Target point for the side-step of state 4. Start sets it to the spawn depth with x and y at
	/// 0, and MoveToNextQuadrant clears x and y on arrival but keeps z.
	/// </summary>
	private Vector3 _moveTo = new Vector3(0,0,0);
	
	/// <summary>
	/// Set on a lethal hit so that later calls to setDamage and HealMonster return at once and
	/// death rewards are not given twice.
	/// </summary>
	private bool _isDead = false;
	
	/// <summary>
	/// Detonation countdown for explosive monsters. Once it detonates it is set to 1000, and the
	/// removal follows when it passes 1000.3.
	/// </summary>
	private float _detonationTimer = 0;
	
	/// <summary>
	/// Stun state: elapsed and total stun time, a timer for each 0.5-second shake step, and the x
	/// position the shake returns to.
	/// </summary>
	private bool _isStunned = false;
	private float _stunnedTimer = 0;
	private float _stunnedMaxTime = 0;
	private float _stunAnimationTimer = 0;
	private float _startStunPositionX = 0;
	
	/// <summary>
	/// First child whose name contains "Shape", found by FindMesh. It is raised for flying
	/// monsters, lowered while dying, and used as the spawn point for floating numbers.
	/// </summary>
	private GameObject _theMesh;
	
	/// <summary>
	/// When set, the stun shake switches between _colorToChange and the default colour;
	/// IsStillStunned clears it when the stun ends.
	/// </summary>
	private bool _stunChangeColor = false;
	private Color _colorToChange;
	
	/// <summary>
	/// Floating numbers rotate through three slots: index 0 is shifted by minus this value on x,
	/// index 1 is not shifted, and index 2 is shifted by plus this value.
	/// </summary>
	private float _numberPosX = 4;
	private int _currentNumberIndex = 0;
	
	/// <summary>
	/// When above 0, setDamage multiplies incoming damage by it; at 0 damage is unchanged.
	/// </summary>
	private float _lightMultiplier = 0f;
	
	/// <summary>
	/// While true, the HP bar stays at full width, the blood tint and fade are skipped, and
	/// ControledUpdate reports each ring to DarkInfernoEffectControl.
	/// </summary>
	private bool _isDarkInferno =false;
	
	/// <summary>
	/// While true, ControledUpdate returns right after the stun check, so the monster stops moving,
	/// attacking, making noise, counting down effects and checking quadrants.
	/// </summary>
	private bool _isFrozen = false;
	
	/// <summary>
	/// Clamps the HP from monsterData to 0, so callers never see a negative value after overkill
	/// damage.
	/// </summary>
	public virtual float GetHP() {
		float returner = monsterData.getCurrentHP();
		if(returner < 0)
			returner = 0;
		return returner;
	}
	
	/// <summary>
	/// Records the stun length and the current x that IsStillStunned shakes around. It also narrows
	/// the walk range to one frame so the sprite holds still; IsStillStunned sets the range back to
	/// 8 frames when the stun ends.
	/// </summary>
	public virtual void MakeStunned(float theTime) {
		_stunnedMaxTime = theTime;
		_stunnedTimer = 0;
		_isStunned = true;
		_startStunPositionX = transform.position.x;
		
		if(monsterAnimation!=null)
			monsterAnimation.walkAnimationEnd = monsterAnimation.walkAnimationStart+1;
	}
	
	/// <summary>
	/// Turns on the tint switching during the shake. It only has a visible effect while a stun from
	/// MakeStunned is running, and it is switched off when that stun ends.
	/// </summary>
	public virtual void MakeChangeColorStun(Color theColor) {
		_stunChangeColor = true;
		_colorToChange = theColor;
	}
	
	public virtual bool IsMonsterStunned() {
		return _isStunned;
	}
	
	/// <summary>
	/// Does nothing for a dead monster. Otherwise it applies the heal through monsterData.SetHeal
	/// and resizes the bar with changeSizeBarHP, which also hides the bar if HP returns exactly to
	/// full.
	/// </summary>
	public virtual void HealMonster(int theAmount) {
		if(_isDead)
		return;
		float newHP = monsterData.SetHeal(theAmount);
		
		Transform greenLife = null;
		Transform damageShape = null;
		Transform monsterSprite = null;
		foreach(Transform childTransform in transform) {
			if(childTransform.name == "GUI_hp_green_small_mesh") {
				damageShape = childTransform;
			}
			else if(childTransform.name.Contains("Shape")) {
				monsterSprite = childTransform;
			}
		}
		
		changeSizeBarHP();
	}
	
	public virtual void SetLightMultiplier(float newValue) {
		_lightMultiplier = newValue;	
	}
	
	/// <summary>
	/// setDamage(0) is used only to read the HP before the real hit. Death is handled only when HP
	/// crosses from above 0 to 0 or below, so hits on a monster that is already dead do not repeat
	/// the bookkeeping. For example, 5 HP and 8 damage gives -3 and one death. This path skips the
	/// dodge roll, the light multiplier, gold and the monstersInLevel decrement.
	/// </summary>
	public virtual void SetDarkInfernoDamage(int theDamage) {
		int oldHP = (int)monsterData.setDamage(0);
		float newHP = monsterData.setDamage(theDamage);
		
		ManageDamageNumbers(theDamage);
		
		if(oldHP > 0 && newHP <= 0) {
			_isDead = true;
			MonsterPosition.DropRawMonster(gameObject, monsterData.monsterOrientation, monsterData.monsterPosition);
			startTime = Time.time;
			setMonsterState(3);
			GUIControl.DeadCounter ++;
		}
	}
	
	public virtual void SetDarkInferno(bool newValue) {
		_isDarkInferno = newValue;
	}
	
	/// <summary>
	/// Points _moveTo at the neighbouring orientation's quadrant on the same ring; the monster
	/// state is not changed here.
	/// </summary>
	public virtual void ForceNewMoveTo(bool isLeft) {
		string newOrientation = GetCloseOrientation(monsterData.monsterOrientation, isLeft);
		_moveTo = LevelQuadrants.getFromQuadrant(newOrientation, monsterData.monsterPosition);
	}
	
	/// <summary>
	/// Passing true hides both HP bars and pins the animation to frame 0 of atlas1 with loop mode
	/// 1. Passing false only clears the flag, and the animation is restored by the next
	/// state-driven change.
	/// </summary>
	public virtual void MakeFrozen(bool newValue) {
		bool newFrozen = true;
		if(newValue == newFrozen) {
			_isFrozen = true;
			
			if(monsterHPBar != null && monsterHPBar.activeInHierarchy) {}
			monsterHPBar.SetActive(false);
			
			if(monsterHPBarRed != null && monsterHPBarRed.activeInHierarchy) 
				monsterHPBarRed.SetActive(false);
			
			Material atlasMaterial = monsterAnimation.atlas1;
			monsterAnimation.walkAnimationStart = 0;
			monsterAnimation.walkAnimationEnd = 1;
			monsterAnimation.changeMaterial(atlasMaterial,1);
			monsterAnimation.animationLoop = 1;
		}
		else 
			_isFrozen = false;
	}
	
	/// <summary>
	/// Gives both blood particle children the monster's BloodColor. It moves the animated blood to
	/// the mesh position, which is raised for flying monsters, and 0.2 units nearer on z. _theMesh
	/// must already be set, so Start calls it after FindMesh.
	/// </summary>
	public virtual void SetBloodPosition() {
		if(_isDarkInferno)
			return;
		foreach(Transform children in transform) {
			if(children.name == "particles_Blood_Animated") {
				children.renderer.material.SetColor("_Color", Color.grey);
        		children.renderer.material.SetColor("_Emission", monsterEffect.BloodColor);
        		children.renderer.material.SetColor("_SpecColor", Color.grey);
				children.transform.position = _theMesh.transform.position;
				children.transform.position = new Vector3(children.transform.position.x,children.transform.position.y,children.transform.position.z-0.2f);
			}
			else if(children.name == "particles_Blood_Floor") {
				children.renderer.material.SetColor("_Color", Color.grey);
        		children.renderer.material.SetColor("_Emission", monsterEffect.BloodColor);
        		children.renderer.material.SetColor("_SpecColor", Color.grey);
			}
		}
	}
	
	/// <summary>
	/// Spawns a DamageNumbers prefab at the mesh, or at the root if there is no mesh, and shows the
	/// damage on it. The shared slot index makes three hits in a row drift left, stay centred and
	/// drift right, and then the pattern repeats.
	/// </summary>
	public virtual void ManageDamageNumbers(int theDamage) {
		GameObject newNumber = null;
		if(_theMesh != null)
			newNumber = GameObject.Instantiate(DamageNumbers, _theMesh.transform.position, DamageNumbers.transform.rotation) as GameObject;
		else
			newNumber = GameObject.Instantiate(DamageNumbers, transform.position, DamageNumbers.transform.rotation) as GameObject;
		TextMesh textMesh = newNumber.GetComponent(typeof(TextMesh)) as TextMesh;
		textMesh.text = theDamage.ToString();
		
		if(_currentNumberIndex == 0) {
			GenericAnimations animationMesh = newNumber.GetComponent(typeof(GenericAnimations)) as GenericAnimations;
			animationMesh.MoveRelativeTo.x = -_numberPosX;
		}
		else if(_currentNumberIndex == 2) {
			GenericAnimations animationMesh = newNumber.GetComponent(typeof(GenericAnimations)) as GenericAnimations;
			animationMesh.MoveRelativeTo.x = _numberPosX;
		}
		
		_currentNumberIndex ++;
		if(_currentNumberIndex>2)
			_currentNumberIndex=0;
	}
	
	/// <summary>
	/// Called every frame while stunned. It returns true to make ControledUpdate skip the rest of
	/// the frame. Every 0.5 seconds it moves x between the start x and start x plus 0.1, so a
	/// 2-second stun makes about four moves. After the stun time it puts x back, restores the
	/// 8-frame walk range, clears the tint and returns false.
	/// </summary>
	public virtual bool IsStillStunned() {
		bool returner = true;
		
		_stunnedTimer += Time.deltaTime;
		_stunAnimationTimer += Time.deltaTime;
		
		if(_stunAnimationTimer > 0.5f) {
			_stunAnimationTimer = 0;
			
			// An exact float comparison works here, because every write sets x either to
			// _startStunPositionX or to that value plus 0.1.
			if(transform.position.x != _startStunPositionX) {
				Vector3 backPosition = transform.position;
				backPosition.x = _startStunPositionX;
				transform.position = backPosition;
				
				if(_stunChangeColor) {
					monsterAnimation.SetDefaultColorByColor(_colorToChange);  
	            	monsterAnimation.changeColor(1);
				}
			}
			else {
				Vector3 shakePosition = transform.position;
				shakePosition.x = transform.position.x + 0.1f;
				transform.position = shakePosition;
				
				if(_stunChangeColor) {
					monsterAnimation.SetDefaultColor(1);  
	            	monsterAnimation.changeColor(1);
				}
			}
		}
		
		if(_stunnedTimer > _stunnedMaxTime) {
			returner = false;
			_isStunned = false;
			
			Vector3 endPosition = transform.position;
			endPosition.x = _startStunPositionX;
			transform.position = endPosition;
			
			monsterAnimation.walkAnimationEnd = monsterAnimation.walkAnimationStart+8;
			
			if(_stunChangeColor) {
				_stunChangeColor = false;
				monsterAnimation.SetDefaultColor(1);  
	            monsterAnimation.changeColor(1);
			}
		}
		return returner;
	}
	
	/// <summary>
	/// Caches and hides the first child whose name contains "Gold". If there is none, _theGold
	/// stays null and the death path shows no gold amount.
	/// </summary>
	public virtual void HideGold() {
		Transform child = null;
		foreach(Transform childTr in transform) {
			child = childTr as Transform;
			if(child.name.Contains("Gold")) {
				_theGold = child.gameObject;
				if(_theGold.activeInHierarchy) {
					_theGold.SetActive(false);
				}
				break;
			}
		}
	}
	
	public virtual void SetDefaultColor(int newValue) {
		if(monsterAnimation!=null) {
			monsterAnimation.SetDefaultColor(newValue);  
		    monsterAnimation.changeColor(1);
		}
	}
	
	/// <summary>
	/// SpecialSlow is a factor in all three movement formulas, so 0 stops the monster and 0.5
	/// halves its speed.
	/// </summary>
	public virtual void SetSpecialSlow(float newSlowValue) {
		monsterEffect.SpecialSlow = newSlowValue;
	}
	
	/// <summary>
	/// Player-tagged objects are child colliders, so their parent becomes the target; the monster
	/// state is not changed.
	/// </summary>
	public virtual void NewAttacker(GameObject newToAttack) {
		if(newToAttack.tag == "Player")
			monsterTarget = newToAttack.transform.parent.gameObject;
	}
	
	/// <summary>
	/// Only moves a walking monster (state 1) into state 2; every other state is left as it is.
	/// </summary>
	public virtual void StopAttacking() {
		if(monsterData.monsterState == 1)
			monsterData.monsterState = 2;
	}
	
	/// <summary>
	/// Alpha falls linearly over 8 seconds: after 2 seconds it is 1 minus 0.25, which is 0.75. At 8
	/// seconds the timer stops, the alpha stays 0 and _specialDeath is cleared.
	/// </summary>
	public virtual void FadeBloodColor() {
		if(_isDarkInferno)
			return;
		_bloodTimer += Time.deltaTime;
		if(_bloodTimer >= 8) {
			_bloodTimer = 8;
			_specialDeath = false;
		}
		
		float bAlpha=0f;
		float holder = _bloodTimer/8;
		float newHolder = 1-holder;
		float timer = newHolder;
		
		bAlpha = timer;
		
		Color color = _bloodFloor.renderer.material.color;
		color.a = bAlpha;
		_bloodFloor.renderer.material.color = color;
	}
	
	/// <summary>
	/// Stores the duration in monsterEffect and the start time here; ControledUpdate compares the
	/// two each frame to decide when the effect ends.
	/// </summary>
	public virtual void setMonsterEffectTime(float newTime) {
		monsterEffect.setTime(newTime);
		effectTimer = Time.time;
	}
	
	/// <summary>
	/// Returns the first direct child carrying monsterHPBarTagName, or null if none matches.
	/// </summary>
	public virtual GameObject getMonsterHPBar() {
		foreach (Transform child in transform) {
			if(child.tag == monsterHPBarTagName ) {
				return child.gameObject;
			}
		}
		return null;
	}
	
	/// <summary>
	/// The bar width is the HP fraction times 0.5, so full HP gives 0.5 and 40% gives 0.2. Both
	/// bars appear when HP drops below 1 and hide again at exactly 1. Under Dark Inferno the width
	/// is fixed at 0.5.
	/// </summary>
	public virtual void changeSizeBarHP() {
		float hpToChange = monsterData.getPercentageHP()*0.5f;
		if(_isDarkInferno)
			hpToChange = 0.5f;
		if(monsterHPBar!=null && !monsterHPBar.activeInHierarchy && monsterData.getPercentageHP()<1){
			monsterHPBar.SetActive(true);
			monsterHPBarRed.SetActive(true);
		}
		else if(monsterHPBar!=null && monsterHPBar.activeInHierarchy && monsterData.getPercentageHP()==1) {
			monsterHPBar.SetActive(false);
			monsterHPBarRed.SetActive(false);
		} 
		if(monsterHPBar != null)
			monsterHPBar.transform.localScale = new Vector3(hpToChange, 1, 0.5f);
	}
	
	public virtual GameObject getSelf() {
		return gameObject;
	}
	
	/// <summary>
	/// Picks the z depth for a compass orientation; mirrored pairs share a value, and any unknown
	/// string falls back to the N depth.
	/// </summary>
	public virtual float getMonsterEndDepth(string orientation) {
		return ((orientation=="N")? MonsterPosition.N_endDepth:
		((orientation=="NE" || orientation=="NW")? MonsterPosition.NEW_endDepth:
		((orientation=="E" || orientation=="W")? MonsterPosition.EW_endDepth:
		((orientation=="SE" || orientation=="SW")? MonsterPosition.SEW_endDepth:
		((orientation=="S")? MonsterPosition.S_endDepth:
		MonsterPosition.N_endDepth)))));
	}
	
	/// <summary>
	/// Example: a dodgeChance of 0.3 becomes 30, and Random.Range(0,100) returns 0 to 99, so rolls
	/// 0 to 29 dodge, which is 30%. A chance of 1 or more always dodges and 0 never does. A dodge
	/// also shows a "Miss!" text.
	/// </summary>
	public virtual bool DodgeAttack() {
		int realChance = (int)(dodgeChance * 100);
		int random = Random.Range(0,100);
		
		if(random < realChance) {
			ManageMissText();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Uses the same prefab and slot rotation as ManageDamageNumbers and shares _currentNumberIndex
	/// with it, so misses and hits take turns in the same three positions.
	/// </summary>
	public virtual void ManageMissText() {
		GameObject newNumber = null;
		if(_theMesh != null)
			newNumber = GameObject.Instantiate(DamageNumbers, _theMesh.transform.position, DamageNumbers.transform.rotation) as GameObject;
		else
			newNumber = GameObject.Instantiate(DamageNumbers, transform.position, DamageNumbers.transform.rotation) as GameObject;
		TextMesh textMesh = newNumber.GetComponent(typeof(TextMesh)) as TextMesh;
		textMesh.text = "Miss!";
		textMesh.color = Color.white;
		
		if(_currentNumberIndex == 0) {
			GenericAnimations animationMesh = newNumber.GetComponent(typeof(GenericAnimations)) as GenericAnimations;
			animationMesh.MoveRelativeTo.x = -_numberPosX;
		}
		else if(_currentNumberIndex == 2) {
			GenericAnimations animationMesh = newNumber.GetComponent(typeof(GenericAnimations)) as GenericAnimations;
			animationMesh.MoveRelativeTo.x = _numberPosX;
		}
		
		_currentNumberIndex ++;
		if(_currentNumberIndex>2)
			_currentNumberIndex=0;
	}
	
	/// <summary>
	/// The dodge is rolled before the death check. The light multiplier is applied next, and then
	/// monsterData.setDamage returns the new HP.
	/// </summary>
	public virtual void setDamage(float damage) {
		
		if(DodgeAttack())
			return;
		
		if(_isDead)
			return;
		
		if(_lightMultiplier > 0)
			damage *= _lightMultiplier;
		
		float newHP = monsterData.setDamage(damage);
		
		Transform damageParticlesBloodFloor = null;
		Transform damageShape = null;
		Transform monsterSprite = null;
		// One pass over the children: it plays the blood burst unless the monster is already
		// dying, caches the floor blood for the fade, and finds the green bar mesh that the death
		// path depends on.
		foreach(Transform childTransform in transform) {
			if(childTransform.name == "particles_Blood_Animated") {
				if(monsterData.monsterState != 3)
					childTransform.particleSystem.Play();
			}
			else if(childTransform.name == "particles_Blood_Floor") {
				damageParticlesBloodFloor = childTransform;
				_bloodFloor = childTransform;
			}
			else if(childTransform.name == "GUI_hp_green_small_mesh") {
				damageShape = childTransform;
			}
			else if(childTransform.name.Contains("Shape")) {
				monsterSprite = childTransform;
			}
		}
		// Uses tint 2 for the hit flash; ControledUpdate changes it back to tint 1 after
		// monsterEffect.damageTime seconds.
		if(monsterSprite!=null && monsterAnimation)
			monsterAnimation.changeColor(2);
		
		colorChanged = monsterEffect.damageTime;
		
		// Floating numbers show the damage truncated to an int, so 7.9 displays as 7.
		ManageDamageNumbers((int)damage);
		
		// _isDead is set first, so any later hit returns early.
		if(newHP <= 0) {
			_isDead = true;
			// A monster killed from full HP still has hidden bars. Turning them on here lets the
			// red bar check below decrement monstersInLevel in that case too.
			if(!monsterHPBarRed.activeInHierarchy) {
				monsterHPBar.SetActive(true);
				monsterHPBarRed.SetActive(true);
			}
			// The green bar mesh works as a once-only flag, because it is switched off below. The
			// child "GUI_hp_green_small_mesh" must exist, or this line fails.
			if(damageShape.gameObject.activeInHierarchy) {
				
				MonsterPosition.DropRawMonster(gameObject, monsterData.monsterOrientation, monsterData.monsterPosition);
			
				// monsterData.gold was already scaled by GUIControl.GoldMultiplier in Start.
				MoneyControl.addMoney(monsterData.gold);
				
				damageParticlesBloodFloor.particleSystem.Play();
				
				if(_theGold != null) {
					_theGold.gameObject.SetActive(true);
					TextMesh aText = _theGold.GetComponentInChildren(typeof(TextMesh)) as TextMesh;
					aText.text = monsterData.gold.ToString();
				}
				
				damageShape.gameObject.SetActive(false);
				
				if(monsterHPBarRed.gameObject.activeInHierarchy) {
					monsterHPBarRed.gameObject.SetActive(false);
					
					ManageLevel.monstersInLevel --;
				}
			
				// Starts the death timer and switches to state 3, so from the next frame
				// monsterDying and the death animation take over.
				startTime = Time.time;
				setMonsterState(3);
				GUIControl.DeadCounter ++;
			}
			
			
		}
		else {
			changeSizeBarHP();
		}
		
		
	}
	
	/// <summary>
	/// Sets the 8-frame attack range for the current orientation, using the same table as state 2
	/// in changeMonsterAnimation. Western orientations reuse the eastern frames with orientation
	/// -1. The explosive path calls it every frame.
	/// </summary>
	public virtual void ForceAttackAnimation() {
		Material atlasMaterial = null;
		int orientation = 1;
		if(monsterData.monsterOrientation == "N") {
			atlasMaterial = monsterAnimation.atlas1;
			monsterAnimation.attackAnimationStart = 8;
			monsterAnimation.attackAnimationEnd = 16;
		}
		else if(monsterData.monsterOrientation == "NE" || monsterData.monsterOrientation == "NW") {
			atlasMaterial = monsterAnimation.atlas1;
			if(monsterData.monsterOrientation == "NW")
				orientation = -1;
			
			monsterAnimation.attackAnimationStart = 32;
			monsterAnimation.attackAnimationEnd = 40;
		}
		else if(monsterData.monsterOrientation == "E" || monsterData.monsterOrientation == "W") {
			atlasMaterial = monsterAnimation.atlas1;
			if(monsterData.monsterOrientation == "W")
				orientation = -1;
			
			monsterAnimation.attackAnimationStart = 56;
			monsterAnimation.attackAnimationEnd = 64;
		}
		else if(monsterData.monsterOrientation == "SE" || monsterData.monsterOrientation == "SW") {
			atlasMaterial = monsterAnimation.atlas2;
			if(monsterData.monsterOrientation == "SW")
				orientation = -1;
			
			monsterAnimation.attackAnimationStart = 16;
			monsterAnimation.attackAnimationEnd = 24;
		}
		else if(monsterData.monsterOrientation == "S") {
			atlasMaterial = monsterAnimation.atlas2;
			
			monsterAnimation.attackAnimationStart = 40;
			monsterAnimation.attackAnimationEnd = 48;
		}
		
		monsterAnimation.changeMaterial(atlasMaterial, orientation);
		monsterAnimation.animationLoop = 2;
	}
	
	/// <summary>
	/// Acts only when monsterState has changed since the last call. It then picks an atlas, a frame
	/// range, a facing sign of 1 or -1 and a loop mode. Western facings mirror the eastern frames;
	/// for example, walking (state 1) while facing "W" gives atlas1 frames 48 to 56 with
	/// orientation -1. State 0 uses a one-frame range, state 2 uses loop mode 2, and state 3 uses
	/// loop mode 3 and plays the death sound.
	/// </summary>
	public virtual void changeMonsterAnimation() {
		Material atlasMaterial = null;
		int orientation = 1;
		int loop = 0;
		
		if(monsterData.monsterState != lastMonsterState) {
			lastMonsterState = monsterData.monsterState;
			if(lastMonsterState == 0) {
				loop = 1;
				if(monsterData.monsterOrientation == "N") {
					atlasMaterial = monsterAnimation.atlas1;
					monsterAnimation.walkAnimationStart = 0;
					monsterAnimation.walkAnimationEnd = 1;
				}
				else if(monsterData.monsterOrientation == "NE" || monsterData.monsterOrientation == "NW") {
					atlasMaterial = monsterAnimation.atlas1;
					if(monsterData.monsterOrientation == "NW")
						orientation = -1;
					
					monsterAnimation.walkAnimationStart = 24;
					monsterAnimation.walkAnimationEnd = 25;
				}
				else if(monsterData.monsterOrientation == "E" || monsterData.monsterOrientation == "W") {
					atlasMaterial = monsterAnimation.atlas1;
					if(monsterData.monsterOrientation == "W")
						orientation = -1;
					
					monsterAnimation.walkAnimationStart = 48;
					monsterAnimation.walkAnimationEnd = 49;
				}
				else if(monsterData.monsterOrientation == "SE" || monsterData.monsterOrientation == "SW") {
					atlasMaterial = monsterAnimation.atlas2;
					if(monsterData.monsterOrientation == "SW")
						orientation = -1;
					
					monsterAnimation.walkAnimationStart = 8;
					monsterAnimation.walkAnimationEnd = 9;
				}
				else if(monsterData.monsterOrientation == "S") {
					atlasMaterial = monsterAnimation.atlas2;
					
					monsterAnimation.walkAnimationStart = 32;
					monsterAnimation.walkAnimationEnd = 33;
				}
			}
			if(lastMonsterState == 1) {
				loop = 1;
				if(monsterData.monsterOrientation == "N") {
					atlasMaterial = monsterAnimation.atlas1;
					monsterAnimation.walkAnimationStart = 0;
					monsterAnimation.walkAnimationEnd = 8;
				}
				else if(monsterData.monsterOrientation == "NE" || monsterData.monsterOrientation == "NW") {
					atlasMaterial = monsterAnimation.atlas1;
					if(monsterData.monsterOrientation == "NW")
						orientation = -1;
					
					monsterAnimation.walkAnimationStart = 24;
					monsterAnimation.walkAnimationEnd = 32;
				}
				else if(monsterData.monsterOrientation == "E" || monsterData.monsterOrientation == "W") {
					atlasMaterial = monsterAnimation.atlas1;
					if(monsterData.monsterOrientation == "W")
						orientation = -1;
					
					monsterAnimation.walkAnimationStart = 48;
					monsterAnimation.walkAnimationEnd = 56;
				}
				else if(monsterData.monsterOrientation == "SE" || monsterData.monsterOrientation == "SW") {
					atlasMaterial = monsterAnimation.atlas2;
					if(monsterData.monsterOrientation == "SW")
						orientation = -1;
					
					monsterAnimation.walkAnimationStart = 8;
					monsterAnimation.walkAnimationEnd = 16;
				}
				else if(monsterData.monsterOrientation == "S") {
					atlasMaterial = monsterAnimation.atlas2;
					
					monsterAnimation.walkAnimationStart = 32;
					monsterAnimation.walkAnimationEnd = 40;
				}
			}
			if(lastMonsterState == 2) {
				loop = 2;
				if(monsterData.monsterOrientation == "N") {
					atlasMaterial = monsterAnimation.atlas1;
					monsterAnimation.attackAnimationStart = 8;
					monsterAnimation.attackAnimationEnd = 16;
				}
				else if(monsterData.monsterOrientation == "NE" || monsterData.monsterOrientation == "NW") {
					atlasMaterial = monsterAnimation.atlas1;
					if(monsterData.monsterOrientation == "NW")
						orientation = -1;
					
					monsterAnimation.attackAnimationStart = 32;
					monsterAnimation.attackAnimationEnd = 40;
				}
				else if(monsterData.monsterOrientation == "E" || monsterData.monsterOrientation == "W") {
					atlasMaterial = monsterAnimation.atlas1;
					if(monsterData.monsterOrientation == "W")
						orientation = -1;
					
					monsterAnimation.attackAnimationStart = 56;
					monsterAnimation.attackAnimationEnd = 64;
				}
				else if(monsterData.monsterOrientation == "SE" || monsterData.monsterOrientation == "SW") {
					atlasMaterial = monsterAnimation.atlas2;
					if(monsterData.monsterOrientation == "SW")
						orientation = -1;
					
					monsterAnimation.attackAnimationStart = 16;
					monsterAnimation.attackAnimationEnd = 24;
				}
				else if(monsterData.monsterOrientation == "S") {
					atlasMaterial = monsterAnimation.atlas2;
					
					monsterAnimation.attackAnimationStart = 40;
					monsterAnimation.attackAnimationEnd = 48;
				}
			}
			if(lastMonsterState == 3) {
				loop = 3;
				MakeDeathNoise();
				if(monsterData.monsterOrientation == "N") {
					atlasMaterial = monsterAnimation.atlas1;
					monsterAnimation.dieAnimationStart = 16;
					monsterAnimation.dieAnimationEnd = 24;
				}
				else if(monsterData.monsterOrientation == "NE" || monsterData.monsterOrientation == "NW") {
					atlasMaterial = monsterAnimation.atlas1;
					if(monsterData.monsterOrientation == "NW")
						orientation = -1;
					
					monsterAnimation.dieAnimationStart = 40;
					monsterAnimation.dieAnimationEnd = 48;
				}
				else if(monsterData.monsterOrientation == "E" || monsterData.monsterOrientation == "W") {
					atlasMaterial = monsterAnimation.atlas2;
					if(monsterData.monsterOrientation == "W")
						orientation = -1;
					
					monsterAnimation.dieAnimationStart = 0;
					monsterAnimation.dieAnimationEnd = 8;
				}
				else if(monsterData.monsterOrientation == "SE" || monsterData.monsterOrientation == "SW") {
					atlasMaterial = monsterAnimation.atlas2;
					if(monsterData.monsterOrientation == "SW")
						orientation = -1;
					
					monsterAnimation.dieAnimationStart = 24;
					monsterAnimation.dieAnimationEnd = 32;
				}
				else if(monsterData.monsterOrientation == "S") {
					atlasMaterial = monsterAnimation.atlas2;
					
					monsterAnimation.dieAnimationStart = 48;
					monsterAnimation.dieAnimationEnd = 56;
				}
			}
			// For state 4 the frames depend on both the facing and lastRotation (1 or 2): one
			// side-step direction uses atlas1 frames 24 to 32 and the other uses atlas2 frames 8
			// to 16, with the facing sign chosen per case.
			if(lastMonsterState == 4) {
				loop = 1;
				if(monsterData.monsterOrientation == "N") {
					atlasMaterial = monsterAnimation.atlas1;
					monsterAnimation.walkAnimationStart = 24;
					monsterAnimation.walkAnimationEnd = 32;
					
					if(monsterData.lastRotation == 2)
						orientation= -1;
				}
				else if(monsterData.monsterOrientation == "NE" || monsterData.monsterOrientation == "NW") {
					
					if(monsterData.lastRotation == 1) {
						if(monsterData.monsterOrientation == "NE") {
						atlasMaterial = monsterAnimation.atlas1;
						monsterAnimation.walkAnimationStart = 24;
						monsterAnimation.walkAnimationEnd = 32;
						}
						else {
							atlasMaterial = monsterAnimation.atlas2;
							monsterAnimation.walkAnimationStart = 8;
							monsterAnimation.walkAnimationEnd = 16;
						}
					}
					else if(monsterData.lastRotation == 2) {
						if(monsterData.monsterOrientation == "NW")
						{
							atlasMaterial = monsterAnimation.atlas2;
							monsterAnimation.walkAnimationStart = 8;
							monsterAnimation.walkAnimationEnd = 16;
						}
						else {
							atlasMaterial = monsterAnimation.atlas1;
							monsterAnimation.walkAnimationStart = 24;
							monsterAnimation.walkAnimationEnd = 32;
						}
						
						orientation = -1;
					}
				}
				else if(monsterData.monsterOrientation == "E" || monsterData.monsterOrientation == "W") {
					
					if(monsterData.lastRotation == 1) {
						if(monsterData.monsterOrientation == "E")
						{
							atlasMaterial = monsterAnimation.atlas2;
							monsterAnimation.walkAnimationStart = 8;
							monsterAnimation.walkAnimationEnd = 16;
						}
						else {
							atlasMaterial = monsterAnimation.atlas1;
							monsterAnimation.walkAnimationStart = 24;
							monsterAnimation.walkAnimationEnd = 32;
						}
					}
					else if(monsterData.lastRotation == 2) {
						
						if(monsterData.monsterOrientation == "W")
						{
							atlasMaterial = monsterAnimation.atlas1;
							monsterAnimation.walkAnimationStart = 24;
							monsterAnimation.walkAnimationEnd = 32;
						}
						else {
							atlasMaterial = monsterAnimation.atlas2;
							monsterAnimation.walkAnimationStart = 8;
							monsterAnimation.walkAnimationEnd = 16;
						}
							
						orientation = -1;
					}
				}
				else if(monsterData.monsterOrientation == "SE" || monsterData.monsterOrientation == "SW") {
					
					if(monsterData.lastRotation == 1) {
						
						if(monsterData.monsterOrientation == "SE")
						{
							atlasMaterial = monsterAnimation.atlas2;
							monsterAnimation.walkAnimationStart = 8;
							monsterAnimation.walkAnimationEnd = 16;
						}
						else {
							atlasMaterial = monsterAnimation.atlas1;
							monsterAnimation.walkAnimationStart = 24;
							monsterAnimation.walkAnimationEnd = 32;
						}
						
						orientation = -1;
					}
					else if(monsterData.lastRotation == 2) {
						
						if(monsterData.monsterOrientation == "SW")
						{
							atlasMaterial = monsterAnimation.atlas1;
							monsterAnimation.walkAnimationStart = 24;
							monsterAnimation.walkAnimationEnd = 32;
						}
						else {
							atlasMaterial = monsterAnimation.atlas2;
							monsterAnimation.walkAnimationStart = 8;
							monsterAnimation.walkAnimationEnd = 16;
						}
						
					}
					
					
				}
				else if(monsterData.monsterOrientation == "S") {
					atlasMaterial = monsterAnimation.atlas2;
					
					monsterAnimation.walkAnimationStart = 8;
					monsterAnimation.walkAnimationEnd = 16; 
					
					if(monsterData.lastRotation == 1)
						orientation = -1;
					
				}
			}
			
			// If the orientation matches no branch, atlasMaterial is still null when it is passed
			// here.
			monsterAnimation.changeMaterial(atlasMaterial, orientation);
			monsterAnimation.animationLoop = loop;
		}
	}
	
	/// <summary>
	/// Each frame the monster moves mov × deltaTime × speedModifier × SpecialSlow units, so mov 4
	/// at 0.02 seconds with both factors at 1 gives 0.08 units. z is held at the end depth of the
	/// orientation.
	/// </summary>
	public virtual void moveMonsterToCenter() {
		
		float deltaDistance = monsterData.mov * Time.deltaTime * speedModifier * monsterEffect.SpecialSlow;
		Vector3 newMove = monsterDestination;
		newMove.z=getMonsterEndDepth(monsterData.monsterOrientation);
		transform.position = Vector3.MoveTowards(transform.position,newMove, deltaDistance);
		
		// The first time the monster is within 25.5 units of the origin, it switches to state 2
		// and enables attacking; _canAttack makes this happen only once.
		if(!_canAttack)
			if(Vector3.Distance(transform.position,new Vector3(0,0,0)) < 25.5f) {
			if(monsterDestination != null)
				monsterData.monsterState=2;
			
			MakeMonsterAttack(true);
		}
	}
	
	/// <summary>
	/// Looks up the point next to the current quadrant on the same ring, by facing and ring (1, 2
	/// or 3). lastRotation 1 gives the counter-clockwise neighbour, as GetCloseOrientation with
	/// isLeft does, and 2 gives the clockwise one. Any unmatched combination returns the zero
	/// vector.
	/// </summary>
	public virtual Vector3 getDodgeDirection() {
		Vector3 returner = new Vector3();
		if(monsterData.monsterOrientation=="N") {
			if(monsterData.monsterPosition == 3) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.NW_outerQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.NE_outerQuadrant_L;
			}
			else if(monsterData.monsterPosition == 2) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.NW_middleQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.NE_middleQuadrant_L;
			}
			else if(monsterData.monsterPosition == 1) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.NW_innerQuadrant;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.NE_innerQuadrant;
			}
		}
		else if(monsterData.monsterOrientation=="NE") {
			if(monsterData.monsterPosition == 3) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.N_outerQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.E_outerQuadrant_L;
			}
			else if(monsterData.monsterPosition == 2) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.N_middleQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.E_middleQuadrant_L;
			}
			else if(monsterData.monsterPosition == 1) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.N_innerQuadrant;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.E_innerQuadrant;
			}
		}
		else if(monsterData.monsterOrientation=="E") {
			if(monsterData.monsterPosition == 3) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.NE_outerQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.SE_outerQuadrant_L;
			}
			else if(monsterData.monsterPosition == 2) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.NE_middleQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.SE_middleQuadrant_L;
			}
			else if(monsterData.monsterPosition == 1) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.NE_innerQuadrant;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.SE_innerQuadrant;
			}
		}
		else if(monsterData.monsterOrientation=="SE") {
			if(monsterData.monsterPosition == 3) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.E_outerQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.S_outerQuadrant_L;
			}
			else if(monsterData.monsterPosition == 2) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.E_middleQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.S_middleQuadrant_L;
			}
			else if(monsterData.monsterPosition == 1) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.E_innerQuadrant;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.S_innerQuadrant;
			}
		}
		else if(monsterData.monsterOrientation=="S") {
			if(monsterData.monsterPosition == 3) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.SE_outerQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.SW_outerQuadrant_L;
			}
			else if(monsterData.monsterPosition == 2) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.SE_middleQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.SW_middleQuadrant_L;
			}
			else if(monsterData.monsterPosition == 1) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.SE_innerQuadrant;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.SW_innerQuadrant;
			}
		}
		else if(monsterData.monsterOrientation=="SW") {
			if(monsterData.monsterPosition == 3) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.S_outerQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.W_outerQuadrant_L;
			}
			else if(monsterData.monsterPosition == 2) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.S_middleQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.W_middleQuadrant_L;
			}
			else if(monsterData.monsterPosition == 1) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.S_innerQuadrant;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.W_innerQuadrant;
			}
		}
		else if(monsterData.monsterOrientation=="W") {
			if(monsterData.monsterPosition == 3) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.SW_outerQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.NW_outerQuadrant_L;
			}
			else if(monsterData.monsterPosition == 2) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.SW_middleQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.NW_middleQuadrant_L;
			}
			else if(monsterData.monsterPosition == 1) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.SW_innerQuadrant;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.NW_innerQuadrant;
			}
		}
		else if(monsterData.monsterOrientation=="NW") {
			if(monsterData.monsterPosition == 3) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.W_outerQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.N_outerQuadrant_L;
			}
			else if(monsterData.monsterPosition == 2) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.W_middleQuadrant_L;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.N_middleQuadrant_L;
			}
			else if(monsterData.monsterPosition == 1) {
				if(monsterData.lastRotation == 1) 
					returner = LevelQuadrants.W_innerQuadrant;
				else if(monsterData.lastRotation == 2)
					returner = LevelQuadrants.N_innerQuadrant;
			}
		}
		
		return returner;
	}
	
	/// <summary>
	/// On the first call of a dodge it picks side 1 or 2, since the integer Random.Range excludes
	/// 3, and caches the destination. MoveTowards lands exactly on the target, so the equality test
	/// ends the dodge, returns to walking and clears lastRotation for the next dodge.
	/// </summary>
	public virtual void dodgeLeftOrRight() {
		if(monsterData.lastRotation == 0) {
			int random = Random.Range(1,3);
			monsterData.lastRotation = random;
			
			monsterData.lastDestination = getDodgeDirection();
		}
		
		float deltaDistance = monsterData.mov * Time.deltaTime * speedModifier * monsterEffect.SpecialSlow;
		transform.position = Vector3.MoveTowards(transform.position,monsterData.lastDestination, deltaDistance);
		
		if(transform.position == monsterData.lastDestination) {
			monsterData.monsterState = 1;
			monsterData.lastRotation = 0;
		}
	}
	
	public virtual void MakeMonsterAttack(bool newValue) {
		_canAttack = newValue;
	}
	
	/// <summary>
	/// Only a walking or attacking monster accepts a new target; as in NewAttacker, the parent of
	/// the Player-tagged collider becomes the target.
	/// </summary>
	public virtual void setAttackTarget(GameObject targetObject) {
		if(monsterData.monsterState == 1 || monsterData.monsterState == 2)
			if(targetObject.tag=="Player") {
				monsterTarget = targetObject.transform.parent.gameObject;
				monsterData.monsterState = 2;
			}
	}
	
	/// <summary>
	/// With no target, no permission to attack, or a target carrying ThornsOfNature, the monster
	/// goes back to walking. Non-explosive monsters strike at most once per monsterAttackDelay,
	/// either in melee or with a projectile, and the target's tag picks the handling: castle,
	/// summon, or anything else as a barricade. Explosive monsters play the attack animation until
	/// DetonationTime, deal damage once, spawn an explosion, and remove themselves 0.3 seconds
	/// later.
	/// </summary>
	public virtual void attackTarget() {
		if(monsterTarget == null || !_canAttack || ((ThornsOfNature)monsterTarget.GetComponent(typeof(ThornsOfNature)))) {
			monsterData.monsterState = 1;
		}
		else {
			float distance = 0;
			GameObject newEater = null;
			
			if(!monsterData.IsExplosive) {
				// Example: with a delay of 1.5 and a last attack at 10.0, the next attack fires on
				// the first frame after 11.5.
				if(Time.time > sinceLastAttack + monsterData.monsterAttackDelay)
				{
					sinceLastAttack = Time.time;
					if(monsterTarget != null && (healthControl)monsterTarget.GetComponent(typeof(healthControl)) != null)
					{
						GameObject monsterObjectProjectile = null;
						monsterAnimation.ChangeIdleState(false);
						if(monsterTarget.tag == "castle") {
							if(monsterData.monsterProjectile == null) {
								// When the castle's setDamage returns false, the monster drops to
								// state 0. The first monster to reach this point stores a clone of
								// itself in GUIControl.LastMonster, and later monsters skip the
								// clone because the slot is already filled.
								if(!((castleControl)monsterTarget.GetComponent(typeof(castleControl))).setDamage(monsterData.monsterAttack)) {
									setMonsterState(0);
									if(GUIControl.LastMonster == null) {
										newEater = GameObject.Instantiate(gameObject, transform.position, transform.rotation) as GameObject; 
										GUIControl.LastMonster = newEater;
									}
								}
							}
							else {
								// Every projectile is given the launcher, facing, origin, range,
								// target, target point and attack value, so it can fly and apply
								// the damage without this monster.
								monsterObjectProjectile = GameObject.Instantiate(monsterData.monsterProjectile, transform.position, transform.rotation) as GameObject; 
								((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).SetLauncher(gameObject);
								((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).rotateToOrientation(monsterData.monsterOrientation);
								((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).originPosition = transform.position;
								((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).distance = monsterData.attackRange;
								((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).setTarget(monsterTarget);
								((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).SetTargetCollider(_attackedCollider);
								
								((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).attackPoints = monsterData.monsterAttack;
								
							}
						}
						else if(monsterTarget.tag == "summon") {
							if(monsterData.monsterProjectile == null) {
								// One unit is taken off the measured distance before it is
								// compared with attackRange, which makes the reach slightly
								// longer.
								distance = ObjectsInLevel.GetDistanceFromObject(transform.position, monsterTarget, monsterData.monsterOrientation) - 1;
								if(((SummonMonster)monsterTarget.GetComponent(typeof(SummonMonster)))) {
									// A melee hit on a summon falls back to walking if the
									// summon's SetDamage returns false or the summon is out of
									// range.
									if(!((SummonMonster)monsterTarget.GetComponent(typeof(SummonMonster))).SetDamage((int)monsterData.monsterAttack) || distance > monsterData.attackRange)
										setMonsterState(1);
								}
								else if(((DragonSummonControl)monsterTarget.GetComponent(typeof(DragonSummonControl)))) {
									if(!((DragonSummonControl)monsterTarget.GetComponent(typeof(DragonSummonControl))).SetDamage((int)monsterData.monsterAttack) || distance > monsterData.attackRange)
										setMonsterState(1);
								}
							}
							else {
								distance = ObjectsInLevel.GetDistanceFromObject(transform.position, monsterTarget, monsterData.monsterOrientation) - 1;
								if(distance > monsterData.attackRange)
								{
									setMonsterState(1);
								}
								else {
									monsterObjectProjectile = GameObject.Instantiate(monsterData.monsterProjectile, transform.position, transform.rotation) as GameObject; 
									((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).SetLauncher(gameObject);
									((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).rotateToOrientation(monsterData.monsterOrientation);
									((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).originPosition = transform.position;
									((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).distance = monsterData.attackRange;
									((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).setTarget(monsterTarget);
									((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).SetTargetCollider(_attackedCollider);
									
									((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).attackPoints = monsterData.monsterAttack;
								}
							}
						}
						else {
							if(monsterData.monsterProjectile == null) {
								// Any target that is neither a castle nor a summon is treated as a
								// barricade; a false result from its SetDamage sends the monster
								// back to walking.
								if(!((BarricadeControl)monsterTarget.GetComponent(typeof(BarricadeControl))).SetDamage(monsterData.monsterAttack)) {
									setMonsterState(1);
								}
							}
							else {
								monsterObjectProjectile = GameObject.Instantiate(monsterData.monsterProjectile, transform.position, transform.rotation) as GameObject; 
								((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).SetLauncher(gameObject);
								((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).rotateToOrientation(monsterData.monsterOrientation);
								((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).originPosition = transform.position;
								((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).distance = monsterData.attackRange;
								((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).setTarget(monsterTarget);
								((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).SetTargetCollider(_attackedCollider);
								
								((monsterProjectile)monsterObjectProjectile.GetComponent(typeof(monsterProjectile))).attackPoints = monsterData.monsterAttack;
								
							}
						}
						
						MakeAttackNoise();
					}
				}
			}
			else {
				bool exploded = false;
				// The attack sound plays only on the first frame of the countdown, because the
				// timer is 0 only then.
				if(_detonationTimer == 0)
					MakeAttackNoise();
				ForceAttackAnimation();
				_detonationTimer += Time.deltaTime;
				
				// The upper limit of 1000 makes detonation happen once: the timer jumps to 1000
				// here, and after that only the removal branch can match.
				if(_detonationTimer > monsterData.DetonationTime && _detonationTimer < 1000) {
					
					_detonationTimer = 1000;
					
					if(monsterTarget != null && (healthControl)monsterTarget.GetComponent(typeof(healthControl)) != null)
					{
						monsterAnimation.ChangeIdleState(false);
						if(monsterTarget.tag == "castle") {
							GameObject newMonster = null;
							if(!((castleControl)monsterTarget.GetComponent(typeof(castleControl))).setDamage(monsterData.monsterAttack)) {
								
								if(GUIControl.LastMonster == null) {
									newMonster = GameObject.Instantiate(gameObject, transform.position, transform.rotation) as GameObject; 
									GUIControl.LastMonster = newMonster;
								}
							}
							exploded = true;
							
						}
						else if(monsterTarget.tag == "summon") {
							distance = ObjectsInLevel.GetDistanceFromObject(transform.position, monsterTarget, monsterData.monsterOrientation) - 1;
							if(((SummonMonster)monsterTarget.GetComponent(typeof(SummonMonster)))) {
								if(((SummonMonster)monsterTarget.GetComponent(typeof(SummonMonster))).SetDamage((int)monsterData.monsterAttack) && distance > monsterData.attackRange)
								{
									
								}
							}
							else if(((DragonSummonControl)monsterTarget.GetComponent(typeof(DragonSummonControl)))) {
								((DragonSummonControl)monsterTarget.GetComponent(typeof(DragonSummonControl))).SetDamage((int)monsterData.monsterAttack);
							}
							exploded = true;
						}
						else {
							if(!((BarricadeControl)monsterTarget.GetComponent(typeof(BarricadeControl))).SetDamage(monsterData.monsterAttack)) {
							
							}
							exploded = true;
						}
						// The explosion spawns only when the target has a healthControl component.
						CreateExplosion();
					}
				}
				else if(_detonationTimer > 1000.3f) {
					Dissapear();
				}
				
				
			}
			
		}
	}
	
	/// <summary>
	/// Spawns the explosion effect 0.2 units nearer on z than the monster, using the prefab's own
	/// rotation.
	/// </summary>
	public virtual void CreateExplosion() {
		GameObject explo = GameObject.Instantiate(monsterData.ExplosionEffect, transform.position, monsterData.ExplosionEffect.transform.rotation) as GameObject;
		explo.transform.position = new Vector3(explo.transform.position.x, explo.transform.position.y, explo.transform.position.z-0.2f);
	}
	
	/// <summary>
	/// Immediate removal: it takes the monster out of the position registry, counts a death,
	/// decrements monstersInLevel and declares the game won if this was the last monster of the
	/// last wave. No gold is given, unlike a kill through setDamage.
	/// </summary>
	public virtual void Dissapear() {
		
		MonsterPosition.DropRawMonster(gameObject, monsterData.monsterOrientation, monsterData.monsterPosition);
		GUIControl.DeadCounter ++;
		ManageLevel.monstersInLevel --;
		if(ManageLevel.isLastWave && ManageLevel.monstersInLevel == 0) {
			ManageLevel.isGameEnded = true;
			ManageLevel.isGameWon = true;
		}
		Destroy(gameObject);
	}
	
	public virtual void setMonsterState(int newState) {
		monsterData.monsterState = newState;
	}
	
	/// <summary>
	/// Called every frame in state 3. It slides the mesh back to local origin at 10 units per
	/// second, so flying monsters drop, and spawns the splash once after half a second. After
	/// timeToDisappear it hides the sprite and bar parts, removes the shadow and effects, and
	/// checks for a win on every frame. At 10 seconds the GameObject is destroyed.
	/// </summary>
	public virtual void monsterDying() {
		_theMesh.transform.localPosition = Vector3.MoveTowards(_theMesh.transform.localPosition, new Vector3(0,0,0), Time.deltaTime * 10);
		_waterSplashTimer += Time.deltaTime;
		
		if(_waterSplashTimer > 0.5f) {
			GameObject desPart = null;
			_waterSplashTimer = -100;
		
			if(WaterFallSplash != null) {
				desPart = GameObject.Instantiate(WaterFallSplash, transform.position, WaterFallSplash.transform.rotation) as GameObject;
		
				desPart.transform.position = new Vector3(desPart.transform.position.x, desPart.transform.position.y+2, desPart.transform.position.z);
				desPart.transform.parent = transform;
			}
		}
		
		if(Time.time - startTime > timeToDisappear) {
			foreach(Transform child in transform) {
				
				if(child.tag=="shape" && child.gameObject.activeInHierarchy) {
					child.gameObject.SetActive(false);
				}
				else if(child.name=="GUI_hp_blue_small_mesh" && child.gameObject.activeInHierarchy) {
					child.gameObject.SetActive(false);
				}
				else if(child.name=="GUI_hp_frame_small_mesh" && child.gameObject.activeInHierarchy) {
					child.gameObject.SetActive(false);
				}
			}
			
			if(monsterShadow != null) 
				Destroy(monsterShadow);
			
			if(ManageLevel.isLastWave && ManageLevel.monstersInLevel == 0) {
				ManageLevel.isGameEnded = true;
				ManageLevel.isGameWon = true;
			}
			
			DestroyMonsterParticles();
		}
		
		if(Time.time - startTime > 10) {
			Destroy(gameObject);
		}
		
	}
	
	/// <summary>
	/// Forces the side-step state 4.
	/// </summary>
	public virtual void mountainReaction() {
		setMonsterState(4);
	}
	
	/// <summary>
	/// The roll is a float from 0.1 to 1, so a chance of 0.5 plays the sound about 44% of the time
	/// ((0.5-0.1)/0.9), and a chance of 0.1 or less never plays it.
	/// </summary>
	public virtual void MakeSpawnNoise() {
		if(monsterSound.SpawnSound != null && monsterSound.SpawnSoundChance>0) {
			float reProc = Random.Range(0.1f, 1f);
			if(reProc < monsterSound.SpawnSoundChance)
				AudioSource.PlayClipAtPoint(monsterSound.SpawnSound, gameObject.transform.position);
		}
	}
	
	/// <summary>
	/// A new interval between RandomGruntPossibleMin and RandomGruntPossibleMax is drawn whenever
	/// the timer is back at 0. When the interval ends, the grunt is rolled with the same 0.1 to 1
	/// float roll as the spawn sound and is never played while the monster is attacking.
	/// </summary>
	public virtual void MakeRandomNoise() {
		if(monsterSound.RandomGrunt != null && monsterSound.RandomGruntChance>0) {
			if(_randomNoiseTimer == 0)
				_nextRandomGrunt = Random.Range(monsterSound.RandomGruntPossibleMin, monsterSound.RandomGruntPossibleMax);
			
			_randomNoiseTimer += Time.deltaTime;
			
			if(_randomNoiseTimer > _nextRandomGrunt) {
				_randomNoiseTimer = 0;
				
				float reProc = Random.Range(0.1f, 1f);
				if(reProc < monsterSound.RandomGruntChance && monsterData.monsterState != 2)
					AudioSource.PlayClipAtPoint(monsterSound.RandomGrunt, gameObject.transform.position); 
			}
			
		}
	}
	
	public virtual void MakeAttackNoise() {
		if(monsterSound.AttackNoise != null)
		AudioSource.PlayClipAtPoint(monsterSound.AttackNoise, gameObject.transform.position);
	}
	
	public virtual void MakeDeathNoise() {
		if(monsterSound.DeathNoise != null)
		AudioSource.PlayClipAtPoint(monsterSound.DeathNoise, gameObject.transform.position);
	}
	
	/// <summary>
	/// Uses zero-based index monsterPosition-2, which is the ring whose number is one below the
	/// monster's ring. On ring 1 it returns 0 without a lookup. Callers treat a result of 4 as a
	/// reason to side-step.
	/// </summary>
	public virtual int CheckNextQuadrant() {
		int returner = 0;
		if(monsterData.monsterPosition > 1)
			returner = UsedDefenses.GetFromQuadrant(monsterData.monsterOrientation, monsterData.monsterPosition-2);
		return returner;
	}
	
	/// <summary>
	/// Uses zero-based index monsterPosition-1 for the monster's own ring.
	/// </summary>
	public virtual int CheckCurrentQuadrant() {
		return UsedDefenses.GetFromQuadrant(monsterData.monsterOrientation, monsterData.monsterPosition-1);
	}
	
	public virtual void ForcePositionUpdate() {
		MonsterPosition.AddRawMonster(gameObject, monsterData.monsterOrientation, monsterData.monsterPosition);
	}
	
	/// <summary>
	/// Runs only within 25.5 units of the origin. It snaps to the closest quadrant point and reads
	/// its orientation and ring from it. Defence values are looked up only when the monster is
	/// within 5 units of that point in x and y; otherwise both stay 0 and the update goes on. A
	/// value of 4 in either ring switches to state 4. Otherwise any change of orientation or ring
	/// moves the registry entry and resets speed and dodge, and then a new target is searched for.
	/// </summary>
	public virtual void UpdateQuadrant() {
		if(Vector3.Distance(transform.position,new Vector3(0,0,0)) < 25.5f) {
			Vector3 closestQ = LevelQuadrants.getClosestQuadrant(transform.position);
			
			string orientation = LevelQuadrants.getOrientation(closestQ);
			int postition = LevelQuadrants.getPosition(closestQ);
			
			int nextQ = 0;
			int curQ = 0;
			
			// On the outer ring the monster is added to the registry again under its stored
			// orientation and ring, unless it is dying.
			if(postition == 3 && monsterData.monsterState != 3)
				MonsterPosition.AddRawMonster(gameObject, monsterData.monsterOrientation, monsterData.monsterPosition);
			
			Vector3 ourPosition = transform.position;
			Vector3 theQPositon = closestQ;
			// z is set to 0 on both points because each orientation has its own depth, and only
			// the distance in x and y decides whether the monster is close enough to check the
			// defences.
			ourPosition.z = 0;
			theQPositon.z = 0;
					
			if(Vector3.Distance(theQPositon,ourPosition) < 5)
			{
				nextQ = CheckNextQuadrant();
				curQ = CheckCurrentQuadrant();
			}
			
			if(nextQ != 4 && curQ != 4) {
				if(orientation != monsterData.monsterOrientation) {
					// The registry entry is removed under the old key before the field changes and
					// added under the new one afterwards; if the order is changed, the entry is
					// left under the old key.
					MonsterPosition.DropRawMonster(gameObject,monsterData.monsterOrientation, monsterData.monsterPosition);
					monsterData.monsterOrientation = orientation;
					MonsterPosition.AddRawMonster(gameObject,monsterData.monsterOrientation, monsterData.monsterPosition);
					speedModifier = 1;
					dodgeChance = 0;
				}
	
				if(postition != monsterData.monsterPosition) {
					MonsterPosition.DropRawMonster(gameObject,monsterData.monsterOrientation, monsterData.monsterPosition);
					monsterData.monsterPosition = postition;
					MonsterPosition.AddRawMonster(gameObject,monsterData.monsterOrientation, monsterData.monsterPosition);
					speedModifier = 1;
					dodgeChance = 0;
				}
				FindObjectsToAttack();
			}
			else 
				monsterData.monsterState = 4;
		}
	}
	
	/// <summary>
	/// Takes the nearest object along the current orientation and targets it if it is within
	/// attackRange. Flying monsters ignore barricades. The target point is saved for projectiles.
	/// </summary>
	public virtual void FindObjectsToAttack() {
		GameObject closestObject = ObjectsInLevel.GetClosestObjectFrom(transform.position, monsterData.monsterOrientation);
		
		float theDistance = ObjectsInLevel.GetDistanceFromObject(transform.position, closestObject, monsterData.monsterOrientation);
		if(theDistance <= monsterData.attackRange) {
			if(monsterData.IsFlying && ((BarricadeControl)closestObject.GetComponent(typeof(BarricadeControl))))
				return;
			SetTargetToAttack(closestObject);
			_attackedCollider = ObjectsInLevel.GetPositionFromObject(closestObject, monsterData.monsterOrientation);
		}
	}
	
	/// <summary>
	/// The target is only taken while walking or attacking, so dying or side-stepping monsters are
	/// not pulled into an attack.
	/// </summary>
	public virtual void SetTargetToAttack(GameObject targetObject) {
		if(monsterData.monsterState == 1 || monsterData.monsterState == 2) {
			
			monsterTarget = targetObject;
			monsterData.monsterState = 2;
			
		}
	}
	
	/// <summary>
	/// Picks walk frames once per leg from the vector to _moveTo. The sign quadrant of the vector
	/// gives the broad direction, and a 0.3 ratio between the x and y sizes chooses between mostly
	/// vertical, mostly horizontal and diagonal frames. For example, (1,10) gives atlas2 frames 32
	/// to 40, (10,1) gives atlas1 frames 48 to 56 mirrored, and (5,5) gives atlas2 frames 8 to 16
	/// mirrored. The branch for negative x and positive y uses 0.25 in its first test.
	/// </summary>
	public virtual void WalkToDirection() {
		if(!_animationChanged) {
			Vector3 forceMove = _moveTo - transform.position;
			
			if(forceMove.x >= 0 && forceMove.y >= 0) {
				if(forceMove.x < forceMove.y*0.3f) {
					monsterAnimation.walkAnimationStart = 32;
					monsterAnimation.walkAnimationEnd = 40;
					monsterAnimation.changeMaterial(monsterAnimation.atlas2, 1);
				}
				else if(forceMove.x*0.3f > forceMove.y) {
					monsterAnimation.walkAnimationStart = 48;
					monsterAnimation.walkAnimationEnd = 56;
					monsterAnimation.changeMaterial(monsterAnimation.atlas1, -1);
				}
				else {
					monsterAnimation.walkAnimationStart = 8;
					monsterAnimation.walkAnimationEnd = 16;  
					monsterAnimation.changeMaterial(monsterAnimation.atlas2, -1);
				}
			}
			else if(forceMove.x >= 0 && forceMove.y <= 0) {
				if(forceMove.x < forceMove.y*-0.3f) {
					monsterAnimation.walkAnimationStart = 0;
					monsterAnimation.walkAnimationEnd = 8;
					monsterAnimation.changeMaterial(monsterAnimation.atlas1, 1);
				}
				else if(forceMove.x*0.3f > forceMove.y*-1) {
					monsterAnimation.walkAnimationStart = 48;
					monsterAnimation.walkAnimationEnd = 56;
					monsterAnimation.changeMaterial(monsterAnimation.atlas1, -1);
				}
				else {
					monsterAnimation.walkAnimationStart = 24;
					monsterAnimation.walkAnimationEnd = 32;
					monsterAnimation.changeMaterial(monsterAnimation.atlas1, -1);
				}
			
			}
			else if(forceMove.x <= 0 && forceMove.y <= 0) {
				if(forceMove.x*-1 < forceMove.y*-0.3f) {
					monsterAnimation.walkAnimationStart = 0;
					monsterAnimation.walkAnimationEnd = 8;
					monsterAnimation.changeMaterial(monsterAnimation.atlas1, 1);
				}
				else if(forceMove.x*-0.3f > forceMove.y*-1) {
					monsterAnimation.walkAnimationStart = 48;
					monsterAnimation.walkAnimationEnd = 56;
					monsterAnimation.changeMaterial(monsterAnimation.atlas1, 1);
				}
				else {
					monsterAnimation.walkAnimationStart = 24;
					monsterAnimation.walkAnimationEnd = 32;  
					monsterAnimation.changeMaterial(monsterAnimation.atlas1, 1);
				}
			}
			else if(forceMove.x <= 0 && forceMove.y >= 0) {
				if(forceMove.x*-1 < forceMove.y*0.25f) {
					monsterAnimation.walkAnimationStart = 32;
					monsterAnimation.walkAnimationEnd = 40;
					monsterAnimation.changeMaterial(monsterAnimation.atlas2, 1);
				}
				else if(forceMove.x*-0.3f > forceMove.y) {
					monsterAnimation.walkAnimationStart = 48;
					monsterAnimation.walkAnimationEnd = 56;
					monsterAnimation.changeMaterial(monsterAnimation.atlas1, 1);
				}
				else {
					monsterAnimation.walkAnimationStart = 8;
					monsterAnimation.walkAnimationEnd = 16;
					monsterAnimation.changeMaterial(monsterAnimation.atlas2, 1);
				}
			}
			
			monsterAnimation.animationLoop = 1;
			
			_animationChanged = true;
		}
		
	}
	
	/// <summary>
	/// Chooses a side once per side-step, while lastRotation is still 0. If the randomly chosen
	/// neighbour on the current ring returns 4, it switches to the other side without checking that
	/// one. The chosen side becomes lastRotation and the neighbour's quadrant point becomes
	/// _moveTo; for example, facing N with side 1 heads to NW.
	/// </summary>
	public virtual void DodgeToAnotherSide() {
		if(monsterData.lastRotation == 0) {
			string oLeft = GetCloseOrientation(monsterData.monsterOrientation, true);
			string oRight = GetCloseOrientation(monsterData.monsterOrientation, false);
			int aleat = Random.Range(1,3);
			
			int currentGo = 0;
			string monsterOrientation=null;
			
			if(aleat == 1) {
				currentGo = UsedDefenses.GetFromQuadrant(oLeft, monsterData.monsterPosition-1);
				monsterOrientation = oLeft;
				if(currentGo == 4) {
					aleat = 2;
					monsterOrientation = oRight;
				}
			}
			else if(aleat == 2) {
				currentGo = UsedDefenses.GetFromQuadrant(oRight, monsterData.monsterPosition-1);
				monsterOrientation = oRight;
				if(currentGo == 4) {
					aleat = 1;
					monsterOrientation = oLeft;
				}
			}
			
			monsterData.lastRotation = aleat;
			_moveTo = LevelQuadrants.getFromQuadrant(monsterOrientation, monsterData.monsterPosition);
		}
	}
	
	/// <summary>
	/// Returns the neighbouring compass point: isLeft gives the counter-clockwise one (N gives NW)
	/// and otherwise the clockwise one (N gives NE). Unknown input returns "N".
	/// </summary>
	public virtual string GetCloseOrientation(string theOrientation, bool isLeft) {
		return (theOrientation=="N")? ((isLeft)? "NW":"NE"):
		((theOrientation=="NE")? ((isLeft)? "N":"E"):
		((theOrientation=="E")? ((isLeft)? "NE":"SE"):
		((theOrientation=="SE")? ((isLeft)? "E":"S"):
		((theOrientation=="S")? ((isLeft)? "SE":"SW"):
		((theOrientation=="SW")? ((isLeft)? "S":"W"):
		((theOrientation=="W")? ((isLeft)? "SW":"NW"):
		((theOrientation=="NW")? ((isLeft)? "W":"N"):"N")))))));
	}
	
	/// <summary>
	/// Moves at the same speed formula as walking. Within 1 unit of the target it returns to
	/// walking, clears x and y of _moveTo but keeps z, and resets the animation flag and
	/// lastRotation so the next side-step chooses again.
	/// </summary>
	public virtual void MoveToNextQuadrant() {
		
		transform.position = Vector3.MoveTowards(transform.position, _moveTo, Time.deltaTime * monsterData.mov * speedModifier * monsterEffect.SpecialSlow);
		if(Vector3.Distance(transform.position, _moveTo) < 1) {
			monsterData.monsterState = 1;
			_moveTo = new Vector3(0,0, _moveTo.z);
			_animationChanged = false;
			monsterData.lastRotation = 0;
		}
	}
	
	/// <summary>
	/// Takes the first child whose name contains "Shape"; if none matches, _theMesh stays null.
	/// </summary>
	public virtual void FindMesh() {
		foreach(Transform childTr in transform) {
			if(childTr.name.Contains("Shape")) {
				_theMesh = childTr.gameObject;
				break;
			}
		}
	}
	
	/// <summary>
	/// The order matters: FindMesh must come first, because the flying offset, the HP bar height
	/// and SetBloodPosition all read _theMesh. The bar is sized and then hidden, raised by the mesh
	/// height, and the red bar is placed 0.1 units behind it. The increment of monstersInLevel at
	/// the end is balanced by a decrement on a kill through setDamage or on Dissapear.
	/// </summary>
	public virtual void Start () {
		FindMesh();
		if(monsterData.IsFlying) {
			// The box collider centre is raised to the same altitude, so hits land on the visible
			// sprite and not on the ground.
			_theMesh.transform.localPosition = new Vector3(0, monsterData.flyingAltitude, -10f);
			((BoxCollider)GetComponent(typeof(BoxCollider))).center = new Vector3(0, monsterData.flyingAltitude, 0);
		}
		
		// Gold is scaled once per spawn and truncated, so 15 gold with a multiplier of 1.5 becomes
		// 22.
		monsterData.gold = (int)(monsterData.gold * GUIControl.GoldMultiplier); 
		
		HideGold();
		
		monsterData.setMonsterHP();
		
		monsterHPBar = getMonsterHPBar();
		
		monsterDestination = MonsterPosition.centerPoint;
		
		
		changeSizeBarHP();
		monsterHPBar.SetActive(false);
		monsterHPBarRed.SetActive(false);
		
		monsterHPBar.transform.position = new Vector3(monsterHPBar.transform.position.x, monsterHPBar.transform.position.y+(_theMesh.transform.localPosition.y), -10);
		monsterHPBarRed.transform.position = monsterHPBar.transform.position;
		monsterHPBarRed.transform.position = new Vector3(monsterHPBarRed.transform.position.x, monsterHPBarRed.transform.position.y, monsterHPBarRed.transform.position.z+0.1f);
		
		monsterAnimation = (animationControl)this.GetComponentInChildren(typeof(animationControl));

		MakeSpawnNoise();
		
		_moveTo = transform.position;
		_moveTo.x = 0; 
		_moveTo.y = 0;
		
		SetBloodPosition();
		
		ManageLevel.monstersInLevel ++;
	}
	
	public virtual void Update () {
		
		ControledUpdate();
	}
	
	public virtual void DestroyMonsterParticles() {
		if(effectParticles != null) {
			Destroy(effectParticles);
			effectParticles = null;
		}
	}
	
	/// <summary>
	/// Replaces any current effect. A null argument only removes the old one. The new instance sits
	/// 0.2 units nearer on z and is parented so it follows the monster.
	/// </summary>
	public virtual void AddParticleEffect(GameObject theEffect) {
		if(effectParticles != null)
			Destroy(effectParticles);
		if(theEffect != null) {
			effectParticles = GameObject.Instantiate(theEffect, transform.position, theEffect.transform.rotation) as GameObject;
			effectParticles.transform.position = new Vector3(effectParticles.transform.position.x,effectParticles.transform.position.y,effectParticles.transform.position.z-0.2f);
			effectParticles.transform.parent = transform;
		}
	}
	
	/// <summary>
	/// The blood fade for a special death runs in every game state. In state 0 a won last wave
	/// removes the monster. All other behaviour runs only in state 1, and a stun or freeze ends the
	/// frame early. After the state handlers it expires timed effects, restores the damage tint,
	/// and every half second updates the quadrant and forces state 3 if HP has reached 0.
	/// </summary>
	public virtual void ControledUpdate() {
		
		if(_specialDeath)
			FadeBloodColor();
		
		if(GUIControl.currentState == 0) {
			if(ManageLevel.isLastWave && ManageLevel.isGameWon){
				Destroy(gameObject);
			}
		}
		
		if(GUIControl.currentState == 1) {
			
			if(monsterData.monsterState == 0)
				changeMonsterAnimation();
			
			// IsStillStunned runs only while a stun is active. On its final frame it returns
			// false, so the rest of that frame still runs.
			if(_isStunned && IsStillStunned())
				return;
			
			if(_isFrozen)
				return;
			
			if(monsterData.monsterState == 1) {
				moveMonsterToCenter();
				WalkToDirection();
				lastMonsterState = 1;
			}
			
			if(monsterData.monsterState == 2) {
				attackTarget();
				changeMonsterAnimation();
				_animationChanged = false;
			}
			
			if(monsterData.monsterState == 3) {
				monsterDying();
				changeMonsterAnimation();
				FadeBloodColor();
			}
			
			if(monsterData.monsterState == 4) { 
				DodgeToAnotherSide();
				MoveToNextQuadrant();
				WalkToDirection();
				lastMonsterState = 4;
			}
				
			MakeRandomNoise();
			
			if(monsterEffect.getTime() > 0) {
				// Example: an effect of 3 seconds set at time 10.0 is still active at 12.0 (3 >
				// 2). At 13.1 it has expired, the time is reset to 0 and the particles are
				// destroyed.
				if(monsterEffect.getTime() > Time.time - effectTimer) {
					if(effectParticles != null && !effectParticles.activeInHierarchy)
						effectParticles.SetActive(true);
				}
				else {
					monsterEffect.setTime(0);
					if(effectParticles != null && effectParticles.activeInHierarchy)
						DestroyMonsterParticles();
				}
			}
			
			if(colorChanged > 0) {
				colorChanged -= Time.deltaTime;	
			}
			else if(colorChanged != -1) {
				colorChanged = -1;
				if(monsterAnimation != null)
	          		monsterAnimation.changeColor(1);  
			}
			
			_checkCounter += Time.deltaTime;
			if(_checkCounter > 0.5f && monsterData.monsterState != 3) {
				_checkCounter = 0;
				UpdateQuadrant();
				// setDamage(0) only reads the HP; this catches monsters whose HP reached 0 without
				// passing through the death path in setDamage.
				if((monsterData.setDamage(0)<=0))
					monsterData.monsterState = 3;
					
				if(_isDarkInferno)
					((DarkInfernoEffectControl)GetComponent(typeof(DarkInfernoEffectControl))).NewPosition(monsterData.monsterPosition);
			}
		}
	}
	
	/// <summary>
	/// Returns true while the monster is dying, from the result of SpecialControledUpdate.
	/// </summary>
	public virtual bool SpecialMonsterActions() {
		return SpecialControledUpdate();
	}
	
	public virtual void TutorialFunction() {
		
	}
	
	/// <summary>
	/// A per-frame variant that ignores GUIControl.currentState, stun and freeze, and does not
	/// check HP. It updates the quadrant first and marks dying monsters with _specialDeath so
	/// ControledUpdate keeps fading their blood. It has no -1 marker, so changeColor(1) is called
	/// on every frame without a tint.
	/// </summary>
	public virtual bool SpecialControledUpdate() {
		bool returner = false;
		
		_checkCounter += Time.deltaTime;
		if(_checkCounter > 0.5f) {
			_checkCounter = 0;
			UpdateQuadrant();
		}
		
		if(monsterData.monsterState == 0)
			changeMonsterAnimation();
		
		if(monsterData.monsterState == 1) {
			moveMonsterToCenter();
			WalkToDirection();
			lastMonsterState = 1;
		}
		
		if(monsterData.monsterState == 2) {
			attackTarget();
			changeMonsterAnimation();
			_animationChanged = false;
		}
		
		if(monsterData.monsterState == 3) {
			monsterDying();
			changeMonsterAnimation();
			FadeBloodColor();
			_specialDeath = true;
			returner = true;
		}
		
		if(monsterData.monsterState == 4) { 
			DodgeToAnotherSide();
			MoveToNextQuadrant();
			WalkToDirection();
			lastMonsterState = 4;
		}
			
		MakeRandomNoise();
		
		if(monsterEffect.getTime() > 0) {
			if(monsterEffect.getTime() > Time.time - effectTimer) {
				if(effectParticles != null && !effectParticles.activeInHierarchy)
					effectParticles.SetActive(true);
			}
			else {
				monsterEffect.setTime(0);
				if(effectParticles != null && effectParticles.activeInHierarchy)
					DestroyMonsterParticles();
			}
		}
		
		if(colorChanged > 0) {
			colorChanged -= Time.deltaTime;	
		}
		else {
			colorChanged = -1;
			if(monsterAnimation != null)
	          monsterAnimation.changeColor(1);  
		}
		
		return returner;
	}
}
