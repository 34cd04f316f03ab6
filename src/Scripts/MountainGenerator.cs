/*
 * Spawns fixed mountains at scene start from two parallel inspector arrays that give one
 * orientation and one ring position per mountain. Each copy is set up and ordered through its
 * MountainControl, and its quadrant is marked used; AnimateAppear is not called, so no rise or
 * stun is started.
 */
using UnityEngine;

public class MountainGenerator : MonoBehaviour {
	
	public GameObject MountainPrefab;
	public string[] MountainsOrientation;
	public int[] MountainsPosition;
	private int _maxValue;
	private bool _doCreate;
	
	// Use this for initialization
	public void Start () {
		if(MountainPrefab != null){
			// Only as many mountains as the shorter array holds are made; for example, 5
			// orientations and 3 positions make 3.
			_maxValue = MountainsOrientation.Length;
			if(MountainsPosition.Length < _maxValue)
				_maxValue = MountainsPosition.Length;
			if(_maxValue > 0)
				_doCreate = true;
				
		}
		
		if(_doCreate){
			var newMountain = null as GameObject;
			for(var i = 0; i < _maxValue; i++){
				newMountain = (Instantiate(MountainPrefab,new Vector3(0,0,0),transform.rotation)) as GameObject;
				(newMountain.GetComponent(typeof(MountainControl)) as MountainControl).Orientation = MountainsOrientation[i];
				(newMountain.GetComponent(typeof(MountainControl)) as MountainControl).Position = MountainsPosition[i];
				(newMountain.GetComponent(typeof(MountainControl)) as MountainControl).OrderMountain();
				UsedDefenses.UseQuadrant(MountainsOrientation[i], MountainsPosition[i] - 1, 4);
			}
		}
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
