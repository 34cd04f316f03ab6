using UnityEngine;
[System.Serializable]
public class OrbCount {

	//Orb number 1
	public GameObject orb1;
	
	//Orb number 2
	public GameObject orb2;
	
	//Orb number 3
	public GameObject orb3;
	
	//Orb number 4
	public GameObject orb4;

	//Position of orbs in heart
	private Vector3 position1;
	private Vector3 position2;
	private Vector3 position3;
	private Vector3 position4;

	public void setPosition(int index, Vector3 newPosition){
		if(index == 1){
			position1 = newPosition;
		}else if(index == 2){
			position2 = newPosition;
		}else if(index == 3){
			position3 = newPosition;
		}else if(index == 4){
			position4 = newPosition;
		}
	}
	
	public Vector3 getPosition(int index){
		return index == 1 ? position1 :
			index == 2 ? position2 :
				index == 3 ? position3 :
					index == 4 ? position4 : position1;
	}

	/*
	*When changing the position you must always switch with an orb that has the
	*current position
	*index refers to the changed orb at the moment, who has also been changed
	*/
	public int changePosition(int index, Vector3 newPosition){
		var IndexChanged = index;
		if(index == 1){
			if(position2 == newPosition){
				position2 = position1;
				IndexChanged = 2;
			}else if(position3 == newPosition){
				position3 = position1;
				IndexChanged = 3;
			}else if(position4 == newPosition){
				position4 = position1;
				IndexChanged = 4;
			}
			position1 = newPosition;
		}else if(index == 2){
			if(position1 == newPosition){
				position1 = position2;
				IndexChanged = 1;
			}else if(position3 == newPosition){
				position3 = position2;
				IndexChanged = 3;
			}else if(position4 == newPosition){
				position4 = position2;
				IndexChanged = 4;
			}
			position2 = newPosition;
		}else if(index == 3){
			if(position1 == newPosition){
				position1 = position3;
				IndexChanged = 1;
			}else if(position2 == newPosition){
				position2 = position3;
				IndexChanged = 2;
			}else if(position4 == newPosition){
				position4 = position3;
				IndexChanged = 4;
			}
			position3 = newPosition;
		}else if(index == 4){
			if(position1 == newPosition){
				position1 = position4;
				IndexChanged = 1;
			}else if(position2 == newPosition){
				position2 = position4;
				IndexChanged = 2;
			}else if(position3 == newPosition){
				position3 = position4;
				IndexChanged = 3;
			}
			position4 = newPosition;
		}
		return IndexChanged;
	}
}
