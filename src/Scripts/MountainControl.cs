/*
 * Drives one mountain tile at a compass Orientation and ring Position by sliding it along z
 * between a hidden depth of 20 and a shown height of 10. While it stands, it either stuns the
 * monsters on its spot or acts as a wall that crushes objects there and stops weapons.
 * AnimateAppear and AnimateDie set a state and a duration, which Update then plays out frame by
 * frame through ManageAppear and ManageDie. OrderMountain picks the shown quadrant model or spawns
 * the wall. All timers advance only while GUIControl.currentState is 1.
 */
using UnityEngine;

public class MountainControl : MonoBehaviour {
	
	/// <summary>
	/// Sand mountains also get a cloned cover of the shown quadrant, which settles after the
	/// mountain has risen and lifts away shortly before it sinks.
	/// </summary>
	public bool IsSand;
	public GameObject Quadrant3;
	public GameObject Quadrant2;
	public GameObject Quadrant1;
	/// <summary>
	/// Expected to be one of N, NE, E, SE, S, SW, W, NW; any other value matches no branch in
	/// RotateToOrientation or in the wall choice.
	/// </summary>
	public string Orientation;
	/// <summary>
	/// Ring index 1 to 3; it is passed to UsedDefenses as Position - 1, so the registry sees 0 to
	/// 2.
	/// </summary>
	public int Position;
	
	public bool IsAnimated;
	/// <summary>
	/// False makes a blocking wall; Start and AnimateAppear move that choice into _blocksWeapons
	/// and reset this to true, and ManageAppear sets it false again once the rise is half done.
	/// </summary>
	public bool WeaponsCanPass = true;
	
	/// <summary>
	/// Wall prefabs by orientation and ring; only rings 1 and 2 have one.
	/// </summary>
	public GameObject WallN1;
	public GameObject WallN2;
	public GameObject WallNE1;
	public GameObject WallNE2;
	public GameObject WallE1;
	public GameObject WallE2;
	public GameObject WallSE1;
	public GameObject WallSE2;
	public GameObject WallS1;
	public GameObject WallS2;
	public GameObject WallSW1;
	public GameObject WallSW2;
	public GameObject WallW1;
	public GameObject WallW2;
	public GameObject WallNW1;
	public GameObject WallNW2;
	
	/// <summary>
	/// Hidden and shown z values; _differenceDistance is their gap (10), set in Start, and every
	/// slide step scales it by elapsed time over _TimeToSwitch.
	/// </summary>
	private float _depthDistance = 20;
	private float _topDistance = 10;
	private float _differenceDistance;
	
	private bool _makeDestroyObjects;
	
	private GameObject[] _stunnedMonstersList;
	private bool _doStun;
	private float _restunTimer;

	
	/// <summary>
	/// 0 is idle, 1 is rising through ManageAppear, 2 is sinking through ManageDie.
	/// </summary>
	private int _animationState;
	private float _timer;
	private float _TimeToSwitch;
	private float _timeToDie;
	private float _deathTimer;
	
	private GameObject _coveringPart;
	private bool _coveringAtTop;
	private float _coverTimer;
	
	private float _timeToDestroy;
	private float _timeToDestroyTimer;
	
	private bool _blocksWeapons;
	
	//Activate or Dissapear.
	//--------------------
	public void AnimateAppear(float theTime){
		// A non-positive duration falls back to half a second, which keeps the slide speed finite.
		if(theTime > 0)
			_TimeToSwitch = theTime;
		else
			_TimeToSwitch = 0.5f;
		
		// The rise always starts from the hidden depth, whatever z the prefab had.
		Vector3 startPosition = transform.position;
		startPosition.z = _depthDistance;
		transform.position = startPosition;
		_animationState = 1;
		_timer = 0;
		
		// Marks the quadrant as used and lists this object under its spot; AnimateDie undoes both.
		UsedDefenses.UseQuadrant(Orientation, Position -1, 4);
		ObjectsInLevel.AddObject(gameObject, Orientation, Position);
		
		// Blocking mountain: the crushing of objects on the spot is scheduled for halfway through
		// the rise, and weapons pass until then. Example: theTime 2 gives _timeToDestroy 1.
		if(!WeaponsCanPass || _blocksWeapons){
			_makeDestroyObjects=true;
			WeaponsCanPass = true;
			_blocksWeapons = true;
			_timeToDestroy = _TimeToSwitch / 2;
		}
		else{
			// Passable mountain: the monsters on the spot are stunned for 2 s now, and _doStun
			// makes Update renew the stun every second.
			_doStun = true;
			GetAllMonstersList();
			StunSelectedMonsters(2);
		}
	}
	
