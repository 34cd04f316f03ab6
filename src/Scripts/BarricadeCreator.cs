/*
 * Places a barricade at the level spot nearest to this object and then removes this object.
 * GoToClosestQuadrant snaps to the nearest quadrant and stores its ring number and compass
 * orientation. CreateBarricade then uses those stored values to pick a prefab, charge through any
 * linked DefenseMoneyControl, spawn the barricade with the matching rotation and sounds, and
 * destroy this object. GoToClosestQuadrant must run before CreateBarricade, or the defaults (ring
 * 0, no orientation) select no prefab.
 */
using UnityEngine;

public class BarricadeCreator : MonoBehaviour{
	
	/// <summary>
	/// When false, only the three ring prefabs below are used. When true, one of the twenty-four
	/// ring-and-orientation prefabs is picked.
	/// </summary>
	public bool UsesDifferentByAngle = true;
	
	public AudioClip PlaceAudio, GoodStateHit, BadStateHit, DestroyedAudio;
	
	
	public GameObject InnerBarricade, MiddleBarricade, OuterBarricade, Inner_N, Inner_NE, Inner_E, Inner_SE, Inner_S, Inner_SW,
					  Inner_W, Inner_NW, Middle_N, Middle_NE, Middle_E, Middle_SE, Middle_S, Middle_SW, Middle_W, Middle_NW,
					  Outer_N, Outer_NE,Outer_E, Outer_SE, Outer_S, Outer_SW, Outer_W, Outer_NW;
	
	bool _isDragging;
	int _position;
	string _orientation;
	/// <summary>
	/// Only the Z angle is ever set, by GoToClosestQuadrant. It starts at zero, so a barricade
	/// created without snapping first has no rotation.
	/// </summary>
	Vector3 _theRotation = new Vector3 (0, 0, 0);
	LevelQuadrants levelQuadrants;
	GameObject _theMoneyController;
	
	/// <summary>
	/// The DefenseMoneyControl on this object is charged in CreateBarricade. While the controller
	/// is unset, no charge happens.
	/// </summary>
	public virtual void SetTheMoneyController(GameObject theObject){
		_theMoneyController = theObject;
	}
	
	
	/// <summary>
	/// Each compass step clockwise from N lowers the Z angle by 45 degrees. For example, E is two
	/// steps, so 360 - 90 = 270. An orientation outside the eight leaves the angle at 0.
	/// </summary>
	public virtual void GoToClosestQuadrant (){
		Vector3 closestQuadrant = LevelQuadrants.getClosestQuadrant(transform.position);
		_position = LevelQuadrants.getPosition(closestQuadrant);	
		_orientation = LevelQuadrants.getOrientation(closestQuadrant);
		
		float newZAngle = 0;
		
		if (_orientation == "N") {
			newZAngle = 0;
		} else if (_orientation == "NE") {
			newZAngle = 315f;
		} else if (_orientation == "E") {
			newZAngle = 270f;
		} else if (_orientation == "SE") {
			newZAngle = 225f;
		} else if (_orientation == "S") {
			newZAngle = 180f;
		} else if (_orientation == "SW") {
			newZAngle = 135f;
		} else if (_orientation == "W") {
			newZAngle = 90f;
		} else if (_orientation == "NW") {
			newZAngle = 45;
		}
		_theRotation.z = newZAngle;
	}
	
	
	/// <summary>
	/// Ring values 1, 2 and 3 select the inner, middle and outer prefabs. The ring and orientation
	/// come from the last GoToClosestQuadrant call.
	/// </summary>
	public virtual void CreateBarricade(){
		
		
		GameObject defenseToCreate = null; 
		if (!UsesDifferentByAngle) {
			if (_position == 1) {
				defenseToCreate = InnerBarricade;
			} else if (_position == 2) {
				defenseToCreate = MiddleBarricade;
			} else if (_position == 3) {
				defenseToCreate = OuterBarricade;
			}
		} else {
			if (_position == 1) {
				if (_orientation == "N") {
					defenseToCreate = Inner_N;
				} else if (_orientation == "NE") {
					defenseToCreate = Inner_NE;
				} else if (_orientation == "E") {
					defenseToCreate = Inner_E;
				} else if (_orientation == "SE") {
					defenseToCreate = Inner_SE;
				} else if (_orientation == "S") {
					defenseToCreate = Inner_S;
				} else if (_orientation == "SW") {
					defenseToCreate = Inner_SW;
				} else if (_orientation == "W") {
					defenseToCreate = Inner_W;
				} else if (_orientation == "NW") {
					defenseToCreate = Inner_NW;
				}
			} else if (_position == 2) {
				if (_orientation == "N") {
					defenseToCreate = Middle_N;
				} 
				if (_orientation == "NE") {
					defenseToCreate = Middle_NE;
				} 
				if (_orientation == "E") {
					defenseToCreate = Middle_E;
				} 
				if (_orientation == "SE") {
					defenseToCreate = Middle_SE;
				} 
				if (_orientation == "S") {
					defenseToCreate = Middle_S;
				} 
				if (_orientation == "SW") {
					defenseToCreate = Middle_SW;
				} 
				if (_orientation == "W") {
					defenseToCreate = Middle_W;
				}
				if (_orientation == "NW") {
					defenseToCreate = Middle_NW;
				}
			} else if (_position == 3) {
				if (_orientation == "N") {
					defenseToCreate = Outer_N;
				} 
				if (_orientation == "NE") {
					defenseToCreate = Outer_NE;
				} 
				if (_orientation == "E") {
					defenseToCreate = Outer_E;
				} 
				if (_orientation == "SE") {
					defenseToCreate = Outer_SE;
				} 
				if (_orientation == "S") {
					defenseToCreate = Outer_S;
				} 
				if (_orientation == "SW") {
					defenseToCreate = Outer_SW;
				} 
				if (_orientation == "W") {
					defenseToCreate = Outer_W;
				}
				if (_orientation == "NW") {
					defenseToCreate = Outer_NW;
				}
			}
		}
		
		// The charge runs before the barricade is spawned.
		if (_theMoneyController != null) {
			((DefenseMoneyControl)_theMoneyController.GetComponent(typeof(DefenseMoneyControl))).ManageChargeValues();
		}
		
		// The barricade spawns at the world origin. The prefab's rotation passed here is replaced
		// on the next line by the snapped angle.
		GameObject theDummy = (GameObject)Instantiate (defenseToCreate,
					  							new Vector3(0,0,0), 
					  								defenseToCreate.transform.rotation);
		
		theDummy.transform.localEulerAngles = _theRotation;
		
		((BarricadeControl)theDummy.GetComponent(typeof(BarricadeControl))).SetOrientation (_orientation);
		
		
		((SoundControl)theDummy.GetComponent(typeof(SoundControl))).SoundList[0]  = PlaceAudio;
		((SoundControl)theDummy.GetComponent(typeof(SoundControl))).SoundList[1]  = GoodStateHit;
		((SoundControl)theDummy.GetComponent(typeof(SoundControl))).SoundList[2]  = BadStateHit;
		((SoundControl)theDummy.GetComponent(typeof(SoundControl))).SoundList[3]  = DestroyedAudio;
		
		
		// Removes the creator object and leaves the spawned barricade in place. Unity destroys it
		// at the end of the frame, so the steps above all finish.
		Destroy (gameObject);
	}
	
	
	public virtual void Update(){
		if (Input.GetMouseButtonUp(0)) {
		}
	}
}
