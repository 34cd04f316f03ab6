/*
 * Keeps up to four live orb instances, each cloned from the matching prefab slot of orbCount, and
 * keeps their positions in orbCount in step with them. setMainValues must run before setOrbs,
 * because setOrbs reads the default slot positions and the mouse object that it fills in. Start
 * does both when _autoActivate is set; otherwise orbsToUse calls them. setOrbs rebuilds every slot
 * that has a prefab, and a rebuilt orb keeps the position and orientation of the orb it replaces.
 * setPositionFromArrow moves one orb through orbCount and follows up on any other slot that
 * orbCount reports as changed. AddFourthOrb places slot 4 next to a given orientation, avoiding
 * directions already used.
 */
using UnityEngine;

[System.Serializable]
public class orbsControl : MonoBehaviour
{
	public OrbCount orbCount;
	public WeaponOrbs weaponOrbs;
	private GameObject newOrb1 = null;
	private GameObject newOrb2 = null;
	private GameObject newOrb3 = null;
	private GameObject newOrb4 = null;
	private Vector3 usedPos1;
	private Vector3 usedPos2;
	private Vector3 usedPos3;
	private Vector3 usedPos4;
	/// <summary>
	/// Default orientations, used only when a slot has no live instance yet. Slots pair with the
	/// default positions in setMainValues: N with (0,5,0), S with (0,-5,0), E with (5,0,0) and W
	/// with (-5,0,0).
	/// </summary>
	private string _definedOrientation1 = "N";
	private string _definedOrientation2 = "S";
	private string _definedOrientation3 = "E";
	private string _definedOrientation4 = "W";
	private GameObject mouseObject;
	/// <summary>
	/// When false, Start does nothing, and whoever turns it off must call setMainValues and
	/// setOrbs.
	/// </summary>
	private bool _autoActivate = true;

	/// <summary>
	/// This only affects orbs created fresh in setOrbs. A slot that already has an instance keeps
	/// that instance's orientation. An index outside 1–4 is ignored.
	/// </summary>
	public virtual void SetStaticOrientation(int theIndex, string theOrientation){
		if(theIndex == 1)
			_definedOrientation1 = theOrientation;
		else if(theIndex == 2)
			_definedOrientation2 = theOrientation;
		else if(theIndex == 3)
			_definedOrientation3 = theOrientation;
		else if(theIndex == 4)
			_definedOrientation4 = theOrientation;
	}

	/// <summary>
	/// Returns only slots 1–3. Slot 4 is not included.
	/// </summary>
	public virtual Vector3[] GetUsedPositions(){
		Vector3[] thePositions = new[]{Vector3.zero, Vector3.zero, Vector3.zero};
		thePositions[0] = orbCount.getPosition(1);
		// orbCount reporting (0,0,0) is treated as "no position yet", and the slot's default
		// position is used instead. The same test applies to slots 2 and 3 below.
		if(thePositions[0] == new Vector3(0,0,0))
			thePositions[0] = WeaponOrbs.getOrbPosition(new Vector3(0,5,0));
		thePositions[1] = orbCount.getPosition(2);
		if(thePositions[1] == new Vector3(0,0,0))
			thePositions[1] = WeaponOrbs.getOrbPosition(new Vector3(0,-5,0));
		thePositions[2] = orbCount.getPosition(3);
		if(thePositions[2] == new Vector3(0,0,0))
			thePositions[2] = WeaponOrbs.getOrbPosition(new Vector3(5,0,0));
		return thePositions;
	}

	/// <summary>
	/// Gives the same result as getOrb: the live instance for slots 1–4, or null for any other
	/// index or an empty slot.
	/// </summary>
	public virtual GameObject GetTheOrb(int selectedOrb){
		GameObject theOrb = null;
		if(selectedOrb == 1)
			theOrb = newOrb1;
		else if(selectedOrb == 2)
			theOrb = newOrb2;
		else if(selectedOrb == 3)
			theOrb = newOrb3;
		else if(selectedOrb == 4)
			theOrb = newOrb4;
		return theOrb;
	}

	public virtual void AutoActivate(bool newValue){
		_autoActivate = newValue;
	}

	public virtual GameObject getOrb(int index){
		GameObject theOrb = null;
		if(index == 1)
			theOrb = newOrb1;
		else if(index == 2)
			theOrb = newOrb2;
		else if(index == 3)
			theOrb = newOrb3;
		else if(index == 4)
			theOrb = newOrb4;
		return theOrb;
	}

