/*
 * Slows monsters in one map quadrant and animates the forest there while they pass. Every half
 * second of in-game time, ChangeMonsterSpeedAndDodge fetches the monsters at Orientation and
 * Position, writes SpeedMultiplier and DodgeChance into each monsterControl and sets
 * _monsterPassing. Update reads that flag to replay random tree animations and show the leaf
 * particles about once a second. Start must run first so that _maxValue holds the tree count.
 */
using UnityEngine;
using System;

[Serializable]
public class ForestControl : MonoBehaviour {
	
	//Settings
	public float SpeedMultiplier = .75f;
	public float DodgeChance = .25f;
	
	public GameObject LeavesParticles;
	public GameObject[] TreePrefabs;
	public String Orientation; 
	public int Position;
	
	int _maxValue;
	bool _monsterPassing;
	
	float _playTimer;
	float _replayTime = 1;
	
	float _monsterUpdate;
	
	GameObject[] _monsterList = new GameObject[32];
	
	public virtual void UndoAnimation () {
		for (int i = 0; i < _maxValue; i++) {	
			
			TreePrefabs[i].animation.Stop ();
			
		}
	}
	
	public virtual void ToogleLeaves (bool activating) {
		if (activating) {
			if (!LeavesParticles.activeInHierarchy)
			LeavesParticles.SetActive (true);
		}
		else{
			if (LeavesParticles.activeInHierarchy)
				LeavesParticles.SetActive (false);
		}
	}
	
	public virtual void PlayRandomTrees () {
		// Integer Random.Range excludes the upper bound, so with 6 trees each pick is 0 to 5. The
		// four picks may repeat, so fewer than four trees may start.
		int monsterTimer = UnityEngine.Random.Range (0, _maxValue);
		GameObject myTree1 = null;
		GameObject myTree2 = null;
		GameObject myTree3 = null;
		GameObject myTree4 = null;
		
		myTree1 = TreePrefabs[monsterTimer];
		monsterTimer = UnityEngine.Random.Range (0, _maxValue);
		myTree2 = TreePrefabs[monsterTimer];
		monsterTimer = UnityEngine.Random.Range (0, _maxValue);
		myTree3 = TreePrefabs[monsterTimer];
		monsterTimer = UnityEngine.Random.Range (0, _maxValue);
		myTree4 = TreePrefabs[monsterTimer];
		
		if (!myTree1.animation.isPlaying)
			myTree1.animation.Play ();
		
		if (!myTree2.animation.isPlaying)
			myTree2.animation.Play ();
		
		if (!myTree3.animation.isPlaying)
			myTree3.animation.Play ();
		
		if (!myTree4.animation.isPlaying)
			myTree4.animation.Play ();

	}
	
	public virtual bool ChangeMonsterSpeedAndDodge () {
		GameObject monster = null;		
		UnityScript.Lang.Array monsterArray = MonsterPosition.getMonstersFrom (Orientation, this.Position);
		
		if ((monsterArray == null) || monsterArray.length == 0) {
			// This is the only place the flag is cleared, and the leaves hide on the next in-game
			// frame.
			_monsterPassing = false;
			return false;
		}
		
		for (int i = 0; i < monsterArray.length; i++) {
			monster = monsterArray [i] as GameObject;
		
			if (monster == null) {
				continue;
			}
			
			if (monster.GetComponent (typeof(monsterControl))) {
				// Dodge chance is written only together with a speed change, so a monster already
				// at this multiplier keeps its current dodge chance and does not set the flag
				// again.
				if ((monster.GetComponent (typeof(monsterControl)) as monsterControl).speedModifier != SpeedMultiplier) {
				(monster.GetComponent (typeof(monsterControl)) as monsterControl).speedModifier = SpeedMultiplier;
				(monster.GetComponent (typeof(monsterControl)) as monsterControl).dodgeChance = DodgeChance;
				_monsterPassing = true;
				}
			}
		}
		
		return true; 
	}
	
	public virtual void Start () {
		_maxValue = TreePrefabs.Length;
		ToogleLeaves (false);
		UndoAnimation ();
	}
	
	public virtual void Update () {
		if (GUIControl.currentState != States.IN_GAME)
			return;
		
		if (_monsterPassing) {
			_playTimer += Time.deltaTime;
			
			if (_playTimer > _replayTime) {
				PlayRandomTrees ();
				ToogleLeaves (true);
				_playTimer = 0;
			}
		} else {
			ToogleLeaves (false);
		}
		
		_monsterUpdate += Time.deltaTime;
		
		if (_monsterUpdate > .5f) {
			_monsterUpdate = 0;
			ChangeMonsterSpeedAndDodge ();
		}
	}
}
