using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class monsterSpawner : MonoBehaviour {

	//Monsters
	public MonstersInLevel monstersInLevel;
	//Spawn Data
	public SpawnData spawnData;
	//Arrow Data
	public ArrowSpawn arrowSpawn;

	//GUIControl
	public GUIControl guiControl;


	//Name of the tag in monster prefab
	public string monsterAttackRangeTag ="attackRange";

	//monster position, by default a prefab with centerPoint at 0,0
	private MonsterPosition monsterPosition;

	//Time that has passed since first spawn
	private float timePassed = 0; 

	//Max Size of arrays 
	private int maxSize; 

	//Index used so that monsters won't respawn
	private UnityScript.Lang.Array usedIndex = new UnityScript.Lang.Array();

	//current state of the level
	private float currentTime;

	// Use this for initialization
	void Start () {
		reloadSpawning();

		if(arrowSpawn.spawnArrow != null){
			Transform newInstance = null;
			newInstance = (Transform)Instantiate(arrowSpawn.spawnArrow, transform.position ,transform.rotation );
			
			arrowSpawn.setArrow("N",newInstance);
			newInstance = (Transform)Instantiate(arrowSpawn.spawnArrow, transform.position ,transform.rotation );
			
			arrowSpawn.setArrow("NE",newInstance);
			newInstance = (Transform)Instantiate(arrowSpawn.spawnArrow, transform.position ,transform.rotation );
			
			arrowSpawn.setArrow("E",newInstance);
			newInstance = (Transform)Instantiate(arrowSpawn.spawnArrow, transform.position ,transform.rotation );
			
			arrowSpawn.setArrow("SE",newInstance);
			newInstance = (Transform)Instantiate(arrowSpawn.spawnArrow, transform.position ,transform.rotation );
			
			arrowSpawn.setArrow("S",newInstance);
			newInstance = (Transform)Instantiate(arrowSpawn.spawnArrow, transform.position ,transform.rotation );
			
			arrowSpawn.setArrow("SW",newInstance);
			newInstance = (Transform)Instantiate(arrowSpawn.spawnArrow, transform.position ,transform.rotation );
			
			arrowSpawn.setArrow("W",newInstance);
			newInstance = (Transform)Instantiate(arrowSpawn.spawnArrow, transform.position ,transform.rotation );
			
			arrowSpawn.setArrow("NW",newInstance);
		}
	}
	
	// Update is called once per frame
	void Update () {

		//Get current state of timer		 
		if(GUIControl.currentState == 1){
			currentTime += Time.deltaTime;
		}
		else{
			return;
		}

		//Iterate through spawnMonster
		for(int i = 0; i < maxSize; i++){

			//Check if monster has been spawned, if not spawn it
			bool checkMonster = true;
			for(int j =0; j < usedIndex.length; j++){
				if(object.Equals(usedIndex[j], i)){
					checkMonster = false;
					break;
				}
			}
			
			if(checkMonster){
				float second = spawnData.spawnSecond[i];
				string direction = spawnData.spawnDirection[i];
				int number = spawnData.spawnMonster[i];
				
				if(currentTime < (second +0.2f) && currentTime > ( second -0.2f)){
					usedIndex.Push(i);
					
					
					if(number == 1){
						spawnMonster(monstersInLevel.minion1, direction);
					}else if(number == 2){
						spawnMonster(monstersInLevel.minion2, direction);
					}else if(number == 3){
						spawnMonster(monstersInLevel.minion3, direction);
					}else if(number == 4){
						spawnMonster(monstersInLevel.minion4, direction);
					}else if(number == 5){
						spawnMonster(monstersInLevel.minion5, direction);
					}
					arrowSpawn.setState(direction, true);
					arrowSpawn.setStart(direction, currentTime);
					
				}
			}
		}
		
		//Manage state of the darn arrows
		if(arrowSpawn.spawnArrow != null){
			//N
			if(arrowSpawn.getState("N")){
				manageArrows("N");
			}
			//NE
			if(arrowSpawn.getState("NE")){
				manageArrows("NE");
			}
			//E
			if(arrowSpawn.getState("E")){
				manageArrows("E");
			}
			//SE
			if(arrowSpawn.getState("SE")){
				manageArrows("SE");
			}
			//S
			if(arrowSpawn.getState("S")){
				manageArrows("S");
			}
			//SW
			if(arrowSpawn.getState("SW")){
				manageArrows("SW");
			}
			//W
			if(arrowSpawn.getState("W")){
				manageArrows("W");
			}
			//NW
			if(arrowSpawn.getState("NW")){
				manageArrows("NW");
			}	
		}
	}
	
	public  GameObject SpecialSpawnMonster(GameObject monsterToSpawn, string orientation) {//Female King's spawning
		float randomAngle = getRandomAngle(orientation);
		Vector3 startSpawnPosition = MonsterPosition.centerPoint;
		//We need to find Z cause placement order is important
		startSpawnPosition.z = getMonsterStartDepth(orientation);		
		GameObject usedMonster = (GameObject)(Instantiate(monsterToSpawn, startSpawnPosition, monsterToSpawn.transform.rotation));
		
		//Set Monster Rotation to random Angle
		usedMonster.transform.localEulerAngles = new Vector3(
			usedMonster.transform.localEulerAngles.x,
			usedMonster.transform.localEulerAngles.y,
			randomAngle
		);
		
		//Place Monster as if it were rotating from the central point
		usedMonster.transform.Translate( new Vector3(spawnData.spawnDistance, 0,0));
		//Set Monster Rotation to Monster angle
		usedMonster.transform.rotation = monsterToSpawn.transform.rotation;
		
		setMonsterToSpawnData(usedMonster, orientation);
		return usedMonster;
	}							

	/*
	*Method in charge of spawning monster in screen
	*/
	public  void spawnMonster(GameObject monsterToSpawn, string orientation) {

		//We just need that the gameobject be in screen, from where
		//everything else takes action
		if(!orientation.Contains("H")){//Spawn a MoskitoMonster or a normal monster
			float randomAngle = getRandomAngle(orientation);
			Vector3 startSpawnPosition = MonsterPosition.centerPoint;
			//We need to find Z cause placement order is important
			startSpawnPosition.z = getMonsterStartDepth(orientation);		
			GameObject usedMonster = (GameObject)(Instantiate(monsterToSpawn, startSpawnPosition, monsterToSpawn.transform.rotation));

			//Set Monster Rotation to random Angle
			usedMonster.transform.localEulerAngles = new Vector3(
				usedMonster.transform.localEulerAngles.x,
				usedMonster.transform.localEulerAngles.y,
				randomAngle
			);

			//Place Monster as if it were rotating from the central point
			usedMonster.transform.Translate( new Vector3(spawnData.spawnDistance, 0,0));
			//Set Monster Rotation to Monster angle
			usedMonster.transform.rotation = monsterToSpawn.transform.rotation;

			setMonsterToSpawnData(usedMonster, orientation);
		}else{ //Spawn a Holey monster
			for(int i = 0; i < GUIControl.ActiveHoles.Length; i++){	
				if(GUIControl.ActiveHoles[i] != null && (GUIControl.ActiveHoles[i].GetComponent<HoleControl>()).HoleName == orientation){

					//Usefull attributes
					string holeOrientation = (GUIControl.ActiveHoles[i].GetComponent<HoleControl>()).GetOrientation();
					int holePosition = (GUIControl.ActiveHoles[i].GetComponent<HoleControl>()).GetPosition();

					//Info about Holemonsters
					float randomAngle = getAngle(orientation);
					Vector3 startSpawnPosition = MonsterPosition.centerPoint;
					startSpawnPosition.z = getMonsterStartDepth(holeOrientation);

					GameObject usedMonster = (GameObject)(Instantiate(monsterToSpawn, startSpawnPosition, monsterToSpawn.transform.rotation));

					//Set Monster Rotation to random Angle
					usedMonster.transform.localEulerAngles = new Vector3(
						usedMonster.transform.localEulerAngles.x,
						usedMonster.transform.localEulerAngles.y,
						randomAngle
					);

					//Place Monster as if it were rotating from the central point
					usedMonster.transform.position = new Vector3(
						GUIControl.ActiveHoles[i].transform.position.x,
						GUIControl.ActiveHoles[i].transform.position.y,
						usedMonster.transform.position.z
					);
					//Set Monster Rotation to Monster angle
					usedMonster.transform.rotation = monsterToSpawn.transform.rotation;

					SetMonsterToHoleSpawnData(usedMonster, holeOrientation,holePosition);

				}
			}
		}
	}
	
	//Hole monsters
	public  void SetMonsterToHoleSpawnData(GameObject usedMonster, string orientation, int position) {
		(usedMonster.GetComponent<monsterControl>()).monsterData.setPosition(position);
		(usedMonster.GetComponent<monsterControl>()).monsterData.setOrigin(orientation);
		(usedMonster.GetComponent<monsterControl>()).monsterData.monsterState = 1;
		(usedMonster.GetComponent<monsterControl>()).ForcePositionUpdate();

      	(usedMonster.GetComponentInChildren<FadeColors>()).ChangeTime(1);
      	
		float range = (usedMonster.GetComponent<monsterControl>()).monsterData.attackRange;
		//Set monster attack RangeWidth
		GameObject attackRange = getMonsterAttackRangeCollider(usedMonster);
		if(attackRange != null){
			//Change Rotation
			float positionInAngle = MonsterPosition.getPositionAngle(orientation);

			//Change Scale
			attackRange.transform.localScale = new Vector3(
				range, 2, 2
			);
			//Change Rotation
			attackRange.transform.localEulerAngles = new Vector3(
					0,
					0,
					positionInAngle
			);
			attackRange.transform.Translate(new Vector3(-range/2,0,0));
		}
	}
	
	/*
	*Sets to monster a Position, Direction and Origin. 
	*Once this information is recieved monster can position itself 
	*and it doesn't rotate with the central point. 
	*In addition it sets MonsterRange of attacking
	*/
	public  void setMonsterToSpawnData(GameObject usedMonster, string orientation) {

		GameObject attackRange = null;
		float range = 0;
		if(usedMonster.GetComponent<monsterControl>()){
			(usedMonster.GetComponent<monsterControl>()).monsterData.setPosition(3);
			(usedMonster.GetComponent<monsterControl>()).monsterData.setOrigin(orientation);
			(usedMonster.GetComponent<monsterControl>()).monsterData.monsterState = 1;
			range = (usedMonster.GetComponent<monsterControl>()).monsterData.attackRange;
			attackRange = getMonsterAttackRangeCollider(usedMonster);

		} else if (usedMonster.GetComponent<PumpkingControl>()){
			attackRange = null;
		}
		

		//Set monster attack RangeWidth
		if(attackRange != null){
			//Change Rotation
			float positionInAngle = MonsterPosition.getPositionAngle(orientation);
			
			//Change Scale
			attackRange.transform.localScale = new Vector3(
				range, 2, 2
			);
			//Change Rotation
			attackRange.transform.localEulerAngles = new Vector3(
				0,
				0,
				positionInAngle
			);
			attackRange.transform.Translate(new Vector3(-range/2,0,0));
		}
	}
	
	/*
	*Method in charge of retrieving attackRange Collider to Monster
	*IMPORTANT ATTACK RECTANGLE MUST BE CHILD OF MONSTER
	*/
	public  GameObject getMonsterAttackRangeCollider(GameObject usedMonster) {
		foreach (Transform child in usedMonster.transform){
			if(child.tag == monsterAttackRangeTag){
				return child.gameObject;
			}
		}
		return null;
	}
	
	/*
	*Keeps tracks of monster position and knows monster start depth
	*The closest monster has the highest ZAxis, that way it can display bonus stuff
	*over itself
	*/
	public  float getMonsterStartDepth(string orientation) {
		return (orientation == "N") ? MonsterPosition.N_startDepth 
			: (orientation == "NE" || orientation == "NW") ? MonsterPosition.NEW_startDepth
			: (orientation == "E" || orientation == "W") ? MonsterPosition.EW_startDepth
			: (orientation == "SE" || orientation == "SW") ? MonsterPosition.SEW_startDepth
			: (orientation == "S") ? MonsterPosition.S_startDepth
			: MonsterPosition.N_startDepth;
	}
	
	/*
	*Method to get monster random angle depending on the position received
	*/
	public  float getRandomAngle(string orientation) {
		float randomAngle = 0;
		//Get place where monster will initially start rotating
		if(orientation == "E"){
			randomAngle = UnityEngine.Random.Range(-5,5);
			if(!(randomAngle >= 0)){
				randomAngle = 360 + randomAngle;
			}
		}else if(orientation == "NE"){
			randomAngle = UnityEngine.Random.Range(40,50);
		}else if(orientation == "N"){
			randomAngle = UnityEngine.Random.Range(85,95);
		}else if(orientation == "NW"){
			randomAngle = UnityEngine.Random.Range(130,140);
		}else if(orientation == "W"){
			randomAngle = UnityEngine.Random.Range(175,185);
		}else if(orientation == "SW"){
			randomAngle = UnityEngine.Random.Range(220,230);
		}else if(orientation == "S"){
			randomAngle = UnityEngine.Random.Range(265,275);
		}else if(orientation == "SE"){
			randomAngle = UnityEngine.Random.Range(310,320);
		}
		return randomAngle;
	}
	
	/*
	*Method to get monster angle depending on the position received
	*/
	public  float getAngle(string orientation) {
		float randomAngle = 0;
		//Get place where monster will initially start rotating
		if(orientation == "E"){
			randomAngle = 0;
		}else if(orientation == "NE"){
			randomAngle = 45;
		}else if(orientation == "N"){
			randomAngle = 90;
		}else if(orientation == "NW"){
			randomAngle = 135;
		}else if(orientation == "W"){
			randomAngle = 180;
		}else if(orientation == "SW"){
			randomAngle = 225;
		}else if(orientation == "S"){
			randomAngle = 270;
		}else if(orientation == "SE"){
			randomAngle = 315;
		}
		return randomAngle;
	}
	
	/*
	*Method in charge of managing states of arrows
	*/
	public void manageArrows(string orientation){
		float total = arrowSpawn.numberOfFlashes * (arrowSpawn.switchTimeOn + arrowSpawn.switchTimeOff);
		float start = arrowSpawn.getStart(orientation);
		float current = currentTime - start;
		
		//Manage Arrows
		if(current < (total - 0.5f)){
			float acummulated = 0;
			while(current > (arrowSpawn.switchTimeOn + arrowSpawn.switchTimeOff + acummulated)){
				acummulated += arrowSpawn.switchTimeOn + arrowSpawn.switchTimeOff;
			}
			if(current < (arrowSpawn.switchTimeOn + acummulated)){
				if(!(arrowSpawn.getArrow(orientation)).gameObject.activeInHierarchy){
					(arrowSpawn.getArrow(orientation)).gameObject.SetActive(true);
				}
			}else{
				if((arrowSpawn.getArrow(orientation)).gameObject.activeInHierarchy){
					(arrowSpawn.getArrow(orientation)).gameObject.SetActive(false);
				}
			}
		}else{
			if((arrowSpawn.getArrow(orientation)).gameObject.activeInHierarchy){
				(arrowSpawn.getArrow(orientation)).gameObject.SetActive(false);
			}
		}
	}
	
	/**
	*When new wave is activated, spawn data should be reloaded to new data
	*/
	public  void reloadSpawning() {
		maxSize = spawnData.spawnMonster.Length;
		if(spawnData.spawnSecond.Length < maxSize){
			maxSize = spawnData.spawnSecond.Length;
		}
		if(spawnData.spawnDirection.Length < maxSize){
			maxSize = spawnData.spawnDirection.Length;
		}
		usedIndex.Clear();
	}

}
