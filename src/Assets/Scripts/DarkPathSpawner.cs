/*
 * Spawns dark path objects on a schedule of parallel arrays, one entry per spawn. Time counts only
 * while GUIControl.currentState is 1 and is checked in half-second steps. Each new object gets its
 * position, orientation and duration through setters before its own Start runs.
 */
using UnityEngine;
using UnityScript.Lang;
using System;

[System.Serializable]
public class DarkPathSpawner : MonoBehaviour {
	public GameObject DarkPathObject;
	public float[] SpawnTimes;
	public float[] Durations;
	public string[] Orientations;
	public int[] Positions;
	private int _maxNumber;
	private int[] _usedIndexList;
	private float _timeCounter;
	private float _passedTime;
	
	public virtual void FindNextDarkPath () {
		for(var i = 0;i < _maxNumber;i++) {
			// _usedIndexList marks spawned entries, so each entry spawns only once.
			if(_timeCounter > SpawnTimes[i] && _usedIndexList[i] == 0) {
				_usedIndexList[i] = 1;
				var _newObject = (GameObject)Instantiate(DarkPathObject,transform.position,transform.rotation);
				((DarkPathControl)_newObject.GetComponent(typeof(DarkPathControl))).SetPosition(Positions[i]);
				((DarkPathControl)_newObject.GetComponent(typeof(DarkPathControl))).SetOrientation(Orientations[i]);
				((DarkPathControl)_newObject.GetComponent(typeof(DarkPathControl))).SetDuration(Durations[i]);
			}
		}
	}
	
	public virtual void Start () {
		_maxNumber = SpawnTimes.Length;
		// Clamps the count to the shortest array, so extra entries in longer arrays are ignored.
		if(Durations.Length < _maxNumber) {
			_maxNumber = Durations.Length;
		}
		if(Orientations.Length < _maxNumber) {
			_maxNumber = Orientations.Length;
		}
		if(Positions.Length < _maxNumber) {
			_maxNumber = Positions.Length;
		}
		_usedIndexList = new int[_maxNumber];
	}
	
	public virtual void Update () {
		// The schedule clock stops whenever the state is not 1.
		if (GUIControl.currentState != 1) {
			return;
		}
		_passedTime += Time.deltaTime;
		// The clock advances in chunks just over 0.5 s, so a spawn can happen up to about half a
		// second after its time.
		if(_passedTime > 0.5f) {
			_timeCounter += _passedTime;
			_passedTime = 0;
			FindNextDarkPath();
		}
	}
	
	public virtual void Main () {
	}
	
}
