/*
 * Runs once on Start and compares the highest loaded level with ActivationLevel; when the level
 * falls short, it blacks out the main object's emission and turns off its effects.
 */
using UnityEngine;

public class KingdomSelectParticlesControl : MonoBehaviour{
public int ActivationLevel=0;
public GameObject[] ParticlesAndEffects;
public GameObject MainObject;

public void DeactivateObject(){
	MainObject.renderer.material.SetColor("_Emission",Color.black);
	for(int i=0;i<ParticlesAndEffects.Length;i++)if(ParticlesAndEffects[i].activeInHierarchy)ParticlesAndEffects[i].SetActive(false);
}

public void HideObject(){
	MainObject.renderer.enabled=false;
}

public void Start(){
	int distanceToActivation=GUIControl.highestLevelLoaded-ActivationLevel;
	if(GUIControl.highestLevelLoaded<ActivationLevel){
		DeactivateObject();
		// Example: highest level 3 against ActivationLevel 15 gives -12, which is below -10, so
		// the renderer is also turned off.
		if(distanceToActivation<-10)HideObject();
	}
	
}
}