	public void AnimateDie(float theTime){
		if(theTime > 0)
			_TimeToSwitch = theTime;
		else
			_TimeToSwitch = 0.5f;
		
		_animationState = 2;
		_timer = 0;
		
		// Frees the quadrant as the sink starts; a passable mountain also ends the repeating stun
		// and gives each listed monster a short 0.5 s stun.
		UsedDefenses.KillFromQuadrant(Orientation, Position -1, 4);
		ObjectsInLevel.DropObject(gameObject,Orientation,Position);
		
		if(WeaponsCanPass){
			_doStun = false;
			ReactivateAllMonsters();
		}
	}
	
	public void GiveTimeToDissapear(float theTime){
		// _deathTimer starts at 0.1 rather than 0 because Update only counts it while it is above
		// zero, so the countdown to the sink lasts about theTime - 0.1 seconds.
		_timeToDie = theTime;
		_deathTimer = 0.1f;
	}
	//
	//--------------------
	
	
	//StunMonsters.
	//--------------------
	public void GetAllMonstersList(){
		int i;
		// On null it returns early and keeps whatever list the last call built.
		var theMonsters = MonsterPosition.getMonstersFrom(Orientation, Position);
		
		if(theMonsters == null) return;
	
		// Non-null monsters are packed at the front; slots after the last one stay null, and the
		// stun loops skip them.
		_stunnedMonstersList = new GameObject[theMonsters.length];
		i=0;
		
		for(int x=0;x<theMonsters.length;x++)
			if(theMonsters[x] != null){
				_stunnedMonstersList[i] = theMonsters[x] as GameObject;
				i++;
			}
	}
	
	public void StunSelectedMonsters(float timeToStun){
		// Each listed monster with a monsterControl gets the stun, the matching effect time and a
		// grey tint for timeToStun seconds.
		for(int i=0;i<_stunnedMonstersList.Length;i++)
			if(_stunnedMonstersList[i]!=null)
				if(_stunnedMonstersList[i].GetComponent(typeof(monsterControl))){
					(_stunnedMonstersList[i].GetComponent(typeof(monsterControl)) as monsterControl).MakeStunned(timeToStun);
					(_stunnedMonstersList[i].GetComponent(typeof(monsterControl)) as monsterControl).setMonsterEffectTime(timeToStun);
					(_stunnedMonstersList[i].GetComponent(typeof(monsterControl)) as monsterControl).MakeChangeColorStun(Color.grey);
				}
	}
	
	public void ReactivateAllMonsters(){
		for(int i=0;i<_stunnedMonstersList.Length;i++)
			if(_stunnedMonstersList[i]!=null)
				if(_stunnedMonstersList[i].GetComponent(typeof(monsterControl))){
					(_stunnedMonstersList[i].GetComponent(typeof(monsterControl)) as monsterControl).MakeStunned(0.5f);
					(_stunnedMonstersList[i].GetComponent(typeof(monsterControl)) as monsterControl).setMonsterEffectTime(0.5f);
					(_stunnedMonstersList[i].GetComponent(typeof(monsterControl)) as monsterControl).MakeChangeColorStun(Color.grey);
				}
	}
	//
	//--------------------
	
	public void RotateToOrientation(){
		// Steps of 45 degrees around z, counting from NE at 0; for example, S is five steps, so
		// 225.
		if(Orientation == "NE") transform.eulerAngles = new Vector3(0,0,0);
		else if(Orientation == "N") transform.eulerAngles = new Vector3(0,0,45);
		else if(Orientation == "NW") transform.eulerAngles = new Vector3(0,0,90);
		else if(Orientation == "W") transform.eulerAngles = new Vector3(0,0,135);
		else if(Orientation == "SW") transform.eulerAngles = new Vector3(0,0,180);
		else if(Orientation == "S") transform.eulerAngles = new Vector3(0,0,225);
		else if(Orientation == "SE") transform.eulerAngles = new Vector3(0,0,270);
		else if(Orientation == "E") transform.eulerAngles = new Vector3(0,0,315);
	}
	
