/*
 * Keeps eight directional arrow sprites, one per compass point from N to NW, each with an on flag
 * and a start time, all selected by an exact, case-sensitive orientation string. setArrow stores a
 * transform, puts it on layer 1, gives it a fixed local rotation and position, and hides it. The
 * get and set pairs read or write that direction's flag or time. Setters ignore an unknown string,
 * and getters then return null, false or 0. The flash count and switch times get defaults here but
 * no method in this class reads them.
 */
using UnityEngine;

[System.Serializable]
public class ArrowSpawn{

	public Transform spawnArrow;//	parent object to attach all the sprites
	public int numberOfFlashes;	//	how many loops the arrow portions flash together
	public float switchTimeOn;	//	how long to flash on
	public float switchTimeOff;	//	how long to toggle off
	
	private Transform arrow_N;	//	hold the north portion
	private Transform arrow_NE;	//	hold the north east portion
	private Transform arrow_E;	//	hold the east portion
	private Transform arrow_SE;	//	hold the south east portion
	private Transform arrow_S;	//	hold the south portion
	private Transform arrow_SW;	//	hold the south west portion
	private Transform arrow_W;	//	hold the west portion
	private Transform arrow_NW;	//	hold the north west portion
	
	/// <summary>
	/// Flags per direction, changed only through setState and read through getState; they start
	/// false.
	/// </summary>
	private bool isOn_N;
	private bool isOn_NE;
	private bool isOn_E;
	private bool isOn_SE;
	private bool isOn_S;
	private bool isOn_SW;
	private bool isOn_W;
	private bool isOn_NW;

	/// <summary>
	/// Start times per direction, changed through setStart and read through getStart; they start at
	/// 0 and no unit is enforced.
	/// </summary>
	private float startTime_N;
	private float startTime_NE;
	private float startTime_E;
	private float startTime_SE;
	private float startTime_S;
	private float startTime_SW;
	private float startTime_W;
	private float startTime_NW;
		
	/// <summary>
	/// Defaults give two flashes of half a second on and half a second off.
	/// </summary>
	public ArrowSpawn(){
		numberOfFlashes = 2;
		switchTimeOn = 0.5f;
		switchTimeOff = 0.5f;
	}
	
	/// <summary>
	/// Every matching branch does the same four steps, and only the pose values differ. Without the
	/// final SetActive(false), a new arrow would show at once. A null newArrow with a known
	/// orientation throws at the layer access.
	/// </summary>
	public virtual void setArrow(string orientation, Transform newArrow){
		if(orientation == "N"){
			arrow_N = newArrow;
			arrow_N.gameObject.layer = 1;//	to match defensive wall plane
			// Each step clockwise around the compass takes 45 degrees off the Z angle: N 135, NE
			// 90, E 45, SE 0, S 315, SW 270, W 225, NW 180.
			arrow_N.localEulerAngles = new Vector3(0, 0, 135);
			// Positions are local to the transform's current parent, since nothing here reparents
			// it. The cardinal points sit at (0, ±9) and (±17, 0), the diagonals at x ±12 with y
			// 6.5 or -5.5, and all share z 10.
			arrow_N.localPosition = new Vector3(0, 9, 10);
			arrow_N.gameObject.SetActive(false);
		}
		if(orientation == "NE"){
			arrow_NE = newArrow;
			arrow_NE.gameObject.layer = 1;
			arrow_NE.localEulerAngles = new Vector3(0, 0, 90);
			arrow_NE.localPosition = new Vector3(12, 6.5f, 10);
			arrow_NE.gameObject.SetActive(false);
		}
		if(orientation == "E"){
			arrow_E = newArrow;
			arrow_E.gameObject.layer = 1;
			arrow_E.localEulerAngles = new Vector3(0, 0, 45);
			arrow_E.localPosition = new Vector3(17, 0, 10);
			arrow_E.gameObject.SetActive(false);
		}
		if(orientation == "SE"){
			arrow_SE = newArrow;
			arrow_SE.gameObject.layer = 1;
			arrow_SE.localEulerAngles = new Vector3(0, 0, 0);
			arrow_SE.localPosition = new Vector3(12, -5.5f, 10);
			arrow_SE.gameObject.SetActive(false);
		}
		if(orientation == "S"){
			arrow_S = newArrow;
			arrow_S.gameObject.layer = 1;
			arrow_S.localEulerAngles = new Vector3(0, 0, 315);
			arrow_S.localPosition = new Vector3(0, -9, 10);
			arrow_S.gameObject.SetActive(false);
		}
		if(orientation == "SW"){
			arrow_SW = newArrow;
			arrow_SW.gameObject.layer = 1;
			arrow_SW.localEulerAngles = new Vector3(0, 0, 270);
			arrow_SW.localPosition = new Vector3(-12, -5.5f, 10);
			arrow_SW.gameObject.SetActive(false);
		}
		if(orientation == "W"){
			arrow_W = newArrow;
			arrow_W.gameObject.layer = 1;
			arrow_W.localEulerAngles = new Vector3(0, 0, 225);
			arrow_W.localPosition = new Vector3(-17, 0, 10);
			arrow_W.gameObject.SetActive(false);
		}
		if(orientation == "NW"){
			arrow_NW = newArrow;
			arrow_NW.gameObject.layer = 1;
			arrow_NW.localEulerAngles = new Vector3(0, 0, 180);
			arrow_NW.localPosition = new Vector3(-12, 6.5f, 10);
			arrow_NW.gameObject.SetActive(false);
		}
	}
//	ends setArrow
	
