using UnityEngine;

// - Script that periodically applies active magic effects to affected monsters

[System.Serializable]
public class theMagicEffectControl : MonoBehaviour 
{
	float checkFireTimer;
	float checkIceTimer;

	//can they apply fire effect (not in Kingdom3)
	public virtual void Start () 
	{
		if(GUIControl.sceneToLoad == "Kingdom3")
			FireEffectMonsterControl.SetFireEffectState(false);
		else
			FireEffectMonsterControl.SetFireEffectState(true);
	}

	public virtual void Update () 
	{
		if(GUIControl.currentState == 1)
		{
			checkFireTimer += Time.deltaTime;
			if(checkFireTimer > 1) //wait one second after last check
			{
				//if action on monsters still persists, do damage over time
				if(FireEffectMonsterControl.CheckState())
					FireEffectMonsterControl.DamageAffectedMonsters(checkFireTimer);
				checkFireTimer = 0;
			}

			checkIceTimer += Time.deltaTime;
			if(checkIceTimer > 0.5f) //wait half a second after last check
			{
				//if action on monsters still persists, keep them slowed
				if(IceEffectMonsterControl.CheckState())
					IceEffectMonsterControl.SlowAffectedMonsters(checkIceTimer);
				checkIceTimer = 0;
			}
		}
	}
}
