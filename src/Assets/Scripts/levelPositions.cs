using UnityEngine;

[System.Serializable]
public class levelPositions : MonoBehaviour{
	
//	variables
	public string colliderTag;
	public Vector2 centerPoint;	//	special point where the sprites will spin around
	public WeaponOrbs weaponOrbs;	//	component that sets the proper position for the
	public LevelQuadrants levelQuadrants;//	component that sets the diivision into 4 using wall planes

/**  METHODS  **/
	
	public levelPositions(){
		colliderTag = "levelCollider";
		centerPoint = new Vector2(0,0);
	}
	
	public virtual void Awake() {
		WeaponOrbs.setOrbPositions(centerPoint);
		LevelQuadrants.assignQuadrantValues();
//		clean out the monsters when the level starts
		ObjectsInLevel.InitArrays();
	}
	
	public virtual void Main(){}
}
