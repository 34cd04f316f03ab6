/*
 * Damages objects in its level quadrant and heals monsters there, each on its own timer. Start
 * caches the quadrant orientation and position from the transform once. Update runs both loops
 * only while GUIControl.currentState is 1. Moving the object afterwards does not change which
 * quadrant it affects.
 */
using UnityEngine;

[System.Serializable]
public class TundraAura : MonoBehaviour {
	public virtual string GetOrientation() {
		return _orientation;
	}

	public virtual void SetLocations() {
		// Both loops query by these cached values, so this must run before the first Update, which
		// Start ensures.
		_orientation = LevelQuadrants.getOrientation(transform.position);
		_position = LevelQuadrants.getPosition(transform.position);
	}

	public virtual void AttackMonstersLoop() {
		_attackTimer += Time.deltaTime;
		// The timer is reset to zero rather than reduced by DamageDelay, so overshoot is dropped.
		// With DamageDelay 0.5 and a frame landing at 0.52, the next hit is due 0.5 seconds after
		// that frame.
		if (_attackTimer >= DamageDelay) {
			_attackTimer = 0;
			GameObject[] all = ObjectsInLevel.GetAllObjectsFrom(_orientation, _position);
			int count = all.Length;
			for (int i = 0; i < count; ++i) {
				// Entries can be null, for example objects destroyed since they were registered,
				// and these are skipped.
				if (all[i] != null) {
					AttackDefensesInQuadrant(all[i]);
				}
			}
		}
	}

	public virtual void AttackDefensesInQuadrant(GameObject monsterTarget) {
		// Objects without healthControl are ignored. A "summon" with neither summon component
		// takes no damage, and any other tag is cast straight to BarricadeControl.
		if (monsterTarget != null && monsterTarget.GetComponent(typeof(healthControl)) != null) {
			if (monsterTarget.tag == "summon") {
				// check for monster or dragon
				if (monsterTarget.GetComponent(typeof(SummonMonster))) {
					((SummonMonster)monsterTarget.GetComponent(typeof(SummonMonster))).SetDamage(Damage);
				}
				else if (monsterTarget.GetComponent(typeof(DragonSummonControl))) {
					((DragonSummonControl)monsterTarget.GetComponent(typeof(DragonSummonControl))).SetDamage(Damage);
				}
			}
			else {
				((BarricadeControl)monsterTarget.GetComponent(typeof(BarricadeControl))).SetDamage(Damage);
			}
		}
	}

	public virtual bool RegenMonstersHPLoop() {
		_healTimer += Time.deltaTime;
		// Healing uses a fixed one-second interval, independent of DamageDelay.
		if (_healTimer >= 1) {
			_healTimer = 0;
			UnityScript.Lang.Array monstersInQuads = MonsterPosition.getMonstersFrom(_orientation, _position);
			// Every path returns false, so callers cannot learn from the result whether anything
			// was healed.
			if (monstersInQuads == null || monstersInQuads.length == 0) {
				return false;
			}
			
			GameObject[] monsters = new GameObject[monstersInQuads.length];
			for (int i = 0; i < monstersInQuads.length; ++i) {
				monsters[i] = monstersInQuads[i] as GameObject;
			}
			
			GameObject monster = default(GameObject);
			
			for (int i = 0; i < monsters.Length; ++i) {
				monster = monsters[i] as GameObject;
				if (monster != null) {
					if (monster.GetComponent(typeof(monsterControl))) {
						((monsterControl)monster.GetComponent(typeof(monsterControl))).HealMonster(MonsterRegenPerSecond);
					}
					else if (monster.GetComponent(typeof(IceBearControl))) {
						((IceBearControl)monster.GetComponent(typeof(IceBearControl))).HealMonster(MonsterRegenPerSecond);
					}
				}
			}
		}
		return false;
	}

	public virtual void Start() {
		SetLocations();
	}

	public virtual void Update() {
		// Any GUI state other than 1 freezes both timers.
		if (GUIControl.currentState != 1) {
			return;
		}
		AttackMonstersLoop();
		RegenMonstersHPLoop();
	}
	
	public virtual void Main() {
	}

	public int Damage;
	public float DamageDelay;
	public int MonsterRegenPerSecond;
	private float _attackTimer;
	private float _healTimer;
	private string _orientation;
	private int _position;
}
