/*
 * Plain serializable data for a defense tray, not a component. It keeps the tray's open flag, a
 * base position with three slots stepped left from it, and screen bounds for the main defense
 * button (index 0) and three item buttons (indices 1 to 3). An item counts as available only when
 * both its object and its button are assigned.
 */
using UnityEngine;

[System.Serializable]
public class DefenseGUI 
{
	private Vector4 defenseButtonBounds;
	/// <summary>
	/// False by default, so the tray starts closed; only switchState changes it.
	/// </summary>
	private bool openState;
	private Vector3 basePosition;
	private Vector3 position1;
	private Vector3 position2;
	private Vector3 position3;
	public Transform DefenseTray;
	public GameObject defenseObject1;
	public GameObject defenseObject2;
	public GameObject defenseObject3;
	
	public Transform defenseButton1;
	public Transform defenseButton2;
	public Transform defenseButton3;
	
	private Vector4 defenseButtonBounds1;
	private Vector4 defenseButtonBounds2;
	private Vector4 defenseButtonBounds3;
	
 	/// <summary>
 	/// Indices outside 0 to 3 are ignored and change nothing.
 	/// </summary>
 	public virtual void setDefenseBounds(int theObject,Vector4 newBounds)
  	{
  		if(theObject == 0) 
 			defenseButtonBounds = newBounds;
 		else if(theObject == 1)
 			defenseButtonBounds1 = newBounds;
 		else if(theObject == 2)
 			defenseButtonBounds2 = newBounds;
 		else if(theObject == 3)
 			defenseButtonBounds3 = newBounds;
  	}
  	
 	/// <summary>
 	/// Any index other than 1 to 3, including 0, returns the base position.
 	/// </summary>
 	public virtual Vector3 getPosition(int thePosition)
 	{
 		if(thePosition == 1)
 			return position1;
 		else if(thePosition == 2)
 			return position2;
 		else if(thePosition == 3)
 			return position3;
 		else
 			return basePosition;
 	}
 	
 	/// <summary>
 	/// An unknown index falls back to the main button's bounds, the same as index 0.
 	/// </summary>
 	public virtual Vector4 getDefenseBounds(int thePosition)
 	{
 		if(thePosition == 0)
  			return defenseButtonBounds;
 		else if(thePosition == 1)
 			return defenseButtonBounds1;
 		else if(thePosition == 2)
 			return defenseButtonBounds2;
 		else if(thePosition == 3)
 			return defenseButtonBounds3;
 		else
 			return defenseButtonBounds;
 			
 	}
 	
 	public virtual void switchState()
 	{
 		openState = !openState;
 	}
 
 	public virtual bool getState()
 	{
 		return openState;
 	}
 	
 	/// <summary>
 	/// Each slot sits one incrementor further left than the previous one: location (10,2,0) with
 	/// incrementor 1.5 gives slot x values 8.5, 7 and 5.5, with y and z unchanged.
 	/// </summary>
 	public virtual void setPositions(Vector3 location, float incrementor)
 	{
 		basePosition = location;
 		position1 = new Vector3(basePosition.x - incrementor, basePosition.y, basePosition.z);
 		position2 = new Vector3(position1.x - incrementor, position1.y, position1.z);
 		position3 = new Vector3(position2.x - incrementor, position2.y, position2.z);
 	}
 	
 	/// <summary>
 	/// Index 0 or any index outside 1 to 3 returns false.
 	/// </summary>
 	public virtual bool isAvailable(int theObject)
 	{
 		if(theObject == 1 && defenseObject1 != null && defenseButton1 != null)
 			return true;
 		else if(theObject == 2 && defenseObject2 != null && defenseButton2 != null)
 			return true;
 		else if(theObject == 3 && defenseObject3 != null && defenseButton3 != null)
 			return true;
 		else
 			return false;
 	}
 	
}
