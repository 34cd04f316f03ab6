/*
 * Runs a dark path object that slides in from the screen edge to a target near its quadrant slot
 * and speeds up nearby monsters. Start calls MoveToPlace, which builds the target in _moveTo and
 * puts the object at the edge point for its orientation. Each frame, Update drags it toward
 * _moveTo, and once half a second has passed it boosts or restores monster speeds through
 * SpeedControl. After _duration, _moveTo is replaced by an edge point so the object slides back
 * out. The object destroys itself on arrival, at least three seconds later.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[System.Serializable]
public class DarkPathControl : MonoBehaviour {
	public float SpeedIncreaser;
	public float DragMovementSpeed;
	/// <summary>
	/// Radius for boosting monsters, and the outward push for targets on an axis.
	/// </summary>
	private float _maxDistance = 25;
	
	private string _orientation;
	private int _position;
	private float _duration;
	private bool _justAppeared = true;
	private bool _isLeaving;
	private Vector3 _moveTo;
	/// <summary>
	/// 70.4/4 = 17.6, added outward on both axes when the target is diagonal.
	/// </summary>
	private float _distanceIncreaser = 70.4f/4;
	private float _counterToDie;
	private float _passedTime;
	private float _checkTimer;
	/// <summary>
	/// Parallel arrays: _usedSpeed[i] holds the speed _usedMonsters[i] had before it was boosted.
	/// </summary>
	private UnityScript.Lang.Array _usedMonsters = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array _usedSpeed = new UnityScript.Lang.Array();
	
	public virtual void SetPosition (int newPosition) {
		_position = newPosition;
	}
	
	public virtual void SetOrientation (string newOrientation) {
		_orientation = newOrientation;
	}
	
	public virtual void SetDuration (float newDuration) {
		_duration = newDuration;
	}
	
	/// <summary>
	/// Sets only the axes named by the orientation, so "N" keeps the current x of _moveTo and
	/// changes y to 60.
	/// </summary>
	public virtual void SetDarkSpawnPosition (string theOrientation) {
		if (theOrientation == "N") {
			_moveTo.y = 15*4;
		}
		else if (theOrientation == "NE") {
			_moveTo.x = 48;
			_moveTo.y = 48;
		}
		if(theOrientation == "E") {
			_moveTo.x = 15*4;
		}
		else if(theOrientation == "SE") {
			_moveTo.x = 48;
			_moveTo.y = -48;
		}
		if(theOrientation == "S") {
			_moveTo.y = -15*4;
		}
		else if(theOrientation == "SW") {
			_moveTo.x = -48;
			_moveTo.y = -48;
		}
		if (theOrientation == "W") {
			_moveTo.x = -15*4;
		}
		else if(theOrientation == "NW") {
			_moveTo.x = -48;
			_moveTo.y = 48;
		}
	}
	
	public virtual void MoveToDarkSpawnPoint () {
		// Starting from _moveTo keeps z at -1 and keeps any axis the orientation leaves unset.
		transform.position = _moveTo;
		Vector3 _pos;
		if (_orientation == "N") {
			_pos = transform.position;
			_pos.y = 15*4;
			transform.position = _pos;
		}
		else if (_orientation == "NE") {
			_pos = transform.position;
			_pos.x = 48;
			transform.position = _pos;
			_pos = transform.position;
			_pos.y = 48;
			transform.position = _pos;
		}
		else if(_orientation == "E") {
			_pos = transform.position;
			_pos.x = 15*4;
			transform.position = _pos;
		}
		else if(_orientation == "SE") {
			_pos = transform.position;
			_pos.x = 48;
			transform.position = _pos;
			_pos = transform.position;
			_pos.y = -48;
			transform.position = _pos;
		}
		else if(_orientation == "S") {
			_pos = transform.position;
			_pos.y = -15*4;
			transform.position = _pos;
		}
		else if(_orientation == "SW") {
			_pos = transform.position;
			_pos.x = -48;
			transform.position = _pos;
			_pos = transform.position;
			_pos.y = -48;
			transform.position = _pos;
		}
		else if (_orientation == "W") {
			_pos = transform.position;
			_pos.x = -15*4;
			transform.position = _pos;
		}
		else if(_orientation == "NW") {
			_pos = transform.position;
			_pos.x = -48;
			transform.position = _pos;
			_pos = transform.position;
			_pos.y = 48;
			transform.position = _pos;
		}
		// Turns the object to face the angle that WeaponOrbs gives for this orientation.
		int _z = (int)WeaponOrbs.getPositionAngle(_orientation);
		Vector3 _angles = transform.eulerAngles;
		_angles.z = _z;
		transform.eulerAngles = _angles;
	}
	
	public virtual void MoveToPlace () {
		_moveTo = LevelQuadrants.getFromQuadrant(_orientation,_position);
		_moveTo.z = -1;
		// Diagonal case, for example (10, -5) becomes (27.6, -22.6, -1).
		if (_moveTo.x != 0 && _moveTo.y != 0) {
			if (_moveTo.x > 0) {
				_moveTo.x += _distanceIncreaser;
			}
			else if (_moveTo.x < 0) {
				_moveTo.x -= _distanceIncreaser;
			}
			if (_moveTo.y > 0) {
				_moveTo.y += _distanceIncreaser;
			} else if (_moveTo.y < 0) {
				_moveTo.y -= _distanceIncreaser;
			}			
		}
		
		else if (_moveTo.x==0) {
			// The target lies on the vertical axis; if y is also 0, the else branch moves it to
			// -25.
			if(_moveTo.y > 0) {
				_moveTo.y += _maxDistance;
			}
			else {
				_moveTo.y -= _maxDistance;
			}
		}
		else if (_moveTo.y==0) {
			if(_moveTo.x > 0) {
				_moveTo.x += _maxDistance;
			}
			else {
				_moveTo.x -= _maxDistance;
			}
		}
		// The object now sits at the edge, while _moveTo stays the target it is dragged toward.
		MoveToDarkSpawnPoint();
	}
	
	/// <summary>
	/// Linear search by reference. Returns -1 when the monster is not recorded.
	/// </summary>
	public virtual int GetMonsterIndex (GameObject newMonster) {
		var found_pos = -1;
		if (_usedMonsters.length > 0) {
			for(var i = 0;i < _usedMonsters.length;i++) {
				var monster = _usedMonsters[i] as GameObject;
				if (monster == newMonster) {
					found_pos = i;
					break;
				}
			}
		}
		return found_pos;
	}
		
	public virtual void EditSpeedFromMonsters (string theOrientation, int thePosition) {
		var arrayOfMonsters = MonsterPosition.getMonstersFrom(theOrientation,thePosition);
		for(var i = 0;i < arrayOfMonsters.length;i++) {
			var currentMonster = arrayOfMonsters[i] as GameObject;
			var currentDistance = Vector3.Distance(transform.position,currentMonster.transform.position);
			// Each monster is boosted only once, on its first entry inside the radius, and its
			// original speed is stored first.
			if(currentDistance < _maxDistance) {
				var existFlag = GetMonsterIndex(currentMonster);
				if(existFlag == -1) {
					_usedMonsters.Push(currentMonster);
					_usedSpeed.Push(((monsterControl)currentMonster.GetComponent(typeof(monsterControl))).monsterData.mov);
					((monsterControl)currentMonster.GetComponent(typeof(monsterControl))).monsterData.mov = ((monsterControl)currentMonster.GetComponent(typeof(monsterControl))).monsterData.mov * SpeedIncreaser;
				}
			}
			// Restores the stored speed. The entry stays in both arrays, so their indexes stay
			// aligned.
			if(currentDistance >= _maxDistance) {
				var existFlag1 = GetMonsterIndex(currentMonster);
				if(existFlag1 != -1) {
					((monsterControl)currentMonster.GetComponent(typeof(monsterControl))).monsterData.mov = UnityBuiltins.parseFloat(_usedSpeed[existFlag1].ToString());
				}
			}
		}
	}
	
	public virtual void SpeedControl () {
		// Always checks position 3, then each lower position down to this object's own.
		EditSpeedFromMonsters(_orientation,3);
		if(_position < 3) {
			EditSpeedFromMonsters(_orientation,2);
			if(_position < 2) {
				EditSpeedFromMonsters(_orientation,1);
			}
		}
		
	}
	
	public virtual void DragToPosition () {
		// MoveTowards never overshoots, so the object ends exactly on _moveTo, which the destroy
		// check depends on.
		transform.position = Vector3.MoveTowards(transform.position, _moveTo, Time.deltaTime * DragMovementSpeed);
	}
	
	public virtual void Start () {
		MoveToPlace();
	}
	
	public virtual void Update () {
		_checkTimer += Time.deltaTime;
		DragToPosition();
		// _checkTimer is never reset, so after the first half second SpeedControl runs every
		// frame.
		if(_checkTimer > 0.5f) {
			SpeedControl();
		}
		_passedTime += Time.deltaTime;
		if (_passedTime > _duration) {
			// This branch runs on the first frame past the duration and switches the target to the
			// exit point once.
			if(_counterToDie == 0) {
				_counterToDie = Time.deltaTime;
				SetDarkSpawnPosition(_orientation);
			}
			else {
				_counterToDie += Time.deltaTime;
			}
			if(_counterToDie > 3) {
				// The object is destroyed only after three seconds and only once it has reached
				// the exit point.
				if(transform.position == _moveTo) {
					Destroy(gameObject);
				}
			}
		}
	}
	
	public virtual void Main () {
	}
	
}