	public void OrderMountain(){
		// Passable mountain: only the quadrant model that matches Position is shown (Quadrant1 may
		// be absent), and for sand that model is cloned as its child to serve as the cover.
		if(WeaponsCanPass && !_blocksWeapons){
			if(Position == 1){
				if(Quadrant3.activeInHierarchy)
					Quadrant3.SetActive(false);
				if(Quadrant2.activeInHierarchy)
					Quadrant2.SetActive(false);
				if(Quadrant1 != null && !Quadrant1.activeInHierarchy)
					Quadrant1.SetActive(true);
				if(IsSand && Quadrant1 != null){
					_coveringPart = (Instantiate(Quadrant1,Quadrant1.transform.position,Quadrant1.transform.rotation)) as GameObject;
					_coveringPart.transform.parent = Quadrant1.transform;
				}
			}
			else if(Position == 2){
				if(Quadrant3.activeInHierarchy)
					Quadrant3.SetActive(false);
				if(!Quadrant2.activeInHierarchy)
					Quadrant2.SetActive(true);
				if(Quadrant1 != null && Quadrant1.activeInHierarchy)
					Quadrant1.SetActive(false);
				if(IsSand){
					_coveringPart = (Instantiate(Quadrant2,Quadrant2.transform.position,Quadrant2.transform.rotation)) as GameObject;
					_coveringPart.transform.parent = Quadrant2.transform;
				}
			}
			else if(Position == 3){
				if(!Quadrant3.activeInHierarchy)
					Quadrant3.SetActive(true);
				if(Quadrant2.activeInHierarchy)
					Quadrant2.SetActive(false);
				if(Quadrant1 != null && Quadrant1.activeInHierarchy)
					Quadrant1.SetActive(false);
				if(IsSand){
					_coveringPart = (Instantiate(Quadrant3,Quadrant3.transform.position,Quadrant3.transform.rotation)) as GameObject;
					_coveringPart.transform.parent = Quadrant3.transform;
				}
			}
			
			RotateToOrientation();
		}
		else{
			// Blocking mountain: the blocking flags are taken over as in AnimateAppear, and a wall
			// prefab chosen by Orientation and Position is parented to this object.
			WeaponsCanPass = true;
			_blocksWeapons = true;
			_timeToDestroy = _TimeToSwitch / 2;
				
			var theObs = null as GameObject;
			if(Position == 1){
				if(Orientation == "N") theObs = (Instantiate(WallN1,gameObject.transform.position,WallN1.transform.rotation)) as GameObject;
				else if(Orientation == "NE") theObs = (Instantiate(WallNE1,gameObject.transform.position,WallNE1.transform.rotation)) as GameObject;
				else if(Orientation == "E") theObs = (Instantiate(WallE1,gameObject.transform.position,WallE1.transform.rotation)) as GameObject;
				else if(Orientation == "SE") theObs = (Instantiate(WallSE1,gameObject.transform.position,WallSE1.transform.rotation)) as GameObject;
				else if(Orientation == "S") theObs = (Instantiate(WallS1,gameObject.transform.position,WallS1.transform.rotation)) as GameObject;
				else if(Orientation == "SW") theObs = (Instantiate(WallSW1,gameObject.transform.position,WallSW1.transform.rotation)) as GameObject;
				else if(Orientation == "W") theObs = (Instantiate(WallW1,gameObject.transform.position,WallW1.transform.rotation)) as GameObject;
				else if(Orientation == "NW") theObs = (Instantiate(WallNW1,gameObject.transform.position,WallNW1.transform.rotation)) as GameObject;
			}
			else if(Position ==2){
				if(Orientation == "N") theObs = (Instantiate(WallN2,gameObject.transform.position,WallN2.transform.rotation)) as GameObject;
				else if(Orientation == "NE") theObs = (Instantiate(WallNE2,gameObject.transform.position,WallNE2.transform.rotation)) as GameObject;
				else if(Orientation == "E") theObs = (Instantiate(WallE2,gameObject.transform.position,WallE2.transform.rotation)) as GameObject;
				else if(Orientation == "SE") theObs = (Instantiate(WallSE2,gameObject.transform.position,WallSE2.transform.rotation)) as GameObject;
				else if(Orientation == "S") theObs = (Instantiate(WallS2,gameObject.transform.position,WallS2.transform.rotation)) as GameObject;
				else if(Orientation == "SW") theObs = (Instantiate(WallSW2,gameObject.transform.position,WallSW2.transform.rotation)) as GameObject;
				else if(Orientation == "W") theObs = (Instantiate(WallW2,gameObject.transform.position,WallW2.transform.rotation)) as GameObject;
				else if(Orientation == "NW") theObs = (Instantiate(WallNW2,gameObject.transform.position,WallNW2.transform.rotation)) as GameObject;
			}
			
			theObs.transform.parent = gameObject.transform;
		}
	}
	
	public void ManageAppear(){
		_timer += Time.deltaTime;
		// Rising phase: each frame moves down by deltaTime * 10 / _TimeToSwitch, for example 20
		// units per second over 0.5 s, so z goes from 20 to about 10.
		if(_timer < _TimeToSwitch){
			if(_blocksWeapons){
				// A blocking mountain stops weapons only after half the rise.
				if(_timer > _timeToDestroy)
					WeaponsCanPass = false;
			}
			
			Vector3 position = transform.position;
			position.z = transform.position.z - Time.deltaTime * _differenceDistance / _TimeToSwitch;
			transform.position = position;
		}
		else if(IsSand && !_coveringAtTop){
			Vector3 position = transform.position;
			position.z = _topDistance;
			transform.position = position;
			
			Vector3 coverPosition = _coveringPart.transform.position;
			if(coverPosition.z > 3)
				coverPosition.z = 3;
			
			coverPosition.z -= Time.deltaTime * _differenceDistance / _TimeToSwitch; 
			
			if(coverPosition.z < 0){
				coverPosition.z = 0;
				_coveringAtTop = true;
			}
			_coveringPart.transform.position = coverPosition;
		}
		else{
			// Snapping to the exact top height removes the per-frame overshoot before going idle.
			Vector3 position = transform.position;
			position.z = _topDistance;
			transform.position = position;
			_animationState =0;
		}
	}
	
