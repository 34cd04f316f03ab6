using UnityEngine;

[System.Serializable]
public class levelManager : MonoBehaviour {

//	variables
	public GameObject EndGameEvents;
	public GameObject GUICamera;
	public int currentLevel;
	public GameObject CenterTerrain;	//	center dirt and foliage
	public GameObject BorderTerrain;	//	border wall terrain
	public GameObject[] SpecialComponents;	//	window and gate planes
	public Material CenterMaterial;		//	normal material for center terrain
	public Material BorderMaterial;		//	normal mateiral for border terrain
	public Material SpecialMaterial;	//	normal material for gate and window
	public Material BossCenterMaterial;//	special material for boss level center terrain
	public Material BossBorderMaterial;//	special material for boss level border terrain
	public Material BossSpecialMaterial;//	special material for boss level gate and window
	public GameObject NormalEffects;	//	foliage effects in normal levels
	public GameObject BossEffects;	//	foliage effects in boss levels
	private string _currentLevel;	//	two digit level number matched against the names of the level pieces
	private GUIControl guiControl;

/**  METHODS  **/
	
//	used to set up a all the elements that need to be in the level
	public virtual void SetStartElements(){
		setLevel();
//		set the timer and counter to zero
		GUIControl.SecondCounter = 0;
		GUIControl.DeadCounter = 0;
//		loop and set the starting level through each piece of the level
		foreach(Transform child2 in gameObject.transform){
			if( !(child2.name.Contains(_currentLevel)) ){
//				turn off if level doesn't match
				if(child2.gameObject.activeInHierarchy){
					child2.gameObject.SetActive(false);
				}
			}
			else{
//				turn on if it does match
				if(!child2.gameObject.activeInHierarchy){
					child2.gameObject.SetActive(true);
				}
				if(child2.GetComponent(typeof(orbsToUse))){
					((orbsToUse)child2.GetComponent(typeof(orbsToUse))).setTheOrbs();
				}

				if(child2.GetComponent(typeof(StartControls))){
					((StartControls)child2.GetComponent(typeof(StartControls))).SetTrayStart();
				}
				
//				skip the rest if it doesn't include any defendables
				if(child2.childCount == 0 && !child2.GetComponent(typeof(characterTalking))){
					GUIControl.currentState = 1;
				}
				else{
//					sometimes it may be changed off by using ifs
					if(!child2.gameObject.activeInHierarchy){
						child2.gameObject.SetActive(true);
					}
					
//					loop and turn everything on
					if(child2.transform.childCount > 0){
						foreach(Transform child3 in child2.transform){
							if(!child3.gameObject.activeInHierarchy){
								child3.gameObject.SetActive(true);
							}
//							cages or eggs will get activated and have their effect apply to other buildings						
							if(child3.GetComponent(typeof(CageControl))||
								child3.GetComponent(typeof(EggControl))){
								GUIControl.currentState = 1;
							}
						}
					}
				}
			}
		}
		
	//	ensure the EndGame events are turned off
		if(EndGameEvents.activeInHierarchy){
			EndGameEvents.SetActive(false);
		}
		if(GUIControl.levelToLoad != 51){
			ManageTexturesAndEffects();
		}

		((DefenseTraysGUI)GUICamera.GetComponent(typeof(DefenseTraysGUI))).SetDefenseStart();
	}


//	used to deactivate everything in a level
	public virtual void DeactivateEverything(){
		foreach(Transform child2 in gameObject.transform){
			if(child2.gameObject.activeInHierarchy){
				child2.gameObject.SetActive(false);
			}
		}
//		update Boss Forest textures if used
		if(EndGameEvents.activeInHierarchy){
			EndGameEvents.SetActive(false);
		}
		if(GUIControl.levelToLoad != 51){
			ManageTexturesAndEffects();
		}
	}
	
//	loads match proper textures and foliage effects
	public virtual void ManageTexturesAndEffects(){
		switch(GUIControl.levelToLoad){
			case 10:
			case 20:
			case 30:
			case 40:
			case 50:
//			Boss levels
				CenterTerrain.renderer.material = BossCenterMaterial;
				BorderTerrain.renderer.material = BossBorderMaterial;
				if(SpecialComponents != null && SpecialComponents.Length > 0){
					for(int c = 0; c < SpecialComponents.Length; c++){
						if(SpecialComponents[c] != null){
							SpecialComponents[c].renderer.material = BossSpecialMaterial;
						}
					}
				}
//			turn off normal foliage and turn on boss foliage
				if(NormalEffects.activeInHierarchy){NormalEffects.SetActive(false);}
				if(!BossEffects.activeInHierarchy){BossEffects.SetActive(true);}

				break;
			default:
//			Normal levels
				CenterTerrain.renderer.material = CenterMaterial;
				BorderTerrain.renderer.material = BorderMaterial;
				if(SpecialComponents != null && SpecialComponents.Length > 0){
					for(int d = 0; d < SpecialComponents.Length; d++){
						if(SpecialComponents[d] != null){
							SpecialComponents[d].renderer.material = SpecialMaterial;
						}
					}
				}
//			turn on normal foliage and turn off boss foliage
				if(!NormalEffects.activeInHierarchy){NormalEffects.SetActive(true);}
				if(BossEffects.activeInHierarchy){BossEffects.SetActive(false);}
				break;
		}

	}

	
//	used to prepend a zero if file is partial, else full value
	public virtual void setLevel(){
		int currLevel = GUIControl.levelToLoad;
		if(currLevel < 10){
			_currentLevel = "0" + currLevel;
		}
		else{
			_currentLevel = "" + currLevel;
		}
	}

	
//	used to prepend a zero if file is partial, else full value
	public virtual void setCurrentLevel(){
		string curLevel = null;
		if(currentLevel < 10){
			curLevel = "0" + currentLevel;
		}
		else{
			curLevel = "" + currentLevel;
		}
		_currentLevel = curLevel;
	}
	
	public virtual void Awake(){
	}

//	FixedUpdate ------------------
	public virtual void FixedUpdate(){
//		check to see if the end has been wone
		if(ManageLevel.isGameEnded){
			if(!EndGameEvents.activeInHierarchy){
				EndGameEvents.SetActive(true);
			}
			if(GUIControl.currentState != 2){
				GUIControl.currentState = 2;
			}
		}
	}

	public virtual void Update(){
		if(GUIControl.currentState != 1) return;	//	skip if the GUI is not currently in play mode
		GUIControl.SecondCounter += Time.deltaTime;	//	increment the second counter

	}
	
	public virtual void Main(){}
}
