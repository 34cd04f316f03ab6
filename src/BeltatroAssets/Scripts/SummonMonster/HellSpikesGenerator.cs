/*
 * Spawns one hell-spike object per configured quadrant at Start, using as many entries as the
 * shorter of Orientations and Positions.
 */
using UnityEngine;
using System;

[Serializable]
public class HellSpikesGenerator : MonoBehaviour {
	
	public GameObject HellSpikePrefab;
	public string[] Orientations = new string[] {};
	public int[] Positions = new int[] {};
	
	int _maxValue;
	
	bool _doCreate;
	
	public virtual void Start () {
		
		if (HellSpikePrefab != null) {
		
			_maxValue = Orientations.Length;
			
			if (Positions.Length < _maxValue)
				_maxValue = Positions.Length;
			
			if (_maxValue > 0)
				_doCreate = true;
		}
		
		if (_doCreate) {
			GameObject myHellSpike = null;
			
			for (int i = 0; i < _maxValue; i++) {
				myHellSpike = Instantiate (HellSpikePrefab, new Vector3 (0, 0, 0), transform.rotation) as GameObject;
			
				(myHellSpike.GetComponent (typeof(HellSpikesControl)) as HellSpikesControl).Orientation = Orientations[i];
				(myHellSpike.GetComponent (typeof(HellSpikesControl)) as HellSpikesControl).Position = Positions[i];
				(myHellSpike.GetComponent (typeof(HellSpikesControl)) as HellSpikesControl).MakeAppear ();
				}
		}
	}
}
