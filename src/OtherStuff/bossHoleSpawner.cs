/*
 * Spawns copies of one monster prefab from a hole, one every two seconds, until a random count is
 * reached. Start copies the quadrant orientation and position from HoleControl and rolls the
 * count. Each spawned monster is given these values, set to state 1 and registered with
 * MonsterPosition. Update counts only while GUIControl.currentState is 1.
 */
using UnityEngine;

[System.Serializable]
public class bossHoleSpawner : MonoBehaviour {
	public bossHoleSpawner() {
		// This is the first spawn delay, and also the gap between spawns, because Update resets
		// the timer to _timeDelay - 2.
		_timeDelay = 2;
	}

	public virtual void SpawnTheMonsters() {
		string orientation = _orientation;
		SpawnMonsterFunction(MonstersToSpawn, orientation);
	}

	public virtual void ForceSpawnMonster() {
		// This bypasses the spawn count and timer entirely, so it does not change _totalSpawned.
		SpawnMonsterFunction(MonstersToSpawn, _orientation);
	}

	public virtual void SpawnMonsterFunction(GameObject monsterToSpawn, string orientation) {
		GameObject monster = null;
		monster = (GameObject) Instantiate(monsterToSpawn, _definedSpawnLocation, monsterToSpawn.transform.rotation);
		SetMonsterToSpawnData(monster, orientation);
	}

	public virtual void SetMonsterToSpawnData(GameObject usedMonster, string orientation) {
		((monsterControl)usedMonster.GetComponent(typeof(monsterControl))).monsterData.setPosition(_position);
		((monsterControl)usedMonster.GetComponent(typeof(monsterControl))).monsterData.setOrigin(orientation);
		((monsterControl)usedMonster.GetComponent(typeof(monsterControl))).monsterData.monsterState = 1;
		((monsterControl)usedMonster.GetComponent(typeof(monsterControl))).ForcePositionUpdate();
		((FadeColors)usedMonster.GetComponentInChildren(typeof(FadeColors))).ChangeTime(1);
		// Registration uses the given orientation together with the hole's cached position.
		MonsterPosition.AddRawMonster(usedMonster, orientation, _position);
	}
	
	public virtual void SetNumberToSpawn() {
		// The upper bound of the integer Random.Range is exclusive, so + 1 makes Maximum itself
		// possible. A result of 0 means nothing spawns.
		_toSpawn = Random.Range(Minimum, Maximum + 1);
		if (Minimum == 0 && Maximum == 0) {
			_toSpawn = 0;
		}
	}

	public virtual void Start() {
		_orientation = ((HoleControl)GetComponent(typeof(HoleControl))).GetOrientation();
		_position = ((HoleControl)GetComponent(typeof(HoleControl))).GetPosition();
		SetNumberToSpawn();
		// The spawn point is captured before the Kingdom4 depth change, so monsters still appear
		// at the original z.
		_definedSpawnLocation = this.transform.position;
		if (GUIControl.sceneToLoad == "Kingdom4") {
			float newDepth = 9.5f;
			Vector3 newPos = this.transform.position;
			newPos.z = newDepth;
			this.transform.position = newPos;
		}
	}
	
	public virtual void Update() {
		if (GUIControl.currentState != 1) {
			return;
		}
		_timer += Time.deltaTime;
		if (_timer > _timeDelay) {
			// The spawn happens once per elapsed delay, guarded by _spawned.
			if (_spawned == false && _toSpawn != 0) {
				SpawnTheMonsters();
				_spawned = true;
				++_totalSpawned;
			}
			// With _toSpawn 3, spawns happen at about 2, 4 and 6 seconds. After the third,
			// _spawned stays true and spawning stops.
			if (_totalSpawned < _toSpawn || _toSpawn == 0) {
				_timer = _timeDelay - 2;
				_spawned = false;
			}
		}
	}

	public virtual void Main() {
	}

	public GameObject MonstersToSpawn;
	public int Minimum;
	public int Maximum;
	private float _timeDelay;
	private float _timer;
	private int _totalSpawned;
	private int _toSpawn;
	private string _orientation;
	private int _position;
	private bool _spawned;
	private Vector3 _definedSpawnLocation;
}