	public virtual Vector3 getPositionFromArrow(GameObject thisArrow){
		// Checks slots 1 to 4 in that order. An object that matches none, including null, falls
		// back to slot 1's position.
		return newOrb1 != null && newOrb1 == thisArrow ? orbCount.getPosition(1) : newOrb2 != null && newOrb2 == thisArrow ? orbCount.getPosition(2) : newOrb3 != null && newOrb3 == thisArrow ? orbCount.getPosition(3) : newOrb4 != null && newOrb4 == thisArrow ? orbCount.getPosition(4) : orbCount.getPosition(1);
	}

	public virtual void setPositionFromArrow(GameObject thisArrow, Vector3 newPosition){
		var returnedValue = 0;
		var theOtherPosition = Vector3.zero;
		if(newOrb1 != null && newOrb1 == thisArrow) {
			// changePosition returns a slot number. When that number names a different slot, the
			// code reads that slot's position back from orbCount and moves that slot's orb to it.
			// Any other return value moves nothing else. The same pattern repeats for slots 2–4.
			returnedValue = this.orbCount.changePosition(1, newPosition);
			if(returnedValue == 2){
				theOtherPosition = this.orbCount.getPosition(2);
				((weaponOrb)this.newOrb2.GetComponent("weaponOrb")).changePosition(theOtherPosition);
			}else if(returnedValue == 3){
				theOtherPosition = this.orbCount.getPosition(3);
				((weaponOrb)this.newOrb3.GetComponent("weaponOrb")).changePosition(theOtherPosition);
			}else if(returnedValue == 4){
				theOtherPosition = this.orbCount.getPosition(4);
				((weaponOrb)this.newOrb4.GetComponent("weaponOrb")).changePosition(theOtherPosition);
			}
		}
		if(newOrb2 != null && newOrb2 == thisArrow) {
			returnedValue = this.orbCount.changePosition(2, newPosition);
			if(returnedValue == 1){
				theOtherPosition = this.orbCount.getPosition(1);
				((weaponOrb)this.newOrb1.GetComponent("weaponOrb")).changePosition(theOtherPosition);
			}else if(returnedValue == 3){
				theOtherPosition = this.orbCount.getPosition(3);
				((weaponOrb)this.newOrb3.GetComponent("weaponOrb")).changePosition(theOtherPosition);
			}else if(returnedValue == 4){
				theOtherPosition = this.orbCount.getPosition(4);
				((weaponOrb)this.newOrb4.GetComponent("weaponOrb")).changePosition(theOtherPosition);
			}
		}
		if(newOrb3 != null && newOrb3 == thisArrow) {
			returnedValue = this.orbCount.changePosition(3, newPosition);
			if(returnedValue == 1){
				theOtherPosition = this.orbCount.getPosition(1);
				((weaponOrb)this.newOrb1.GetComponent("weaponOrb")).changePosition(theOtherPosition);
			}else if(returnedValue == 2){
				theOtherPosition = this.orbCount.getPosition(2);
				((weaponOrb)this.newOrb2.GetComponent("weaponOrb")).changePosition(theOtherPosition);
			}else if(returnedValue == 4){
				theOtherPosition = this.orbCount.getPosition(4);
				((weaponOrb)this.newOrb4.GetComponent("weaponOrb")).changePosition(theOtherPosition);
			}
		}
		if(newOrb4 != null && newOrb4 == thisArrow) {
			returnedValue = this.orbCount.changePosition(4, newPosition);
			if(returnedValue == 1){
				theOtherPosition = this.orbCount.getPosition(1);
				((weaponOrb)this.newOrb1.GetComponent("weaponOrb")).changePosition(theOtherPosition);
			}else if(returnedValue == 2){
				theOtherPosition = this.orbCount.getPosition(2);
				((weaponOrb)this.newOrb2.GetComponent("weaponOrb")).changePosition(theOtherPosition);
			}else if(returnedValue == 3){
				theOtherPosition = this.orbCount.getPosition(3);
				((weaponOrb)this.newOrb3.GetComponent("weaponOrb")).changePosition(theOtherPosition);
			}
		}
	}

