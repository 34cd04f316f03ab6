/*
 * Spawns holes on a schedule set by four parallel inspector arrays, where entry i gives a hole's
 * orientation, position, spawn time and duration. While GUIControl.currentState is 1, Update
 * advances a coarse timer in steps of just over half a second. Each step spawns every unspawned
 * entry whose time has passed, configures its HoleControl, and places it using LevelQuadrants.
 */
using System;

using Boo.Lang;

using Boo.Lang.Runtime;

using UnityEngine;

using UnityScript.Lang;

[Serializable]
public class HoleSpawner : MonoBehaviour
{
	public GameObject HoleObject;

	public string[] Orientations;

	public int[] Positions;

	public float[] SpawnTimes;

	public float[] Durations;

	private int _maxNumber;

	/// <summary>
	/// A value of 1 marks an entry as already spawned so it is created only once.
	/// </summary>
	private int[] _usedIndexes;

	private int _holeCounter;

	private float _halfSecondCounter;

	private float _timer;

	public virtual void SpawnNextActiveHole()
	{
		for (int i = 0; i < _maxNumber; i++)
		{
			// Several entries can spawn in one step if all their times have passed.
			if (!(_timer <= SpawnTimes[i]))
			{
				if (_usedIndexes[i] == 0)
				{
					_usedIndexes[i] = 1;
					GameObject newHole = (GameObject)Instantiate(HoleObject, transform.position, transform.rotation);
					((HoleControl)newHole.GetComponent(typeof(HoleControl))).HoleName = RuntimeServices.op_Addition("H", _holeCounter.ToString());
					((HoleControl)newHole.GetComponent(typeof(HoleControl))).SetDuration(Durations[i]);
					((HoleControl)newHole.GetComponent(typeof(HoleControl))).SetOrientation(Orientations[i]);
					((HoleControl)newHole.GetComponent(typeof(HoleControl))).SetPosition(Positions[i]);
					// This base point is offset further by the hole's MoveToRightPosition.
					Vector3 holeLocation = LevelQuadrants.getFromQuadrant(Orientations[i], Positions[i]);
					((HoleControl)newHole.GetComponent(typeof(HoleControl))).SetLocation(holeLocation);
					_holeCounter++;
				}
			}
		}
	}

	public virtual void Start()
	{
		_maxNumber = ((Orientations).Length);
		// Only indexes present in all four arrays are used; extra entries in longer arrays are
		// ignored.
		if (((Positions).Length) < _maxNumber)
		{
			_maxNumber = ((Positions).Length);
		}
		if (((SpawnTimes).Length) < _maxNumber)
		{
			_maxNumber = ((SpawnTimes).Length);
		}
		if (((Durations).Length) < _maxNumber)
		{
			_maxNumber = ((Durations).Length);
		}
		_usedIndexes = new int[_maxNumber];
	}

	public virtual void Update()
	{
		if ((GUIControl.currentState != 1))
		{
			return;
		}
		_halfSecondCounter += Time.deltaTime;
		// _timer grows by the whole accumulated amount. At 50 fps that is 0.52 per step, so a
		// spawn time of 1.0 triggers on the second step, at 1.04.
		if (!(_halfSecondCounter <= 0.5f))
		{
			_timer += _halfSecondCounter;
			SpawnNextActiveHole();
			_halfSecondCounter = 0;
		}
	}

	public virtual void Main()
	{
	}
}