	public virtual Transform getArrow(string orientation){
		// Stays null when no key matches, or when that direction's arrow was never set.
		Transform ret = null;
		// Branches are separate ifs, not else-ifs, so every comparison runs. At most one can
		// match, so the result is the same.
		if(orientation == "N"){
			ret = arrow_N;
		}
		if(orientation == "NE"){
			ret = arrow_NE;
		}
		if(orientation == "E"){
			ret = arrow_E;
		}
		if(orientation == "SE"){
			ret = arrow_SE;
		}
		if(orientation == "S"){
			ret = arrow_S;
		}
		if(orientation == "SW"){
			ret = arrow_SW;
		}
		if(orientation == "W"){
			ret = arrow_W;
		}
		if(orientation == "NW"){
			ret = arrow_NW;
		}
		return ret;
	}
//	ends getArrow

	public virtual void setState(string orientation, bool newValue){
		// An orientation such as "n" or "North" matches no branch, so the call does nothing.
		if(orientation == "N"){
			isOn_N = newValue;
		}
		if(orientation == "NE"){
			isOn_NE = newValue;
		}
		if(orientation == "E"){
			isOn_E = newValue;
		}
		if(orientation == "SE"){
			isOn_SE = newValue;
		}
		if(orientation == "S"){
			isOn_S = newValue;
		}
		if(orientation == "SW"){
			isOn_SW = newValue;
		}
		if(orientation == "W"){
			isOn_W = newValue;
		}
		if(orientation == "NW"){
			isOn_NW = newValue;
		}
	}
//	ends setState
	
	public virtual bool getState(string orientation){
		bool ret;
		// False is returned for an unknown orientation, so it cannot be told apart from an arrow
		// that is off.
		ret = false;
		if(orientation == "N"){
			ret = isOn_N;
		}
		if(orientation == "NE"){
			ret = isOn_NE;
		}
		if(orientation == "E"){
			ret = isOn_E;
		}
		if(orientation == "SE"){
			ret = isOn_SE;
		}
		if(orientation == "S"){
			ret = isOn_S;
		}
		if(orientation == "SW"){
			ret = isOn_SW;
		}
		if(orientation == "W"){
			ret = isOn_W;
		}
		if(orientation == "NW"){
			ret = isOn_NW;
		}
		return ret;
	}
//	ends getState

	public virtual void setStart(string orientation, float newValue){
		// Unknown orientations are ignored, as in setState.
		if(orientation == "N"){
			startTime_N = newValue;
		}
		if(orientation == "NE"){
			startTime_NE = newValue;
		}
		if(orientation == "E"){
			startTime_E = newValue;
		}
		if(orientation == "SE"){
			startTime_SE = newValue;
		}
		if(orientation == "S"){
			startTime_S = newValue;
		}
		if(orientation == "SW"){
			startTime_SW = newValue;
		}
		if(orientation == "W"){
			startTime_W = newValue;
		}
		if(orientation == "NW"){
			startTime_NW = newValue;
		}
	}
	
	public virtual float getStart(string orientation){
		float ret;
		// 0 is returned for an unknown orientation and for a direction never set.
		ret = 0.0f;
		if(orientation == "N"){
			ret = startTime_N;
		}
		if(orientation == "NE"){
			ret = startTime_NE;
		}
		if(orientation == "E"){
			ret = startTime_E;
		}
		if(orientation == "SE"){
			ret = startTime_SE;
		}
		if(orientation == "S"){
			ret = startTime_S;
		}
		if(orientation == "SW"){
			ret = startTime_SW;
		}
		if(orientation == "W"){
			ret = startTime_W;
		}
		if(orientation == "NW"){
			ret = startTime_NW;
		}
		return ret;
	}
}