	/// <summary>
	/// Tries the counter-clockwise neighbour of lastOrientation first. If an orb in slots 1–3
	/// already uses it, it tries the clockwise neighbour. If that is taken too, it steps one
	/// further clockwise. Example: lastOrientation N with orbs on NW and NE gives NW, then NE, then
	/// E. The final choice is not checked again.
	/// </summary>
	public virtual void AddFourthOrb(string lastOrientation, float shadowMultiplier){
		var leftOrientation = this.GetNextOrientation(lastOrientation, true);
		string newOrientation = null;
		string newOrientation2 = null;
		string newOrientation3 = null;

		if(this.newOrb1 != null)
			newOrientation = ((weaponOrb)this.newOrb1.GetComponent("weaponOrb")).weaponAttack.orientation;
		if(this.newOrb2 != null)
			newOrientation2 = ((weaponOrb)this.newOrb2.GetComponent("weaponOrb")).weaponAttack.orientation;
		if(this.newOrb3 != null)
			newOrientation3 = ((weaponOrb)this.newOrb3.GetComponent("weaponOrb")).weaponAttack.orientation;

		if(leftOrientation == newOrientation || leftOrientation == newOrientation2 || leftOrientation == newOrientation3){
			leftOrientation = this.GetNextOrientation(lastOrientation, false);
			if(leftOrientation == newOrientation || leftOrientation == newOrientation2 || leftOrientation == newOrientation3)
				leftOrientation = this.GetNextOrientation(leftOrientation, false);
		}
		var newPosition = WeaponOrbs.GetOrbFromOrientation(leftOrientation);
		// The old slot-4 instance is destroyed first, so only one slot-4 orb exists after the
		// call.
		if(newOrb4 != null){
			Destroy(this.newOrb4);
			newOrb4 = null;
		}
		newOrb4 = (GameObject)Instantiate(this.orbCount.orb4, newPosition, this.orbCount.orb4.transform.rotation);
		((weaponOrb)this.newOrb4.GetComponent("weaponOrb")).weaponAttack.orientation = leftOrientation;
		((weaponOrb)this.newOrb4.GetComponent("weaponOrb")).setMouseObject(this.mouseObject);
		((weaponOrb)this.newOrb4.GetComponent("weaponOrb")).weaponStates.isActivated = true;
		((weaponOrb)this.newOrb4.GetComponent("weaponOrb")).turnToCurrentPosition();
		((weaponOrb)this.newOrb4.GetComponent("weaponOrb")).SetShadowMultiplier(shadowMultiplier);
		orbCount.setPosition(4, newPosition);
	}

	/// <summary>
	/// Clears the reference, the slot-4 prefab and the stored position. This method does not
	/// destroy the existing instance. With the prefab cleared, later setOrbs calls skip slot 4.
	/// </summary>
	public virtual void DropFourthOrb(){
		newOrb4 = null;
		this.orbCount.orb4 = null;
		orbCount.setPosition(4, new Vector3(0,0,0));
	}

	/// <summary>
	/// Steps one point around the eight-point compass. leftOne true turns counter-clockwise (N→NW);
	/// false turns clockwise (N→NE). An unrecognised string returns null.
	/// </summary>
	public virtual string GetNextOrientation(string theOrientation, bool leftOne){
		string theOrientation2 = null;
		if(theOrientation == "N")
			if(leftOne)
				theOrientation2 = "NW";
			else
				theOrientation2 = "NE";
		else if(theOrientation == "NE")
			if(leftOne)
				theOrientation2 = "N";
			else
				theOrientation2 = "E";
		else if(theOrientation == "E")
			if(leftOne)
				theOrientation2 = "NE";
			else
				theOrientation2 = "SE";
		else if(theOrientation == "SE")
			if(leftOne)
				theOrientation2 = "E";
			else
				theOrientation2 = "S";
		else if(theOrientation == "S")
			if(leftOne)
				theOrientation2 = "SE";
			else
				theOrientation2 = "SW";
		else if(theOrientation == "SW")
			if(leftOne)
				theOrientation2 = "S";
			else
				theOrientation2 = "W";
		else if(theOrientation == "W")
			if(leftOne)
				theOrientation2 = "SW";
			else
				theOrientation2 = "NW";
		else if(theOrientation == "NW")
			if(leftOne)
				theOrientation2 = "W";
			else
				theOrientation2 = "N";
		return theOrientation2;
	}

