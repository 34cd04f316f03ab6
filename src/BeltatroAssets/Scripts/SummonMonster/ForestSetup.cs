/*
 * Builds the forest for one quadrant when its spawner calls OrderForest. The prefab is chosen from
 * sixteen fields by Orientation, one of eight compass codes, and by Position, 3 or 2. The copy
 * then receives this object's Orientation, Position, SpeedMultiplier and DodgeChance on its
 * ForestControl, is moved to the point LevelQuadrants gives for the quadrant and is parented under
 * this object. Orientation and Position must be set before OrderForest is called.
 */
using UnityEngine;
using System;

[Serializable]
public class ForestSetup : MonoBehaviour {
	
	/// <summary>
	/// Has no code default, so unless it is set in the Inspector it is 0, and that 0 replaces
	/// ForestControl's own .75 when copied.
	/// </summary>
	public float SpeedMultiplier;
	public float DodgeChance = .25f;
	
	public GameObject PrefabN3;
	public GameObject PrefabN2;
	
	public GameObject PrefabNE3;
	public GameObject PrefabNE2;
	
	public GameObject PrefabE3;
	public GameObject PrefabE2;
	
	public GameObject PrefabSE3;
	public GameObject PrefabSE2;
	
	public GameObject PrefabS3;
	public GameObject PrefabS2;
	
	public GameObject PrefabSW3;
	public GameObject PrefabSW2;
	
	public GameObject PrefabW3;
	public GameObject PrefabW2;
	
	public GameObject PrefabNW3;
	public GameObject PrefabNW2;
	
	public String Orientation;
	public int Position;
	
	bool _didSpawn;
	
	public virtual void OrderForest () {
		GameObject myForest = null;
		
		// These are exact, case-sensitive string matches, and each code maps to a pair of prefabs:
		// the 3 one and the 2 one.
		if (Orientation == "N"){
			if (Position == 3) {
				myForest = Instantiate(PrefabN3, transform.position, transform.rotation) as GameObject;
			}else if (Position == 2) {
				myForest = Instantiate(PrefabN2, transform.position, transform.rotation) as GameObject;
			}
		}
		if (Orientation == "NE"){
			if (Position == 3) {
				myForest = Instantiate(PrefabNE3, transform.position, transform.rotation) as GameObject;
			}else if (Position == 2) {
				myForest = Instantiate(PrefabNE2, transform.position, transform.rotation) as GameObject;
			}
		}
		if (Orientation == "E"){
			if (Position == 3) {
				myForest = Instantiate(PrefabE3, transform.position, transform.rotation) as GameObject;
			}else if (Position == 2) {
				myForest = Instantiate(PrefabE2, transform.position, transform.rotation) as GameObject;
			}
		}
		if (Orientation == "SE"){
			if (Position == 3) {
				myForest = Instantiate(PrefabSE3, transform.position, transform.rotation) as GameObject;
			}else if (Position == 2) {
				myForest = Instantiate(PrefabSE2, transform.position, transform.rotation) as GameObject;
			}
		}
		if (Orientation == "S"){
			if (Position == 3) {
				myForest = Instantiate(PrefabS3, transform.position, transform.rotation) as GameObject;
			}else if (Position == 2) {
				myForest = Instantiate(PrefabS2, transform.position, transform.rotation) as GameObject;
			}
		}
		if (Orientation == "SW"){
			if (Position == 3) {
				myForest = Instantiate(PrefabSW3, transform.position, transform.rotation) as GameObject;
			}else if (Position == 2) {
				myForest = Instantiate(PrefabSW2, transform.position, transform.rotation) as GameObject;
			}
		}
		if (Orientation == "W"){
			if (Position == 3) {
				myForest = Instantiate(PrefabW3, transform.position, transform.rotation) as GameObject;
			}else if (Position == 2) {
				myForest = Instantiate(PrefabW2, transform.position, transform.rotation) as GameObject;
			}
		}
		if (Orientation == "NW"){
			if (Position == 3) {
				myForest = Instantiate(PrefabNW3, transform.position, transform.rotation) as GameObject;
			}else if (Position == 2) {
				myForest = Instantiate(PrefabNW2, transform.position, transform.rotation) as GameObject;
			}
		}
		
		(myForest.GetComponent (typeof(ForestControl)) as ForestControl).Orientation = Orientation;
		(myForest.GetComponent (typeof(ForestControl)) as ForestControl).Position = Position;
		(myForest.GetComponent (typeof(ForestControl)) as ForestControl).SpeedMultiplier = SpeedMultiplier;
		(myForest.GetComponent (typeof(ForestControl)) as ForestControl).DodgeChance = DodgeChance;
		
		// Placement comes from the quadrant lookup, so the spawn position used in Instantiate only
		// matters until here.
		Vector3 newPos = LevelQuadrants.getFromQuadrant (Orientation, Position);
		myForest.transform.position = newPos;
		
		// Position-2 forests sit 4.5 units lower on z than the quadrant point, so for a point at z
		// = 10 the forest ends at z = 5.5.
		if (Position == 2) {
			Vector3 myPos = myForest.transform.position;
			myPos.z = (myForest.transform.position.z - 4.5f);
			myForest.transform.position = myPos;
		}
		
		// Set after the final position; assigning a Unity parent keeps the world position, so the
		// forest stays where it was placed.
		myForest.transform.parent = transform;
		
		_didSpawn = true;
		
	}
	
	public virtual void Start () {
		
	}
	
	public virtual void Update () {
		
	}
}