	public void ManageDie(){
		_timer += Time.deltaTime;
		// Same speed as the rise, but upward toward z 20; at the end it snaps to the depth and
		// releases the quadrant and the object listing.
		if(_timer < _TimeToSwitch){
			Vector3 position = transform.position;
			position.z = transform.position.z + Time.deltaTime * _differenceDistance / _TimeToSwitch;
			transform.position = position;
		}
		else{
			Vector3 position = transform.position;
			position.z = _depthDistance;
			transform.position = position;
			_animationState =0;
			UsedDefenses.KillFromQuadrant(Orientation, Position -1, 4);
			ObjectsInLevel.DropObject(gameObject,Orientation,Position);
		}
	}
	
	public void AnimateCoverDie(){
		// Runs each frame in the last 1.5 s before the sink and raises the cover; once it is past
		// z 3, it is parked at 20 and marked down so nothing moves it further.
		Vector3 coverPosition = _coveringPart.transform.position;
		coverPosition.z = _coveringPart.transform.position.z + Time.deltaTime * _differenceDistance / _TimeToSwitch;
		_coveringPart.transform.position = coverPosition;
		
		
		if(_coveringPart.transform.position.z > 3){
			coverPosition = _coveringPart.transform.position;
			coverPosition.z = 20;
			_coveringPart.transform.position = coverPosition;
			_coveringAtTop = false;
		}
	}
	
	public void DestroyAllInQuadrant(){
		// Uses its own timer; once past _timeToDestroy it runs a single time, because it clears
		// the flag that makes Update call it.
		_timeToDestroyTimer += Time.deltaTime;
		if(_timeToDestroyTimer >= _timeToDestroy){
			_makeDestroyObjects = false;
			var theObjs = ObjectsInLevel.GetAllObjectsFrom(Orientation, Position);
			
			// 10000 damage goes to every barricade or summoned object found on the spot.
			var theDmg = 10000;
			
			if(theObjs == null) return;
			for(var i = 0; i < theObjs.Length; i++){
				if(theObjs[i]==null){
					continue;
				}
				else if(theObjs[i].GetComponent(typeof(BarricadeControl))) (theObjs[i].GetComponent(typeof(BarricadeControl)) as BarricadeControl).SetDamage(theDmg);
				else if(theObjs[i].GetComponent(typeof(SummonMonster))) (theObjs[i].GetComponent(typeof(SummonMonster)) as SummonMonster).SetDamage(theDmg);
			}
		}
	}
	
	// Use this for initialization
	public void Start () {
		// Start runs before the first Update, so the slide distance is ready for ManageAppear even
		// when OrderMountain and AnimateAppear were called right after Instantiate.
		_differenceDistance = _depthDistance - _topDistance;
		_timeToDestroy = _TimeToSwitch / 2;
		
		// A mountain set to block in the inspector is converted here in the same way as in
		// AnimateAppear.
		if(!WeaponsCanPass){
			WeaponsCanPass=true;
			_blocksWeapons = true;
		}
	}
	
	// Update is called once per frame
	public void Update () {
		if(IsAnimated){
			// Nothing advances unless GUIControl.currentState is 1, so all timers pause otherwise.
			if(GUIControl.currentState == 1){
				
				if (_animationState == 1)
					ManageAppear();
				else if (_animationState == 2) 
					ManageDie();
				
				// A 2 s stun renewed about every second never lapses while the mountain stands.
				if(_doStun){
					_restunTimer += Time.deltaTime;
					if(_restunTimer > 1){
						_restunTimer = 0;
						StunSelectedMonsters(2);
					}
				}
				
				// Example: with _timeToDie 10, a sand cover starts lifting once _deathTimer passes
				// 8.5, and the mountain sinks at 10 using the duration it rose with.
				if(_deathTimer > 0){
					_deathTimer += Time.deltaTime;
					
					if(IsSand && _deathTimer > _timeToDie - 1.5f && _coveringAtTop)
						AnimateCoverDie();
					
					if(_deathTimer > _timeToDie){
						_deathTimer = 0;
						AnimateDie(_TimeToSwitch);
					}
				}
				
				if(_makeDestroyObjects)
					DestroyAllInQuadrant();
			}
		}
	}
}