	/// <summary>
	/// A slot whose prefab in orbCount is null is skipped entirely, and any instance it already has
	/// stays as it is. newPosition and newOrientation are shared across slots but are reassigned in
	/// both branches before each use.
	/// </summary>
	public virtual void setOrbs() {
		var newPosition = Vector3.zero;
		string newOrientation = null;

		if(this.orbCount.orb1 != null) {
			if(newOrb1 != null)
			{
				// Position and orientation are read before Destroy so the replacement can take
				// them over. Destroying first also avoids two live orbs in the slot.
				newPosition = this.orbCount.getPosition(1);
				newOrientation = ((weaponOrb)this.newOrb1.GetComponent("weaponOrb")).weaponAttack.orientation;
				Destroy(this.newOrb1);
				newOrb1 = null;
			}
			else
			{
				newPosition = this.usedPos1;
				newOrientation = this._definedOrientation1;
			}

			this.newOrb1 = (GameObject)Instantiate(this.orbCount.orb1, newPosition, this.orbCount.orb1.transform.rotation);
			((weaponOrb)this.newOrb1.GetComponent("weaponOrb")).weaponAttack.orientation = newOrientation;
			((weaponOrb)this.newOrb1.GetComponent("weaponOrb")).setMouseObject(this.mouseObject);
			((weaponOrb)this.newOrb1.GetComponent("weaponOrb")).weaponStates.isActivated = true;
			((weaponOrb)this.newOrb1.GetComponent("weaponOrb")).turnToCurrentPosition();
			// Writing the position back records the default position in orbCount for freshly
			// placed orbs. The same step follows for slots 2–4.
			orbCount.setPosition(1, newPosition);
		}
		if(this.orbCount.orb2 != null) {
			if(newOrb2 != null)
			{
				newPosition = this.orbCount.getPosition(2);
				newOrientation = ((weaponOrb)this.newOrb2.GetComponent("weaponOrb")).weaponAttack.orientation;
				Destroy(this.newOrb2);
				newOrb2 = null;
			}
			else
			{
				newPosition = this.usedPos2;
				newOrientation = this._definedOrientation2;
			}

			this.newOrb2 = (GameObject)Instantiate(this.orbCount.orb2, newPosition, this.orbCount.orb2.transform.rotation);
			((weaponOrb)this.newOrb2.GetComponent("weaponOrb")).weaponAttack.orientation = newOrientation;
			((weaponOrb)this.newOrb2.GetComponent("weaponOrb")).setMouseObject(this.mouseObject);
			((weaponOrb)this.newOrb2.GetComponent("weaponOrb")).weaponStates.isActivated = true;
			((weaponOrb)this.newOrb2.GetComponent("weaponOrb")).turnToCurrentPosition();
			orbCount.setPosition(2, newPosition);
		}
		if(this.orbCount.orb3 != null) {
			if(newOrb3 != null)
			{
				newPosition = this.orbCount.getPosition(3);
				newOrientation = ((weaponOrb)this.newOrb3.GetComponent("weaponOrb")).weaponAttack.orientation;
				Destroy(newOrb3);
				newOrb3 = null;
			}
			else
			{
				newPosition = this.usedPos3;
				newOrientation = this._definedOrientation3;
			}

			this.newOrb3 = (GameObject)Instantiate(this.orbCount.orb3, newPosition, this.orbCount.orb3.transform.rotation);
			((weaponOrb)this.newOrb3.GetComponent("weaponOrb")).weaponAttack.orientation = newOrientation;
			((weaponOrb)this.newOrb3.GetComponent("weaponOrb")).setMouseObject(this.mouseObject);
			((weaponOrb)this.newOrb3.GetComponent("weaponOrb")).weaponStates.isActivated = true;
			((weaponOrb)this.newOrb3.GetComponent("weaponOrb")).turnToCurrentPosition();
			orbCount.setPosition(3, newPosition);
		}
		if(this.orbCount.orb4 != null) {
			if(newOrb4 != null)
			{
				newPosition = this.orbCount.getPosition(4);
				newOrientation = ((weaponOrb)this.newOrb4.GetComponent("weaponOrb")).weaponAttack.orientation;
				Destroy(newOrb4);
				newOrb4 = null;
			}
			else
			{
				newPosition = this.usedPos4;
				newOrientation = this._definedOrientation4;
			}

			this.newOrb4 = (GameObject)Instantiate(this.orbCount.orb4, newPosition, this.orbCount.orb4.transform.rotation);
			((weaponOrb)this.newOrb4.GetComponent("weaponOrb")).weaponAttack.orientation = newOrientation;
			((weaponOrb)this.newOrb4.GetComponent("weaponOrb")).setMouseObject(this.mouseObject);
			((weaponOrb)this.newOrb4.GetComponent("weaponOrb")).weaponStates.isActivated = true;
			((weaponOrb)this.newOrb4.GetComponent("weaponOrb")).turnToCurrentPosition();
			orbCount.setPosition(4, newPosition);
		}
	}

	public virtual void setMainValues()	{
		// Find returns null if no object with this name exists, and that null is then passed to
		// every orb.
		mouseObject = GameObject.Find("mousePosition");
		usedPos1 = WeaponOrbs.getOrbPosition(new Vector3(0,5,0));
		usedPos2 = WeaponOrbs.getOrbPosition(new Vector3(0,-5,0));
		usedPos3 = WeaponOrbs.getOrbPosition(new Vector3(5,0,0));
		usedPos4 = WeaponOrbs.getOrbPosition(new Vector3(-5,0,0));
	}

	/// <summary>
	/// setMainValues runs first because setOrbs reads the values it fills in.
	/// </summary>
	public virtual void Start () {
		if(_autoActivate == true){
			setMainValues();
			setOrbs();
		}
	}

	public virtual void Update () {
	}

	public virtual void Main () {
	}
}
