/*
 * Spawns one forest per configured quadrant at Start, pairing ForestOrientations[i] with
 * ForestPositions[i]. Each copy's ForestSetup gets both values before OrderForest places it, and
 * the quadrant is then reported to UsedDefenses.
 */
using UnityEngine;
using System;

[Serializable]
public class ForestGenerator : MonoBehaviour {
	
	public GameObject ForestPrefab;
	public String[] ForestOrientations = new String[] {};
	public int[] ForestPositions = new int[] {};
	
	int _maxValue;
	
	bool _doCreate;
	
	public virtual void Start () {
		
		if (ForestPrefab != null) {
		
			_maxValue = ForestOrientations.Length;
			
			// Uses the shorter array, so 3 orientations with 2 positions give 2 forests.
			if (ForestPositions.Length < _maxValue)
				_maxValue = ForestPositions.Length;
			
			if (_maxValue > 0)
				_doCreate = true;
		}
		
		// Stays false when the prefab is missing or either array is empty, so nothing spawns.
		if (_doCreate) {
			GameObject myFlame = null;
			
			for (int i = 0; i < _maxValue; i++) {
				myFlame = Instantiate (ForestPrefab, new Vector3 (0, 0, 0), transform.rotation) as GameObject;
			
				(myFlame.GetComponent (typeof(ForestSetup)) as ForestSetup).Orientation = ForestOrientations[i];
				(myFlame.GetComponent (typeof(ForestSetup)) as ForestSetup).Position = ForestPositions[i];
				(myFlame.GetComponent (typeof(ForestSetup)) as ForestSetup).OrderForest ();
				UsedDefenses.UseQuadrant(ForestOrientations[i], ForestPositions[i] -1, 2);
			}
		}}
	
	public virtual void Update () {
		
	}
}
